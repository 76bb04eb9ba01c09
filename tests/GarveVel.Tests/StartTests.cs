/*
 * Two xUnit tests drive a Gra harness: they wait on conditions, feed keys and touches at positions
 * read from its fields by name through Pole, step frames with Klatki, then check the shared static
 * GameState.stateGame. The first test runs two sessions over one katalog directory, so a nick
 * saved in the first must be loaded by the second.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace GarveVel.Tests
{
    public class StartTests
    {
        [Fact]
        public void IntroLeadsToTheNickScreenFirstAndToTheMenuOnceANickIsSaved()
        {
            string katalog;
            using (Gra g = new Gra())
            {
                // Kept so that the second session can be opened over the same saved data.
                katalog = g.katalog;
                Assert.Equal(GameState.StateGame.Intro, GameState.stateGame);
                g.Czekaj(() => GameState.stateGame != GameState.StateGame.Intro);
                Assert.Equal(GameState.StateGame.SetAvatar, GameState.stateGame);

                // With no nick typed yet, cancelling must keep the nick screen open.
                g.Rog(g.Pole<Vector2>("buttonAnuluj1"));
                Assert.Equal(GameState.StateGame.SetAvatar, GameState.stateGame);

                g.Klawisz(3, "O");
                g.Klawisz(3, "L");
                g.Klawisz(3, "X");
                // Twelve characters are offered: "<" removes the X and the name stops at ten,
                // giving OLA plus seven B.
                g.Klawisz(3, "<");
                g.Klawisz(3, "A");
                for (int i = 0; i < 9; i++)
                {
                    g.Klawisz(3, "B");
                }
                Assert.Equal("OLABBBBBBB", g.Pole<string>("setAvatarName"));
                g.Rog(g.Pole<Vector2>("buttonTab2"));
                g.Klatki(1);
                // Avatar index 4 is read back in the second session as ktAv 5.
                g.Dotknij(g.Pole<Vector2[]>("buttonAv")[4] + new Vector2(60, 60));
                g.Rog(g.Pole<Vector2>("buttonAnuluj1"));
                Assert.Equal(GameState.StateGame.MainMenu, GameState.stateGame);
            }

            using (Gra g = new Gra(katalog))
            {
                g.Czekaj(() => GameState.stateGame != GameState.StateGame.Intro);
                Assert.Equal(GameState.StateGame.MainMenu, GameState.stateGame);
                Tools.Hero hero = g.Pole<Tools.Hero>("heroAttr");
                Assert.Equal("OLABBBBBBB", hero.name);
                Assert.Equal(5, hero.ktAv);
                Assert.Equal(0, hero.sexAv);
            }
        }

        [Fact]
        public void BackButtonAsksFirstThenLeavesAGameAndThenQuits()
        {
            using Gra g = Gra.ZNickiem();
            g.Dotknij(g.Pole<Vector2>("button2"));
            Assert.Equal(GameState.StateGame.GoracyTelefon, GameState.stateGame);

            // Each simulated back press is given one frame before a confirm button is tapped.
            g.Level.cButtonBackPress = true;
            g.Klatki(1);
            g.Dotknij(g.Pole<Rectangle>("buttonConfirmNo"));
            Assert.False(g.Level.cButtonBackPress);
            Assert.Equal(GameState.StateGame.GoracyTelefon, GameState.stateGame);

            g.Level.cButtonBackPress = true;
            g.Klatki(1);
            g.Dotknij(g.Pole<Rectangle>("buttonConfirmOk"));
            Assert.Equal(GameState.StateGame.MainMenu, GameState.stateGame);

            // From the main menu a confirmed back press quits, and a few more frames let the game
            // close.
            g.Level.cButtonBackPress = true;
            g.Klatki(1);
            g.Dotknij(g.Pole<Rectangle>("buttonConfirmOk"));
            Assert.Equal(GameState.StateGame.Exit, GameState.stateGame);
            g.Klatki(3);
            Assert.True(g.zamknieta);
        }
    }
}
