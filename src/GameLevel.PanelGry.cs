/*
 * Draws parts of the game screen's lower panel and the player avatars. DrawAutomat shows the
 * current player's name above either a fake result or a letter result. DrawWybor draws a row of
 * three choice buttons, plus a pass button that appears only when there is no computer player.
 * DrawKeyboard draws one of three on-screen keyboards, and DrawAvatar draws a portrait with name,
 * score and max-score boxes. Most positions are worked out in design units, then multiplied by
 * Settings.ScreenScale and offset by Settings.ScreenCenterVector; the cancel and forward boxes are
 * placed in raw viewport pixels instead. DrawWybor and DrawKeyboard write button1, button2,
 * button3, buttonPass and buttonAnuluj1 as they draw, so those fields hold the positions from the
 * last frame drawn.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace GarveVel
{
    partial class GameLevel : Microsoft.Xna.Framework.DrawableGameComponent
    {
        #region ELEMENTS

        /// <summary>
        /// Draws the panel backdrop and centres the current player's name, taken from
        /// telefonGracze[telefonKtGracz]. It then hands off to one of two result renderers, chosen
        /// by automatFake.
        /// </summary>
        private void DrawAutomat(SpriteBatch spriteBatch, SpriteRender spriteRender){

            // Clamping 255 into 0..255 gives 255, so kt is opaque white; the same pattern with
            // other constants produces the grey tints used further down.
            int i = MathHelper.Clamp(255, 0, 255);

            Color kt = new Color(i, i, i, i);

            // The panel top sits two thirds of the way down the design height; the backdrop and
            // name in this method are placed from this y.
            float y= maxHeight / 3 * 2f;
            spriteRender.DrawScale(
             spriteKey.Sprite("bk_2"),
             (new Vector2(0,y) * Settings.ScreenScale) +
               Settings.ScreenCenterVector, new Vector2(Settings.ScreenScale, Settings.ScreenScale), kt, 0, SpriteEffects.None);

            // bk1 uses the same anchor as bk_2 but is drawn afterwards, at twice the screen scale.
            spriteRender.DrawScale(
              spriteKey.Sprite("bk1"),
              (new Vector2(0, y) * Settings.ScreenScale) +
                Settings.ScreenCenterVector, new Vector2(Settings.ScreenScale * 2, Settings.ScreenScale * 2), kt, 0, SpriteEffects.None);

            Tools.Gracz g = (Tools.Gracz)telefonGracze[telefonKtGracz];

            // Name width in screen pixels, because it already includes ScreenScale and the 0.6
            // text scale; a 100-unit-wide name at ScreenScale 1 gives 60.
            Vector2 imie = new Vector2(
                font.MeasureString(g.imie).X * Settings.ScreenScale * 0.6f,
               0);

            Vector2 position = new Vector2((maxWidth/ 2), y+ 10) * Settings.ScreenScale + Settings.ScreenCenterVector;
            // Moving left by half the scaled width centres the name on maxWidth/2; in the 60-pixel
            // example the text starts 30 pixels left of centre.
            position.X -= imie.X / 2;
            spriteBatch.DrawString(font, g.imie, position, Color.White, 0.0f,
               new Vector2(0, 0),
              Settings.ScreenScale * 0.6f, SpriteEffects.None, 1);

            // Values below 1 draw the fake result and pass automatFake along; 1 or more switch to
            // the letter result held in automatLitera.
            if (automatFake < 1)
            {
                DrawAutomatFakeWynik(spriteBatch, spriteRender, automatFake);

            }
            else
            {
                DrawLiteraWynikAutomat(spriteBatch, spriteRender, automatLitera);
            }

        }

        /// <summary>
        /// Draws the choice row. The left and right buttons are tinted by odgadnietaSpolgloska and
        /// brakSpolglosek. The middle button dims and shows a notice of several lines when
        /// CzySpolgloski reports no consonants. A pass button is shown only when no player is a
        /// computer.
        /// </summary>
        private void DrawWybor(SpriteBatch spriteBatch, SpriteRender spriteRender)
        {
            int i = MathHelper.Clamp(255, 0, 255);

            // j = 160 is the grey used to dim buttons that are not available; full white kt marks
            // the enabled state.
            int j = MathHelper.Clamp(160, 0, 255);
            Color kt = new Color(i, i, i, i);
            Color koloruj = kt;

            // Text scale shared by all three button labels.
            float k = 0.4f;

            float y = maxHeight / 3 * 2f;
            spriteRender.DrawScale(
             spriteKey.Sprite("bk_2"),
             (new Vector2(0, y) * Settings.ScreenScale) +
               Settings.ScreenCenterVector, new Vector2(Settings.ScreenScale, Settings.ScreenScale), kt, 0, SpriteEffects.None);

            spriteRender.DrawScale(
              spriteKey.Sprite("bk1"),
              (new Vector2(0, y) * Settings.ScreenScale) +
                Settings.ScreenCenterVector, new Vector2(Settings.ScreenScale * 2, Settings.ScreenScale * 2), kt, 0, SpriteEffects.None);

            Tools.Gracz g = (Tools.Gracz)telefonGracze[telefonKtGracz];
            Vector2 imie = new Vector2(
                font.MeasureString(g.imie).X * Settings.ScreenScale * 0.6f,
               0);

            Vector2 position = new Vector2((maxWidth / 2), y + 10) * Settings.ScreenScale + Settings.ScreenCenterVector;
            position.X -= imie.X / 2;
            spriteBatch.DrawString(font, g.imie, position, kt, 0.0f,
               new Vector2(0, 0),
              Settings.ScreenScale * 0.6f, SpriteEffects.None, 1);

            // brakSpolglosek here still holds the value set before this call. It is recomputed
            // from CzySpolgloski further down, so this left button follows the earlier value while
            // the middle and right buttons use the fresh one.
            if (odgadnietaSpolgloska || brakSpolglosek)
            {
                koloruj = kt;
            }
            else
            {
                koloruj = new Color(j, j, j, j);
            }

            // The left button sits a quarter of the width left of centre and 250 units below the
            // panel top; its position is stored in button1 every frame.
            button1 = new Vector2((maxWidth / 2)-(maxWidth/4), y+250) * Settings.ScreenScale +
               Settings.ScreenCenterVector;

           spriteRender.DrawScale(
            spriteButtons.Sprite("but1"),
           button1,
           new Vector2(Settings.ScreenScale, Settings.ScreenScale),
            koloruj, 0, SpriteEffects.None);

            Vector2 lit = new Vector2(
                font.MeasureString(lng_gameroom_vowel_button).X * Settings.ScreenScale * k,
                 0);

            // The label anchor is 75 units below the button anchor at the same x, then moved left
            // by half the scaled label width.
            Vector2 l = new Vector2((maxWidth / 2) - (maxWidth / 4), y+250 + 75) * Settings.ScreenScale +
                 Settings.ScreenCenterVector;

            l.X -= lit.X / 2;

            spriteBatch.DrawString(font, lng_gameroom_vowel_button, l, koloruj, 0.0f,
               new Vector2(0, 0),
              Settings.ScreenScale* k, SpriteEffects.None, 1);



            j = MathHelper.Clamp(160, 0, 255);

            koloruj = kt;
            // Recomputed every frame, so the middle button and the right button follow the current
            // availability of consonants.
            brakSpolglosek = !CzySpolgloski();
            // The middle button is raised to y+175, 75 units above the two side buttons.
            button2 = new Vector2((maxWidth / 2), y+175) * Settings.ScreenScale +
               Settings.ScreenCenterVector;


            lit = new Vector2(
                 font.MeasureString(lng_gameroom_spin_button).X * Settings.ScreenScale * k,
                  0);

            l = new Vector2((maxWidth / 2), y + 175 +75) * Settings.ScreenScale +
                Settings.ScreenCenterVector;
            l.X -= lit.X / 2;
            // With no consonants left, the middle button is dimmed and lng_gameroom_no_consonants
            // is printed in yellow, one line for each part separated by '#'.
            if (brakSpolglosek)
            {
                koloruj = new Color(j, j, j, j);

                string[] ttx = lng_gameroom_no_consonants.Split('#');
                

                for(int t = 0; t < ttx.Length; t++)
                {
                    lit = new Vector2(
                    font.MeasureString(ttx[t]).X * Settings.ScreenScale * k,
                     0);
                    float xn = (maxWidth / 2f) - (lit.X / 2);
                    // l.Y is already in screen pixels, so the 90 and t*45 offsets are added
                    // unscaled; text "A#B" gives two lines at l.Y+90 and l.Y+135.
                    float yn = l.Y + (t * 45) + 90;

                    // Only x goes through the scale and the centre offset here; y stays as
                    // computed above.
                    xn = xn * Settings.ScreenScale + Settings.ScreenCenterVector.X;


                    Vector2 position1 = new Vector2(xn, yn);


                    spriteBatch.DrawString(font, ttx[t], position1, Color.Yellow, 0.0f,
                     new Vector2(0, 0),
                    Settings.ScreenScale * k, SpriteEffects.None, 1);
                }

                

            }



            // The middle button and its label are drawn after the notice, with koloruj still
            // dimmed when brakSpolglosek is true.
            spriteRender.DrawScale(
           spriteButtons.Sprite("but2"),
           button2,
           new Vector2(Settings.ScreenScale, Settings.ScreenScale),
            koloruj, 0, SpriteEffects.None);


            spriteBatch.DrawString(font, lng_gameroom_spin_button, l,
                koloruj, 0.0f,
                new Vector2(0, 0),
                Settings.ScreenScale * k, SpriteEffects.None, 1);


            // Same rule as for the left button, but now using the brakSpolglosek value just
            // computed.
            if (odgadnietaSpolgloska || brakSpolglosek)
            {
                koloruj = kt;
            }
            else
            {
                koloruj = new Color(j, j, j, j);
            }
            button3 = new Vector2((maxWidth / 2)+(maxWidth/4), y+250) * Settings.ScreenScale +
               Settings.ScreenCenterVector;
            spriteRender.DrawScale(
            spriteButtons.Sprite("but3"),
            button3,
            new Vector2(Settings.ScreenScale, Settings.ScreenScale),
             koloruj, 0, SpriteEffects.None);

            lit = new Vector2(
                font.MeasureString(lng_gameroom_solve_button).X * Settings.ScreenScale * k,
                 0);

            l = new Vector2((maxWidth / 2) + (maxWidth / 4), y+250+75) * Settings.ScreenScale +
                Settings.ScreenCenterVector;
            l.X -= lit.X / 2;

            spriteBatch.DrawString(font, lng_gameroom_solve_button, l,
                koloruj, 0.0f,
                new Vector2(0, 0),
                Settings.ScreenScale* k, SpriteEffects.None, 1);



            // Scans every player; one computer player is enough to hide the pass button.
            bool nieMaKomputera =true;
            //PASS
            for(int i1 = 0; i1 < telefonGracze.Count; i1++)
            {
                if (((Tools.Gracz)telefonGracze[i1]).gracz == Tools.RodzajGracza.komputer){
                    nieMaKomputera = false;
                }
            }

            if (nieMaKomputera)
            {
                // The pass button sits 200 units in from the right edge and 75 above the panel
                // top. buttonPass is reassigned only while the button is shown, so with a computer
                // player present it keeps its earlier value.
                buttonPass = new Vector2((maxWidth) -200, y - 75) * Settings.ScreenScale +
               Settings.ScreenCenterVector;

                spriteRender.DrawScale(
                spriteButtons.Sprite("btnpass"),
                buttonPass,
                new Vector2(Settings.ScreenScale, Settings.ScreenScale),
                 Color.White, 0, SpriteEffects.None);
            }
        }
        /// <summary>
        /// Draws one of three keyboards, chosen by kt (1, 2 or 3), each with its own heading, extra
        /// box and key list (alKeys_1, alKeys_2, alKeys_3). Keys already found in wybraneLitery are
        /// drawn dimmed. Any other kt draws only the backdrop and either an empty heading or the
        /// nick-change heading.
        /// </summary>
        private void DrawKeyboard(SpriteBatch spriteBatch, SpriteRender spriteRender, string button1,string button2, int kt)
        {
            // Keyboard 3 starts higher, at 1.75 thirds of the height; keyboards 1 and 2 share the
            // two-thirds panel top used elsewhere.
            float y = maxHeight / 3 * 1.75f;
            if (kt == 1 || kt == 2)
            {
                y = maxHeight / 3 * 2f;
            }

            spriteRender.DrawScale(
             spriteKey.Sprite("bk_2"),
             (new Vector2(0, y) * Settings.ScreenScale) +
               Settings.ScreenCenterVector, new Vector2(Settings.ScreenScale, Settings.ScreenScale), Color.White, 0, SpriteEffects.None);


            spriteRender.DrawScale(
               spriteKey.Sprite("bk1"),
               new Vector2(0, y)* Settings.ScreenScale +
                 Settings.ScreenCenterVector, new Vector2(Settings.ScreenScale*2, Settings.ScreenScale*2), Color.White, 0, SpriteEffects.None);


                string nts = "";
            
                // In the avatar and player-selection states the heading is the nick-change prompt
                // whatever kt is; in other states kt picks the heading.
                if(GameState.stateGame == GameState.StateGame.SetAvatar || GameState.stateGame == GameState.StateGame.WyborGraczy)
                {
                    nts = lng_nick_change_popup;
                }
                else
                {
                    switch (kt)
                    {
                        case 1:
                            nts = lng_gameroom_choose_letter;
                            break;
                        case 2:
                            // The buy-vowel heading gets " (200)" appended to the localized text.
                            nts = lng_gameroom_buy_vowel + " (200)";
                            break;
                        case 3:
                            nts = lng_gameroom_solve_panel;
                            break;
                    }

                }


            float scale = 0.6f;
            // se.X is the full design width and is used here only to centre the heading.
            Vector2 se = new Vector2(maxWidth, 80);
            Vector2 textSize1 = new Vector2(
                font.MeasureString(nts).X,
                font.MeasureString(nts).Y)*scale;


            // This position stays in design units, because textSize1 is the unscaled size times
            // 0.6, and it is scaled once when drawn; the extra 2 and 8 nudge the heading right and
            // down from the panel top.
            Vector2 textPosition1 = new Vector2(
                (se.X) / 2 - (textSize1.X / 2),
                0) + new Vector2(2f, y+8);

            spriteBatch.DrawString(font, nts,
                (textPosition1) * Settings.ScreenScale + Settings.ScreenCenterVector,
                Color.White, 0.0f, new Vector2(0, 0), scale * Settings.ScreenScale,
                SpriteEffects.None, 1);



            if (kt == 1)
            {

                // Keyboard 1 adds the bk3 box 45 units above the keyboard, showing the koloKasa
                // value for the current round and position.
                spriteRender.DrawScale(spriteKey.Sprite("bk3"),

               (new Vector2(257, (y-45) ) * Settings.ScreenScale) + Settings.ScreenCenterVector, new Vector2(Settings.ScreenScale*2, Settings.ScreenScale*2), Color.White, 0, SpriteEffects.None);

                // koloKasa is indexed first by ktRunda and then by ktKoloPos; both must be in
                // range when this keyboard is drawn.
                string toex = koloKasa[ktRunda][ktKoloPos].ToString();
                

                // The text box origin is bk3's unscaled width centred on maxWidth/2, 12 units
                // below the box top; the value is then centred within bk3's unscaled size.
                Vector2 pvx1 = new Vector2(  maxWidth/2  - (spriteKey.Sprite("bk3").Size.X)/2, (y - 45)+12);

                scale = 0.4f;
                se = spriteKey.Sprite("bk3").Size;
                textSize1 = new Vector2(
                font.MeasureString(toex).X,
                font.MeasureString(toex).Y) * scale;

                textPosition1 = pvx1 + new Vector2(
                (se.X/2) - (textSize1.X / 2),
                (se.Y / 2) - (textSize1.Y / 2));

                spriteBatch.DrawString(font, toex,
                (textPosition1) * Settings.ScreenScale + Settings.ScreenCenterVector,
                Color.Black, 0.0f, new Vector2(0, 0), scale * Settings.ScreenScale,
                SpriteEffects.None, 1);



            }
            else if (kt == 2)
            {
                SpriteFrame we = spriteKey.Sprite("bk4");
                 // The cancel box is placed in raw viewport pixels at bottom centre, at twice the
                 // screen scale. For example, an 800x480 viewport, a 100x40 sprite and ScreenScale
                 // 1 give (300, 400). The result is kept in buttonAnuluj1.
                 buttonAnuluj1 = 
                  new Vector2(
                      Game.GraphicsDevice.Viewport.Width / 2f - ((we.Size.X*2) * Settings.ScreenScale) / 2,
                      Game.GraphicsDevice.Viewport.Height - (we.Size.Y*2) * Settings.ScreenScale);


                spriteRender.DrawScale(spriteKey.Sprite("bk4"),
              buttonAnuluj1, new Vector2(Settings.ScreenScale*2, Settings.ScreenScale*2), Color.White, 0, SpriteEffects.None);

                Vector2 pvx1 = buttonAnuluj1;

                string toex = lng_cancel_button;

                scale = 0.4f;
                // se is the sprite size at single screen scale, which is half of the drawn box, so
                // pvx1 + se is the box centre and the label is centred on it.
                se = new Vector2(we.Size.X * Settings.ScreenScale, we.Size.Y * Settings.ScreenScale);
                textSize1 = new Vector2(
                font.MeasureString(toex).X,
                font.MeasureString(toex).Y) * scale;

                textPosition1 = pvx1 + new Vector2(
                se.X - ((textSize1.X/2) * Settings.ScreenScale),
                se.Y - ((textSize1.Y/2)*Settings.ScreenScale));

                // The black copy, offset by (2,2), is drawn first as a shadow and the white copy
                // goes on top; swapping the order would cover the white text.
                spriteBatch.DrawString(font, toex,
                (textPosition1 + new Vector2(2,2)) ,
                Color.Black, 0.0f, new Vector2(0, 0), scale * Settings.ScreenScale,
                SpriteEffects.None, 1);




                spriteBatch.DrawString(font, toex,
                (textPosition1),
                Color.White, 0.0f, new Vector2(0, 0), scale * Settings.ScreenScale,
                SpriteEffects.None, 1);

            }
            else if (kt == 3)
            {

                SpriteFrame we = spriteKey.Sprite("bk5");
                // Same bottom-centre placement as the cancel box, sharing the buttonAnuluj1 field,
                // but with bk5 and the forward label.
                buttonAnuluj1 =
                  new Vector2(
                      Game.GraphicsDevice.Viewport.Width / 2f - ((we.Size.X * 2) * Settings.ScreenScale) / 2,
                      Game.GraphicsDevice.Viewport.Height - (we.Size.Y * 2) * Settings.ScreenScale);


                spriteRender.DrawScale(spriteKey.Sprite("bk5"),
              buttonAnuluj1, new Vector2(Settings.ScreenScale * 2, Settings.ScreenScale * 2), Color.White, 0, SpriteEffects.None);


                Vector2 pvx1 = buttonAnuluj1;

                string toex = lng_gameroom_forward_button;

                scale = 0.4f;
                se = new Vector2(we.Size.X * Settings.ScreenScale, we.Size.Y * Settings.ScreenScale);
                textSize1 = new Vector2(
                font.MeasureString(toex).X,
                font.MeasureString(toex).Y) * scale;

                textPosition1 = pvx1 + new Vector2(
                se.X - ((textSize1.X / 2) * Settings.ScreenScale),
                se.Y - ((textSize1.Y/2) * Settings.ScreenScale));

                spriteBatch.DrawString(font, toex,
                (textPosition1 + new Vector2(2, 2)),
                Color.Black, 0.0f, new Vector2(0, 0), scale * Settings.ScreenScale,
                SpriteEffects.None, 1);




                spriteBatch.DrawString(font, toex,
                (textPosition1),
                Color.White, 0.0f, new Vector2(0, 0), scale * Settings.ScreenScale,
                SpriteEffects.None, 1);



            }

            // Grey 110 marks keys whose text is already present in wybraneLitery.
            int i = MathHelper.Clamp(110, 0, 255);

            if (kt==1)
            {
                for (int i1 = 0; i1 < alKeys_1.Count; i1++)
                {
                    Key key = (Key)alKeys_1[i1];
                    Color kl = Color.White;
                    if (wybraneLitery.IndexOf(key.key) > -1)
                        kl = new Color(i, i, i, i);

                    spriteRender.DrawScale(spriteKey.Sprite("key"),
                                key.position, new Vector2(key.scale, key.scale), kl,
                                0, SpriteEffects.None);
                    // Keys "1", "2" and "3" get the hr1, hr2 and hr3 icon sprites instead of text;
                    // every other key prints its own text.
                    if (key.key != "1" && key.key != "2" && key.key != "3")
                    {
                        spriteBatch.DrawString(font, key.key, key.keyPosition,
                        kl, 0.0f, key.keyOrigin, key.keyScale,
                        SpriteEffects.None, 1);
                    }
                    else
                    {
                        // hr1 is the default, so a key that reaches this branch as "1" uses it.
                        string tof = "hr1";
                        if (key.key == "2") tof = "hr2";
                        if (key.key == "3") tof = "hr3";
                        spriteRender.DrawScale(spriteKey.Sprite(tof),
                        key.position, new Vector2(key.scale, key.scale), kl,
                      0, SpriteEffects.None);
                    }
                }
            }
            else if (kt == 2)
            {
                for (int i1 = 0; i1 < alKeys_2.Count; i1++)
                {
                    Key key = (Key)alKeys_2[i1];
                    Color kl = Color.White;
                    if (wybraneLitery.IndexOf(key.key) > -1)
                        kl = new Color(i, i, i, i);

                    spriteRender.DrawScale(spriteKey.Sprite("key"),
                                key.position, new Vector2(key.scale, key.scale), kl,
                                0, SpriteEffects.None);

                    // Keyboard 2 has no icon keys, so every key prints its text.
                    spriteBatch.DrawString(font, key.key, key.keyPosition,
                        kl, 0.0f, key.keyOrigin, key.keyScale,
                        SpriteEffects.None, 1);
                }
            }
            else if (kt == 3)
            {
                for (int i1 = 0; i1 < alKeys_3.Count; i1++)
                {
                    Key key = (Key)alKeys_3[i1];
                    Color kl = Color.White;
                    if (wybraneLitery.IndexOf(key.key) > -1)
                        kl = new Color(i, i, i, i);

                    spriteRender.DrawScale(spriteKey.Sprite("key"),
                                key.position, new Vector2(key.scale, key.scale), kl,
                                0, SpriteEffects.None);

                    // Keyboard 3 also treats "<" as an icon key and draws it with the backspace
                    // sprite.
                    if (key.key != "<" &&  key.key != "1" && key.key != "2" && key.key != "3")
                    {
                        spriteBatch.DrawString(font, key.key, key.keyPosition,
                        kl, 0.0f, key.keyOrigin, key.keyScale,
                        SpriteEffects.None, 1);
                    }
                    else
                    {
                        string tof = "hr1";
                        if (key.key == "2") tof = "hr2";
                        if (key.key == "3") tof = "hr3";
                        if (key.key == "<") tof = "backspace";
                        spriteRender.DrawScale(spriteKey.Sprite(tof),
                        key.position, new Vector2(key.scale, key.scale), kl,
                         0, SpriteEffects.None);
                    }
                }
            }
        }

        /// <summary>
        /// Draws one player's avatar at design x: the portrait, then three stacked bars for the
        /// name, score and maxScore, each with centred black text. akt switches the name bar
        /// between p1 and p2, facet picks the male or female sprite sheet and prefix, and kt is the
        /// avatar number.
        /// </summary>
        private void DrawAvatar( SpriteBatch spriteBatch, SpriteRender spriteRender, bool akt, bool facet, int kt, float x, string name, int score, int maxScore)
        {




            string tekst = "m";
            if (!facet) tekst = "w";

            // Builds the frame name; facet false and kt 3 give "w3_1".
            tekst += kt.ToString() + "_1";

            


            if (facet)
            {
                spriteRender.DrawScale(spriteAvatarM.Sprite(tekst),
               new Vector2(x, 0) * Settings.ScreenScale +
                 Settings.ScreenCenterVector, new Vector2(Settings.ScreenScale, Settings.ScreenScale), Color.White, 0, SpriteEffects.None);
            }
            else
            {
                spriteRender.DrawScale(spriteAvatarW.Sprite(tekst),
               new Vector2(x, 0) * Settings.ScreenScale +
                 Settings.ScreenCenterVector, new Vector2(Settings.ScreenScale, Settings.ScreenScale), Color.White, 0, SpriteEffects.None);
            }
            




            // p2 marks the active player and p1 everyone else.
            string pasek = "p1";
            if (akt) pasek = "p2";

            spriteRender.DrawScale(spriteAvatarP.Sprite(pasek),
               new Vector2(x, 125) * Settings.ScreenScale +
                 Settings.ScreenCenterVector, new Vector2(Settings.ScreenScale, Settings.ScreenScale), Color.White, 0, SpriteEffects.None);

            // The bars sit 27 units apart, at 125, 152 and 179, and each text below is drawn 2
            // units under its bar.
            spriteRender.DrawScale(spriteAvatarP.Sprite("p3"),
             new Vector2(x, 152) * Settings.ScreenScale +
                 Settings.ScreenCenterVector, new Vector2(Settings.ScreenScale, Settings.ScreenScale), Color.White, 0, SpriteEffects.None);

            spriteRender.DrawScale(spriteAvatarP.Sprite("p4"),
             new Vector2(x, 179) * Settings.ScreenScale +
                 Settings.ScreenCenterVector, new Vector2(Settings.ScreenScale, Settings.ScreenScale), Color.White, 0, SpriteEffects.None);





            float scale = 0.35f ;
            // Here x and y are scaled first and the centre vector is added at draw time, which
            // gives the same result as scaling and then offsetting.
            Vector2 textPosition = new Vector2(
               x * Settings.ScreenScale,
               127 * Settings.ScreenScale);

            // Half the scaled name width is subtracted so that the name is centred on x.
            float sa = font.MeasureString(name).X * (Settings.ScreenScale * scale);
             
            textPosition.X -= sa/2;

            spriteBatch.DrawString(font, name,
                textPosition + Settings.ScreenCenterVector,
                Color.Black, 0.0f, new Vector2(0, 0), scale * Settings.ScreenScale,
                SpriteEffects.None, 1);


            // Score and maxScore are centred the same way as the name, at y 154 and 181.
            string toex = score.ToString().Trim();
            if (toex =="") toex = "0";
            textPosition = new Vector2(
                x * Settings.ScreenScale,
                154 * Settings.ScreenScale);

            sa = font.MeasureString(toex).X * (Settings.ScreenScale * scale);
            textPosition.X -= sa / 2;

            spriteBatch.DrawString(font, toex, textPosition + Settings.ScreenCenterVector,
                Color.Black, 0.0f, new Vector2(0, 0), scale * Settings.ScreenScale,
                SpriteEffects.None, 1);



            toex = maxScore.ToString().Trim();
            if (toex == "") toex = "0";

            textPosition = new Vector2(
                x * Settings.ScreenScale,
                181 * Settings.ScreenScale);

            sa = font.MeasureString(toex).X * (Settings.ScreenScale * scale);
            textPosition.X -= sa / 2;

            spriteBatch.DrawString(font, toex, textPosition + Settings.ScreenCenterVector,
                Color.Black, 0.0f, new Vector2(0, 0), scale * Settings.ScreenScale,
                SpriteEffects.None, 1);

            
        }

        #endregion
    }
}
