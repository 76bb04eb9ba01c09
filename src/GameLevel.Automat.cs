/*
 * Runs the computer player's letter picks and phrase solving in a level, and also handles music
 * and level progress. Each letter method builds a list of candidate letters by comparing the
 * phrase (aktHaslo) with the revealed text (ukrHaslo) and the used letters (wybraneLitery). It
 * then picks one at random, checks it, and moves the shared FazaState into Pauza. nextState
 * records whether the computer keeps its turn or gives it up. When no candidate exists, the
 * consonant and vowel methods fall back to each other or to ZmianaGraczaAutomat. WorldNewLevel
 * advances the progress counters in heroAttr and passes them to Tools.SaveGame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarveVel
{
    partial class GameLevel : DrawableGameComponent
    {
        /// <summary>
        /// Picks a consonant that is in the phrase but not yet revealed or chosen; if none is left,
        /// the turn passes through ZmianaGraczaAutomat.
        /// </summary>
        private void AutomatPoprawnaSpolgloska()
        {
            int t;
            List<string> l = new List<string>();
            for (t = 0; t < aktHaslo.Length; t++)
            {
                // A letter is added once for each time it occurs in aktHaslo, so repeated letters
                // are more likely to be drawn; for example, in "KOT KOT" the K goes into the list
                // twice.
                if (ukrHaslo.IndexOf(aktHaslo[t]) < 0 && wybraneLitery.IndexOf(aktHaslo[t]) < 0 && spolgloski.IndexOf(aktHaslo[t]) > -1 && aktHaslo.IndexOf(aktHaslo[t]) > -1) l.Add(aktHaslo[t].ToString());
            }
            if (l.Count > 0)
            {
                string s = l[new Random().Next(0, l.Count)];
                SprawdzSpolgloske(s);
                automatLitera = s;
                // nextState Automat means the computer moves again once the pause ends.
                nextState = FazaState.State.Automat;
                zliPauza = 0;
                automatWyswietlWynik = true;
                cWyswietlicWynik2 = true;
                odgadnietaSpolgloska = true;
                FazaState.state = FazaState.State.Pauza;
            }
            else
            {
                ZmianaGraczaAutomat();
            }
        }

        /// <summary>
        /// Picks a consonant that is not in the phrase, so the guess misses and nextState hands the
        /// turn over.
        /// </summary>
        private void AutomatNiepoprawnaSpolgloska()
        {
            int t;
            List<string> l = new List<string>();
            for (t = 0; t < spolgloski.Length; t++)
            {
                if (ukrHaslo.IndexOf(spolgloski[t]) < 0 && wybraneLitery.IndexOf(spolgloski[t]) < 0 && spolgloski.IndexOf(spolgloski[t]) > -1 && aktHaslo.IndexOf(spolgloski[t]) < 0) l.Add(spolgloski[t].ToString());
            }
            if (l.Count > 0)
            {
                string s = l[new Random().Next(0, l.Count)];
                SprawdzSpolgloske(s);
                automatLitera = s;
                cWyswietlicWynik2 = true;
                nextState = FazaState.State.AutomatZmianaGracza;
                zliPauza = 0;
                automatWyswietlWynik = true;
                cWyswietlicWynik2 = true;
                FazaState.state = FazaState.State.Pauza;
            }
            else
            {
                // With every missing consonant already used, it falls back to a correct consonant,
                // and that method ends the turn if none remains either.
                AutomatPoprawnaSpolgloska();
            }
        }

        /// <summary>
        /// Vowel version of the correct pick; automatKasa is set to -200 before the search, so it
        /// stays set even when the method falls through to a wrong vowel.
        /// </summary>
        private void AutomatPoprawnaSamogloska()
        {
            automatKasa = -200;
            int t;
            List<string> l = new List<string>();
            for (t = 0; t < aktHaslo.Length; t++)
            {
                if (ukrHaslo.IndexOf(aktHaslo[t]) < 0 && wybraneLitery.IndexOf(aktHaslo[t]) < 0 && samogloski.IndexOf(aktHaslo[t]) > -1 && aktHaslo.IndexOf(aktHaslo[t]) > -1) l.Add(aktHaslo[t].ToString());
            }
            if (l.Count > 0)
            {
                string s = l[new Random().Next(0, l.Count)];
                SprawdzSamogloske(s);
                automatLitera = s;
                nextState = FazaState.State.Automat;
                zliPauza = 0;
                automatWyswietlWynik = true;
                cWyswietlicWynik2 = true;
                odgadnietaSpolgloska = true;
                FazaState.state = FazaState.State.Pauza;
            }
            else
            {
                // With no unrevealed vowel from the phrase left, it tries a vowel that is not in
                // the phrase.
                AutomatNiepoprawnaSamogloska();
            }
        }

        /// <summary>
        /// Picks a vowel that is not in the phrase and hands the turn over; it calls
        /// ZmianaGraczaAutomat when no such vowel is unused.
        /// </summary>
        private void AutomatNiepoprawnaSamogloska()
        {
            automatKasa = -200;
            int t;
            List<string> l = new List<string>();
            for (t = 0; t < samogloski.Length; t++)
            {
                if (ukrHaslo.IndexOf(samogloski[t]) < 0 && wybraneLitery.IndexOf(samogloski[t]) < 0 && samogloski.IndexOf(samogloski[t]) > -1 && aktHaslo.IndexOf(samogloski[t]) < 0) l.Add(samogloski[t].ToString());
            }
            if (l.Count > 0)
            {
                string s = l[new Random().Next(0, l.Count)];
                SprawdzSamogloske(s);
                automatLitera = s;
                cWyswietlicWynik2 = true;
                nextState = FazaState.State.AutomatZmianaGracza;
                zliPauza = 0;
                automatWyswietlWynik = true;
                cWyswietlicWynik2 = true;
                FazaState.state = FazaState.State.Pauza;
            }
            else
            {
                ZmianaGraczaAutomat();
            }
        }

        private void AutomatOdgadywanieHasla()
        {
            // Reveals the whole phrase by copying it into the displayed text.
            ukrHaslo = aktHaslo;
            // Rounds before round 3 show the solved state and set nextAutomat; from round 3 on,
            // EndRund is called instead.
            if (ktRunda < 3)
            {
                bravoZli = 22;
                FazaState.state = FazaState.State.RozwiazanieOK;
                PlaySfx(4);
                nextAutomat = true;
            }
            else
            {
                nextAutomat = true;
                EndRund();
            }
        }

        private void PlayMusic()
        {
            // Music plays only when the saved setting equals 1, and it then loops at full volume.
            if (heroAttr.music == 1)
            {
                MediaPlayer.Play(music);
                MediaPlayer.IsRepeating = true;
                MediaPlayer.Volume = 1.0f;
            }
        }
        private void StopMusic()
        {
            MediaPlayer.Stop();
        }

        private void WorldNewLevel()
        {
            // sLevel wraps after 26: for example, 26 becomes 27, which resets it to 0 and raises
            // wLevel and level; level cycles 0, 1, 2 and then back to 0.
            heroAttr.sLevel += 1;
            if (heroAttr.sLevel > 26)
            {
                heroAttr.wLevel += 1;
                heroAttr.level += 1;
                heroAttr.sLevel = 0;
                if (heroAttr.level > 2)
                {
                    heroAttr.level = 0;
                }
            }
            // Progress is saved on every call, including calls that only raise sLevel.
            Tools.SaveGame(heroAttr);
        }
    }
}
