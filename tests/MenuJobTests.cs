/*
 * Runs the menu jobs end to end on the one shared Game1, so static state such as GameSession,
 * OptionsMenuScreen.vibration and Guide.IsTrialMode carries over between tests, and each test sets
 * what it relies on. Most tests rebuild the screen stack with Start, reach the main menu through
 * MainMenu, and pick entries with Choose. Choose finds a label in the menu's private entry list
 * and presses Down until the private selected index matches. Handlers attached to Storage or
 * Exiting are removed again, and exits are cancelled, so that later tests still have a running
 * game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CALBERA;
using Highscores2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class MenuJobTests
    {
        /// <summary>
        /// Used to read private fields that the game classes give no accessor for: selectedEntry,
        /// menuEntries, message and levelTimer.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        readonly GameHarness game;

        /// <summary>
        /// xUnit hands every class in the "game" collection the same harness, so the tests share
        /// one game and must not rely on running in any order.
        /// </summary>
        public MenuJobTests(GameHarness game)
        {
            this.game = game;
        }

        /// <summary>
        /// Entries are compared in menu order, joined with '|'; the trial menu adds the demo names
        /// and the purchase entry.
        /// </summary>
        [Theory]
        [InlineData(true, "STORY MODE DEMO|ARCADE MODE DEMO|PURCHASE FULL GAME|YOUR SCORES|OPTIONS|CREDITS|EXIT")]
        [InlineData(false, "STORY MODE|ARCADE MODE|YOUR SCORES|OPTIONS|CREDITS|EXIT")]
        public void PressStartLoadsScoresThenOpensMainMenu(bool trial, string entries)
        {
            // The handler is attached only while the menu is being reached and is removed
            // afterwards, so it cannot keep firing on the shared Storage instance in later tests.
            bool loaded = false;
            EventHandler onLoad = (s, e) => loaded = true;
            Storage.Instance.LoadComplete += onLoad;
            MainMenuScreen menu = MainMenu(trial);
            Storage.Instance.LoadComplete -= onLoad;

            // Scores must have finished loading by the time the main menu is active.
            Assert.True(loaded);
            Assert.Equal(entries, string.Join("|", Entries(menu).Select(e => e.Text)));
        }

        [Fact]
        public void StoryRunsThroughChapterIntroAndLevelToNextChapter()
        {
            MainMenu(false);
            Choose("STORY MODE");
            Choose("REGULAR - 10 LIVES");
            Choose("THE DOORWAY TO THE GOD");
            // Continue is refused at first, so Space is pressed repeatedly; each Press takes two
            // frames, so about 150 presses cover five seconds at 60 frames a second, and the loop
            // stops once a LoadingScreen is on top.
            game.WaitFor<Story_Intro>();
            // Continue is refused for the intro's first five seconds.
            for (int i = 0; i < 600 && !(game.Top is LoadingScreen); i++)
                game.Press(Keys.Space);
            Story_Level_01 level = game.WaitFor<Story_Level_01>();
            // One tuple assert checks the mode, level, chapter and the lives that REGULAR gives.
            Assert.Equal(("Story", 2, 1, 10), (GameSession.mode, GameSession.level, GameSession.chapter, Story_Level_01.powerup_count));

            // A crash with no lives left starts the level again with the difficulty's lives, and
            // the crashed level goes.
            Story_Level_01 crashed = level;
            // Lives are forced below zero instead of playing a real crash, and the 60 frames give
            // the level time to react before WaitFor looks for its replacement.
            Story_Level_01.powerup_count = -1;
            game.Frames(60);
            // The assignment inside the assert makes level refer to the new instance, which the
            // timer step below changes.
            Assert.NotSame(crashed, level = game.WaitFor<Story_Level_01>());
            Assert.Equal(10, Story_Level_01.powerup_count);
            Assert.DoesNotContain(crashed, game.Screens.GetScreens());

            // The level's clock running out (180 s) ends the chapter, and the level goes.
            typeof(Story_Level_01).GetField("levelTimer", Private).SetValue(level, -1.0);
            // Setting levelTimer below zero through reflection stands in for waiting 180 s, which
            // would be 10,800 frames at 60 a second.
            game.WaitFor<Story_Intro>();
            Assert.Equal(2, GameSession.chapter);
            // A few frames let the old level's exit finish before the test checks that it has left
            // the stack.
            game.Frames(5);
            Assert.DoesNotContain(level, game.Screens.GetScreens());
        }

        /// <summary>Past the fifth chapter, the level still plays, on the silence cue.</summary>
        [Fact]
        public void LevelPastTheLastChapterPlays()
        {
            // The chapter is set directly and the level is started alone, so there are no menus or
            // intro; the test passes if the input and frames below run without throwing.
            GameSession.setChapter(5);
            game.Start(false, new Story_Level_01());
            game.WaitFor<Story_Level_01>();
            game.Press(Keys.Space);
            game.Frames(30);
        }

        /// <summary>
        /// EASY's infinite lives appear in the data as 99.
        /// </summary>
        [Theory]
        [InlineData("EASY - INFINITE LIVES", 99)]
        [InlineData("NOVICE - 50 LIVES", 50)]
        [InlineData("REGULAR - 10 LIVES", 10)]
        [InlineData("HARD - 1 LIFE", 1)]
        [InlineData("PERFECT - 0 LIVES", 0)]
        public void StoryDifficultySetsLives(string difficulty, int lives)
        {
            // The test starts straight at difficulty select over a background, without going
            // through the main menu.
            game.Start(false, new BackgroundScreen(), new StoryDifficultySelectScreen());
            Choose(difficulty);
            game.WaitFor<ChapterSelectScreen>();
            // A fresh level is started on its own after chapter select, so the chosen lives must
            // outlast the menu screens that set them.
            game.Start(false, new Story_Level_01());
            game.WaitFor<Story_Level_01>();
            Assert.Equal(lives, Story_Level_01.powerup_count);
        }

        [Fact]
        public void OptionsSwitchesVibrationOffThenBackReturns()
        {
            // The setting is static and shared, so it is forced on to make the first entry read ON
            // whatever earlier tests left.
            OptionsMenuScreen.vibration = true;
            MainMenu(false);
            Choose("OPTIONS");
            Choose("VIBRATION: ON");
            Assert.False(OptionsMenuScreen.vibration);
            // The first entry is relabelled in place once it is toggled.
            Assert.Equal("VIBRATION: OFF", Entries(game.WaitFor<OptionsMenuScreen>())[0].Text);

            Choose("BACK");
            game.WaitFor<MainMenuScreen>();
        }

        [Theory]
        [InlineData(Keys.Space)]
        [InlineData(Keys.Enter)]
        public void CreditsKeyReturnsToMainMenu(Keys key)
        {
            MainMenu(false);
            Choose("CREDITS");
            game.WaitFor<CreditsScreen>();
            game.Press(key);
            game.WaitFor<MainMenuScreen>();
        }

        [Fact]
        public void PauseResumesThenQuitsAfterConfirmation()
        {
            // The session, mode and level are set by hand because gameplay is started directly
            // instead of through the menus.
            GameSession.createSession(1);
            GameSession.setMode("Classic");
            GameSession.setLevel(0);
            game.Start(false, new Classic_Gameplay());
            Classic_Gameplay play = game.WaitFor<Classic_Gameplay>();
            game.Press(Keys.Escape);
            // Pause is a popup, so the gameplay underneath stays Active instead of being covered.
            Assert.True(game.WaitFor<PauseMenuScreen>().IsPopup);
            Assert.Equal(ScreenState.Active, play.ScreenState);

            Choose("Resume Game");
            // Resuming returns to the same gameplay instance, not a new one.
            Assert.Same(play, game.WaitFor<Classic_Gameplay>());

            game.Press(Keys.Escape);
            Choose("Quit Game");
            // Quitting asks for confirmation, and Space accepts it.
            game.WaitFor<MessageBoxScreen>();
            game.Press(Keys.Space);
            game.WaitFor<MainMenuScreen>();
        }

        [Fact]
        public void TrialPurchaseNeedsGoldAccount()
        {
            MainMenu(true);
            Choose("PURCHASE FULL GAME");
            game.WaitFor<PurchaseScreen>();
            game.Press(Keys.Space);
            Assert.Equal("Requires a Gold Account for Purchase", Message(game.WaitFor<MessageBoxScreen>()));
            // A refused purchase leaves the game in trial mode.
            Assert.True(Guide.IsTrialMode);
        }

        [Fact]
        public void TrialExitOffersPurchase()
        {
            MainMenu(true);
            Choose("EXIT");
            game.WaitFor<PurchaseExitScreen>();
        }

        /// <summary>The exit is cancelled in the Exiting event, so the shared game runs on.</summary>
        [Fact]
        public void FullGameExitsOnceConfirmed()
        {
            bool exiting = false;
            // The handler records the exit and cancels it, so the shared game keeps running.
            EventHandler<ExitingEventArgs> onExit = (s, e) => { exiting = true; e.Cancel = true; };
            MainMenu(false);
            game.Press(Keys.Escape);
            game.WaitFor<MessageBoxScreen>();
            // Escape on the main menu only opens the confirmation box; nothing exits yet.
            Assert.False(exiting);

            // The handler is attached only around the confirming press.
            game.Game.Exiting += onExit;
            game.Press(Keys.Space);
            game.Game.Exiting -= onExit;
            Assert.True(exiting);
        }

        [Fact]
        public void TrialScoresEntryShowsFullGameMessage()
        {
            MainMenu(true);
            Choose("YOUR SCORES");
            Assert.Equal("Hi Scores Only Available With the Full Game", Message(game.WaitFor<MessageBoxScreen>()));
        }

        /// <summary>Every key that InputState takes as menu select.</summary>
        public static IEnumerable<object[]> SelectKeys()
        {
            // Each Keys value is tried alone on player one's slot of a fresh InputState, and the
            // theory data is whichever keys IsMenuSelect accepts, not a fixed list.
            return Enum.GetValues<Keys>().Where(key =>
            {
                InputState input = new InputState();
                input.CurrentKeyboardStates[0] = new KeyboardState(key);
                PlayerIndex player;
                return input.IsMenuSelect(PlayerIndex.One, out player);
            }).Select(key => new object[] { key });
        }

        /// <summary>
        /// A select held as a person holds a key opens the entry's screen and goes no further,
        /// though the game's own screens read Enter as the pad's B.
        /// </summary>
        [Theory]
        [MemberData(nameof(SelectKeys))]
        public void HeldSelectStopsAtTheScreenItOpens(Keys key)
        {
            MainMenu(false);
            Choose("STORY MODE");
            Choose("REGULAR - 10 LIVES");
            // The key is held for six frames instead of one, as a person would hold it.
            Choose("THE DOORWAY TO THE GOD", key, 6);
            Story_Intro intro = game.WaitFor<Story_Intro>();
            // After 60 more frames with the key released, the intro must still be on top, so the
            // held select opened it but did not also skip past it.
            game.Frames(60);
            Assert.Same(intro, game.Top);

            bool exiting = false;
            EventHandler<ExitingEventArgs> onExit = (s, e) => { exiting = true; e.Cancel = true; };
            // In trial mode, EXIT leads to the purchase-exit screen instead of a confirmation box.
            MainMenu(true);
            game.Game.Exiting += onExit;
            Choose("EXIT", key, 6);
            game.Frames(60);
            game.Game.Exiting -= onExit;
            // The first non-popup screen from the top is checked, so a store popup above it does
            // not fail the test.
            Assert.False(exiting);
            // A held A or Space asks the store, as the screen's own comment says: that popup may cover it.
            Assert.IsType<PurchaseExitScreen>(game.Screens.GetScreens().Last(s => !s.IsPopup));
        }

        MainMenuScreen MainMenu(bool trial)
        {
            // A background sits under the press-start screen so that the stack matches a normal
            // start.
            game.Start(trial, new BackgroundScreen(), new PressStartScreen());
            game.WaitFor<PressStartScreen>();
            game.Press(Keys.Space);
            return game.WaitFor<MainMenuScreen>();
        }

        /// <summary>
        /// Moves the top menu's selection to the entry with this label and selects it, with the
        /// key held down for the given frames.
        /// </summary>
        void Choose(string label, Keys key = Keys.Space, int frames = 1)
        {
            // Any MenuScreen subclass counts, once it is on top and active.
            MenuScreen menu = game.WaitFor<MenuScreen>();
            // The label is passed as the assert message, so a failed run names the entry that was
            // missing.
            int entry = Entries(menu).FindIndex(e => e.Text == label);
            Assert.True(entry >= 0, label);
            // The selected index is read again after each Down press, and the loop stops once it
            // matches. Reaching entries above the start relies on the menu wrapping, and eight
            // presses are more than the longest menu shown here, which has seven entries.
            for (int i = 0; i < 8 && (int)typeof(MenuScreen).GetField("selectedEntry", Private).GetValue(menu) != entry; i++)
                game.Press(Keys.Down);
            // Hold releases the key for one frame afterwards, so the next Choose or Press starts
            // from no keys down.
            game.Hold(frames, key);
        }

        static List<MenuEntry> Entries(MenuScreen menu)
        {
            // This returns the menu's own list object, so its labels reflect any later
            // relabelling.
            return (List<MenuEntry>)typeof(MenuScreen).GetField("menuEntries", Private).GetValue(menu);
        }

        static string Message(MessageBoxScreen box)
        {
            return (string)typeof(MessageBoxScreen).GetField("message", Private).GetValue(box);
        }
    }
}
