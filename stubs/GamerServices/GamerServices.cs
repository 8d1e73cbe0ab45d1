// A stand-in for XNA's Microsoft.Xna.Framework.GamerServices (Xbox LIVE sign-in and marketplace),
// holding only what the game calls: nobody is signed in and the game stays a trial.
namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        /// <summary>Answers unpaid; only a test sets it otherwise.</summary>
        public static bool IsTrialMode { get; set; } = true;

        /// <summary>There is no marketplace: opens nothing.</summary>
        public static void ShowMarketplace(PlayerIndex player) { }
    }

    public abstract class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();

        public string Gamertag { get; protected set; }
    }

    public class SignedInGamer : Gamer
    {
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; }
    }

    /// <summary>Nobody is signed in: null for every player.</summary>
    public class SignedInGamerCollection
    {
        public SignedInGamer this[PlayerIndex index] { get { return null; } }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }
}
