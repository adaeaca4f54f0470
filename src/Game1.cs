using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using EasyStorage;
using System;
using System.IO;

namespace Flycatcher
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Game
    {
        //we are creating a class that is a subclass of the XNA game
        //a game object that is going to be the whole game.
        //Now lets create some variables. First we create 3 GraphicsDevice, SpriteBatch and GraphicsManager.
        IAsyncSaveDevice saveDevice; //the storage device chosen by the player.
        GraphicsDeviceManager graphics; //this is to initialise the device aka the resolution and if it is 720p etc. 
        SpriteBatch spriteBatch; //spritebatch allows beginning and end code.
        Texture2D[] square;
        Texture2D arrow;
        Level level;
        SpriteFont font1; //for words
        SpriteFont font2; //for words
        SpriteFont font3; //for words
        Global global;
        Texture2D preSplash;
        GamePadState previousGamePadState; //for keeping track of the control pad.
        PlayerIndex whocontrols;
        Texture2D[] grassTile;
        Texture2D groundTile;
        Texture2D treeTile;
        Texture2D cloudTile;
        Texture2D waveTile;
        Texture2D wings;
        SignedInGamer mPlayer = null;
        bool saveDeviceSelected;
        bool endCheers;
        Texture2D flyBody;
        Texture2D fireBody;
        Texture2D waspBody;
        Texture2D beetleBody;
        Texture2D hornetBody;
        Texture2D spiderBody;
        Texture2D spiderbodyHanging;
        Texture2D legTiles;
        Texture2D spiderwebTiles;
        Texture2D signPostTiles;
        Texture2D xButton;
        Texture2D bButton;
        Texture2D aButton;
        Texture2D yButton;
        Texture2D staminaBox;
        Texture2D whiteCircle;
        Texture2D soundTriangle;
        Texture2D soundBox;
        Texture2D[] backgroundgrassTiles;
        Texture2D backgroundHills;
        Texture2D[] sunFace;
        Rectangle[] wingRect;
        Background[] background;
        Background[] menuBackground;
        Texture2D[] waves;
        Vector2 sunVector;
        string[] levelNames;
        int timer;
        float sunRotation;
        int scoreRight;
        int scoreLeft;
        int scoreInitialWait = 20; //for scoreboard moving faster
        int scoreSecWait = 15; //for scoreboard moving faster
        Camera backGroundCamera;
        Menu menu;
        bool loaded; //signature of loaded
        Emmitter emmitter;
        int scoreBoardNum;
        string userName;
        static GamerServicesComponent gamerServices;
        Rumble rumbleObject = new Rumble(); 

        //public Game1 constructor
        public Game1()
        {
            //use Game1 class to make a graphic
            graphics = new GraphicsDeviceManager(this); //make a graphics device, from the Game class and make a field for the Game1 class.
            // what content files are going to be loaded to the game.
            Content.RootDirectory = "Content";

            //set the "preferred" resolution at 720p
            //make sure TV is on HD.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;



        }
        //some public methods

        //This is run once, before the content is loaded.
        protected override void Initialize()
        {
            //subscribed to two events.
            SignedInGamer.SignedOut +=
                new EventHandler<SignedOutEventArgs>(SignOut);
            SignedInGamer.SignedIn +=
                new EventHandler<SignedInEventArgs>(CheckSignIn);

            // The gamer services component is added after base.Initialize, so it is initialized
            // here by hand.
            base.Initialize();
            GamerServices = new GamerServicesComponent(this);
            Components.Add(GamerServices);
            GamerServices.Initialize();

        }

        //the load content method is run once.
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice); //graphics device is a field in the game class that we inherited.
            
            //this holds the png files, rather than loading them individually. 
            square = new Texture2D[2];
            square[0] = Content.Load<Texture2D>("8square");
            square[1] = Content.Load<Texture2D>("4square");
            arrow = Content.Load<Texture2D>("arrow");
            soundTriangle = Content.Load<Texture2D>("soundtriangle");
            soundBox = Content.Load<Texture2D>("1030rect");
            font1 = Content.Load<SpriteFont>("Font1");
            font2 = Content.Load<SpriteFont>("Font2");
            font3 = Content.Load<SpriteFont>("Font3");
            grassTile = new Texture2D[4];
            grassTile[0] = Content.Load<Texture2D>(@"Tiles\normalgrass");
            grassTile[1] = Content.Load<Texture2D>(@"Tiles\normalgrassvar1");
            grassTile[2] = Content.Load<Texture2D>(@"Tiles\normalgrassvar2");
            grassTile[3] = Content.Load<Texture2D>(@"Tiles\normalgrassvar3");
            waves = new Texture2D[3];
            for (int i = 0; i < 3; i++)
            {
                waves[i] = Content.Load<Texture2D>(@"Tiles\newwave" + (i + 1).ToString());
            }
            preSplash = Content.Load<Texture2D>(@"Background\presplash");
            groundTile = Content.Load<Texture2D>(@"Tiles\ground");
            treeTile = Content.Load<Texture2D>(@"Tiles\tree");
            cloudTile = Content.Load<Texture2D>(@"Tiles\cloud");
            waveTile = Content.Load<Texture2D>(@"Tiles\staticwave");
            flyBody = Content.Load<Texture2D>(@"Fly\flybody");
            waspBody = Content.Load<Texture2D>(@"Fly\waspbody");
            fireBody = Content.Load<Texture2D>(@"Fly\firebody");
            hornetBody = Content.Load<Texture2D>(@"Fly\hornetbody");
            beetleBody = Content.Load<Texture2D>(@"Fly\beetlebody");
            spiderBody = Content.Load<Texture2D>(@"Fly\spiderbody");
            spiderbodyHanging = Content.Load<Texture2D>(@"Fly\spiderbodyhanging");
            legTiles = Content.Load<Texture2D>(@"Fly\spiderlegs");
            spiderwebTiles = Content.Load<Texture2D>(@"Fly\spiderweb");
            wings = Content.Load<Texture2D>(@"Fly\wings");
            signPostTiles = Content.Load<Texture2D>(@"Tiles\signs");
            xButton = Content.Load<Texture2D>(@"Tiles\xbutton");
            bButton = Content.Load<Texture2D>(@"Tiles\bButton");
            aButton = Content.Load<Texture2D>(@"Tiles\aButton");
            yButton = Content.Load<Texture2D>(@"Tiles\yButton");
            staminaBox = Content.Load<Texture2D>(@"staminabox");
            whiteCircle = Content.Load<Texture2D>(@"whitecircle");
            backgroundgrassTiles = new Texture2D[2];
            for (int i = 0; i < 2; i++)
            {
                backgroundgrassTiles[i] = Content.Load<Texture2D>(@"Background\backgrass" + i.ToString());
            }
            backgroundHills = Content.Load<Texture2D>(@"Background\backgroundhill");
            sunFace = new Texture2D[3];
            GenerateLevelNames();
            sunFace[0] = Content.Load<Texture2D>(@"Background\sun1");
            sunFace[1] = Content.Load<Texture2D>(@"Background\sun2");
            sunFace[2] = Content.Load<Texture2D>(@"Background\sun3");
            GenerateWingRects();

            global = new Global();
            global.gameState = GameState.PreSplash;
            previousGamePadState = GamePad.GetState(whocontrols);
            GenerateMenuBackGrounds();          
            menu = new Menu(global, GameState.SplashScreen, Guide.IsTrialMode);
            global.PlaySplash();
        }

        private void PromptMe()
        {
            EasyStorageSettings.SetSupportedLanguages(Language.English); //sets the supported language

            // Add the SaveDeviceSelector as a component
            SharedSaveDevice saveDevice = new SharedSaveDevice(); //a storage device. The devices you read or write to.
            Components.Add(saveDevice); //'add' the storage device

            // keep the save device in a field
            this.saveDevice = saveDevice;
            // Cancelling the device selector or losing the device gets a Force response, so a
            // device must still be chosen.
            saveDevice.DeviceSelectorCanceled +=
                   new EventHandler<SaveDeviceEventArgs>(
                       delegate(object s, SaveDeviceEventArgs e)
                       {
                           e.Response = SaveDeviceEventResponse.Force;
                       });
            //we set an event. Casting an event to the saveDevice. This is if you cancel the device selector.
            saveDevice.DeviceDisconnected +=
                   new EventHandler<SaveDeviceEventArgs>(
                       delegate(object s, SaveDeviceEventArgs e)
                       {
                           e.Response = SaveDeviceEventResponse.Force;
                       });
            //we set an event. Casting an event to the saveDevice. This is if the device is disconnected.
            saveDevice.PromptForDevice(); //ask the player for the device to use.
            saveDevice.DeviceSelected += new EventHandler<EventArgs>(
                delegate(object s, EventArgs e)
                {
                    // The chosen device is stored in Global, where Save and Load look for it.
                    Global.SaveDevice = (SaveDevice)s; //when the device is actually selected,
                    saveDeviceSelected = true; //signature.
                }
            );
        }
        public void Save(PlayerIndex playerIndex)
        {
            try
            {
                if (Global.SaveDevice.IsReady)
                {
                    // The options file is written line by line in a fixed order: highest level,
                    // then 60 pairs of level score and check value, then 25 sign flags, then total
                    // score and its check value. Load reads the same order back, so both must
                    // change together.
                    Global.SaveDevice.SaveAsync(Global.containerName, global.fileName_options,
                        delegate(Stream stream)
                        {
                            using (StreamWriter writer = new StreamWriter(stream))
                            {
                                writer.WriteLine(global.highestLevel); //saves the highest level reached.
                                for (int i = 0; i < 60; i++) //this saves the score and checksum digits
                                {
                                    writer.WriteLine(global.levelScores[i]);
                                    writer.WriteLine(global.levelScoresCheck[i]);
                                }
                                for (int i = 0; i < 25; i++) //this saves the signs read
                                {
                                    writer.WriteLine(global.signRead[i]);
                                }
                                writer.WriteLine(global.totalScore); //saves total score and checksum digit
                                writer.WriteLine(global.totalScoreCheck);
                            }
                        });
                    // The awards file holds 610 score and name pairs: 61 scoreboards of 10 places
                    // each, indexed as board * 10 + place, with board 0 for total scores.
                    Global.SaveDevice.SaveAsync(Global.containerName, Global.fileName_awards,
                        delegate (Stream stream)
                        {
                            using (StreamWriter writer = new StreamWriter(stream))
                            {
                                for (int i = 0; i < 610; i++) //saves score and name for the 10 places of every scoreboard.
                                {
                                    writer.WriteLine(global.highScores[i]);
                                    writer.WriteLine(global.userNames[i]);
                                }
                            }
                        });
                }
            }
            catch (System.Exception)
            {
                //errors while saving (e.g. the device is out of space) are ignored.
            }
        }
        public void Load()//load the options
        {
            try
            {
                if (Global.SaveDevice.FileExists(Global.containerName,
                    global.fileName_options))
                {
                    Global.SaveDevice.Load(Global.containerName,
                        global.fileName_options,
                        delegate(Stream stream)
                        {
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                // Lines are read in exactly the order Save writes them; a missing
                                // or non-numeric line throws, and the catch below ends the load.
                                global.highestLevel = int.Parse(reader.ReadLine());
                                // Only a saved highest level above 1 moves the current level;
                                // otherwise the current level is left as it is.
                                if (global.highestLevel > 1)
                                {
                                    global.levelNum = global.highestLevel;
                                }
                                for (int i = 0; i < 60; i++)
                                {
                                    global.levelScores[i] = int.Parse(reader.ReadLine());
                                    global.levelScoresCheck[i] = int.Parse(reader.ReadLine());
                                }
                                for (int i = 0; i < 25; i++)
                                {
                                    global.signRead[i] = bool.Parse(reader.ReadLine());
                                }
                                global.totalScore = int.Parse(reader.ReadLine());
                                global.totalScoreCheck = int.Parse(reader.ReadLine());
                                loaded = true;
                            }
                        });
                }
                else loaded = true;
                // The scoreboards are shared by every profile, so they are read even when this
                // profile has no save of its own yet.
                if (Global.SaveDevice.FileExists(Global.containerName, Global.fileName_awards))
                {
                    Global.SaveDevice.Load(Global.containerName,
                        Global.fileName_awards,
                        delegate (Stream stream)
                        {
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                // Must match the 610 pairs written by Save; the name is read back
                                // as a plain line, so a name containing a line break would shift
                                // every later entry.
                                for (int i = 0; i < 610; i++)
                                {
                                    global.highScores[i] = int.Parse(reader.ReadLine());
                                    global.userNames[i] = reader.ReadLine();
                                }
                            }
                        });
                }
            }
            catch (System.Exception)
            {
                //a save that cannot be read keeps what was read so far, and the game goes on.
                loaded = true;
            }

        }
        private void LoadLevel()
        {
            for (int i = 0; i < 3; i++)
            {
                if (global.musicCue[i].IsPlaying)
                {
                    global.musicCue[i].Stop(AudioStopOptions.Immediate);
                }
            }
            if (global.splashCue.IsPlaying)
            {
                global.splashCue.Stop(AudioStopOptions.Immediate);
            }
            if (global.buzzCue.IsPlaying)
            {
                global.buzzCue.Stop(AudioStopOptions.Immediate);
            }
            level = new Level(Services, global, global.levelNum, font1, font2, rumbleObject);
            global.PlayMusic();
            GenerateBackground();
        }

        void CheckSignIn(object sender, SignedInEventArgs e)
        {
            if (Gamer.SignedInGamers[whocontrols] != null)
            {
                mPlayer = Gamer.SignedInGamers[whocontrols];
                userName = mPlayer.Gamertag;
                global.fileName_options = userName;
            }
        }
        void SignOut(object sender, SignedOutEventArgs e)
        {
            if (Gamer.SignedInGamers[whocontrols] == null)
            {
                global.gameState = GameState.SplashScreen;
            }
        }

        //this clears out any resources that are hanging around after the game is over.
        protected override void UnloadContent()
        {
        }


        //now for some non-XNA code

        //this is the code that will take the wing tiles, and convert them into just rectangles.
        //this is just so I can put them all together in one spritesheet instead of 10 seperate sprites.
        private void GenerateWingRects()
        {
            // The wing sheet is one row of ten 40 by 20 frames; frame i starts at x = 40 * i, so
            // frame 3 is at x = 120.
            wingRect = new Rectangle[10];
            for (int i = 0; i < 10; i++)
            {
                wingRect[i] = new Rectangle(i * 40, 0, 40,20);
            }
        }

        /// <summary>
        /// Board 0 holds total scores and board n holds level n, so level 5 uses highScores[50] to
        /// highScores[59].
        /// </summary>
        private void CheckHighScores(int levelnum, int score, int totalscore) //scoreboard 0 holds the total scores, the others one level each.
        {
            bool scoreread = false; //whether the player already has a place on the total scoreboard.
            // Places run 0 (best) to 9 (10th). Walking up from 10th, each beaten place is pushed
            // down one and the new score takes it, so the new entry bubbles up until it meets a
            // score it does not beat. Example: scores 900, 500, 300 with score 600 end as 900,
            // 600, 500, 300.
            for (int i = 9; i >= 0; i--) //walk up the level's scoreboard from 10th place.
            {
                // A tie does not beat a place, so an equal older score keeps the higher position.
                if (global.highScores[levelnum * 10 + i] < score)
                {
                    if (i != 9) //move the beaten score down one place and take its place.
                    {
                        global.highScores[levelnum * 10 + i + 1] = global.highScores[levelnum * 10 + i];
                        global.userNames[levelnum * 10 + i + 1] = global.userNames[levelnum * 10 + i];
                        global.highScores[levelnum * 10 + i] = score;
                        global.userNames[levelnum * 10 + i] = userName;
                    }
                    else //10th place is simply overwritten.
                    {
                        global.highScores[levelnum * 10 + i] = score;
                        global.userNames[levelnum * 10 + i] = userName;
                    }
                }
                else
                {
                    break; //the score does not beat this place.
                }
            }
            // A player keeps at most one entry on the total scoreboard, matched by gamertag.
            for (int i = 9; i >= 0; i--) //look for the player on the total scoreboard.
            {
                if (global.userNames[i] == userName)
                {
                    scoreread = true;
                    if (global.highScores[i] < totalscore) //only a better total replaces the player's entry.
                    {
                        global.highScores[i] = totalscore;
                        if (i > 0) //move the entry up past any lower scores above it.
                        {
                            // This walks from the player's place to the top without stopping,
                            // moving the new total above every lower score it passes.
                            for (int j = i; j > 0; j--)
                            {
                                if (global.highScores[j - 1] < totalscore) //(j - 1) is the place above.
                                {
                                    global.highScores[j] = global.highScores[j - 1];
                                    global.userNames[j] = global.userNames[j - 1];
                                    global.highScores[j - 1] = totalscore; 
                                    global.userNames[j - 1] = userName;
                                    
                                }
                            }
                        }
                    }
                    break; //breaks out of for statement.
                }
            }
            // A new player's total enters the same way a level score does, bubbling up from 10th
            // place.
            if (!scoreread) //the player is not on the total scoreboard yet.
            {
                for (int i = 9; i >= 0; i--)
                {
                    if (global.highScores[i] < totalscore) //check to see if total score is greater than the highscore.
                    {
                        if (i != 9)
                        {
                            global.highScores[i + 1] = global.highScores[i]; //moves down the data fields.
                            global.userNames[i + 1] = global.userNames[i];
                            global.highScores[i] = totalscore; //moves down the data fields.
                            global.userNames[i] = userName;
                        }
                        else //10th place is simply overwritten.
                        {
                            global.highScores[i] = totalscore;
                            global.userNames[i] = userName;
                        }
                    }
                }
            }
        }
        //GenerateLevelNames is the method run in LoadContent to create the level names.
        private void GenerateLevelNames()
        {//so we set the levelNames array to 60 and then it will loop for every value in the array and turn it into a string.
            // Entry i holds the text of level i + 1, so it is indexed with levelNum - 1.
            levelNames = new string[60];
            for (int i = 0; i < 60; i++)
            {
                levelNames[i] = (i + 1).ToString();
            }
        }
        //generateBackground is the method run in LoadLevel to create the background of the game.
        private void GenerateBackground()
        {
            sunVector = new Vector2(400, 100);
            // Ten backdrop pieces 500 apart start at x = -2000, -1500, ... 2500.
            background = new Background[10]; //there are 10 backgrounds, 500 apart, starting 2000 off the screen on the left.
            for (int i = 0; i < 10; i++)
            {
                background[i] = new Background(i, 0, new Vector2(-2000 + (500 * i), 400));
            }
            // One random piece, 0 to 9 inclusive, gets texture 1 and the chimney smoke emitter
            // placed on it.
            int backgroundNum = GetRandomInt(0, 9); //gets a random integer from 0 to 9, to assign one to the house/tree backgound.
            background[backgroundNum].textureNum = 1;
            backGroundCamera = new Camera(new Vector2(0, 0), level);
            // The smoke offset of (249, 34) is measured from the chosen piece's position.
            emmitter = new Emmitter(EmitterTypes.Housesmoke, background[backgroundNum].position + new Vector2(249, 34), level);
        }
        //GenerateMenuBackGrounds is the method run in LoadContent to create the background of the menu.
        private void GenerateMenuBackGrounds()
        {
            menuBackground = new Background[10];
            for (int i = 0; i < 10; i++)
            {
                menuBackground[i] = new Background(i, 0, new Vector2(-2000 + (500 * i), 400));
            }
            int backgroundNum = GetRandomInt(0, 9);
            menuBackground[backgroundNum].textureNum = 1;
        }

        //this is a static random number generator, so only one is created for the whole game.
        private static Random random = new Random();
        //returns a random integer from min to max, both included.
        private int GetRandomInt(int min, int max)
        {
            return random.Next(min, max + 1);
        }
        //we can call this public function as a method to find out whether we can buy a game. It requires a player instance.
        public static bool CanPlayerBuyGame(PlayerIndex player)
        {
            //we create a new signedIn Gamer instance, called player
            SignedInGamer playerDetails = Gamer.SignedInGamers[player];
            if (playerDetails == null)
            {
                //if we have a null object player, then we are not signed in. 
                return false;
            }
            //else we return whether or not it is allowed to purchase a game based on parental avaliablity and stuff.
            return playerDetails.Privileges.AllowPurchaseContent;
        }
        
        //now for some voids used in update.
        //UpdateBackGrounds is a method used when updating the game to keep the background moving along with the character.
        private void UpdateBackGrounds()
        {
            if (level.player.spiderState != SpiderState.dying && level.player.spiderState != SpiderState.dead) //dont move camera when dying.
            {
                backGroundCamera.UpdateBackgroundCamera();
                for (int i = 0; i < 10; i++)
                {
                    // The backdrop moves at a tenth of the player's movement and the sun at a
                    // hundredth, so both look far away; a 50 pixel step moves the backdrop 5 and
                    // the sun 0.5.
                    background[i].position -= 0.1f * (level.player.position - level.player.previousposition);
                    //wrap the backgrounds around from one side to the other.
                    if (background[i].position.X < -2000)
                    {
                        background[i].position.X += 4500;
                    }
                    else if (background[i].position.X >= 3001)
                    {
                        background[i].position.X -= 4500;
                    }
                }
                //now for the sun.
                sunVector -= 0.01f * (level.player.position - level.player.previousposition);
            }
            //for the chimney/emitted background
            emmitter.pos = emmitter.pos - 0.1f * (level.player.position - level.player.previousposition);
            emmitter.UpdateEmmitter();
            foreach (Particle particle in emmitter.particles)
            {
                particle.pos = particle.pos - 0.1f * (level.player.position - level.player.previousposition);
            }
            sunRotation += 0.01f; //not moving with camera to make it seem far away.
        }
        ///UpdateMenuBackGrounds is a method that produces the background movement from right to left.
        private void UpdateMenuBackGrounds()
        {
            for (int i = 0; i < 10; i++)
            {
                // The menu backdrop scrolls one pixel a frame to the left and only wraps on the
                // left edge.
                menuBackground[i].position.X -= 1; //move left.
                if (menuBackground[i].position.X < -2000)
                {
                    menuBackground[i].position.X += 4500; //reset at other side. Background will appear over but won't be noticed
                }
            }
            menu.UpdateMenuBugs();
        }
        //to move up or down the score board.
        private void UpdateHighScoreMenu(GamePadState currentPadState, GamePadState previousPadState)
        {
            // A single step needs a fresh press: the D-pad just pressed, or the stick just
            // crossing 0.4.
            if (currentPadState.DPad.Left == ButtonState.Pressed && previousPadState.DPad.Left == ButtonState.Released //to check if pressed and released.
                || currentPadState.ThumbSticks.Left.X < -0.4 && previousPadState.ThumbSticks.Left.X >= -0.4)
            {
                scoreBoardNum -= 1;
            }
            if (currentPadState.DPad.Right == ButtonState.Pressed && previousPadState.DPad.Right == ButtonState.Released
                || currentPadState.ThumbSticks.Left.X > 0.4 && previousPadState.ThumbSticks.Left.X <= 0.4)
            {
                scoreBoardNum += 1;
            }
            //if pressed, +1
            if (currentPadState.DPad.Left == ButtonState.Pressed
                || currentPadState.ThumbSticks.Left.X < -0.4)
            {
                scoreLeft += 1;
            }
            else//if released, set time to 0 
            {
                scoreLeft = 0;
            }
            if (currentPadState.DPad.Right == ButtonState.Pressed
                || currentPadState.ThumbSticks.Left.X > 0.4)
            {
                scoreRight += 1;
            }
            else
            {
                scoreRight = 0;
            }
            //2 different waits - initial and how long to wait (smaller number meaning more sensitive).
            if (scoreLeft == scoreInitialWait)
            {
                scoreBoardNum -= 1;
                scoreLeft = scoreSecWait; //to make it faster
            }
            if (scoreRight == scoreInitialWait)
            {
                scoreBoardNum += 1;
                scoreRight = scoreSecWait; //to make it faster
            }
        }
        //now what we do with the methods effected with XNA.We change the state of game using the update method.
        protected override void Update(GameTime gameTime)
        {
            // Rumble is updated every frame in every state, with the milliseconds since the last
            // frame.
            rumbleObject.Update(gameTime.ElapsedGameTime.Milliseconds, whocontrols);
            switch (global.gameState)
            {
                //sets up the update for each gamestate.

                //1.PreSplash
                case GameState.PreSplash:
                    // The pre-splash lasts 240 frames; Draw fades it in from black over the first
                    // 180.
                    timer++; //add 1 to the timer to get to a value of 240 where we move on.
                    if (timer >= 240)
                    {
                        global.gameState = GameState.SplashScreen;
                        timer = 0; //reset timer.
                    }
                    break;
                //2. SplashScreen
                case GameState.SplashScreen:
                    UpdateMenuBackGrounds(); //this makes the background run from right to left for every case it is displayed.
                    //1.we set a check to check if a gamer pad is connected to the program
                    for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
                    {
                        GamePadState testPadState = GamePad.GetState(i); //get the gamepad state. 
                        GamePadButtons gamePadButtons = testPadState.Buttons; //get the buttons on the gamepad
                        //2. we then get the buttons on the gamepad to produce a whocontrols instance.
                        if (gamePadButtons.Start == ButtonState.Pressed) //if the start button is pressed on whatever gamepad
                            //setup the whocontrols PlayerIndex and bind it to i.
                        {
                            
                            whocontrols = i;
                            rumbleObject.playerIndex = i;
                            // ShowSignIn opens the guide without waiting, so the gamer is usually
                            // still not signed in on this frame and the second check fails until
                            // Start is pressed again after signing in.
                            if (Gamer.SignedInGamers[whocontrols] == null) //if the gamer is not signed in
                            {
                                Guide.ShowSignIn(1, false); //sign them in to gamerservices
                            }
                            if (Gamer.SignedInGamers[whocontrols] != null) //if the gamer is signed in
                            {
                                mPlayer = Gamer.SignedInGamers[whocontrols]; //append this instance of the signedin gamer into the object mplayer
                                userName = mPlayer.Gamertag; //assign the gamertag to the username
                                global.fileName_options = userName; //assign the filename of the option save data to the options file.
                                if (saveDevice == null)
                                {
                                    PromptMe(); //let the user choose the storage device.
                                }
                            }
                            break;
                        }
                    }
                    // Load runs once a device is chosen, and sets loaded.
                    if (saveDeviceSelected)
                    {
                        Load();
                    }
                    if (loaded)
                    {
                        // Any score whose stored check value does not match is reset to 0, so
                        // edited save data does not count.
                        for (int i = 0; i < 60; i++)
                        {
                            if (!global.CheckScores(global.levelScores[i], global.levelScoresCheck[i]))
                            {
                                global.levelScores[i] = 0;
                            }
                        }
                        if (!global.CheckScores(global.totalScore, global.totalScoreCheck))
                        {
                            global.totalScore = 0;
                        }
                        // Read flags from the save are copied to the signs and their source
                        // rectangles rebuilt so read signs look different.
                        for (int i = 0; i < 25; i++)
                        {
                            global.signPosts[i].read = global.signRead[i];
                            global.signPosts[i].sourceSign = global.signPosts[i].GetSourceRect();
                        }
                        global.gameState = GameState.LoadMainMenu;
                    }
                    break;
                //3. MainMenu
                case GameState.MainMenu:
                    UpdateMenuBackGrounds(); //this moves the menu background.
                    menu.Update(GamePad.GetState(whocontrols), previousGamePadState); //this takes the game pad state of whoever is controlling
                    //the game and allows them to choose an option.
                    //as well as the previous gamepad state of whoever is allowed to control the game to choose options.
                    //so the if statements check to see if the option selected is ONE of the following options
                    //it does so by checking for a button press A or a start.
                    if (GamePad.GetState(whocontrols).Buttons.A == ButtonState.Pressed &&
                    previousGamePadState.Buttons.A == ButtonState.Released || GamePad.GetState(whocontrols).Buttons.Start == ButtonState.Pressed &&
                    previousGamePadState.Buttons.Start == ButtonState.Released)
                    {
                        if (menu.menuChoices[menu.currentSelection].menuType == MenuChoiceTypes.PurchaseGame) //if the options are
                            //to purchase the game.
                        {
                            if (Guide.IsTrialMode && CanPlayerBuyGame(whocontrols)) //if the game is in trial mode and whoevever is trying
                                //to control the game is allowed to buy it. e.g. it is not in parent control.
                            {
                                Guide.ShowMarketplace(whocontrols); //it redirects the user to the Marketplace. 
                            }
                        }
                    }
                    break;
                //4.PlayingGame
                case GameState.PlayingGame: //if the game is actually progressing. So this does not include a pause.
                    // Back restarts the level straight away, even mid-swing.
                    if (GamePad.GetState(whocontrols).Buttons.Back == ButtonState.Pressed
                    && previousGamePadState.Buttons.Back == ButtonState.Released)
                    {
                        LoadLevel(); //press back to reset the level to the start.
                    }
                    // Spider input uses independent axis dead zones, the same as the stored
                    // previous state at the end of Update.
                    level.player.UpdateSpider(GamePad.GetState(whocontrols, 
                        GamePadDeadZone.IndependentAxes), previousGamePadState); //updates the player's position, 
                    //based on who is using the controller. Gives the electronic input (from the controllers) 
                    //to update the player's position. 
                    level.StartTimer(gameTime);
                    // Rope checks and the camera stop while the spider dies or is dead, so the
                    // view holds still on the death.
                    if (level.player.spiderState != SpiderState.dying && level.player.spiderState != SpiderState.dead)
                    {
                        if (level.player.rope.ropeState == RopeState.fired
                            || level.player.rope.ropeState == RopeState.taut
                            || level.player.rope.ropeState == RopeState.caught
                            || level.player.rope.ropeState == RopeState.retract)
                        {
                            level.CheckRopeAttachment();
                        }
                        level.UpdateCamera();
                    }
                    if (level.player.spiderState == SpiderState.dead)
                    {
                        if (GamePad.GetState(whocontrols).Buttons.A == ButtonState.Pressed
                        && previousGamePadState.Buttons.A == ButtonState.Released)
                        {
                            LoadLevel(); //upon game over, press A to restart the level.
                        }
                    }
                    level.UpdateEmmitters();
                    level.UpdateEnemies();
                    level.UpdateMultiplier(gameTime);
                    level.player.UpdateDrawRectangle();
                    level.UpdateGasClouds();
                    level.UpdateWaveRects();
                    UpdateBackGrounds();
                    level.UpdateScores();
                    level.UpdateBonus(gameTime);
                    if (GamePad.GetState(whocontrols).Buttons.Start == ButtonState.Pressed
                    && previousGamePadState.Buttons.Start == ButtonState.Released)
                    {
                        global.gameState = GameState.LoadPauseMenu; //upon start, go to the pause menu.
                    }
                    break;
                //5.Paused
                case GameState.Paused:
                    menu.Update(GamePad.GetState(whocontrols), previousGamePadState);
                    if (GamePad.GetState(whocontrols).Buttons.A == ButtonState.Pressed &&
                    previousGamePadState.Buttons.A == ButtonState.Released || GamePad.GetState(whocontrols).
                    Buttons.Start == ButtonState.Pressed &&
                    previousGamePadState.Buttons.Start == ButtonState.Released)
                    {
                        if (menu.menuChoices[menu.currentSelection].menuType == MenuChoiceTypes.PurchaseGame)
                        {
                            if (Guide.IsTrialMode && CanPlayerBuyGame(whocontrols))
                            {
                                Guide.ShowMarketplace(whocontrols);
                            }
                        }
                    }
                    break;
                //6.LoadGame
                case GameState.LoadGame:
                    LoadLevel();
                    global.gameState = GameState.PlayingGame;
                    break;
                    
               //7. LoadMainMenu
               case GameState.LoadMainMenu:
                    menu = new Menu(global, GameState.MainMenu, Guide.IsTrialMode);
                    global.gameState = GameState.MainMenu;
                    break;
                    
                //8. LoadPauseMenu
                case GameState.LoadPauseMenu:
                    for (int i = 0; i < 3; i++)
                    {
                        if (global.musicCue[i].IsPlaying)
                        {
                            global.musicCue[i].Pause(); //pause the music while the game is paused.
                        }
                    }
                    menu = new Menu(global, GameState.Paused, Guide.IsTrialMode);
                    global.gameState = GameState.Paused;
                    break;
                //9.
                case GameState.ExitGame:
                    this.Exit(); //exit the game.
                    break;
                //10.
                case GameState.LevelComplete:
                    // timer is 0 only on the first frame of this state, so the scores, checks and
                    // save are handled once; adding 2 here keeps the next frames out of this
                    // block.
                    if (timer == 0)
                    {
                        level.BonusStrings(); //this prepares the bonus text for the level end screen.
                        // levelScores is 0-based, so level n is at index n - 1.
                        if (level.finalLevelScore > global.levelScores[global.levelNum - 1])
                        {
                            level.newHighScore = true;
                            emmitter = new Emmitter(EmitterTypes.HighScore, new Vector2(250, 330), level);
                            global.levelScores[global.levelNum - 1] = level.finalLevelScore;
                            // The total is rebuilt as the sum of all level scores, so it always
                            // matches them, and its check value is refreshed with it.
                            global.totalScore = global.levelScores.Sum();
                            global.totalScoreCheck = global.GenerateScoreCheck(global.totalScore); //sets up the final totalscore 
                            //scorechecksum.
                            global.levelScoresCheck[global.levelNum - 1] = global.GenerateScoreCheck(global.levelScores[global.levelNum - 1]);
                        }
                        // Level 53 is the last, so the highest level never goes past 53; trial
                        // play never raises it.
                        if (global.levelNum + 1 > global.highestLevel && global.levelNum < 53 && !Guide.IsTrialMode)
                            //if the next level is beyond the highest level reached and it is not in trial mode
                            //the next level becomes the highest level reached.
                        {
                            global.highestLevel = global.levelNum + 1;
                        }
                        if (!Guide.IsTrialMode) //scoreboards are only updated outside trial mode.
                        {
                            CheckHighScores(global.levelNum, level.finalLevelScore, global.totalScore); //this loads the adjusted scores
                            //into the scoreboards.
                        }
                        // Progress is saved whether or not the score improved.
                        Save(whocontrols); //save the progress.
                        timer = timer + 2;
                    }
                    // The count climbs 2 a frame, so each of the five values appears 50 frames
                    // after the last and a thud plays at 100, 200, 300 and 400.
                    if (timer < 500)
                    {
                        timer = timer + 2;
                        if (timer % 100 == 0)
                        {
                            global.PlayThud();
                        }
                        if (GamePad.GetState(whocontrols).Buttons.A == ButtonState.Pressed &&
                        previousGamePadState.Buttons.A == ButtonState.Released || GamePad.GetState(whocontrols).Buttons.Start == ButtonState.Pressed &&
                        previousGamePadState.Buttons.Start == ButtonState.Released)
                        //pressing A or start skips the count.
                        {
                            // Skipping jumps straight to the end, showing every value at once.
                            timer = 500;
                            global.PlayThud();
                        }
                    }
                    else
                    {
                        if (timer >= 500) //once all the scores are shown, the player chooses what to do next.
                        {
                            if (level.newHighScore)
                            {
                                if (!endCheers)
                                {
                                    // endCheers makes the cheer play once per result screen; every
                                    // exit from this screen clears it.
                                    global.PlayCheers(10);
                                    endCheers = true;
                                }
                                emmitter.UpdateEmmitter();
                            }
                            if (GamePad.GetState(whocontrols).Buttons.A == ButtonState.Pressed &&
                            previousGamePadState.Buttons.A == ButtonState.Released || GamePad.GetState(whocontrols).Buttons.Start == ButtonState.Pressed &&
                            previousGamePadState.Buttons.Start == ButtonState.Released)
                            {
                                // Trial play ends at level 20, where only purchase, retry and the
                                // scoreboard remain.
                                if (Guide.IsTrialMode && global.levelNum == 20) //in trial mode there is no
                                    //option to continue after the last trial level.
                                {

                                }
                                else //otherwise we load up the next level, or go back to the main menu after the last level.
                                {
                                    level.Dispose();
                                    global.levelNum = global.levelNum + 1; //progress to the next level
                                    // Finishing level 53 wraps to level 1 and returns to the main
                                    // menu instead of starting it.
                                    if (global.levelNum == 54)
                                    {
                                        global.levelNum = 1; //after the last level, go back to level 1
                                    }
                                    timer = 0; //set the timer back to zero
                                    LoadLevel();
                                    endCheers = false;
                                    if (global.levelNum == 1)
                                    {
                                        global.gameState = GameState.LoadMainMenu;
                                    }
                                    else
                                    {
                                        global.gameState = GameState.PlayingGame;
                                    }
                                }
                            }
                            if (GamePad.GetState(whocontrols).Buttons.B == ButtonState.Pressed &&
                            previousGamePadState.Buttons.B == ButtonState.Released)
                            {
                                level.Dispose();
                                timer = 0; //resets the timer
                                LoadLevel();
                                endCheers = false; //reloads the current level
                                global.gameState = GameState.PlayingGame;
                            }
                            if (GamePad.GetState(whocontrols).Buttons.X == ButtonState.Pressed &&
                            previousGamePadState.Buttons.X == ButtonState.Released)
                            {
                                level.Dispose();
                                timer = 0;
                                endCheers = false;
                                // The scoreboard opens on the board of the level just played.
                                scoreBoardNum = global.levelNum;
                                global.gameState = GameState.LoadScoreBoards;
                            }
                            if (GamePad.GetState(whocontrols).Buttons.Y == ButtonState.Pressed &&
                            previousGamePadState.Buttons.Y == ButtonState.Released)
                            {
                                if (Guide.IsTrialMode)
                                {
                                    if (CanPlayerBuyGame(whocontrols))
                                    {
                                        Guide.ShowMarketplace(whocontrols);
                                    }
                                }
                            }
                        }
                    }
                    break;
                //11.
                case GameState.GameSign:
                    if (GamePad.GetState(whocontrols).Buttons.B == ButtonState.Pressed &&
                    previousGamePadState.Buttons.B == ButtonState.Released)
                    {
                        global.gameState = GameState.PlayingGame;
                    }
                    break;
                //12.
                case GameState.MenuSign:

                    menu.ChangeSign(GamePad.GetState(whocontrols), previousGamePadState);
                    UpdateMenuBackGrounds();
                    break;
                //13.
                case GameState.Scoreboards:
                    UpdateMenuBackGrounds();
                    UpdateHighScoreMenu(GamePad.GetState(whocontrols), previousGamePadState);
                    // Boards run 0 to 53 and wrap at both ends: right from 53 gives 0, left from 0
                    // gives 53.
                    if (scoreBoardNum == 54)
                    {
                        scoreBoardNum = 0;
                    }
                    if (scoreBoardNum == -1)
                    {
                        scoreBoardNum = 53;
                    }
                    if (GamePad.GetState(whocontrols).Buttons.B == ButtonState.Pressed &&
                    previousGamePadState.Buttons.B == ButtonState.Released)
                    {
                        global.gameState = GameState.LoadMainMenu;
                    }
                    break;
                //14.
                case GameState.LoadScoreBoards:
                    global.gameState = GameState.Scoreboards;
                    break;
                //15.
                case GameState.LoadOptionsMenu:
                    menu = new Menu(global, GameState.OptionsMenu, Guide.IsTrialMode);
                    global.gameState = GameState.OptionsMenu;
                    break;
                //16.
                case GameState.LoadOptionsGame:
                    menu = new Menu(global, GameState.OptionsGame, Guide.IsTrialMode);
                    global.gameState = GameState.OptionsGame;
                    break;
                //17.
                case GameState.OptionsMenu:
                    UpdateMenuBackGrounds();
                    menu.Update(GamePad.GetState(whocontrols), previousGamePadState);
                    // Volume changes by 1 every frame the direction is held, with no fresh press
                    // needed.
                    if (GamePad.GetState(whocontrols).DPad.Right == ButtonState.Pressed
                        || GamePad.GetState(whocontrols).ThumbSticks.Left.X > 0.3f)
                    {
                        if (menu.menuChoices[menu.currentSelection].menuType == MenuChoiceTypes.Music)
                        {
                            global.musicVolume += 1;
                            global.UpdateMusic();
                        }
                        else if (menu.menuChoices[menu.currentSelection].menuType == MenuChoiceTypes.SoundEffects)
                        {
                            global.soundVolume += 1;
                            global.UpdateMusic();
                        }
                    }
                    if (GamePad.GetState(whocontrols).DPad.Left == ButtonState.Pressed
                        || GamePad.GetState(whocontrols).ThumbSticks.Left.X < -0.3f)
                    {
                        if (menu.menuChoices[menu.currentSelection].menuType == MenuChoiceTypes.Music)
                        {
                            global.musicVolume -= 1;
                            global.UpdateMusic();
                        }
                        else if (menu.menuChoices[menu.currentSelection].menuType == MenuChoiceTypes.SoundEffects)
                        {
                            global.soundVolume -= 1;
                            global.UpdateMusic();
                        }
                    }
                    // Values are clamped to 0 to 100 after the change, so a value may briefly pass
                    // the range before UpdateMusic is called.
                    global.musicVolume = (int)MathHelper.Clamp(global.musicVolume, 0f, 100f);
                    global.soundVolume = (int)MathHelper.Clamp(global.soundVolume, 0f, 100f);
                    if (GamePad.GetState(whocontrols).Buttons.B == ButtonState.Pressed &&
                    previousGamePadState.Buttons.B == ButtonState.Released)
                    {
                        global.gameState = GameState.LoadMainMenu;
                    }
                    break;
                //18.
                case GameState.OptionsGame:
                    menu.Update(GamePad.GetState(whocontrols), previousGamePadState);
                    if (GamePad.GetState(whocontrols).DPad.Right == ButtonState.Pressed
                        || GamePad.GetState(whocontrols).ThumbSticks.Left.X > 0.3f)
                    {
                        if (menu.menuChoices[menu.currentSelection].menuType == MenuChoiceTypes.Music)
                        {
                            global.musicVolume += 1;
                            global.UpdateMusic();
                        }
                        else if (menu.menuChoices[menu.currentSelection].menuType == MenuChoiceTypes.SoundEffects)
                        {
                            global.soundVolume += 1;
                            global.UpdateMusic();
                        }
                    }
                    if (GamePad.GetState(whocontrols).DPad.Left == ButtonState.Pressed
                        || GamePad.GetState(whocontrols).ThumbSticks.Left.X < -0.3f)
                    {
                        if (menu.menuChoices[menu.currentSelection].menuType == MenuChoiceTypes.Music)
                        {
                            global.musicVolume -= 1;
                            global.UpdateMusic();
                        }
                        else if (menu.menuChoices[menu.currentSelection].menuType == MenuChoiceTypes.SoundEffects)
                        {
                            global.soundVolume -= 1;
                            global.UpdateMusic();
                        }
                    }
                    global.musicVolume = (int)MathHelper.Clamp(global.musicVolume, 0f, 100f);
                    global.soundVolume = (int)MathHelper.Clamp(global.soundVolume, 0f, 100f);
                    if (GamePad.GetState(whocontrols).Buttons.B == ButtonState.Pressed &&
                    previousGamePadState.Buttons.B == ButtonState.Released)
                    {
                        global.gameState = GameState.LoadPauseMenu;
                    }
                    break;
                //19.
                case GameState.ChooseLevelMenu:
                    UpdateMenuBackGrounds();
                    menu.ChangeLevel(GamePad.GetState(whocontrols), previousGamePadState);
                    if (GamePad.GetState(whocontrols).Buttons.A == ButtonState.Pressed &&
                    previousGamePadState.Buttons.A == ButtonState.Released)
                    {
                        LoadLevel();
                        global.gameState = GameState.PlayingGame;
                    }
                    if (GamePad.GetState(whocontrols).Buttons.B == ButtonState.Pressed &&
                    previousGamePadState.Buttons.B == ButtonState.Released)
                    {
                        global.gameState = GameState.LoadMainMenu;
                    }
                    if (GamePad.GetState(whocontrols).Buttons.X == ButtonState.Pressed &&
                    previousGamePadState.Buttons.X == ButtonState.Released)
                    {
                        // The scoreboard opens on the board of the level chosen.
                        scoreBoardNum = global.levelNum;
                        global.gameState = GameState.LoadScoreBoards;
                    }
                    break;
                //20.
                case GameState.PauseMenuSigns:
                    menu.ChangeSign(GamePad.GetState(whocontrols), previousGamePadState);
                    break;
                //21.
                case GameState.PauseMenuReadSigns:
                    if (GamePad.GetState(whocontrols).Buttons.B == ButtonState.Pressed &&
                    previousGamePadState.Buttons.B == ButtonState.Released)
                    {
                        global.gameState = GameState.PauseMenuSigns;
                    }
                    break;
                //22.
                case GameState.MainMenuReadSigns:
                    if (GamePad.GetState(whocontrols).Buttons.B == ButtonState.Pressed &&
                    previousGamePadState.Buttons.B == ButtonState.Released)
                    {
                        global.gameState = GameState.MenuSign;
                    }
                    UpdateMenuBackGrounds();
                    break;
                //23.
                case GameState.Credits:
                    UpdateMenuBackGrounds();
                    if (GamePad.GetState(whocontrols).Buttons.B == ButtonState.Pressed &&
                    previousGamePadState.Buttons.B == ButtonState.Released)
                    {
                        global.gameState = GameState.LoadMainMenu;
                    }
                    break;
            }
            // The previous state is read after all states have run, so every press test this frame
            // compares against last frame.
            previousGamePadState = GamePad.GetState(whocontrols, GamePadDeadZone.IndependentAxes);
            // XACT applies cue variables to playing cues, and retires finished cues, only here.
            global.audioEngine.Update();
            base.Update(gameTime);
        }

        //to actually render the graphics using xna. Effectively rewrite the screen
        protected override void Draw(GameTime gameTime)
        {
            switch (global.gameState)
            {
                //1.PreSplash
                case GameState.PreSplash:
                    GraphicsDevice.Clear(Color.Black);
                    spriteBatch.Begin();
                    spriteBatch.Draw(preSplash, new Rectangle(0, 0, 1280, 720), Color.White); //display another texture.
                    // Black overlay alpha runs from 1 at frame 0 to 0 at frame 180 and stays 0
                    // after, e.g. 0.5 at frame 90.
                    spriteBatch.Draw(square[0], new Rectangle(0, 0, 1280, 720), Color.Black * (MathHelper.Clamp((180 - timer)
                        , 0, 180) / 180f)); //set to black to let the preSplash texture out, with a decreasing alpha over the first 180 frames.
                    spriteBatch.End();
                    break;
                //2.PlayingGame
                case GameState.PlayingGame:
                    GraphicsDevice.Clear(Color.CornflowerBlue);
                    DrawBackground();
                    // Every in-level state draws the level first, so level must exist before any
                    // of these states is entered.
                    spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, level.camera.camerTrans); //draw the level with the camera.
                    DrawTiles();
                    DrawRope();
                    DrawSpider();
                    DrawAlphaParticles();
                    DrawArrow();
                    DrawWebs();
                    DrawEnemies();

                    spriteBatch.End();
                    DrawParticles();
                    DrawHUD();
                    break;
                //3.LevelComplete
                case GameState.LevelComplete:
                    
                    GraphicsDevice.Clear(Color.CornflowerBlue);
                    DrawBackground();
                    spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, level.camera.camerTrans); //draw the level with the camera.
                    DrawTiles();
                    DrawRope();
                    DrawSpider();
                    DrawAlphaParticles();
                    DrawArrow();
                    DrawWebs();
                    DrawEnemies();

                    spriteBatch.End();
                    DrawParticles();
                    DrawHUD();
                    spriteBatch.Begin();
                    spriteBatch.Draw(square[0], new Rectangle(0, 0, 1280, 720), Color.Black * 0.6f); //a black square dims the level
                    //and makes it easier to see the 'level ending' stats.
                    DrawBlackOutline("Time Bonus:", new Vector2(400, 125), font2);
                    DrawBlackOutline("Stamina Bonus:", new Vector2(400, 200), font2);
                    DrawBlackOutline("Multiplier Bonus:", new Vector2(400, 275), font2);
                    DrawBlackOutline("Level Score:", new Vector2(400, 350), font2);
                    DrawBlackOutline("Total Score:", new Vector2(400, 425), font2);
                    //each value is shown once the timer reaches it, so the stats appear one after another.
                    if (timer >= 100)
                    {
                        DrawBlackOutline(level.timeBonusString, new Vector2(750, 125), font2);
                        if (timer >= 200)
                        {
                            DrawBlackOutline(level.staminaBonusString, new Vector2(750, 200), font2);
                            if (timer >= 300)
                            {
                                DrawBlackOutline(level.multiplierBonusString, new Vector2(750, 275), font2);
                                if (timer >= 400)
                                {
                                    DrawBlackOutline(level.finalLevelScoreString, new Vector2(750, 350), font2);
                                    if (timer >= 500)
                                    {
                                        DrawBlackOutline(global.totalScore.ToString(), new Vector2(750, 425), font2);
                                        if (level.newHighScore)
                                        {
                                            foreach (Particle particle in emmitter.particles)
                                            {
                                                spriteBatch.Draw(particle.texture, particle.pos, null, particle.colour, particle.rotation,
                                                particle.centre, particle.scale, SpriteEffects.None, 0);
                                            }
                                            DrawBlackOutline("High Score!", new Vector2(200, 300), font2);
                                        }
                                        if (!Guide.IsTrialMode)
                                        {
                                            if (global.levelNum == 53)
                                            {
                                                DrawBlackOutline("Main Menu", CentreText("Main Menu", font1, new Vector2(640, 500)), font1);
                                                spriteBatch.Draw(aButton, new Rectangle(625, 550, 30, 30), Color.White);
                                            }
                                            else
                                            {
                                                DrawBlackOutline("Continue", CentreText("Continue", font1, new Vector2(640, 500)), font1);
                                                spriteBatch.Draw(aButton, new Rectangle(625, 550, 30, 30), Color.White);
                                            }
                                        }
                                        else
                                        {
                                            if (global.levelNum == 20)
                                            {
                                                DrawBlackOutline("Purchase", CentreText("Purchase", font1, new Vector2(880, 500)), font1);
                                                spriteBatch.Draw(yButton, new Rectangle(865, 550, 30, 30), Color.White);
                                            }
                                            else
                                            {
                                                DrawBlackOutline("Continue", CentreText("Continue", font1, new Vector2(400, 500)), font1);
                                                DrawBlackOutline("Purchase", CentreText("Purchase", font1, new Vector2(880, 500)), font1);
                                                spriteBatch.Draw(aButton, new Rectangle(375, 550, 30, 30), Color.White);
                                                spriteBatch.Draw(yButton, new Rectangle(865, 550, 30, 30), Color.White);
                                            }
                                        }
                                        DrawBlackOutline("Scoreboard", CentreText("Scoreboard", font1, new Vector2(250, 400)), font1);
                                        DrawBlackOutline("Retry Level", CentreText("Retry Level", font1, new Vector2(1000, 400)), font1);
                                        spriteBatch.Draw(bButton, new Rectangle(985, 450, 30, 30), Color.White);
                                        spriteBatch.Draw(xButton, new Rectangle(235, 450, 30, 30), Color.White);
                                    }
                                }
                            }
                        }
                    }
                    spriteBatch.End();
                    break;
                //4.GameSign
                case GameState.GameSign:
                    GraphicsDevice.Clear(Color.CornflowerBlue);
                    DrawBackground();
                    spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, level.camera.camerTrans);
                    DrawTiles();
                    DrawRope();
                    DrawSpider();
                    DrawAlphaParticles();
                    DrawArrow();
                    DrawWebs();
                    DrawEnemies();

                    spriteBatch.End();
                    DrawParticles();
                    DrawHUD();
                    spriteBatch.Begin();
                    spriteBatch.Draw(square[0], new Rectangle(0, 0, 1280, 720), Color.Black * 0.75f);
                    //the sign the player is reading.
                    spriteBatch.Draw(signPostTiles, new Rectangle(610, 120, 60, 60), global.signPosts[level.player.selectedsign].sourceSign, Color.White);
                    spriteBatch.DrawString(font1, global.signPosts[level.player.selectedsign].information, new Vector2(300, 170), Color.White);
                    spriteBatch.DrawString(font1, "Push", new Vector2(550, 550), Color.White);
                    spriteBatch.DrawString(font1, "to return", new Vector2(630, 550), Color.White);
                    spriteBatch.Draw(bButton, new Rectangle(600, 550, 20, 20), Color.White);
                    spriteBatch.End();
                    break;
                //5.PauseMenuSigns
                case GameState.PauseMenuSigns:
                    GraphicsDevice.Clear(Color.CornflowerBlue);
                    DrawBackground();
                    spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, level.camera.camerTrans);

                    DrawTiles();
                    DrawRope();
                    DrawSpider();
                    DrawAlphaParticles();
                    DrawArrow();
                    DrawWebs();
                    DrawEnemies();

                    spriteBatch.End();
                    DrawParticles();
                    DrawHUD();
                    spriteBatch.Begin();
                    spriteBatch.Draw(square[0], new Rectangle(0, 0, 1280, 720), Color.Black * 0.75f);
                    DrawSignMenus();
                    spriteBatch.End();
                    break;
                //6.PauseMenuReadSigns
                case GameState.PauseMenuReadSigns:
                    GraphicsDevice.Clear(Color.CornflowerBlue);
                    DrawBackground();
                    spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, level.camera.camerTrans);

                    DrawTiles();
                    DrawRope();
                    DrawSpider();
                    DrawAlphaParticles();
                    DrawArrow();
                    DrawWebs();
                    DrawEnemies();

                    spriteBatch.End();
                    DrawParticles();
                    DrawHUD();
                    spriteBatch.Begin();
                    DrawSignMenus();
                    spriteBatch.Draw(square[0], new Rectangle(0, 0, 1280, 720), Color.Black * 0.75f);
                    spriteBatch.Draw(signPostTiles, new Rectangle(610, 120, 60, 60), global.signPosts[menu.currentSign].sourceSign, Color.White);
                    spriteBatch.DrawString(font1, global.signPosts[menu.currentSign].information, new Vector2(300, 170), Color.White);
                    spriteBatch.DrawString(font1, "Push", new Vector2(550, 550), Color.White);
                    spriteBatch.DrawString(font1, "to return", new Vector2(630, 550), Color.White);
                    spriteBatch.Draw(bButton, new Rectangle(600, 550, 20, 20), Color.White);
                    spriteBatch.End();
                    break;
                //7.OptionsGame
                case GameState.OptionsGame:
                    GraphicsDevice.Clear(Color.CornflowerBlue);
                    DrawBackground();

                    spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, level.camera.camerTrans);
                    DrawTiles();
                    DrawRope();
                    DrawSpider();
                    DrawAlphaParticles();
                    DrawArrow();
                    DrawWebs();
                    DrawEnemies();
                    spriteBatch.End();
                    DrawParticles();
                    DrawHUD();
                    spriteBatch.Begin();
                    DrawOptionsMenu();
                    spriteBatch.End();
                    break;
                //8.MainMenuReadSigns
                case GameState.MainMenuReadSigns:
                    GraphicsDevice.Clear(Color.CornflowerBlue);
                    spriteBatch.Begin();
                    DrawMenuBackGround();
                    DrawSignMenus();
                    spriteBatch.Draw(square[0], new Rectangle(0, 0, 1280, 720), Color.Black * 0.75f);
                    spriteBatch.Draw(signPostTiles, new Rectangle(610, 120, 60, 60), global.signPosts[menu.currentSign].sourceSign, Color.White);
                    spriteBatch.DrawString(font1, global.signPosts[menu.currentSign].information, new Vector2(300, 170), Color.White);
                    spriteBatch.DrawString(font1, "Push", new Vector2(550, 550), Color.White);
                    spriteBatch.DrawString(font1, "to return", new Vector2(630, 550), Color.White);
                    spriteBatch.Draw(bButton, new Rectangle(600, 550, 20, 20), Color.White);
                    spriteBatch.End();
                    break;
                //9.SplashScreen
                case GameState.SplashScreen:
                    GraphicsDevice.Clear(Color.CornflowerBlue);
                    spriteBatch.Begin();
                    DrawMenuBackGround();
                    DrawBlackOutline("flycatcher", new Vector2(350, 200), font3);
                    DrawBlackOutline("Press Start", new Vector2(400, 300), font2);
                    spriteBatch.End();
                    break;
                //10.MainMenu
                case GameState.MainMenu:
                    GraphicsDevice.Clear(Color.CornflowerBlue);
                    spriteBatch.Begin();
                    DrawMenuBackGround();
                    foreach (MenuChoice choice in menu.menuChoices)
                    {
                        DrawBlackOutline(choice.menuString, choice.menuPlace, font1);
                        spriteBatch.DrawString(font1, choice.menuString, choice.menuPlace, choice.menuColour);
                    }
                    spriteBatch.End();
                    break;
                //11.Credits
                case GameState.Credits:
                    GraphicsDevice.Clear(Color.CornflowerBlue);
                    spriteBatch.Begin();
                    DrawMenuBackGround();
                    DrawBlackOutline("Credits\n\nGame: Sam Example\n\nMusic: Radio Martini- Incompetech" +
                        "\nTimes of Change- JewelBeat\nLight of Day- JewelBeat" +
                        "\nJourney to the Moon- StudioSample\n\nBackground:ArtistOne and ArtistTwo\n\nSound Effects: Freesound\n43603__sounduser__object-falls-5",
                        new Vector2(300, 100), font1);
                    spriteBatch.End();
                    break;
                //12.OptionsMenu
                case GameState.OptionsMenu:
                    GraphicsDevice.Clear(Color.CornflowerBlue);
                    spriteBatch.Begin();
                    DrawMenuBackGround();
                    DrawOptionsMenu();
                    spriteBatch.End();
                    break;
                //13.MenuSign
                case GameState.MenuSign:
                    GraphicsDevice.Clear(Color.CornflowerBlue);
                    spriteBatch.Begin();
                    DrawMenuBackGround();
                    DrawSignMenus();
                    spriteBatch.End();
                    break;
                //14.Paused
                case GameState.Paused:
                    GraphicsDevice.Clear(Color.CornflowerBlue);
                    DrawBackground();

                    spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, level.camera.camerTrans);
                    DrawTiles();
                    DrawRope();
                    DrawSpider();
                    DrawAlphaParticles();
                    DrawArrow();
                    DrawWebs();
                    DrawEnemies();
                    spriteBatch.End();
                    DrawParticles();
                    DrawHUD();
                    spriteBatch.Begin();
                    spriteBatch.Draw(square[0], new Rectangle(0, 0, 1280, 720), Color.Black * 0.6f);
                    if (menu.menuChoices.Count > 0)
                    {
                        foreach (MenuChoice choice in menu.menuChoices)
                        {
                            DrawBlackOutline(choice.menuString, choice.menuPlace, font1);
                            spriteBatch.DrawString(font1, choice.menuString, choice.menuPlace, choice.menuColour);
                        }
                    }
                    spriteBatch.End();
                    break;
                //15.Scoreboards
                case GameState.Scoreboards:
                    GraphicsDevice.Clear(Color.CornflowerBlue);
                    spriteBatch.Begin();
                    DrawMenuBackGround();
                    DrawHighScores();
                    spriteBatch.End();
                    break;
                //16.ChooseLevelMenu
                case GameState.ChooseLevelMenu:
                    GraphicsDevice.Clear(Color.CornflowerBlue);
                    spriteBatch.Begin();
                    DrawMenuBackGround();
                    DrawLevelChoice();
                    DrawBlackOutline("Scoreboard", CentreText("Scoreboard", font1, new Vector2(250, 400)), font1);
                    spriteBatch.Draw(xButton, new Rectangle(235, 450, 30, 30), Color.White);
                    DrawBlackOutline("Play Level", CentreText("Play Level", font1, new Vector2(640, 500)), font1);
                    spriteBatch.Draw(aButton, new Rectangle(625, 550, 30, 30), Color.White);
                    spriteBatch.End();
                    break;

            }
            base.Draw(gameTime);
        }
        //Now for the methods within draw
        //1.
        private void DrawSignMenus()
        {
            for (int i = 0; i < 25; i++)
            {
                spriteBatch.Draw(signPostTiles, global.signPosts[i].menuPos, global.signPosts[i].sourceSign, Color.White);
            }
            spriteBatch.Draw(aButton, new Rectangle(global.signPosts[menu.currentSign].menuPos.Center.X - 15, global.signPosts[menu.currentSign].menuPos.Center.Y - 15, 30, 30), Color.White);
        }
        //2.
        private void DrawBackground()
        {
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, backGroundCamera.camerTrans); //draw with the background camera
            //the sun gets brighter and more faces as the multiplier grows.
            switch (level.multiplier)
            {
                case 2:
                    spriteBatch.Draw(sunFace[0], sunVector, null, Color.White * 0.2f, 0, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    break;
                case 4:
                    spriteBatch.Draw(sunFace[0], sunVector, null, Color.White * 0.4f, 0, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    break;
                case 8:
                    spriteBatch.Draw(sunFace[0], sunVector, null, Color.White * 0.6f, 0, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    break;
                case 16:
                    spriteBatch.Draw(sunFace[0], sunVector, null, Color.White * 0.8f, 0, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    break;
                case 32:
                    spriteBatch.Draw(sunFace[0], sunVector, null, Color.White, 0, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    break;
                case 64:
                    spriteBatch.Draw(sunFace[1], sunVector, null, Color.White * 0.2f, 0, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(sunFace[0], sunVector, null, Color.White, 0, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    break;
                case 128:
                    spriteBatch.Draw(sunFace[1], sunVector, null, Color.White * 0.4f, 0, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(sunFace[0], sunVector, null, Color.White, 0, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    break;
                case 256:
                    spriteBatch.Draw(sunFace[1], sunVector, null, Color.White * 0.6f, sunRotation, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(sunFace[0], sunVector, null, Color.White, sunRotation, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    break;
                case 512:
                    spriteBatch.Draw(sunFace[1], sunVector, null, Color.White * 0.8f, sunRotation, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(sunFace[0], sunVector, null, Color.White, sunRotation, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    break;
                case 1024:
                    spriteBatch.Draw(sunFace[1], sunVector, null, Color.White, sunRotation, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(sunFace[0], sunVector, null, Color.White, sunRotation, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    break;
                case 2024:
                    spriteBatch.Draw(sunFace[1], sunVector, null, Color.White, sunRotation, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(sunFace[0], sunVector, null, Color.White, sunRotation, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(sunFace[2], sunVector, null, Color.White * 0.2f, 0, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    break;
                case 3024:
                    spriteBatch.Draw(sunFace[1], sunVector, null, Color.White, sunRotation, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(sunFace[0], sunVector, null, Color.White, sunRotation, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(sunFace[2], sunVector, null, Color.White * 0.4f, 0, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    break;
                case 4024:
                    spriteBatch.Draw(sunFace[1], sunVector, null, Color.White, sunRotation, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(sunFace[0], sunVector, null, Color.White, sunRotation, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(sunFace[2], sunVector, null, Color.White * 0.6f, 0, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    break;
                case 5024:
                    spriteBatch.Draw(sunFace[1], sunVector, null, Color.White, sunRotation, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(sunFace[0], sunVector, null, Color.White, sunRotation, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(sunFace[2], sunVector, null, Color.White * 0.8f, 0, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    break;
                case 6024:
                    spriteBatch.Draw(sunFace[1], sunVector, null, Color.White, sunRotation, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(sunFace[0], sunVector, null, Color.White, sunRotation, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(sunFace[2], sunVector, null, Color.White, 0, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    break;
                case 7024:
                    spriteBatch.Draw(sunFace[1], sunVector, null, Color.White, sunRotation, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(sunFace[0], sunVector, null, Color.White, sunRotation, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    spriteBatch.Draw(sunFace[2], sunVector, null, Color.White, sunRotation, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    break;
                default:
                    //if the multiplier is 1, no sun is drawn.
                    if (level.multiplier == 1)
                    {
                    }
                    else if (level.multiplier > 7024)
                    { //a multiplier above 7024 shows the full sun.
                        spriteBatch.Draw(sunFace[1], sunVector, null, Color.White, sunRotation, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                        spriteBatch.Draw(sunFace[0], sunVector, null, Color.White, 0, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                        spriteBatch.Draw(sunFace[2], sunVector, null, Color.White, sunRotation, new Vector2(300, 300), 1, SpriteEffects.None, 0);
                    }
                    break;
            }
            // Smoke is drawn before the backdrop pieces, so the pieces are drawn over it.
            foreach (Particle particle in emmitter.particles)
            {
                spriteBatch.Draw(particle.texture, particle.pos, null, particle.colour, particle.rotation,
                particle.centre, particle.scale, SpriteEffects.None, 0);
            }
            for (int i = 0; i < 10; i++)
            {
                spriteBatch.Draw(backgroundgrassTiles[background[i].textureNum], background[i].position, Color.White); //for backdrop.
            }
            spriteBatch.End();
        }
        //3.
        //draws the heads up-display (where the score is etc.)
        private void DrawHUD()
        {
            spriteBatch.Begin();
            if (level.multiplier > 1)
            {
                spriteBatch.Draw(whiteCircle, new Vector2(640, 130), null, level.multiplierColour, 0,
                        new Vector2(40, 40), (level.multiplierTime / 5000f), SpriteEffects.None, 0);
                DrawBlackOutline(level.multiplierString, level.multiplierPlace, font2);

            }
            DrawBlackOutline(level.totalScoreString, level.totalScorePlace, font2);
            //for levelScore. 
            DrawBlackOutline(level.scoreString, level.scorePlace, font2);
            spriteBatch.Draw(spiderwebTiles, new Rectangle(130, 140, 60, 60), Color.DarkGray);
            DrawBlackOutline(level.requiredBugsString, level.requiredBugsPlace, font2);
            spriteBatch.Draw(wings, new Rectangle(130, 210, 60, 20), wingRect[0], Color.White * 0.5f);
            spriteBatch.Draw(flyBody, new Rectangle(140, 210, 40, 20), Color.White);
            DrawBlackOutline(level.totalBugsString, level.totalBugsPlace, font2);
            foreach (AddScore add in level.addScores)
            {
                spriteBatch.DrawString(font1, add.scoreString, add.position, Color.Black);
                //addscore displayed. writes as (just) AddScore.scorestring and AddScore.position
            }
            if (level.player.stamina > 5)
            {
                // The stamina bar grows upwards from y = 230, e.g. stamina 60 fills y 170 to 230;
                // values of 5 or less draw no bar.
                spriteBatch.Draw(square[0], new Rectangle(1126, (int)(230 - (level.player.stamina)), 20, (int)level.player.stamina), Color.Red);
            }
            spriteBatch.Draw(staminaBox, new Rectangle(1124, 128, 24, 102), Color.White); //places the stamina box on the top right corner.
            // A non-negative start timer means the level intro is showing, so the level number is
            // drawn over a dimmed screen.
            if (level.startTimer >= 0)
            {
                spriteBatch.Draw(square[0], new Rectangle(0, 0, 1280, 720), Color.Black * 0.5f); //place a black box over the screen
                DrawBlackOutline(levelNames[global.levelNum - 1], new Vector2(630, 350), font2); //draw the levelnumber display. 
            }
            if (level.player.spiderState == SpiderState.dead)
            { //draw the gameover text if the spider is dead.
                DrawBlackOutline(level.player.deathState, new Vector2(550, 340), font3);
            }
            spriteBatch.End();
        }
        //4.
        //draws the enemies currently on the level
        private void DrawEnemies()
        {
            foreach (Enemy enemy in level.enemies)
            {
                switch (enemy.enemyType)
                {
                    case EnemyTypes.Fly:
                        spriteBatch.Draw(flyBody, enemy.drawnPosition, Color.White);
                        spriteBatch.Draw(wings, enemy.drawnPosition, wingRect[enemy.wingInt], Color.White * 0.5f);
                        break;
                    case EnemyTypes.Ant:
                        foreach (Particle particle in enemy.emitter.particles)
                        {
                            spriteBatch.Draw(particle.texture, particle.pos, null, particle.colour, particle.rotation,
                            particle.centre, particle.scale, SpriteEffects.None, particle.layer);
                        }
                        spriteBatch.Draw(fireBody, enemy.drawnPosition, Color.White);
                        spriteBatch.Draw(wings, enemy.drawnPosition, wingRect[enemy.wingInt], Color.White * 0.5f);
                        break;
                    case EnemyTypes.Beetle:
                        spriteBatch.Draw(beetleBody, enemy.drawnPosition, Color.White);
                        spriteBatch.Draw(wings, enemy.drawnPosition, wingRect[enemy.wingInt], Color.White*0.5f);
                        break;
                    case EnemyTypes.Wasp:
                        spriteBatch.Draw(waspBody, enemy.drawnPosition, Color.White);
                        spriteBatch.Draw(wings, enemy.drawnPosition, wingRect[enemy.wingInt], Color.White * 0.5f);
                        break;
                    case EnemyTypes.Hornet:
                        foreach (Particle particle in enemy.emitter.particles) //Particles emitted by the hornet.
                        {
                            spriteBatch.Draw(particle.texture, particle.pos, null, particle.colour, particle.rotation,
                            particle.centre, particle.scale, SpriteEffects.None, particle.layer);
                        }
                        spriteBatch.Draw(hornetBody, enemy.drawnPosition, Color.White);
                        spriteBatch.Draw(wings, enemy.drawnPosition, wingRect[enemy.wingInt], Color.White * 0.5f);
                        break;
                }


            }
        }
        //5.
        //draws the webs currently rendered in game.
        private void DrawWebs()
        {
            foreach (Vector2 web in level.webbed)
            {
                spriteBatch.Draw(square[0], web, level.player.rope.ropeColour);
            }
            foreach (TreeWeb web in level.treeWebs)
            {
                spriteBatch.Draw(square[1], web.rectangle, null, level.player.rope.ropeColour, web.angle, web.centre, SpriteEffects.None, 0);
            }
        }
        //6.
        //draws the arrow gizmo (red) of where the player will fire the rope
        private void DrawArrow()
        {
            //only while the arrow is on and no rope is out.
            if (level.player.arrow.on && level.player.rope.ropeState == RopeState.none)
            {
                spriteBatch.Draw(arrow, new Rectangle(level.player.rectangle.X + 15, level.player.rectangle.Y + 15, 60, 30)
                , null, Color.Crimson, (float)level.player.arrow.angle, new Vector2(0, 15), SpriteEffects.None, 0);
            }
        }
        //7.
        //draws the spider player.
        private void DrawSpider()
        {
            // Facing right draws legs 3 pixels further left than facing left, to line up with the
            // unflipped body.
            if (level.player.spiderState == SpiderState.standing || level.player.spiderState == SpiderState.walking
                || level.player.spiderState == SpiderState.jumping)
            {
                if (level.player.faceRight) //if the spider faces right it is drawn as it is,
                    //otherwise it is flipped.
                {
                    spriteBatch.Draw(spiderBody, level.player.drawRectangle, Color.White);
                    foreach (Legs leg in level.player.legs)
                    {
                        spriteBatch.Draw(legTiles, new Vector2(level.player.position.X + leg.legPos.X - 3, level.player.position.Y + leg.legPos.Y), level.player.legRects[leg.legNum], Color.White);
                    }
                }
                else
                {
                    spriteBatch.Draw(spiderBody, level.player.drawRectangle, null, Color.White, 0, new Vector2(0, 0), SpriteEffects.FlipHorizontally, 0);
                    foreach (Legs leg in level.player.legs)
                    {
                        spriteBatch.Draw(legTiles, new Vector2(level.player.position.X + leg.legPos.X, level.player.position.Y + leg.legPos.Y), level.player.legRects[leg.legNum], Color.White);
                        //draws the player's legs.
                    }
                }
            }
            else if (level.player.spiderState == SpiderState.climbing || level.player.spiderState == SpiderState.swinging)
            {
                // While aiming with no rope out, the hanging body follows the arrow; otherwise it
                // follows the rope. A quarter turn is added in both cases.
                if (level.player.rope.ropeState == RopeState.none && level.player.arrow.on)
                {
                    spriteBatch.Draw(spiderbodyHanging, level.player.position, level.player.sourceSpiderrect[level.player.hangingRectNum[1]],
                    Color.White, (float)level.player.arrow.angle + (float)(Math.PI / 2), new Vector2(25, 25), 1, SpriteEffects.None, 0);
                }
                else
                    spriteBatch.Draw(spiderbodyHanging, level.player.position, level.player.sourceSpiderrect[level.player.hangingRectNum[1]],
                    Color.White, (float)level.player.rope.angle + (float)(Math.PI / 2), new Vector2(25, 25), 1, SpriteEffects.None, 0);
            }
            if (level.player.spiderState == SpiderState.dying || level.player.spiderState == SpiderState.dead)
            {
                spriteBatch.Draw(spiderBody, level.player.drawRectangle, Color.White);
                foreach (Legs leg in level.player.legs)
                {
                    spriteBatch.Draw(legTiles, new Vector2(level.player.position.X + leg.legPos.X - 3, level.player.position.Y + leg.legPos.Y), level.player.legRects[leg.legNum], Color.White);
                }
            }
        }
        //8.
        //draws the tiles currently in game.
        private void DrawTiles()
        {
            foreach (Tile tile in level.gasTiles)
            {
                //draw the gas from these tiles.
                foreach (Particle particle in tile.emmitter.particles)
                {
                    spriteBatch.Draw(particle.texture, particle.pos, null, particle.colour, particle.rotation,
                    particle.centre, particle.scale, SpriteEffects.None, particle.layer);
                }
            }
            foreach (Tile tile in level.cloudTiles)
            {
                //draw the particles of the cloud tiles.
                foreach (Particle particle in tile.emmitter.particles)
                {
                    spriteBatch.Draw(particle.texture, particle.pos, null, particle.colour, particle.rotation,
                    particle.centre, particle.scale, SpriteEffects.None, particle.layer);
                }
            }
            foreach (Tile tile in level.rainTiles)
            {
                //draw the rain of the rain tiles.
                foreach (Particle particle in tile.emmitter.particles)
                {
                    spriteBatch.Draw(particle.texture, particle.pos, null, particle.colour, particle.rotation,
                    particle.centre, particle.scale, SpriteEffects.None, particle.layer);
                }
            }
            foreach (Tile tile in level.tiles)
            {
                if (tile.tileType == Tiletype.Cloud)
                {
                    spriteBatch.Draw(cloudTile, tile.rectangle, tile.tileColour); //draws the cloud tiles, not the emmitted particles.
                }
                if (tile.tileType == Tiletype.WaterPool)
                {
                    if (tile.firstWater)
                    {
                        spriteBatch.Draw(waves[0], tile.drawRectangle, level.waveRects[0], Color.White);
                        spriteBatch.Draw(waves[1], tile.drawRectangle, level.waveRects[2], Color.White);
                        spriteBatch.Draw(waves[2], tile.drawRectangle, level.waveRects[4], Color.White);
                    }
                    else if (!tile.firstWater)
                    {
                        spriteBatch.Draw(waves[0], tile.drawRectangle, level.waveRects[1], Color.White);
                        spriteBatch.Draw(waves[1], tile.drawRectangle, level.waveRects[3], Color.White);
                        spriteBatch.Draw(waves[2], tile.drawRectangle, level.waveRects[5], Color.White);
                    }
                    //loads up the wave tiles
                }
                if (tile.tileType == Tiletype.Ledge)
                {
                    spriteBatch.Draw(grassTile[tile.tileVar], tile.drawRectangle, Color.White);
                    //similarly, we are draing the land (e.g. the ledges that do not just mean falling in water)
                }
                if (tile.tileType == Tiletype.Ground)
                {
                    spriteBatch.Draw(groundTile, tile.rectangle, Color.White);
                }
                if (tile.tileType == Tiletype.Base || tile.tileType == Tiletype.Peg || tile.tileType == Tiletype.Tree || tile.tileType == Tiletype.FirePeg)
                {
                    spriteBatch.Draw(treeTile, tile.drawRectangle, tile.sourceRectangle, Color.White);
                }
            }
            foreach (Tile tile in level.exitTiles)
            {
                // The exit web is only fully shown, with its particles, once no required bugs are
                // left.
                if (level.requiredBugs <= 0)
                {
                    foreach (Particle particle in tile.emmitter.particles)
                    {
                        spriteBatch.Draw(particle.texture, particle.pos, null, particle.colour, particle.rotation, particle.centre, particle.scale, SpriteEffects.None, particle.layer);
                    }
                    spriteBatch.Draw(spiderwebTiles, tile.rectangle, Color.White);
                }
                else
                {
                    spriteBatch.Draw(spiderwebTiles, tile.rectangle, Color.White * 0.4f);
                }
            }
            //draw the signs on the level, with an x button above a sign the player is near.
            foreach (int i in level.signsOnLevel)
            {
                spriteBatch.Draw(signPostTiles, global.signPosts[i].gamePos, global.signPosts[i].sourceSign, Color.White);
                if (global.signPosts[i].nearPlayer)
                {
                    spriteBatch.Draw(xButton, new Rectangle(global.signPosts[i].gamePos.X + 15, global.signPosts[i].gamePos.Y - 30, 30, 30), Color.White);
                }
            }
        }
        //9.
        //for drawing the webbed rope to stick to walls in the game.
        private void DrawRope()
        {
            if (level.player.rope.ropeState != RopeState.none)
            {
                spriteBatch.Draw(square[0], level.player.rope.rectangle, null, level.player.rope.ropeColour, (float)level.player.rope.angle, new Vector2(0, 0), SpriteEffects.None, 0);
            }
        }
        //10.
        //for drawing the particles with normal blending: the player's particles, soot and capture particles, and gas clouds.
        //the layer is between 0.0f and 1.0f; with back to front sorting, 0 is rendered in front and 1 behind.
        private void DrawAlphaParticles()
        {
            foreach (Particle particle in level.player.emmitter.particles)
            {
                spriteBatch.Draw(particle.texture, particle.pos, null, particle.colour, particle.rotation,
                particle.centre, particle.scale, SpriteEffects.None, particle.layer);
            }
            foreach (Emmitter emmitter in level.levelemmitters)
            {
                foreach (Particle particle in emmitter.particles)
                {
                    // Soot and capture particles are drawn here with normal blending; every other
                    // emitter particle is drawn additively in DrawParticles.
                    if (particle.particleType == ParticleTypes.Soot || particle.particleType == ParticleTypes.capture)
                    {
                        spriteBatch.Draw(particle.texture, particle.pos, null, particle.colour, particle.rotation,
                        particle.centre, particle.scale, SpriteEffects.None, particle.layer);
                    }
                }
            }
            foreach (GasCloud gasCloud in level.gasClouds)
            {
                foreach (Particle particle in gasCloud.emmitter.particles)
                {
                    spriteBatch.Draw(particle.texture, particle.pos, null, particle.colour, particle.rotation,
                    particle.centre, particle.scale, SpriteEffects.None, particle.layer);
                }
            }
        }
        //11.
        //this will draw the particles using specialised renders.
        private void DrawParticles()
        {
            //this uses a specialised spriteBatch with Additive blending and back to front sorting
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive, null, null, null, null, level.camera.camerTrans);
            foreach (Tile tile in level.fireTiles)
            {
                foreach (Particle particle in tile.emmitter.particles)
                {
                    spriteBatch.Draw(particle.texture, particle.pos, null, particle.colour, particle.rotation,
                    particle.centre, particle.scale, SpriteEffects.None, particle.layer);
                }
            }
            foreach (Enemy enemy in level.enemies)
            {
                if (enemy.enemyType == EnemyTypes.Ant)
                {
                    foreach (Particle particle in enemy.emitter.particles)
                    {
                        spriteBatch.Draw(particle.texture, particle.pos, null, particle.colour, particle.rotation,
                    particle.centre, particle.scale, SpriteEffects.None, particle.layer);
                    }
                }
            }
            foreach (Emmitter emmitter in level.levelemmitters)
            {
                foreach (Particle particle in emmitter.particles)
                {
                    if (particle.particleType != ParticleTypes.Soot && particle.particleType != ParticleTypes.capture)
                    {
                        spriteBatch.Draw(particle.texture, particle.pos, null, particle.colour, particle.rotation,
                        particle.centre, particle.scale, SpriteEffects.None, particle.layer);
                    }
                }
            }
            spriteBatch.End();
        }
        //12.
        //displays the high scores (10 scores in each list for level and total) in a way that the scoreNum decides what to display.
        private void DrawHighScores()
        {
            if (scoreBoardNum != 0)
            {
                DrawBlackOutline(scoreBoardNum.ToString(), new Vector2(630, 60), font1);
            }
            else
            {
                DrawBlackOutline("Total Score", new Vector2(630, 60), font1);
            }
            for (int i = 0; i < 10; i++)
            {
                // Places with a score of 0 count as empty and are not drawn.
                if (global.highScores[scoreBoardNum * 10 + i] != 0)
                {
                    DrawBlackOutline(global.userNames[scoreBoardNum * 10 + i], new Vector2(300, i * 30 + 100), font1);
                    DrawBlackOutline(global.highScores[scoreBoardNum * 10 + i].ToString(), new Vector2(700, i * 30 + 100), font1);
                }
            }
        }
        //13.
        //draws the menu background and the bugs flying over it.
        private void DrawMenuBackGround()
        {
            for (int i = 0; i < 10; i++)
            {
                spriteBatch.Draw(backgroundgrassTiles[menuBackground[i].textureNum], menuBackground[i].position, Color.White);
            }
            for (int i = 0; i < 6; i++) //draws the 6 menu bugs
            {
                if (menu.menuBugs[i].alive)
                {
                    switch (menu.menuBugs[i].enemyType)
                    {
                        case EnemyTypes.Fly:
                            spriteBatch.Draw(wings, menu.menuBugs[i].position, wingRect[menu.menuBugs[i].wingrectNum], Color.White,
                            0, new Vector2(0, 0), menu.menuBugs[i].scale, SpriteEffects.None, 0);
                            spriteBatch.Draw(flyBody, menu.menuBugs[i].position, null, Color.White, 0, new Vector2(0, 0), menu.menuBugs[i].scale, SpriteEffects.None, 0); //draws a fly
                            break;
                        case EnemyTypes.Wasp:
                            spriteBatch.Draw(wings, menu.menuBugs[i].position, wingRect[menu.menuBugs[i].wingrectNum], Color.White,
                            0, new Vector2(0, 0), menu.menuBugs[i].scale, SpriteEffects.None, 0);
                            spriteBatch.Draw(waspBody, menu.menuBugs[i].position, null, Color.White, 0,
                            new Vector2(0, 0), menu.menuBugs[i].scale, SpriteEffects.None, 0); //draws a wasp
                            break;
                        case EnemyTypes.Beetle:
                            spriteBatch.Draw(wings, menu.menuBugs[i].position, wingRect[menu.menuBugs[i].wingrectNum], Color.White,
                            0, new Vector2(0, 0), menu.menuBugs[i].scale, SpriteEffects.None, 0);
                            spriteBatch.Draw(beetleBody, menu.menuBugs[i].position, null, Color.White, 0,
                            new Vector2(0, 0), menu.menuBugs[i].scale, SpriteEffects.None, 0); //draws a beetle
                            break;
                    }
                }
            }
        }
        //14.
        //this draws the options menu in which the music and sound effect volumes can be set.
        private void DrawOptionsMenu()
        {
            foreach (MenuChoice choice in menu.menuChoices)
            {
                DrawBlackOutline(choice.menuString, choice.menuPlace, font1);
                spriteBatch.DrawString(font1, choice.menuString, choice.menuPlace, choice.menuColour);
            }
            spriteBatch.Draw(soundTriangle, new Rectangle(650, 350, 60, 30), Color.White);
            spriteBatch.Draw(soundTriangle, new Rectangle(650, 400, 60, 30), Color.White);
            if (menu.menuChoices[menu.currentSelection].menuType == MenuChoiceTypes.Music) //if the main current selection is set to music.
            {
                // The marker slides 54 pixels over 0 to 100 with integer division, e.g. volume 50
                // gives x = 677. The yellow marker is the one being changed.
                spriteBatch.Draw(soundBox, new Rectangle(650 + 54 * global.musicVolume / 100, 350, 10, 30), Color.Yellow); //the boxes represent the percentages of volume in increments of 1 for both music and sound effects.
                spriteBatch.Draw(soundBox, new Rectangle(650 + 54 * global.soundVolume / 100, 400, 10, 30), Color.White);
            }
            else
            {
                spriteBatch.Draw(soundBox, new Rectangle(650 + 54 * global.musicVolume / 100, 350, 10, 30), Color.White);
                spriteBatch.Draw(soundBox, new Rectangle(650 + 54 * global.soundVolume / 100, 400, 10, 30), Color.Yellow);
            }
        }
        //15.
        //From the level menu you can see this information.
        private void DrawLevelChoice()
        {
            DrawBlackOutline("Level", CentreText("Level", font2, new Vector2(640, 180)), font2);
            DrawBlackOutline(global.levelNum.ToString(), CentreText(global.levelNum.ToString(), font2, new Vector2(640, 230)), font2);
            DrawBlackOutline("Score", CentreText("Score", font2, new Vector2(640, 300)), font2);
            DrawBlackOutline(global.levelScores[global.levelNum - 1].ToString(), CentreText(global.levelScores[global.levelNum - 1].ToString(), font2, new Vector2(640, 350)), font2);
        }

        //16.
        //draws text with a black outline to make it more visible to the user.
        private void DrawBlackOutline(string message, Vector2 position, SpriteFont font)
        {
            // Four one-pixel black copies around the white text make the outline.
            spriteBatch.DrawString(font, message, new Vector2(position.X - 1, position.Y), Color.Black);
            spriteBatch.DrawString(font, message, new Vector2(position.X + 1, position.Y), Color.Black);
            spriteBatch.DrawString(font, message, new Vector2(position.X, position.Y - 1), Color.Black);
            spriteBatch.DrawString(font, message, new Vector2(position.X, position.Y + 1), Color.Black);
            spriteBatch.DrawString(font, message, new Vector2(position.X, position.Y), Color.White);
        }
        //17.
        //returns the position that centres the text horizontally on the given position.
        private Vector2 CentreText(string text, SpriteFont font, Vector2 position)
        {
            // Half the measured width is taken off, so text of width 200 centred on x = 640 starts
            // at 540.
            Vector2 length = font.MeasureString(text);
            return new Vector2(position.X - (length.X / 2), position.Y);
        }
        public static GamerServicesComponent GamerServices
        {
            get { return gamerServices; }
            private set { gamerServices = value; }
        }
    }
}
