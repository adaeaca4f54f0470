using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using EasyStorage;
using Microsoft.Xna.Framework.GamerServices;

namespace Flycatcher
{
    public class Rope
    {
        public Vector2 playerPos;
        public Vector2 endPos;
        public Vector2 ropeVector;
        public float length;
        public double angle;
        public Spider player;
        public Rectangle rectangle;
        public RopeState ropeState = RopeState.none;
        public List<Vector2> pointsonRope;
        public Tile pegged;
        public Color ropeColour = Color.White;

        private int maxLength = 500;

        public Rope(Spider player)
        {
            this.player = player;
            // The None tile at 0,0 stands for not attached to anything.
            pegged = new Tile(Tiletype.None, 0, 0, player.level);
            pointsonRope = new List<Vector2>();
        }

        //the main logic for the rope: firing, retracting and holding it while attached.
        public void UpdateRope(GamePadState currentState)
        {
            // This is refreshed before the state logic, so the points and box follow the spider as
            // it moves.
            playerPos = new Vector2(player.rectangle.Center.X, player.rectangle.Center.Y);
           

            switch (ropeState)
            {
                case RopeState.none:

                    //if they hold down the right trigger, rope will fire off into the player's direction with a slow length increase
                    if (currentState.Triggers.Right > 0.3 && player.arrow.on) {
                        ropeState = RopeState.fired;
                        // The direction is fixed here when the rope is fired. Later changes to the
                        // arrow do not steer a rope already in flight.
                        ropeVector = GetRopeVector(player.arrow.angle);
                        angle = player.arrow.angle;
                        length += 50;
                        GetPointsOnRope();
                    }
                    break;

                case RopeState.fired:
                    //if they still hold down rope, length is incremented until it reaches the maximum length. otherwise, retract the rope
                    if (currentState.Triggers.Right > 0.3)
                    {
                        length += 50;
                        GetPointsOnRope();

                        // Growth is 50 per update, so the rope reaches 550, flips to retract, and
                        // the clamp below cuts it to 500. At 40 per update it then needs 13
                        // updates to reach zero or less.
                        if (length > maxLength)
                        {
                            ropeState = RopeState.retract;
                        }
                    }
                    else
                    {
                        ropeState = RopeState.retract;
                        length -= 40;
                        GetPointsOnRope();
                    }
                    break;

                case RopeState.retract:
                    //Retract the rope until it reaches a length of 0
                    length -= 40;
                    GetPointsOnRope();

                    if (length <= 0)
                    {
                        ropeState = RopeState.none;
                    }
                    break;

                case RopeState.taut:
                    //update the points of the rope, and let go when the trigger is released.
                    GetPointsOnRope();
                    // A trigger at exactly 0.3 keeps holding here, but it is not enough to fire
                    // from rest, which needs more than 0.3.
                    if (currentState.Triggers.Right < 0.3)
                    {
                        ropeState = RopeState.retract;
                        length -= 40;
                        GetPointsOnRope();
                        // Release swaps in a fresh None tile rather than null, so pegged always
                        // refers to a tile.
                        pegged = new Tile(Tiletype.None, 0, 0, player.level);
                    }
                    break;

                case RopeState.caught:
                    //update the points of the rope, and let go when the trigger is released.
                    GetPointsOnRope();
                    if (currentState.Triggers.Right < 0.3)
                    {
                        ropeState = RopeState.retract;
                        length -= 40;
                        GetPointsOnRope();
                        pegged = new Tile(Tiletype.None, 0, 0, player.level);
                    }
                    break;
            }


            //keep the rope length within its limits
            length = MathHelper.Clamp(length, -1, maxLength);

            //create the hitbox while the rope is fired or retracting.

            

            if (ropeState == RopeState.fired || ropeState == RopeState.retract)
            {
                // The box starts at the spider's centre, is 2 pixels tall, and is as wide as the
                // current length.
                rectangle = new Rectangle(player.rectangle.Center.X, player.rectangle.Center.Y, (int)length, 2);
            }
            //while attached, size the box by the distance from the player to the end of the rope.
            else if (ropeState == RopeState.caught || ropeState == RopeState.taut)
            {
                // The attached end is endPos rather than the grown length, so the box width is the
                // current spider-to-anchor distance.
                Vector2 difference = new Vector2((player.rectangle.Center.X - endPos.X), (player.rectangle.Center.Y - endPos.Y));
                rectangle = new Rectangle(player.rectangle.Center.X, player.rectangle.Center.Y, (int)difference.Length(), 2);
            }

            //ROPE COLOUR CHANGE
            if (player.level.multiplier > 4096)
            {
                // White here means the multiplier has only just passed the threshold, so a fully
                // random colour is picked first and then drifted on later updates.
                if (ropeColour == Color.White)
                {
                    ropeColour = new Color(player.level.GetRandomInt(0, 255), player.level.GetRandomInt(0, 255), player.level.GetRandomInt(0, 255));
                }
                else
                {
                    Vector3 nextColour = ropeColour.ToVector3();
                    // Each channel drifts by at most about 0.02 per update (a random int around
                    // ±100 divided by 5000), so the flicker changes gradually instead of jumping.
                    ropeColour = new Color(nextColour.X + (player.level.GetRandomInt(-100, 100) / 5000f), nextColour.Y + (player.level.GetRandomInt(-100, 100) / 5000f), nextColour.Z + (player.level.GetRandomInt(-100, 100) / 5000f));
                }

            }
            else ropeColour = Color.White;
            
        }

        //rope angles are vectors from the player, to do this we just use trig formula to acquire a vector from the player in the direction of the rope.
        public Vector2 GetRopeVector(double angle)
        {
            // This gives a unit vector for an angle in radians. Scaling it by a distance places
            // points along the rope.
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
        }
        
        //use the vector from the player to create all the points in between for animations.
        private void GetPointsOnRope()
        {
            pointsonRope.Clear();
            
            // A point every 8 pixels, starting at the spider's centre. A length of 50 gives 7
            // points (0 to 48). Zero or negative length gives an empty list.
            for (int i = 0; i < (int)length; i += 8)
            {
                pointsonRope.Add((ropeVector * i) + new Vector2(player.rectangle.Center.X, player.rectangle.Center.Y));
            }
            
        }

    }
}
