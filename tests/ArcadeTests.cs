/*
 * Drives the whole game through a shared harness with key presses. Each test walks the arcade
 * menus into a chosen mode and checks the session state and score storage after each crash.
 * Helpers press Space at menus, wait out screen locks, and find a mode's screens by building a
 * type name from its prefix.
 */
using System;
using System.Linq;
using System.Reflection;
using CALBERA;
using Highscores2;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The harness is shared through the "game" collection, so xUnit runs these tests one after
    /// another against the same instance.
    /// </summary>
    [Collection("game")]
    public class ArcadeTests
    {
        readonly GameHarness game;

        public ArcadeTests(GameHarness game)
        {
            this.game = game;
        }

        /// <summary>
        /// The prefix names the mode's screen types and need not match the mode string: entry 2
        /// uses Rainbow_ screens but sets Double Rainbow.
        /// </summary>
        [Theory]
        [InlineData(0, "Classic", "Classic")]
        [InlineData(1, "Retro", "Retro")]
        [InlineData(2, "Rainbow", "Double Rainbow")]
        [InlineData(3, "Notebook", "Notebook")]
        public void OnePlayerCrashesThenRetries(int entry, string prefix, string mode)
        {
            Arcade(1, entry);
            GameScreen play = Turn(prefix);
            Assert.Equal(mode, GameSession.mode);
            Assert.Equal(1, GameSession.players[0].RoundsCompleted);
            Assert.True(GameSession.players[0].LastScore > 0);

            Space();
            // A retry builds a new gameplay screen rather than resuming the old one.
            Assert.NotSame(play, Wait(prefix, "Gameplay"));
        }

        [Fact]
        public void PlayersTakeTurnsThenScoreboardShows()
        {
            Arcade(2, 0);
            Turn("Classic");
            Space();
            Wait("Classic", "Scoreboard");
            // currentPlayerIndex reads 1 after the first turn, 2 after the second, and 1 again
            // once round 2 begins; RoundsCompleted counts turns per player.
            Assert.Equal(1, GameSession.currentPlayerIndex);
            Assert.Equal(new[] { 1, 0 }, GameSession.players.Select(p => p.RoundsCompleted));

            Space();
            Turn("Classic");
            Space();
            Wait("Classic", "Scoreboard");
            Assert.Equal(2, GameSession.currentPlayerIndex);
            Assert.All(GameSession.players, p => Assert.True(p.RoundsCompleted == 1 && p.LastScore > 0 && p.HiScore == p.LastScore));

            Space();
            Wait("Classic", "Intro");
            Assert.Equal(1, GameSession.currentPlayerIndex);
            Assert.Equal(2, GameSession.currentRound);
        }

        [Fact]
        public void NewBestIsStoredReadBackAndListed()
        {
            DateTime start = DateTime.Now;
            Arcade(1, 0);
            Turn("Classic");
            int best = GameSession.players[0].HiScore;
            // Matches the stored entry by date, score, the Guest gamertag and the note.
            Action<Highscore[]> listed = scores => Assert.Contains(scores, s => s.Date >= start && s.Score == best && s.Gamertag == "Guest" && s.Note == "NTMTO");
            Assert.True(best > 0);
            listed(Storage.Instance.QueryHighscores(null, "Classic", null, null, 10));
            // A second Storage rereads the XML file, showing the score was written to disk and not
            // only kept in memory.
            Storage fresh = new Storage();
            fresh.StartLoading();
            listed(fresh.QueryHighscores(null, "Classic", null, null, 10));

            game.Press(Keys.Enter);
            game.WaitFor<MainMenuScreen>();
            game.Press(Keys.Down, Keys.Down, Keys.Space);
            HiScoreScreen board = game.WaitFor<HiScoreScreen>();
            // The board keeps its scores in a private field, so the test reads classicScores by
            // reflection.
            listed((Highscore[])typeof(HiScoreScreen).GetField("classicScores", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(board));
        }

        /// <summary>
        /// Full game, ARCADE MODE's player count, the fastest difficulty (up twice wraps to NEVER
        /// TELL ME THE ODDS!) and the mode at the given entry.
        /// </summary>
        void Arcade(int players, int mode)
        {
            game.Start(false, new BackgroundScreen(), new PlayerSelectScreen());
            game.WaitFor<PlayerSelectScreen>();
            // players - 1 downs, so one player keeps the first entry.
            Select(players - 1);
            game.WaitFor<DifficultySelectScreen>();
            game.Press(Keys.Up, Keys.Up, Keys.Space);
            game.WaitFor<ModeSelectScreen>();
            Select(mode);
        }

        void Select(int downs)
        {
            for (int i = 0; i < downs; i++)
                game.Press(Keys.Down);
            game.Press(Keys.Space);
        }

        /// <summary>Intro, one press to leave pregame and no thrust after it: the crash brings the retry screen.</summary>
        GameScreen Turn(string prefix)
        {
            Wait(prefix, "Intro");
            Space();
            GameScreen play = Wait(prefix, "Gameplay");
            game.Press(Keys.Space);
            Wait(prefix, "Retry");
            return play;
        }

        /// <summary>Lets a screen's half-second lock run out, then presses Space.</summary>
        void Space()
        {
            // 35 frames outlast a half-second lock at the fixed step of 60 frames a second, which
            // is 30 frames.
            game.Frames(35);
            game.Press(Keys.Space);
        }

        /// <summary>Runs frames until the mode's screen of that name is on top and fully on.</summary>
        GameScreen Wait(string prefix, string name)
        {
            // Screen types are named CALBERA.<prefix>_<name>, for example CALBERA.Classic_Retry.
            return game.WaitFor(typeof(Game1).Assembly.GetType("CALBERA." + prefix + "_" + name));
        }
    }
}
