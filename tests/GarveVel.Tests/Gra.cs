/*
 * Runs the real GarveVelGame one frame at a time for xUnit tests. Touches go in through
 * GarveVelGame.Dotyk, and GameLevel's non-public fields and methods are read or written by
 * reflection. Each Gra points XDG_DATA_HOME at its own folder, so saves land there, and a second
 * Gra on the same folder sees them as a restart. The game's phase lives in the static
 * GameState.stateGame and FazaState.state, shared by every instance, which is why the assembly
 * turns off parallel tests. Dotknij and Klawisz make taps, Zakrec spins, and the turn helpers wait
 * on phase changes with wall-clock timeouts.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace GarveVel.Tests
{
    // The program's own game in its window, driven frame by frame, with taps where the game's buttons are.
    class Gra : IDisposable
    {
        public GarveVelGame game;
        public string katalog;
        /// <summary>
        /// Set by the game's Exiting event; Klatki stops running frames once it is true.
        /// </summary>
        public bool zamknieta;

        public Gra(string katalog = null)
        {
            // Without a folder, a new unique one under the temp path gives a first start. Passing
            // an earlier Gra's katalog reopens its saves.
            this.katalog = katalog ?? Path.Combine(Path.GetTempPath(), "garvevel-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", this.katalog);
            // Java.Util.Locale reads this culture, so the system language the game sees is the
            // same on every machine.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("en");
            game = new GarveVelGame();
            // Variable step, with elapsed time capped at 17 ms, so one RunOneFrame advances game
            // time by at most about one 60 Hz frame however slow the test is. Timeouts are
            // therefore measured with a Stopwatch.
            game.IsFixedTimeStep = false;
            game.MaxElapsedTime = TimeSpan.FromMilliseconds(17);
            game.Exiting += (s, e) => zamknieta = true;
            // One frame up front, so the game has started and Level is set before a test reads it.
            game.RunOneFrame();
        }

        public GameLevel Level => game.gameLevel;

        public T Pole<T>(string nazwa) => (T)typeof(GameLevel).GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Level);

        public void Ustaw(string nazwa, object wartosc) => typeof(GameLevel).GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(Level, wartosc);

        public object Wywolaj(string nazwa, params object[] argumenty) => typeof(GameLevel).GetMethod(nazwa, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Level, argumenty);

        public void Klatki(int ile)
        {
            for (int i = 0; i < ile && !zamknieta; i++)
            {
                game.RunOneFrame();
            }
        }

        /// <summary>
        /// Runs one frame per check until the condition holds. After the given seconds of real time
        /// it throws, with both state values in the message.
        /// </summary>
        public void Czekaj(Func<bool> warunek, double sekundy = 20)
        {
            Stopwatch s = Stopwatch.StartNew();
            while (!warunek())
            {
                if (s.Elapsed.TotalSeconds > sekundy)
                {
                    throw new TimeoutException("the game did not get there in " + sekundy + " s: " + GameState.stateGame + " " + FazaState.state);
                }
                Klatki(1);
            }
        }

        /// <summary>
        /// Press, an optional Moved for a held touch, and release, each followed by its own frame
        /// so the game sees every state. That makes two frames, or three when held.
        /// </summary>
        public void Dotknij(Vector2 p, bool przytrzymany = false)
        {
            GarveVelGame.Dotyk(TouchLocationState.Pressed, p);
            Klatki(1);
            if (przytrzymany)
            {
                GarveVelGame.Dotyk(TouchLocationState.Moved, p);
                Klatki(1);
            }
            GarveVelGame.Dotyk(TouchLocationState.Released, p);
            Klatki(1);
        }

        public void Dotknij(Rectangle r) => Dotknij(r.Center.ToVector2());

        // the nick screen of a first start: a letter and FORWARD lead to the menu
        public static Gra ZNickiem(string katalog = null)
        {
            Gra g = new Gra(katalog);
            g.Czekaj(() => GameState.stateGame == GameState.StateGame.SetAvatar);
            g.Klawisz(3, "A");
            g.Rog(g.Pole<Vector2>("buttonAnuluj1"));
            g.Czekaj(() => GameState.stateGame == GameState.StateGame.MainMenu);
            g.Klatki(1);
            return g;
        }

        public void Rog(Vector2 lewyGorny) => Dotknij(lewyGorny + new Vector2(3, 3));

        /// <summary>
        /// Keyboard kt is alKeys_1, alKeys_2 or alKeys_3, used here for consonants, vowels and the
        /// full keyboard. The key must equal the whole string, so only single keys can be typed.
        /// </summary>
        public void Klawisz(int kt, string litera)
        {
            foreach (Key k in Pole<System.Collections.ArrayList>("alKeys_" + kt))
            {
                if (k.key == litera)
                {
                    Dotknij(k.position + new Vector2(3, 3));
                    return;
                }
            }
            throw new ArgumentException("no key " + litera);
        }

        public Tools.Gracz Gracz => (Tools.Gracz)Pole<System.Collections.ArrayList>("telefonGracze")[Pole<int>("telefonKtGracz")];

        /// <summary>
        /// The wheel value under the pointer: koloKasa indexed by round, then by wheel position.
        /// </summary>
        public int Kasa => Pole<int[][]>("koloKasa")[Pole<int>("ktRunda")][Pole<int>("ktKoloPos")];

        // at the user's turn: SPIN, taps, then a drag to the right across the wheel; waits until the wheel has stopped
        // and gone down
        public void Zakrec()
        {
            // Waits up to 120 s, since computer players may take their turns first.
            Czekaj(() => FazaState.state == FazaState.State.WyborAkcji && Gracz.gracz == Tools.RodzajGracza.user, 120);
            int kto = Pole<int>("telefonKtGracz");
            Dotknij(Pole<Vector2>("button2"));
            Czekaj(() => FazaState.state == FazaState.State.Kreciol);
            // taps leave the wheel standing: a short one, on the first spin and after one, then two held side by side
            Dotknij(new Vector2(50, 700));
            Dotknij(new Vector2(50, 700), true);
            Dotknij(new Vector2(200, 700), true);
            Assert.Equal(0f, Pole<float>("kreciol"));
            GarveVelGame.Dotyk(TouchLocationState.Pressed, new Vector2(50, 700));
            Klatki(1);
            // Eleven Moved points from x 80 to x 480 in 40 px steps, one frame each.
            for (int x = 80; x <= 480; x += 40)
            {
                GarveVelGame.Dotyk(TouchLocationState.Moved, new Vector2(x, 700));
                Klatki(1);
            }
            GarveVelGame.Dotyk(TouchLocationState.Released, new Vector2(480, 700));
            Klatki(1);
            Czekaj(() => FazaState.state == FazaState.State.Spolgloska || FazaState.state == FazaState.State.WyborAkcji || Pole<int>("telefonKtGracz") != kto);
        }

        /// <summary>
        /// Returns the letters of the argument that the puzzle has but the board does not show yet,
        /// in argument order. For example, aktHaslo KOT with ukrHaslo "K  " and the argument KTS
        /// gives T.
        /// </summary>
        public string Brakujace(string litery)
        {
            string wynik = "";
            foreach (char c in litery)
            {
                if (Pole<string>("aktHaslo").IndexOf(c) > -1 && Pole<string>("ukrHaslo").IndexOf(c) < 0)
                {
                    wynik += c;
                }
            }
            return wynik;
        }

        // spins until the wheel gives money, then picks a consonant the puzzle does not have
        public string ZlaSpolgloska()
        {
            do
            {
                Zakrec();
            }
            while (FazaState.state != FazaState.State.Spolgloska);
            // The first consonant, in spolgloski order, that is absent from the puzzle; First
            // throws if the puzzle has them all.
            string zla = Pole<string>("spolgloski").First(c => Pole<string>("aktHaslo").IndexOf(c) < 0).ToString();
            Klawisz(1, zla);
            return zla;
        }

        // spins once; if the wheel gives money, picks a consonant of the puzzle; false: the turn was lost
        public bool TrafSpolgloske()
        {
            Zakrec();
            if (FazaState.state != FazaState.State.Spolgloska)
            {
                return false;
            }
            Klawisz(1, Brakujace(Pole<string>("spolgloski"))[0].ToString());
            Czekaj(() => FazaState.state == FazaState.State.WyborAkcji || FazaState.state == FazaState.State.Automat || FazaState.state == FazaState.State.Pauza && Pole<int>("telefonKtGracz") != 0);
            return true;
        }

        // SOLVE, the given letters into the empty cells, FORWARD
        public void Rozwiaz(string litery)
        {
            Dotknij(Pole<Vector2>("button3"));
            // Checked right after the tap, so a consonant must already be found
            // (odgadnietaSpolgloska or brakSpolglosek).
            Assert.Equal(FazaState.State.Rozwiazanie, FazaState.state);
            Klatki(1);
            foreach (char c in litery)
            {
                Klawisz(3, c.ToString());
            }
            Rog(Pole<Vector2>("buttonAnuluj1"));
        }

        /// <summary>
        /// Returns the hidden letters in board order, which is exactly what Rozwiaz types. For
        /// example, aktHaslo KOT with ukrHaslo "K T" gives O.
        /// </summary>
        public string Rozwiazanie()
        {
            string wynik = "";
            for (int i = 0; i < Pole<string>("aktHaslo").Length; i++)
            {
                if (Pole<string>("ukrHaslo")[i] == ' ')
                {
                    wynik += Pole<string>("aktHaslo")[i];
                }
            }
            return wynik;
        }

        // plays the user's turns (a consonant, then the solution) until the podium; the computers play theirs,
        // counted in frames
        public int GrajDoPodium()
        {
            // Counts the frames in which a computer player holds the turn; the podium must come
            // within 4 minutes.
            int komputer = 0;
            Stopwatch s = Stopwatch.StartNew();
            while (FazaState.state != FazaState.State.Podium)
            {
                Assert.True(s.Elapsed.TotalMinutes < 4, "no podium: " + FazaState.state);
                if (FazaState.state == FazaState.State.WyborAkcji && Gracz.gracz == Tools.RodzajGracza.user)
                {
                    if (Pole<bool>("odgadnietaSpolgloska") || Pole<bool>("brakSpolglosek"))
                    {
                        Rozwiaz(Rozwiazanie());
                    }
                    else
                    {
                        TrafSpolgloske();
                    }
                }
                if (Gracz.gracz == Tools.RodzajGracza.komputer)
                {
                    komputer++;
                }
                Klatki(1);
            }
            return komputer;
        }

        // hot phone from the menu: the saved players, the given ones added, FORWARD
        public void GoracyTelefon(params string[] nowi)
        {
            Dotknij(Pole<Vector2>("button3"));
            Assert.Equal(GameState.StateGame.WyborGraczy, GameState.stateGame);
            foreach (string nick in nowi)
            {
                DodajGracza(nick);
            }
            Rog(Pole<Vector2>("buttonAnuluj1"));
        }

        // the first empty place of the hot-phone list, a nick, FORWARD
        public void DodajGracza(string nick)
        {
            // Slot index telefonGracze.Count is the first empty place. The nick goes in as one
            // key, so it must be a single letter.
            Dotknij(Pole<Rectangle[]>("buttonWybGracz")[Pole<System.Collections.ArrayList>("telefonGracze").Count]);
            Assert.Equal(FazaState.State.WyborGraczy, FazaState.state);
            Klawisz(3, nick);
            Rog(Pole<Vector2>("buttonAnuluj1"));
            Assert.Equal(FazaState.State.Undefined, FazaState.state);
        }

        // everybody passes, round after round, to the podium
        public void PasujDoPodium()
        {
            Assert.Equal(GameState.StateGame.GoracyTelefon, GameState.stateGame);
            while (FazaState.state != FazaState.State.Podium)
            {
                Rog(Pole<Vector2>("buttonPass"));
                Czekaj(() => FazaState.state == FazaState.State.WyborAkcji || FazaState.state == FazaState.State.Podium);
                Klatki(1);
            }
        }

        public string Zapis(string plik) => File.ReadAllText(Path.Combine(katalog, "GarveVel", plik));

        public void Dispose()
        {
            // Only the game is disposed; the folder stays, so another Gra can reopen it.
            game.Dispose();
        }
    }
}
