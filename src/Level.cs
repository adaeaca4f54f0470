/*
 * Loads one numbered level from a text grid and holds all of its live state: tiles sorted into
 * per-kind lists, the player, enemies, signs, emitters, the web thread and the score fields shown
 * on screen. The constructor loads particle textures through a content manager that belongs to
 * this level. It then parses the map through LoadMap and LoadTile, which fill the lists and create
 * the player and cameras, and only after that sets the bug counts in GetBugTotals. Per-frame
 * methods such as CheckRopeAttachment, UpdateEnemies, UpdateEmmitters, UpdateScores,
 * UpdateMultiplier and UpdateWaveRects read and change these shared lists and the player's rope.
 * BonusStrings folds the pending popups and bonuses into finalLevelScore, and Dispose unloads what
 * the level's content manager loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Flycatcher
{
    /// <summary>
    /// Implements IDisposable so the owner can release the level's content when leaving it; Dispose
    /// is the only place here that frees anything.
    /// </summary>
    public class Level : IDisposable
    {
        /// <summary>
        /// A content manager created by this level alone, so unloading it in Dispose releases only
        /// this level's assets.
        /// </summary>
        ContentManager content;

        public ContentManager Content
        {
            get { return content; }
        }

        // Physical structure of the level.
        public Tile[,] tiles;
        /// <summary>
        /// Map resource path built from levelNum in the constructor; for level 7 it is
        /// Content\Levels\7.txt.
        /// </summary>
        string path;
        /// <summary>
        /// Set only when LoadTile meets an 'S' cell, and most per-frame methods dereference it, so
        /// every map needs one.
        /// </summary>
        public Spider player;
        /// <summary>
        /// Characters per map line, which is the first dimension of tiles.
        /// </summary>
        public int width;
        /// <summary>
        /// Number of map lines, which is the second dimension of tiles.
        /// </summary>
        public int height;

        /// <summary>
        /// Floating score popups: UpdateScores advances the live ones, and BonusStrings banks and
        /// kills any that are still alive.
        /// </summary>
        public List<AddScore> addScores;
        /// <summary>
        /// Scratch list rebuilt by UpdateScores on each call, so finished popups can be removed
        /// once the pass over addScores is over.
        /// </summary>
        public List<AddScore> deadScores;

        public Texture2D cloud001;
        public Texture2D flame;
        public Texture2D multidot;
        public Texture2D particle005;
        public Texture2D laser;
        public Texture2D b;
        public Texture2D z;
        public Texture2D capturepart;

        /// <summary>
        /// Holds both 'l' ledge tiles and 'd' ground tiles, and CheckRopeAttachment treats all of
        /// them as surfaces the rope sticks to.
        /// </summary>
        public List<Tile> ledges;
        /// <summary>
        /// Marks left where the rope stuck to a ledge, each stored 3 pixels up and left of the
        /// contact point, with no duplicates.
        /// </summary>
        public List<Vector2> webbed;
        /// <summary>
        /// Pixel points along every thread spun between two pegs; UpdateEnemies kills any enemy
        /// whose rectangle contains one of them.
        /// </summary>
        public List<Point> thread;
        public List<Tile> pegs;
        public List<Tile> fireTiles;
        public List<Tile> waterTiles;
        public List<Tile> rainTiles;
        public List<Tile> cloudTiles;
        public List<Tile> gasTiles;
        /// <summary>
        /// Enemy bounds are in pixels, 60 per map cell, so an enemy read at column 4, row 2 starts
        /// at (240, 120).
        /// </summary>
        public List<Enemy> enemies;
        /// <summary>
        /// Cleared at the start of each UpdateEnemies call; whatever it holds after the enemy loop
        /// is removed from enemies.
        /// </summary>
        public List<Enemy> deadEnemies;
        public List<Tile> exitTiles;
        public List<TreeWeb> treeWebs;
        /// <summary>
        /// Emitters created while playing, such as the fire spawned where the rope touches a fire
        /// tile; nothing in this class removes them.
        /// </summary>
        public List<Emmitter> levelemmitters;
        /// <summary>
        /// Indices into global.signPosts for the signs placed on this map, in the order the map was
        /// read.
        /// </summary>
        public List<int> signsOnLevel;
        public List<GasCloud> gasClouds;

        /// <summary>
        /// Both cameras are created when the player cell is parsed, so a map without 'S' leaves
        /// them null.
        /// </summary>
        public Camera camera;
        public Camera zoomCamera;
        public Global global;

        // Text position - used for non-animated text.
        public Vector2 multiplierPlace;
        /// <summary>
        /// Draw positions worked out once by CentreText from the strings that exist at load time;
        /// they stay fixed when a string changes later.
        /// </summary>
        public Vector2 scorePlace;
        public Vector2 totalScorePlace;
        public Vector2 requiredBugsPlace;
        public Vector2 totalBugsPlace;

        /// <summary>
        /// Time bonus in milliseconds. It is set to 500000 after the map loads and counted down by
        /// UpdateBonus, and BonusStrings turns it into points by dividing by 1000.
        /// </summary>
        public int timeBonus;
        public string timeBonusString;
        public int multiplierBonus;
        public string multiplierBonusString;
        public int staminaBonus;
        public string staminaBonusString;
        public int levelNum;
        /// <summary>
        /// Three accumulators, one for each pair of wave rectangles, which set the pace of
        /// UpdateWaveRects.
        /// </summary>
        int[] waterMove;

        public int finalLevelScore; // for level
        public string finalLevelScoreString; // completion
        public int score; // current score
        /// <summary>
        /// At load this is the running total minus the score that global.levelScores records for
        /// the current level.
        /// </summary>
        public int totalScore; // full score
        public string totalScoreString;
        public int totalBugs;
        public string totalBugsString;
        public int requiredBugs;
        public string requiredBugsString;
        public int multiplier;
        /// <summary>
        /// Milliseconds left before the multiplier drops back to 1. UpdateMultiplier counts it down
        /// only while it is nonzero and keeps it within 0 to 5000.
        /// </summary>
        public float multiplierTime;
        public string scoreString;
        public string multiplierString;
        public Color multiplierColour;
        public SpriteFont font2;
        public Rumble rumbleObject;
        public bool newHighScore;
        /// <summary>
        /// Six 60 by 70 source rectangles in three pairs; within each pair one starts at X 0 and
        /// the other at X 60, and UpdateWaveRects scrolls each pair at its own speed.
        /// </summary>
        public Rectangle[] waveRects;

        /// <summary>
        /// Milliseconds of opening zoom-out, counted down from 2000 by StartTimer.
        /// </summary>
        public float startTimer = 2000;

        /// <summary>
        /// The order of steps matters. The lists must exist before LoadMap because LoadTile adds to
        /// them, and GetBugTotals must follow LoadMap because totalBugs is counted while the tiles
        /// are parsed.
        /// </summary>
        public Level(IServiceProvider serviceProvider, Global global, int levelNum, SpriteFont font1, SpriteFont font2, Rumble rumbleObject)
        {
            // Create a new content manager to load content used just by this level.
            content = new ContentManager(serviceProvider, "Content");

            this.global = global;
            this.levelNum = levelNum;
            this.font2 = font2;
            this.rumbleObject = rumbleObject;

            // The eight textures are loaded through this level's own content manager, so Dispose
            // unloads them along with the level.
            LoadParticleTextures();

            ledges = new List<Tile>();
            webbed = new List<Vector2>();
            thread = new List<Point>();
            pegs = new List<Tile>();
            fireTiles = new List<Tile>();
            waterTiles = new List<Tile>();
            rainTiles = new List<Tile>();
            cloudTiles = new List<Tile>();
            gasTiles = new List<Tile>();
            exitTiles = new List<Tile>();
            enemies = new List<Enemy>();
            treeWebs = new List<TreeWeb>();
            deadEnemies = new List<Enemy>();
            levelemmitters = new List<Emmitter>();
            addScores = new List<AddScore>();
            deadScores = new List<AddScore>();
            signsOnLevel = new List<int>();
            gasClouds = new List<GasCloud>();
            // Pairs (0,1), (2,3) and (4,5) each start at X 0 and X 60; only their scroll speeds
            // differ.
            waveRects = new Rectangle[6];
            waveRects[0] = new Rectangle(0, 0, 60, 70);
            waveRects[1] = new Rectangle(60, 0, 60, 70);
            waveRects[2] = new Rectangle(0, 0, 60, 70);
            waveRects[3] = new Rectangle(60, 0, 60, 70);
            waveRects[4] = new Rectangle(0, 0, 60, 70);
            waveRects[5] = new Rectangle(60, 0, 60, 70);
            waterMove = new int[3];

            score = 0;
            scoreString = "0";

            // Subtracts the score already recorded for the current level. With a total of 5000 and
            // 800 recorded, totalScore starts at 4200. The entry is chosen by global.levelNum, not
            // this.levelNum, and global.levelNum must be at least 1.
            totalScore = global.totalScore - global.levelScores[global.levelNum - 1];
            totalScoreString = global.totalScore.ToString();
            // Centred horizontally on X 960; CentreText keeps the Y of 90.
            totalScorePlace = CentreText(totalScoreString, font2, new Vector2(960, 90));

            scorePlace = CentreText(scoreString, font2, new Vector2(350, 90));

            multiplier = 1;
            multiplierString = "1";
            multiplierPlace = CentreText(multiplierString, font2, new Vector2(640, 110));

            multiplierTime = 0;

            // Load the level and ensure all of the lines are the same length.
            path = string.Format("Content\\Levels\\{0}.txt", levelNum);
            // Throws if any line differs in length from the first; also fills the tile lists,
            // enemies and signs, and creates the player and cameras.
            LoadMap(path);
            // Reads the totalBugs value that LoadMap accumulated.
            GetBugTotals();

            // Get remaining bonus values
            timeBonus = 500000;
        }

        private void LoadParticleTextures()
        {
            cloud001 = Content.Load<Texture2D>("Particles\\Cloud001");
            flame = Content.Load<Texture2D>("Particles\\Flame");
            particle005 = Content.Load<Texture2D>("Particles\\Particle005");
            multidot = Content.Load<Texture2D>("Particles\\MultiDot");
            laser = Content.Load<Texture2D>("Particles\\Laser");
            b = Content.Load<Texture2D>("Particles\\b");
            z = Content.Load<Texture2D>("Particles\\z");
            capturepart = Content.Load<Texture2D>("Particles\\starcrash");
        }

        private void LoadMap(string path)
        {
            List<string> lines = new List<string>();
            using (StreamReader reader = new StreamReader(TitleContainer.OpenStream(path)))
            {
                string line = reader.ReadLine();
                width = line.Length;

                while (line != null)
                {
                    lines.Add(line);
                    if (line.Length != width)
                        throw new Exception(string.Format("The length of line {0} is different from all preceeding lines.", lines.Count));

                    line = reader.ReadLine();
                }
            }

            // Allocated with width first, so code indexes tiles by column and then row.
            tiles = new Tile[width, lines.Count];
            height = lines.Count;

            for (int y = 0; y < lines.Count; ++y)
            {
                for (int x = 0; x < width; ++x)
                {
                    // Row y of the text is read at character x, then stored at tiles[x, y].
                    char tileType = lines[y][x];
                    tiles[x, y] = LoadTile(tileType, x, y);
                }
            }
        }

        /// <summary>
        /// Maps one map character to a tile and, for most kinds, also adds that tile to the
        /// matching list, so per-frame code scans only the kinds it needs. Characters that spawn
        /// the player, enemies or signs create them as a side effect and return a None tile, and
        /// unknown characters also give None. Each enemy character adds one to totalBugs.
        /// </summary>
        private Tile LoadTile(char tileType, int x, int y)
        {
            switch (tileType)
            {
                // Blank space
                case '.':
                    return new Tile(Tiletype.None, x, y, this);
                // Ledge
                case 'l':
                    {
                        Tile temp = new Tile(Tiletype.Ledge, x, y, this);
                        ledges.Add(temp);
                        return temp;
                    }
                // 'd' makes a Ground tile but is stored in ledges as well, so the rope sticks to
                // it exactly as it does to a ledge.
                case 'd':
                    {
                        Tile temp = new Tile(Tiletype.Ground, x, y, this);
                        ledges.Add(temp);
                        return temp;
                    }
                // Pegs
                case 'p':
                    {
                        Tile temp = new Tile(Tiletype.Peg, x, y, this);
                        pegs.Add(temp);
                        return temp;
                    }
                // Tree and base tiles go into no list, so none of the per-frame scans in this
                // class see them.
                case 't':
                    {
                        Tile temp = new Tile(Tiletype.Tree, x, y, this);
                        return temp;
                    }
                case 'b':
                    {
                        Tile temp = new Tile(Tiletype.Base, x, y, this);
                        return temp;
                    }

                // Player
                case 'S':
                    // The player is placed by grid cell; a second 'S' would replace the player and
                    // both cameras.
                    player = new Spider(x, y, this);
                    camera = new Camera(new Vector2(), this);
                    zoomCamera = new Camera(new Vector2(0), this);
                    return new Tile(Tiletype.None, x, y, this);

                // Exits
                case 'E':
                    {
                        Tile temp = new Tile(Tiletype.Exit, x, y, this);
                        exitTiles.Add(temp);
                        return temp;
                    }
                //fire peg
                case 'f':
                    {
                        Tile temp = new Tile(Tiletype.FirePeg, x, y, this);
                        fireTiles.Add(temp);
                        return temp;
                    }

                //water pool
                case 'w':
                    {
                        Tile temp = new Tile(Tiletype.WaterPool, x, y, this);
                        waterTiles.Add(temp);
                        return temp;
                    }

                //cloud
                case 'c':
                    {
                        Tile temp = new Tile(Tiletype.Cloud, x, y, this);
                        cloudTiles.Add(temp);
                        return temp;
                    }

                // waterfall
                case 'r':
                    {
                        Tile temp = new Tile(Tiletype.WaterFall, x, y, this);
                        rainTiles.Add(temp);
                        return temp;
                    }

                // gas
                case 'g':
                    {
                        Tile temp = new Tile(Tiletype.Gas, x, y, this);
                        gasTiles.Add(temp);
                        return temp;
                    }

                // Z = Fly enemy
                case 'z':
                    // Lower-case 'z' also adds a fly but leaves a Tree tile in its cell, unlike
                    // 'F', which leaves a None tile.
                    enemies.Add(new Enemy(EnemyTypes.Fly, new Rectangle(60 * x, 60 * y, 60, 60), this));
                    totalBugs++;
                    return new Tile(Tiletype.Tree, x, y, this);

                // W = Wasp enemy
                case 'W':
                    // Every enemy kind adds one to totalBugs, which GetBugTotals turns into the
                    // displayed total.
                    enemies.Add(new Enemy(EnemyTypes.Wasp, new Rectangle(60 * x, 60 * y, 60, 60), this));
                    totalBugs++;
                    return new Tile(Tiletype.None, 0, 0, this);

                // H = Hornet enemy
                case 'H':
                    enemies.Add(new Enemy(EnemyTypes.Hornet, new Rectangle(60 * x, 60 * y, 60, 60), this));
                    totalBugs++;
                    return new Tile(Tiletype.None, 0, 0, this);

                // B = Beetle enemy
                case 'B':
                    enemies.Add(new Enemy(EnemyTypes.Beetle, new Rectangle(60 * x, 60 * y, 60, 60), this));
                    totalBugs++;
                    return new Tile(Tiletype.None, 0, 0, this);

                // A = Ant enemy
                case 'A':
                    enemies.Add(new Enemy(EnemyTypes.Ant, new Rectangle(60 * x, 60 * y, 60, 60), this));
                    totalBugs++;
                    return new Tile(Tiletype.None, 0, 0, this);

                // F = Fly enemy
                case 'F':
                    enemies.Add(new Enemy(EnemyTypes.Fly, new Rectangle(60 * x, 60 * y, 60, 60), this));
                    totalBugs++;
                    return new Tile(Tiletype.None, 0, 0, this);

                //Sign 1
                case '0':
                    {
                        // A digit picks a sign slot whose meaning depends on levelNum; LoadSigns
                        // does the mapping.
                        LoadSigns(0, x, y);
                        return new Tile(Tiletype.None, 0, 0, this);
                    }
                //Sign 2
                case '1':
                    {
                        LoadSigns(1, x, y);
                        return new Tile(Tiletype.None, 0, 0, this);
                    }
                //Sign 3
                case '2':
                    {
                        LoadSigns(2, x, y);
                        return new Tile(Tiletype.None, 0, 0, this);
                    }
                //Sign 4
                case '3':
                    {
                        LoadSigns(3, x, y);
                        return new Tile(Tiletype.None, 0, 0, this);
                    }
                case '4':
                    {
                        LoadSigns(4, x, y);
                        return new Tile(Tiletype.None, 0, 0, this);
                    }
                // Gas Cloud
                case '>':
                    // Gas cloud tiles are not added to gasTiles, so UpdateEmmitters does not
                    // advance them.
                    return new Tile(Tiletype.GasCloud, x, y, this);

                // Any other character, including the '.' case above, gives an empty tile at its
                // own cell.
                default:
                    return new Tile(Tiletype.None, x, y, this);
            }
        }

        /// <summary>
        /// Turns a per-map sign digit into an index in global.signPosts for the current level. It
        /// records that index in signsOnLevel and sets the sign's pixel rectangle to the cell,
        /// raised by 10 pixels. On level 3, digit '1' at column 5, row 2 selects signPosts[4] and
        /// sets it to (300, 110, 60, 60). Level 1 handles digits 0 to 4 and the other listed levels
        /// only digit 0; any other level or digit adds nothing.
        /// </summary>
        private void LoadSigns(int sign, int x, int y)
        {
            switch (levelNum)
            {
                case 1:
                    {
                        if (sign == 0)
                        {
                            signsOnLevel.Add(0);
                            global.signPosts[0].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        if (sign == 1)
                        {

                            signsOnLevel.Add(1);
                            global.signPosts[1].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        if (sign == 2)
                        {

                            signsOnLevel.Add(6);
                            global.signPosts[6].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        if (sign == 3)
                        {

                            signsOnLevel.Add(7);
                            global.signPosts[7].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        if (sign == 4)
                        {

                            // On level 1 the digits do not map to consecutive indices: digit 2
                            // selects sign 6, digit 3 selects sign 7 and digit 4 selects sign 2.
                            signsOnLevel.Add(2);
                            global.signPosts[2].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        break;
                    }
                case 3:
                    {
                        if (sign == 0)
                        {
                            signsOnLevel.Add(3);
                            global.signPosts[3].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        if (sign == 1)
                        {
                            signsOnLevel.Add(4);
                            global.signPosts[4].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        break;
                    }
                case 6:
                    {
                        if (sign == 0)
                        {
                            signsOnLevel.Add(8);
                            global.signPosts[8].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        break;
                    }

                case 8:
                    {
                        if (sign == 0)
                        {
                            signsOnLevel.Add(9);
                            global.signPosts[9].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        break;
                    }
                case 11:
                    {
                        if (sign == 0)
                        {
                            signsOnLevel.Add(5);
                            global.signPosts[5].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        break;
                    }
                case 14:
                    {
                        if (sign == 0)
                        {
                            signsOnLevel.Add(13);
                            global.signPosts[13].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        break;
                    }
                case 17:
                    {
                        if (sign == 0)
                        {
                            signsOnLevel.Add(14);
                            global.signPosts[14].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        break;
                    }
                case 20:
                    {
                        if (sign == 0)
                        {
                            signsOnLevel.Add(10);
                            global.signPosts[10].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        break;
                    }
                case 24:
                    {
                        if (sign == 0)
                        {
                            signsOnLevel.Add(15);
                            global.signPosts[15].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        break;
                    }
                case 28:
                    {
                        if (sign == 0)
                        {
                            signsOnLevel.Add(11);
                            global.signPosts[11].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        break;
                    }
                case 31:
                    {
                        if (sign == 0)
                        {
                            signsOnLevel.Add(16);
                            global.signPosts[16].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        break;
                    }
                case 35:
                    {
                        if (sign == 0)
                        {
                            signsOnLevel.Add(12);
                            global.signPosts[12].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        break;
                    }

                case 10:
                    {
                        if (sign == 0)
                        {
                            signsOnLevel.Add(17);
                            global.signPosts[17].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);

                        }
                        break;
                    }
                case 22:
                    {
                        if (sign == 0)
                        {
                            signsOnLevel.Add(18);
                            global.signPosts[18].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        break;
                    }
                case 30:
                    {
                        if (sign == 0)
                        {
                            signsOnLevel.Add(19);
                            global.signPosts[19].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        break;
                    }
                case 33:
                    {
                        if (sign == 0)
                        {
                            signsOnLevel.Add(20);
                            global.signPosts[20].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        break;
                    }
                case 37:
                    {
                        if (sign == 0)
                        {
                            signsOnLevel.Add(21);
                            global.signPosts[21].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        break;
                    }
                case 44:
                    {
                        if (sign == 0)
                        {
                            signsOnLevel.Add(22);
                            global.signPosts[22].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        break;
                    }
                case 47:
                    {
                        if (sign == 0)
                        {
                            signsOnLevel.Add(23);
                            global.signPosts[23].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        break;
                    }
                case 53:
                    {
                        if (sign == 0)
                        {
                            signsOnLevel.Add(24);
                            global.signPosts[24].gamePos = new Rectangle(x * 60, y * 60 - 10, 60, 60);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// While startTimer is not negative, each call holds the player at farZoom, and once the
        /// timer reaches zero or below it sets zoom to 3. At 16 milliseconds a frame, 2000 lasts
        /// 125 calls. Because the guard is &gt;= 0, a timer that lands exactly on 0 runs one more
        /// time, subtracts again and sets 3 again. After the timer is negative the method does
        /// nothing, so later zoom changes are left alone.
        /// </summary>
        public void StartTimer(GameTime gameTime)
        {
            if (startTimer >= 0)
            {
                // Milliseconds is only the millisecond part of the elapsed TimeSpan, 0 to 999, not
                // its total.
                startTimer -= gameTime.ElapsedGameTime.Milliseconds;
                player.zoom = player.farZoom;

                if (startTimer <= 0)
                {
                    player.zoom = 3;
                }
            }
        }

        /// <summary>
        /// Walks the rope's points in list order and stops at the first point that touches
        /// anything. For that point, ledges are tested first, then pegs, fire, waterfall and water.
        /// A ledge hit attaches the rope and leaves the method at once. For the other kinds every
        /// list is still checked against the same point, so a point inside both a peg and a fire
        /// tile ends up retracting, because fire is tested after the peg has set the rope taut.
        /// </summary>
        public void CheckRopeAttachment()
        {
            bool hitSomething = false;

            foreach (Vector2 point in player.rope.pointsonRope)
            {
                foreach (Tile ledge in ledges)
                {
                    if (ledge.rectangle.Contains(new Point((int)point.X, (int)point.Y)))
                    {
                        // Points equal in value to the rope's first few entries are never treated
                        // as ledge contacts. On a short rope the clamped indices fall back to
                        // earlier entries.
                        if (point != player.rope.pointsonRope[0] && point != player.rope.pointsonRope[MathHelper.Clamp(1, 0, player.rope.pointsonRope.Count - 1)]
                            && point != player.rope.pointsonRope[MathHelper.Clamp(2, 0, player.rope.pointsonRope.Count - 2)]
                            && point != player.rope.pointsonRope[MathHelper.Clamp(3, 0, player.rope.pointsonRope.Count - 3)])
                        {
                            // The mark is stored 3 pixels up and left of the integer contact
                            // point, and Contains stops repeat marks at the same spot.
                            Vector2 webby = new Vector2((int)point.X - 3, (int)point.Y - 3);
                            if (!webbed.Contains(webby))
                            {
                                webbed.Add(webby);
                            }
                            player.rope.ropeState = RopeState.taut;
                            player.rope.endPos = point;
                            // Length is the straight distance from the player's rectangle centre
                            // to the contact point; a centre at (100, 100) and a point at (130,
                            // 140) give 50.
                            player.rope.length = new Vector2(player.rope.endPos.X - player.rectangle.Center.X, player.rope.endPos.Y - player.rectangle.Center.Y).Length();
                            hitSomething = true;
                            break;
                        }
                    }
                }
                if (hitSomething)
                {
                    break;
                }

                foreach (Tile peg in pegs)
                {
                    // A peg that overlaps the player's rectangle is ignored by this test.
                    if (peg.rectangle.Contains(new Point((int)point.X, (int)point.Y)) && !peg.rectangle.Intersects(player.rectangle))
                    {
                        hitSomething = true;
                        // Hitting the peg already held still counts as a hit and ends the scan,
                        // but changes nothing on the rope.
                        if (peg != player.rope.pegged)
                        {
                            // A thread is spun only when the rope moves to a different peg while
                            // it is taut or caught and the tile it currently holds is of type Peg.
                            if ((player.rope.ropeState == RopeState.taut || player.rope.ropeState == RopeState.caught)
                                && player.rope.pegged.tileType == Tiletype.Peg)
                            {
                                // create thread
                                CreateThread(player.rope.pegged, peg);
                            }
                            player.rope.ropeState = RopeState.taut;
                            // The rope snaps to the peg's centre, not to the point that touched
                            // it.
                            player.rope.endPos = new Vector2(peg.rectangle.Center.X, peg.rectangle.Center.Y);
                            player.rope.length = new Vector2(player.rope.endPos.X - player.rectangle.Center.X, player.rope.endPos.Y - player.rectangle.Center.Y).Length();
                            player.rope.pegged = peg;
                        }
                        break;
                    }
                }

                foreach (Tile fire in fireTiles)
                {
                    if (fire.rectangle.Contains(new Point((int)point.X, (int)point.Y)))
                    {
                        // Spawns a fire effect at the contact point and pulls the rope back.
                        levelemmitters.Add(new Emmitter(EmitterTypes.WebFire, point, this));
                        player.rope.ropeState = RopeState.retract;
                        hitSomething = true;
                        break;
                    }
                }

                foreach (Tile rain in rainTiles)
                {
                    if (rain.rectangle.Contains(new Point((int)point.X, (int)point.Y)))
                    {
                        player.rope.ropeState = RopeState.retract;
                        hitSomething = true;
                        break;
                    }
                }

                foreach (Tile water in waterTiles)
                {
                    if (water.rectangle.Contains(new Point((int)point.X, (int)point.Y)))
                    {
                        player.rope.ropeState = RopeState.retract;
                        hitSomething = true;
                        break;
                    }
                }

                if (hitSomething)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Updates each enemy and kills it if its rectangle contains any thread point, stopping the
        /// buzz first for a hornet. It then tests every rope point against the enemy: a caught or
        /// taut rope webs it, and a fired or retracting rope shoots it. Those calls run once for
        /// each rope point inside the rectangle, so one enemy can receive several in a frame, and
        /// the rope test still runs after a thread kill. Removal waits until after the loop,
        /// because changing enemies while foreach walks it throws.
        /// </summary>
        public void UpdateEnemies()
        {
            deadEnemies.Clear();

            foreach (Enemy enemy in enemies)
            {
                enemy.UpdateEnemy();

                foreach (Point spot in thread)
                {
                    if (enemy.position.Contains(spot))
                    {
                        if (enemy.enemyType == EnemyTypes.Hornet)
                        {
                            global.StopBuzz();
                        }
                        enemy.KillEnemy();
                        // Only leaves the thread scan; the rope checks below still run for this
                        // enemy.
                        break;
                    }
                }

                foreach (Vector2 point in player.rope.pointsonRope)
                {
                    if (enemy.position.Contains(new Point((int)point.X, (int)point.Y)))
                    {
                        if (player.rope.ropeState == RopeState.caught || player.rope.ropeState == RopeState.taut)
                            enemy.Webbed(point);
                        else if (player.rope.ropeState == RopeState.fired || player.rope.ropeState == RopeState.retract)
                        {
                            enemy.Shot();
                        }
                    }
                }
            }

            // Deferred removal of whatever ended up in deadEnemies during this pass.
            foreach (Enemy enemy in deadEnemies)
            {
                enemies.Remove(enemy);
            }


        }

        /// <summary>
        /// Advances the emitter of each fire, gas, cloud, waterfall and exit tile, then every
        /// emitter in levelemmitters. Cloud tiles update their colour before their emitter.
        /// </summary>
        public void UpdateEmmitters()
        {
            foreach (Tile emmittertile in fireTiles)
            {
                emmittertile.emmitter.UpdateEmmitter();
            }

            foreach (Tile gastile in gasTiles)
            {
                gastile.emmitter.UpdateEmmitter();
            }

            foreach (Tile cloudemmitter in cloudTiles)
            {
                cloudemmitter.UpdateColour();
                cloudemmitter.emmitter.UpdateEmmitter();
            }

            foreach (Tile rainemmitter in rainTiles)
            {
                rainemmitter.emmitter.UpdateEmmitter();
            }

            foreach (Tile exitemmitter in exitTiles)
            {
                exitemmitter.emmitter.UpdateEmmitter();
            }

            foreach (Emmitter allemmitters in levelemmitters)
            {
                allemmitters.UpdateEmmitter();
            }
        }

        /// <summary>
        /// Works in two passes: the first updates live popups and gathers dead ones, and the second
        /// removes those, because removing from addScores inside its own foreach would throw.
        /// </summary>
        public void UpdateScores()
        {
            deadScores.Clear();

            foreach (AddScore addScore in addScores)
            {
                if (addScore.alive)
                {
                    addScore.UpdateScore();
                }
                else
                    deadScores.Add(addScore);
            }

            foreach (AddScore addScore in deadScores)
            {
                addScores.Remove(addScore);
            }
        }

        public void UpdateGasClouds()
        {
            foreach (GasCloud gas in gasClouds)
            {
                gas.UpdateGasCloud();
            }
        }

        /// <summary>
        /// The camera follows the player's position, so this is only valid after a map containing
        /// 'S' has loaded.
        /// </summary>
        public void UpdateCamera()
        {
            camera.UpdateCamera(player.position);
        }

        /// <summary>
        /// Subtracts only while the bonus is positive, so the last step can take it a little below
        /// zero: 10 left minus a 16 ms frame gives -6. BonusStrings turns that into 0 points by
        /// integer division.
        /// </summary>
        public void UpdateBonus(GameTime gameTime)
        {
            if (timeBonus > 0)
            {
                timeBonus -= gameTime.ElapsedGameTime.Milliseconds;
            }

        }

        /// <summary>
        /// Banks every popup that is still alive into score and marks it dead so it is not added
        /// twice, then builds the bonus strings and finalLevelScore. With score 1200, timeBonus
        /// 45300, multiplier 4 and stamina 20.5, the result is 1200 + 45 + 4 + 102 = 1351; the
        /// stamina part is cast to int after multiplying by 5. Popups marked dead here are removed
        /// on the next UpdateScores call.
        /// </summary>
        public void BonusStrings()
        {
            foreach (AddScore pegScore in addScores)
            {
                if (pegScore.alive)
                {
                    score += pegScore.score;
                    pegScore.alive = false;
                }
            }

            timeBonusString = (timeBonus / 1000).ToString();

            multiplierBonusString = multiplier.ToString();

            staminaBonus = (int)(player.stamina * 5);
            staminaBonusString = staminaBonus.ToString();

            finalLevelScore = score + (timeBonus / 1000) + multiplier + (int)(player.stamina * 5);
            finalLevelScoreString = finalLevelScore.ToString();

        }

        /// <summary>
        /// Does nothing for a pair that is already linked; both pegs record the link, so the order
        /// of the pair does not matter. Otherwise it walks from the new peg's centre toward the old
        /// one in one-pixel steps and adds one point per whole pixel of distance, each shifted 1
        /// pixel up and left. Two pegs 120 pixels apart on one row give 120 points, ending one step
        /// short of the old peg's centre.
        /// </summary>
        private void CreateThread(Tile oldPeg, Tile newPeg)
        {
            if (!oldPeg.threaded.Contains(newPeg))
            {
                Vector2 direction = new Vector2(oldPeg.rectangle.Center.X - newPeg.rectangle.Center.X, oldPeg.rectangle.Center.Y - newPeg.rectangle.Center.Y);
                int length = (int)direction.Length();
                direction.Normalize();
                for (int i = 0; i < length; ++i)
                {
                    // The -1 offset matches the one-pixel shift applied to every thread point.
                    thread.Add(new Point((int)(newPeg.rectangle.Center.X + (direction.X * i)) - 1, (int)(newPeg.rectangle.Center.Y + (direction.Y * i)) - 1));
                }
                oldPeg.threaded.Add(newPeg);
                newPeg.threaded.Add(oldPeg);
                treeWebs.Add(new TreeWeb(oldPeg, newPeg));
            }
        }

        /// <summary>
        /// Random.Next excludes its upper bound, so adding 1 makes max inclusive; GetRandomInt(0,
        /// 255) can return 255.
        /// </summary>
        public int GetRandomInt(int min, int max)
        {
            return random.Next(min, max + 1);
        }

        /// <summary>
        /// Static, so all Level instances share one generator.
        /// </summary>
        static Random random = new Random();

        /// <summary>
        /// Scales the elapsed milliseconds by player.speedAdjust and truncates the result before
        /// subtracting; 300 left with a 16 ms frame at speedAdjust 0.5 leaves 292. When the time
        /// reaches 0 the multiplier resets to 1 and its string is rebuilt, but multiplierPlace is
        /// not recomputed.
        /// </summary>
        public void UpdateMultiplier(GameTime gametime)
        {
            if (multiplierTime != 0)
            {
                multiplierTime -= (int)(gametime.ElapsedGameTime.Milliseconds * player.speedAdjust);
                multiplierTime = MathHelper.Clamp(multiplierTime, 0, 5000);
                if (multiplierTime <= 0)
                {
                    multiplierTime = 0;
                    multiplier = 1;
                    multiplierString = multiplier.ToString();
                }
            }
        }

        /// <summary>
        /// Gives fixed colours for the powers of two from 2 to 1024 and for 2024 through 7024 in
        /// steps of 1000. Any other value, including 1, gets a new random colour on every call.
        /// </summary>
        public Color GetMultiplierColour()
        {
            switch (multiplier)
            {
                case 2:
                    return Color.Red;
                case 4:
                    return Color.Green;
                case 8:
                    return Color.CadetBlue;
                case 16:
                    return Color.DeepPink;
                case 32:
                    return Color.LimeGreen;
                case 64:
                    return Color.Orchid;
                case 128:
                    return Color.Tomato;
                case 256:
                    return Color.Yellow;
                case 512:
                    return Color.Salmon;
                case 1024:
                    return Color.Ivory;
                case 2024:
                    return Color.Firebrick;
                case 3024:
                    return Color.Gold;
                case 4024:
                    return Color.Silver;
                case 5024:
                    return Color.Plum;
                case 6024:
                    return Color.Olive;
                case 7024:
                    return Color.Black;
                default:
                    return new Color(GetRandomInt(0, 255), GetRandomInt(0, 255), GetRandomInt(0, 255));
            }
        }

        /// <summary>
        /// Each call adds 100, 200 and 300 times speedAdjust to the three accumulators. When one
        /// reaches 600, its pair of rectangles moves one pixel right and the accumulator resets to
        /// 0, dropping any excess. At speedAdjust 1 the pairs move every 6, 3 and 2 calls. Wrapping
        /// at 120 keeps every X within 0 to 119, so a rectangle starting at 60 is back at 0 after
        /// 60 steps.
        /// </summary>
        public void UpdateWaveRects()
        {
            waterMove[0] += (int)(100 * player.speedAdjust);
            waterMove[1] += (int)(200 * player.speedAdjust);
            waterMove[2] += (int)(300 * player.speedAdjust);

            if (waterMove[0] >= 600)
            {
                waveRects[0].X++;
                waveRects[1].X++;
                waterMove[0] = 0;
            }

            if (waterMove[1] >= 600)
            {
                waveRects[2].X++;
                waveRects[3].X++;
                waterMove[1] = 0;
            }

            if (waterMove[2] >= 600)
            {
                waveRects[4].X++;
                waveRects[5].X++;
                waterMove[2] = 0;
            }

            // Wraps X back by 120 so each rectangle cycles through the same 120-pixel span.
            for (int i = 0; i < 6; ++i)
            {
                if (waveRects[i].X >= 120)
                {
                    waveRects[i].X -= 120;
                }
            }
        }

        /// <summary>
        /// Must run after LoadMap, which counts totalBugs. requiredBugs comes from a fixed table
        /// for levels 1 to 53, and any other level leaves it unchanged, which is 0 for a new Level.
        /// </summary>
        private void GetBugTotals()
        {
            totalBugsString = totalBugs.ToString();
            totalBugsPlace = CentreText(totalBugsString, font2, new Vector2(160, 220));

            switch (levelNum)
            {
                case 1:
                    {
                        requiredBugs = 4;
                        break;
                    }
                case 2:
                    {
                        requiredBugs = 11;
                        break;
                    }
                case 3:
                    {
                        requiredBugs = 9;
                        break;
                    }
                case 4:
                    {
                        requiredBugs = 5;
                        break;
                    }
                case 5:
                    {
                        requiredBugs = 9;
                        break;
                    }
                case 6:
                    {
                        requiredBugs = 5;
                        break;
                    }
                case 7:
                    {
                        requiredBugs = 8;
                        break;
                    }
                case 8:
                    {
                        requiredBugs = 4;
                        break;
                    }
                case 9:
                    {
                        requiredBugs = 5;
                        break;
                    }
                case 10:
                    {
                        requiredBugs = 13;
                        break;
                    }
                case 11:
                    {
                        requiredBugs = 9;
                        break;
                    }
                case 12:
                    {
                        requiredBugs = 30;
                        break;
                    }
                case 13:
                    {
                        requiredBugs = 8;
                        break;
                    }
                case 14:
                    {
                        requiredBugs = 5;
                        break;
                    }
                case 15:
                    {
                        requiredBugs = 6;
                        break;
                    }
                case 16:
                    {
                        requiredBugs = 6;
                        break;
                    }
                case 17:
                    {
                        requiredBugs = 6;
                        break;
                    }
                case 18:
                    {
                        requiredBugs = 15;
                        break;
                    }
                case 19:
                    {
                        requiredBugs = 13;
                        break;
                    }
                case 20:
                    {
                        requiredBugs = 7;
                        break;
                    }
                case 21:
                    {
                        requiredBugs = 9;
                        break;
                    }
                case 22:
                    {
                        requiredBugs = 9;
                        break;
                    }
                case 23:
                    {
                        requiredBugs = 2;
                        break;
                    }
                case 24:
                    {
                        requiredBugs = 7;
                        break;
                    }
                case 25:
                    {
                        requiredBugs = 20;
                        break;
                    }
                case 26:
                    {
                        requiredBugs = 6;
                        break;
                    }
                case 27:
                    {
                        requiredBugs = 15;
                        break;
                    }
                case 28:
                    {
                        requiredBugs = 6;
                        break;
                    }
                case 29:
                    {
                        requiredBugs = 10;
                        break;
                    }
                case 30:
                    {
                        requiredBugs = 6;
                        break;
                    }
                case 31:
                    {
                        requiredBugs = 6;
                        break;
                    }
                case 32:
                    {
                        requiredBugs = 9;
                        break;
                    }
                case 33:
                    {
                        requiredBugs = 15;
                        break;
                    }
                case 34:
                    {
                        requiredBugs = 6;
                        break;
                    }
                case 35:
                    {
                        requiredBugs = 13;
                        break;
                    }
                case 36:
                    {
                        requiredBugs = 10;
                        break;
                    }
                case 37:
                    {
                        requiredBugs = 15;
                        break;
                    }
                case 38:
                    {
                        requiredBugs = 7;
                        break;
                    }
                case 39:
                    {
                        requiredBugs = 10;
                        break;
                    }
                case 40:
                    {
                        requiredBugs = 5;
                        break;
                    }
                case 41:
                    {
                        requiredBugs = 8;
                        break;
                    }
                case 42:
                    {
                        requiredBugs = 20;
                        break;
                    }
                case 43:
                    {
                        requiredBugs = 28;
                        break;
                    }
                case 44:
                    {
                        requiredBugs = 6;
                        break;
                    }
                case 45:
                    {
                        requiredBugs = 6;
                        break;
                    }
                case 46:
                    {
                        requiredBugs = 15;
                        break;
                    }
                case 47:
                    {
                        requiredBugs = 2;
                        break;
                    }
                case 48:
                    {
                        requiredBugs = 8;
                        break;
                    }
                case 49:
                    {
                        requiredBugs = 10;
                        break;
                    }
                case 50:
                    {
                        requiredBugs = 10;
                        break;
                    }
                case 51:
                    {
                        requiredBugs = 4;
                        break;
                    }
                case 52:
                    {
                        requiredBugs = 4;
                        break;
                    }
                case 53:
                    {
                        requiredBugs = 10;
                        break;
                    }
            }

            // Centred on X 160 below the total-bugs text, which sits at Y 220.
            requiredBugsString = requiredBugs.ToString();
            requiredBugsPlace = CentreText(requiredBugsString, font2, new Vector2(160, 150));
        }

        /// <summary>
        /// Centres only horizontally: X moves left by half the measured width and Y is kept. Text
        /// 80 pixels wide placed around (640, 110) starts at (600, 110).
        /// </summary>
        public Vector2 CentreText(string text, SpriteFont font, Vector2 position)
        {
            Vector2 textnum = font.MeasureString(text);
            return new Vector2(position.X - (textnum.X / 2), position.Y);
        }

        /// <summary>
        /// Unloads every asset this level's content manager loaded, including the particle
        /// textures, so none of them may be used after this call.
        /// </summary>
        public void Dispose()
        {
            Content.Unload();
        }
    }
}
