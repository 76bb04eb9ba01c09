/*
 * Advances one frame: it samples the touch panel, handles any open confirmation dialog, then
 * branches on GameState.stateGame into Intro, MainMenu with its options and language overlays,
 * SetAvatar, WyborGraczy, World, or GoracyTelefon, which is itself a state machine on
 * FazaState.state. Its state checks run top to bottom, so a block that changes FazaState.state can
 * hand off to a later block in the same frame. Timed steps go through Pauza: a block sets
 * nextState and resets zliPauza, and a 0.2-second tick enters nextState on its seventh tick.
 * Players sit in telefonGracze as boxed Tools.Gracz structs, so each score change reads a copy,
 * edits it and stores it back.
 */
using System;
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace GarveVel;

internal partial class GameLevel : DrawableGameComponent
{
    /// <summary>
    /// Called once per frame. gameTime supplies the elapsed frame time that drives the koloRotate
    /// and kreciolY animations, and the total time that drives the 0.2-second and 20-millisecond
    /// ticks.
    /// </summary>
    public void Update(GameTime gameTime)
    {        
        // Sampled once at the top of the frame and passed to every OdczytKlawiatury call below, so
        // all keyboard reads in one frame see the same touches.
        touchCollection = TouchPanel.GetState();

        // The back-press flag is cleared on every frame spent in SetAvatar, so the dialog block
        // below is skipped there and the input gate further down stays open unless cButtonInternet
        // is set.
        if (GameState.stateGame == GameState.StateGame.SetAvatar)
        {
            cButtonBackPress = false;
        }
        // Back-press confirmation: No only clears the flag. Ok goes to MainMenu and restarts music
        // from any other screen, or sets Exit when already on MainMenu.
        if (cButtonBackPress)
        {
            if (TouchSelect(buttonConfirmNo, TouchLocationState.Released))
            {
                PlaySfx(6);
                cButtonBackPress = false;
            }

            // In this frame logic, buttonAli is tested only while the back-press dialog is up.
            if (TouchSelect(buttonAli, TouchLocationState.Released))
            {
                AutoreklamaAli();
            }

            if (TouchSelect(buttonConfirmOk, TouchLocationState.Released))
            {
                PlaySfx(6);
                // On MainMenu the Ok answer sets Exit. Elsewhere it returns to MainMenu and calls
                // PlayMusic, because the game-start paths call StopMusic.
                if (GameState.stateGame != GameState.StateGame.MainMenu)
                {
                    PlayMusic();
                    GameState.stateGame = GameState.StateGame.MainMenu;
                }
                else
                {
                    GameState.stateGame = GameState.StateGame.Exit;
                }
                cButtonBackPress = false;
            }
        }
        // Both answers to the rating prompt set cOpinia to 1 and save heroAttr, so the flag is
        // stored whichever button is used. Only Ok goes on to call Rate().
        if (cButtonRate)
        {
            if (TouchSelect(buttonConfirmNo, TouchLocationState.Released))
            {
                PlaySfx(6);
                cButtonRate = false;
                heroAttr.cOpinia = 1;
                Tools.SaveGame(heroAttr);
            }

            if (TouchSelect(buttonConfirmOk, TouchLocationState.Released))
            {
                PlaySfx(6);
                cButtonRate = false;
                heroAttr.cOpinia = 1;
                Tools.SaveGame(heroAttr);
                Rate();
            }
        }
        // Only Ok is handled for this dialog. The flag is cleared before ReklamaDuza runs.
        if(cButtonInternet)
        {
            if (TouchSelect(buttonConfirmOk, TouchLocationState.Released))
            {
                cButtonInternet = false;
                PlaySfx(6);
                ReklamaDuza();
            }
        }
        // The info dialog closes on Ok. While cButtonInfo is set, the MainMenu buttons below are
        // held off by their own condition, not by the gate that follows.
        if(cButtonInfo)
        {
            if (TouchSelect(buttonConfirmOk, TouchLocationState.Released))
            {
                cButtonInfo = false;
                PlaySfx(6);
            }
        }
        // While the back-press or internet dialog is open, every screen below ignores input and
        // stops its timers and animations. Only the Intro block at the end still runs. The rating
        // and info dialogs do not close this gate.
        if (!cButtonBackPress && !cButtonInternet)
        {
            // GoracyTelefon: telefonKtGracz indexes the player whose turn it is. The
            // FazaState.state checks below run in source order, so one frame can pass through
            // several phases.
            if (GameState.stateGame == GameState.StateGame.GoracyTelefon)
            {

                if (FazaState.state == FazaState.State.AutomatZmianaGracza)
                {
                    ZmianaGraczaAutomat();
                }
                // komputer turn, decided on every frame the state is Automat at this point. A
                // branch may call an Automat helper, take the 200 charge, or enter Pauza. A branch
                // that does none of these leaves the state unchanged, so the decision is made
                // again next frame. ObliczBot always gets 0 as its first argument here; the third
                // argument selects the question being asked.
                if (FazaState.state == FazaState.State.Automat)
                {

                    // A copy taken once for the score tests in this block. The 200 charges below
                    // re-read the entry, edit that copy and write it back, so this snapshot does
                    // not see those charges.
                    Tools.Gracz gracz = (Tools.Gracz)telefonGracze[telefonKtGracz];
                    // Ile liter mogę odgadnąć ?
                    int ile = 0;
                    // ile2 counts characters of ukrHaslo other than '#', '|' and ' '. ile counts
                    // characters of aktHaslo other than '#' and '|'. Spaces therefore count toward
                    // ile but not toward ile2.
                    int ile2 = 0;
                    for (int i = 0; i < ukrHaslo.Length; i++)
                    {
                        switch (ukrHaslo[i])
                        {
                            case '#':
                                break;
                            case '|':
                                break;
                            case ' ':
                                break;
                            default:
                                ile2++;
                                break;
                        }
                    }
                    for (int i = 0; i < aktHaslo.Length; i++)
                    {
                        switch (aktHaslo[i])
                        {
                            case '#':
                                break;
                            case '|':
                                break;
                            default:
                                ile++;
                                break;
                        }
                    }
                    // The integer division happens before the conversion to float, so the result
                    // is truncated: with ile2 = 3 and ile = 7 it is 300 / 7 = 42, not 42.86. ile
                    // must be non-zero here, because integer division by zero throws.
                    float procentOdkrytych = (ile2 * 100) / ile;

                    // These locals are the negations of CzySpolgloski and CzySamogloski. They are
                    // separate from the brakSpolglosek field, which gates the WyborAkcji buttons
                    // further down.
                    bool czyBrakSpolglosek = !CzySpolgloski();
                    bool czyBrakSamoglosek = !CzySamogloski();

                    // With odgadnietaSpolgloska set or czyBrakSpolglosek true, the bot first asks
                    // modes 4 and then 5 before calling AutomatOdgadywanieHasla. Failing that, it
                    // asks mode 1 (vowel purchase, needing more than 199 points), and failing that
                    // it draws from koloKasa. If mode 4 passes but mode 5 fails, this frame does
                    // nothing and the state stays Automat.
                    if (odgadnietaSpolgloska || czyBrakSpolglosek)
                    {
                        // Odgadnięte wszystkie spółgłoski lub brak spółgłosek
                        if (ObliczBot(0, procentOdkrytych, 4))
                        {
                            if (ObliczBot(0, procentOdkrytych, 5))
                            {
                                AutomatOdgadywanieHasla();
                            }
                        }
                        else if (ObliczBot(0, procentOdkrytych, 1) && !czyBrakSamoglosek && gracz.score > 199)
                        {
                            // Kupimy samogłoskę
                            if (ObliczBot(0, procentOdkrytych, 2))
                            {
                                // Poprawna samogłoska
                                AutomatPoprawnaSamogloska();
                                // The 200 is taken after the helper call, on both the correct and
                                // the incorrect path. The entry is re-read because the ArrayList
                                // holds a boxed struct, and only the value stored back counts.
                                Tools.Gracz g1 = (Tools.Gracz)telefonGracze[telefonKtGracz];
                                g1.score -= 200;
                                telefonGracze[telefonKtGracz] = g1;
                            }
                            else
                            {
                                // Niepoprawna samogłoska
                                AutomatNiepoprawnaSamogloska();
                                // A wrong pick costs the same 200 as a correct one.
                                Tools.Gracz g1 = (Tools.Gracz)telefonGracze[telefonKtGracz];
                                g1.score -= 200;
                                telefonGracze[telefonKtGracz] = g1;
                            }

                        }
                        else if (!czyBrakSpolglosek)
                        {
                            // Wyliczamy kasę

                            Random rnd = new Random();
                            // Random.Next excludes its upper bound, so ktKoloPos runs from 0 to
                            // 33. Each koloKasa[ktRunda] row must therefore hold at least 34
                            // entries.
                            ktKoloPos = rnd.Next(0, 34);
                            int kasa = koloKasa[ktRunda][ktKoloPos];
                            // automatKasa keeps the drawn amount after this block ends, for use
                            // outside it.
                            automatKasa = kasa;
                            // A positive amount goes to AutomatPoprawnaSpolgloska or
                            // AutomatNiepoprawnaSpolgloska, as mode 0 decides. Zero and negative
                            // amounts both end the turn through Pauza, and only zero also resets
                            // the score.
                            if (kasa > 0)
                            {
                                // Kasa
                                if (ObliczBot(0, procentOdkrytych, 0)) { AutomatPoprawnaSpolgloska(); }
                                else { AutomatNiepoprawnaSpolgloska(); }
                            }
                            else if (kasa == 0)
                            {
                                // Bankrut
                                PlaySfx(5);
                                Tools.Gracz g1 = (Tools.Gracz)telefonGracze[telefonKtGracz];
                                // A zero amount sets the current player's score to 0 before the
                                // turn passes.
                                g1.score = 0;
                                telefonGracze[telefonKtGracz] = g1;
                                // automatFake is 0 here and -1 on the negative path. The Pauza
                                // tick sets it back to 1 and clears automatWyswietlWynik when the
                                // pause ends.
                                automatFake = 0;
                                // nextState names the target and zliPauza restarts the count.
                                // After seven 0.2-second ticks the tick code enters
                                // AutomatZmianaGracza, and ZmianaGraczaAutomat then runs at the
                                // top of the next frame.
                                nextState = FazaState.State.AutomatZmianaGracza;
                                zliPauza = 0;
                                automatWyswietlWynik = true;
                                cWyswietlicWynik2 = true;
                                FazaState.state = FazaState.State.Pauza;
                            }
                            else
                            {
                                // Strata kolejki
                                PlaySfx(5);
                                // A negative amount keeps the score and only loses the turn,
                                // through the same pause to AutomatZmianaGracza.
                                automatFake = -1;
                                nextState = FazaState.State.AutomatZmianaGracza;
                                zliPauza = 0;
                                automatWyswietlWynik = true;
                                cWyswietlicWynik2 = true;
                                FazaState.state = FazaState.State.Pauza;
                            }

                        }
                        else if (gracz.score > 199)
                        {
                            // Kupimy samogłoskę
                            if (ObliczBot(0, procentOdkrytych, 2) && gracz.score > 199)
                            {
                                // Poprawna samogłoska
                                AutomatPoprawnaSamogloska();
                                // Charged after the helper call on both paths, as in the branch
                                // above.
                                Tools.Gracz g1 = (Tools.Gracz)telefonGracze[telefonKtGracz];
                                g1.score -= 200;
                                telefonGracze[telefonKtGracz] = g1;
                            }
                            else
                            {
                                // Niepoprawna samogłoska
                                AutomatNiepoprawnaSamogloska();
                                Tools.Gracz g1 = (Tools.Gracz)telefonGracze[telefonKtGracz];
                                g1.score -= 200;
                                telefonGracze[telefonKtGracz] = g1;
                            }
                        }                   
                    }
                    else if (!czyBrakSpolglosek)
                    {
                        // Wyliczamy kasę

                        Random rnd = new Random();
                        // Same 0–33 draw into koloKasa[ktRunda] as above.
                        ktKoloPos = rnd.Next(0, 34);
                        int kasa = koloKasa[ktRunda][ktKoloPos];
                        automatKasa = kasa;
                        if (kasa > 0)
                        {
                            // Kasa
                            if (ObliczBot(0, procentOdkrytych, 0)) { AutomatPoprawnaSpolgloska(); }
                            else { AutomatNiepoprawnaSpolgloska(); }
                        }
                        else if (kasa == 0)
                        {
                            // Bankrut
                            PlaySfx(5);
                            // A zero amount resets the score before the pause, as above.
                            Tools.Gracz g1 = (Tools.Gracz)telefonGracze[telefonKtGracz];
                            g1.score = 0;
                            telefonGracze[telefonKtGracz] = g1;
                            automatFake = 0;
                            nextState = FazaState.State.AutomatZmianaGracza;
                            zliPauza = 0;
                            automatWyswietlWynik = true;
                            cWyswietlicWynik2 = true;
                            FazaState.state = FazaState.State.Pauza;
                        }
                        else
                        {
                            // Strata kolejki
                            PlaySfx(5);
                            // A negative amount loses only the turn, as above.
                            automatFake = -1;
                            nextState = FazaState.State.AutomatZmianaGracza;
                            zliPauza = 0;
                            automatWyswietlWynik = true;
                            cWyswietlicWynik2 = true;
                            FazaState.state = FazaState.State.Pauza;
                        }

                    }
                    else if (gracz.score > 199)
                    {
                        // Kupimy samogłoskę
                        if (ObliczBot(0, procentOdkrytych, 2) && gracz.score > 199)
                        {
                            // Poprawna samogłoska
                            AutomatPoprawnaSamogloska();
                            Tools.Gracz g1 = (Tools.Gracz)telefonGracze[telefonKtGracz];
                            g1.score -= 200;
                            telefonGracze[telefonKtGracz] = g1;
                        }
                        else
                        {
                            // Niepoprawna samogłoska
                            AutomatNiepoprawnaSamogloska();
                            Tools.Gracz g1 = (Tools.Gracz)telefonGracze[telefonKtGracz];
                            g1.score -= 200;
                            telefonGracze[telefonKtGracz] = g1;
                        }
                    }
                }
                // User turn. The three action buttons use rectangles centred on button1–button3,
                // and the pass button is anchored at its top-left corner.
                if (FazaState.state == FazaState.State.WyborAkcji)
                {
                    // Called every frame in this state and its result is ignored here. In
                    // Rozwiazanie the call with true decides between RozwiazanieOK/EndRund and
                    // handing the turn on.
                    CNextRund(false);

                    // The rectangle is centred on button2. With a 200×80 sprite, ScreenScale 1.5
                    // and button2 at (400, 300), it is (250, 240, 300, 120). Released means the
                    // tap counts when the finger lifts.
                    if (TouchSelect(new Rectangle((int)button2.X - (int)((spriteButtons.Sprite("but2").Size.X * Settings.ScreenScale) / 2), (int)button2.Y - (int)((spriteButtons.Sprite("but2").Size.Y * Settings.ScreenScale) / 2), (int)(spriteButtons.Sprite("but2").Size.X * Settings.ScreenScale), (int)(spriteButtons.Sprite("but2").Size.Y * Settings.ScreenScale)), TouchLocationState.Released))
                    {
                        // While brakSpolglosek is set this button does nothing.
                        if (!brakSpolglosek && FazaState.state== FazaState.State.WyborAkcji)
                        {
                            PlaySfx(6);
                            // The WjazdKreciola block further down runs in this same frame. The
                            // state tests on the next two buttons stop one release from also
                            // firing them.
                            FazaState.state = FazaState.State.WjazdKreciola;
                        }
                    }
                    // Samogloska needs odgadnietaSpolgloska or brakSpolglosek, plus at least 200
                    // points. The 200 is not charged here but only when a key is read in
                    // Samogloska, so cancelling costs nothing.
                    if (TouchSelect(new Rectangle((int)button1.X - (int)((spriteButtons.Sprite("but1").Size.X * Settings.ScreenScale) / 2), (int)button1.Y - (int)((spriteButtons.Sprite("but1").Size.Y * Settings.ScreenScale) / 2), (int)(spriteButtons.Sprite("but1").Size.X * Settings.ScreenScale), (int)(spriteButtons.Sprite("but1").Size.Y * Settings.ScreenScale)), TouchLocationState.Released) && FazaState.state == FazaState.State.WyborAkcji)
                    {
                        bool isOk = true;
                        if (!odgadnietaSpolgloska && !brakSpolglosek)
                        {
                            isOk = false;
                        }
                        Tools.Gracz gracz = (Tools.Gracz)telefonGracze[telefonKtGracz];
                        if (gracz.score < 200)
                        {
                            isOk = false;
                        }
                        if (isOk)
                        {
                            // tmpKtKlaw follows the numbering of OdczytKlawiatury's first
                            // argument: 1 in Spolgloska, 2 in Samogloska, 3 in Rozwiazanie.
                            tmpKtKlaw = 2;
                            FazaState.state = FazaState.State.Samogloska;
                            PlaySfx(6);
                        }
                    }
                    // Rozwiazanie follows the same odgadnietaSpolgloska/brakSpolglosek rule as the
                    // button above, but costs nothing.
                    if (TouchSelect(new Rectangle((int)button3.X - (int)((spriteButtons.Sprite("but3").Size.X * Settings.ScreenScale) / 2), (int)button3.Y - (int)((spriteButtons.Sprite("but3").Size.Y * Settings.ScreenScale) / 2), (int)(spriteButtons.Sprite("but3").Size.X * Settings.ScreenScale), (int)(spriteButtons.Sprite("but3").Size.Y * Settings.ScreenScale)), TouchLocationState.Released) && FazaState.state == FazaState.State.WyborAkcji)
                    {
                        if (odgadnietaSpolgloska || brakSpolglosek)
                        {
                            tmpKtKlaw = 3;
                            // tmpHaslo keeps ukrHaslo so a rejected entry can be rolled back.
                            // odgHaslo becomes a grid in which every character except ' ' and '|'
                            // is '#', so "AB C|D" becomes "## #|#".
                            odgHaslo = ukrHaslo;
                            tmpHaslo = ukrHaslo;
                            string tmp = "";
                            for (int i = 0; i < ukrHaslo.Length; i++)
                            {
                                if (odgHaslo[i] != ' ' && odgHaslo[i] != '|') { tmp += "#"; }
                                else { tmp += odgHaslo[i]; }
                            }
                            odgHaslo = tmp;
                            PlaySfx(6);
                            FazaState.state = FazaState.State.Rozwiazanie;
                        }
                    }

                    // Passing is allowed only when no entry in telefonGracze is a komputer. The
                    // loop checks every entry and does not stop early.
                    if (TouchSelect(new Rectangle((int)buttonPass.X, (int)buttonPass.Y, (int)(spriteButtons.Sprite("btnpass").Size.X * Settings.ScreenScale), (int)(spriteButtons.Sprite("btnpass").Size.Y * Settings.ScreenScale)), TouchLocationState.Released))
                    {
                        bool cAll = true;
                        for (int i = 0; i < telefonGracze.Count; i++)
                        {
                            if (((Tools.Gracz)telefonGracze[i]).gracz == Tools.RodzajGracza.komputer) { cAll = false; }
                        }
                        if (cAll)
                        {
                            // bravoZli is the number of 0.2-second ticks before the Pass handler
                            // acts. zliPass counts consecutive passes and is reset on entering
                            // WjazdKreciola, on reading a key in Spolgloska or Samogloska, and on
                            // typing a letter in Rozwiazanie.
                            bravoZli = 5;
                            zliPass++;
                            FazaState.state = FazaState.State.Pass;
                        }
                    }

                }
                // The drag is read only while kreciol is 0, so no new drag starts while a launched
                // rotation is still decaying. The touch area covers the whole screen, maxWidth ×
                // maxHeight scaled by ScreenScale.
                if (FazaState.state == FazaState.State.Kreciol && kreciol == 0)
                {
                    Vector2 pos2 = TouchSelectMove(new Rectangle(0, 0, (int)(maxWidth * Settings.ScreenScale), (int)(maxHeight * Settings.ScreenScale)), TouchLocationState.Moved);
                    // The code treats (-1, -1) from TouchSelectMove as no touch. The first Moved
                    // sample opens a new alPointerMove list. Later samples are kept only if they
                    // lie to the right of the last one kept.
                    if (pos2 != new Vector2(-1, -1))
                    {
                        if (!cPointerMove)
                        {
                            alPointerMove = new ArrayList();
                            // cPointerMove marks a drag in progress. It is cleared on release
                            // whether or not the drag launched anything.
                            cPointerMove = true;
                            PointerMove pnt;
                            pnt.pos = pos2;
                            pnt.time = gameTime.TotalGameTime.TotalMilliseconds;
                            alPointerMove.Add(pnt);
                        }
                        else
                        {
                            PointerMove pnt1 = (PointerMove)alPointerMove[alPointerMove.Count - 1];
                            PointerMove pnt;
                            pnt.pos = pos2;
                            pnt.time = gameTime.TotalGameTime.TotalMilliseconds;
                            if (pnt.pos.X > pnt1.pos.X)
                            {
                                alPointerMove.Add(pnt);
                                // Each rightward step adds dx × screenScaleWidth / 20 × elapsed
                                // seconds to koloRotate: a 40-pixel step at screenScaleWidth 1 and
                                // 1/60 s adds about 0.033. Leftward samples neither turn
                                // koloRotate nor change rotKreciol.
                                float ilelicz = (pnt.pos.X - pnt1.pos.X) * screenScaleWidth / 20 * (float)gameTime.ElapsedGameTime.TotalSeconds;
                                if (ilelicz > 0)
                                {
                                    koloRotate += ilelicz;
                                }
                                // rotKreciol keeps only the latest step. That value, not the whole
                                // drag, sets the launch speed on release.
                                rotKreciol = ilelicz;
                            }
                        }
                    }

                    // On release the drag counts only if the first and last kept points are more
                    // than 5 apart after scaling by screenScaleWidth. A shorter drag just ends,
                    // and the next Moved sample starts a new list.
                    pos2 = TouchSelectMove(new Rectangle(0, 0, (int)(maxWidth * Settings.ScreenScale), (int)(maxHeight * Settings.ScreenScale)), TouchLocationState.Released);
                    if (pos2 != new Vector2(-1, -1) && cPointerMove)
                    {
                        PointerMove pnt1 = (PointerMove)alPointerMove[0];
                        PointerMove pnt2 = (PointerMove)alPointerMove[alPointerMove.Count - 1];
                        float ilelicz = (pnt2.pos.X - pnt1.pos.X) * screenScaleWidth;
                        if (ilelicz > 5)
                        {
                            cPointerMove = false;
                            // The launch value is rotKreciol × 8 + 0.8, raised to at least 0.8,
                            // then shifted by rndkat / 1000. Next excludes 150, so the shift runs
                            // from -0.150 to +0.149. For example, rotKreciol 0.033 gives about
                            // 1.06 before the shift.
                            kreciol = rotKreciol * 8 + 0.8f;
                            if (kreciol < 0.8f) { kreciol = 0.8f; }
                            int rndkat = new Random().Next(-150, 150);
                            kreciol += (rndkat / 1000f);
                            // Both cWyswietlicWynik flags, which the letter checks set, are
                            // cleared when the rotation launches.
                            cWyswietlicWynik1 = false;
                            cWyswietlicWynik2 = false;
                        }
                        cPointerMove = false;
                    }

                }
                // Cancelling Samogloska costs nothing. The Samogloska block further down then sees
                // WyborAkcji, so no key is read this frame.
                if (FazaState.state == FazaState.State.Samogloska)
                {
                    if (TouchSelect(new Rectangle((int)buttonAnuluj1.X, (int)buttonAnuluj1.Y, (int)(spriteKey.Sprite("bk4").Size.X * Settings.ScreenScale * 2), (int)(spriteKey.Sprite("bk4").Size.Y * Settings.ScreenScale * 2)), TouchLocationState.Released))
                    {
                        PlaySfx(6);
                        FazaState.state = FazaState.State.WyborAkcji;
                    }
                }
                // In Rozwiazanie the buttonAnuluj1 rectangle submits the entry. If CNextRund(true)
                // is true, ktRunda below 3 shows RozwiazanieOK for 22 ticks and ktRunda 3 or more
                // calls EndRund. If it is false, ukrHaslo is restored from tmpHaslo, which drops
                // the typed letters, and the turn passes.
                if (FazaState.state == FazaState.State.Rozwiazanie)
                {
                    if (TouchSelect(new Rectangle((int)buttonAnuluj1.X, (int)buttonAnuluj1.Y, (int)(spriteKey.Sprite("bk4").Size.X * Settings.ScreenScale * 2), (int)(spriteKey.Sprite("bk4").Size.Y * Settings.ScreenScale * 2)), TouchLocationState.Released))
                    {
                        if (CNextRund(true))
                        {
                            if (ktRunda < 3)
                            {
                                bravoZli = 22;
                                FazaState.state = FazaState.State.RozwiazanieOK;
                                PlaySfx(4);
                            }
                            else
                            {
                                EndRund();
                            }
                        }
                        else
                        {
                            ukrHaslo = tmpHaslo;
                            PlaySfx(5);
                            ZmianaGracza();
                            // The next player's RodzajGracza picks the phase: user gets WyborAkcji
                            // and komputer gets Automat.
                            if (((Tools.Gracz)telefonGracze[telefonKtGracz]).gracz == Tools.RodzajGracza.user)
                            {
                                FazaState.state = FazaState.State.WyborAkcji;
                            }
                            else
                            {
                                FazaState.state = FazaState.State.Automat;
                            }
                        }
                    }
                }
                // Podium waits for a Pressed touch, not a release. Outside cWorld it returns to
                // MainMenu. With cWorld set, WorldNewLevel runs only when entry 0's maxScore is
                // strictly above both others, so a tie does not advance it.
                if (FazaState.state == FazaState.State.Podium)
                {
                    if (TouchSelect(new Rectangle((int)buttonAnuluj1.X, (int)buttonAnuluj1.Y, (int)(spriteKey.Sprite("bk4").Size.X * Settings.ScreenScale * 2), (int)(spriteKey.Sprite("bk4").Size.Y * Settings.ScreenScale * 2)), TouchLocationState.Pressed))
                    {
                        ReklamaDuza();
                        PlayMusic();
                        if (!cWorld)
                        {
                            GameState.stateGame = GameState.StateGame.MainMenu;
                        }
                        else
                        {
                            // cWorld is set only by the World start below, which builds exactly
                            // three entries, so indices 0–2 exist here.
                            Tools.Gracz p1 = (Tools.Gracz)telefonGracze[0];
                            Tools.Gracz p2 = (Tools.Gracz)telefonGracze[1];
                            Tools.Gracz p3 = (Tools.Gracz)telefonGracze[2];
                            if (p1.maxScore > p2.maxScore && p1.maxScore > p3.maxScore)
                            {
                                WorldNewLevel();
                            }
                            // World opens whether or not WorldNewLevel ran.
                            GameState.stateGame = GameState.StateGame.World;
                        }
                    }
                }
                // t is the frame time in milliseconds. While kreciol is positive, each frame adds
                // kreciol / 1000 × t to koloRotate and subtracts a fixed step from kreciol. The
                // slow-down is therefore per frame, not per millisecond: a launch at 1.0 lasts
                // about 350 frames.
                float t = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                if (kreciol > 0)
                {
                    koloRotate += (kreciol / 1000) * t;
                    kreciol -= 0.0028571426f;
                    if (kreciol < 0)
                    {
                        // When kreciol drops below zero, the value at koloKasa[ktRunda][ktKoloPos]
                        // is tested, and sound 5 plays for values below 1. The pause then leads to
                        // Zakrecone.
                        if (koloKasa[ktRunda][ktKoloPos] < 1) { PlaySfx(5); }
                        kreciol = 0;
                        nextState = FazaState.State.Zakrecone;
                        zliPauza = 0;
                        FazaState.state = FazaState.State.Pauza;
                    }
                }
                // A positive amount keeps the turn and goes to ZjazdKreciola, which then opens
                // Spolgloska. Zero resets the score. Zero or negative amounts call ZmianaGracza
                // and set cZmianaGracza so that ZjazdKreciola ends on the next player's phase
                // instead.
                if (FazaState.state == FazaState.State.Zakrecone)
                {
                    int kasa = koloKasa[ktRunda][ktKoloPos];
                    if (kasa > 0)
                    {
                        FazaState.state = FazaState.State.ZjazdKreciola;
                    }
                    else
                    {
                        if (kasa == 0)
                        {
                            Tools.Gracz g1 = (Tools.Gracz)telefonGracze[telefonKtGracz];
                            g1.score = 0;
                            telefonGracze[telefonKtGracz] = g1;
                        }
                        FazaState.state = FazaState.State.ZjazdKreciola;
                        // ZmianaGracza runs before ZjazdKreciola finishes, so telefonKtGracz
                        // already names the next player when that block picks the phase.
                        ZmianaGracza();
                        cZmianaGracza = true;
                    }

                }


                // Keeps koloRotate bounded: once it passes 6.322 it restarts at 0.040.
                if (koloRotate > 6.322f) { koloRotate = 0.040f; }

                // kreciolY falls by 3 per millisecond of frame time. From 1150, its value after
                // ZjazdKreciola, 16 ms frames reach 0 in 24 frames, and then Kreciol accepts a
                // drag. Entering this phase also ends any pass streak.
                if (FazaState.state == FazaState.State.WjazdKreciola)
                {
                    zliPass = 0;
                    kreciolY -= 3f * t;
                    if (kreciolY < 0)
                    {
                        kreciolY = 0;
                        FazaState.state = FazaState.State.Kreciol;
                    }
                }

                // kreciolY rises to 1150 and is clamped there. Then either Spolgloska opens with
                // tmpKtKlaw 1, or, after ZmianaGracza, the next player's phase starts and
                // cZmianaGracza is cleared.
                if (FazaState.state == FazaState.State.ZjazdKreciola)
                {
                    kreciolY += 3 * t;
                    if (kreciolY > 1150)
                    {
                        kreciolY = 1150;
                        if (!cZmianaGracza)
                        {
                            tmpKtKlaw = 1;
                            FazaState.state = FazaState.State.Spolgloska;
                        }
                        else
                        {
                            if (((Tools.Gracz)telefonGracze[telefonKtGracz]).gracz == Tools.RodzajGracza.user)
                            {
                                FazaState.state = FazaState.State.WyborAkcji;
                            }
                            else
                            {
                                FazaState.state = FazaState.State.Automat;
                            }
                            cZmianaGracza = false;
                        }
                    }
                }

                if (FazaState.state == FazaState.State.Spolgloska)
                {
                    // An empty result is treated as no key. The key waits in tmpKlaw through a
                    // pause before SprawdzSpolgloske sees it.
                    tmpKlaw = OdczytKlawiatury(1, touchCollection);
                    if (tmpKlaw != "")
                    {
                        zliPass = 0;
                        nextState = FazaState.State.SprawdzSpolgloske;
                        zliPauza = 0;
                        FazaState.state = FazaState.State.Pauza;
                        cWyswietlicWynik1 = true;
                        cWyswietlicWynik2 = false;
                    }
                }

                // This runs once per key: SprawdzSpolgloske is called and the state leaves at once
                // for another pause, after which SprawdzSpolgloske2 reads tmpWysp.
                if (FazaState.state == FazaState.State.SprawdzSpolgloske)
                {
                    nextState = FazaState.State.SprawdzSpolgloske2;
                    SprawdzSpolgloske(tmpKlaw);
                    FazaState.state = FazaState.State.Pauza;
                    zliPauza = 0;
                    cWyswietlicWynik1 = true;
                    cWyswietlicWynik2 = true;
                }

                if (FazaState.state == FazaState.State.SprawdzSpolgloske2)
                {
                    cWyswietlicWynik1 = false;
                    cWyswietlicWynik2 = false;
                    // A positive tmpWysp keeps the turn and sets odgadnietaSpolgloska, which
                    // enables the Samogloska and Rozwiazanie buttons. Otherwise the turn passes.
                    if (tmpWysp > 0)
                    {
                        odgadnietaSpolgloska = true;
                        FazaState.state = FazaState.State.WyborAkcji;
                    }
                    else
                    {
                        ZmianaGracza();
                        if (((Tools.Gracz)telefonGracze[telefonKtGracz]).gracz == Tools.RodzajGracza.user)
                        {
                            FazaState.state = FazaState.State.WyborAkcji;
                        }
                        else
                        {
                            FazaState.state = FazaState.State.Automat;
                        }
                    }
                }

                // The 200 is charged only when a key is read. With under 200 points the key is
                // ignored and the state stays Samogloska.
                if (FazaState.state == FazaState.State.Samogloska)
                {
                    tmpKlaw = OdczytKlawiatury(2, touchCollection);
                    if (tmpKlaw != "")
                    {
                        zliPass = 0;
                        Tools.Gracz gracz = (Tools.Gracz)telefonGracze[telefonKtGracz];
                        if (gracz.score >= 200)
                        {
                            // gracz is a local copy, so the score reaches telefonGracze only
                            // through the write-back on the next line.
                            gracz.score -= 200;
                            telefonGracze[telefonKtGracz] = gracz;
                            nextState = FazaState.State.SprawdzSamogloske;
                            zliPauza = 0;
                            FazaState.state = FazaState.State.Pauza;
                            cWyswietlicWynik1 = true;
                            cWyswietlicWynik2 = false;
                        }
                    }
                }

                // Same two-step check as for Spolgloska, through SprawdzSamogloske. A positive
                // tmpWysp here does not set odgadnietaSpolgloska.
                if (FazaState.state == FazaState.State.SprawdzSamogloske)
                {
                    nextState = FazaState.State.SprawdzSamogloske2;
                    SprawdzSamogloske(tmpKlaw);
                    FazaState.state = FazaState.State.Pauza;
                    zliPauza = 0;
                    cWyswietlicWynik1 = true;
                    cWyswietlicWynik2 = true;
                }

                if (FazaState.state == FazaState.State.SprawdzSamogloske2)
                {
                    cWyswietlicWynik1 = false;
                    cWyswietlicWynik2 = false;
                    if (tmpWysp > 0)
                    {
                        FazaState.state = FazaState.State.WyborAkcji;
                    }
                    else
                    {
                        ZmianaGracza();
                        if (((Tools.Gracz)telefonGracze[telefonKtGracz]).gracz == Tools.RodzajGracza.user)
                        {
                            FazaState.state = FazaState.State.WyborAkcji;
                        }
                        else
                        {
                            FazaState.state = FazaState.State.Automat;
                        }
                    }
                }

                // p1.X must be above -1 and p1.Y selects a base index: 0, 12, 26 or 40 for rows
                // 0–3. Rows 0 and 3 also move X left by one. So (5, 3) writes index 40 + 4 = 44,
                // and (2, 1) writes index 12 + 2 = 14. The key goes into the same index of both
                // ukrHaslo and odgHaslo.
                if (FazaState.state == FazaState.State.Rozwiazanie)
                {
                    tmpKlaw = OdczytKlawiatury(3, touchCollection);
                    string tmp1, tmp2;
                    tmp1 = ""; tmp2 = "";
                    if (tmpKlaw != "" && tmpKlaw != "<")
                    {
                        zliPass = 0;
                        Vector2 p1 = GetPosTable();
                        if ((int)p1.X > -1)
                        {
                            if (p1.Y == 3 || p1.Y == 0) { p1.X -= 1; }
                            int ktp = 0;
                            if (p1.Y == 1)
                            {
                                ktp = 12;
                            }
                            else if (p1.Y == 2)
                            {
                                ktp = 26;
                            }
                            else if (p1.Y == 3)
                            {
                                ktp = 40;
                            }
                            // Strings are immutable, so both strings are rebuilt with one index
                            // swapped. The loop length comes from ukrHaslo. odgHaslo has the same
                            // length because it was built from ukrHaslo when Rozwiazanie opened.
                            for (int i = 0; i < ukrHaslo.Length; i++)
                            {
                                if (i != ktp + p1.X) { tmp1 += ukrHaslo[i].ToString(); } else { tmp1 += tmpKlaw; }
                                if (i != ktp + p1.X) { tmp2 += odgHaslo[i].ToString(); } else { tmp2 += tmpKlaw; }
                            }
                            ukrHaslo = tmp1;
                            odgHaslo = tmp2;
                        }
                    }
                    else if (tmpKlaw == "<")
                    {
                        // "<" finds the last index in odgHaslo holding a typed character (anything
                        // but ' ', '|' or '#') and writes a space there in both strings. If
                        // nothing has been typed, ktp stays -1 and nothing changes.
                        int ktp = -1;
                        for (int i = 0; i < odgHaslo.Length; i++)
                        {
                            if (odgHaslo[i] != ' ' && odgHaslo[i] != '|' && odgHaslo[i] != '#') { ktp = i; }
                        }
                        if (ktp > -1)
                        {
                            for (int i = 0; i < ukrHaslo.Length; i++)
                            {
                                if (i != ktp) { tmp1 += ukrHaslo[i].ToString(); } else { tmp1 += " "; }
                                if (i != ktp) { tmp2 += odgHaslo[i].ToString(); } else { tmp2 += " "; }
                            }
                            ukrHaslo = tmp1;
                            odgHaslo = tmp2;
                        }
                    }
                }


                // The 0.2-second tick for GoracyTelefon. It resets previousFrameChangeTime, which
                // the general tick below shares, so that tick never fires during GoracyTelefon.
                // Each tick also toggles migTbl, advances Pauza, cycles bravoId and counts down
                // bravoZli.
                nowTime = gameTime.TotalGameTime;
                dtFrame = nowTime - previousFrameChangeTime;
                timePerFrame = TimeSpan.FromSeconds(0.2f);
                if (dtFrame > timePerFrame)
                {
                    previousFrameChangeTime = nowTime;
                    if (migTbl == "tbl2") { migTbl = "tbl3"; } else { migTbl = "tbl2"; }

                    if (FazaState.state == FazaState.State.Pauza)
                    {
                        zliPauza += 1f;
                        // zliPauza reaches 7 on the seventh tick, so every pause lasts over 1.4
                        // seconds.
                        if (zliPauza > 6)
                        {
                            automatWyswietlWynik = false;
                            automatFake = 1;
                            zliPauza = 0;
                            FazaState.state = nextState;
                        }
                    }

                    bravoId++;
                    // bravoId steps through 1 to 12 on every tick, whatever the phase.
                    if (bravoId > 12) { bravoId = 1; }

                    if (FazaState.state == FazaState.State.RozwiazanieOK)
                    {
                        bravoZli--;
                        if (bravoZli < 1)
                        {
                            bravoZli = 0;
                            // NextRund runs once bravoZli falls below 1, after 22 ticks from the
                            // value set in Rozwiazanie. bravoZli is then held at 0.
                            NextRund();
                        }
                    }
                    if (FazaState.state == FazaState.State.Pass)
                    {
                        bravoZli--;
                        if (bravoZli < 1)
                        {
                            bravoZli = 0;
                            // A pass streak shorter than the number of players just moves the turn
                            // on. When every player has passed in a row, the streak resets and
                            // NextRund runs below ktRunda 3, or EndRund from 3. WyborAkcji is set
                            // directly because passing is offered only when no komputer entries
                            // exist.
                            if (zliPass < telefonGracze.Count)
                            {
                                FazaState.state = FazaState.State.WyborAkcji;
                                ZmianaGracza();
                            }
                            else
                            {
                                zliPass = 0;
                                if (ktRunda < 3)
                                {
                                    FazaState.state = FazaState.State.WyborAkcji;
                                    ZmianaGracza();
                                    NextRund();
                                }
                                else
                                {
                                    FazaState.state = FazaState.State.WyborAkcji;
                                    ZmianaGracza();
                                    EndRund();
                                }
                            }
                        }
                    }
                }
            }
            // MainMenu buttons respond only when no purchase, info, options or language overlay is
            // open. cWorld is cleared on every menu frame. Title buttons use rectangles centred on
            // button1–button4 at 0.8 of the sprite size.
            if (GameState.stateGame == GameState.StateGame.MainMenu && !cButtonPurchase && !cButtonInfo && !cOpcje && !cLanguage)
            {
                cWorld = false;
                if (TouchSelect(new Rectangle((int)buttonPP.X, (int)buttonPP.Y, (int)(spriteRek.Sprite("pp").Size.X * Settings.ScreenScale), (int)(spriteRek.Sprite("pp").Size.Y * Settings.ScreenScale)), TouchLocationState.Released))
                {
                    PolitykaPrywatnosci();
                }

                if (TouchSelect(new Rectangle((int)buttonOpc.X, (int)buttonOpc.Y, (int)(spriteRek.Sprite("op2").Size.X * Settings.ScreenScale), (int)(spriteRek.Sprite("op2").Size.Y * Settings.ScreenScale)), TouchLocationState.Released))
                {
                    cOpcje = true;
                }

                // This button shows a pending ReklamaDuza and resets via ZerujGre. It advances
                // heroAttr.ktHaslo and saves before calling PrzygotowaniaHasla; the index wraps to
                // 0 at alPytania.Length, so with 50 entries, 49 is followed by 0. It then loads a
                // roster with Tools.LoadHot, and an empty roster gets the profile entry. Play
                // starts in WyborGraczy, not GoracyTelefon.
                if (TouchSelect(new Rectangle((int)button3.X - (int)((spriteTitle.Sprite("titbut3").Size.X * Settings.ScreenScale*0.8f) / 2), (int)button3.Y - (int)((spriteTitle.Sprite("titbut3").Size.Y * Settings.ScreenScale*0.8f) / 2), (int)(spriteTitle.Sprite("titbut3").Size.X * Settings.ScreenScale*0.8f), (int)(spriteTitle.Sprite("titbut3").Size.Y * Settings.ScreenScale*0.8f)), TouchLocationState.Released))
                {
                    StopMusic();
                    // A pending ReklamaDuza (zaleglaReklama 1) is shown first, then the flag is
                    // cleared and saved.
                    if(heroAttr.zaleglaReklama==1){ ReklamaDuza(); }
                    heroAttr.zaleglaReklama = 0;
                    Tools.SaveGame(heroAttr);
                    ZerujGre();
                    telefonGracze = new ArrayList();
                    heroAttr.ktHaslo++;
                    if (heroAttr.ktHaslo >= alPytania.Length) { heroAttr.ktHaslo = 0; }
                    Tools.SaveGame(heroAttr);
                    PrzygotowaniaHasla();
                    telefonKtGracz = 0;
                    telefonGracze = Tools.LoadHot();
                    if (telefonGracze.Count < 1)
                    {
                        Tools.Gracz g;
                        g.gracz = Tools.RodzajGracza.user;
                        g.imie = heroAttr.name;
                        g.kt = heroAttr.ktAv;
                        // sexAv 0 gives mezczyzna true, which matches setAvatarSex 0 from the
                        // second avatar tab.
                        g.mezczyzna = heroAttr.sexAv == 0 ? true : false;
                        g.maxScore = 0;
                        g.score = 0;
                        telefonGracze.Add(g);
                    }
                    // Slot rectangles and image positions for four roster slots. WyborGraczy tests
                    // buttonWybGracz[0..3].
                    buttonWybGracz = new Rectangle[4];
                    imageWybGracz = new Vector2[4];
                    FazaState.state = FazaState.State.WyborAkcji;
                    GameState.stateGame = GameState.StateGame.WyborGraczy;
                    ktRunda = 0;
                    telefonKtGracz = 0;

                }
                // Builds one user entry and two komputer entries. Each komputer gets an even
                // chance of a name from imieM or imieW, and a kt from 1 to 9 that is redrawn until
                // it differs from heroAttr.ktAv and from the other komputer, so all three kt
                // values differ.
                if (TouchSelect(new Rectangle((int)button1.X - (int)((spriteTitle.Sprite("titbut1").Size.X * Settings.ScreenScale*0.8f) / 2), (int)button1.Y - (int)((spriteTitle.Sprite("titbut1").Size.Y * Settings.ScreenScale*0.8f) / 2), (int)(spriteTitle.Sprite("titbut1").Size.X * Settings.ScreenScale*0.8f), (int)(spriteTitle.Sprite("titbut1").Size.Y * Settings.ScreenScale*0.8f)), TouchLocationState.Released))
                {
                    StopMusic();
                    if (heroAttr.zaleglaReklama == 1) { ReklamaDuza(); }
                    heroAttr.zaleglaReklama = 0;
                    Tools.SaveGame(heroAttr);
                    ZerujGre();
                    ktRunda = 0;
                    telefonKtGracz = 0;
                    telefonGracze = new ArrayList();
                    heroAttr.ktHaslo++;
                    if (heroAttr.ktHaslo >= alPytania.Length) { heroAttr.ktHaslo = 0; }
                    Tools.SaveGame(heroAttr);
                    PrzygotowaniaHasla();
                    Tools.Gracz g;
                    g.gracz = Tools.RodzajGracza.user;
                    g.imie = heroAttr.name;
                    g.kt = heroAttr.ktAv;
                    g.mezczyzna = heroAttr.sexAv == 0 ? true : false;
                    g.maxScore = 0;
                    g.score = 0;
                    telefonGracze.Add(g);
                    Tools.Gracz g1;
                    int ktg = heroAttr.ktAv;
                    int kt1 = -1;
                    for (int i = 0; i < 2; i++)
                    {
                        Random r1 = new Random();
                        int m = r1.Next(0, 100);
                        // Draws 0–49 give m = 0 and 50–99 give m = 1. The same m picks the name
                        // list and sets mezczyzna true only for 0.
                        if (m < 50) { m = 0; } else { m = 1; }
                        g1.gracz = Tools.RodzajGracza.komputer;
                        if (m == 0) { g1.imie = imieM[r1.Next(0, imieM.Count)].ToString(); }
                        else { g1.imie = imieW[r1.Next(0, imieW.Count)].ToString(); }
                        g1.kt = r1.Next(1, 10);
                        // With nine possible values and at most two excluded, the loop ends as
                        // soon as an allowed value is drawn.
                        while (g1.kt == ktg || g1.kt == kt1) { g1.kt = r1.Next(1, 10); }
                        kt1 = g1.kt;
                        g1.mezczyzna = m == 0 ? true : false;
                        g1.maxScore = 0;
                        g1.score = 0;
                        telefonGracze.Add(g1);
                    }
                    FazaState.state = FazaState.State.WyborAkcji;
                    GameState.stateGame = GameState.StateGame.GoracyTelefon;

                }
                // Starts GoracyTelefon with only the profile entry in telefonGracze, after the
                // same reset and ktHaslo advance as the other starts.
                if (TouchSelect(new Rectangle((int)button2.X - (int)((spriteTitle.Sprite("titbut2").Size.X * Settings.ScreenScale*0.8f) / 2), (int)button2.Y - (int)((spriteTitle.Sprite("titbut2").Size.Y * Settings.ScreenScale*0.8f) / 2), (int)(spriteTitle.Sprite("titbut2").Size.X * Settings.ScreenScale*0.8f), (int)(spriteTitle.Sprite("titbut2").Size.Y * Settings.ScreenScale*0.8f)), TouchLocationState.Released))
                {
                    StopMusic();
                    if (heroAttr.zaleglaReklama == 1) { ReklamaDuza(); }
                    heroAttr.zaleglaReklama = 0;
                    Tools.SaveGame(heroAttr);
                    ZerujGre();
                    ktRunda = 0;
                    telefonKtGracz = 0;
                    telefonGracze = new ArrayList();
                    heroAttr.ktHaslo++;
                    if (heroAttr.ktHaslo >= alPytania.Length) { heroAttr.ktHaslo = 0; }
                    Tools.SaveGame(heroAttr);
                    PrzygotowaniaHasla();
                    Tools.Gracz g;
                    g.gracz = Tools.RodzajGracza.user;
                    g.imie = heroAttr.name;
                    g.kt = heroAttr.ktAv;
                    g.mezczyzna = heroAttr.sexAv == 0 ? true : false;
                    g.maxScore = 0;
                    g.score = 0;
                    telefonGracze.Add(g);
                    FazaState.state = FazaState.State.WyborAkcji;
                    GameState.stateGame = GameState.StateGame.GoracyTelefon;
                }
                if(TouchSelect(new Rectangle((int)button4.X - (int)((spriteTitle.Sprite("titbut4").Size.X * Settings.ScreenScale*0.8f) / 2), (int)button4.Y - (int)((spriteTitle.Sprite("titbut4").Size.Y * Settings.ScreenScale * 0.8f) / 2), (int)(spriteTitle.Sprite("titbut4").Size.X * Settings.ScreenScale * 0.8f), (int)(spriteTitle.Sprite("titbut4").Size.Y * Settings.ScreenScale * 0.8f)), TouchLocationState.Released))
                {
                    GameState.stateGame = GameState.StateGame.World;
                }

                // On MainMenu, koloRotate turns at 0.5 per second of frame time.
                float t = (float)gameTime.ElapsedGameTime.TotalSeconds;
                koloRotate += t * 0.5f;
            }
            else if(GameState.stateGame == GameState.StateGame.MainMenu && cOpcje)
            {
                if(TouchSelect(new Rectangle((int)buttonOpExit.X, (int)buttonOpExit.Y, (int)(spriteRek.Sprite("op0").Size.X * Settings.ScreenScale), (int)(spriteRek.Sprite("op0").Size.Y * Settings.ScreenScale)), TouchLocationState.Released))
                {
                    cOpcje = false;
                }
                if (TouchSelect(new Rectangle((int)buttonSfx.X, (int)buttonSfx.Y, (int)(spriteRek.Sprite("op2").Size.X * Settings.ScreenScale), (int)(spriteRek.Sprite("op2").Size.Y * Settings.ScreenScale)), TouchLocationState.Released))
                {
                    if (heroAttr.sfx == 0){ heroAttr.sfx = 1; }else{heroAttr.sfx = 0; }
                    Tools.SaveGame(heroAttr);
                }
                if (TouchSelect(new Rectangle((int)buttonMus.X, (int)buttonMus.Y, (int)(spriteRek.Sprite("op3").Size.X * Settings.ScreenScale), (int)(spriteRek.Sprite("op3").Size.Y * Settings.ScreenScale)), TouchLocationState.Released))
                {
                    if (heroAttr.music == 0) { heroAttr.music = 1; PlayMusic(); } else { heroAttr.music = 0; StopMusic(); }
                    Tools.SaveGame(heroAttr);
                }  
                if (TouchSelect(new Rectangle((int)buttonOcena.X, (int)buttonOcena.Y, (int)(spriteRek.Sprite("op6").Size.X * Settings.ScreenScale), (int)(spriteRek.Sprite("op6").Size.Y * Settings.ScreenScale)), TouchLocationState.Released))
                {
                    // cOpinia is stored before GoOcena, just as with the rating prompt.
                    heroAttr.cOpinia = 1;
                    Tools.SaveGame(heroAttr);
                    GoOcena();
                }
                if (TouchSelect(new Rectangle((int)buttonMilion.X, (int)buttonMilion.Y, (int)(spriteRek.Sprite("rekk").Size.X * Settings.ScreenScale), (int)(spriteRek.Sprite("rekk").Size.Y * Settings.ScreenScale)), TouchLocationState.Released))
                {
                    GoMilionerzy();
                }
                if (TouchSelect(new Rectangle((int)buttonNick.X, (int)buttonNick.Y, (int)(spriteRek.Sprite("op5").Size.X * Settings.ScreenScale), (int)(spriteRek.Sprite("op5").Size.Y * Settings.ScreenScale)), TouchLocationState.Released))
                {
                    cOpcje = false;
                    // cOpcje is cleared first, so returning from SetAvatar shows the plain menu.
                    GameState.stateGame = GameState.StateGame.SetAvatar;
                }
                if (TouchSelect(new Rectangle((int)buttonLang.X, (int)buttonLang.Y, (int)(spriteRek.Sprite("op5").Size.X * Settings.ScreenScale), (int)(spriteRek.Sprite("op5").Size.Y * Settings.ScreenScale)), TouchLocationState.Released))
                {
                    cOpcje = false;
                    cLanguage = true;
                }
            }
            else if (GameState.stateGame == GameState.StateGame.MainMenu && cLanguage)
            {
                // Exit from the language list goes back to options, not to the menu.
                if (TouchSelect(new Rectangle((int)buttonOpExit.X, (int)buttonOpExit.Y, (int)(spriteRek.Sprite("op0").Size.X * Settings.ScreenScale), (int)(spriteRek.Sprite("op0").Size.Y * Settings.ScreenScale)), TouchLocationState.Released))
                {
                    cLanguage = false;
                    cOpcje = true;
                }
                for (int i = 0; i < buttonChLang.Length; i++)
                {
                    if (TouchSelect(new Rectangle((int)buttonChLang[i].x, (int)buttonChLang[i].y, (int)(buttonChLang[i].w * Settings.ScreenScale), (int)(buttonChLang[i].h * Settings.ScreenScale)), TouchLocationState.Released))
                    {
                        // After setting language it calls Lokalizacja, then advances ktHaslo and
                        // calls PrzygotowaniaHasla. heroAttr is saved twice, and the second save
                        // records the new language.
                        ButtonLang bl = buttonChLang[i];
                        language = bl.js;
                        Lokalizacja();
                        heroAttr.ktHaslo++;
                        if (heroAttr.ktHaslo >= alPytania.Length) { heroAttr.ktHaslo = 0; }
                        Tools.SaveGame(heroAttr);
                        PrzygotowaniaHasla();
                        cLanguage = false;
                        cOpcje = true;
                        heroAttr.language = bl.js;
                        Tools.SaveGame(heroAttr);
                    }
                }
            }

            // Avatar setup. Tab 0 makes an avatar tap set setAvatarSex to 1, and tab 1 makes it
            // set 0. Because entries are built with mezczyzna = (sex == 0), the tab decides that
            // flag. The 3×3 grid maps taps to setAvatar 1–9 in row order.
            if (GameState.stateGame == GameState.StateGame.SetAvatar)
            {
                if (TouchSelect(new Rectangle((int)buttonTab1.X, (int)buttonTab1.Y, (int)(spriteKey.Sprite("bk5").Size.X * Settings.ScreenScale * 2), (int)(spriteKey.Sprite("bk5").Size.Y * Settings.ScreenScale * 2)), TouchLocationState.Released))
                {
                    PlaySfx(6);
                    setAvatarTab = 0;
                }

                if (TouchSelect(new Rectangle((int)buttonTab2.X, (int)buttonTab2.Y, (int)(spriteKey.Sprite("bk5").Size.X * Settings.ScreenScale * 2), (int)(spriteKey.Sprite("bk5").Size.Y * Settings.ScreenScale * 2)), TouchLocationState.Released))
                {
                    PlaySfx(6);
                    setAvatarTab = 1;
                }


                // Confirm works only once a name has been typed. The name goes through ToMyUpper
                // and is saved with the avatar choice before MainMenu opens with music.
                if (TouchSelect(new Rectangle((int)buttonAnuluj1.X, (int)buttonAnuluj1.Y, (int)(spriteKey.Sprite("bk4").Size.X * Settings.ScreenScale * 2), (int)(spriteKey.Sprite("bk4").Size.Y * Settings.ScreenScale * 2)), TouchLocationState.Released) && setAvatarName.Length > 0)
                {
                    heroAttr.name = ToMyUpper(setAvatarName);
                    heroAttr.ktAv = setAvatar;
                    heroAttr.sexAv = setAvatarSex;
                    Tools.SaveGame(heroAttr);
                    PlayMusic();
                    GameState.stateGame = GameState.StateGame.MainMenu;
                }

                // The grid is skipped while buttonAv is null. Otherwise buttonAv needs at least 9
                // entries, because kt runs from 0 to 8 row by row.
                if (buttonAv != null)
                {
                    int kt = 0;
                    for (int i = 0; i < 3; i++) //wiersz
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            if (TouchSelect(new Rectangle((int)buttonAv[kt].X, (int)buttonAv[kt].Y, (int)(spriteAvatarW.Sprite("ok").Size.X * Settings.ScreenScale), (int)(spriteAvatarW.Sprite("ok").Size.Y * Settings.ScreenScale)), TouchLocationState.Released))
                            {
                                if (setAvatarTab == 0)
                                {
                                    PlaySfx(6);
                                    setAvatarSex = 1;
                                    setAvatar = (kt + 1);
                                }
                                else
                                {
                                    PlaySfx(6);
                                    setAvatarSex = 0;
                                    setAvatar = (kt + 1);
                                }
                            }

                            kt++;
                        }
                    }
                }

            }

            if (GameState.stateGame == GameState.StateGame.SetAvatar)
            {
                // Keyboard 3 appends to setAvatarName up to 10 characters. "<" removes the last
                // character, and an empty name stays empty.
                tmpKlaw = OdczytKlawiatury(3, touchCollection);
                if (tmpKlaw != "" && tmpKlaw != "<")
                {
                    if (setAvatarName.Length < 10)
                    {
                        setAvatarName += tmpKlaw;
                    }
                }
                else if (tmpKlaw == "<")
                {
                    if (setAvatarName.Length > 0) { setAvatarName = setAvatarName.Substring(0, setAvatarName.Length - 1); } else { setAvatarName = ""; }
                }
            }

            // General 0.2-second toggle of migTbl between "tbl2" and "tbl3", for screens other
            // than GoracyTelefon.
            nowTime = gameTime.TotalGameTime;
            dtFrame = nowTime - previousFrameChangeTime;
            timePerFrame = TimeSpan.FromSeconds(0.2f);
            if (dtFrame > timePerFrame)
            {
                previousFrameChangeTime = nowTime;
                if (migTbl == "tbl2") { migTbl = "tbl3"; } else { migTbl = "tbl2"; }
            }


            // WyborGraczy. wybraneLitery is emptied every frame. In the list view, confirm starts
            // play only with at least two players. Tapping an empty slot opens the add view with a
            // blank name. Tapping a filled slot removes that player.
            if (GameState.stateGame == GameState.StateGame.WyborGraczy)
            {
                wybraneLitery = "";
                if (FazaState.state != FazaState.State.WyborGraczy)
                {
                    if (TouchSelect(new Rectangle((int)buttonAnuluj1.X, (int)buttonAnuluj1.Y, (int)(spriteKey.Sprite("bk4").Size.X * Settings.ScreenScale * 2), (int)(spriteKey.Sprite("bk4").Size.Y * Settings.ScreenScale * 2)), TouchLocationState.Released) && telefonGracze.Count>1)
                    {
                        // The roster is passed to Tools.SaveHot. The menu start reads a roster
                        // back with Tools.LoadHot.
                        Tools.SaveHot(telefonGracze);
                        ZerujGre();
                        PlaySfx(6);
                        // No second ktHaslo advance happens here; it already happened when the
                        // menu opened WyborGraczy.
                        PrzygotowaniaHasla();
                        FazaState.state = FazaState.State.WyborAkcji;
                        GameState.stateGame = GameState.StateGame.GoracyTelefon;
                    }
                    for (int k = 0; k < 4; k++)
                    {
                        if (TouchSelect(buttonWybGracz[k], TouchLocationState.Released))
                        {
                            // k is 0-based, so with two players, slots 2 and 3 count as empty.
                            if (telefonGracze.Count < (k + 1))
                            {
                                setAvatarName = "";
                                FazaState.state = FazaState.State.WyborGraczy;
                            }
                            else
                            {
                                // kasowanie gracza
                                ArrayList arr = new ArrayList();
                                // A new list is built without slot k, so later players move up one
                                // slot.
                                for (int i = 0; i < telefonGracze.Count; i++)
                                {
                                    if (i != k)
                                    {
                                        arr.Add(telefonGracze[i]);
                                    }
                                }
                                telefonGracze = arr;
                            }
                        }
                    }
                }
                // Add view, with the same tabs, avatar grid and 10-character name entry as
                // SetAvatar. Setting Undefined, which is not WyborGraczy, returns to the list
                // view.
                if (FazaState.state == FazaState.State.WyborGraczy)
                {
                    if (TouchSelect(new Rectangle((int)buttonTab1.X, (int)buttonTab1.Y, (int)(spriteKey.Sprite("bk5").Size.X * Settings.ScreenScale * 2), (int)(spriteKey.Sprite("bk5").Size.Y * Settings.ScreenScale * 2)), TouchLocationState.Released))
                    {
                        PlaySfx(6);
                        setAvatarTab = 0;
                    }

                    if (TouchSelect(new Rectangle((int)buttonTab2.X, (int)buttonTab2.Y, (int)(spriteKey.Sprite("bk5").Size.X * Settings.ScreenScale * 2), (int)(spriteKey.Sprite("bk5").Size.Y * Settings.ScreenScale * 2)), TouchLocationState.Released))
                    {
                        PlaySfx(6);
                        setAvatarTab = 1;
                    }

                    if (TouchSelect(new Rectangle((int)buttonAnuluj1.X, (int)buttonAnuluj1.Y, (int)(spriteKey.Sprite("bk4").Size.X * Settings.ScreenScale * 2), (int)(spriteKey.Sprite("bk4").Size.Y * Settings.ScreenScale * 2)), TouchLocationState.Released) && setAvatarName.Length > 0)
                    {
                        // With four players already present, nothing is added, but confirm still
                        // closes the add view.
                        if (telefonGracze.Count < 4)
                        {
                            Tools.Gracz g;
                            g.imie = ToMyUpper(setAvatarName);
                            g.kt = setAvatar;
                            g.mezczyzna = setAvatarSex == 0 ? true : false;
                            g.gracz = Tools.RodzajGracza.user;
                            g.maxScore = 0;
                            g.score = 0;
                            telefonGracze.Add(g);
                        }
                        FazaState.state = FazaState.State.Undefined;
                    }

                    if (buttonAv != null)
                    {
                        int kt = 0;
                        for (int i = 0; i < 3; i++) //wiersz
                        {
                            for (int j = 0; j < 3; j++)
                            {
                                if (TouchSelect(new Rectangle((int)buttonAv[kt].X, (int)buttonAv[kt].Y, (int)(spriteAvatarW.Sprite("ok").Size.X * Settings.ScreenScale), (int)(spriteAvatarW.Sprite("ok").Size.Y * Settings.ScreenScale)), TouchLocationState.Released))
                                {
                                    if (setAvatarTab == 0)
                                    {
                                        setAvatarSex = 1;
                                        setAvatar = (kt + 1);
                                        PlaySfx(6);
                                    }
                                    else
                                    {
                                        setAvatarSex = 0;
                                        setAvatar = (kt + 1);
                                        PlaySfx(6);
                                    }
                                }

                                kt++;
                            }
                        }
                    }

                    tmpKlaw = OdczytKlawiatury(3, touchCollection);
                    if (tmpKlaw != "" && tmpKlaw != "<")
                    {
                        if (setAvatarName.Length < 10)
                        {
                            setAvatarName += tmpKlaw;
                        }
                    }
                    else if (tmpKlaw == "<")
                    {
                        if (setAvatarName.Length > 0) { setAvatarName = setAvatarName.Substring(0, setAvatarName.Length - 1); } else { setAvatarName = ""; }
                    }

                    // This runs after the general tick on the same clock fields. Whenever the
                    // interval has passed, that tick has already reset it, so this toggle does not
                    // fire.
                    nowTime = gameTime.TotalGameTime;
                    dtFrame = nowTime - previousFrameChangeTime;
                    timePerFrame = TimeSpan.FromSeconds(0.2f);
                    if (dtFrame > timePerFrame)
                    {
                        previousFrameChangeTime = nowTime;
                        if (migTbl == "tbl2") { migTbl = "tbl3"; } else { migTbl = "tbl2"; }
                    }
                }
            }
            // World: back returns to MainMenu. Go builds the same three-entry game as the titbut1
            // start and also sets cWorld, which Podium reads.
            if (GameState.stateGame == GameState.StateGame.World)
            {
                if (TouchSelect(worldButtonBack, TouchLocationState.Released))
                {
                    GameState.stateGame = GameState.StateGame.MainMenu;
                }
                if (TouchSelect(worldButtonGo, TouchLocationState.Released))
                {
                    StopMusic();
                    if (heroAttr.zaleglaReklama == 1) { ReklamaDuza(); }
                    heroAttr.zaleglaReklama = 0;
                    Tools.SaveGame(heroAttr);
                    ZerujGre();
                    ktRunda = 0;
                    telefonKtGracz = 0;
                    telefonGracze = new ArrayList();
                    heroAttr.ktHaslo++;
                    if (heroAttr.ktHaslo >= alPytania.Length) { heroAttr.ktHaslo = 0; }
                    Tools.SaveGame(heroAttr);
                    PrzygotowaniaHasla();
                    Tools.Gracz g;
                    g.gracz = Tools.RodzajGracza.user;
                    g.imie = heroAttr.name;
                    g.kt = heroAttr.ktAv;
                    g.mezczyzna = heroAttr.sexAv == 0 ? true : false;
                    g.maxScore = 0;
                    g.score = 0;
                    telefonGracze.Add(g);
                    Tools.Gracz g1;
                    int ktg = heroAttr.ktAv;
                    int kt1 = -1;
                    for (int i = 0; i < 2; i++)
                    {
                        Random r1 = new Random();
                        int m = r1.Next(0, 100);
                        if (m < 50) { m = 0; } else { m = 1; }
                        g1.gracz = Tools.RodzajGracza.komputer;
                        if (m == 0) { g1.imie = imieM[r1.Next(0, imieM.Count)].ToString(); }
                        else { g1.imie = imieW[r1.Next(0, imieW.Count)].ToString(); }
                        g1.kt = r1.Next(1, 10);
                        while (g1.kt == ktg || g1.kt==kt1) { g1.kt = r1.Next(1, 10); }
                        kt1 = g1.kt;
                        g1.mezczyzna = m == 0 ? true : false;
                        g1.maxScore = 0;
                        g1.score = 0;
                        telefonGracze.Add(g1);
                    }
                    FazaState.state = FazaState.State.WyborAkcji;
                    GameState.stateGame = GameState.StateGame.GoracyTelefon;
                    // cWorld is set last. MainMenu clears it on every frame the menu is shown.
                    cWorld = true;
                }
            }
        }
        // The Intro fade runs even while a dialog holds the gate above. koloRotate turns at 0.0008
        // per millisecond, and the fade advances at most one step per frame, once 20 ms have
        // passed.
        if (GameState.stateGame == GameState.StateGame.Intro)
        {
            float t = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            koloRotate += 0.0008f * t;
            nowTimeZ = gameTime.TotalGameTime;
            dtFrameZ = nowTimeZ - previousFrameChangeTimeZ;
            timePerFrameZ = TimeSpan.FromSeconds(0.020f);
            if (dtFrameZ > timePerFrameZ)
            {
                previousFrameChangeTimeZ = nowTimeZ;
                // Phase 0 lowers mAlphaValue by 6 per step. From 255 it reaches 3 after 42 steps
                // and -3 after the 43rd, and the next step sets it to 0 and enters phase 1. Phase
                // 1 waits until zli passes 20.
                if (faza == 0)
                {
                    mAlphaObValue = 255;
                    if (mAlphaValue > 0) { mAlphaValue -= 6; } else { faza = 1; mAlphaValue = 0; }
                }
                else if (faza == 1)
                {
                    zli++;
                    if (zli > 20) { faza = 2; }
                }
                else if (faza == 2)
                {
                    // Phase 2 raises mAlphaValue by 6 until it is no longer below 255, then sets
                    // it to 255. An empty heroAttr.name leads to SetAvatar; otherwise music starts
                    // and MainMenu opens.
                    if (mAlphaValue < 255) { mAlphaValue += 6; } else
                    {
                        mAlphaValue = 255;
                        if (heroAttr.name == "")
                        {
                            GameState.stateGame = GameState.StateGame.SetAvatar;
                        }
                        else
                        {
                            PlayMusic();
                            GameState.stateGame = GameState.StateGame.MainMenu;
                        }
                    }
                }
            }
        }
    }
}
