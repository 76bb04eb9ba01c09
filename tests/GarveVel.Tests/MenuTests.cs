/*
 * Tests of the menu paths through Gra. They cover the hot-phone player list, kept across a restart
 * in the same save folder; the world tour, its city progress and level change; the options, whose
 * sound, music, rating, language and nick end up in hero.json; and the rate prompt after the fifth
 * game. Pages the game opens are caught by an xdg-open script put first on PATH, which appends
 * each address to a file that Otwarta polls.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace GarveVel.Tests
{
    public class MenuTests
    {
        [Fact]
        public void HotPhoneKeepsItsPlayersAndPassesTurnsToThePodium()
        {
            string katalog;
            // A first game creates the save folder; a second Gra on the same folder below checks
            // what was kept.
            using (Gra g = Gra.ZNickiem())
            {
                katalog = g.katalog;
                g.Dotknij(g.Pole<Vector2>("button3"));
                Assert.Single(g.Pole<ArrayList>("telefonGracze"));
                // With the user alone, forward leaves the player choice open.
                g.Rog(g.Pole<Vector2>("buttonAnuluj1"));
                Assert.Equal(GameState.StateGame.WyborGraczy, GameState.stateGame);

                foreach (string nick in new[] { "B", "C", "D" })
                {
                    g.DodajGracza(nick);
                }
                Assert.Equal(new[] { "A", "B", "C", "D" }, g.Pole<ArrayList>("telefonGracze").Cast<Tools.Gracz>().Select(p => p.imie));
                // Tapping a filled slot removes that player, here B, and the later ones move up.
                g.Dotknij(g.Pole<Rectangle[]>("buttonWybGracz")[1]);
                Assert.Equal(new[] { "A", "C", "D" }, g.Pole<ArrayList>("telefonGracze").Cast<Tools.Gracz>().Select(p => p.imie));

                g.Rog(g.Pole<Vector2>("buttonAnuluj1"));
                Assert.Equal(GameState.StateGame.GoracyTelefon, GameState.stateGame);
                g.Klatki(1);
                // A pass hands the turn to the next player within the same round.
                g.Rog(g.Pole<Vector2>("buttonPass"));
                g.Czekaj(() => FazaState.state == FazaState.State.WyborAkcji);
                Assert.Equal(1, g.Pole<int>("telefonKtGracz"));
                Assert.Equal(0, g.Pole<int>("ktRunda"));
                g.PasujDoPodium();
                Assert.Equal(3, g.Pole<int>("ktRunda"));
                // Few games have been played, so the rate prompt stays off.
                Assert.False(g.Pole<bool>("cButtonRate"));
            }

            using (Gra g = new Gra(katalog))
            {
                g.Czekaj(() => GameState.stateGame == GameState.StateGame.MainMenu);
                g.Klatki(1);
                g.Dotknij(g.Pole<Vector2>("button3"));
                // The reopened folder brings back the list as it was left.
                Assert.Equal(new[] { "A", "C", "D" }, g.Pole<ArrayList>("telefonGracze").Cast<Tools.Gracz>().Select(p => p.imie));
            }
        }

        [Fact]
        public void WorldTourPlaysATournamentAndAWinMovesToTheNextCity()
        {
            using Gra g = Gra.ZNickiem();
            g.Dotknij(g.Pole<Vector2>("button4"));
            Assert.Equal(GameState.StateGame.World, GameState.stateGame);
            // worldButtonBack returns to the menu without starting a game.
            g.Dotknij(g.Pole<Rectangle>("worldButtonBack"));
            Assert.Equal(GameState.StateGame.MainMenu, GameState.stateGame);

            g.Dotknij(g.Pole<Vector2>("button4"));
            g.Dotknij(g.Pole<Rectangle>("worldButtonGo"));
            Assert.Equal(GameState.StateGame.GoracyTelefon, GameState.stateGame);
            Assert.Equal(3, g.Pole<ArrayList>("telefonGracze").Count);
            // Round index 3, so only the last round is played.
            g.Ustaw("ktRunda", 3);
            g.GrajDoPodium();

            ArrayList gracze = g.Pole<ArrayList>("telefonGracze");
            Tools.Gracz ja = (Tools.Gracz)gracze[0];
            // The player is taken out, given a high maxScore and written back into the list, so
            // the user wins the city.
            ja.maxScore = 1000000;
            gracze[0] = ja;
            g.Klatki(1);
            g.Rog(g.Pole<Vector2>("buttonAnuluj1"));
            Assert.Equal(GameState.StateGame.World, GameState.stateGame);
            Assert.Equal(1, g.Pole<Tools.Hero>("heroAttr").sLevel);
            Assert.Contains("\"sLevel\":1,", g.Zapis("hero.json"));

            // after the 27th city the next level: its city names, in every language
            Tools.Hero hero = g.Pole<Tools.Hero>("heroAttr");
            hero.sLevel = 26;
            hero.level = 1;
            // For example, city index 26 at level 1: WorldNewLevel gives city 0, level 2 and
            // wLevel 2.
            g.Wywolaj("WorldNewLevel");
            Assert.Equal((0, 2, 2), (hero.sLevel, hero.level, hero.wLevel));
            g.Ustaw("language", "el");
            g.Wywolaj("Lokalizacja");
            g.Klatki(2);
            // The city names follow the level and language after a reload and two frames.
            Assert.Equal("Βερολίνο", g.Pole<string[]>("lng_world_city")[0]);
            Assert.Equal("Μόναχο", g.Pole<string[]>("lng_world_city")[10]);
        }
    
        // a stand-in xdg-open on PATH writes down the pages it is asked to open
        static string Strony()
        {
            string katalog = Path.Combine(Path.GetTempPath(), "garvevel-xdg-" + Guid.NewGuid());
            Directory.CreateDirectory(katalog);
            string skrypt = Path.Combine(katalog, "xdg-open");
            File.WriteAllText(skrypt, "#!/bin/sh\necho \"$1\" >> " + katalog + "/strony\n");
            File.SetUnixFileMode(skrypt, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            Environment.SetEnvironmentVariable("PATH", katalog + ":" + Environment.GetEnvironmentVariable("PATH"));
            return Path.Combine(katalog, "strony");
        }

        static void Otwarta(string strony, string adres)
        {
            Stopwatch s = Stopwatch.StartNew();
            // Polls every 50 ms, for up to 10 s, for a whole line holding the address, since the
            // page opens in another process.
            while (!(File.Exists(strony) && File.ReadAllText(strony).Contains(adres + "\n")))
            {
                Assert.True(s.Elapsed.TotalSeconds < 10, adres + " was not opened");
                System.Threading.Thread.Sleep(50);
            }
        }

        [Fact]
        public void OptionsLanguageAndLinksAreKeptAndOpened()
        {
            string strony = Strony();
            string katalog;
            using (Gra g = Gra.ZNickiem())
            {
                katalog = g.katalog;
                g.Rog(g.Pole<Vector2>("buttonPP"));
                Otwarta(strony, "https://studio.example/privacy");

                // A back press, then one frame, brings up the panel with buttonAli and
                // buttonConfirmNo.
                g.Level.cButtonBackPress = true;
                g.Klatki(1);
                g.Dotknij(g.Pole<Rectangle>("buttonAli"));
                Otwarta(strony, "https://play.google.com/store/apps/details?id=com.QUARENEX.CoolWords");
                g.Dotknij(g.Pole<Rectangle>("buttonConfirmNo"));

                g.Rog(g.Pole<Vector2>("buttonOpc"));
                Assert.True(g.Pole<bool>("cOpcje"));
                // Both toggles turn off and are saved at once as 0.
                g.Rog(g.Pole<Vector2>("buttonSfx"));
                g.Rog(g.Pole<Vector2>("buttonMus"));
                Assert.Contains("\"sfx\":0,\"music\":0", g.Zapis("hero.json"));
                g.Rog(g.Pole<Vector2>("buttonOcena"));
                Otwarta(strony, "https://play.google.com/store/apps/details?id=com.QUARENEX.GarveVel");
                Assert.Contains("\"cOpinia\":1,", g.Zapis("hero.json"));
                // buttonAli already opened the same page, so the file is cleared to show that
                // buttonMilion opens it anew.
                File.Delete(strony);
                g.Rog(g.Pole<Vector2>("buttonMilion"));
                Otwarta(strony, "https://play.google.com/store/apps/details?id=com.QUARENEX.CoolWords");

                // every language button: its texts, keyboards and puzzles, saved
                string[] jezyki = { "pl", "en", "bg", "hr", "cs", "da", "fi", "el", "es", "de", "pt", "ru", "ro", "sk", "tr", "hu", "it" };
                // Reversed so Polish comes last, which the TRENING check and the restart below
                // rely on.
                foreach (string jezyk in jezyki.Reverse())
                {
                    g.Rog(g.Pole<Vector2>("buttonLang"));
                    Assert.True(g.Pole<bool>("cLanguage"));
                    ButtonLang przycisk = g.Pole<ButtonLang[]>("buttonChLang").Single(b => b.js == jezyk);
                    // Language buttons are hit at their x, y corner plus 3 px; choosing one
                    // returns to the options.
                    g.Dotknij(new Vector2(przycisk.x + 3, przycisk.y + 3));
                    Assert.True(g.Pole<bool>("cOpcje"));
                    Assert.Equal(jezyk, g.Pole<string>("language"));
                    Assert.Contains("\"language\":\"" + jezyk + "\"", g.Zapis("hero.json"));
                    string litery = g.Pole<string>("spolgloski") + g.Pole<string>("samogloski");
                    Assert.All(g.Pole<string>("aktHaslo").Where(c => c != '#' && c != '|'), c => Assert.Contains(c, litery));
                    Assert.Equal(litery.Length + 1, g.Pole<ArrayList>("alKeys_3").Count);
                }
                Assert.Equal("TRENING", g.Pole<string>("lng_trening"));

                g.Rog(g.Pole<Vector2>("buttonNick"));
                Assert.Equal(GameState.StateGame.SetAvatar, GameState.stateGame);
                // Ł exists on the Polish keyboard 3, and the nick screen adds it to the saved A,
                // giving AŁ.
                g.Klawisz(3, "Ł");
                g.Rog(g.Pole<Vector2>("buttonAnuluj1"));
                Assert.Equal(GameState.StateGame.MainMenu, GameState.stateGame);
            }

            using (Gra g = new Gra(katalog))
            {
                g.Czekaj(() => GameState.stateGame == GameState.StateGame.MainMenu);
                Tools.Hero hero = g.Pole<Tools.Hero>("heroAttr");
                // The restart brings back the nick, both toggles and the Polish texts.
                Assert.Equal(("AŁ", 0, 0, "pl"), (hero.name, hero.sfx, hero.music, g.Pole<string>("language")));
                Assert.Equal("TURNIEJ", g.Pole<string>("lng_turniej"));
            }
        }

        [Fact]
        public void AfterTheFifthGameTheRatePromptComesOnce()
        {
            string strony = Strony();
            using Gra g = Gra.ZNickiem();
            // Four games are already played, so the one finished next is the fifth and brings the
            // prompt.
            g.Pole<Tools.Hero>("heroAttr").ktGra = 4;
            g.GoracyTelefon("B");
            g.PasujDoPodium();
            Assert.True(g.Pole<bool>("cButtonRate"));
            g.Klatki(1);
            // No closes the prompt, marks cOpinia and opens no page.
            g.Dotknij(g.Pole<Rectangle>("buttonConfirmNo"));
            Assert.False(g.Pole<bool>("cButtonRate"));
            Assert.Contains("\"cOpinia\":1,", g.Zapis("hero.json"));
            Assert.False(File.Exists(strony));

            g.Rog(g.Pole<Vector2>("buttonAnuluj1"));
            g.GoracyTelefon();
            g.PasujDoPodium();
            // With cOpinia set, the prompt does not come again.
            Assert.False(g.Pole<bool>("cButtonRate"));

            // Clearing cOpinia brings the prompt back, and OK opens the rating page.
            g.Pole<Tools.Hero>("heroAttr").cOpinia = 0;
            g.Rog(g.Pole<Vector2>("buttonAnuluj1"));
            g.GoracyTelefon();
            g.PasujDoPodium();
            Assert.True(g.Pole<bool>("cButtonRate"));
            g.Klatki(1);
            g.Dotknij(g.Pole<Rectangle>("buttonConfirmOk"));
            Otwarta(strony, "https://play.google.com/store/apps/details?id=com.GarveVel");
            Assert.False(g.Pole<bool>("cButtonRate"));
        }
    }
}
