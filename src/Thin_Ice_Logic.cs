/*
 * Defines the game objects that live inside a level: bugs, web strands between knot holes, menu
 * entries, particle emitters, the camera and signposts. On each UpdateEnemy call an Enemy either
 * jitters randomly inside its box or, for a hornet, steers toward the player and bounces off
 * ledges and water tiles. Shot, Webbed and KillEnemy turn rope or web contact into a kill, which
 * updates state held on the shared Level: multiplier, score pop-ups, stamina, bug counters and the
 * dead list. Emitters add particles on timers that scale with player.speedAdjust, and each
 * UpdateEmmitter call first advances and prunes its existing particles. The camera, signposts and
 * menu choices derive their matrices, sprite frames, text and screen positions from a few inputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using EasyStorage;
using Microsoft.Xna.Framework.GamerServices;
namespace Flycatcher
{
    /// <summary>
    /// Dead is the state KillEnemy leaves an enemy in; Shot and Webbed do nothing for it, so a bug
    /// can't be captured twice.
    /// </summary>
    public enum EnemyTypes {Fly, Wasp, Beetle,Ant,Hornet,Dead};
    public enum GameState { PreSplash, SplashScreen, MainMenu, PlayingGame, Paused, LoadGame, LoadMainMenu, LoadPauseMenu, ExitGame, LevelComplete, GameSign, MenuSign, Scoreboards, LoadScoreBoards, LoadOptionsMenu, LoadOptionsGame, OptionsMenu, OptionsGame, ChooseLevelMenu, PauseMenuSigns, PauseMenuReadSigns, MainMenuReadSigns, Credits }
    /// <summary>
    /// One bug in a level, keeping its hit box, the box it is drawn in, its wing animation frame
    /// and, for ants and hornets, a particle emitter that follows it.
    /// </summary>
    public class Enemy
    {
        /// <summary>
        /// Starts as the whole 120x120 container; after the first accepted move it becomes a 20x20
        /// box for wandering bugs or a 40x40 box for hornets.
        /// </summary>
        public Rectangle position;
        public Rectangle nextPosition;
        public Color colour;
        /// <summary>
        /// Only wandering bugs are confined to this box; the hornet's movement never checks it.
        /// </summary>
        public Rectangle container;
        public EnemyTypes enemyType;
        public Level level;
        /// <summary>
        /// Accumulates wingmovethingy on each update; the wing frame advances when it reaches 4, so
        /// every update at normal speed and every fourth update during slow-down.
        /// </summary>
        int wingcountInt = 0;
        /// <summary>
        /// Set to 200 by Shot; while it is above zero the hornet stays still and the counter drops
        /// by one per update.
        /// </summary>
        int hornetPause;
        public float hornetDistance;
        /// <summary>
        /// Wing animation frame, kept in 0..9 by wrapping from 10 back to 0.
        /// </summary>
        public int wingInt;
        /// <summary>
        /// Where the sprite is drawn; wider than the hit box and only refreshed after a move.
        /// </summary>
        public Rectangle drawnPosition;
        /// <summary>
        /// Hornet velocity that carries over between updates, so its steering builds up gradually
        /// and is clamped per axis.
        /// </summary>
        Vector2 hornetSpeed;
        /// <summary>
        /// Created only for ants and hornets; it stays null for the other types, which is why only
        /// those two branches touch it.
        /// </summary>
        public Emmitter emitter;
        public Enemy(EnemyTypes enemyType, Rectangle container, Level level)
        {
            // Only the X and Y of the passed rectangle are used; the box is always 120x120 and
            // starts 30 pixels up and left, so a passed corner of (100,200) gives a box from
            // (70,170) to (190,290).
            this.container = new Rectangle(container.X - 30,container.Y -30,120,120);
            this.enemyType = enemyType;
            this.level = level;
            // The emitter is placed at container.Center, so the container must already be assigned
            // before this call.
            GetInitialWingAndEmitter();
            GetInitialPosition();
        }
        void GetInitialWingAndEmitter()
        {
            switch (enemyType)
            {
                case EnemyTypes.Ant: 
                    // Each type starts from its own random wing frame; the animation then just
                    // cycles from there.
                    wingInt = level.GetRandomInt(0, 9);
                    // Ants carry a Firefly emitter; it follows the ant only after accepted moves
                    // in UpdateEnemy.
                    emitter = new Emmitter(EmitterTypes.Firefly, new Vector2(container.Center.X, container.Center.Y), level);
                    break;
                case EnemyTypes.Beetle:
                    wingInt = level.GetRandomInt(0, 9);
                    break;
                case EnemyTypes.Fly: 
                    wingInt = level.GetRandomInt(0, 9);
                    break;
                case EnemyTypes.Hornet:
                    wingInt = level.GetRandomInt(0, 9);
                    emitter = new Emmitter(EmitterTypes.Hornet, new Vector2(container.Center.X, container.Center.Y), level);
                    break;
                case EnemyTypes.Wasp: 
                    wingInt = level.GetRandomInt(0, 9);
                    break;
            }
        }
        void GetInitialPosition()
        {
            // The first move replaces this large box with a 20x20 or 40x40 one, so until then hit
            // tests against position use the full container.
            position = container;
        }
        public void UpdateEnemy()
        {
            // speed bounds the random step of wandering bugs and wingmovethingy both drives the
            // wing count and clamps hornet velocity; slow-down cuts them to 1 and 1.
            int speed = 3;
            int wingmovethingy = 4;
            if (level.player.slowDown == true)
            {
                speed = 1;
                wingmovethingy = 1;
            }

            if (enemyType != EnemyTypes.Hornet)
            {
                // A wandering bug's wing flaps on every update, even when its move is rejected.
                wingcountInt += wingmovethingy;
                if (wingcountInt >= 4)
                {
                    wingcountInt = 0;
                    wingInt++;
                    if (wingInt == 10) { wingInt = 0; }
                }


                // Each axis moves by a random step between -speed and speed; the new 20x20 box is
                // kept only if it lies wholly inside the container, otherwise the bug stays put
                // this update.
                nextPosition = new Rectangle(position.X + level.GetRandomInt(-1 * speed, speed), position.Y + level.GetRandomInt(-1 * speed, speed), 20, 20);
                if (container.Contains(nextPosition))
                {
                    position = nextPosition;
                    // Drawn box is twice the hit box's width, extending 10 pixels on each side, at
                    // the same height.
                    drawnPosition = new Rectangle(position.X - 10, position.Y, 40, 20);
                    // Only ants move their emitter here, and only after a move that is accepted.
                    // Emitters exist only for ants and hornets, as set up in GetInitialWingAndEmitter.
                    if (enemyType == EnemyTypes.Ant)
                    {
                        emitter.pos = new Vector2(position.Center.X, position.Center.Y);
                        emitter.UpdateEmmitter();
                    }
                }
            }
            
            // The hornet keeps its wing animation running even while stunned, because this counter
            // sits outside the hornetPause check.
            if (enemyType == EnemyTypes.Hornet)
            {
                wingcountInt += wingmovethingy;
                if (wingcountInt >= 4)
                {
                    wingcountInt = 0;
                    wingInt++;
                    if (wingInt == 10) { wingInt = 0; }
                }

                // Movement, buzz sound and tile bouncing happen only after the stun from Shot has
                // run out.
                if (hornetPause <= 0)
                {
                    // Undoes the Pause done in Shot once the stun is over.
                    if(level.global.buzzCue.IsPaused)
                        level.global.buzzCue.Resume();
                    // Points from the hornet's centre to player.position; its length, taken before
                    // normalising, is handed to the buzz sound as the distance to the player.
                    Vector2 intendedDirection = new Vector2(level.player.position.X - position.Center.X, level.player.position.Y - position.Center.Y);
                    // Starts the buzz when it is not playing; it is then updated with the same
                    // distance in the next check.
                    if(!level.global.buzzCue.IsPlaying)
                        level.global.PlayBuzz(intendedDirection.Length());
                    if (level.global.buzzCue.IsPlaying)
                        level.global.UpdateHornet(intendedDirection.Length());
                    // Only the direction is kept, so the pull toward the player adds at most 1 per
                    // axis per update.
                    intendedDirection.Normalize();
                    // Integer division truncates toward zero, so a random value of -5 gives -1, 2
                    // gives 0 and 6 gives 1; the wiggle is always -1, 0 or 1 per axis.
                    Vector2 wigglingthingy = new Vector2(level.GetRandomInt(-7, 7) / 4, level.GetRandomInt(-7, 7) / 4);
                    // Velocity accumulates pull plus wiggle; for example (3.5,0) plus direction
                    // (0.8,0.6) plus wiggle (1,0) is (5.3,0.6), and clamping to 4 gives (4,0.6).
                    hornetSpeed += intendedDirection;
                    hornetSpeed += wigglingthingy;
                    // Clamping to ±wingmovethingy caps the hornet at 4 pixels per axis normally
                    // and 1 during slow-down.
                    hornetSpeed.X = MathHelper.Clamp(hornetSpeed.X, -1*wingmovethingy, wingmovethingy);
                    hornetSpeed.Y = MathHelper.Clamp(hornetSpeed.Y, -1 * wingmovethingy, wingmovethingy);
                    // The int casts truncate, so velocity below 1 in an axis moves nothing there
                    // this update, while the fraction stays in hornetSpeed and keeps building.
                    nextPosition = new Rectangle((int)(position.X + hornetSpeed.X),(int)(position.Y + hornetSpeed.Y), 40, 40);
                    // Every ledge and water tile that the proposed 40x40 box overlaps is gathered,
                    // and the count of these tiles decides how CheckTouchedTiles bounces the
                    // hornet.
                    List<Tile> blockedTiles = new List<Tile>();
                    foreach (Tile tile in level.ledges)
                    {
                        if (tile.rectangle.Intersects(nextPosition))
                        {
                            blockedTiles.Add(tile);
                        }
                    }
                    foreach (Tile tile in level.waterTiles)
                    {
                        if (tile.rectangle.Intersects(nextPosition))
                        {
                            blockedTiles.Add(tile);
                        }
                    }
                    // May revert one or both axes of nextPosition and reverse hornetSpeed, so it
                    // must run before position is taken from nextPosition.
                    CheckTouchedTiles(blockedTiles);
                    position = nextPosition;
                    // Drawn box is 80x40, extending 20 pixels left and right and 10 pixels above
                    // the hit box.
                    drawnPosition = new Rectangle(position.X - 20, position.Y - 10, 80, 40);
                }
                else
                {
                    hornetPause--;
                }
                // Runs while stunned too, so the hornet's particles keep coming and follow it even
                // when it is not moving.
                emitter.pos = new Vector2(position.Center.X, position.Center.Y);
                emitter.UpdateEmmitter();
            }
            
            // Only wasps and hornets sting; the test is whether the player's rectangle centre lies
            // inside this enemy's hit box.
            if (enemyType == EnemyTypes.Wasp || enemyType == EnemyTypes.Hornet)
            {
                // The dead and dying checks stop a second sting from restarting a death already
                // under way.
                if(position.Contains(new Point(level.player.rectangle.Center.X,level.player.rectangle.Center.Y)) && level.player.spiderState != SpiderState.dead && level.player.spiderState != SpiderState.dying)
                {
                    level.player.spiderState = SpiderState.dying;
                    level.player.deathState = "stung";
                }
            }
        }
        /// <summary>
        /// Decides what a direct rope hit does by type: beetles and hornets bounce the rope back
        /// without dying, ants die only while the rope is in the fired state, and flies and wasps
        /// always die.
        /// </summary>
        public void Shot()
        {
            switch(enemyType)
            {
                case EnemyTypes.Beetle: 
                    level.player.rope.ropeState = RopeState.retract;
                break;
                case EnemyTypes.Hornet: 
                    level.player.rope.ropeState = RopeState.retract;
                    // 200 updates of stillness, counted down in UpdateEnemy, with the buzz paused
                    // until the count reaches zero.
                    hornetPause = 200;
                    level.global.buzzCue.Pause();
                break;
                case EnemyTypes.Ant: 
                    if (level.player.rope.ropeState == RopeState.fired)
                    {
                        level.player.rope.ropeState = RopeState.retract;
                        KillEnemy();
                    }
                break;
                case EnemyTypes.Dead:
                break;
                default : 
                    level.player.rope.ropeState = RopeState.retract;
                    KillEnemy();
                break;
            }
        }
        /// <summary>
        /// Handles a bug touching a web at point web: an ant sets that point alight with a WebFire
        /// emitter and sends the rope back, hornets and dead bugs are unaffected, and flies, wasps
        /// and beetles are killed.
        /// </summary>
        public void Webbed(Vector2 web)
        {
            switch (enemyType)
            {
                case EnemyTypes.Ant: 
                    level.levelemmitters.Add(new Emmitter(EmitterTypes.WebFire, web, level));
                    level.player.rope.ropeState = RopeState.retract;
                break;
                case EnemyTypes.Hornet:
                break;
                case EnemyTypes.Dead:
                break;
                default : 
                    KillEnemy();
                break;
            }
        }
        /// <summary>
        /// Bounces the hornet off the overlapping tiles, judged only by how many there are; 0 tiles
        /// changes nothing, and any count above 3 also changes nothing.
        /// </summary>
        private void CheckTouchedTiles(List<Tile> tiles)
        {
            // With three tiles the hornet is treated as hitting a corner: both velocity components
            // reverse and it stays where it was.
            if (tiles.Count == 0) { }
            else if (tiles.Count == 3) { hornetSpeed = -1f*hornetSpeed; nextPosition = position; }
            else if (tiles.Count == 2)
            {
                // Two tiles with the same left edge are stacked vertically, forming a wall, so
                // only X bounces; for example tiles at (200,100) and (200,140). Otherwise they are
                // treated as a floor or ceiling and Y bounces.
                if (tiles[0].rectangle.Left == tiles[1].rectangle.Left)
                {
                    hornetSpeed.X = -1f * hornetSpeed.X;
                    nextPosition.X = position.X;
                }
                else
                {
                    hornetSpeed.Y = -1f * hornetSpeed.Y;
                    nextPosition.Y = position.Y;
                }
            }
            else if (tiles.Count == 1)
            {
                // A single tile is tested one axis at a time, moving only X and then only Y; each
                // axis that would overlap on its own is reversed and held, and a purely diagonal
                // touch changes neither.
                if (tiles[0].rectangle.Intersects(new Rectangle(nextPosition.X, position.Y, position.Width, position.Height)))
                {
                    hornetSpeed.X = -1f * hornetSpeed.X;
                    nextPosition.X = position.X;
                }
                if (tiles[0].rectangle.Intersects(new Rectangle(position.X, nextPosition.Y, position.Width, position.Height)))
                {
                    hornetSpeed.Y = -1f * hornetSpeed.Y;
                    nextPosition.Y = position.Y;
                }
            }
        }
        /// <summary>
        /// Turns a bug into a capture: plays a splat, spawns a capture burst, scores, raises the
        /// multiplier, tops up time and stamina, marks the bug Dead, queues it on deadEnemies and
        /// updates the bug counters and their centred text.
        /// </summary>
        public void KillEnemy()
        {
            level.global.PlaySplat();
            Emmitter newEmmitter = new Emmitter(EmitterTypes.Capture, new Vector2(position.Center.X, position.Center.Y), level);
            // The Capture emitter adds one particle per update while timer[1] is at most 20, so
            // starting higher gives fewer particles; a multiplier of 1 starts at 20 for a single
            // particle, while 256 starts at 12 for nine particles.
            newEmmitter.timer[1] = 20 - (int)Math.Log(level.multiplier, 2);
            level.levelemmitters.Add(newEmmitter);
            // The score pop-up uses the multiplier from before this kill, so the first kill at
            // multiplier 1 is worth 5.
            level.addScores.Add(new AddScore(5 * level.multiplier, new Vector2(position.Center.X, position.Center.Y),level));
            // Doubling continues while the multiplier is under 1000, then it grows by 1000 per
            // kill; 512 becomes 1024, then 2024, then 3024.
            if(level.multiplier < 1000)
            {
                 level.multiplier = level.multiplier * 2;
            }
            else
            {
                level.multiplier += 1000;
            }
            // Louder cheers are chosen from the new multiplier: 512 gives level 1 and 1024 gives
            // 2, and 2024 also gives 2 because the logarithm is truncated.
            if (level.multiplier > 256)
            {
                level.global.PlayCheers((int)Math.Log(level.multiplier, 2) - 8);
            }
            if (level.multiplier <= 256)
            {
                level.global.PlayQuietCheers();
            }
            level.multiplierColour = level.GetMultiplierColour();

            level.multiplierString = level.multiplier.ToString();
            level.multiplierPlace = level.CentreText(level.multiplierString, level.font2, new Vector2(640, 110));

            // Each capture adds 3000 to the multiplier timer but never lifts it past 5000.
            level.multiplierTime += 3000f;
            level.multiplierTime = MathHelper.Clamp(level.multiplierTime, 0, 5000);

            // Stamina gains 60 per capture, capped at 100.
            level.player.stamina += 60f;
            level.player.stamina = MathHelper.Clamp(level.player.stamina, 0f, 100f);
            // Marking the type Dead makes later Shot and Webbed calls do nothing for this bug.
            enemyType = EnemyTypes.Dead;
            level.deadEnemies.Add(this);
            // The required count stops at zero; further captures only lower totalBugs.
            if (level.requiredBugs > 0) 
            {
                level.requiredBugs--;
                level.requiredBugsString = level.requiredBugs.ToString();
                level.requiredBugsPlace = level.CentreText(level.requiredBugsString, level.font2, new Vector2(160, 150));
            }
            level.totalBugs--;
            level.totalBugsString = level.totalBugs.ToString();
            level.totalBugsPlace = level.CentreText(level.totalBugsString, level.font2, new Vector2(160, 220));
        }
    }

    /// <summary>
    /// A straight web strand between two knot-hole tiles: it starts at the old peg's centre, its
    /// width is the distance between the two centres and it is 4 pixels thick.
    /// </summary>
    public class TreeWeb
    {
        public Rectangle rectangle;
        public Vector2 centre;
        public float angle;
        public TreeWeb(Tile oldPeg, Tile newPeg)
        {
            // Only the length of this vector is used, so its direction (old minus new) does not
            // matter.
            Vector2 length = new Vector2(oldPeg.rectangle.Center.X - newPeg.rectangle.Center.X, oldPeg.rectangle.Center.Y - newPeg.rectangle.Center.Y);
            int width = (int)length.Length();
            rectangle = new Rectangle(oldPeg.rectangle.Center.X, oldPeg.rectangle.Center.Y, width,4);
            // The angle is taken from the tiles' top-left corners while the length uses their
            // centres; for example a 30,40 offset gives length 50 and an angle of about 0.93
            // radians.
            angle = (float)Math.Atan2(newPeg.rectangle.Y - oldPeg.rectangle.Y, newPeg.rectangle.X - oldPeg.rectangle.X);
            // Sits at the strand's left end, halfway down its 4-pixel height.
            centre = new Vector2(0, 2);
        }
    }
    /// <summary>
    /// A menu entry whose label and screen position depend on the state of the menu it is built for
    /// and on its choice type.
    /// </summary>
    public class MenuChoice
    {
        public MenuChoiceTypes menuType;
        public string menuString;
        public Vector2 menuPlace;
        public Color menuColour;
        Menu menu;
        public MenuChoice(MenuChoiceTypes menuType, Menu menu)
        {
            this.menu = menu;
            this.menuType = menuType;
            // Starts fully transparent; nothing here gives it any other colour.
            menuColour = Color.Transparent;
            // Only MainMenu, Paused and the two options states fill in details; in any other
            // state, or for a type not handled by that state's switch, menuString stays null and
            // menuPlace stays at (0,0).
            if (menu.gameState == GameState.MainMenu)
            {
                GetMainMenuDetails();
            }
            if (menu.gameState == GameState.Paused)
            {
                GetPausedMenuDetails();
            }
            if (menu.gameState == GameState.OptionsGame || menu.gameState == GameState.OptionsMenu)
            {
                GetOptionsMenuDetails();
            }
        }
        void GetMainMenuDetails()
        {
            switch (menuType)
            {
                case MenuChoiceTypes.StartGame: 
                    // Once a level past the first has been reached, the first entry reads Continue
                    // instead of Start Game.
                    if (menu.global.highestLevel > 1) { menuString = "Continue"; }
                    else { menuString = "Start Game"; } 
                    // Main menu entries are spaced 40 pixels apart at x 400, from Start at 170
                    // down to Purchase at 450, with High Scores at 330 between Signs and Credits.
                    menuPlace = new Vector2(400,170);
                break;
                case MenuChoiceTypes.ChooseLevel:
                    menuString = "Choose Level";
                    menuPlace = new Vector2(400, 210);
                break;
                case MenuChoiceTypes.Options: 
                    menuString = "Options";
                    menuPlace = new Vector2(400, 250);
                break;
                case MenuChoiceTypes.Signs: 
                    menuString = "Signs";
                    menuPlace = new Vector2(400, 290);
                break;
                case MenuChoiceTypes.Credits: 
                    menuString = "Credits";
                    menuPlace = new Vector2(400, 370);
                break;
                case MenuChoiceTypes.ExitGame: 
                    menuString = "Exit Game"; 
                    menuPlace = new Vector2(400, 410);
                break;
                case MenuChoiceTypes.HighScores: 
                    menuString = "High Scores"; 
                    menuPlace = new Vector2(400, 330);
                break;
                case MenuChoiceTypes.PurchaseGame: 
                    menuString = "Purchase Game"; 
                    menuPlace = new Vector2(400, 450);
                break;
            }
        }
        void GetPausedMenuDetails()
        {
            switch (menuType)
            {
                // In the pause menu StartGame means resume, one slot lower than on the main menu,
                // and the entries run from 210 to 410.
                case MenuChoiceTypes.StartGame: 
                    menuString = "Resume Game";
                    menuPlace = new Vector2(400, 210);
                break;
                case MenuChoiceTypes.RestartLevel:
                    menuString = "Restart Level";
                    menuPlace = new Vector2(400, 250);
                break;
                case MenuChoiceTypes.Options: 
                    menuString = "Options";
                    menuPlace = new Vector2(400, 290);
                break;
                case MenuChoiceTypes.Signs: 
                    menuString = "Signs";
                    menuPlace = new Vector2(400, 330);
                break;
                case MenuChoiceTypes.ExitLevel: 
                    menuString = "Exit Level"; 
                    menuPlace = new Vector2(400, 370);
                break;
                case MenuChoiceTypes.PurchaseGame: 
                    menuString = "Purchase Game"; 
                    menuPlace = new Vector2(400, 410);
                break;
            }
        }
        void GetOptionsMenuDetails()
        {
            switch (menuType)
            {
                // The two volume entries sit 50 pixels apart, below the area the other entries
                // use.
                case MenuChoiceTypes.Music:
                    menuString = "Music Voume";
                    menuPlace = new Vector2(400, 350);
                    break;
                case MenuChoiceTypes.SoundEffects: 
                    menuString = "Sound Effect Volume";
                    menuPlace = new Vector2(400, 400);
                break;
            }
        }
    }
    public enum EmitterTypes {Gas,Fire,Rain,Firefly,Zoom,Hornet,SpiderWeb,WebFire, Capture,Housesmoke,HighScore}
    /// <summary>
    /// Owns a particle list at a position that its owner may move; a call to UpdateEmmitter
    /// advances the existing particles and then may add new ones according to emitterType.
    /// </summary>
    public class Emmitter
    {
        public EmitterTypes emitterType;
        public Vector2 pos;
        public List<Particle> particles;
        public List<Particle> deadParticles;
        public Level level;
        /// <summary>
        /// Three counters whose meaning depends on the type: timed types accumulate toward a
        /// threshold, while WebFire, Capture and HighScore count particles or bursts so they stop
        /// after a fixed amount.
        /// </summary>
        public int[] timer;
        public Emmitter(EmitterTypes emitterType, Vector2 pos, Level level)
        {
            this.emitterType = emitterType;
            this.pos = pos;
            this.level = level;
            timer = new int[3];
            particles =  new List<Particle>();
            deadParticles = new List<Particle>();
        }
        public void UpdateEmmitter()
        {
            // Existing particles advance before new ones are added, so particles created in this
            // call first move on the next call.
            UpdateandClearDeadParticles();
            switch (emitterType)
            {
                case EmitterTypes.Fire:
                    // Timed types add 100 times speedAdjust per call; at speedAdjust 1 a fire
                    // particle comes every third call and embers and smoke every fifth, while at
                    // 0.5 they come half as often. Reaching the threshold resets to 0, dropping
                    // any overshoot.
                    timer[1] += (int)(100f * level.player.speedAdjust);
                    if (timer[1] >= 300)
                    {
                        particles.Add(new Particle(ParticleTypes.Fire, this));
                        timer[1] = 0;
                    }
                    timer[2] += (int)(100f * level.player.speedAdjust);
                    if (timer[2] >= 500)
                    {
                        particles.Add(new Particle(ParticleTypes.Ember, this));
                        timer[2] = 0;
                    }
                    timer[0] += (int)(100f * level.player.speedAdjust);
                    if (timer[0] >= 500)
                    {
                        particles.Add(new Particle(ParticleTypes.Smoke, this));
                        timer[0] = 0;
                    }
                break;
                case EmitterTypes.Firefly:
                    timer[1] += (int)(100f * level.player.speedAdjust);
                    if (timer[1] >= 300)
                    {
                        particles.Add(new Particle(ParticleTypes.Firefly, this));
                        timer[1] = 0;
                    }
                    timer[2] += (int)(100f * level.player.speedAdjust);
                    if (timer[2] >= 500)
                    {
                        particles.Add(new Particle(ParticleTypes.Fireflyember, this));
                        timer[2] = 0;
                    }
                    timer[0] += (int)(100f * level.player.speedAdjust);
                    if (timer[0] >= 500)
                    {
                        particles.Add(new Particle(ParticleTypes.Fireflysmoke, this));
                        timer[0] = 0;
                    }
                break;
                case EmitterTypes.Gas:
                    timer[0] += (int)(100f * level.player.speedAdjust);
                    if (timer[0] >= 200)
                    {
                        particles.Add(new Particle(ParticleTypes.Gas, this));
                        timer[0] = 0;
                    }
                break;
                case EmitterTypes.SpiderWeb:
                    // The exit web only gives off particles once the required bug count has
                    // reached zero.
                    if (level.requiredBugs <= 0)
                    {
                        timer[0] += (int)(100f * level.player.speedAdjust);
                        if (timer[0] >= 200)
                        {
                            particles.Add(new Particle(ParticleTypes.spiderweb, this));
                            timer[0] = 0;
                        }
                    }
                break;
                case EmitterTypes.Rain:
                    timer[0] += (int)(100f * level.player.speedAdjust);
                    if (timer[0] >= 500)
                    {
                        particles.Add(new Particle(ParticleTypes.Rain, this));
                        timer[0] = 0;
                    }
                break;
                case EmitterTypes.Hornet:
                    // A b particle every eleventh call and a z particle every second call at
                    // speedAdjust 1.
                    timer[0] += (int)(100f * level.player.speedAdjust);
                    if (timer[0] >= 1100)
                    {
                        particles.Add(new Particle(ParticleTypes.b, this));
                        timer[0] = 0;
                    }
                    timer[1] += (int)(100f * level.player.speedAdjust);
                    if (timer[1] >= 200)
                    {
                        particles.Add(new Particle(ParticleTypes.z, this));
                        timer[1] = 0;
                    }
                break;
                case EmitterTypes.WebFire:
                    // A one-off burst: three particles per call for the first nine calls while
                    // timer[1] runs from 0 to 8, plus soot for the first five calls; after that
                    // only the existing particles update.
                    if (timer[1] <= 8)
                    {
                        particles.Add(new Particle(ParticleTypes.Firefly, this));
                        particles.Add(new Particle(ParticleTypes.Fireflysmoke, this));
                        particles.Add(new Particle(ParticleTypes.Fireflyember, this));
                        timer[1] += 1;
                    }
                    if (timer[0] <= 4)
                    {
                        particles.Add(new Particle(ParticleTypes.Soot, this));
                        timer[0]++;
                    }
                break;
                case EmitterTypes.Capture:
                    // From a fresh counter of 0 this adds 21 particles, one per call; KillEnemy
                    // presets the counter higher to shorten the burst.
                    if (timer[1] <= 20)
                    {
                        particles.Add(new Particle(ParticleTypes.capture, this));
                        timer[1] += 1;
                    }
                    
                break;
                case EmitterTypes.Zoom:
                    // Adds one particle on every call while boolRotate is set, with no timer.
                    if (level.player.boolRotate == true)
                    {
                        particles.Add(new Particle(ParticleTypes.Zoom, this));
                    }
                break;
                case EmitterTypes.Housesmoke:
                    timer[0] += (int)(100f * level.player.speedAdjust);
                    // At speedAdjust 1 this is one puff every 60 calls.
                    if (timer[0] >= 6000)
                    {
                        particles.Add(new Particle(ParticleTypes.HouseSmoke, this));
                        timer[0] = 0;
                    }
                break;
                case EmitterTypes.HighScore:
                    // On the first call the counter becomes 1 and 20 particles are added at once;
                    // setting it to 20 inside the loop means the test below 15 fails from then on,
                    // so the burst happens only once.
                    if (timer[0] < 15)
                    {
                        timer[0]++;
                        if (timer[0] == 1)
                        {
                            for (int i = 0; i < 20; i++)
                            {
                                particles.Add(new Particle(ParticleTypes.HighScore, this));
                                timer[0] = 20;
                            }
                        }
                    }
                break;
            }
        }
        /// <summary>
        /// Passes straight through to the level's GetRandomInt with the same bounds.
        /// </summary>
        public int GetRandomInt(int min, int max)
        {
            return level.GetRandomInt(min, max);
        }
        /// <summary>
        /// Updates every particle, then removes the inactive ones in a second loop, because
        /// removing from a List while a foreach is enumerating it throws InvalidOperationException.
        /// </summary>
        void UpdateandClearDeadParticles()
        {
            // Clearing first means deadParticles only ever holds the particles removed in this
            // call.
            deadParticles.Clear();
            foreach (Particle particle in particles)
            {
                particle.UpdateParticle();
                if (particle.active == false)
                {
                    deadParticles.Add(particle);
                }
            }
            foreach (Particle particle in deadParticles)
            {
                particles.Remove(particle);
            }
        }
    }
    /// <summary>
    /// Builds the transforms used when drawing: camerTrans moves a focus point to screen point
    /// (640,400) and scales by 3 divided by player.zoom, and cameraInfo does the same move without
    /// scaling.
    /// </summary>
    public class Camera
    {
        public Matrix camerTrans = Matrix.Identity;
        public Matrix cameraInfo = Matrix.Identity;
        public Vector2 origin;
        public Level level;
        public Camera(Vector2 origin,Level level)
        {
            this.level = level;
            this.origin = origin;
            // With no focus given yet, world (0,0) maps to (640,400); a zoom of 3 gives a scale of
            // 1 and a zoom of 6 gives 0.5.
            camerTrans = Matrix.CreateScale(3f/level.player.zoom, 3f / level.player.zoom, 1)* Matrix.CreateTranslation(new Vector3(640, 400,0));
            cameraInfo = Matrix.CreateTranslation(new Vector3(640, 400 , 0));
        }
        public void UpdateCamera(Vector2 change)
        {
            // Translating by minus change first puts the point change at the origin, so after
            // scaling it lands on (640,400) whatever the zoom.
            camerTrans = Matrix.CreateTranslation(-1*change.X,-1*change.Y,0)*Matrix.CreateScale(3f / level.player.zoom, 3f / level.player.zoom, 1) * Matrix.CreateTranslation(new Vector3(640, 400, 0));
            cameraInfo = Matrix.CreateTranslation(-1 * change.X, -1 * change.Y, 0) * Matrix.CreateTranslation(new Vector3(640, 400, 0)); 
        }
        public void UpdateBackgroundCamera()
        {
            // Uses the fixed focus (640,400), so the background is scaled about that point and
            // stays centred there, independent of the player's position.
            camerTrans = Matrix.CreateTranslation(-640, -400, 0) * Matrix.CreateScale(3f / level.player.zoom, 3f / level.player.zoom, 1) * Matrix.CreateTranslation(new Vector3(640, 400, 0));
        }
    }
    /// <summary>
    /// A sign in the level and on the menus; its sprite frame and text come from signTypeA and
    /// signTypeB.
    /// </summary>
    public class Signpost
    {
        public string information;
        public bool read;
        public Rectangle menuPos;
        public Rectangle gamePos;
        public Rectangle sourceSign;
        public bool nearPlayer;
        public SignTypeA signTypeA;
        public int signTypeB;
        public int signNum;
        public Signpost(SignTypeA signTypeA, int signTypeB, int signNum)
        {
            this.signTypeA =  signTypeA;
            this.signTypeB =  signTypeB;
            this.signNum = signNum;
            // read starts false, so the constructor always stores the unread frame; sourceSign
            // changes only if GetSourceRect is called again and its result is stored.
            sourceSign = GetSourceRect();
            information = GetSignInfo(this.signTypeA,this.signTypeB);
        }
        /// <summary>
        /// An unread sign always shows the frame at x 300; a read one shows its type's 60-pixel
        /// frame, and a type with no case gets an empty rectangle.
        /// </summary>
        public Rectangle GetSourceRect() 
        { 
            if(!read) { return new Rectangle(300,0,60,60); }
            switch(signTypeA)
            {
                case SignTypeA.beetles: return new Rectangle(0,0,60,60);
                case SignTypeA.controls: return new Rectangle(60,0,60,60);
                case SignTypeA.fireflies: return new Rectangle(120,0,60,60);
                case SignTypeA.fly: return new Rectangle(180,0,60,60);
                case SignTypeA.hornets: return new Rectangle(240,0,60,60);
                case SignTypeA.secrets: return new Rectangle(360,0,60,60);
                case SignTypeA.terrain: return new Rectangle(420,0,60,60);
                case SignTypeA.wasps: return new Rectangle(480,0,60,60);

            }
            return new Rectangle(0, 0, 0, 0); 
        }
        /// <summary>
        /// The key is the enum's numeric value plus signtypenum, and the cases come in groups by
        /// tens (0–5, 10–11, 20–24, 30, 40, 50, 60, 70–77); for example a value of 20 with
        /// signtypenum 2 gives key 22, the fire text. Any other sum returns the error string.
        /// </summary>
        string GetSignInfo(SignTypeA signType, int signtypenum)
        {
            switch ((int)signType+signtypenum)
            {
                case 0: return "Welcome Flycatcher. \nYou've finally arrived to help the poor folk, who are currently\nbeing annoyed by flies.\nBut first you must know the basics.\n\nTo move, use the LEFT STICK.\n\nTo jump either CLICK the RIGHT STICK, push UP or push A.\n\nYou can zoom out with the LEFT BUMPER.";
                case 1: return "You are a spider, Flycatcher, and you should use your spider abilities. \n\nAim your spider webbing with the RIGHT STICK. \n\nHOLD RIGHT TRIGGER to fire, and let go to release.\n\nYou can climb up and down your web, and even swing on it.\n\nYour web is incredibly sticky and will stick to almost everything it touches\nUse it now to cross the gap";
                case 2: return "Here is your SpiderWeb. \nReturn here when you have captured enough bugs to complete the level. \n\nThe number of bugs you need to capture is shown in the top left of the screen, \nabove the number of bugs left in the level.";
                case 3: return "You are no ordinary spider Flycatcher.\n\nYou have two special abilities at your desposal.\nThe first of these is the ability to SLOW DOWN TIME.\nHold LEFT TRIGGER to slow time.\n\nBe careful though, this uses up STAMINA (shown in the top right)\n\nReplenish this by capturing more bugs";
                case 4: return "Your other special ability allows you to swing with added momentum.\n\nHOLD the LEFT STICK in whilst swinging to propel yourself around.\n\nJust keep an eye on your STAMINA bar.";
                case 5: return "Those knot holes in the trees are perfect for building a web.\n\nSwing between them to build a web.\nAnything caught in it will be immediately captured.";
                    
                case 10: return "Flies! This is why you are here Flycatcher.\n\nYou can capture them by shooting them directly with your web, \nor getting them caught in a web you're swinging on.\n\nCapture these flies!";
                case 11: return "Did you see your score increase?\n\nAs you capture bugs your score will increase, and so will your multiplier.\nCapture them fast enough and your multiplier will keep on increasing, \nalong with your score.\n\nGet the highest score you can, and beat all the other Flycatchers!";
                case 20: return "Rain!\n\nIt won't hurt you Flycatcher, but the drops will destroy your web.\nDon't even try to shoot any webbing through it.";
                case 21: return "Water!\n\nBe careful Flycather. You cannot swim, if you land in that you will surely drown.\nJust make sure you swing safely over it";
                case 22: return "Fire!\n\nStay away Flycatcher. That fire will burn you up if it touches you.\n\nBe careful of your webbing as well, it will burn right through that.";
                case 23: return "Gas!\n\nSome fool has released poison gas to kill the flies, but they're immune.\nThe only creature this gas will kill is you!\nStay away from it!";
                case 24: return "Oh no, we're surrounded by gas.\n\nIt's being blown by the wind, so make sure you stay in the safe area.";
                
                case 30: return "Hover Beetles!\n\nThese flying bugs have a hard smooth shell- hitting them directly\nwith your web won't work.\n\nTo capture them you have to swing into them, getting them caught \nup in the stickiness.";
                case 40: return "Wasps!\n\nThese bugs pack a nasty sting. If they touch you it's going to hurt. \n\nA lot.\nJust take them down before they get the chance to hurt you";
                case 50: return "Fireflies!\n\nThese flaming nuisances will burn through any web your swinging on.\nHit them directly to capture them, they won't be expecting that.";
                case 60: return "A Hornet!\n\nThis is bad, very bad.\nHornets will chase you until you are dead, and your webbing will have little effect.\nHit them directly to stun them, but the only way to \ncapture them is to build a spiderweb and lure them into it.\n\nGood luck";
                case 70: return "Secret Sign 1!\n\nDid you know:\nMost spiders have 4 pairs of eyes!\nJumping spiders can swivel their eyes\nand integrate images from different parts of the scan!";
                case 71: return "Secret Sign 2!\n\nDid you know:\nSpiders have six knees on each leg!\nThat's 48 knees in total!";
                case 72: return "Secret Sign 3!\n\nDid you know:\nAll spiders have fangs with poison glands!\nThe tarantula bite won't kill a human though\nvery few spiders can kill humans (phew).";
                case 73: return "Secret Sign 4!\n\nDid you know:\nAll spiders produce silk from their spinnerets\nBut not all spiders make webs!";
                case 74: return "Secret Sign 5!\n\nDid you know:\nLarge spiders, like the bird eating spider\ncan make webs so big and strong\nthey catch animals as large as bats, mice\nand snakes!";
                case 75: return "Secret Sign 6!\n\nDid you know:\nTrapdoorspiders dig a hole in the ground, and cover it with silk.\nThey wait inside this hole and spring out on\nunsuspecting prey!";
                case 76: return "Secret Sign 7!\n\nDid you know:\nThe spiders worst enemy is the Spider-Wasp!\nThe female spider-wasp paralyses the spider with a sting.\nShe then buries the spider with one of her eggs.\nThe egg hatches, and the baby spider-wasp\neats the paralysed spider!";
                case 77: return "Secret Sign 8!\n\nDid you know:\nThis is the last level.\nI hope you enjoyed it\n\n Have you found the 7 other secret signs in the game?";
            }
            return"Error- no such Sign found";
        }
    }
    /// <summary>
    /// Holds an angle and an on flag; the constructor sets neither, so on starts false and angle
    /// starts at 0.
    /// </summary>
    public class Arrow
    {         
        public double angle;
        public bool on;
        public Arrow() { }
    }

}
