/*
 * Checks the rules under the menu jobs on the shared game, mostly by building screens by hand and
 * watching them. Probe screens are passed to Start or AddScreen and record, for each update, the
 * state and transition position the base class computed, along with input calls, selects and
 * draws. Other tests call game classes directly, using textures from Texture, whose opaque pixels
 * are given by index. Private lists and fields are read through reflection where the classes
 * expose none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CALBERA;
using Highscores2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The rules the jobs rest on: turns, scores, collision, menus, the screen stack, input and
    /// particles.
    /// </summary>
    [Collection("game")]
    public class RuleTests
    {
        readonly GameHarness game;

        public RuleTests(GameHarness game)
        {
            this.game = game;
        }

        /// <summary>A screen that records its updates, input and draws.</summary>
        class Probe : GameScreen
        {
            /// <summary>
            /// One entry per Update, added after base.Update so that it holds this frame's computed
            /// values.
            /// </summary>
            public readonly List<(ScreenState State, float Position)> Updates = new List<(ScreenState, float)>();
            public readonly List<PlayerIndex> Selects = new List<PlayerIndex>();
            public int Inputs, Draws;

            /// <summary>
            /// Transition times are in seconds; the tests below use 0 for transitions that should
            /// not take any frames.
            /// </summary>
            public Probe(bool popup, double onSeconds, double offSeconds)
            {
                IsPopup = popup;
                TransitionOnTime = TimeSpan.FromSeconds(onSeconds);
                TransitionOffTime = TimeSpan.FromSeconds(offSeconds);
            }

            public IEnumerable<ScreenState> States
            {
                // Runs of repeats collapse to one, so the states Active, Active, TransitionOff,
                // Hidden, Hidden give Active, TransitionOff, Hidden.
                get { return Updates.Select(u => u.State).Where((s, i) => i == 0 || Updates[i - 1].State != s); }
            }

            public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
            {
                base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
                Updates.Add((ScreenState, TransitionPosition));
            }

            public override void HandleInput(InputState input)
            {
                Inputs++;
                PlayerIndex player;
                // A null ControllingPlayer lets any player's select count; the player reported is
                // recorded.
                if (input.IsMenuSelect(ControllingPlayer, out player))
                    Selects.Add(player);
            }

            public override void Draw(GameTime gameTime)
            {
                Draws++;
            }
        }

        /// <summary>
        /// Indices are row-major (y * width + x), so Texture(4, 2, 4) makes only (0,1) opaque;
        /// every other pixel keeps the default Color, which is fully transparent.
        /// </summary>
        Texture2D Texture(int width, int height, params int[] opaque)
        {
            Color[] data = new Color[width * height];
            foreach (int i in opaque)
                data[i] = Color.White;
            Texture2D texture = new Texture2D(game.Game.GraphicsDevice, width, height);
            texture.SetData(data);
            return texture;
        }

        // GameSession

        [Theory]
        [InlineData(1, false)]
        [InlineData(3, true)]
        public void TurnsWrapToPlayerOneWithTheRoundGoingUp(int count, bool multiplayer)
        {
            // A four-player session is built and advanced first, so createSession must reset the
            // turn and round that an earlier session left behind.
            GameSession.createSession(4);
            GameSession.nextPlayer();
            GameSession.createSession(count);

            Assert.Equal(multiplayer, GameSession.multiplayer);
            Assert.Equal(count, GameSession.players.Count);
            // Player indices are 1-based and go in order each round; after the last player, the
            // turn wraps to 1 and the round goes up.
            for (int round = 1; round <= 2; round++)
                for (int i = 1; i <= count; i++)
                {
                    Assert.Equal((i, round), (GameSession.currentPlayerIndex, GameSession.currentRound));
                    Assert.Same(GameSession.players[i - 1], GameSession.currentPlayer());
                    GameSession.nextPlayer();
                }
        }

        // PlayerObject

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ScoresAreKeptAndOnlyASinglePlayersNewBestIsStored(bool multiplayer)
        {
            GameSession.createSession(multiplayer ? 2 : 1);
            // A fresh mode name per run keeps the query to this test's scores, because the storage
            // folder lasts the whole run.
            string mode = "RULES " + Guid.NewGuid();
            GameSession.setMode(mode);
            GameSession.setLevel(3);
            PlayerObject player = GameSession.currentPlayer();

            foreach (int score in new[] { 100, 100, 200, 50 })
                player.processScores(score, PlayerIndex.One);

            // Worked through: the last score is 50, the best is 200, the total is 100+100+200+50 =
            // 450, the average is 450/4 = 112.5, which is stored as 112, and four rounds are
            // completed.
            Assert.Equal(new[] { 50, 200, 450, 112, 4 }, new[] { player.LastScore, player.HiScore,
                player.TotalScore, player.AvgScore, player.RoundsCompleted });
            Highscore[] stored = Storage.Instance.QueryHighscores(null, mode, null, null, 10);
            // A single player stores only scores that beat the best: 100 and then 200, with the
            // repeated 100 and the 50 skipped, listed highest first. Two players store nothing.
            Assert.Equal(multiplayer ? new int[0] : new[] { 200, 100 }, stored.Select(s => s.Score));
            // Level 3 is stored with the note HARD.
            Assert.All(stored, s => Assert.Equal(("Guest", "HARD"), (s.Gamertag, s.Note)));
        }

        // GameObject: A is 4x2 with only (0,1) opaque, B is 2x1 with only (1,0) opaque.

        [Theory]
        [InlineData(-1, 1, true)]
        [InlineData(0, 1, false)]
        [InlineData(-1, 0, false)]
        [InlineData(9, 9, false)]
        public void PixelsCollideOnlyWhereBothAreOpaque(int x, int y, bool collides)
        {
            GameObject a = new GameObject(Texture(4, 2, 4), Vector2.Zero, Vector2.Zero);
            // At (-1,1), B's opaque pixel lands on A's (0,1). At (0,1) it lands on A's transparent
            // (1,1), at (-1,0) on the transparent (0,0), and at (9,9) the bounds do not overlap at
            // all.
            GameObject b = new GameObject(Texture(2, 1, 1), new Vector2(x, y), Vector2.Zero);

            Assert.Equal(collides, a.collidesWith(b));
            // Both directions are checked, so collision must be symmetric.
            Assert.Equal(collides, b.collidesWith(a));
        }

        // MenuScreen: the pause menu's entries are Resume Game and Quit Game.

        [Theory]
        [InlineData(new[] { Keys.Up }, false)]
        [InlineData(new[] { Keys.Down, Keys.Down }, true)]
        public void MenuWrapsAndSelectFiresTheSelectedEntry(Keys[] moves, bool resumes)
        {
            PauseMenuScreen menu = new PauseMenuScreen();
            game.Start(false, menu);
            game.WaitFor<PauseMenuScreen>();

            // Up from the first of two entries wraps to Quit Game, while Down twice comes back to
            // Resume Game. Resume exits the menu, and Quit opens a confirmation box.
            game.Press(moves);
            game.Press(Keys.Space);

            if (resumes)
                Assert.True(menu.IsExiting);
            else
                game.WaitFor<MessageBoxScreen>();
        }

        // ScreenManager and GameScreen

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ScreenOnTopCoversUnlessPopupAndTakesTheInput(bool popup)
        {
            // The quarter-second off time makes a covered screen pass through TransitionOff before
            // it reaches Hidden.
            Probe below = new Probe(false, 0, 0.25);
            game.Start(false, below);
            Probe top = new Probe(popup, 0, 0);
            game.Screens.AddScreen(top, null);
            // Counted after the top screen is added, because Start's frames had already given the
            // lower screen input.
            int inputs = below.Inputs;

            // After 30 frames the lower screen's transition is over, and the two further frames
            // show whether it is still drawn.
            game.Frames(30);
            int draws = below.Draws;
            game.Frames(2);

            Assert.Equal(popup ? new[] { ScreenState.Active } :
                new[] { ScreenState.Active, ScreenState.TransitionOff, ScreenState.Hidden }, below.States);
            Assert.Equal(popup, below.Draws > draws);
            // Once the top screen is added, the lower one gets no more input, whether the top is a
            // popup or not.
            Assert.Equal(inputs, below.Inputs);
            Assert.True(top.Inputs > 0);
        }

        [Fact]
        public void ScreenTransitionsOnThenOffThenIsRemoved()
        {
            Probe screen = new Probe(false, 0.25, 0.25);
            game.Start(false, screen);
            game.WaitFor<Probe>();
            // Alpha is 255 when the screen is fully on and 0 once it is fully off.
            Assert.Equal(255, screen.TransitionAlpha);
            screen.ExitScreen();
            game.Frames(30);

            Assert.DoesNotContain(screen, game.Screens.GetScreens());
            Assert.Equal(new[] { ScreenState.TransitionOn, ScreenState.Active, ScreenState.TransitionOff }, screen.States);
            float[] on = screen.Updates.Where(u => u.State == ScreenState.TransitionOn).Select(u => u.Position).ToArray();
            float[] off = screen.Updates.Where(u => u.State == ScreenState.TransitionOff).Select(u => u.Position).ToArray();
            // 0.25 seconds at 60 updates a second.
            Assert.InRange(on.Length, 14, 15);
            Assert.InRange(off.Length, 15, 16);
            // Positions fall toward 0 while transitioning on and rise to 1 while transitioning
            // off.
            Assert.Equal(on.OrderByDescending(p => p), on);
            Assert.Equal(off.OrderBy(p => p), off);
            Assert.All(screen.Updates.Where(u => u.State == ScreenState.Active), u => Assert.Equal(0, u.Position));
            Assert.Equal(1, off.Last());
            Assert.Equal(0, screen.TransitionAlpha);

            // With a zero off time, ExitScreen removes the screen at once, with no frame run in
            // between.
            Probe quick = new Probe(false, 0, 0);
            game.Screens.AddScreen(quick, null);
            quick.ExitScreen();
            Assert.DoesNotContain(quick, game.Screens.GetScreens());
        }

        // LoadingScreen

        [Fact]
        public void LoadExitsEveryScreenThenAddsTheNewOnesForThePlayer()
        {
            // The slow screen takes a second to transition off, while the popup has no off time.
            Probe slow = new Probe(false, 0, 1);
            Probe quick = new Probe(true, 0, 0);
            game.Start(false, slow, quick);
            Probe first = new Probe(false, 0, 0);
            Probe second = new Probe(true, 0, 0);

            // The new screens are given PlayerIndex.Two as their controlling player.
            LoadingScreen.Load(game.Screens, false, PlayerIndex.Two, first, second);
            // The popup is removed at once, while the slow screen is still exiting.
            Assert.DoesNotContain(quick, game.Screens.GetScreens());
            Assert.True(slow.IsExiting);
            // Up to 120 frames are allowed, and every frame checks that the new screens never
            // share the stack with the old one.
            for (int i = 0; i < 120 && !game.Screens.GetScreens().Contains(first); i++)
            {
                game.Frames(1);
                Assert.False(game.Screens.GetScreens().Contains(first) && game.Screens.GetScreens().Contains(slow));
            }

            // Only the two new screens remain, in the order they were passed.
            Assert.Equal(new GameScreen[] { first, second }, game.Screens.GetScreens());
            Assert.All(game.Screens.GetScreens(), s => Assert.Equal(PlayerIndex.Two, s.ControllingPlayer));
        }

        // InputState

        [Fact]
        public void HeldKeyIsOnePressAndNullPlayerMeansAny()
        {
            Probe screen = new Probe(false, 0, 0);
            game.Start(false, screen);
            // A five-frame hold must count as one select, reported for player one.
            game.Hold(5, Keys.Space);
            Assert.Equal(new[] { PlayerIndex.One }, screen.Selects);

            InputState input = new InputState();
            // Index 2 is PlayerIndex.Three's keyboard.
            input.CurrentKeyboardStates[2] = new KeyboardState(Keys.Space);
            PlayerIndex player;
            // With a null player, any player's select counts, and out reports whose it was.
            Assert.True(input.IsMenuSelect(null, out player));
            Assert.Equal(PlayerIndex.Three, player);
            Assert.False(input.IsMenuSelect(PlayerIndex.One, out player));
        }

        // TextObject

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ParagraphDrawnEveryFrameKeepsItsText(bool doubleSpaced)
        {
            // The line has a double space between sentences, is wrapped at width 300, and is drawn
            // for three frames; drawing must leave the text unchanged.
            const string line = "Out beyond the edge of the universe.  Far past any celestial wilderness you could hope to imagine.";
            TextObject paragraph = new TextObject(line, game.Screens.Font, Vector2.Zero);
            SpriteBatch batch = game.Screens.SpriteBatch;
            for (int frame = 0; frame < 3; frame++)
            {
                batch.Begin();
                if (doubleSpaced)
                    paragraph.DrawParagraph2(batch, 300);
                else
                    paragraph.DrawParagraph(batch, 300);
                batch.End();
            }
            Assert.Equal(line, paragraph.text);
        }

        // ParticleEngine

        [Theory]
        [InlineData("rocket")]
        [InlineData("powerup")]
        [InlineData("rainbow")]
        public void ParticlesStartAtTheEmitterAndGoWhenTheirTTLRunsOut(string mode)
        {
            // One 1x1 opaque texture is used, with the emitter at (5,7).
            ParticleEngine engine = new ParticleEngine(new List<Texture2D> { Texture(1, 1, 0) }, new Vector2(5, 7));
            engine.mode = mode;
            // This is the engine's own list, so it shows every later change.
            List<Particle> particles = (List<Particle>)typeof(ParticleEngine)
                .GetField("particles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(engine);

            engine.startParticles(40);
            Assert.Equal(40, particles.Count);
            Assert.All(particles, p => Assert.Equal(new Vector2(5, 7), p.Position));

            // The TTLs are taken before any update is run.
            int[] ttl = particles.Select(p => p.TTL).ToArray();
            for (int updates = 1; updates <= 60; updates++)
            {
                engine.Update();
                // After n updates, only particles whose starting TTL was above n remain; for
                // example, a TTL of 3 survives two updates and goes on the third.
                Assert.Equal(ttl.Count(t => t > updates), particles.Count);
            }
            // The list empties within 60 updates, so no starting TTL was above 60.
            Assert.Empty(particles);
        }
    }
}
