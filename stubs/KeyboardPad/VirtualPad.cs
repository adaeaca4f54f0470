// Stand-in for a gamepad: an SDL virtual game controller in this process, which MonoGame reports
// as a connected gamepad. Its buttons and axes are set from code instead of from a device.
using System;
using System.Runtime.InteropServices;

namespace KeyboardPad
{
    public class VirtualPad
    {
        // SDL's game controller buttons, in SDL's order.
        public const int A = 0, B = 1, X = 2, Y = 3, Back = 4, Guide = 5, Start = 6, LeftStick = 7, RightStick = 8,
            LeftShoulder = 9, RightShoulder = 10, DPadUp = 11, DPadDown = 12, DPadLeft = 13, DPadRight = 14;

        // SDL's game controller axes, in SDL's order; stick Y is positive downwards.
        public const int LeftX = 0, LeftY = 1, RightX = 2, RightY = 3, LeftTrigger = 4, RightTrigger = 5;

        [StructLayout(LayoutKind.Sequential)]
        struct SDL_VirtualJoystickDesc
        {
            public ushort version, type, naxes, nbuttons, nhats, vendor_id, product_id, padding;
            public uint button_mask, axis_mask;
            public IntPtr name, userdata, Update, SetPlayerIndex, Rumble, RumbleTriggers, SetLED, SendEffect;
        }

        // The same SDL library that MonoGame loads.
        const string Sdl = "libSDL2-2.0.so.0";

        [DllImport(Sdl)]
        static extern int SDL_JoystickAttachVirtualEx(ref SDL_VirtualJoystickDesc desc);

        [DllImport(Sdl)]
        static extern IntPtr SDL_JoystickOpen(int deviceIndex);

        [DllImport(Sdl)]
        static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        [DllImport(Sdl)]
        static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);

        readonly IntPtr joystick;

        /// <summary>
        /// Attaches the controller; SDL must already be started, as it is once a Game exists.
        /// </summary>
        public VirtualPad()
        {
            SDL_VirtualJoystickDesc desc = new SDL_VirtualJoystickDesc
            {
                version = 1,
                type = 1,
                naxes = 6,
                nbuttons = 15,
                button_mask = 0x7fff,
                axis_mask = 0x3f,
                name = Marshal.StringToHGlobalAnsi("Keyboard Pad"),
            };
            int index = SDL_JoystickAttachVirtualEx(ref desc);
            if (index < 0)
                throw new InvalidOperationException("SDL could not attach the virtual game controller.");
            joystick = SDL_JoystickOpen(index);
            SetAxis(LeftTrigger, 0);
            SetAxis(RightTrigger, 0);
        }

        public void SetButton(int button, bool pressed)
        {
            SDL_JoystickSetVirtualButton(joystick, button, pressed ? (byte)1 : (byte)0);
        }

        /// <summary>
        /// Sets an axis from -1 to 1 (triggers 0 to 1).
        /// </summary>
        public void SetAxis(int axis, float value)
        {
            // SDL maps a trigger's whole axis range onto 0 to 1, so a released trigger is the axis' minimum.
            if (axis == LeftTrigger || axis == RightTrigger)
                value = value * 2 - 1;
            SDL_JoystickSetVirtualAxis(joystick, axis, (short)(Math.Clamp(value, -1f, 1f) * short.MaxValue));
        }
    }
}
