/*
 * End-to-end tests of a game through Gra. They cover the training rules from a wrong consonant to
 * the podium, a tournament in which two computer players take turns, and the loading of each
 * language's texts, keyboards and puzzles. Each test starts its own game in a fresh save folder,
 * drives it by taps and reaches private state by reflection.
 */
using System;
using System.Collections;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace GarveVel.Tests
{
    public class GraTests
    {
        [Fact]
        public void TrainingGoesThroughFourRoundsToThePodium()
        {
            using Gra g = Gra.ZNickiem();
            // From the menu, button2 starts training in GoracyTelefon at the action choice.
            g.Dotknij(g.Pole<Vector2>("button2"));
            Assert.Equal(GameState.StateGame.GoracyTelefon, GameState.stateGame);
            Assert.Equal(FazaState.State.WyborAkcji, FazaState.state);

            // no vowel and no solving before a consonant is found
            g.Dotknij(g.Pole<Vector2>("button1"));
            g.Dotknij(g.Pole<Vector2>("button3"));
            Assert.Equal(FazaState.State.WyborAkcji, FazaState.state);

            // a wrong consonant: counted as chosen, nothing shown, no money
            string zla = g.ZlaSpolgloska();
            g.Czekaj(() => FazaState.state == FazaState.State.WyborAkcji);
            Assert.Contains(zla, g.Pole<string>("wybraneLitery"));
            Assert.DoesNotContain(zla, g.Pole<string>("ukrHaslo"));
            // In training, a wrong consonant keeps the turn with the user and the score at 0.
            Assert.Equal(0, g.Gracz.score);

            // a right consonant: shown in every cell, wheel value times the cells
            int kasa;
            string litera;
            // Kasa is read right after each spin, while the wheel still points at the value; only
            // the spin that leads to a consonant pick counts.
            do
            {
                g.Zakrec();
                kasa = g.Kasa;
                litera = g.Brakujace(g.Pole<string>("spolgloski")).FirstOrDefault().ToString();
            }
            while (FazaState.state != FazaState.State.Spolgloska);
            int ile = g.Pole<string>("aktHaslo").Count(c => c.ToString() == litera);
            int przed = g.Gracz.score;
            g.Klawisz(1, litera);
            g.Czekaj(() => FazaState.state == FazaState.State.WyborAkcji);
            // For example, a wheel value of 500 and a letter in two cells add 1000.
            Assert.Equal(przed + kasa * ile, g.Gracz.score);
            Assert.Equal(ile, g.Pole<string>("ukrHaslo").Count(c => c.ToString() == litera));

            // a vowel costs 200: refused under it
            while (g.Gracz.score < 200)
            {
                g.Dotknij(g.Pole<Vector2>("button1"));
                Assert.Equal(FazaState.State.WyborAkcji, FazaState.state);
                g.TrafSpolgloske();
            }
            string samogloska = g.Brakujace(g.Pole<string>("samogloski"));
            // Skipped when every vowel of the puzzle is already shown.
            if (samogloska != "")
            {
                przed = g.Gracz.score;
                g.Dotknij(g.Pole<Vector2>("button1"));
                Assert.Equal(FazaState.State.Samogloska, FazaState.state);
                g.Klatki(1);
                g.Klawisz(2, samogloska[0].ToString());
                g.Czekaj(() => FazaState.state == FazaState.State.WyborAkcji);
                Assert.Equal(przed - 200, g.Gracz.score);
                Assert.Contains(samogloska[0], g.Pole<string>("ukrHaslo"));
            }

            // a wrong solution puts the board back
            while (!g.Pole<bool>("odgadnietaSpolgloska") && !g.Pole<bool>("brakSpolglosek"))
            {
                g.TrafSpolgloske();
            }
            string plansza = g.Pole<string>("ukrHaslo");
            // A consonant that is neither in the puzzle nor picked before, repeated into every
            // hidden cell, is surely wrong.
            string zlaOdpowiedz = g.Pole<string>("spolgloski").First(c => g.Pole<string>("aktHaslo").IndexOf(c) < 0 && g.Pole<string>("wybraneLitery").IndexOf(c) < 0).ToString();
            g.Rozwiaz(string.Concat(Enumerable.Repeat(zlaOdpowiedz, g.Rozwiazanie().Length)));
            Assert.Equal(FazaState.State.WyborAkcji, FazaState.state);
            Assert.Equal(plansza, g.Pole<string>("ukrHaslo"));

            // right solutions, round after round
            for (int runda = 0; runda < 4; runda++)
            {
                // Rounds run from 0 to 3, and solving round 3 brings the podium instead of the
                // action choice.
                Assert.Equal(runda, g.Pole<int>("ktRunda"));
                while (!g.Pole<bool>("odgadnietaSpolgloska") && !g.Pole<bool>("brakSpolglosek"))
                {
                    g.TrafSpolgloske();
                }
                g.Rozwiaz(g.Rozwiazanie());
                Assert.Equal(g.Pole<string>("aktHaslo"), g.Pole<string>("ukrHaslo"));
                g.Czekaj(() => FazaState.state == FazaState.State.WyborAkcji || FazaState.state == FazaState.State.Podium);
            }
            Assert.Equal(FazaState.State.Podium, FazaState.state);
            // The finished game is counted in the saved hero file.
            Assert.Contains("\"ktGra\":1", g.Zapis("hero.json"));

            g.Klatki(1);
            g.Rog(g.Pole<Vector2>("buttonAnuluj1"));
            Assert.Equal(GameState.StateGame.MainMenu, GameState.stateGame);
        }

        [Fact]
        public void InATournamentTheComputerPlayersTakeTheirTurnsToThePodium()
        {
            using Gra g = Gra.ZNickiem();
            g.Dotknij(g.Pole<Vector2>("button1"));
            ArrayList gracze = g.Pole<ArrayList>("telefonGracze");
            Assert.Equal(3, gracze.Count);
            Assert.Equal(Tools.RodzajGracza.user, ((Tools.Gracz)gracze[0]).gracz);
            Assert.Equal(Tools.RodzajGracza.komputer, ((Tools.Gracz)gracze[1]).gracz);
            Assert.Equal(Tools.RodzajGracza.komputer, ((Tools.Gracz)gracze[2]).gracz);

            // a wrong consonant passes the turn to the next player, a computer
            g.ZlaSpolgloska();
            // The turn goes to index 1, the first computer player.
            g.Czekaj(() => g.Pole<int>("telefonKtGracz") != 0);
            Assert.Equal(1, g.Pole<int>("telefonKtGracz"));

            Assert.True(g.GrajDoPodium() > 0);
            // The podium comes after round index 3.
            Assert.Equal(3, g.Pole<int>("ktRunda"));

            // a computer with no consonant left to pick, right or wrong, passes the turn
            g.Ustaw("wybraneLitery", g.Pole<string>("spolgloski"));
            g.Ustaw("telefonKtGracz", 1);
            g.Wywolaj("AutomatPoprawnaSpolgloska");
            Assert.Equal(2, g.Pole<int>("telefonKtGracz"));

            // the tables of the harder computers: with half of the letters shown they sometimes solve
            foreach (int kt in new[] { 1, 2 })
            {
                // ObliczBot's result varies between calls, so 100 calls must give at least one
                // true.
                Assert.Contains(true, Enumerable.Range(0, 100).Select(i => (bool)g.Wywolaj("ObliczBot", kt, 50f, 5)));
            }
        }

        [Theory]
        [InlineData("pl", "TRENING")]
        [InlineData("el", "ΕΚΠΑΙΔΕΥΣΗ")]
        [InlineData("ru", "ТРЕНИРОВКА")]
        [InlineData("hr", "TRENING")]
        public void ALanguageLoadsItsTextsKeyboardsAndPuzzles(string jezyk, string trening)
        {
            using Gra g = new Gra();
            g.Klatki(1);
            // Changing language takes a call to Lokalizacja, which reloads texts, letters,
            // keyboards and puzzles.
            g.Ustaw("language", jezyk);
            g.Wywolaj("Lokalizacja");
            Assert.Equal(trening, g.Pole<string>("lng_trening"));
            string litery = g.Pole<string>("spolgloski") + g.Pole<string>("samogloski");
            string klawiatura = string.Concat(g.Pole<ArrayList>("alKeys_3").Cast<Key>().Select(k => k.key));
            // Keyboard 3 has one key more than the letters of the language.
            Assert.Equal(litery.Length + 1, klawiatura.Length);
            string[] pytania = g.Pole<string[]>("alPytania");
            Assert.True(pytania.Length >= 6);
            for (int i = 0; i < pytania.Length; i++)
            {
                // Each puzzle index is prepared in turn. Each must have a question, and every
                // character other than '#' and '|' must be a letter on keyboard 3.
                g.Pole<Tools.Hero>("heroAttr").ktHaslo = i;
                g.Wywolaj("PrzygotowaniaHasla");
                string haslo = g.Pole<string>("aktHaslo");
                Assert.NotEqual("", g.Pole<string>("pytanieText"));
                Assert.All(haslo.Where(c => c != '#' && c != '|'), c => { Assert.Contains(c, litery); Assert.Contains(c, klawiatura); });
            }
        }
    }
}
