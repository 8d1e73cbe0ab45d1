/*
 * Drives the game's opening on the shared harness game: it checks that gamer services are
 * registered, then that the splash hands over to the intro over its background, and that Space
 * reaches the press-start screen.
 */
using System.Linq;
using CALBERA;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class JobTests
    {
        readonly GameHarness game;

        public JobTests(GameHarness game)
        {
            this.game = game;
        }

        [Fact]
        public void StartShowsSplashThenIntroThenPressStart()
        {
            Assert.Contains(game.Game.GamerServices, game.Game.Components);
            game.Start(true, new CALBERAScreen());
            // Allows up to 400 frames for the splash to give way to the intro.
            game.WaitFor<IntroScreen>(400);
            Assert.Contains(game.Screens.GetScreens(), s => s is IntroBackgroundScreen);

            game.Press(Keys.Space);
            game.WaitFor<PressStartScreen>();
        }
    }
}
