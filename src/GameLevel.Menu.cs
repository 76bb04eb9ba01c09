/*
 * Draws three menu screens of the game level with XNA: a name-entry row with a picker for avatar
 * gender and avatar, the title screen with four mode buttons, and a list of player slots. Most
 * positions are worked out in layout units, then multiplied by Settings.ScreenScale and shifted by
 * Settings.ScreenCenterVector. Each draw call also saves where its buttons landed in fields such
 * as buttonTab1, buttonAv, button1 to button4 and buttonWybGracz, so anything reading those fields
 * sees the layout from the latest draw. GetPosTable reads odgHaslo, a separate '|'-separated
 * string, to find where its first space is.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace GarveVel
{
    partial class GameLevel : DrawableGameComponent
    {
        /// <summary>
        /// Draws ten letter tiles for the name in t, a cursor tile after the typed text, two tabs,
        /// and a 3x3 grid of avatars from the set chosen by setAvatarTab.
        /// </summary>
        private void DrawImie(SpriteBatch spriteBatch, SpriteRender spriteRender, string t, int pl, int av)
        {
            int i;

            float h = 15;

            string t1 = t;
            // Adds eleven spaces so that t[i - 1] stays in range for every slot up to 10, even
            // when t is empty. For example, "Ala" fills slots 1 to 3 and the other slots show
            // spaces. Only the first ten characters of a longer name are shown.
            t = t + "           ";

            // x is one thirteenth of the viewport width, and w scales the tile so its width equals
            // x. For example, a 1300-pixel viewport gives x = 100, and a 50-pixel tile then gets w
            // = 2. The tiles sit at i * x + x / 2 in raw viewport pixels, without
            // ScreenCenterVector.
            float x = GraphicsDevice.Viewport.Width / 13f, w = x * 100f / spriteTbl.Sprite("tbl1").Size.X / 100f;
            for (i = 1; i < 11; i++)
            {
                //render
                spriteRender.DrawScale(spriteTbl.Sprite("tbl2"), new Vector2(i * x + x / 2f, h * Settings.ScreenScale), new Vector2(w, w), Color.White, 0.0f, SpriteEffects.None);
                // The cursor goes one slot past the typed text. It is drawn right after the tile
                // of its own slot, so the cursor stays on top of that tile.
                if (t1.Length < 10)
                {
                    // For a three-letter name, im = 4, so the cursor sits at 4 * x + x / 2.
                    float im = t1.Length + 1;
                    spriteRender.DrawScale(spriteTbl.Sprite(migTbl), new Vector2(im * x + x / 2f, h * Settings.ScreenScale), new Vector2(w, w), Color.White, 0.0f, SpriteEffects.None);
                }
                float s = 0.6f;
                Char c = t[i - 1];
                // The glyph size is measured with ScreenScale already applied. That matches the
                // draw scale below, which is s * ScreenScale.
                Vector2 r = new Vector2(font.MeasureString(c.ToString()).X * Settings.ScreenScale, font.MeasureString(c.ToString()).Y * Settings.ScreenScale);

                Vector2 pos1 = new Vector2(i * x + x / 2f, h * Settings.ScreenScale);
                // Half of the scaled tile size is added and half of the glyph size is taken away,
                // which centres the letter on the tile. This treats the tile position as its
                // top-left corner.
                pos1.X += spriteTbl.Sprite("tbl2").Size.X * w / 2f;
                pos1.X -= (r.X / 2)*s;
                pos1.Y += spriteTbl.Sprite("tbl2").Size.Y * w / 2f;
                pos1.Y -= (r.Y / 2)*s;

                spriteBatch.DrawString(font, c.ToString(), pos1, Color.Black, 0, new Vector2(0f, 0f), s * Settings.ScreenScale, SpriteEffects.None, 1f);
            }

            string spr;


            // Both tabs share one row at h + tabOffset = 90 layout units. The first tab is 213
            // units left of centre and the second starts at the centre.
            float tabOffset = 75;
            float tabX = maxWidth / 2 - 213;
            // Sprite bk6 marks the first tab when setAvatarTab is 1, and bk5 is used otherwise.
            // The second tab uses the opposite rule.
            if (setAvatarTab == 1)
            {
                spr = "bk6";
            }
            else
            {
                spr = "bk5";
            }


            buttonTab1 = new Vector2(tabX, h + tabOffset) * Settings.ScreenScale + Settings.ScreenCenterVector;
            spriteRender.DrawScale(spriteKey.Sprite(spr), buttonTab1, new Vector2((Settings.ScreenScale) * 2, (Settings.ScreenScale) * 2), Color.White, 0.0f, SpriteEffects.None);


            float s1 = 0.4f;

            string st = lng_avatar_change_woman;
            Vector2 dzpos = new Vector2(tabX, h + tabOffset);
            // The label is centred inside bk5 at twice its size, because the tab is drawn at scale
            // 2 * ScreenScale. Centring is done in layout units, and the whole point is scaled
            // afterwards.
            Vector2 spr1 = spriteKey.Sprite("bk5").Size * new Vector2(2, 2);
            Vector2 s2 = new Vector2(font.MeasureString(st).X, font.MeasureString(st).Y) * s1;

            Vector2 pos1w = dzpos + new Vector2(spr1.X / 2 - s2.X / 2, spr1.Y / 2 - s2.Y / 2);
            // The black copy is offset 2 units down and to the right and is drawn first, so the
            // white text on top gets a drop shadow.
            spriteBatch.DrawString(font, st, (pos1w + new Vector2(2, 2)) * Settings.ScreenScale + Settings.ScreenCenterVector, Color.Black, 0, new Vector2(0f, 0f), s1 * Settings.ScreenScale, SpriteEffects.None, 1f);
            spriteBatch.DrawString(font, st, (pos1w) * Settings.ScreenScale + Settings.ScreenCenterVector, Color.White, 0, new Vector2(0f, 0f), s1 * Settings.ScreenScale, SpriteEffects.None, 1f);


            tabX = maxWidth / 2;
            if (setAvatarTab == 0)
            {
                spr = "bk6";
            }
            else
            {
                spr = "bk5";
            }

            buttonTab2 = new Vector2(tabX, h + tabOffset) * Settings.ScreenScale + Settings.ScreenCenterVector;
            spriteRender.DrawScale(spriteKey.Sprite(spr), buttonTab2, new Vector2((Settings.ScreenScale) * 2, (Settings.ScreenScale) * 2), Color.White, 0.0f, SpriteEffects.None);



            st = lng_avatar_change_man;
            Vector2 dzpos1 = new Vector2(tabX, h + tabOffset);
            Vector2 spr2 = spriteKey.Sprite("bk5").Size * new Vector2(2, 2);
            Vector2 s3 = new Vector2(font.MeasureString(st).X, font.MeasureString(st).Y) * s1;

            Vector2 pos2 = dzpos1 + new Vector2(spr2.X / 2 - s3.X / 2, spr2.Y / 2 - s3.Y / 2);
            spriteBatch.DrawString(font, st, (pos2 + new Vector2(2, 2)) * Settings.ScreenScale + Settings.ScreenCenterVector, Color.Black, 0, new Vector2(0f, 0f), s1 * Settings.ScreenScale, SpriteEffects.None, 1f);
            spriteBatch.DrawString(font, st, (pos2) * Settings.ScreenScale + Settings.ScreenCenterVector, Color.White, 0, new Vector2(0f, 0f), s1 * Settings.ScreenScale, SpriteEffects.None, 1f);


            int nBt = 0;
            // These are three column positions (a quarter, a half and three quarters of maxWidth),
            // repeated for each of the three rows. Index nBt runs 0 to 8 in row-major order. For
            // example, maxWidth 720 gives columns 180, 360 and 540.
            float[] avX = new float[9];
            avX[0] = maxWidth / 4;
            avX[1] = maxWidth / 4 + maxWidth / 4;
            avX[2] = maxWidth / 4 + maxWidth / 4 * 2;
            avX[3] = maxWidth / 4;
            avX[4] = maxWidth / 4 + maxWidth / 4;
            avX[5] = maxWidth / 4 + maxWidth / 4 * 2;
            avX[6] = maxWidth / 4;
            avX[7] = maxWidth / 4 + maxWidth / 4;
            avX[8] = maxWidth / 4 + maxWidth / 4 * 2;

            // The rows fall at 175, 315 and 455 layout units, because avY grows by 140 after each
            // row.
            float avY = 175;

            // Both arrays are made again on every call and always hold nine entries, whichever tab
            // is shown.
            buttonAv = new Vector2[9];
            imageAv = new Vector2[9];

            if (setAvatarTab == 0)
            {
                for (int ix = 0; ix < 3; ix++)
                {
                    for (i = 0; i < 3; i++)
                    {
                        // The stored button point is 64 layout units left of the image point. Only
                        // the image point is used for drawing.
                        buttonAv[nBt] = new Vector2(avX[nBt] - 64, avY) * Settings.ScreenScale + Settings.ScreenCenterVector;
                        imageAv[nBt] = new Vector2(avX[nBt], avY) * Settings.ScreenScale + Settings.ScreenCenterVector;

                        // Sprite names are 1-based: slot nBt uses "w" + (nBt + 1) + "_1", so the
                        // first slot is w1_1.
                        spriteRender.DrawScale(spriteAvatarW.Sprite("w" + (nBt + 1).ToString() + "_1"), imageAv[nBt], new Vector2(Settings.ScreenScale, Settings.ScreenScale), Color.White, 0.0f, SpriteEffects.None);


                        // The tick appears only on the saved avatar: setAvatar matches the 1-based
                        // slot and setAvatarSex is 1 on this tab. On the other tab the sex code is
                        // 0. Both tabs take the tick sprite from spriteAvatarW.
                        if ((setAvatarSex == 1) && (setAvatar == nBt + 1))
                        {
                            spriteRender.DrawScale(spriteAvatarW.Sprite("ok"), imageAv[nBt], new Vector2(Settings.ScreenScale, Settings.ScreenScale), Color.White, 0.0f, SpriteEffects.None);
                        }

                        nBt++;
                    }
                    avY += 140;
                }
            }
            else
            {
                for (int ix = 0; ix < 3; ix++)
                {
                    for (i = 0; i < 3; i++)
                    {
                        buttonAv[nBt] = new Vector2(avX[nBt] - 64, avY) * Settings.ScreenScale + Settings.ScreenCenterVector;
                        imageAv[nBt] = new Vector2(avX[nBt], avY) * Settings.ScreenScale + Settings.ScreenCenterVector;

                        spriteRender.DrawScale(spriteAvatarM.Sprite("m" + (nBt + 1).ToString() + "_1"), imageAv[nBt], new Vector2(Settings.ScreenScale, Settings.ScreenScale), Color.White, 0.0f, SpriteEffects.None);


                        if ((setAvatarSex == 0) && (setAvatar == nBt + 1))
                        {
                            spriteRender.DrawScale(spriteAvatarW.Sprite("ok"), imageAv[nBt], new Vector2(Settings.ScreenScale, Settings.ScreenScale), Color.White, 0.0f, SpriteEffects.None);
                        }





                        nBt++;
                    }
                    avY += 140;
                }
            }

        }


        /// <summary>
        /// Splits odgHaslo on '|' and returns the position of the first space as (column, row),
        /// checking rows 0 to 3 in order. If no row has a space it returns (-1, -1). The split must
        /// give at least as many parts as the rows it reaches, or the indexer throws.
        /// </summary>
        private Vector2 GetPosTable()
        {
            string[] wy = odgHaslo.Split('|');
            // Rows 0 and 3 add 1 to the space index, and rows 1 and 2 do not. For example, "AB
            // C|..." gives (3, 0), while "XY|A B|..." gives (1, 1).
            if (wy[0].IndexOf(" ") > -1) { return new Vector2(wy[0].IndexOf(" ") + 1, 0); }
            if (wy[1].IndexOf(" ") > -1) { return new Vector2(wy[1].IndexOf(" "), 1); }
            if (wy[2].IndexOf(" ") > -1) { return new Vector2(wy[2].IndexOf(" "), 2); }
            if (wy[3].IndexOf(" ") > -1) { return new Vector2(wy[3].IndexOf(" ") + 1, 3); }
            return new Vector2(-1, -1);
        }



        private void DrawWyborTitle(SpriteBatch spriteBatch, SpriteRender spriteRender)
        {
            // Clamping 255 still gives 255, so color and color2 are both opaque white.
            int cc = MathHelper.Clamp(255, 0, 255);
            Color color = new Color(cc, cc, cc, cc);
            Color color2 = color;

            // The title sprite is chosen by language and drawn at 45,45 scaled, without the centre
            // offset.
            spriteRender.DrawScale(spriteTitle.Sprite(language), new Vector2(45, 45) * Settings.ScreenScale, new Vector2(Settings.ScreenScale, Settings.ScreenScale) * 1.3f, Color.White, 0.0f, SpriteEffects.None);

            // A bk2 panel is drawn two thirds of the way down the screen and stretched 2 by 4. The
            // four mode buttons are placed relative to its y.
            float y = maxHeight / 3 * 2;
            spriteRender.DrawScale(spriteKey.Sprite("bk2"), new Vector2(0, y) * Settings.ScreenScale + Settings.ScreenCenterVector, new Vector2(Settings.ScreenScale * 2, Settings.ScreenScale * 4), color, 0.0f, SpriteEffects.None);

            // The buttons form a 2x2 grid. The columns are at maxWidth / 2 minus and plus maxWidth
            // / 6, and the rows are at y + 130 and y + 300. For example, maxWidth 720 gives
            // columns 240 and 480.
            button1 = new Vector2(maxWidth / 2 - maxWidth / 6, y + 130) * Settings.ScreenScale + Settings.ScreenCenterVector;
            spriteRender.DrawScale(spriteTitle.Sprite("titbut1"), button1, new Vector2(Settings.ScreenScale * 0.8f, Settings.ScreenScale * 0.8f), color2, 0.0f, SpriteEffects.None);

            string s = lng_turniej;
            float rscale = 0.4f;
            Vector2 r = new Vector2(font.MeasureString(s).X * Settings.ScreenScale * rscale, 0);
            // Each label sits 60 scaled units below its button point and is centred by moving left
            // half its measured width.
            Vector2 pos = new Vector2(maxWidth / 2 - maxWidth / 6, y + 130) * Settings.ScreenScale + Settings.ScreenCenterVector + new Vector2(0, 60) * Settings.ScreenScale;
            pos.X -= r.X / 2;
            // Two black copies, offset by -2 and +2 screen pixels without scaling, give the label
            // an outline before the coloured text goes on top.
            spriteBatch.DrawString(font, s, pos + new Vector2(-2, -2), Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * rscale, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, s, pos + new Vector2(2, 2), Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * rscale, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, s, pos, color2, 0, new Vector2(0, 0), Settings.ScreenScale * rscale, SpriteEffects.None, 1);

            button3 = new Vector2(maxWidth / 2 + maxWidth / 6, y + 130) * Settings.ScreenScale + Settings.ScreenCenterVector;
            spriteRender.DrawScale(spriteTitle.Sprite("titbut3"), button3, new Vector2(Settings.ScreenScale * 0.8f, Settings.ScreenScale * 0.8f), color2, 0.0f, SpriteEffects.None);

            s = lng_rywalizacja;
            rscale = 0.4f;
            r = new Vector2(font.MeasureString(s).X * Settings.ScreenScale * rscale, 0);
            pos = new Vector2(maxWidth / 2 + maxWidth / 6, y + 130) * Settings.ScreenScale + Settings.ScreenCenterVector + new Vector2(0, 60) * Settings.ScreenScale;
            pos.X -= r.X / 2;
            spriteBatch.DrawString(font, s, pos + new Vector2(-2, -2), Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * rscale, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, s, pos + new Vector2(2, 2), Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * rscale, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, s, pos, color, 0, new Vector2(0, 0), Settings.ScreenScale * rscale, SpriteEffects.None, 1);

            button2 = new Vector2(maxWidth / 2 + maxWidth / 6, y + 300) * Settings.ScreenScale + Settings.ScreenCenterVector;
            s = lng_trening;
            rscale = 0.4f;
            r = new Vector2(font.MeasureString(s).X * Settings.ScreenScale * rscale, 0);
            pos = new Vector2(maxWidth / 2 + maxWidth / 6, y + 300 + 60) * Settings.ScreenScale + Settings.ScreenCenterVector;
            pos.X -= r.X / 2;
            spriteRender.DrawScale(spriteTitle.Sprite("titbut2"), button2, new Vector2(Settings.ScreenScale * 0.8f, Settings.ScreenScale * 0.8f), color2, 0.0f, SpriteEffects.None);
            spriteBatch.DrawString(font, s, pos + new Vector2(-2, -2), Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * rscale, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, s, pos + new Vector2(2, 2), Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * rscale, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, s, pos, color2, 0, new Vector2(0, 0), Settings.ScreenScale * rscale, SpriteEffects.None, 1);

            button4 = new Vector2(maxWidth / 2 - maxWidth / 6, y + 300) * Settings.ScreenScale + Settings.ScreenCenterVector;
            s = lng_world;
            rscale = 0.4f;
            r = new Vector2(font.MeasureString(s).X * Settings.ScreenScale * rscale, 0);
            pos = new Vector2(maxWidth / 2 - maxWidth / 6, y + 300 + 60) * Settings.ScreenScale + Settings.ScreenCenterVector;
            pos.X -= r.X / 2;
            spriteRender.DrawScale(spriteTitle.Sprite("titbut4"), button4, new Vector2(Settings.ScreenScale * 0.8f, Settings.ScreenScale * 0.8f), color2, 0.0f, SpriteEffects.None);
            spriteBatch.DrawString(font, s, pos + new Vector2(-2, -2), Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * rscale, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, s, pos + new Vector2(2, 2), Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * rscale, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, s, pos, color2, 0, new Vector2(0, 0), Settings.ScreenScale * rscale, SpriteEffects.None, 1);

            // buttonPP and buttonOpc use screen pixels without ScreenCenterVector. The options
            // icon is anchored 90 scaled pixels in from the right edge of the viewport.
            buttonPP = new Vector2(0, y + 5) * Settings.ScreenScale;
            spriteRender.DrawScale(spriteRek.Sprite("pp"), buttonPP, new Vector2(Settings.ScreenScale, Settings.ScreenScale), color, 0.0f, SpriteEffects.None);

            buttonOpc = new Vector2(GraphicsDevice.Viewport.Width - 90f * Settings.ScreenScale, 20f * Settings.ScreenScale);
            spriteRender.DrawScale(spriteRek.Sprite("op1"), buttonOpc, new Vector2(Settings.ScreenScale, Settings.ScreenScale), color, 0.0f, SpriteEffects.None);

        }

        /// <summary>
        /// Draws four stacked player slots: one for each entry in telefonGracze, with its avatar
        /// and name, then empty slots up to four. Last comes a forward button, which is dimmed when
        /// there are fewer than two players.
        /// </summary>
        private void DrawWyborGracza(SpriteBatch spriteBatch, SpriteRender spriteRender)
        {
            // The slot centres start at y = 99 and step by d = 178, and both are multiplied by
            // zoom. That puts the centres at 148.5, 415.5, 682.5 and 949.5 layout units.
            float y = 99;
            float zoom = 1.5f;
            float x = ((float)maxWidth / 2);
            int nb = 0;

            float d = 178;

            for (int i = 0; i < telefonGracze.Count; i++)
            {
                imageWybGracz[nb] = new Vector2(x, y * zoom) * Settings.ScreenScale + Settings.ScreenCenterVector;

                // The hit box is a square 160 * zoom wide, which is 240 units. Its top-left corner
                // is 80 * zoom left of the slot centre and 79 * zoom above it, all converted to
                // screen pixels.
                Vector2 p1 = new Vector2(x - 80 * zoom, y * zoom - 79 * zoom) * Settings.ScreenScale + Settings.ScreenCenterVector;
                float s1 = 160 * Settings.ScreenScale * zoom;
                buttonWybGracz[nb] = new Rectangle((int)p1.X, (int)p1.Y, (int)s1, (int)s1);

                spriteRender.DrawScale(spriteButtons.Sprite("btw1"), imageWybGracz[nb], new Vector2(Settings.ScreenScale * zoom, Settings.ScreenScale * zoom), Color.White, 0.0f, SpriteEffects.None);


                //draw avatara
                Tools.Gracz gr = (Tools.Gracz)telefonGracze[i];

                // The avatar key follows the same "m"/"w" + number + "_1" pattern as the avatar
                // grid. gr.mezczyzna picks both the letter and the sprite sheet.
                string sp = "m";
                if (!gr.mezczyzna) { sp = "w"; }
                sp = sp + gr.kt.ToString() + "_1";

                if (gr.mezczyzna) { 
                    spriteRender.DrawScale(spriteAvatarM.Sprite(sp), new Vector2(x, y * zoom - 79 * zoom) * Settings.ScreenScale + Settings.ScreenCenterVector, new Vector2(Settings.ScreenScale * zoom, Settings.ScreenScale * zoom), Color.White, 0.0f, SpriteEffects.None);
                }
                else
                {
                    spriteRender.DrawScale(spriteAvatarW.Sprite(sp), new Vector2(x, y * zoom - 79 * zoom) * Settings.ScreenScale + Settings.ScreenCenterVector, new Vector2(Settings.ScreenScale * zoom, Settings.ScreenScale * zoom), Color.White, 0.0f, SpriteEffects.None);
                }


                
                spriteRender.DrawScale(spriteAvatarP.Sprite("p1"), new Vector2(x, y * zoom + 47 * zoom) * Settings.ScreenScale + Settings.ScreenCenterVector, new Vector2(Settings.ScreenScale * zoom, Settings.ScreenScale * zoom), Color.White, 0.0f, SpriteEffects.None);

                float scz = 0.4f;
                // The name is drawn at scale 0.4, 51 * zoom below the slot centre over the p1
                // plate. It is centred by moving left half its measured width.
                Vector2 pozI = new Vector2(x, y*zoom + 51*zoom);
                float rozI = font.MeasureString(gr.imie).X * scz;
                pozI.X -= rozI / 2;
                spriteBatch.DrawString(font, gr.imie, pozI * Settings.ScreenScale + Settings.ScreenCenterVector, Color.Black, 0, new Vector2(0f, 0f), Settings.ScreenScale * scz, SpriteEffects.None, 1f);


                y += d;
                nb++;
            }


            // The empty slots carry on at the same y, so the column always has four entries. This
            // loop draws nothing when there are already four or more players.
            for (int i = telefonGracze.Count; i < 4; i++)
            {
                imageWybGracz[nb] = new Vector2(maxWidth / 2, y * zoom) * Settings.ScreenScale + Settings.ScreenCenterVector;

                Vector2 p1 = new Vector2(x - 80 * zoom, y * zoom - 79 * zoom) * Settings.ScreenScale + Settings.ScreenCenterVector;
                float s1 = 160 * Settings.ScreenScale * zoom;
                buttonWybGracz[nb] = new Rectangle((int)p1.X, (int)p1.Y, (int)s1, (int)s1);

                spriteRender.DrawScale(spriteButtons.Sprite("btw2"), imageWybGracz[nb], new Vector2(Settings.ScreenScale * zoom, Settings.ScreenScale * zoom), Color.White, 0.0f, SpriteEffects.None);


                y += d;
                nb++;
            }

            float buttonaddscr = 487;
            // buttonAnuluj1 is drawn here at full colour below the last slot, and then set again
            // further down.
            buttonAnuluj1 = new Vector2(257, y + buttonaddscr) * Settings.ScreenScale + Settings.ScreenCenterVector;
            spriteRender.DrawScale(spriteKey.Sprite("bk5"), buttonAnuluj1, new Vector2(Settings.ScreenScale * 2, Settings.ScreenScale * 2), Color.White, 0.0f, SpriteEffects.None);

            Color color1 = Color.White;
            // With fewer than two players, the tint drops to 110 for every channel, alpha
            // included. Only the button sprite is dimmed, and its label stays white.
            if (telefonGracze.Count < 2)
            {
                int cc1 = MathHelper.Clamp(110, 0, 255);
                color1 = new Color(cc1, cc1, cc1, cc1);
            }

            // The button is anchored 46 units above maxHeight, and the field keeps this second
            // position.
            y = maxHeight - 46;
            buttonAnuluj1 = new Vector2(257, y) * Settings.ScreenScale + Settings.ScreenCenterVector;
            spriteRender.DrawScale(spriteKey.Sprite("bk5"), buttonAnuluj1, new Vector2(Settings.ScreenScale * 2, Settings.ScreenScale * 2), color1, 0.0f, SpriteEffects.None);


            string s = lng_gameroom_forward_button;
            // The label is centred over a bk5 at unit size, whose left edge is at maxWidth / 2
            // minus half the sprite width. It is drawn 12 units below y, with the same black
            // shadow offset by 2 units.
            Vector2 pos1 = new Vector2(maxWidth / 2 - spriteKey.Sprite("bk5").Size.X / 2, y + 12);
            float rscale = 0.4f;
            Vector2 spr = spriteKey.Sprite("bk5").Size;
            Vector2 size = new Vector2(font.MeasureString(s).X, font.MeasureString(s).Y) * rscale;

            Vector2 pos1w = pos1 + new Vector2(spr.X / 2 - size.X / 2, spr.Y / 2 - size.Y / 2);

            spriteBatch.DrawString(font, s, (pos1w + new Vector2(2, 2)) * Settings.ScreenScale + Settings.ScreenCenterVector, Color.Black, 0, new Vector2(0f, 0f), rscale * Settings.ScreenScale, SpriteEffects.None, 1f);
            spriteBatch.DrawString(font, s, (pos1w) * Settings.ScreenScale + Settings.ScreenCenterVector, Color.White, 0, new Vector2(0f, 0f), rscale * Settings.ScreenScale, SpriteEffects.None, 1f);


        }
    }
}
