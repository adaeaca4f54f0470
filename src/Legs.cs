/*
 * Sets up one of eight leg pieces from its index. Indexes 0 to 7 move legPos one pixel right per
 * step, from -20 to -13. Y alternates between -11 for even indexes and -13 for odd ones. Each
 * index also gets a legNum, and any other index leaves both fields at zero. The constructor never
 * sets speed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flycatcher
{
    public class Legs
    {
        public int legNum;
        public Vector2 legPos;
        public Vector2 speed;
        /// <summary>
        /// Index 3, for example, gives legPos (-17, -13) and legNum 10.
        /// </summary>
        public Legs(int Num)
        {
            switch (Num)
            {
                case 0:
                    legPos = new Vector2(-20, -11);
                    legNum = 0;
                    break;
                case 1:
                    legPos = new Vector2(-19, -13);
                    legNum = 8;
                    break;
                case 2:
                    legPos = new Vector2(-18, -11);
                    legNum = 3;
                    break;
                case 3:
                    legPos = new Vector2(-17, -13);
                    legNum = 10;
                    break;
                case 4:
                    legPos = new Vector2(-16, -11);
                    legNum = 6;
                    break;
                case 5:
                    legPos = new Vector2(-15, -13);
                    legNum = 13;
                    break;
                case 6:
                    legPos = new Vector2(-14, -11);
                    legNum = 9;
                    break;
                case 7:
                    legPos = new Vector2(-13, -13);
                    legNum = 14;
                    break;
            }
        }
    }
}
