/*
 * Creates and advances one short-lived visual particle spawned by an emitter. DefineParticle fills
 * in the values for the particle's type: start position around the emitter, velocity, tint,
 * lifespan, rotation, draw layer, texture, scale, origin and a per-update fade factor. It draws
 * random values from the emitter's GetRandomInt and textures from the emitter's level.
 * UpdateParticle is then called repeatedly. It moves the particle by its velocity scaled by the
 * player's speedAdjust and multiplies the tint by the fade factor. It also counts lifespan down by
 * speedAdjust until the particle marks itself inactive.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flycatcher
{
    public class Particle
    {
        public Vector2 pos;
        public Vector2 speed;
        public ParticleTypes particleType;
        public Texture2D texture;
        public Color colour;
        /// <summary>
        /// DefineParticle sets this to true in every case, and UpdateParticle clears it once
        /// lifespan reaches zero.
        /// </summary>
        public bool active = true;
        /// <summary>
        /// This is reduced by the player's speedAdjust rather than by one, so a speedAdjust below 1
        /// stretches a particle's life over more updates.
        /// </summary>
        public float lifespan;
        public float rotation;
        /// <summary>
        /// The draw depth is set per type, to 1, 0.9 or 0.7 in the cases below.
        /// </summary>
        public float layer;
        public float scale;
        /// <summary>
        /// The origin is the texture's middle, computed from its integer width and height, so a
        /// width of 15 gives 7.
        /// </summary>
        public Vector2 centre;
        /// <summary>
        /// This multiplier is applied to colour on every update. At 0.99, about 37 percent of the
        /// starting tint is left after 100 updates; at 1, the tint never changes.
        /// </summary>
        public float change;
        public Emmitter emitter;
        /// <summary>
        /// The emitter must be stored before DefineParticle runs, because every case reads its
        /// position, its random source and its level.
        /// </summary>
        public Particle(ParticleTypes particleType, Emmitter emitter)
        {
            this.emitter = emitter;
            this.particleType = particleType;
            DefineParticle();
        }
        /// <summary>
        /// Each case fills the same set of fields. The multiplier checks after the switch can then
        /// replace the colour for some types.
        /// </summary>
        void DefineParticle()
        {
            switch (particleType)
            {
                case ParticleTypes.Ember:
                    pos = new Vector2(emitter.pos.X + emitter.GetRandomInt(-15, 15), emitter.pos.Y + emitter.GetRandomInt(-20, 10));
                    // Integer division happens before the negation. A roll of 7 gives 7 / 5 = 1,
                    // so the ember rises one pixel per unit of speedAdjust; rolls below 5 give 0
                    // and leave it still.
                    speed = new Vector2(0, -1 * (emitter.GetRandomInt(1, 10) / 5));
                    colour = Color.OrangeRed;
                    active = true;
                    lifespan = emitter.GetRandomInt(20, 35);
                    rotation = 0;
                    layer = 1;
                    texture = emitter.level.particle005;
                    // The float divisor keeps the fraction: a roll of 15 gives 15 / 20f = 0.75.
                    scale = (emitter.GetRandomInt(10, 20) / 20f);
                    centre = new Vector2(texture.Width / 2, texture.Height / 2);
                    change = 0.99f;
                    break;
                case ParticleTypes.Fireflyember:
                    // This is a smaller Ember. Its spawn spread narrows to a few pixels, its life
                    // is shorter, and the same roll gives half the scale, e.g. 15 / 40f = 0.375.
                    pos = new Vector2(emitter.pos.X + emitter.GetRandomInt(-2, 2), emitter.pos.Y + emitter.GetRandomInt(0, 2));
                    speed = new Vector2(0, -1 * (emitter.GetRandomInt(1, 10) / 5));
                    colour = Color.OrangeRed;
                    active = true;
                    lifespan = emitter.GetRandomInt(15, 20);
                    rotation = 0;
                    layer = 1;
                    texture = emitter.level.particle005;
                    scale = (emitter.GetRandomInt(10, 20) / 40f);
                    centre = new Vector2(texture.Width / 2, texture.Height / 2);
                    change = 0.99f;
                    break;
                case ParticleTypes.Fire:
                    // The flame starts 20 pixels below the emitter point and drifts upward: a
                    // vertical roll of -10 gives -10 / 15f, about -0.67 per update.
                    pos = new Vector2(emitter.pos.X + emitter.GetRandomInt(-20, 20), emitter.pos.Y + 20);
                    speed = new Vector2((emitter.GetRandomInt(-1, 1) / 70f), (emitter.GetRandomInt(-10, -5) / 15f));
                    colour = Color.OrangeRed;
                    active = true;
                    lifespan = emitter.GetRandomInt(30, 55);
                    // Integer division makes the starting angle a whole number of radians, so a
                    // roll of 22 gives 22 / 7 = 3.
                    rotation = emitter.GetRandomInt(-22, 22) / 7;
                    layer = 0.9f;
                    texture = emitter.level.flame;
                    scale = (emitter.GetRandomInt(10, 20) / 40f);
                    centre = new Vector2(texture.Width / 2, texture.Height / 2);
                    // A fade factor this close to 1 keeps a flame almost fully coloured for its
                    // whole life.
                    change = 0.9999f;
                    break;
                case ParticleTypes.Firefly:
                    // This moves like Fire but spawns at the emitter's height, and the 80f divisor
                    // draws it at half Fire's scale.
                    pos = new Vector2(emitter.pos.X + emitter.GetRandomInt(-2, 2), emitter.pos.Y);
                    speed = new Vector2((emitter.GetRandomInt(-1, 1) / 70f), (emitter.GetRandomInt(-10, -5) / 15f));
                    colour = Color.OrangeRed;
                    active = true;
                    lifespan = emitter.GetRandomInt(25, 50);
                    rotation = emitter.GetRandomInt(-22, 22) / 7;
                    layer = 0.9f;
                    texture = emitter.level.flame;
                    scale = (emitter.GetRandomInt(10, 20) / 80f);
                    centre = new Vector2(texture.Width / 2, texture.Height / 2);
                    change = 0.9999f;
                    break;
                case ParticleTypes.Smoke:
                    pos = new Vector2(emitter.pos.X + emitter.GetRandomInt(-30, 30), emitter.pos.Y - 10);
                    // Speed here is an integer: a roll of 25 gives 25 / 10 = 2, so the smoke rises
                    // two pixels per unit of speedAdjust.
                    speed = new Vector2(0, -1 * (emitter.GetRandomInt(5, 30) / 10));
                    colour = Color.Gray;
                    active = true;
                    lifespan = emitter.GetRandomInt(30, 50);
                    rotation = emitter.GetRandomInt(-22, 22) / 7;
                    layer = 0.7f;
                    texture = emitter.level.cloud001;
                    scale = (emitter.GetRandomInt(10, 20) / 40f);
                    centre = new Vector2(texture.Width / 2, texture.Height / 2);
                    change = 0.99f;
                    break;
                // Compared with Smoke, this has a lighter tint and fades faster at 0.95 per
                // update, and 0.95 to the 20th power is about 0.36.
                case ParticleTypes.Fireflysmoke:
                    pos = new Vector2(emitter.pos.X + emitter.GetRandomInt(-2, 2), emitter.pos.Y);
                    speed = new Vector2(0, -1 * (emitter.GetRandomInt(5, 30) / 10));
                    colour = Color.LightGray;
                    active = true;
                    lifespan = emitter.GetRandomInt(20, 40);
                    rotation = emitter.GetRandomInt(-22, 22) / 7;
                    layer = 0.7f;
                    texture = emitter.level.cloud001;
                    scale = (emitter.GetRandomInt(10, 20) / 80f);
                    centre = new Vector2(texture.Width / 2, texture.Height / 2);
                    change = 0.95f;
                    break;
                // It has a fixed life of 180, a fixed upward speed and a tiny starting scale.
                // UpdateParticle then grows it and pushes it sideways on every update, so it
                // widens into a drifting plume.
                case ParticleTypes.HouseSmoke:
                    pos = new Vector2(emitter.pos.X + emitter.GetRandomInt(-2, 2), emitter.pos.Y);
                    speed = new Vector2(0, -1);
                    colour = Color.White;
                    active = true;
                    lifespan = 180;
                    rotation = emitter.GetRandomInt(-22, 22) / 7;
                    layer = 0.7f;
                    texture = emitter.level.cloud001;
                    scale = 0.05f;
                    centre = new Vector2(texture.Width / 2, texture.Height / 2);
                    change = 0.999f;
                    break;
                case ParticleTypes.Gas:
                    pos = new Vector2(emitter.pos.X + emitter.GetRandomInt(-10, 10), emitter.pos.Y + emitter.GetRandomInt(-10, 10));
                    // The particle can move in any direction; a roll of 9 on either axis gives 9 /
                    // 8 = 1.
                    speed = new Vector2((emitter.GetRandomInt(-10, 10) / 8), (emitter.GetRandomInt(-10, 10) / 8));
                    colour = Color.Green;
                    active = true;
                    lifespan = emitter.GetRandomInt(25, 50);
                    rotation = emitter.GetRandomInt(-22, 22) / 7;
                    layer = 0.9f;
                    texture = emitter.level.cloud001;
                    scale = (emitter.GetRandomInt(10, 20) / 40f);
                    centre = new Vector2(texture.Width / 2, texture.Height / 2);
                    change = 0.9999f;
                    break;
                // Rain falls at a fixed 2 per unit of speedAdjust with a near-blue tint whose red
                // and green stay low. Its change of 1 means it never fades before its fixed
                // 25-unit life ends.
                case ParticleTypes.Rain:
                    pos = new Vector2(emitter.pos.X + emitter.GetRandomInt(-15, 15), emitter.pos.Y);
                    speed = new Vector2((emitter.GetRandomInt(-1, 1) / 20), 2);
                    colour = new Color(emitter.GetRandomInt(0, 10), emitter.GetRandomInt(0, 10), emitter.GetRandomInt(230, 255));
                    active = true;
                    lifespan = 25;
                    rotation = emitter.GetRandomInt(-22, 22) / 7;
                    layer = 0.9f;
                    texture = emitter.level.multidot;
                    scale = (emitter.GetRandomInt(10, 20) / 40f);
                    centre = new Vector2(texture.Width / 2, texture.Height / 2);
                    change = 1f;
                    break;
                case ParticleTypes.Zoom:
                    pos = new Vector2(emitter.pos.X + emitter.GetRandomInt(-5, 5), emitter.pos.Y + emitter.GetRandomInt(-5, 5));
                    // The velocity is the player's current speed reversed and scaled by 0.4, so a
                    // player speed of (5, 0) gives (-2, 0) and the streak trails behind.
                    speed = emitter.level.player.speed * -0.4f;
                    // One random value is used for all three channels, which gives a grey between
                    // black and white.
                    int shade = emitter.GetRandomInt(0, 255);
                    colour = new Color(shade, shade, shade);
                    active = true;
                    lifespan = emitter.GetRandomInt(30, 50);
                    // The rotation lines the texture up with the player's rope angle plus a
                    // quarter turn.
                    rotation = (float)emitter.level.player.rope.angle + MathHelper.PiOver2;
                    layer = 1;
                    texture = emitter.level.laser;
                    scale = (emitter.GetRandomInt(10, 20) / 40f);
                    centre = new Vector2(texture.Width / 2, texture.Height / 2);
                    change = 0.99f;
                    break;
                case ParticleTypes.b:
                    pos = new Vector2(emitter.pos.X + emitter.GetRandomInt(-5, 5), emitter.pos.Y + emitter.GetRandomInt(-5, 5));
                    // This uses the level's b texture in black, with a scale divisor of 20f and a
                    // slow drift of at most a fifth of a pixel per axis.
                    speed = new Vector2((emitter.GetRandomInt(-1, 1) / 5f), (emitter.GetRandomInt(-1, 1) / 5f));
                    colour = Color.Black;
                    active = true;
                    lifespan = emitter.GetRandomInt(30, 50);
                    rotation = 0;
                    layer = 1;
                    texture = emitter.level.b;
                    scale = (emitter.GetRandomInt(10, 20) / 20f);
                    centre = new Vector2(texture.Width / 2, texture.Height / 2);
                    change = 0.999f;
                    break;
                case ParticleTypes.z:
                    pos = new Vector2(emitter.pos.X + emitter.GetRandomInt(-5, 5), emitter.pos.Y + emitter.GetRandomInt(-5, 5));
                    // With zero speed, the particle stays where it spawned while it fades by 0.999
                    // per update.
                    speed = new Vector2(0);
                    colour = Color.Black;
                    active = true;
                    lifespan = emitter.GetRandomInt(30, 50);
                    rotation = 0;
                    layer = 1;
                    texture = emitter.level.z;
                    scale = (emitter.GetRandomInt(15, 20) / 20f);
                    centre = new Vector2(texture.Width / 2, texture.Height / 2);
                    change = 0.999f;
                    break;
                case ParticleTypes.spiderweb:
                    pos = new Vector2(emitter.pos.X + emitter.GetRandomInt(-20, 20), emitter.pos.Y + emitter.GetRandomInt(-20, 20));
                    // Whole-pixel velocity components from GetRandomInt scatter white dots outward
                    // around the emitter.
                    speed = new Vector2(emitter.GetRandomInt(-2, 2), emitter.GetRandomInt(-2, 2));
                    colour = Color.White;
                    active = true;
                    lifespan = emitter.GetRandomInt(30, 50);
                    rotation = 0;
                    layer = 1;
                    texture = emitter.level.particle005;
                    scale = (emitter.GetRandomInt(15, 20) / 60f);
                    centre = new Vector2(texture.Width / 2, texture.Height / 2);
                    change = 0.99f;
                    break;
                case ParticleTypes.capture:
                    pos = new Vector2(emitter.pos.X + emitter.GetRandomInt(-20, 20), emitter.pos.Y + emitter.GetRandomInt(-20, 20));
                    // The speed moves in steps of 1/50 per axis, so a roll of 25 gives 0.5.
                    // Together with a random full-range colour and a lifespan roll of up to 120,
                    // this makes a longer, multicoloured burst.
                    speed = new Vector2((emitter.GetRandomInt(-50, 50) / 50f), (emitter.GetRandomInt(-50, 50) / 50f));
                    colour = new Color(emitter.GetRandomInt(0, 255), emitter.GetRandomInt(0, 255), emitter.GetRandomInt(0, 255));
                    active = true;
                    lifespan = emitter.GetRandomInt(30, 120);
                    rotation = (float)emitter.level.player.rope.angle + MathHelper.PiOver2;
                    layer = 1;
                    texture = emitter.level.capturepart;
                    scale = emitter.GetRandomInt(15, 30) / 40f;
                    centre = new Vector2(texture.Width / 2, texture.Height / 2);
                    change = 0.99f;
                    break;
                case ParticleTypes.HighScore:
                    pos = new Vector2(emitter.pos.X + emitter.GetRandomInt(-20, 20), emitter.pos.Y + emitter.GetRandomInt(-20, 20));
                    // This matches capture, except the 25f divisor doubles the speed and the 20f
                    // divisor doubles the scale.
                    speed = new Vector2((emitter.GetRandomInt(-50, 50) / 25f), (emitter.GetRandomInt(-50, 50) / 25f));
                    colour = new Color(emitter.GetRandomInt(0, 255), emitter.GetRandomInt(0, 255), emitter.GetRandomInt(0, 255));
                    active = true;
                    lifespan = emitter.GetRandomInt(30, 120);
                    rotation = (float)emitter.level.player.rope.angle + MathHelper.PiOver2;
                    layer = 1;
                    texture = emitter.level.capturepart;
                    scale = emitter.GetRandomInt(15, 30) / 20f;
                    centre = new Vector2(texture.Width / 2, texture.Height / 2);
                    change = 0.99f;
                    break;
                case ParticleTypes.Soot:
                    pos = new Vector2(emitter.pos.X + emitter.GetRandomInt(-2, 2), emitter.pos.Y + emitter.GetRandomInt(-2, 2));
                    // Soot falls with a whole-number downward speed at a very small scale; a roll
                    // of 18 gives 18 / 180f = 0.1.
                    speed = new Vector2(0, emitter.GetRandomInt(1, 5));
                    colour = Color.DarkGray;
                    active = true;
                    lifespan = emitter.GetRandomInt(30, 50);
                    rotation = 0;
                    layer = 1;
                    texture = emitter.level.particle005;
                    scale = emitter.GetRandomInt(15, 20) / 180f;
                    centre = new Vector2(texture.Width / 2, texture.Height / 2);
                    change = 0.999f;
                    break;
            }
            // When the multiplier is above 4, the z, Zoom, spiderweb and b types get a random
            // colour. This runs after the switch, so it replaces the colour set in their case.
            if (emitter.level.multiplier > 4)
            {
                if (particleType == ParticleTypes.z || particleType == ParticleTypes.Zoom || particleType == ParticleTypes.spiderweb || particleType == ParticleTypes.b)
                {
                    colour = new Color(emitter.GetRandomInt(0, 255), emitter.GetRandomInt(0, 255), emitter.GetRandomInt(0, 255));
                }
            }
            // Above 16, HouseSmoke also gets a random colour. At a multiplier of 20, both checks
            // pass, but each one changes only the types it names.
            if (emitter.level.multiplier > 16)
            {
                if (particleType == ParticleTypes.HouseSmoke)
                {
                    colour = new Color(emitter.GetRandomInt(0, 255), emitter.GetRandomInt(0, 255), emitter.GetRandomInt(0, 255));
                }
            }
        }
        /// <summary>
        /// With speedAdjust 1, a particle moves by its full speed and loses one lifespan unit per
        /// call. With 0.5, it moves half as far and lasts twice as many calls.
        /// </summary>
        public void UpdateParticle()
        {
            pos += speed * emitter.level.player.speedAdjust;
            // Multiplying a Color scales alpha as well as red, green and blue, so the particle
            // darkens and turns more transparent at the same time.
            colour *= change;
            lifespan -= emitter.level.player.speedAdjust;
            if (lifespan <= 0)
            {
                active = false;
            }
            // This growth is per call and is not scaled by speedAdjust. After 100 calls, scale has
            // risen from 0.05 to 0.25 and the sideways speed has reached 0.2.
            if (particleType == ParticleTypes.HouseSmoke)
            {
                scale += 0.002f;
                speed.X += 0.002f;
            }
        }
    }
}
