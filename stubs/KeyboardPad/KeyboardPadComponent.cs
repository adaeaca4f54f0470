// Stand-in for gamepad 1 on a machine with no gamepad: every frame the keyboard sets the SDL
// virtual game controller, so the game, which reads only GamePad, can be played from the keys.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace KeyboardPad
{
    public class KeyboardPadComponent : GameComponent
    {
        readonly VirtualPad pad = new VirtualPad();

        public KeyboardPadComponent(Game game) : base(game) { }

        public override void Update(GameTime gameTime)
        {
            KeyboardState keys = Keyboard.GetState();
            pad.SetButton(VirtualPad.A, keys.IsKeyDown(Keys.Space));
            pad.SetButton(VirtualPad.B, keys.IsKeyDown(Keys.B));
            pad.SetButton(VirtualPad.X, keys.IsKeyDown(Keys.X));
            pad.SetButton(VirtualPad.Y, keys.IsKeyDown(Keys.Y));
            pad.SetButton(VirtualPad.Start, keys.IsKeyDown(Keys.Enter));
            pad.SetButton(VirtualPad.Back, keys.IsKeyDown(Keys.Back));
            pad.SetButton(VirtualPad.LeftStick, keys.IsKeyDown(Keys.F));
            pad.SetButton(VirtualPad.RightStick, keys.IsKeyDown(Keys.G));
            // No key sets RightShoulder or Guide, so unlike a real pad those two buttons are never
            // pressed from here.
            pad.SetButton(VirtualPad.LeftShoulder, keys.IsKeyDown(Keys.Z));
            pad.SetButton(VirtualPad.DPadUp, keys.IsKeyDown(Keys.Up));
            pad.SetButton(VirtualPad.DPadDown, keys.IsKeyDown(Keys.Down));
            pad.SetButton(VirtualPad.DPadLeft, keys.IsKeyDown(Keys.Left));
            pad.SetButton(VirtualPad.DPadRight, keys.IsKeyDown(Keys.Right));
            pad.SetAxis(VirtualPad.LeftX, Axis(keys, Keys.A, Keys.D));
            pad.SetAxis(VirtualPad.LeftY, Axis(keys, Keys.W, Keys.S));
            pad.SetAxis(VirtualPad.RightX, Axis(keys, Keys.J, Keys.L));
            pad.SetAxis(VirtualPad.RightY, Axis(keys, Keys.I, Keys.K));
            pad.SetAxis(VirtualPad.LeftTrigger, keys.IsKeyDown(Keys.Q) ? 1f : 0f);
            pad.SetAxis(VirtualPad.RightTrigger, keys.IsKeyDown(Keys.E) ? 1f : 0f);
        }

        /// <summary>
        /// A key pair gives only -1, 0 or 1, never the partial tilt of a real stick, and holding
        /// both keys gives 0.
        /// </summary>
        static float Axis(KeyboardState keys, Keys negative, Keys positive)
        {
            return (keys.IsKeyDown(positive) ? 1f : 0f) - (keys.IsKeyDown(negative) ? 1f : 0f);
        }
    }
}
