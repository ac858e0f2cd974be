// Stand-in for XNA's Xbox LIVE gamer services (Microsoft.Xna.Framework.GamerServices), which
// MonoGame does not have. It is a plain replacement, not a rebuild of the sign-in and store
// service: the game always runs as a trial, no marketplace can be reached, and the sign-in guide
// closes again with nobody signed in. Only the members the game calls are here.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The component the game adds to its Components; its Update closes an open sign-in guide.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            Guide.IsVisible = false;
            base.Update(gameTime);
        }
    }

    public static class Guide
    {
        /// <summary>
        /// The game is never bought here, so this answers true. Only a test's own call sets it
        /// false, to reach the full game.
        /// </summary>
        public static bool IsTrialMode { get; set; } = true;

        /// <summary>
        /// True from a ShowSignIn call until the GamerServicesComponent's next Update.
        /// </summary>
        public static bool IsVisible { get; internal set; }

        /// <summary>
        /// No marketplace is reachable, so this always throws, as XNA does when the store can't be
        /// shown.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
            throw new InvalidOperationException("The marketplace is not available.");
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            IsVisible = true;
        }
    }
}
