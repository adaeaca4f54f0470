/*
 * Holds where a background element sits and which texture index it uses; the constructor stores
 * both values exactly as given.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flycatcher
{
    public class Background
    {
        public Vector2 position;
        public int textureNum;
        public Background(int num, int textureNum, Vector2 position)
        {
            this.textureNum = textureNum;
            this.position = position;
        }
    }
}
