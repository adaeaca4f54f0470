// Stand-in for a gamepad: starts the game exactly as its own Program.Main does, with the keyboard
// pad added, for a machine with no gamepad attached.
using Flycatcher;

namespace KeyboardPad
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                game.Components.Add(new KeyboardPadComponent(game));
                game.Run();
            }
        }
    }
}
