/*
 * Builds one 60-pixel grid cell of a level from its tile type and grid coordinates. The
 * constructor converts the grid coordinates to pixels and sets per-type values: a collision
 * rectangle, an optional taller draw rectangle, a sprite-sheet source rectangle, a tint, and for
 * some types an Emmitter placed on the tile. The GasCloud type instead adds a new GasCloud to the
 * level's gasClouds list and sets no rectangle. UpdateColour can be called repeatedly so a tinted
 * tile's colour wanders by small random steps.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;

namespace Flycatcher
{
    public class Tile
    {
        /// <summary>
        /// Only Ledge tiles get a random variant here; every other type leaves it at 0.
        /// </summary>
        public int tileVar;
        public Vector2 position;
        /// <summary>
        /// The pixel position is the grid coordinates times 60, so grid (3, 2) becomes (180, 120).
        /// </summary>
        public Vector2 screenPosition;
        /// <summary>
        /// This is the collision area. Most types cover the full 60 by 60 cell, Peg and FirePeg use
        /// a smaller box, and GasCloud leaves it empty.
        /// </summary>
        public Rectangle rectangle;
        public Tiletype tileType;
        public Color tileColour;
        /// <summary>
        /// This is true for water tiles in even columns; see the WaterPool case.
        /// </summary>
        public bool firstWater;
        public Rectangle drawRectangle;
        public Rectangle sourceRectangle;
        public Emmitter emmitter;
        public Level level;
        public List<Tile> threaded = new List<Tile>();
        /// <summary>
        /// The level must be supplied, because UpdateColour, Ledge, the emitter cases and GasCloud
        /// all read it.
        /// </summary>
        public Tile(Tiletype tileType, int x, int y, Level level)
        {
            this.tileType = tileType;
            this.level = level;
            position = new Vector2(x, y);
            screenPosition = new Vector2(x * 60, y * 60);
            switch (tileType)
            {
                case Tiletype.Ledge:
                    rectangle = new Rectangle((int)screenPosition.X, (int)screenPosition.Y, 60, 60);
                    tileColour = Color.Black;
                    tileVar = level.GetRandomInt(0, 3);
                    // The drawn sprite extends 30 pixels above the cell, for a height of 90, so
                    // ledge art overhangs the tile above without changing collision.
                    drawRectangle = new Rectangle((int)screenPosition.X, (int)screenPosition.Y - 30, 60, 60 + 30);
                    break;
                case Tiletype.Ground:
                    rectangle = new Rectangle((int)screenPosition.X, (int)screenPosition.Y, 60, 60);
                    break;
                case Tiletype.Exit:
                    rectangle = new Rectangle((int)screenPosition.X, (int)screenPosition.Y, 60, 60);
                    // The emitter sits at the cell centre, 30 pixels in from the top-left corner
                    // on each axis.
                    emmitter = new Emmitter(EmitterTypes.SpiderWeb, new Vector2(screenPosition.X + 30, screenPosition.Y + 30), level);
                    break;
                case Tiletype.Peg:
                    // The collision box is 27 by 48, starting 1 pixel right and 6 pixels down,
                    // which is narrower than the 60 by 60 sprite drawn from 36 pixels down the
                    // sheet.
                    rectangle = new Rectangle((int)screenPosition.X + 1, (int)screenPosition.Y + 6, 27, 48);
                    drawRectangle = new Rectangle((int)screenPosition.X, (int)screenPosition.Y, 60, 60);
                    sourceRectangle = new Rectangle(0, 36, 60, 60);
                    break;
                case Tiletype.Base:
                    rectangle = new Rectangle((int)screenPosition.X, (int)screenPosition.Y, 60, 60);
                    // The source row starts at 144 + 25 = 169 in the sprite sheet.
                    sourceRectangle = new Rectangle(0, 144 + 25, 60, 60);
                    drawRectangle = new Rectangle((int)screenPosition.X, (int)screenPosition.Y, 60, 60);
                    break;
                case Tiletype.Tree:
                    rectangle = new Rectangle((int)screenPosition.X, (int)screenPosition.Y, 60, 60);
                    sourceRectangle = new Rectangle(0, 104, 60, 60);
                    drawRectangle = new Rectangle((int)screenPosition.X, (int)screenPosition.Y, 60, 60);
                    break;
                case Tiletype.FirePeg:
                    emmitter = new Emmitter(EmitterTypes.Fire, new Vector2(screenPosition.X + 30, screenPosition.Y + 30), level);
                    // The collision box is inset 10 pixels on every side, giving 40 by 40, so
                    // contact counts only in the middle of the flame.
                    rectangle = new Rectangle((int)screenPosition.X + 10, (int)screenPosition.Y + 10, 60 - 20, 60 - 20);
                    drawRectangle = new Rectangle((int)screenPosition.X, (int)screenPosition.Y, 60, 60);
                    sourceRectangle = new Rectangle(0, 36, 60, 60);
                    break;
                case Tiletype.WaterPool:
                    rectangle = new Rectangle((int)screenPosition.X, (int)screenPosition.Y, 60, 60);
                    // Water tiles alternate by column: column 4 gives 240 % 120 = 0 and is first,
                    // while column 3 gives 180 % 120 = 60 and is not.
                    if (screenPosition.X % (60 * 2) == 0)
                    {
                        firstWater = true;
                    }
                    else firstWater = false;
                    // The water is drawn 10 pixels taller than its cell, rising above the top
                    // edge.
                    drawRectangle = new Rectangle((int)screenPosition.X, (int)screenPosition.Y - 10, 60, 60 + 10);
                    tileColour = Color.Blue;
                    break;
                case Tiletype.Cloud:
                    rectangle = new Rectangle((int)screenPosition.X, (int)screenPosition.Y, 60, 60);
                    // The rectangle's centre equals the screen position plus 30 on each axis, so
                    // the rain starts mid-cell.
                    emmitter = new Emmitter(EmitterTypes.Rain, new Vector2(rectangle.Center.X, rectangle.Center.Y), level);
                    tileColour = Color.Gray;
                    break;
                case Tiletype.WaterFall:
                    rectangle = new Rectangle((int)screenPosition.X, (int)screenPosition.Y, 60, 60);
                    emmitter = new Emmitter(EmitterTypes.Rain, new Vector2(rectangle.Center.X, rectangle.Center.Y), level);
                    break;
                case Tiletype.Gas:
                    rectangle = new Rectangle((int)screenPosition.X, (int)screenPosition.Y, 60, 60);
                    emmitter = new Emmitter(EmitterTypes.Gas, new Vector2(screenPosition.X + 30, screenPosition.Y + 30), level);
                    break;
                case Tiletype.GasCloud:
                    // This only registers a GasCloud with the level. The rectangle, emitter and
                    // colour stay at their defaults, so the tile itself has no collision area.
                    level.gasClouds.Add(new GasCloud(x, y, level));
                    break;
            }
        }
        /// <summary>
        /// All three channels shift by the same amount, so a roll of -1 darkens each by about
        /// 0.0033 and keeps the hue. The Color constructor clamps to the 0..1 range and sets alpha
        /// to opaque, so repeated calls cannot go past black or white.
        /// </summary>
        public void UpdateColour()
        {
            Vector3 tileColConvert = tileColour.ToVector3();
            float change = level.GetRandomInt(-1, 1) / 300.0f;
            tileColour = new Color((tileColConvert + new Vector3(change, change, change)));
        }
    }
}
