/*
 * Simulates the gamepad-driven spider each frame: UpdateSpider resolves ledge collisions, tests
 * for ground, animates legs, reads input, applies friction and gravity, runs the rope swing and
 * moves, then checks hazards, the exit and nearby signs. Position is the centre of a 30-pixel
 * collision square that is rebuilt after every move, and groundRect is a thin strip beneath it.
 * The left-trigger slow-down scales all motion by a speedAdjust of 0.2 while draining stamina, and
 * zoom and the shared music pitch follow it. After a death, one update launches the body and legs,
 * and later updates let them fall with no input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Flycatcher
{
    public class Spider
    {
        public SpiderState spiderState;//spider state
        public bool slowDown;
        
        public Rectangle[] legRects;//a complete record of the leg sprite rectangles
        public Rectangle[] sourceSpiderrect = new Rectangle[6];

        /// <summary>
        /// [0] ticks on every climbing update and wraps at 10; each wrap steps [1] through 0 to 5,
        /// upward when climbing up and downward when climbing down.
        /// </summary>
        public int[] hangingRectNum;

        public Vector2 speed;
        public Vector2 previousposition;
        public Vector2 position;//the x and y position of the spider

        public Legs[] legs;//records the position of the 8 spiderlegs

        List<Tile> tiles;//an list of tiles which are close to the player

        public Level level;//a reference to the level
        int legMove;//a tick to keep track of the speed of an individual spider leg
        public Arrow arrow;//the arrow or invisble line between the spider and where the rope is thrown
        public Rectangle drawRectangle;//the rectangle of the spider model for drawing. (also updated for collision detection)
        public Rectangle rectangle;//the rectangle of the spider model only used for collision detection loops
        Rectangle groundRect;//a small rectangle placed underneath the spider

        /// <summary>
        /// Index into level.global.signPosts of the overlapped sign, or -1 when there is none;
        /// pressing X opens it.
        /// </summary>
        public int selectedsign = -1;

        bool onGround;//boolean indicates whether the spider is on the ground

        public Rope rope;
        /// <summary>
        /// Added to the speed in each rope-swing step: -0.04 * speedAdjust by default, so an
        /// unassisted swing slowly loses speed; 0.01 while steering in the air; 0.1 while
        /// propelling.
        /// </summary>
        public float helpRotate;
        public bool faceRight;

        /// <summary>
        /// Kept within 0 to 100: it regains 0.02 per live update, and slow-down and propel each
        /// cost 0.5 per update and need more than 5 to run.
        /// </summary>
        public float stamina;

        public bool boolRotate;
        public float speedAdjust = 1f;
        public float farZoom = 8f;

        public bool zoomedOut;
        public float zoom;

        public Emmitter emmitter;

        public string deathState;

        /// <summary>
        /// Centres the spider in grid cell (x, y): cell (2, 3) gives position (150, 210) and a
        /// collision square starting at (135, 195).
        /// </summary>
        public Spider(int x, int y, Level level)
        {
            legRects = new Rectangle[15];
            legs = new Legs[8];
            sourceSpiderrect = new Rectangle[6];
            
            
            GenerateRects();

            spiderState = SpiderState.standing;
            position = new Vector2(x * 60 + 30, y * 60+30);
            previousposition = position;
            rectangle = new Rectangle((int)position.X - 15, (int)position.Y - 15, 30, 30);

            this.level = level;

            tiles = new List<Tile>();
            GetTiles();

            arrow = new Arrow();
            rope = new Rope(this);

            helpRotate = 0.01f;

            stamina = 100f;


            emmitter = new Emmitter(EmitterTypes.Zoom, position, level);

        }

        /// <summary>
        /// Builds the fixed sprite-sheet source rectangles, 15 leg frames of 40x28 and 6 body
        /// frames of 50x50 laid side by side from x 0, and one Legs object per leg constructed with
        /// its index.
        /// </summary>
        private void GenerateRects()
        {
            for (int i = 0; i < 15; i++)
            {
                legRects[i] = new Rectangle(i * 40, 0, 40, 28);
            }

            for (int i = 0; i < 8; i++)
            {
                legs[i] = new Legs(i);
            }

            for (int i = 0; i < 6; i++)
            {
               sourceSpiderrect[i] = new  Rectangle(i * 50, 0, 50, 50);
            }

            hangingRectNum = new int[2];

        }

        /// <summary>
        /// sets the sleft rectangle for the leg animation
        /// </summary>
        private void MoveLegs()
        {
            // Facing follows the sign of horizontal speed and is kept as it was at zero speed. Leg
            // frames advance only on the ground: every 8th update, each leg's frame steps forward
            // when moving right and back when moving left, wrapping within 0 to 14.
            if (speed.X > 0f)
            {
                faceRight = true;  
                if (onGround)
                {
                    legMove++;
                    if (legMove == 8)
                    {
                        legMove = 0;
                        foreach (Legs leg in legs)
                        {
                            leg.legNum++;
                            if (leg.legNum == 15)
                            {
                                leg.legNum = 0;
                            }
                        }
                    }
                }
            }

            else if(speed.X < 0f)
            {
                faceRight = false;   
                 if (onGround)
                 {
                       legMove++;
                       if (legMove == 8)
                       {
                       legMove = 0;
                       foreach (Legs leg in legs)
                       {
                       leg.legNum--;
                        if (leg.legNum == -1)
                            {
                             leg.legNum = 14;
                            }
                       }
                    }
                 }
            }
        }

        private void GetTiles()
        {
            int tileX = (int)(position.X - 30) / 60;
            int tileY = (int)(position.Y - 30) / 60;

            tiles.Clear();
            
            for (int i = -1; i == 2; i++)
            {

                for (int e = -1; e == 2; e++)
                {

                    tiles.Add(level.tiles[tileX + i, tileY + e]);
                }
            }
        }
        private void CheckSigns()
        {
            // The sign being read stays selected until the player returns to the level.
            if (level.global.gameState == GameState.GameSign)
            {
                return;
            }
            // Cleared on every update so that walking away deselects the sign; if several signs
            // overlap, the last one in signsOnLevel wins.
            selectedsign = -1;
            foreach (int i in level.signsOnLevel)
            {
                level.global.signPosts[i].nearPlayer = false;
                if (rectangle.Intersects(level.global.signPosts[i].gamePos))
                {
                    selectedsign = i;
                    level.global.signPosts[i].nearPlayer = true;
                }
            }
        }

        /// <summary>
        /// The previous pad state lets CheckInput act only on press edges. Living, dying and dead
        /// take separate branches, and dying lasts exactly one update.
        /// </summary>
        public void UpdateSpider(GamePadState currentPadState, GamePadState previousPadState)
        {
            if (spiderState != SpiderState.dying && spiderState != SpiderState.dead)
            {
                previousposition = position;
                boolRotate = false;

                GetTiles();
                // onGround is reset so it reflects only this update's test; collision uses the
                // square left from the previous update, before it is rebuilt below.
                onGround = false;
                CheckCollisionLedges();


                rectangle = new Rectangle((int)position.X - 15, (int)position.Y - 15, 30, 30);
                groundRect = new Rectangle(rectangle.Left, rectangle.Bottom, rectangle.Width, 2);

                // Any ledge touching the 2-pixel strip under the square counts as ground and
                // resets the state to standing; later steps may then set walking, swinging or
                // climbing.
                foreach (Tile tile in level.ledges)
                {
                    if (groundRect.Intersects(tile.rectangle))
                    {
                        spiderState = SpiderState.standing;

                        onGround = true;
                        break;
                    }
                }



                MoveLegs();

                // Order matters: input adds to speed, friction and gravity then act on it, and for
                // a caught or taut rope RopeMovement reshapes it before it is applied.
                CheckInput(currentPadState, previousPadState);
                ApplyFriction();
                CheckArrow(currentPadState, previousPadState);

                rope.UpdateRope(currentPadState);


                if (rope.ropeState == RopeState.taut || rope.ropeState == RopeState.caught)
                {
                    RopeMovement();
                }

                // With speedAdjust at 0.2, a speed of 5 moves the spider just 1 pixel per update.
                position += speedAdjust * speed;
                rectangle = new Rectangle((int)position.X - 15, (int)position.Y - 15, 30, 30);
                groundRect = new Rectangle(rectangle.Left, rectangle.Bottom, rectangle.Width, 3);

                DescendOrAscendRope(currentPadState);





                // After the free move, a taut rope pulls the spider back to rope.length, while a
                // caught rope is shortened by 0.5 instead.
                if (rope.ropeState == RopeState.taut)
                {
                    AdjustTautRope();
                }

                if (rope.ropeState == RopeState.caught)
                {
                    AdjustCaughtRope();
                }

                rectangle = new Rectangle((int)position.X - 15, (int)position.Y - 15, 30, 30);
                groundRect = new Rectangle(rectangle.Left, rectangle.Bottom, rectangle.Width, 3);

                CheckDangerTiles();

                stamina += 0.02f;
                stamina = MathHelper.Clamp(stamina, 0f, 100f);

                emmitter.pos = position;
                emmitter.UpdateEmmitter();

                CheckSigns();
            }
            else if(spiderState == SpiderState.dying)
            {
                // A single update: rumble, throw the body upward at 4 per update and fan the legs
                // out, each leg's horizontal speed being its current frame number minus 4 (frame 0
                // gives -4, frame 14 gives 10).
                level.rumbleObject.Rumble_Killed();

                speed = new Vector2(0f, -4f);

                foreach (Legs leg in legs)
                {
                    leg.speed = new Vector2(leg.legNum - 4, -3f);
                }

                spiderState = SpiderState.dead;
            }
            else if (spiderState == SpiderState.dead)
            {
                // Gravity of 0.1 per update with no collision, so the body rises for 40 updates
                // after the initial -4 before it falls.
                speed.Y += 0.1f;

                foreach (Legs leg in legs)
                {
                    leg.speed.Y += 0.1f;
                    leg.legPos += leg.speed;
                }

                position += speed;
                rectangle = new Rectangle((int)position.X - 15, (int)position.Y - 15, 30, 30);

            }
        }



        /// <summary>
        /// Only on a taut rope: stick up adds rope.ropeVector (times speedAdjust) while the length
        /// exceeds 10, and stick down subtracts it while the length is under 500. rope.length is
        /// then reset to the real distance from the rope end to the square's centre, so the swing
        /// keeps the new length.
        /// </summary>
        private void DescendOrAscendRope(GamePadState currentPadState)
        {
            if (currentPadState.ThumbSticks.Left.Y > 0.3f && rope.ropeState == RopeState.taut && rope.length > 10f)
            {
                spiderState = SpiderState.climbing;

                position += rope.ropeVector * speedAdjust;
                rectangle = new Rectangle((int)position.X - 15, (int)position.Y - 15, 30, 30);
                groundRect = new Rectangle(rectangle.Left, rectangle.Bottom, rectangle.Width, 3);
                rope.length = new Vector2(rope.endPos.X - rectangle.Center.X, rope.endPos.Y - rectangle.Center.Y).Length();

                hangingRectNum[0]++;
                if (hangingRectNum[0] == 10)
                {
                    hangingRectNum[0] = 0;
                    hangingRectNum[1]++;
                    if (hangingRectNum[1] == 6)
                    {
                        hangingRectNum[1] = 0;
                    }
                }
            }
            if (currentPadState.ThumbSticks.Left.Y < -0.3f && rope.ropeState == RopeState.taut && rope.length < 500f)
            {
                spiderState = SpiderState.climbing;

                position -= rope.ropeVector * speedAdjust;
                rectangle = new Rectangle((int)position.X - 15, (int)position.Y - 15, 30, 30);
                groundRect = new Rectangle(rectangle.Left, rectangle.Bottom, rectangle.Width, 3);
                rope.length = new Vector2(rope.endPos.X - rectangle.Center.X, rope.endPos.Y - rectangle.Center.Y).Length();

                hangingRectNum[0]++;
                if (hangingRectNum[0] == 10)
                {
                    hangingRectNum[0] = 0;
                    hangingRectNum[1]--;
                    if (hangingRectNum[1] == -1)
                    {
                        hangingRectNum[1] = 5;
                    }
                }
            }
        }

        /// <summary>
        /// ckecks the input for player movement
        /// </summary>
        /// <param name="currentPadState"></param>
        /// <param name="previousPadState"></param>
        private void CheckInput(GamePadState currentPadState, GamePadState previousPadState)
        {
           // larger movements for the left analog stick on the ground as the spider walks
            if (Math.Abs(currentPadState.ThumbSticks.Left.X) > 0.4 && onGround)
            {
                spiderState = SpiderState.walking;
                // Full tilt adds 0.2 per update, the same as a D-pad press; ApplyFriction then
                // takes 0.08 off and caps ground speed at 3.
                speed.X += speedAdjust * (currentPadState.ThumbSticks.Left.X / 5f);
            }
            if (currentPadState.DPad.Left == ButtonState.Pressed && onGround)
            {
                spiderState = SpiderState.walking;
                speed.X -= speedAdjust * 0.2f;
            }
            if (currentPadState.DPad.Right == ButtonState.Pressed && onGround)
            {
                spiderState = SpiderState.walking;
                speed.X += speedAdjust * 0.2f;
            }

            // The default is negative; any air steering below replaces it with 0.01, at a quarter
            // of the ground acceleration.
            helpRotate = -0.04f * speedAdjust;
            // smaller movements for the left analog stick when not on the ground (for addded control)
            if (Math.Abs(currentPadState.ThumbSticks.Left.X) > 0.4 && !onGround)
            {
                speed.X += speedAdjust * (currentPadState.ThumbSticks.Left.X / 20f); // smaller movements for the left analog stick
                helpRotate = 0.01f * speedAdjust;
            }
            if (currentPadState.DPad.Left == ButtonState.Pressed && !onGround)
            {
                speed.X -= speedAdjust * 0.05f;
                helpRotate = 0.01f * speedAdjust;
            }
            if (currentPadState.DPad.Right == ButtonState.Pressed && !onGround)
            {
                speed.X += speedAdjust *  0.05f;
                helpRotate = 0.01f * speedAdjust;
            }
            // checks for the abilty to propel off the rope
            if (currentPadState.Buttons.LeftStick == ButtonState.Pressed && rope.ropeState == RopeState.taut && stamina > 5f)
            {
                // boolRotate is reset at the start of every live update, so it is true only in
                // updates where propel is held.
                boolRotate = true;
                helpRotate = 0.1f * speedAdjust;
                stamina -= 0.5f;

                level.rumbleObject.Rumble_Propel();
            }
            speed.X = MathHelper.Clamp(speed.X, -7, 7);
            speed.Y = MathHelper.Clamp(speed.Y, -7, 7);

            // jumping input
            if ((currentPadState.ThumbSticks.Left.Y > 0.3f && previousPadState.ThumbSticks.Left.Y <= 0.3f || (currentPadState.Buttons.RightStick == ButtonState.Pressed && previousPadState.Buttons.RightStick == ButtonState.Released)||(currentPadState.Buttons.A == ButtonState.Pressed && previousPadState.Buttons.A == ButtonState.Released)||(currentPadState.DPad.Up == ButtonState.Pressed && previousPadState.DPad.Up== ButtonState.Released)) && onGround == true)
            {
                // Each of four press edges (the stick crossing 0.3 upward, a right stick click, A,
                // D-pad up) jumps once per press and only when grounded; in the air, rising speed
                // loses 0.08 per update, so the 3.2 impulse lasts about 40 updates.
                speed.Y -= 3.2f;
                level.global.PlayJump();
            }
            //zoom input
            if (currentPadState.Buttons.LeftShoulder == ButtonState.Pressed)
            {
                // Holding the shoulder jumps straight to farZoom and sets the music pitch to 0;
                // releasing sets zoom to 3 just once, guarded by zoomedOut.
                zoom = farZoom;
                zoomedOut = true;
                level.global.musicPitch = 0;
                level.global.UpdateMusic();
            }
            if (currentPadState.Buttons.LeftShoulder == ButtonState.Released)
            {
                if (zoomedOut == true)
                {
                    zoom = 3f;
                    zoomedOut = false;
                }
            }
            // gas canister slowdown
            if (currentPadState.Triggers.Left >= 0.3f && slowDown == false && stamina > 5f)
            {
                if (zoom > 2.5f)
                {
                    zoom -= 0.05f;
                    level.global.musicPitch += 10;
                    level.global.UpdateMusic();
                    zoom = MathHelper.Clamp(zoom, 2.5f, farZoom);
                }

                speedAdjust = 0.2f;
                slowDown = true;
            }
            if (currentPadState.Triggers.Left < 0.3f && slowDown == true)
            {
                zoom += 0.05f;
                level.global.musicPitch -= 10;
                level.global.UpdateMusic();
                speedAdjust = 1f;
                slowDown = false;
            }

            // With regen, the net cost is 0.48 stamina per update, so full stamina lasts roughly
            // 200 updates.
            if (slowDown == true)
            {
                if (zoom > 2.5f)
                {
                    zoom -= 0.05f;
                    level.global.musicPitch += 10;
                    level.global.UpdateMusic();
                    zoom = MathHelper.Clamp(zoom, 2.5f, farZoom);
                }

                stamina -= 0.5f;

                if (stamina < 1f)
                {
                    // Running out restores normal speed even with the trigger held; restarting
                    // then needs stamina back above 5, about 200 updates of regen from near 1.
                    slowDown = false;
                    zoom += 0.05f;
                    level.global.musicPitch -= 10;
                    level.global.UpdateMusic();
                    speedAdjust = 1f;
                }
            }
            else if (slowDown == false && currentPadState.Buttons.LeftShoulder != ButtonState.Pressed)
            {
                // Each 0.05 step back toward 3 lowers musicPitch by 10, mirroring the slow-down
                // ramp.
                if (zoom < 3f)
                {
                    zoom += 0.05f;
                    level.global.musicPitch -= 10;
                    level.global.UpdateMusic();
                    zoom = MathHelper.Clamp(zoom, 2.5f, 3f);
                }
            }

            if (currentPadState.Buttons.X == ButtonState.Pressed && selectedsign != -1)
            {
                Viewsign();
            }
        }
        /// <summary>
        /// Records the read in both the sign object and global.signRead, then switches to the sign
        /// view; CheckSigns leaves selectedsign alone while that view is active.
        /// </summary>
        private void Viewsign()
        {
            level.global.signPosts[selectedsign].read = true;
            level.global.signRead[selectedsign] = true;
            level.global.signPosts[selectedsign].sourceSign = level.global.signPosts[selectedsign].GetSourceRect();
            level.global.gameState = GameState.GameSign;
        }

        /// <summary>
        /// Ground: horizontal speed loses 0.08 per update and snaps to 0 within one step, so 0.2
        /// stops in two updates (0.12, then 0.04 snapped); downward speed is cancelled and
        /// horizontal speed is capped at 3. Air: gravity adds 0.1 while falling or at rest and 0.08
        /// while rising, all scaled by speedAdjust.
        /// </summary>
        private void ApplyFriction()
        {
            if (onGround)
            {

                if (speed.X > 0f)
                {
                    speed.X -= 0.08f*speedAdjust;
                }

                if (speed.X < 0f)
                {
                    speed.X += 0.08f*speedAdjust;
                }

                if (Math.Abs(speed.X) <= 0.08f*speedAdjust)
                {
                    speed.X = 0f;
                }
                if (speed.Y > 0f)
                {
                    speed.Y = 0f;
                }

                speed.X = MathHelper.Clamp(speed.X, -3f, 3f);
            }

            else
            {
                if (speed.Y > 0f && rope.ropeState == RopeState.taut)
                {
                    speed.Y += 0.1f*speedAdjust;
                }
                else if (speed.Y < 0f && rope.ropeState == RopeState.taut)
                {
                    speed.Y += 0.08f*speedAdjust;
                }
                else
                {
                    if (speed.Y > 0f)
                    {
                        speed.Y += 0.1f*speedAdjust;
                    }
                    else if (speed.Y < 0f)
                    {
                        speed.Y += 0.08f*speedAdjust;
                    }
                    else
                    {
                        speed.Y += 0.1f*speedAdjust;
                    }
                }
            }


        }

        /// <summary>
        /// Several ledges: a side is blocked only when exactly two touching tiles extend past it,
        /// as with a flat wall or floor seam.
        /// </summary>
        private void CheckCollisionLedges()
        {
            int blockingTileCount = 2;
            List<Tile> collideTiles = new List<Tile>();
            foreach (Tile tile in level.ledges)
            {
                if (tile.rectangle.Intersects(rectangle))
                {
                    collideTiles.Add(tile);

                }
            }
            // A lone overlapping ledge is handled by SingleLedgeCheck; the counts below then reach
            // at most 1, so they block nothing.
            if (collideTiles.Count == 1)
            {
                SingleLedgeCheck(collideTiles[0]);

            }


            Tile[] tileArray = new Tile[4];
            int[] counterArray = new int[4];

            // A tile counts for each side it extends past, and the last such tile is kept for each
            // side.
            foreach (Tile tile in collideTiles)
            {
                if (tile.rectangle.Left < rectangle.Left)
                {
                    tileArray[0] = tile;
                    counterArray[0] += 1;
                }
                if (tile.rectangle.Top < rectangle.Top)
                {
                    tileArray[1] = tile;
                    counterArray[1] += 1;
                }
                if (tile.rectangle.Right > rectangle.Right)
                {
                    tileArray[2] = tile;
                    counterArray[2] += 1;
                }
                if (tile.rectangle.Bottom > rectangle.Bottom)
                {
                    tileArray[3] = tile;
                    counterArray[3] += 1;
                }
            }

            // A side blocks only when the spider is moving toward it: the centre is put 15 pixels
            // (half the square) outside the last tile's edge and that speed component is zeroed.
            // For example, two floor tiles with tops at 300 under a falling spider give a
            // position.Y of 285.
            if (counterArray[0] == blockingTileCount && speed.X < 0f)
            {
                speed.X = 0f;
                position.X = tileArray[0].rectangle.Right + 15;
            }
            if (counterArray[1] == blockingTileCount && speed.Y < 0f)
            {
                speed.Y = 0f;
                position.Y = tileArray[1].rectangle.Bottom + 15;

            }
            if (counterArray[2] == blockingTileCount && speed.X > 0f)
            {
                speed.X = 0f;
                position.X = tileArray[2].rectangle.Left - 15;
            }
            if (counterArray[3] == blockingTileCount && speed.Y > 0f)
            {
                speed.Y = 0f;
                position.Y = tileArray[3].rectangle.Top - 15;

            }
        }

        /// <summary>
        /// Picks the tile side whose edge is nearest the facing edge of the square and pushes the
        /// spider 15 pixels outside it, zeroing speed on that axis whatever the direction of
        /// travel. Ties keep the earlier side, in the order left, top, right, bottom. Example: a
        /// top gap of 4 beats a left gap of 20, so position.Y becomes the tile top minus 15.
        /// </summary>
        private void SingleLedgeCheck(Tile tile)
        {
            int lowestvalue, differenceInX;
            int sidenum = 0;

            differenceInX = Math.Abs(tile.rectangle.Left - rectangle.Right);
            lowestvalue = Math.Abs(tile.rectangle.Top - rectangle.Bottom);
            if (lowestvalue < differenceInX)
            {
                differenceInX = lowestvalue;
                sidenum = 1;
            }

            lowestvalue = Math.Abs(tile.rectangle.Right - rectangle.Left);
            if (lowestvalue < differenceInX)
            {
                differenceInX = lowestvalue;
                sidenum = 2;
            }

            lowestvalue = Math.Abs(tile.rectangle.Bottom - rectangle.Top);
            if (lowestvalue < differenceInX)
            {
                differenceInX = lowestvalue;
                sidenum = 3;
            }

            switch (sidenum)
            {
                case (0):
                    position.X = tile.rectangle.Left - 15;
                    speed.X = 0f;
                    break;
                case (1):
                    position.Y = tile.rectangle.Top - 15;
                    speed.Y = 0f;
                    break;
                case (2):
                    position.X = tile.rectangle.Right + 15;
                    speed.X = 0f;
                    break;
                case (3):
                    position.Y = tile.rectangle.Bottom + 15;
                    speed.Y = 0f;
                    break;
            }

        }

        /// <summary>
        /// Atan2 negates stick Y because XNA reports stick up as positive while screen Y grows
        /// downward.
        /// </summary>
        private void CheckArrow(GamePadState currentPadState, GamePadState previousPadState)
        {
            arrow.on = false;

            if (Math.Abs(currentPadState.ThumbSticks.Right.X) > 0.3 || Math.Abs(currentPadState.ThumbSticks.Right.Y) > 0.3)
            {
                arrow.on = true;
                arrow.angle = Math.Atan2(-1 * currentPadState.ThumbSticks.Right.Y, currentPadState.ThumbSticks.Right.X);
            }

        }
        /// <summary>
        /// the calculations for angular speed on the rope are carried out in this method.
        /// </summary>
        public void RopeMovement()
        {
            if (rope.ropeState == RopeState.caught)
            {
                spiderState = SpiderState.swinging;

                Vector2 distanceV2 = new Vector2(rectangle.Center.X - rope.endPos.X, rectangle.Center.Y - rope.endPos.Y);
                float distanceSpiderEndPos = distanceV2.Length();

                if ((int)distanceSpiderEndPos >= (int)rope.length)
                {
                    rope.ropeState = RopeState.taut;
                }
            }

            if (rope.ropeState == RopeState.taut)
            {

                spiderState = SpiderState.swinging;

                // A non-negative dot with the reversed rope vector keeps the rope taut and turns
                // the velocity into a swing along the tangent; a negative one drops the rope back
                // to caught.
                double cosAngle = Vector2.Dot(-1 * rope.ropeVector, Vector2.Normalize(speed));// Angle between velocity and ropDirection
                if (cosAngle >= 0)
                {
                    if (CheckClockwise())
                    {
                        SwingOnRopeClockwise();
                    }
                    else
                    {
                        SwingOnRopeAntiClockwise();
                    }
                }
                else
                {
                    rope.ropeState = RopeState.caught;
                }
            }
            // Recomputed on every call from the square's centre toward the rope end, using the
            // square from before this update's move.
            double degree = Math.Atan2(rope.endPos.Y - rectangle.Center.Y, rope.endPos.X - rectangle.Center.X);

            rope.ropeVector = rope.GetRopeVector(degree);
            rope.angle = degree;
        }

        /// <summary>
        /// Both boxes sit 10 pixels left of the 30-pixel square so the 50-wide sprite is centred on
        /// it; swinging and climbing use a 50x50 box lifted by 20. Other states keep the previous
        /// box.
        /// </summary>
        public void UpdateDrawRectangle()
        {
            if (spiderState == SpiderState.standing  || spiderState == SpiderState.walking || spiderState ==SpiderState.jumping || spiderState == SpiderState.dead || spiderState == SpiderState.dying)
            {
               drawRectangle = new Rectangle(rectangle.X - 10, rectangle.Y, 50, 30);

            }
            else if (spiderState == SpiderState.swinging || spiderState == SpiderState.climbing)
            {
               drawRectangle = new Rectangle(rectangle.X - 10, rectangle.Y - 20, 50, 50);
            }

        }

        /// <summary>
        /// True when the velocity has a positive component along (-ropeVector.Y, ropeVector.X);
        /// zero counts as anticlockwise.
        /// </summary>
        bool CheckClockwise()
        {
            if (Vector2.Dot(new Vector2(-rope.ropeVector.Y, rope.ropeVector.X), Vector2.Normalize(speed)) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Acos followed by Cos returns the dot, so swingSpeed is (|speed| + helpRotate) times the
        /// velocity's share along the tangent, and the new speed lies wholly on the tangent. A
        /// negative share flips the sign, so the result still follows the original direction of
        /// travel. Example: rope vector (0, 1), speed (3, 4) and helpRotate -0.04 give a share of
        /// -0.6, a swingSpeed of -2.976 and a new speed of (2.976, 0).
        /// </summary>
        void SwingOnRopeAntiClockwise()
        {

            ////////////////Degree calculation//////////////////////
            float degree = (float)Math.Acos(Vector2.Dot(new Vector2(-rope.ropeVector.Y, rope.ropeVector.X), Vector2.Normalize(speed)));

            float swingSpeed = (speed.Length() + helpRotate) * (float)Math.Cos(degree);
            speed.X = swingSpeed * -rope.ropeVector.Y;
            speed.Y = swingSpeed * rope.ropeVector.X;
        }

        void SwingOnRopeClockwise()
        {
            ////////////////Degree calculation////////////
            float degree = (float)Math.Acos(Vector2.Dot(new Vector2(rope.ropeVector.Y, -rope.ropeVector.X), Vector2.Normalize(speed)));

            float swingSpeed = (speed.Length() + helpRotate) * (float)Math.Cos(degree);
            speed.X = swingSpeed * rope.ropeVector.Y;
            speed.Y = swingSpeed * -rope.ropeVector.X;
        }


        /// <summary>
        /// Uses the square rebuilt after the move: a centre 104 pixels from the rope end on a
        /// 100-pixel rope moves 4 units along rope.ropeVector.
        /// </summary>
        private void AdjustTautRope()
        {
            Vector2 distanceV2 = new Vector2(rectangle.Center.X - rope.endPos.X, rectangle.Center.Y - rope.endPos.Y);
            float distanceSpiderEndPos = distanceV2.Length();
            float difference = (distanceSpiderEndPos - rope.length);
            position += difference * rope.ropeVector;
        }
        /// <summary>
        /// Reels the rope in by 0.5 per update until RopeMovement finds the spider at or past the
        /// length and makes the rope taut.
        /// </summary>
        private void AdjustCaughtRope()
        {
            rope.length -= 0.5f;
        }

        /// <summary>
        /// Fire, gas tiles and gas clouds kill on any overlap, and water only when the centre is
        /// inside. Each match repeats the sound and state change, and the last match sets
        /// deathState, so touching fire while centred in water reads drowned.
        /// </summary>
        void CheckDangerTiles()
        {
            foreach (Tile tile in level.fireTiles)
            {
                if (tile.rectangle.Intersects(rectangle))
                {
                    level.global.PlayDead();
                    spiderState = SpiderState.dying;
                    deathState = "burnt";
                }
            }

            foreach (Tile tile in level.waterTiles)
            {
                if (tile.rectangle.Contains(new Point(rectangle.Center.X, rectangle.Center.Y)))
                {
                    level.global.PlayDead();
                    spiderState = SpiderState.dying;
                    deathState = "drowned";
                }
            }

            foreach (Tile tile in level.gasTiles)
            {
                if (tile.rectangle.Intersects(rectangle))
                {
                    level.global.PlayDead();
                    spiderState = SpiderState.dying;
                    deathState = "gassed";
                }
            }

            foreach (GasCloud gasCloud in level.gasClouds)
            {
                if (gasCloud.rectangle.Intersects(rectangle))
                {
                    level.global.PlayDead();
                    spiderState = SpiderState.dying;
                    deathState = "gassed";
                }
            }


            // The exit completes the level only when level.requiredBugs is 0 or less and the
            // centre is inside an exit tile.
            foreach (Tile tile in level.exitTiles)
            {
                if (level.requiredBugs <= 0)
                {
                    if (tile.rectangle.Contains(new Point(rectangle.Center.X, rectangle.Center.Y)))
                    {
                        level.global.StopBuzz();
                        level.global.gameState = GameState.LevelComplete;
                    }
                }
            }
        }


    }
}
