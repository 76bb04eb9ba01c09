/*
 * Draws GameLevel's overlay screens: a purchase dialog, a two-line prompt dialog, player avatars
 * in the GoracyTelefon state, a letter-result tile (plain, and with an automatKasa panel), and a
 * podium showing the player with the highest maxScore. Positions are worked out in a design space
 * of maxWidth by maxHeight units and mapped to the screen by multiplying by Settings.ScreenScale
 * and adding Settings.ScreenCenterVector. Drawing also stores button geometry in fields
 * (buttonConfirmNo, buttonConfirmOk, buttonAnuluj1), so other code can read the rectangles from
 * the latest draw. Text is measured, centred on its anchor, then drawn over one or two black
 * offset copies.
 */
using System;
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GarveVel
{

    partial class GameLevel : Microsoft.Xna.Framework.DrawableGameComponent
    {
        #region rysowanie

        /// <summary>
        /// Draws the "rate" panel at the centre of the design area with two confirm buttons, then
        /// centres lng_iap_no_ads and purchaseCost as two outlined lines above the middle.
        /// </summary>
        private void DrawPurchase(SpriteBatch spriteBatch, SpriteRender spriteRender)
        {

            // c is the screen-space centre, and the button rectangles are offsets from it. With
            // ScreenScale 1 and c at (400,240), the No button covers x 215–346 and y 346–408.
            Vector2 c = new Vector2(maxWidth / 2, (maxHeight / 2)) * Settings.ScreenScale + Settings.ScreenCenterVector;
            // The panel is drawn at the same point as c, scaled uniformly by ScreenScale.
            spriteRender.DrawScale(spriteButtons.Sprite("rate"),
                                                   new Vector2(maxWidth / 2, (maxHeight / 2)) * Settings.ScreenScale + Settings.ScreenCenterVector,
                                                    new Vector2(Settings.ScreenScale, Settings.ScreenScale),
                                                    Microsoft.Xna.Framework.Color.White);

            // The rectangles are rebuilt on every call so they follow the current ScreenScale. No
            // spans c.X−185 to c.X−54 and Ok spans c.X+54 to c.X+185, so the two buttons mirror
            // each other about the centre.
            buttonConfirmNo = new Rectangle();
            buttonConfirmNo.X = (int)(c.X - 185 * Settings.ScreenScale);
            buttonConfirmNo.Y = (int)(c.Y + 106 * Settings.ScreenScale);
            buttonConfirmNo.Width = (int)(131 * Settings.ScreenScale); //131 62
            buttonConfirmNo.Height = (int)(62 * Settings.ScreenScale);

            buttonConfirmOk = new Rectangle();
            buttonConfirmOk.X = (int)(c.X + 54 * Settings.ScreenScale);
            buttonConfirmOk.Y = (int)(c.Y + 106 * Settings.ScreenScale);
            buttonConfirmOk.Width = (int)(131 * Settings.ScreenScale);
            buttonConfirmOk.Height = (int)(62 * Settings.ScreenScale);

            // The measured width below is multiplied by this same factor and by ScreenScale, so
            // the centring offset matches the size DrawString actually renders.
            float textScale = 0.7f;
            // Here the width is measured in screen space, not design space. Example: a 200-unit
            // string at ScreenScale 1 gives 140, so the text starts 70 pixels left of centre.
            Vector2 c2 = new Vector2(font.MeasureString(lng_iap_no_ads).X * Settings.ScreenScale * textScale, 0); // Get the string length on the screen using the SpriteFont
            Vector2 c21 = new Vector2(maxWidth / 2, (maxHeight / 2) - 100) * Settings.ScreenScale + Settings.ScreenCenterVector; // Center it Horizontally across the player's screen (centered - half string length)
            c21.X -= c2.X / 2;
            // Two black copies offset by (−2,−2) and (2,2) screen pixels, with the white copy
            // drawn last on top, give the outline. The offsets are not multiplied by ScreenScale.
            spriteBatch.DrawString(font, lng_iap_no_ads, c21 + new Vector2(-2, -2), Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * textScale, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, lng_iap_no_ads, c21 + new Vector2(2, 2), Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * textScale, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, lng_iap_no_ads, c21, Microsoft.Xna.Framework.Color.White, 0, new Vector2(0, 0), Settings.ScreenScale * textScale, SpriteEffects.None, 1);

            // The price line reuses c2 and c21 and sits 50 design units below the first line.
            c2 = new Vector2(font.MeasureString(purchaseCost).X * Settings.ScreenScale * textScale, 0);
            c21 = new Vector2(maxWidth / 2, (maxHeight / 2) - 50) * Settings.ScreenScale + Settings.ScreenCenterVector;
            c21.X -= c2.X / 2;
            spriteBatch.DrawString(font, purchaseCost, c21 + new Vector2(-2, -2), Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * textScale, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, purchaseCost, c21 + new Vector2(2, 2), Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * textScale, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, purchaseCost, c21, Microsoft.Xna.Framework.Color.White, 0, new Vector2(0, 0), Settings.ScreenScale * textScale, SpriteEffects.None, 1);
        }

        /// <summary>
        /// Uses the same panel and button layout as DrawPurchase, but the text comes from
        /// lng_options_rateapp split into up to two lines.
        /// </summary>
        private void DrawPytanie(SpriteBatch spriteBatch, SpriteRender spriteRender)
        {
            Vector2 c = new Vector2(maxWidth / 2, (maxHeight / 2)) * Settings.ScreenScale + Settings.ScreenCenterVector;
            spriteRender.DrawScale(spriteButtons.Sprite("rate"),
                                                   new Vector2(maxWidth / 2, (maxHeight / 2)) * Settings.ScreenScale + Settings.ScreenCenterVector,
                                                    new Vector2(Settings.ScreenScale, Settings.ScreenScale),
                                                    Microsoft.Xna.Framework.Color.White);

            buttonConfirmNo = new Rectangle();
            buttonConfirmNo.X = (int)(c.X - 185 * Settings.ScreenScale);
            buttonConfirmNo.Y = (int)(c.Y + 106 * Settings.ScreenScale);
            buttonConfirmNo.Width = (int)(131 * Settings.ScreenScale); //131 62
            buttonConfirmNo.Height = (int)(62 * Settings.ScreenScale);

            buttonConfirmOk = new Rectangle();
            buttonConfirmOk.X = (int)(c.X + 54 * Settings.ScreenScale);
            buttonConfirmOk.Y = (int)(c.Y + 106 * Settings.ScreenScale);
            buttonConfirmOk.Width = (int)(131 * Settings.ScreenScale);
            buttonConfirmOk.Height = (int)(62 * Settings.ScreenScale);

            // A string with no '#' yields one element. Any text after a second '#' lands in
            // lines[2] or later and is never drawn.
            string[] lines = lng_options_rateapp.Split(new char[] { '#' });
            float textScale = 0.7f;
            Vector2 c2 = new Vector2(font.MeasureString(lines[0]).X * Settings.ScreenScale * textScale, 0); // Get the string length on the screen using the SpriteFont
            Vector2 c21 = new Vector2(maxWidth / 2, (maxHeight / 2) - 100) * Settings.ScreenScale + Settings.ScreenCenterVector; // Center it Horizontally across the player's screen (centered - half string length)
            c21.X -= c2.X / 2;
            spriteBatch.DrawString(font, lines[0], c21 + new Vector2(-2, -2), Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * textScale, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, lines[0], c21 + new Vector2(2, 2), Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * textScale, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, lines[0], c21, Microsoft.Xna.Framework.Color.White, 0, new Vector2(0, 0), Settings.ScreenScale * textScale, SpriteEffects.None, 1);

            // The second line is drawn only when a '#' was present, so a single-line text leaves
            // the lower slot empty.
            if (lines.Length > 1)
            {
                c2 = new Vector2(font.MeasureString(lines[1]).X * Settings.ScreenScale * textScale, 0);
                c21 = new Vector2(maxWidth / 2, (maxHeight / 2) - 50) * Settings.ScreenScale + Settings.ScreenCenterVector;
                c21.X -= c2.X / 2;
                spriteBatch.DrawString(font, lines[1], c21 + new Vector2(-2, -2), Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * textScale, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, lines[1], c21 + new Vector2(2, 2), Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * textScale, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, lines[1], c21, Microsoft.Xna.Framework.Color.White, 0, new Vector2(0, 0), Settings.ScreenScale * textScale, SpriteEffects.None, 1);
            }

        }

        /// <summary>
        /// Draws nothing unless the state is GoracyTelefon. It lays out one to four avatars
        /// horizontally, chosen by the count in telefonGracze; a count of zero or above four draws
        /// none.
        /// </summary>
        private void DrawAvatars(SpriteBatch spriteBatch, SpriteRender spriteRender)
        {
            if (GameState.stateGame == GameState.StateGame.GoracyTelefon)
            {
                // Elements of telefonGracze are cast to Tools.Gracz, so the list must hold only
                // that type.
                Tools.Gracz gracz;

                // Three players sit at quarter widths. With maxWidth 480 they land at x 120, 240
                // and 360.
                if (telefonGracze.Count == 3)
                {
                    gracz = (Tools.Gracz)telefonGracze[0];
                    // The first argument is true only for the index equal to telefonKtGracz, so at
                    // most one avatar is flagged per call.
                    DrawAvatar(spriteBatch, spriteRender, telefonKtGracz == 0, gracz.mezczyzna, gracz.kt, maxWidth / 2 - maxWidth / 4, gracz.imie, gracz.score, gracz.maxScore);

                    gracz = (Tools.Gracz)telefonGracze[1];
                    DrawAvatar(spriteBatch, spriteRender, telefonKtGracz == 1, gracz.mezczyzna, gracz.kt, maxWidth / 2, gracz.imie, gracz.score, gracz.maxScore);

                    gracz = (Tools.Gracz)telefonGracze[2];
                    DrawAvatar(spriteBatch, spriteRender, telefonKtGracz == 2, gracz.mezczyzna, gracz.kt, maxWidth / 2 + maxWidth / 4, gracz.imie, gracz.score, gracz.maxScore);
                }

                // Two players use fifths. With maxWidth 480 they land at 144 and 336, symmetric
                // about 240.
                if (telefonGracze.Count == 2)
                {
                    gracz = (Tools.Gracz)telefonGracze[0];
                    DrawAvatar(spriteBatch, spriteRender, telefonKtGracz == 0, gracz.mezczyzna, gracz.kt, maxWidth / 2 - maxWidth / 5, gracz.imie, gracz.score, gracz.maxScore);

                    gracz = (Tools.Gracz)telefonGracze[1];
                    DrawAvatar(spriteBatch, spriteRender, telefonKtGracz == 1, gracz.mezczyzna, gracz.kt, maxWidth / 2 + maxWidth / 5, gracz.imie, gracz.score, gracz.maxScore);
                }

                // Four players use an outer offset of maxWidth/3.35 and an inner offset of
                // maxWidth/10. With maxWidth 480 that is about 96.7, 192, 288 and 383.3.
                if (telefonGracze.Count == 4)
                {
                    gracz = (Tools.Gracz)telefonGracze[0];
                    DrawAvatar(spriteBatch, spriteRender, telefonKtGracz == 0, gracz.mezczyzna, gracz.kt, maxWidth / 2 - maxWidth / 3.35f, gracz.imie, gracz.score, gracz.maxScore);

                    gracz = (Tools.Gracz)telefonGracze[1];
                    DrawAvatar(spriteBatch, spriteRender, telefonKtGracz == 1, gracz.mezczyzna, gracz.kt, maxWidth / 2 - maxWidth / 10, gracz.imie, gracz.score, gracz.maxScore);

                    gracz = (Tools.Gracz)telefonGracze[2];
                    DrawAvatar(spriteBatch, spriteRender, telefonKtGracz == 2, gracz.mezczyzna, gracz.kt, maxWidth / 2 + maxWidth / 10, gracz.imie, gracz.score, gracz.maxScore);

                    gracz = (Tools.Gracz)telefonGracze[3];
                    DrawAvatar(spriteBatch, spriteRender, telefonKtGracz == 3, gracz.mezczyzna, gracz.kt, maxWidth / 2 + maxWidth / 3.35f, gracz.imie, gracz.score, gracz.maxScore);
                }

                // A single player is centred.
                if (telefonGracze.Count == 1)
                {
                    gracz = (Tools.Gracz)telefonGracze[0];
                    DrawAvatar(spriteBatch, spriteRender, telefonKtGracz == 0, gracz.mezczyzna, gracz.kt, maxWidth / 2, gracz.imie, gracz.score, gracz.maxScore);
                }
            }
        }

        /// <summary>
        /// Draws two background layers, then a tile two-thirds of the way down with the letter l
        /// centred on it. When cWyswietlicWynik2 is set, it adds a score badge or an alternate
        /// tile.
        /// </summary>
        private void DrawLiteraWynik(SpriteBatch spriteBatch, SpriteRender spriteRender, string l)
        {
            // c is the vertical anchor shared by the background and the tile. If maxHeight is an
            // integer, the division truncates before doubling, so 800 gives 532.
            float c = maxHeight / 3 * 2;

            spriteRender.DrawScale(spriteKey.Sprite("bk_2"),
                                   new Vector2(0, c) * Settings.ScreenScale + Settings.ScreenCenterVector,
                                    new Vector2(Settings.ScreenScale, Settings.ScreenScale),
                                    Microsoft.Xna.Framework.Color.White);
            // bk1 goes over bk_2 at the same point, at double scale.
            spriteRender.DrawScale(spriteKey.Sprite("bk1"),
                                   new Vector2(0, c) * Settings.ScreenScale + Settings.ScreenCenterVector,
                                    new Vector2(Settings.ScreenScale * 2, Settings.ScreenScale * 2),
                                    Microsoft.Xna.Framework.Color.White);

            // The centring below treats tblPos as the tile's top-left corner, in design units, and
            // places it horizontally centred 100 units below c.
            Vector2 tblPos = new Vector2(maxWidth / 2 - (spriteTbl.Sprite("tbl_1").Size.X / 2), c + 100);
            // tblPos3 makes tbl_3 straddle tbl_1's right edge. With tbl_1 200 wide and tbl_3 60
            // wide, tbl_3 starts 170 units from tbl_1's left and covers 170–230.
            Vector2 tblPos3 = tblPos + new Vector2(spriteTbl.Sprite("tbl_1").Size.X - spriteTbl.Sprite("tbl_3").Size.X / 2, 0);
            float textScale = 1.3f;
            Vector2 tmpSize = spriteTbl.Sprite("tbl_1").Size;
            // The text size is scaled only by textScale, because tmpPos2 stays in design space and
            // is multiplied by ScreenScale when drawn.
            Vector2 tmpPos = new Vector2(font2.MeasureString(l).X, font2.MeasureString(l).Y) * textScale;
            Vector2 tmpPos2 = tblPos + new Vector2(tmpSize.X / 2 - tmpPos.X / 2, tmpSize.Y / 2 - tmpPos.Y / 2);

            spriteRender.DrawScale(spriteTbl.Sprite("tbl_1"),
                                   tblPos * Settings.ScreenScale + Settings.ScreenCenterVector,
                                    new Vector2(Settings.ScreenScale, Settings.ScreenScale),
                                    Microsoft.Xna.Framework.Color.White);
            spriteBatch.DrawString(font2, l, tmpPos2 * Settings.ScreenScale + Settings.ScreenCenterVector, Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), textScale * Settings.ScreenScale, SpriteEffects.None, 1);

            // tmpWysp decides the extra element. A positive value shows its number on the tbl_3
            // badge; zero or negative draws tbl_2 over the letter tile instead.
            if (cWyswietlicWynik2)
            {
                if (tmpWysp > 0)
                {
                    spriteRender.DrawScale(spriteTbl.Sprite("tbl_3"),
                           tblPos3 * Settings.ScreenScale + Settings.ScreenCenterVector,
                            new Vector2(Settings.ScreenScale, Settings.ScreenScale),
                            Microsoft.Xna.Framework.Color.White);

                    // textScale is reassigned so the badge number is centred and drawn at 0.5
                    // instead of the letter's 1.3.
                    textScale = 0.5f;
                    tmpSize = spriteTbl.Sprite("tbl_3").Size;
                    tmpPos = new Vector2(font2.MeasureString(tmpWysp.ToString()).X, font2.MeasureString(tmpWysp.ToString()).Y) * textScale;
                    tmpPos2 = tblPos3 + new Vector2(tmpSize.X / 2 - tmpPos.X / 2, tmpSize.Y / 2 - tmpPos.Y / 2);
                    spriteBatch.DrawString(font2, tmpWysp.ToString(), tmpPos2 * Settings.ScreenScale + Settings.ScreenCenterVector, Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), textScale * Settings.ScreenScale, SpriteEffects.None, 1);
                }
                else
                {
                    // tbl_2 uses tblPos, the same spot as tbl_1, so it covers the letter tile
                    // instead of sitting beside it.
                    spriteRender.DrawScale(spriteTbl.Sprite("tbl_2"),
                           tblPos * Settings.ScreenScale + Settings.ScreenCenterVector,
                            new Vector2(Settings.ScreenScale, Settings.ScreenScale),
                            Microsoft.Xna.Framework.Color.White);
                }
            }
        }

        /// <summary>
        /// Draws the same tile, letter and tmpWysp badge logic as DrawLiteraWynik without its two
        /// background layers. When cWyswietlicWynik2 is set, it also shows automatKasa in a bk3
        /// panel 45 units above c.
        /// </summary>
        private void DrawLiteraWynikAutomat(SpriteBatch spriteBatch, SpriteRender spriteRender, string l)
        {
            float c = maxHeight / 3 * 2;
            Vector2 tblPos = new Vector2(maxWidth / 2 - (spriteTbl.Sprite("tbl_1").Size.X / 2), c + 100);
            Vector2 tblPos3 = tblPos + new Vector2(spriteTbl.Sprite("tbl_1").Size.X - spriteTbl.Sprite("tbl_3").Size.X / 2, 0);
            float textScale = 1.3f;
            Vector2 tmpSize = spriteTbl.Sprite("tbl_1").Size;
            Vector2 tmpPos = new Vector2(font2.MeasureString(l).X, font2.MeasureString(l).Y) * textScale;
            Vector2 tmpPos2 = tblPos + new Vector2(tmpSize.X / 2 - tmpPos.X / 2, tmpSize.Y / 2 - tmpPos.Y / 2);

            spriteRender.DrawScale(spriteTbl.Sprite("tbl_1"),
                                   tblPos * Settings.ScreenScale + Settings.ScreenCenterVector,
                                    new Vector2(Settings.ScreenScale, Settings.ScreenScale),
                                    Microsoft.Xna.Framework.Color.White);
            spriteBatch.DrawString(font2, l, tmpPos2 * Settings.ScreenScale + Settings.ScreenCenterVector, Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), textScale * Settings.ScreenScale, SpriteEffects.None, 1);

            if (cWyswietlicWynik2)
            {
                if (tmpWysp > 0)
                {
                    // Badge placement and sizing match DrawLiteraWynik exactly; a change to one
                    // needs the same change in the other.
                    spriteRender.DrawScale(spriteTbl.Sprite("tbl_3"),
                           tblPos3 * Settings.ScreenScale + Settings.ScreenCenterVector,
                            new Vector2(Settings.ScreenScale, Settings.ScreenScale),
                            Microsoft.Xna.Framework.Color.White);

                    textScale = 0.5f;
                    tmpSize = spriteTbl.Sprite("tbl_3").Size;
                    tmpPos = new Vector2(font2.MeasureString(tmpWysp.ToString()).X, font2.MeasureString(tmpWysp.ToString()).Y) * textScale;
                    tmpPos2 = tblPos3 + new Vector2(tmpSize.X / 2 - tmpPos.X / 2, tmpSize.Y / 2 - tmpPos.Y / 2);
                    spriteBatch.DrawString(font2, tmpWysp.ToString(), tmpPos2 * Settings.ScreenScale + Settings.ScreenCenterVector, Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), textScale * Settings.ScreenScale, SpriteEffects.None, 1);
                }
                else
                {
                    spriteRender.DrawScale(spriteTbl.Sprite("tbl_2"),
                           tblPos * Settings.ScreenScale + Settings.ScreenCenterVector,
                            new Vector2(Settings.ScreenScale, Settings.ScreenScale),
                            Microsoft.Xna.Framework.Color.White);
                }
                //kasa

                spriteRender.DrawScale(spriteKey.Sprite("bk3"),
                    new Vector2(257, c - 45) * Settings.ScreenScale + Settings.ScreenCenterVector,
                    new Vector2(Settings.ScreenScale * 2, Settings.ScreenScale * 2),
                    Microsoft.Xna.Framework.Color.White);
                // The cash panel and its text are drawn only inside the cWyswietlicWynik2 branch,
                // whatever the value of tmpWysp.
                string tt = automatKasa.ToString();
                // The text box is the bk3 sprite's size, horizontally centred in design space and
                // placed 12 units below the panel's y position.
                Vector2 topk = new Vector2(maxWidth / 2 - (spriteKey.Sprite("bk3").Size.X / 2), c - 45 + 12);

                // The amount uses font rather than font2, at scale 0.4, with no shadow copy.
                textScale = 0.4f;
                tmpSize = spriteKey.Sprite("bk3").Size;
                tmpPos = new Vector2(font.MeasureString(tt).X, font.MeasureString(tt).Y) * textScale;
                tmpPos2 = topk + new Vector2(tmpSize.X / 2 - tmpPos.X / 2, tmpSize.Y / 2 - tmpPos.Y / 2);
                spriteBatch.DrawString(font, tt, tmpPos2 * Settings.ScreenScale + Settings.ScreenCenterVector, Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), textScale * Settings.ScreenScale, SpriteEffects.None, 1);
            }
        }

        /// <summary>
        /// Finds the player with the highest maxScore, draws the podium with that player's avatar
        /// above it, then draws a forward button labelled lng_gameroom_forward_button. It needs at
        /// least one entry in telefonGracze, because index 0 of the sorted copy is read
        /// unconditionally.
        /// </summary>
        private void DrawPodium(SpriteBatch spriteBatch, SpriteRender spriteRender)
        {
            // A copy is sorted so the order of telefonGracze, which DrawAvatars uses for its
            // highlight index, stays unchanged.
            ArrayList tmpGraczeSort = new ArrayList();

            for (int i = 0; i < telefonGracze.Count; i++)
            {
                Tools.Gracz gracz = (Tools.Gracz)telefonGracze[i];
                tmpGraczeSort.Add(gracz);
            }

            int ii = 0;
            // This runs a fixed 100 steps of adjacent swaps, sorting by maxScore in descending
            // order. Each step compares ii with ii+1 and swaps if the later player scored more;
            // reaching the last index spends one step resetting ii to 0. A pass over n players
            // therefore costs n steps, and n−1 passes always finish the sort, so up to 10 players
            // (10·9 = 90 steps) are fully ordered. With 4 players, 12 steps suffice.
            for (int i2 = 0; i2 < 100; i2++)
            {
                Tools.Gracz gracz1 = (Tools.Gracz)tmpGraczeSort[ii];
                if (tmpGraczeSort.Count - 1 > ii)
                {
                    Tools.Gracz gracz2 = (Tools.Gracz)tmpGraczeSort[ii + 1];

                    // The comparison is strict, so players with equal maxScore keep their original
                    // relative order.
                    if (gracz1.maxScore < gracz2.maxScore)
                    {
                        tmpGraczeSort[ii] = gracz2;
                        tmpGraczeSort[ii + 1] = gracz1;
                    }

                    ii++;
                }
                else
                {
                    ii = 0;
                }
            }

            // The podium sits 150 units above the bottom and 7 units left of centre, drawn at
            // double scale.
            Vector2 p = new Vector2(maxWidth / 2, (maxHeight - 150)) * Settings.ScreenScale + Settings.ScreenCenterVector  - new Vector2(7, 0) * Settings.ScreenScale;
            spriteRender.DrawScale(spriteKey.Sprite("ph"),
                                            p,
                                            new Vector2(Settings.ScreenScale * 2, Settings.ScreenScale * 2),
                                            Microsoft.Xna.Framework.Color.White);

            // The winner's avatar is drawn 256 scaled units above the podium point.
            p -= new Vector2(0, 256) * Settings.ScreenScale;
            // After the sort, index 0 holds a player with the highest maxScore.
            Tools.Gracz tmpGracz = (Tools.Gracz)tmpGraczeSort[0];
            // The sprite name is built from the prefix and the player's kt value plus "_1". The
            // prefix "w" reads from spriteAvatarW and "m" reads from spriteAvatarM, so each set
            // must hold a frame for every kt in use.
            if (!tmpGracz.mezczyzna)
            {
                spriteRender.DrawScale(spriteAvatarW.Sprite("w" + tmpGracz.kt.ToString() + "_1"),
                                                p,
                                                new Vector2(Settings.ScreenScale * 2, Settings.ScreenScale * 2),
                                                Microsoft.Xna.Framework.Color.White);
            }
            else
            {
                spriteRender.DrawScale(spriteAvatarM.Sprite("m" + tmpGracz.kt.ToString() + "_1"),
                                                p,
                                                new Vector2(Settings.ScreenScale * 2, Settings.ScreenScale * 2),
                                                Microsoft.Xna.Framework.Color.White);
            }

            float startButton = maxHeight - 46;
            // buttonAnuluj1 is a field, so the screen position of the button stays available after
            // this call. It is placed 46 units above the bottom.
            buttonAnuluj1 = new Vector2(257, startButton) * Settings.ScreenScale + Settings.ScreenCenterVector;
            spriteRender.DrawScale(spriteKey.Sprite("bk5"),
                    buttonAnuluj1,      
                    new Vector2(Settings.ScreenScale * 2, Settings.ScreenScale * 2),
                    Microsoft.Xna.Framework.Color.White);

            string tt = lng_gameroom_forward_button;
            // The label is centred in a box the size of bk5, horizontally centred in design space
            // and 12 units below startButton.
            Vector2 topk = new Vector2(maxWidth / 2 - (spriteKey.Sprite("bk5").Size.X / 2), startButton + 12);
            float textScale = 0.5f;
            Vector2 tmpSize = spriteKey.Sprite("bk5").Size;
            Vector2 tmpPos = new Vector2(font.MeasureString(tt).X, font.MeasureString(tt).Y) * textScale;
            Vector2 tmpPos2 = topk + new Vector2(tmpSize.X / 2 - tmpPos.X / 2, tmpSize.Y / 2 - tmpPos.Y / 2);
            // This uses a single black shadow offset by (2,2) in design units, so the offset grows
            // with ScreenScale, unlike the fixed pixel outline in the dialogs.
            spriteBatch.DrawString(font, tt, (tmpPos2 + new Vector2(2, 2))  * Settings.ScreenScale + Settings.ScreenCenterVector, Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), textScale * Settings.ScreenScale, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, tt, tmpPos2 * Settings.ScreenScale + Settings.ScreenCenterVector, Microsoft.Xna.Framework.Color.White, 0, new Vector2(0, 0), textScale * Settings.ScreenScale, SpriteEffects.None, 1);
        }


        #endregion
    }
}
