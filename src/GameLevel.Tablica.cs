/*
 * Loads the level's sprite sheets, sounds and fonts, and settles the UI language. It then builds
 * the board text for the current answer and draws the spinning wheel, the four-row letter board
 * and a single tile sprite. LoadLevel fills the shared fields that the drawing methods read, such
 * as language, heroAttr, the sheets, sfx and koloRotate. It ends with PrzygotowaniaHasla, which
 * produces aktHaslo with every letter and ukrHaslo with the letters blanked. DrawTable renders
 * such a string as rows of 11, 13, 13 and 11 tiles, while DrawKolo maps koloRotate to one of 34
 * sectors and plays sfx[0] when the sector changes. CzySpolgloski and CzySamogloski compare the
 * two answer strings, and a few helpers open web pages in the system browser.
 */
using System;
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Xamarin.Essentials;


namespace GarveVel
{
    partial class GameLevel : DrawableGameComponent
    {
        public void LoadLevel()
        {
            // Resets these flags so that a repeated call starts from the same state as the first
            // one.
            cLanguage = false;
            cOpcje = false;

            language = Java.Util.Locale.Default.Language; //pobranie jezyka systemu

            // The saved game must be loaded before the language override below and before
            // PrzygotowaniaHasla, which reads heroAttr.ktHaslo.
            heroAttr = Tools.LoadGame();

            // A stored language choice wins over the device language, and a null or empty value
            // keeps the device one.
            if (heroAttr.language != "" && heroAttr.language != null)
            {
                language = heroAttr.language;
            }

            cButtonRate = false;

            // Any code outside these 17 falls back to English, so from here on language holds a
            // supported code; e.g. a device set to "fr" ends up with "en".
            if (language != "pl" && language != "bg" && language != "cs" && language != "da" && language != "de" && language != "el" && language != "en" && language != "es" && language != "fi" && language != "hr" && language != "hu" && language != "it" && language != "pt" && language != "ro" && language != "ru" && language != "sk" && language != "tr")
            {
                language = "en";
            }

            cZmianaGracza = false;

            SetupScale();

            // One loader bound to the game's ContentManager and GraphicsDevice serves every sheet;
            // each Load call takes only the asset name.
            SpriteSheetLoader loader = new SpriteSheetLoader(game.Content, GraphicsDevice);
            spriteKolo = loader.Load("fentetor", game);
            spriteBg = loader.Load("background1", game);
            spriteBg2 = loader.Load("background2", game);
            spriteTbl = loader.Load("tablica", game);
            spriteKey = loader.Load("keyboard", game);
            spriteAvatarM = loader.Load("m", game);
            spriteAvatarW = loader.Load("w", game);
            spriteAvatarP = loader.Load("p", game);
            spriteButtons = loader.Load("buttons", game);

            // There is one sheet per round: DrawKolo picks spriteWheels[ktRunda] and its sprite
            // "k" + (ktRunda + 1), so ktRunda must stay within 0..3.
            spriteWheels = new SpriteSheet[4];
            spriteWheels[0] = loader.Load("fentetor1", game);
            spriteWheels[1] = loader.Load("fentetor2", game);
            spriteWheels[2] = loader.Load("fentetor3", game);
            spriteWheels[3] = loader.Load("fentetor4", game);

            spriteTitle = loader.Load("title", game);
            spriteBravo = loader.Load("bravo", game);
            spriteLogo = loader.Load("quarenex", game);
            spriteRek = loader.Load("rek", game);
            spriteWorld = loader.Load("world", game);

            //audio
            sfx = new SoundEffect[8];
            // The indexes matter because callers play sounds by position; DrawKolo calls
            // PlaySfx(0), which is sfx[0], whenever the wheel enters a new sector.
            sfx[0] = game.Content.Load<SoundEffect>("snd_kolo2");
            sfx[1] = game.Content.Load<SoundEffect>("snd_button");
            sfx[2] = game.Content.Load<SoundEffect>("snd_ok");
            sfx[3] = game.Content.Load<SoundEffect>("snd_nook");
            sfx[4] = game.Content.Load<SoundEffect>("snd_brawo");
            sfx[5] = game.Content.Load<SoundEffect>("snd_ooo");
            sfx[6] = game.Content.Load<SoundEffect>("snd_button2");
            sfx[7] = game.Content.Load<SoundEffect>("snd_brawo2");
            music = game.Content.Load<Song>("music");

            wybraneLitery = "";

            // The round index is 0-based; DrawTable shows round 0 as "1/4".
            ktRunda = 0;
            cZmianaPosKola = false;
            cPointerMove = false;

            odgadnietaSpolgloska = false;
            brakSpolglosek = false;

            cButtonPurchase = false;

            kreciolY = 1150f;

            rot = 0f;
            al = new ArrayList();

            odS = "";
            doS = "";
            roS = "";

            Random r = new Random();
            // r.Next(0, 34) returns 0..33, one of the 34 sectors DrawKolo maps koloRotate to;
            // koloStart supplies that sector's start rotation, so it needs at least 34 entries.
            ktKoloPos = r.Next(0, 34);

            koloRotate = koloStart[ktKoloPos];

            // font is used for the category and round counter in DrawTable, and font2 for the
            // board letters.
            font = game.Content.Load<SpriteFont>("verdana");
            font2 = game.Content.Load<SpriteFont>("verdana2");

            // Runs only after language has its final value.
            Lokalizacja();

            GameState.stateGame = GameState.StateGame.Intro;
            // tmp is the width scale for a 622-unit-wide layout, and worldMaxPosY is minus the
            // amount by which 2000 units at that scale exceed the screen height; e.g. 1080x1920
            // gives tmp ≈ 1.736, 3472.7 − 1920 = 1552.7, so worldMaxPosY ≈ −1552.7, with worldPosY
            // starting there and worldMinPosY at 0.
            float tmp = (float)GraphicsDevice.Viewport.Width / 622;
            worldMaxPosY = ((2000 * tmp) - GraphicsDevice.Viewport.Height) * -1;
            worldPosY = worldMaxPosY;
            worldMinPosY = 0;

            // This must run last because it reads heroAttr.ktHaslo and alPytania and sets
            // aktHaslo, ukrHaslo and pytanieText for the board.
            PrzygotowaniaHasla();
        }

        /// <summary>
        /// Left empty because every asset is loaded in LoadLevel instead.
        /// </summary>
        protected override void LoadContent()
        {
        }

        /// <summary>
        /// Opens a fixed web page in the system-preferred browser; an exception thrown by the call
        /// is caught and ignored so the game keeps running.
        /// </summary>
        private void PolitykaPrywatnosci()
        {
            try
            {
                Xamarin.Essentials.Browser.OpenAsync("https://studio.example/privacy", BrowserLaunchMode.SystemPreferred);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Opens one of two store pages chosen by language: "pl" gets one listing and every other
        /// language gets the other; exceptions are ignored.
        /// </summary>
        private void AutoreklamaAli()
        {
            try
            {
                if (language != "pl")
                {
                    Xamarin.Essentials.Browser.OpenAsync("https://play.google.com/store/apps/details?id=com.QUARENEX.CoolWords", BrowserLaunchMode.SystemPreferred);
                }
                else
                {
                    Xamarin.Essentials.Browser.OpenAsync("https://play.google.com/store/apps/details?id=com.QUARENEX.DoSlownyRelaks", BrowserLaunchMode.SystemPreferred);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Opens a fixed store page in the system-preferred browser; an exception is caught and
        /// ignored.
        /// </summary>
        private void GoOcena()
        {
            try
            {
                Xamarin.Essentials.Browser.OpenAsync("https://play.google.com/store/apps/details?id=com.QUARENEX.GarveVel", BrowserLaunchMode.SystemPreferred);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Uses the same language-based choice of store page as AutoreklamaAli, with exceptions
        /// ignored.
        /// </summary>
        private void GoMilionerzy()
        {
            try
            {
                if (language != "pl")
                {
                    Xamarin.Essentials.Browser.OpenAsync("https://play.google.com/store/apps/details?id=com.QUARENEX.CoolWords", BrowserLaunchMode.SystemPreferred);
                }
                else
                {
                    Xamarin.Essentials.Browser.OpenAsync("https://play.google.com/store/apps/details?id=com.QUARENEX.DoSlownyRelaks", BrowserLaunchMode.SystemPreferred);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Opens a fixed store page in the system-preferred browser; an exception is caught and
        /// ignored.
        /// </summary>
        private void Rate()
        {
            try
            {

                Xamarin.Essentials.Browser.OpenAsync("https://play.google.com/store/apps/details?id=com.GarveVel", BrowserLaunchMode.SystemPreferred);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Decrypts the entry at heroAttr.ktHaslo and lays its answer words out on a four-row board
        /// padded with '#', returning the rows joined by '|'. The words go into row 2 for one word,
        /// rows 2–3 for two, rows 1–3 for three and all rows for four. Rows 1 and 4 are 11 cells
        /// wide and rows 2 and 3 are 13. Rows left unused are all '#', and the question part is
        /// stored in pytanieText as a side effect.
        /// </summary>
        private String GetTableFullText()
        {
            String txt1 = "";
            String txt2 = "";
            String txt3 = "";
            String txt4 = "";



            // Each entry decrypts to question|answer, and txt[1] holds the answer words separated
            // by '^'.
            String[] txt = Decrypt(alPytania[heroAttr.ktHaslo], "<DECRYPT_KEY>").Split("|");


            pytanieText = txt[0];

            String[] elements = txt[1].Split("^");
            // A single word goes in row 2, which leaves row 1 as 11 blanks and rows 3 and 4 as 13
            // blanks.
            if (elements.Length == 1)
            {
                txt1 = "###########";
                // For centring, the left pad is ceil((13 − len) / 2) and the right pad takes the
                // rest, so an odd remainder puts the extra '#' on the left. The decimal cast
                // happens before the division, so the .5 survives; e.g. a 4-letter word gets
                // ceil(4.5) = 5 on the left and 13 − 9 = 4 on the right.
                int tmp = (int)System.Math.Ceiling((decimal)(13 - elements[0].Length) / 2);
                for (int i = 0; i < tmp; i++)
                {
                    txt2 += "#";
                }
                txt2 += elements[0];
                for (int i = 0; i < (13 - (tmp + elements[0].Length)); i++)
                {
                    txt2 += "#";
                }

                txt3 = "#############";
                txt4 = "#############";
            }
            else if (elements.Length == 2)
            {
                // Two words fill rows 2 and 3, and only row 4 stays blank.
                txt1 = "###########";
                int tmp = (int)System.Math.Ceiling((decimal)(13 - elements[0].Length) / 2);
                for (int i = 0; i < tmp; i++)
                {
                    txt2 += "#";
                }
                txt2 += elements[0];
                for (int i = 0; i < (13 - (tmp + elements[0].Length)); i++)
                {
                    txt2 += "#";
                }

                tmp = (int)System.Math.Ceiling((decimal)(13 - elements[1].Length) / 2);
                for (int i = 0; i < tmp; i++)
                {
                    txt3 += "#";
                }
                txt3 += elements[1];
                for (int i = 0; i < (13 - (tmp + elements[1].Length)); i++)
                {
                    txt3 += "#";
                }

                txt4 = "#############";
            }
            else if (elements.Length == 3)
            {
                // Three words also use row 1, which is only 11 cells wide, so its centring uses
                // 11; e.g. a 5-letter word gets ceil(3) = 3 on the left and 11 − 8 = 3 on the
                // right.
                int tmp = (int)System.Math.Ceiling((decimal)(11 - elements[0].Length) / 2);
                for (int i = 0; i < tmp; i++)
                {
                    txt1 += "#";
                }
                txt1 += elements[0];
                for (int i = 0; i < (11 - (tmp + elements[0].Length)); i++)
                {
                    txt1 += "#";
                }

                tmp = (int)System.Math.Ceiling((decimal)(13 - elements[1].Length) / 2);
                for (int i = 0; i < tmp; i++)
                {
                    txt2 += "#";
                }
                txt2 += elements[1];
                for (int i = 0; i < (13 - (tmp + elements[1].Length)); i++)
                {
                    txt2 += "#";
                }

                tmp = (int)System.Math.Ceiling((decimal)(13 - elements[2].Length) / 2);
                for (int i = 0; i < tmp; i++)
                {
                    txt3 += "#";
                }
                txt3 += elements[2];
                for (int i = 0; i < (13 - (tmp + elements[2].Length)); i++)
                {
                    txt3 += "#";
                }
                txt4 = "#############";
            }
            else if (elements.Length == 4)
            {
                // Four words fill every row, with the 11-cell width used for rows 1 and 4 and 13
                // for rows 2 and 3.
                int tmp = (int)System.Math.Ceiling((decimal)(11 - elements[0].Length) / 2);
                for (int i = 0; i < tmp; i++)
                {
                    txt1 += "#";
                }
                txt1 += elements[0];
                for (int i = 0; i < (11 - (tmp + elements[0].Length)); i++)
                {
                    txt1 += "#";
                }

                tmp = (int)System.Math.Ceiling((decimal)(13 - elements[1].Length) / 2);
                for (int i = 0; i < tmp; i++)
                {
                    txt2 += "#";
                }
                txt2 += elements[1];
                for (int i = 0; i < (13 - (tmp + elements[1].Length)); i++)
                {
                    txt2 += "#";
                }

                tmp = (int)System.Math.Ceiling((decimal)(13 - elements[2].Length) / 2);
                for (int i = 0; i < tmp; i++)
                {
                    txt3 += "#";
                }
                txt3 += elements[2];
                for (int i = 0; i < (13 - (tmp + elements[2].Length)); i++)
                {
                    txt3 += "#";
                }

                tmp = (int)System.Math.Ceiling((decimal)(11 - elements[3].Length) / 2);
                for (int i = 0; i < tmp; i++)
                {
                    txt4 += "#";
                }
                txt4 += elements[3];
                for (int i = 0; i < (11 - (tmp + elements[3].Length)); i++)
                {
                    txt4 += "#";
                }
            }

            // For words that fit, the rows are 11, 13, 13 and 11 characters long, which is the
            // shape DrawTable indexes into.
            return txt1 + "|" + txt2 + "|" + txt3 + "|" + txt4;
        }

        /// <summary>
        /// Stores the full board text in aktHaslo and builds ukrHaslo by keeping each '#' and '|'
        /// and turning every other character into a space, so both strings share the same layout;
        /// e.g. "##KOT##" becomes "##   ##". CzySpolgloski and CzySamogloski compare the two
        /// strings, and DrawTable draws a space as an empty letter tile.
        /// </summary>
        private void PrzygotowaniaHasla()
        {
            aktHaslo = GetTableFullText();
            String s1 = "";
            for (int i = 0; i < aktHaslo.Length; i++)
            {
                if (aktHaslo[i] == '#' || aktHaslo[i] == '|')
                {
                    s1 += "" + aktHaslo[i];
                }
                else
                {
                    s1 += " ";
                }
            }
            ukrHaslo = s1;
        }





        //rysowanie koła
        private void DrawKolo(SpriteRender spriteRender, Vector2 pos, float scale)
        {
            // tmp doubles scale: "stp" is drawn at tmp / 2 (equal to scale) and "st" at tmp. Both
            // are lifted above pos by 265·tmp and 275·tmp units before screen scaling.
            float tmp = scale * 2;

            spriteRender.DrawScale
            (
                   spriteKolo.Sprite("stp"),
                   (pos * GameLevel.Settings.ScreenScale) - (new Vector2(0, 265 * tmp) * GameLevel.Settings.ScreenScale) + GameLevel.Settings.ScreenCenterVector,
                   new Vector2(GameLevel.Settings.ScreenScale, GameLevel.Settings.ScreenScale) * (tmp / 2),
                   Color.White,
                   0.0f,
                   SpriteEffects.None
            );


            // Draws the wheel sheet for the current round at pos, rotated by koloRotate.
            spriteRender.DrawScale
            (
                   spriteWheels[ktRunda].Sprite("k" + (ktRunda + 1)),
                   (pos * GameLevel.Settings.ScreenScale) + GameLevel.Settings.ScreenCenterVector,
                   new Vector2(GameLevel.Settings.ScreenScale, GameLevel.Settings.ScreenScale) * scale,
                   Color.White,
                   koloRotate,
                   SpriteEffects.None
            );

            //logika wrzucania super!
            float valSuper = 0;
            // Each stRange entry shifts every window [stCol[0][j], stCol[1][j]], and when
            // koloRotate falls inside a shifted window, stCol[2][j] becomes the rotation of the
            // "st" sprite. A later match overwrites an earlier one, and no match leaves the
            // rotation at 0. A nonzero value sets cZmianaPosKola, which this method never clears.
            for (int i = 0; i < stRange.Length; i++)
            {
                for (int j = 0; j < stCol[0].Length; j++)
                {
                    if (koloRotate >= stCol[0][j] + stRange[i] && koloRotate <= stCol[1][j] + stRange[i])
                    {
                        valSuper = stCol[2][j];

                        if (valSuper != 0)
                        {
                            cZmianaPosKola = true;
                        }
                    }
                }
            }

            // Keeps the previous sector so that a change can be detected after the remapping
            // below.
            int tmpKoloPos = ktKoloPos;

            // Maps koloRotate to one of 34 sectors about 2π/34 ≈ 0.185 rad wide. Sector 1 wraps
            // past zero: anything at or above 6.315187, or below 0.2200389 (negatives included),
            // lands there, so every non-NaN value gets a sector. For example, koloRotate = 1.2
            // lies in [1.140015, 1.33002) and gives sector 7.
            if (koloRotate >= 6.130136f && koloRotate < 6.315187f)
                ktKoloPos = 0;
            else if (koloRotate >= 6.315187f || koloRotate < 0.2200389f)
                ktKoloPos = 1;
            else if (koloRotate >= 0.2200389f && koloRotate < 0.4000098f)
                ktKoloPos = 2;
            else if (koloRotate >= 0.4000098f && koloRotate < 0.5900413f)
                ktKoloPos = 3;
            else if (koloRotate >= 0.5900413f && koloRotate < 0.775022f)
                ktKoloPos = 4;
            else if (koloRotate >= 0.775022f && koloRotate < 0.9600027f)
                ktKoloPos = 5;
            else if (koloRotate >= 0.9600027f && koloRotate < 1.140015f)
                ktKoloPos = 6;
            else if (koloRotate >= 1.140015f && koloRotate < 1.33002f)
                ktKoloPos = 7;
            else if (koloRotate >= 1.33002f && koloRotate < 1.510035f)
                ktKoloPos = 8;
            else if (koloRotate >= 1.510035f && koloRotate < 1.695045f)
                ktKoloPos = 9;
            else if (koloRotate >= 1.695045f && koloRotate < 1.880005f)
                ktKoloPos = 10;
            else if (koloRotate >= 1.880005f && koloRotate < 2.06502f)
                ktKoloPos = 11;
            else if (koloRotate >= 2.06502f && koloRotate < 2.250021f)
                ktKoloPos = 12;
            else if (koloRotate >= 2.250021f && koloRotate < 2.435022f)
                ktKoloPos = 13;
            else if (koloRotate >= 2.435022f && koloRotate < 2.62503f)
                ktKoloPos = 14;
            else if (koloRotate >= 2.62503f && koloRotate < 2.810031f)
                ktKoloPos = 15;
            else if (koloRotate >= 2.810031f && koloRotate < 2.995032f)
                ktKoloPos = 16;
            else if (koloRotate >= 2.995032f && koloRotate < 3.180032f)
                ktKoloPos = 17;
            else if (koloRotate >= 3.180032f && koloRotate < 3.365033f)
                ktKoloPos = 18;
            else if (koloRotate >= 3.365033f && koloRotate < 3.545078f)
                ktKoloPos = 19;
            else if (koloRotate >= 3.545078f && koloRotate < 3.725072f)
                ktKoloPos = 20;
            else if (koloRotate >= 3.725072f && koloRotate < 3.910073f)
                ktKoloPos = 21;
            else if (koloRotate >= 3.910073f && koloRotate < 4.095073f)
                ktKoloPos = 22;
            else if (koloRotate >= 4.095073f && koloRotate < 4.280074f)
                ktKoloPos = 23;
            else if (koloRotate >= 4.280074f && koloRotate < 4.465075f)
                ktKoloPos = 24;
            else if (koloRotate >= 4.465075f && koloRotate < 4.645069f)
                ktKoloPos = 25;
            else if (koloRotate >= 4.645069f && koloRotate < 4.83012f)
                ktKoloPos = 26;
            else if (koloRotate >= 4.83012f && koloRotate < 5.015071f)
                ktKoloPos = 27;
            else if (koloRotate >= 5.015071f && koloRotate < 5.200072f)
                ktKoloPos = 28;
            else if (koloRotate >= 5.200072f && koloRotate < 5.385123f)
                ktKoloPos = 29;
            else if (koloRotate >= 5.385123f && koloRotate < 5.565167f)
                ktKoloPos = 30;
            else if (koloRotate >= 5.565167f && koloRotate < 5.760482f)
                ktKoloPos = 31;
            else if (koloRotate >= 5.760482f && koloRotate < 5.945132f)
                ktKoloPos = 32;
            else if (koloRotate >= 5.945132f && koloRotate < 6.130136f)
                ktKoloPos = 33;


            // The sound plays at most once per draw in which the sector changes, so a spin fast
            // enough to skip sectors between frames plays fewer sounds than the sectors it passes.
            if (tmpKoloPos != ktKoloPos)
            {
                PlaySfx(0);
            }

            // Drawn after the wheel so that it sits on top, rotated by valSuper from the window
            // check above.
            spriteRender.DrawScale
            (
                    spriteKolo.Sprite("st"),
                    (pos * GameLevel.Settings.ScreenScale) - (new Vector2(0, 275 * tmp) * GameLevel.Settings.ScreenScale) + GameLevel.Settings.ScreenCenterVector,
                    new Vector2(GameLevel.Settings.ScreenScale, GameLevel.Settings.ScreenScale) * tmp,
                    Color.White,
                    valSuper,
                    SpriteEffects.None
            );
        }



        /// <summary>
        /// Draws a '|'-joined board from GetTableFullText (or its masked copy) whose rows need at
        /// least 11, 13, 13 and 11 characters. Cells are viewport width / 13 wide, tiles are scaled
        /// to one cell, and rows stack by tile height from posY · ScreenScale. '#' draws tbl1 and
        /// any other character tbl2; letters are centred in font2, '1'–'3' draw tblhr overlays and
        /// a space leaves the tile empty. The category plate and the "n/4" round counter go above
        /// row 1, and a highlight sprite appears when miga.X is not −1.
        /// </summary>
        public void DrawTable(SpriteBatch spriteBatch, SpriteRender spriteRender, float posY, String text, string kategoria, Vector2 miga)
        {
            // Uppercasing first means letters and category look the same whatever case the data
            // used; '#' and '|' are unaffected.
            text = text.ToUpper();
            kategoria = kategoria.ToUpper();

            float kwadrat = GraphicsDevice.Viewport.Width / 13f;

            // The factors of 100 cancel, leaving scaleTbl = kwadrat / tbl1 width; e.g. a 1080-wide
            // screen gives kwadrat ≈ 83.1, and with a 64-unit tile scaleTbl ≈ 1.30.
            float scaleTbl = ((100 * kwadrat) / spriteTbl.Sprite("tbl1").Size.X / 100);

            float tblHeight = spriteTbl.Sprite("tbl1").Size.Y * scaleTbl;




            int i;
            String str = "";
            String[] arr = text.Split('|');
            Vector2 tmp2;

            // Rows 1 and 4 have 11 cells, so i runs 1..11 and reads character i − 1; the row is
            // drawn one cell in from each edge, leaving columns 0 and 12 empty.
            for (i = 1; i < 12; i++)
            {
                if (arr[0][i - 1] == '#')
                {
                    str = "tbl1";
                }
                else
                {
                    str = "tbl2";
                }

                spriteRender.DrawScale(spriteTbl.Sprite(str),
                   new Vector2(i * kwadrat, (posY) * GameLevel.Settings.ScreenScale),
                   new Vector2(scaleTbl, scaleTbl),
                            Color.White,
                            0.0f,
                            SpriteEffects.None
                    );

                // A letter is centred by adding half the scaled tile size to the cell corner and
                // subtracting half the glyph size measured in font2 at 0.7 scale.
                if (arr[0][i - 1] != '#' && arr[0][i - 1] != ' ')
                {
                    char ch = arr[0][i - 1];
                    tmp2 = new Vector2(font2.MeasureString(ch + "").X * GameLevel.Settings.ScreenScale * 0.7f, font2.MeasureString(ch + "").Y * GameLevel.Settings.ScreenScale * 0.7f);
                    Vector2 textBlockPosition2 = new Vector2(i * kwadrat, (posY) * GameLevel.Settings.ScreenScale);
                    textBlockPosition2.X = (textBlockPosition2.X + (spriteTbl.Sprite(str).Size.X * scaleTbl / 2)) - (tmp2.X / 2);
                    textBlockPosition2.Y = (textBlockPosition2.Y + (spriteTbl.Sprite(str).Size.Y * scaleTbl / 2)) - (tmp2.Y / 2);

                    // The characters 1, 2 and 3 are not drawn as text; each selects the matching
                    // tblhr overlay drawn over the tile.
                    if (ch + "" != "1" && ch + "" != "2" && ch + "" != "3")
                    {
                        spriteBatch.DrawString(font2, ch + "",
                            textBlockPosition2,
                            Color.Black,
                            0f,
                            new Vector2(0f, 0f),
                            (float)(0.7 * GameLevel.Settings.ScreenScale),
                            SpriteEffects.None, 1F);
                    }
                    else
                    {
                        String kol = "tblhr1";
                        if (ch + "" == "2") kol = "tblhr2";
                        if (ch + "" == "3") kol = "tblhr3";

                        spriteRender.DrawScale(spriteTbl.Sprite(kol),
                   new Vector2(i * kwadrat, (posY) * GameLevel.Settings.ScreenScale),
                   new Vector2(scaleTbl, scaleTbl),
                            Color.White,
                            0.0f,
                            SpriteEffects.None
                    );
                    }
                }
            }

            // Row 2 uses all 13 cells from column 0, one tile height below row 1.
            for (i = 0; i < 13; i++)
            {
                if (arr[1][i] == '#')
                {
                    str = "tbl1";
                }
                else
                {
                    str = "tbl2";
                }

                spriteRender.DrawScale(spriteTbl.Sprite(str),
                   new Vector2(i * kwadrat, (posY) * GameLevel.Settings.ScreenScale + (tblHeight)),
                   new Vector2(scaleTbl, scaleTbl),
                            Color.White,
                            0.0f,
                            SpriteEffects.None
                    );

                if (arr[1][i] != '#' && arr[1][i] != ' ')
                {
                    char ch = arr[1][i];
                    tmp2 = new Vector2(font2.MeasureString(ch + "").X * GameLevel.Settings.ScreenScale * 0.7f, font2.MeasureString(ch + "").Y * GameLevel.Settings.ScreenScale * 0.7f);
                    Vector2 textBlockPosition2 = new Vector2(i * kwadrat, (posY) * GameLevel.Settings.ScreenScale + (tblHeight));
                    textBlockPosition2.X = (textBlockPosition2.X + (spriteTbl.Sprite(str).Size.X * scaleTbl / 2)) - (tmp2.X / 2);
                    textBlockPosition2.Y = (textBlockPosition2.Y + (spriteTbl.Sprite(str).Size.Y * scaleTbl / 2)) - (tmp2.Y / 2);


                    if (ch + "" != "1" && ch + "" != "2" && ch + "" != "3")
                    {
                        spriteBatch.DrawString(font2, ch + "",
                            textBlockPosition2,
                            Color.Black,
                            0f,
                            new Vector2(0f, 0f),
                            (float)(0.7 * GameLevel.Settings.ScreenScale),
                            SpriteEffects.None, 1F);
                    }
                    else
                    {
                        String kol = "tblhr1";
                        if (ch + "" == "2") kol = "tblhr2";
                        if (ch + "" == "3") kol = "tblhr3";

                        spriteRender.DrawScale(spriteTbl.Sprite(kol),
                   new Vector2(i * kwadrat, (posY) * GameLevel.Settings.ScreenScale + (tblHeight)),
                   new Vector2(scaleTbl, scaleTbl),
                            Color.White,
                            0.0f,
                            SpriteEffects.None
                    );
                    }
                }
            }

            // Row 3 matches row 2, two tile heights below row 1.
            for (i = 0; i < 13; i++)
            {
                if (arr[2][i] == '#')
                {
                    str = "tbl1";
                }
                else
                {
                    str = "tbl2";
                }

                spriteRender.DrawScale(spriteTbl.Sprite(str),
                   new Vector2(i * kwadrat, (posY) * GameLevel.Settings.ScreenScale + (tblHeight * 2)),
                   new Vector2(scaleTbl, scaleTbl),
                            Color.White,
                            0.0f,
                            SpriteEffects.None
                    );

                if (arr[2][i] != '#' && arr[2][i] != ' ')
                {
                    char ch = arr[2][i];
                    tmp2 = new Vector2(font2.MeasureString(ch + "").X * GameLevel.Settings.ScreenScale * 0.7f, font2.MeasureString(ch + "").Y * GameLevel.Settings.ScreenScale * 0.7f);
                    Vector2 textBlockPosition2 = new Vector2(i * kwadrat, (posY) * GameLevel.Settings.ScreenScale + (tblHeight * 2));
                    textBlockPosition2.X = (textBlockPosition2.X + (spriteTbl.Sprite(str).Size.X * scaleTbl / 2)) - (tmp2.X / 2);
                    textBlockPosition2.Y = (textBlockPosition2.Y + (spriteTbl.Sprite(str).Size.Y * scaleTbl / 2)) - (tmp2.Y / 2);


                    if (ch + "" != "1" && ch + "" != "2" && ch + "" != "3")
                    {
                        spriteBatch.DrawString(font2, ch + "",
                            textBlockPosition2,
                            Color.Black,
                            0f,
                            new Vector2(0f, 0f),
                            (float)(0.7 * GameLevel.Settings.ScreenScale),
                            SpriteEffects.None, 1F);
                    }
                    else
                    {
                        String kol = "tblhr1";
                        if (ch + "" == "2") kol = "tblhr2";
                        if (ch + "" == "3") kol = "tblhr3";

                        spriteRender.DrawScale(spriteTbl.Sprite(kol),
                   new Vector2(i * kwadrat, (posY) * GameLevel.Settings.ScreenScale + (tblHeight * 2)),
                   new Vector2(scaleTbl, scaleTbl),
                            Color.White,
                            0.0f,
                            SpriteEffects.None
                    );
                    }
                }
            }

            // Row 4 mirrors row 1 (11 cells in columns 1..11) three tile heights down.
            for (i = 1; i < 12; i++)
            {
                if (arr[3][i - 1] == '#')
                {
                    str = "tbl1";
                }
                else
                {
                    str = "tbl2";
                }

                spriteRender.DrawScale(spriteTbl.Sprite(str),
                   new Vector2(i * kwadrat, (posY) * GameLevel.Settings.ScreenScale + (tblHeight * 3)),
                   new Vector2(scaleTbl, scaleTbl),
                            Color.White,
                            0.0f,
                            SpriteEffects.None
                    );

                if (arr[3][i - 1] != '#' && arr[3][i - 1] != ' ')
                {
                    char ch = arr[3][i - 1];
                    tmp2 = new Vector2(font2.MeasureString(ch + "").X * GameLevel.Settings.ScreenScale * 0.7f, font2.MeasureString(ch + "").Y * GameLevel.Settings.ScreenScale * 0.7f);
                    Vector2 textBlockPosition2 = new Vector2(i * kwadrat, (posY) * GameLevel.Settings.ScreenScale + (tblHeight * 3));
                    textBlockPosition2.X = (textBlockPosition2.X + (spriteTbl.Sprite(str).Size.X * scaleTbl / 2)) - (tmp2.X / 2);
                    textBlockPosition2.Y = (textBlockPosition2.Y + (spriteTbl.Sprite(str).Size.Y * scaleTbl / 2)) - (tmp2.Y / 2);


                    if (ch + "" != "1" && ch + "" != "2" && ch + "" != "3")
                    {
                        spriteBatch.DrawString(font2, ch + "",
                            textBlockPosition2,
                            Color.Black,
                            0f,
                            new Vector2(0f, 0f),
                            (float)(0.7 * GameLevel.Settings.ScreenScale),
                            SpriteEffects.None, 1F);
                    }
                    else
                    {
                        String kol = "tblhr1";
                        if (ch + "" == "2") kol = "tblhr2";
                        if (ch + "" == "3") kol = "tblhr3";

                        spriteRender.DrawScale(spriteTbl.Sprite(kol),
                   new Vector2(i * kwadrat, (posY) * GameLevel.Settings.ScreenScale + (tblHeight * 3)),
                   new Vector2(scaleTbl, scaleTbl),
                            Color.White,
                            0.0f,
                            SpriteEffects.None
                    );
                    }
                }
            }



            // sp and sp2 sit one tile height above row 1 and start one cell in plus a small scaled
            // margin; sp2 places the "l2" plate and sp the round counter.
            Vector2 sp = new Vector2(((1 * kwadrat)) + (35 * GameLevel.Settings.ScreenScale), (posY + 20) * GameLevel.Settings.ScreenScale - tblHeight);
            Vector2 sp2 = new Vector2(((1 * kwadrat)) + (25 * GameLevel.Settings.ScreenScale), (posY) * GameLevel.Settings.ScreenScale - tblHeight);


            spriteRender.DrawScale(spriteTbl.Sprite("l2"),
                  sp2,
                  new Vector2(scaleTbl, scaleTbl),
                           Color.White,
                           0.0f,
                           SpriteEffects.None
                   );

            float fontScale = 0.4f;
            float fMsX = font.MeasureString(kategoria).X * GameLevel.Settings.ScreenScale * fontScale;
            float fMsY = font.MeasureString(kategoria).Y * GameLevel.Settings.ScreenScale * fontScale;
            // The category is centred on the "l2" plate with the same half-size arithmetic used
            // for the tiles.
            sp2.X = (sp2.X + (spriteTbl.Sprite("l2").Size.X * scaleTbl / 2)) - (fMsX / 2);
            sp2.Y = (sp2.Y + (spriteTbl.Sprite("l2").Size.Y * scaleTbl / 2)) - (fMsY / 2);

            spriteBatch.DrawString(font, kategoria,
                sp2,
                Color.White,
                0f,
                new Vector2(0f, 0f),
                GameLevel.Settings.ScreenScale * fontScale,
                SpriteEffects.None, 1F);



            fontScale = 0.3f;

            // ktRunda is 0-based, so round 0 shows "1/4" and the last of the four wheel sheets
            // shows "4/4".
            String tmp = (ktRunda + 1) + "/4";


            // Four black copies offset one pixel diagonally, followed by the white text on top,
            // give the counter a dark outline.
            spriteBatch.DrawString(font, tmp,
                               sp + new Vector2(1, 1),
                               Color.Black,
                               0f,
                               new Vector2(0f, 0f),
                               GameLevel.Settings.ScreenScale * fontScale,
                               SpriteEffects.None, 1F);

            spriteBatch.DrawString(font, tmp,
                               sp + new Vector2(-1, 1),
                               Color.Black,
                               0f,
                               new Vector2(0f, 0f),
                               GameLevel.Settings.ScreenScale * fontScale,
                               SpriteEffects.None, 1F);

            spriteBatch.DrawString(font, tmp,
                               sp + new Vector2(1, -1),
                               Color.Black,
                               0f,
                               new Vector2(0f, 0f),
                               GameLevel.Settings.ScreenScale * fontScale,
                               SpriteEffects.None, 1F);

            spriteBatch.DrawString(font, tmp,
                               sp + new Vector2(-1, -1),
                               Color.Black,
                               0f,
                               new Vector2(0f, 0f),
                               GameLevel.Settings.ScreenScale * fontScale,
                               SpriteEffects.None, 1F);

            spriteBatch.DrawString(font, tmp,
                               sp,
                               Color.White,
                               0f,
                               new Vector2(0f, 0f),
                               GameLevel.Settings.ScreenScale * fontScale,
                               SpriteEffects.None, 1F);




            // When miga.X is −1 there is nothing to highlight. Otherwise miga.X is a column in the
            // same cell units as i above (so 1..11 in rows 1 and 4) and miga.Y is the 0-based row.
            if (miga.X != -1)
            {
                spriteRender.DrawScale(spriteTbl.Sprite(migTbl),
                   new Vector2(miga.X * kwadrat, (posY) * GameLevel.Settings.ScreenScale + (tblHeight * miga.Y)),
                   new Vector2(scaleTbl, scaleTbl),
                            Color.White,
                            0.0f,
                            SpriteEffects.None
                    );
            }
        }



        /// <summary>
        /// Returns true as soon as some entry of spolgloski occurs in aktHaslo but not in ukrHaslo,
        /// meaning such a letter of the answer is still blank. It returns false when every one
        /// present is already in ukrHaslo or none occurs. The match is exact, so the entries must
        /// use the same case as the stored answer.
        /// </summary>
        private bool CzySpolgloski()
        {
            for (int i = 0; i < spolgloski.Length; i++)
            {
                int idxOK = aktHaslo.IndexOf(spolgloski[i] + "");
                int idxNot = ukrHaslo.IndexOf(spolgloski[i] + "");
                if (idxOK > -1 && idxNot < 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the same test as CzySpolgloski over samogloski, returning true while any listed
        /// letter in aktHaslo is still missing from ukrHaslo.
        /// </summary>
        private bool CzySamogloski()
        {
            for (int i = 0; i < samogloski.Length; i++)
            {
                int idxOK = aktHaslo.IndexOf(samogloski[i] + "");
                int idxNot = ukrHaslo.IndexOf(samogloski[i] + "");
                if (idxOK > -1 && idxNot < 0)
                {
                    return true;
                }
            }
            return false;
        }



        /// <summary>
        /// Draws one tile sprite, "tbl__2" when i is 0 and "tbl__1" otherwise. It is centred
        /// horizontally in the maxWidth-wide layout by half its unscaled width and placed at two
        /// thirds of maxHeight plus 100. That layout point is then mapped to the screen through
        /// ScreenScale and ScreenCenterVector.
        /// </summary>
        private void DrawAutomatFakeWynik(SpriteBatch spriteBatch, SpriteRender spriteRender, int i)
        {
            String str = "tbl__1";
            if (i == 0) str = "tbl__2";

            float deltaWPos = (maxHeight / 3) * 2;
            Vector2 zero = new Vector2((maxWidth / 2) - (spriteTbl.Sprite(str).Size.X / 2), (deltaWPos + 100));

            spriteRender.DrawScale(spriteTbl.Sprite(str),
                zero * GameLevel.Settings.ScreenScale + GameLevel.Settings.ScreenCenterVector,
                new Vector2(GameLevel.Settings.ScreenScale, GameLevel.Settings.ScreenScale),
                Color.White,
                0.0f,
                SpriteEffects.None
            );

            return;
        }
    }
}
