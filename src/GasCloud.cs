/*
 * A 60-pixel gas block that drifts sideways by movement pixels on each UpdateGasCloud call,
 * shifting its particle emitter by the same amount so the particles stay centred on it;
 * Spider.CheckDangerTiles kills the spider on any overlap with this rectangle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Flycatcher
{
    public class GasCloud
    {
        public Rectangle rectangle;
        public Emmitter emmitter;

        public Level level;
        public int movement = 2;

        public GasCloud(int x, int y, Level level)
        {
            this.level = level;
            rectangle = new Rectangle(x * 60, y * 60, 60, 60);
            emmitter = new Emmitter(EmitterTypes.Gas, new Vector2(rectangle.X + 30, rectangle.Y + 30), level);
        }

        public void UpdateGasCloud()
        {
            rectangle.X += movement;
            emmitter.pos.X += movement;
            emmitter.UpdateEmmitter();
        }
    }
}
