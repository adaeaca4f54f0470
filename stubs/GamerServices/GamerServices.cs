// Stand-in for Xbox LIVE's Microsoft.Xna.Framework.GamerServices (sign-in, the Guide and the
// marketplace), which MonoGame does not have. Nothing here talks to a service: one local profile
// signs in at PlayerIndex.One, the game stays in trial and the marketplace sells nothing.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// Stands in for the component that pumps Xbox LIVE; the stand-in has nothing to pump.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public class Gamer
    {
        /// <summary>
        /// The signed-in profiles by controller; a slot with nobody signed in holds null.
        /// </summary>
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();

        public string Gamertag { get; internal set; }
    }

    public class SignedInGamer : Gamer
    {
        public static event EventHandler<SignedInEventArgs> SignedIn;

        /// <summary>
        /// Never raised: the stand-in signs nobody out.
        /// </summary>
        public static event EventHandler<SignedOutEventArgs> SignedOut;

        public GamerPrivileges Privileges { get; } = new GamerPrivileges();

        internal static void RaiseSignedIn()
        {
            SignedIn?.Invoke(null, new SignedInEventArgs());
        }
    }

    public class SignedInGamerCollection
    {
        readonly SignedInGamer[] gamers = new SignedInGamer[4];

        public SignedInGamer this[PlayerIndex index]
        {
            get { return gamers[(int)index]; }
            internal set { gamers[(int)index] = value; }
        }
    }

    public class GamerPrivileges
    {
        /// <summary>
        /// The local profile has no parental controls.
        /// </summary>
        public bool AllowPurchaseContent
        {
            get { return true; }
        }
    }

    public class SignedInEventArgs : EventArgs { }

    public class SignedOutEventArgs : EventArgs { }

    public static class Guide
    {
        /// <summary>
        /// The purchase check: the game is unpaid, so this stays true unless a test sets it false.
        /// </summary>
        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        /// <summary>
        /// Signs in the local profile at PlayerIndex.One, named by the GAMERTAG environment
        /// variable, else by the login name. Once signed in, a second call does nothing.
        /// </summary>
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            if (Gamer.SignedInGamers[PlayerIndex.One] != null)
                return;
            string gamertag = Environment.GetEnvironmentVariable("GAMERTAG");
            SignedInGamer gamer = new SignedInGamer { Gamertag = string.IsNullOrEmpty(gamertag) ? Environment.UserName : gamertag };
            Gamer.SignedInGamers[PlayerIndex.One] = gamer;
            SignedInGamer.RaiseSignedIn();
        }

        /// <summary>
        /// There is no marketplace: nothing opens and nothing is bought.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player) { }
    }
}
