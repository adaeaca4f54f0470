/*
 * Drives gamepad vibration in timed bursts. Rumble_Propel and Rumble_Killed start vibration at a
 * set strength on the stored playerIndex and set a countdown. Update must then be called each
 * frame with the elapsed time. It counts the timer down and switches vibration off once the timer
 * is used up.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Flycatcher
{
    public class Rumble
    {
        float rumbleTimer;
        bool enableRumble;
        public PlayerIndex playerIndex;
        public Rumble()
        {
            enableRumble = false;
        }
        public void Update(float elapsed, PlayerIndex playerIndex)
        {
            if (enableRumble)
            {
                // The countdown stops at the first call after the timer reaches zero or less, so
                // the vibration lasts one update longer than the timer.
                if (rumbleTimer > 0)
                {
                    rumbleTimer -= elapsed;
                }
                else
                {
                    enableRumble = false;
                    rumbleTimer = 0;
                    // This clears vibration for the playerIndex argument passed to Update.
                    GamePad.SetVibration(playerIndex, 0.0f, 0.0f);
                }
            }
        }
        public void Rumble_Propel()
        {
            rumbleTimer = 0.15f;
            enableRumble = true;
            GamePad.SetVibration(playerIndex, 0.1f, 0.1f);
        }
        public void Rumble_Killed()
        {
            rumbleTimer = 150;
            enableRumble = true;
            GamePad.SetVibration(playerIndex, 0.7f, 0.7f);
        }
    }
}
