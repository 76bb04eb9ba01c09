/*
 * Draws every screen and dialog of the word-guessing game, shows ads, hit-tests touches, reads the
 * on-screen keyboards, and runs the turn, round and bot-decision rules. Draw chooses a background
 * from GameState.stateGame and adds the parts for the current FazaState.state phase. It draws
 * dialog overlays last so they sit on top. The letter checks reveal matches from aktHaslo into
 * ukrHaslo and add each tried letter to wybraneLitery, which the keyboard reader then skips. Round
 * and game transitions bank scores, reset the shared turn fields and save heroAttr through
 * Tools.SaveGame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

using System.Net;

using AdMobBuddy;

namespace GarveVel
{
  partial class GameLevel : DrawableGameComponent
  {
    /// <summary>
    /// Draws the language picker and rebuilds buttonChLang on every draw: slot 0 holds the current
    /// language and slots 1–16 hold the others in two columns of eight.
    /// </summary>
    private void DrawJezyk(SpriteBatch spriteBatch, SpriteRender spriteRender) // jeżyk
    {
      // Both tables share indices, so one index reads a display name and its code. Index 0 is the
      // blank entry used when language matches no code.
      string[] strCh = new string[18] { "", "Polski", "English", "Български", "Hrvatski", "Čeština", "Dansk", "Suomen", "Ελληνικά", "Española", "Deutsch", "Portugues", "Русский", "Română", "Slovenský", "Türk", "Magyar", "Italiana" };
      string[] strLang = new string[18] { "", "pl", "en", "bg", "hr", "cs", "da", "fi", "el", "es", "de", "pt", "ru", "ro", "sk", "tr", "hu", "it" };

      int ktElem = 0;
      // The loop keeps the last match. If nothing matches, ktElem stays 0 and the blank entry goes
      // in the top slot.
      for (int i = 0; i < strLang.Length; i++)
      {
        if (strLang[i] == language)
        {
          ktElem = i;
        }
      }

      // Takes the smaller of the width and height ratios so the whole panel fits. For example,
      // ratios of 0.5 and 0.75 give a scale of 0.5.
      float scale = 1.0f;
      float ratio = GraphicsDevice.Viewport.Width / (float)maxWidth;
      float ratio1 = GraphicsDevice.Viewport.Height / (float)(maxHeight);
      if (ratio < ratio1)
      {
        scale = ratio;
      }
      else
      {
        scale = ratio1;
      }

      // Places the panel so its design point (315, 519) falls on the viewport centre. Every later
      // offset is in design units multiplied by scale.
      Vector2 v = new Vector2(GraphicsDevice.Viewport.Width / 2.0f - 315.0f * scale, GraphicsDevice.Viewport.Height / 2.0f - 519.0f * scale);

      spriteRender.DrawScale(spriteRek.Sprite("opbk"), v, new Vector2(scale, scale), Color.White, (0), SpriteEffects.None);

      // Stored in a field, so the exit button's position follows the panel's current scale and
      // placement.
      buttonOpExit = v + new Vector2(52 * scale, 30 * scale);

      spriteRender.DrawScale(spriteRek.Sprite("op0"), buttonOpExit, new Vector2(scale, scale), Color.White, (0), SpriteEffects.None);

      Vector2 r;
      Vector2 y;
      r = v + new Vector2(39 * scale, 165 * scale);
      spriteRender.DrawScale(spriteRek.Sprite("op5"), r, new Vector2(scale, scale), Color.White, (0), SpriteEffects.None);
      float scVn = 0.5f;
      // szur is half the drawn text width; subtracting it centres the name on x = 315, the middle
      // of the wide top button.
      float szur = font.MeasureString(strCh[ktElem]).X * scale * scVn / 2;
      y = v + new Vector2(315 * scale, (183) * scale);
      spriteBatch.DrawString(font, strCh[ktElem], y - new Vector2(szur, 0), Color.White, (0), new Vector2(0, 0), scale * scVn, (SpriteEffects.None), 1.0f);

      ButtonLang bl = new ButtonLang();
      bl.x = r.X;
      bl.y = r.Y;
      // Width and height are stored in design units, while x and y are already scaled screen
      // positions.
      bl.w = 549;
      bl.h = 72;
      bl.js = strLang[ktElem];
      buttonChLang[0] = bl;

      // Rows are 94 design units apart, and the first row starts one row below the top button.
      int margin = 94;
      int i1 = 1;
      int ii = 1;
      // i1 walks the language table from index 1 and skips ktElem once. With language "en" (index
      // 2), the left column shows indices 1 and 3–9 and the right column shows 10–17, so the 16
      // other languages fill the 2×8 grid.
      for (int i = 0; i < 8; i++)
      {
        if (i1 == ktElem)
        {
          i1++;
        }

        r = v + new Vector2(39 * scale, (165 + margin * (i + 1)) * scale);
        spriteRender.DrawScale(spriteRek.Sprite("op7"), r, new Vector2(scale, scale), Color.White, (0), SpriteEffects.None);
        scVn = 0.5f;
        szur = font.MeasureString(strCh[i1]).X * scale * scVn / 2;
        y = v + new Vector2(175 * scale, (183 + margin * (i + 1)) * scale);
        spriteBatch.DrawString(font, strCh[i1], y - new Vector2(szur, 0), Color.White, (0), new Vector2(0, 0), scale * scVn, (SpriteEffects.None), 1.0f);
        bl = new ButtonLang();
        bl.x = r.X;
        bl.y = r.Y;
        bl.w = 263;
        bl.h = 72;
        bl.js = strLang[i1];
        buttonChLang[ii] = bl;

        i1++;
        ii++;
      }

      // Carries on from the i1 and ii left by the first column, so these eight buttons take the
      // next languages and buttonChLang slots 9–16.
      for (int i = 0; i < 8; i++)
      {
        if (i1 == ktElem)
        {
          i1++;
        }

        r = v + new Vector2(325 * scale, (165 + margin * (i + 1)) * scale);
        spriteRender.DrawScale(spriteRek.Sprite("op7"), r, new Vector2(scale, scale), Color.White, (0), SpriteEffects.None);
        scVn = 0.5f;
        szur = font.MeasureString(strCh[i1]).X * scale * scVn / 2;
        // Names in this column are centred on x = 450; names in the left column are centred on x =
        // 175.
        y = v + new Vector2(450 * scale, (183 + margin * (i + 1)) * scale);
        spriteBatch.DrawString(font, strCh[i1], y - new Vector2(szur, 0), Color.White, (0), new Vector2(0, 0), scale * scVn, (SpriteEffects.None), 1.0f);


        bl = new ButtonLang();
        bl.x = r.X;
        bl.y = r.Y;
        bl.w = 263;
        bl.h = 72;
        bl.js = strLang[i1];
        buttonChLang[ii] = bl;

        i1++;
        ii++;
      }
    }

    /// <summary>
    /// Draws the logo at double screen scale, then covers the screen with the "black" sprite, whose
    /// alpha comes from mAlphaValue, to produce a fade.
    /// </summary>
    private void DrawIntro(SpriteBatch spriteBatch, SpriteRender spriteRender)
    {
      Vector2 pos = new Vector2(0, 0);
      spriteRender.DrawScale(spriteLogo.Sprite("logo"), pos * Settings.ScreenScale + Settings.ScreenCenterVector, new Vector2(Settings.ScreenScale * 2, Settings.ScreenScale * 2), Color.White, (0), SpriteEffects.None);

      float scale = 1.0f;
      // These are integer divisions: a 1080×1920 viewport gives 109 and 193. The larger value is
      // used so the overlay covers both dimensions.
      float ratio = GraphicsDevice.Viewport.Width / 10 + 1;
      float ratio1 = GraphicsDevice.Viewport.Height / 10 + 1;
      if (ratio < ratio1)
      {
        scale = ratio1;
      }
      else
      {
        scale = ratio;
      }

      // Keeps the alpha within 0–255 whatever value mAlphaValue holds.
      int alphaInt = MathHelper.Clamp(mAlphaValue, 0, 255);
      Color col = new Color(255, 255, 255, alphaInt);

      spriteRender.DrawScale(spriteLogo.Sprite("black"), new Vector2(0, 0) * Settings.ScreenScale, new Vector2(scale, scale), col, (0), SpriteEffects.None);
    }

    /// <summary>
    /// Renders one frame inside a single deferred sprite batch. Later draws appear over earlier
    /// ones, so backgrounds come first and dialogs last.
    /// </summary>
    public void Draw(SpriteBatch spriteBatch, SpriteRender spriteRender, GameTime gameTime)
    {
      GraphicsDevice.Clear(Color.Black);

      //SCALE
      spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, null);

      // Backgrounds are scaled by height only; a viewport whose height equals maxHeight draws them
      // at 1:1.
      float scale = GraphicsDevice.Viewport.Height / (float)maxHeight;

      // The intro draws its own logo and fade instead of a background.
      if (GameState.stateGame != GameState.StateGame.Intro)
      {
        if (GameState.stateGame == GameState.StateGame.MainMenu)
        {
          spriteRender.DrawScale(spriteBg.Sprite("bg1"), new Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height / 2), new Vector2(scale, scale), Color.White, (0), SpriteEffects.None);
        }
        else
        {
          spriteRender.DrawScale(spriteBg2.Sprite("bg2"), new Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height / 2), new Vector2(scale, scale), Color.White, (0), SpriteEffects.None);
        }
      }
      else
      {
        DrawIntro(spriteBatch, spriteRender);
      }

      // Main game screen; the order below layers the automatic-turn view, the board, the controls,
      // the wheel, the avatars and then the phase banners.
      if (GameState.stateGame == GameState.StateGame.GoracyTelefon)
      {
        if (FazaState.state == FazaState.State.Automat || automatWyswietlWynik)
        {
          DrawAutomat(spriteBatch, spriteRender);
        }

        // tablica
        if (FazaState.state != FazaState.State.Rozwiazanie)
        {
          // Outside the solving phase the position passed is (-1, -1), the same value
          // TouchSelectMove returns when no touch hits. In the solving phase GetPosTable's value
          // is passed.
          DrawTable(spriteBatch, spriteRender, 350, ukrHaslo, pytanieText, new Vector2(-1, -1));
        }
        else
        {
          DrawTable(spriteBatch, spriteRender, 350, ukrHaslo, pytanieText, GetPosTable());
        }


        if (FazaState.state == FazaState.State.WyborAkcji || FazaState.state == FazaState.State.WjazdKreciola)
        {
          DrawWybor(spriteBatch, spriteRender);
        }
        else if (FazaState.state == FazaState.State.Spolgloska)
        {
          // tmpKtKlaw picks the keyboard set for the letter and solve phases. While the wheel
          // slides away, keyboard 1 is drawn if the player stays, and the action choice is drawn
          // if the player changes.
          DrawKeyboard(spriteBatch, spriteRender, "", "", tmpKtKlaw);
        }
        else if (FazaState.state == FazaState.State.ZjazdKreciola && cZmianaGracza)
        {
          DrawWybor(spriteBatch, spriteRender);
        }
        else if (FazaState.state == FazaState.State.ZjazdKreciola && !cZmianaGracza)
        {
          DrawKeyboard(spriteBatch, spriteRender, "", "", 1);
        }
        else if (FazaState.state == FazaState.State.Samogloska)
        {
          DrawKeyboard(spriteBatch, spriteRender, "", "", tmpKtKlaw);
        }
        else if (FazaState.state == FazaState.State.Rozwiazanie)
        {
          DrawKeyboard(spriteBatch, spriteRender, "", "", tmpKtKlaw);
        }

        // kreciolY pushes the wheel down below the bottom of the design area; NextRund and
        // ZerujGre set it to 1150.
        DrawKolo(spriteRender, new Vector2(maxWidth / 2, maxHeight + kreciolY), 1.0f);

        DrawAvatars(spriteBatch, spriteRender);

        if (cWyswietlicWynik1)
        {
          DrawLiteraWynik(spriteBatch, spriteRender, tmpKlaw);
        }

        if (FazaState.state == FazaState.State.RozwiazanieOK)
        {
          // Placed 150 design units above the bottom and 7 units left of centre, then mapped to
          // the screen with the shared ScreenScale and centre offset.
          Vector2 v1 = new Vector2(maxWidth / 2, maxHeight - 150) * Settings.ScreenScale + Settings.ScreenCenterVector - new Vector2(7, 0) * Settings.ScreenScale;
          spriteRender.DrawScale(spriteKey.Sprite("ok"), v1, new Vector2(Settings.ScreenScale, Settings.ScreenScale), Color.White, (0), SpriteEffects.None);
        }

        if (FazaState.state == FazaState.State.Pass)
        {
          // The pass banner sits at two thirds of maxHeight and is drawn at double scale.
          int hh = (int)(((maxHeight / 3) * 2.0f));
          spriteRender.DrawScale(spriteButtons.Sprite("pass"), new Vector2(maxWidth / 2, hh) * Settings.ScreenScale + Settings.ScreenCenterVector, new Vector2(Settings.ScreenScale * 2, Settings.ScreenScale * 2), Color.White, (0), SpriteEffects.None);
        }

        if (FazaState.state == FazaState.State.Podium)
        {
          DrawPodium(spriteBatch, spriteRender);
        }
      }

      if (GameState.stateGame == GameState.StateGame.MainMenu)
      {
        DrawWyborTitle(spriteBatch, spriteRender);
      }

      if (GameState.stateGame == GameState.StateGame.SetAvatar)
      {
        // Avatar setup and player selection both use keyboard 3 to enter a name.
        DrawKeyboard(spriteBatch, spriteRender, "", "", 3);
        DrawImie(spriteBatch, spriteRender, setAvatarName, setAvatarSex, setAvatar);
      }

      if (GameState.stateGame == GameState.StateGame.WyborGraczy)
      {
        if (FazaState.state == FazaState.State.WyborGraczy)
        {
          DrawKeyboard(spriteBatch, spriteRender, "", "", 3);
          DrawImie(spriteBatch, spriteRender, setAvatarName, setAvatarSex, setAvatar);
        }
        else
        {
          DrawWyborGracza(spriteBatch, spriteRender);
        }
      }

      if (GameState.stateGame == GameState.StateGame.World)
      {
        DrawWorld(spriteBatch, spriteRender);
      }

      // Dialog overlays are drawn after the screens so they cover them. The info, options and
      // language dialogs appear only in the main menu.
      if (cButtonBackPress)
      {
        DrawExitConfirm(spriteBatch, spriteRender);
      }

      if (cButtonInternet)
      {
        DrawInternetConfirm(spriteBatch, spriteRender);
      }

      if (cButtonRate)
      {
        DrawPytanie(spriteBatch, spriteRender);
      }

      if (cButtonInfo && GameState.stateGame == GameState.StateGame.MainMenu)
      {
        DrawInfoConfirm(spriteBatch, spriteRender);
      }

      if (cOpcje && GameState.stateGame == GameState.StateGame.MainMenu)
      {
        DrawOpcje(spriteBatch, spriteRender);
      }

      if (cLanguage && GameState.stateGame == GameState.StateGame.MainMenu)
      {
        DrawJezyk(spriteBatch, spriteRender);
      }

      spriteBatch.End();
    }

    /// <summary>
    /// Returns true only if a read stream to a fixed web address opens; any exception gives false.
    /// The call blocks until the request succeeds or fails.
    /// </summary>
    public static bool isInternetConnection()
    {
      try
      {
        using (WebClient client = new WebClient())
        using (client.OpenRead("http://www.google.com"))
          return true;
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Steps heroAttr.ktReklama through 0, 1, 2 and back to 0, saves, and closes the exit
    /// confirmation.
    /// </summary>
    void EndAds()
    {
      heroAttr.ktReklama++;
      if (heroAttr.ktReklama == 3)
      {
        heroAttr.ktReklama = 0;
      }

      Tools.SaveGame(heroAttr);
      cButtonBackPress = false;
    }

    /// <summary>
    /// Reward callback: stops the music, clears zaleglaReklama and saves; EndAds then advances the
    /// counter and saves again.
    /// </summary>
    private void NextLevelAds(object obj, RewardedVideoEventArgs e)
    {
      MediaPlayer.Stop();

      heroAttr.zaleglaReklama = 0;

      Tools.SaveGame(heroAttr);

      EndAds();
    }

    void ReklamaDuza()
    {
      // Ads run only when cReklama is set and vip is not 10. Otherwise EndAds runs directly, so
      // the counter still advances.
      if (cReklama && heroAttr.vip != 10)
      {
        // With no connection, the internet dialog is raised and EndAds is not called, so the
        // counter and the back-press flag stay as they are.
        if (!isInternetConnection())
        {
          cButtonInternet = true;
          return;
        }

        IAdManager adManager = Game.Services.GetService<IAdManager>();

        // Removing the handler before adding it keeps exactly one NextLevelAds subscription
        // however often this runs, so each reward is handled once.
        adManager.OnVideoReward -= NextLevelAds;
        adManager.OnVideoReward += NextLevelAds;
        adManager.DisplayRewardedVideoAd();
      }
      else
      {
        EndAds();
      }
    }

    /// <summary>
    /// Interstitial version: nothing happens when ads are off. When an ad is shown, EndAds runs
    /// straight after the display call rather than waiting for an event.
    /// </summary>
    void Reklama()
    {
      if (cReklama && heroAttr.vip != 10)
      {
        if (!isInternetConnection())
        {
          cButtonInternet = true;
          return;
        }

        IAdManager adManager = Game.Services.GetService<IAdManager>();
        adManager.DisplayInterstitialAd();
        MediaPlayer.Stop();
        EndAds();

      }
    }

    /// <summary>
    /// Reports whether any touch in touchCollection with the given state lies strictly inside
    /// target; points on the edges do not count.
    /// </summary>
    bool TouchSelect(Rectangle target, TouchLocationState state)
    {
      foreach (var touch in touchCollection)
      {
        // The non-short-circuit & evaluates every test, but the result is the same as with &&.
        if (touch.State == state & touch.Position.X > target.Left &
           touch.Position.X < target.Right &
           touch.Position.Y > target.Top & touch.Position.Y < target.Bottom)
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Same hit test as TouchSelect, but returns the first matching touch position, or (-1, -1)
    /// when none matches.
    /// </summary>
    Vector2 TouchSelectMove(Rectangle target, TouchLocationState state)
    {
      foreach (var touch in touchCollection)
      {
        if (touch.State == state & touch.Position.X > target.Left &
           touch.Position.X < target.Right &
           touch.Position.Y > target.Top & touch.Position.Y < target.Bottom)
        {
          return touch.Position;
        }
      }
      return new Vector2(-1, -1);
    }

    /// <summary>
    /// Returns the text of the first pressed key on keyboard id (1, 2 or 3) that is not yet in
    /// wybraneLitery, and plays sound 1. Any other id, no press, or only used keys give "".
    /// </summary>
    string OdczytKlawiatury(int id, TouchCollection touchCollection)
    {
      int i;

      if (id == 1)
      {
        for (i = 0; i < alKeys_1.Count; i++)
        {
          Key k = (Key)alKeys_1[i];
          if (TouchSelect(new Rectangle((int)k.position.X, (int)k.position.Y, (int)k.width, (int)k.height), TouchLocationState.Pressed))
          {
            // A used letter is skipped without ending the search, so pressing a used key gives ""
            // unless another key also matches.
            if (wybraneLitery.IndexOf(k.key) < 0)
            {
              PlaySfx(1);
              return k.key;
            }
          }

        }
      }

      if (id == 2)
      {
        for (i = 0; i < alKeys_2.Count; i++)
        {
          Key k = (Key)alKeys_2[i];
          if (TouchSelect(new Rectangle((int)k.position.X, (int)k.position.Y, (int)k.width, (int)k.height), TouchLocationState.Pressed))
          {
            if (wybraneLitery.IndexOf(k.key) < 0)
            {
              PlaySfx(1);
              return k.key;
            }
          }
        }
      }

      if (id == 3)
      {
        for (i = 0; i < alKeys_3.Count; i++)
        {
          Key k = (Key)alKeys_3[i];
          if (TouchSelect(new Rectangle((int)k.position.X, (int)k.position.Y, (int)k.width, (int)k.height), TouchLocationState.Pressed))
          {
            if (wybraneLitery.IndexOf(k.key) < 0)
            {
              PlaySfx(1);
              return k.key;
            }
          }
        }
      }

      return "";
    }

    /// <summary>
    /// Starts the next player's turn. It resets the wheel rotation, picks a random start position
    /// from 0 to 33 (Next excludes 34) with its angle from koloStart, and advances telefonKtGracz
    /// with wrap-around: with 3 players, index 2 becomes 0.
    /// </summary>
    void ZmianaGracza()
    {
      rot = 0.0f;
      Random rnd = new Random();
      ktKoloPos = rnd.Next(0, 34);
      koloRotate = koloStart[ktKoloPos];
      odgadnietaSpolgloska = false;
      telefonKtGracz++;
      if (telefonKtGracz >= telefonGracze.Count)
      {
        telefonKtGracz = 0;
      }
    }

    void ZmianaGraczaAutomat()
    {
      ZmianaGracza();

      odgadnietaSpolgloska = false;

      // User players get the action menu; other players go to the automatic turn.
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

    /// <summary>
    /// Reveals letter l and scores it. Each position where aktHaslo holds l gets l in ukrHaslo, and
    /// other positions keep their ukrHaslo character, so both strings must be the same length.
    /// </summary>
    bool SprawdzSpolgloske(string l)
    {
      //obliczyć punkty z rundy
      int i;
      int wysp = 0;
      // A letter already in wybraneLitery is not counted again: wysp stays 0, the miss sound plays
      // and false is returned.
      if (wybraneLitery.IndexOf(l) < 0)
      {
        string str1 = "";
        for (i = 0; i < aktHaslo.Length; i++)
        {
          if (aktHaslo[i].ToString() == l)
          {
            wysp++;
            str1 += l;

          }
          else
          {
            str1 += ukrHaslo[i].ToString();
          }
        }

        ukrHaslo = str1;

        // Points are this round's wedge value times the number of matches; a 200 wedge with 3 hits
        // adds 600 to the current player.
        int score = koloKasa[ktRunda][ktKoloPos];

        // The player is read from the list, changed, and stored back at the same index.
        Tools.Gracz gr = (Tools.Gracz)telefonGracze[telefonKtGracz];
        gr.score += score * wysp;
        telefonGracze[telefonKtGracz] = gr;

        wybraneLitery += l;
      }
      // tmpWysp holds the match count from the most recent check.
      tmpWysp = wysp;

      if (wysp > 0)
      {
        PlaySfx(2);
      }
      else
      {
        PlaySfx(3);
      }

      if (wysp > 0)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Same reveal as SprawdzSpolgloske, but awards no points.
    /// </summary>
    bool SprawdzSamogloske(string l)
    {
      int i;
      int wysp = 0;
      if (wybraneLitery.IndexOf(l) < 0)
      {
        string str1 = "";
        for (i = 0; i < aktHaslo.Length; i++)
        {
          if (aktHaslo[i].ToString() == l)
          {
            wysp++;
            str1 += l;
          }
          else
          {
            str1 += ukrHaslo[i].ToString();
          }
        }

        ukrHaslo = str1;

        wybraneLitery += l;
      }

      tmpWysp = wysp;

      if (wysp > 0)
      {
        PlaySfx(2);
      }
      else
      {
        PlaySfx(3);
      }

      if (wysp > 0)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Only sets the next phase; no delay happens here.
    /// </summary>
    private void Pauza(FazaState.State nextState)
    {
      FazaState.state = nextState;
    }

    /// <summary>
    /// Moves on only while ktRunda is below 3, so rounds 0–3 are played. The interstitial ad is
    /// tried first.
    /// </summary>
    private void NextRund()
    {
      if (ktRunda < 3)
      {
        Reklama();

        ktRunda++;
        // Only the current player's round score is added to maxScore; every player's round score
        // is cleared below.
        Tools.Gracz gr = (Tools.Gracz)telefonGracze[telefonKtGracz];
        gr.maxScore += gr.score;
        gr.score = 0;
        telefonGracze[telefonKtGracz] = gr;
        // nieukończono ruchu
        cZmianaGracza = false;
        wybraneLitery = "";
        cZmianaPosKola = false;
        cPointerMove = false;
        odgadnietaSpolgloska = false;
        brakSpolglosek = false;
        FazaState.state = FazaState.State.WyborAkcji;

        kreciolY = 1150;

        rot = 0;
        odS = "";
        doS = "";
        roS = "";

        Random rnd = new Random();
        ktKoloPos = rnd.Next(0, 34);
        koloRotate = koloStart[ktKoloPos];

        for (int i = 0; i < telefonGracze.Count; i++)
        {
          Tools.Gracz p = (Tools.Gracz)telefonGracze[i];
          p.score = 0;
          telefonGracze[i] = p;
        }

        // Moves to the next phrase index, wrapping to 0 after the last entry of alPytania, and
        // saves before the phrase is prepared.
        heroAttr.ktHaslo++;

        if (heroAttr.ktHaslo >= alPytania.Length)
        {
          heroAttr.ktHaslo = 0;
        }

        Tools.SaveGame(heroAttr);


        PrzygotowaniaHasla();

        rot = 0;

        // nextAutomat overrides the WyborAkcji set above so that a bot starts the round; the flag
        // is cleared after one use.
        if (nextAutomat)
        {
          FazaState.state = FazaState.State.Automat;
        }
        nextAutomat = false;

      }
    }

    /// <summary>
    /// Finishes the last round: plays the fanfare, banks the current player's score, clears every
    /// round score, shows the podium and counts the game.
    /// </summary>
    private void EndRund()
    {
      // Wygrana fanfary 
      PlaySfx(7);

      Tools.Gracz gr = (Tools.Gracz)telefonGracze[telefonKtGracz];
      gr.maxScore += gr.score;
      gr.score = 0;
      telefonGracze[telefonKtGracz] = gr;


      for (int i = 0; i < telefonGracze.Count; i++)
      {
        Tools.Gracz p = (Tools.Gracz)telefonGracze[i];
        p.score = 0;
        telefonGracze[i] = p;
      }

      FazaState.state = FazaState.State.Podium;

      heroAttr.ktGra++;
      Tools.SaveGame(heroAttr);
      // The rating prompt appears once ktGra is above 4 while cOpinia is below 1.
      if (heroAttr.ktGra > 4 && heroAttr.cOpinia < 1)
      {
        cButtonRate = true;
      }
    }

    /// <summary>
    /// Decides what follows a reveal. With roz false outside the solving phase, a fully revealed
    /// phrase ends the round: rounds 0–2 go to RozwiazanieOK and the last round calls EndRund, and
    /// this path returns false. With roz true, it returns true only in the solving phase when the
    /// phrase is complete.
    /// </summary>
    bool CNextRund(bool roz)
    {
      if (!roz && FazaState.state != FazaState.State.Rozwiazanie)
      {
        if (aktHaslo == ukrHaslo)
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
      }

      if (roz)
      {
        if (FazaState.state == FazaState.State.Rozwiazanie)
        {
          if (aktHaslo == ukrHaslo)
          {
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Resets the turn, wheel and phrase fields for a new game; player scores, the player list and
    /// heroAttr are not touched.
    /// </summary>
    private void ZerujGre()
    {

      zliPass = 0;

      wybraneLitery = "";
      ktRunda = 0;
      cZmianaPosKola = false;
      cPointerMove = false;
      odgadnietaSpolgloska = false;
      brakSpolglosek = false;
      kreciolY = 1150;
      rot = 0;
      Random rnd = new Random();
      ktKoloPos = rnd.Next(0, 34);
      koloRotate = koloStart[ktKoloPos];

      telefonKtGracz = 0;

      aktHaslo = "";
      ukrHaslo = "";
      odgHaslo = "";
      tmpHaslo = "";
    }

    /// <summary>
    /// Makes a random bot decision. kt is the level (0–2), ratio is the revealed share in percent,
    /// and co picks one probability range; a kt or co outside these leaves every range at 0 and
    /// returns false.
    /// </summary>
    bool ObliczBot(int kt,float ratio, int co)
    {
      float r1 = 0, r2 = 0;
      float r3 = 0, r4 = 0;
      float r5 = 0, r6 = 0;
      float r7 = 0, r8 = 0;

      float r9 = 0, r10 = 0;

      ratio /= 100.0f;
      // przedział odsłoniętych liter dla poziomów 1 i 2, te same progi co dla poziomu 0
      int przedzial = ratio <= 0.41f ? 0 : ratio <= 0.61f ? 1 : ratio <= 0.81f ? 2 : ratio <= 0.91f ? 3 : 4;

      switch (kt)
      {
        // Level 0 chooses its ranges with its own chain over the same bands, and every band
        // replaces the values set just before it.
        case 0:

          r1 = 0.10f;
          r2 = 0.30f;

          r3 = 0.25f;
          r4 = 0.60f;

          r5 = 0.20f;
          r6 = 0.50f;

          if (ratio <= 0.41f)
          {
            r1 = 0.10f;
            r2 = 0.25f;

            r3 = 0.45f;
            r4 = 0.80f;

            r5 = 0.20f;
            r6 = 0.50f;

            // With these zero ranges, co values 3–5 always fail in this band.
            r7 = 0.00f;
            r8 = 0.00f;

            r9 = 0f;
            r10 = 0f;

          }
          else if (ratio > 0.41f && ratio <= 0.61f)
          {
            r1 = 0.10f;
            r2 = 0.35f;

            r3 = 0.45f;
            r4 = 0.80f;

            r5 = 0.20f;
            r6 = 0.50f;

            r7 = 0.25f;
            r8 = 0.45f;

            r9 = 0.50f;
            r10 = 0.65f;
          }
          else if (ratio > 0.61f && ratio <= 0.81f)
          {
            r1 = 0.40f;
            r2 = 0.70f;

            r3 = 0.45f;
            r4 = 0.80f;

            r5 = 0.40f;
            r6 = 0.70f;

            r7 = 0.45f;
            r8 = 0.75f;

            r9 = 0.55f;
            r10 = 0.80f;
          }
          else if (ratio > 0.81f && ratio <= 0.91f)
          {
            r1 = 0.40f;
            r2 = 0.70f;

            r3 = 0.45f;
            r4 = 0.80f;

            r5 = 0.40f;
            r6 = 0.70f;

            r7 = 0.70f;
            r8 = 0.90f;

            r9 = 0.80f;
            r10 = 1f;
          }
          else if (ratio > 0.91f)
          {
            r1 = 0.40f;
            r2 = 0.70f;

            r3 = 0.45f;
            r4 = 0.80f;

            r5 = 0.40f;
            r6 = 0.70f;

            r7 = 1.00f;
            r8 = 1.00f;

            r9 = 1f;
            r10 = 1f;
          }
          break;
        case 1:
          r1 = 0.50f;
          r2 = 0.80f;
          r3 = 0.50f;
          r4 = 0.80f;
          r5 = 0.50f;
          r6 = 0.80f;

          switch (przedzial)
          {
            case 0:
              r7 = 0.00f;
              r8 = 0.00f;

              r9 = 0f;
              r10 = 0f;
              break;

            case 1:
              r7 = 0.35f;
              r8 = 0.55f;

              r9 = 0.55f;
              r10 = 0.75f;
              break;
            case 2:
              r7 = 0.50f;
              r8 = 0.80f;

              r9 = 0.60f;
              r10 = 0.85f;
              break;
            case 3:
              r7 = 0.75f;
              r8 = 0.90f;

              r9 = 0.85f;
              r10 = 1f;
              break;
            case 4:
              r7 = 1.00f;
              r8 = 1.00f;

              r9 = 1f;
              r10 = 1f;

              break;
          }
          break;
        case 2:
          r1 = 0.60f;
          r2 = 0.85f;
          r3 = 0.60f;
          r4 = 0.85f;
          r5 = 0.60f;
          r6 = 0.90f;

          switch (przedzial)
          {
            case 0:
              r7 = 0.00f;
              r8 = 0.30f;

              r9 = 0f;
              r10 = 0.30f;
              break;

            case 1:
              r7 = 0.40f;
              r8 = 0.60f;

              r9 = 0.55f;
              r10 = 0.80f;
              break;
            case 2:
              r7 = 0.50f;
              r8 = 0.80f;

              r9 = 0.65f;
              r10 = 0.90f;
              break;
            case 3:
              r7 = 0.75f;
              r8 = 0.90f;

              r9 = 0.90f;
              r10 = 1f;
              break;
            case 4:
              r7 = 1.00f;
              r8 = 1.00f;

              r9 = 1f;
              r10 = 1f;
              break;
          }
          break;
      }

      // Converted to percent so that rnd.Next can pick whole numbers.
      r1 *= 100;
      r2 *= 100;
      r3 *= 100;
      r4 *= 100;
      r5 *= 100;
      r6 *= 100;
      r7 *= 100;
      r8 *= 100;
      r9 *= 100;
      r10 *= 100;


      bool c = false;
      Random rnd = new Random();
      float r;
      switch (co)//konsonanty
      {
        case 0:// 1
          // rnd.Next(min, max) picks a percent in [min, max), which times 10 becomes a per-mille
          // threshold; a second draw below 1000 succeeds when it falls under that threshold. With
          // kt 1, ratio 70 and co 3, r7–r8 are 50–80, so the chance of success is 50%–79%.
          r = rnd.Next((int)r1, (int)r2) * 10;
          if (r > 0 && rnd.Next(0, 1000) < r)
          {
            c = true;
          }
          break;
        case 1:// 2
          r = rnd.Next((int)r3, (int)r4) * 10;
          if (r > 0 && rnd.Next(0, 1000) < r)
          {
            c = true;
          }
          break;
        case 2:// 3
          r = rnd.Next((int)r5, (int)r6) * 10;
          if (r > 0 && rnd.Next(0, 1000) < r)
          {
            c = true;
          }
          break;
        case 3:// 4
          r = rnd.Next((int)r7, (int)r8) * 10;
          if (r > 0 && rnd.Next(0, 1000) < r)
          {
            c = true;
          }
          break;
        case 4:// 5
          // co 4 uses the same r7–r8 range as co 3.
          r = rnd.Next((int)r7, (int)r8) * 10;
          if (r > 0 && rnd.Next(0, 1000) < r)
          {
            c = true;
          }
          break;


        case 5:// 6
          // Equal bounds return that bound: 100–100 gives r = 1000, so the check always passes,
          // and 0–0 gives 0, so it always fails.
          r = rnd.Next((int)r9, (int)r10) * 10;
          if (r > 0 && rnd.Next(0, 1000) < r)
          {
            c = true;
          }
          break;
      }

      return c;
    }

  }
}
