/*
 * Draws the GameLevel overlay panels and the world map: an exit confirmation, a no-internet
 * notice, a generic info notice, a vertically scrolling map of 27 stages, and an options panel.
 * Each draw method renders its sprites and text and also recomputes the button rectangles or
 * positions it owns (buttonConfirmOk, buttonMilion, worldButtonGo, buttonSfx and others). Any
 * input code that reads those fields therefore sees the layout from the most recent draw. Confirm
 * panels work in design units around (maxWidth/2, maxHeight/2), scaled by Settings.ScreenScale and
 * shifted by Settings.ScreenCenterVector. The world map scales by viewport width over 622, and the
 * options panel by the smaller of the width and height ratios.
 */
using Android.OS;
using Android.Views;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;
using Xamarin.Essentials;

namespace GarveVel
{
    // GameLevel representing the "game part" of the game
    partial class GameLevel : DrawableGameComponent
    {
        /// <summary>
        /// Builds an outline inside area from four stretched bars of thickness width, drawn with
        /// whitePixel and color. For example, area (10,10,100,50) with width 2 gives top
        /// (10,10,100,2), left (10,10,2,50), right (108,10,2,50) and bottom (10,58,100,2); the
        /// corners overlap.
        /// </summary>
        void DrawRectangle(Texture2D whitePixel, SpriteBatch batch, Microsoft.Xna.Framework.Rectangle area, int width, Microsoft.Xna.Framework.Color color)
        {
            batch.Draw(whitePixel, new Microsoft.Xna.Framework.Rectangle(area.X, area.Y, area.Width, width), color);
            batch.Draw(whitePixel, new Microsoft.Xna.Framework.Rectangle(area.X, area.Y, width, area.Height), color);
            batch.Draw(whitePixel, new Microsoft.Xna.Framework.Rectangle(area.X + area.Width - width, area.Y, width, area.Height), color);
            batch.Draw(whitePixel, new Microsoft.Xna.Framework.Rectangle(area.X, area.Y + area.Height - width, area.Width, width), color);
        }

        /// <summary>
        /// Draws the exit panel sprite at the scaled design center and rebuilds the No, OK and
        /// buttonAli hit rectangles from that same center. Because of this they follow the panel
        /// when the scale or offset changes. With ScreenScale 2, the No rectangle starts 370 px
        /// left of and 418 px below center and measures 262 by 124 px.
        /// </summary>
        private void DrawExitConfirm(SpriteBatch spriteBatch, SpriteRender spriteRender)
        {
            // normalny wyswietlacz 
            Microsoft.Xna.Framework.Vector2 center = new Microsoft.Xna.Framework.Vector2(maxWidth / 2, maxHeight / 2) * Settings.ScreenScale + Settings.ScreenCenterVector;

            spriteRender.DrawScale(spriteButtons.Sprite("exit2"), new Microsoft.Xna.Framework.Vector2(maxWidth / 2, maxHeight / 2) * Settings.ScreenScale + Settings.ScreenCenterVector, new Vector2(Settings.ScreenScale, Settings.ScreenScale), Microsoft.Xna.Framework.Color.White, 0f, SpriteEffects.None);

            buttonConfirmNo = new Microsoft.Xna.Framework.Rectangle((int)(center.X - 185 * Settings.ScreenScale), (int)(center.Y + 209 * Settings.ScreenScale), (int)(131 * Settings.ScreenScale), (int)(62 * Settings.ScreenScale));
            buttonConfirmOk = new Microsoft.Xna.Framework.Rectangle((int)(center.X + 55 * Settings.ScreenScale), (int)(center.Y + 209 * Settings.ScreenScale), (int)(131 * Settings.ScreenScale), (int)(62 * Settings.ScreenScale));
            buttonAli = new Microsoft.Xna.Framework.Rectangle((int)(center.X - 224 * Settings.ScreenScale), (int)(center.Y - 183 * Settings.ScreenScale), (int)(450 * Settings.ScreenScale), (int)(210 * Settings.ScreenScale));

            // milion 
            string rkk = "rekk";
            // Polish uses the sprite named "rekkk"; every other language uses "rekk".
            if (language == "pl")
            {
                rkk = "rekkk";
            }
            // buttonMilion is a position, not a rectangle, and uses the same corner offset as
            // buttonAli, (-224,-183) design units. The sprite is drawn at 0.82 of the panel scale.
            buttonMilion = center + new Vector2(-224 * Settings.ScreenScale, -183 * Settings.ScreenScale);
            spriteRender.DrawScale(spriteRek.Sprite(rkk), buttonMilion, new Vector2(Settings.ScreenScale * 0.82f, Settings.ScreenScale * 0.82f), Microsoft.Xna.Framework.Color.White, 0f, SpriteEffects.None);
        }

        /// <summary>
        /// Panel with a single OK button: only buttonConfirmOk is rebuilt here, 54 units right and
        /// 106 units below center; buttonConfirmNo keeps whatever value it last had.
        /// </summary>
        private void DrawInternetConfirm(SpriteBatch spriteBatch, SpriteRender spriteRender)
        {
            // horywntalny wyswietlacz
            Microsoft.Xna.Framework.Vector2 center = new Microsoft.Xna.Framework.Vector2(maxWidth / 2, maxHeight / 2) * Settings.ScreenScale + Settings.ScreenCenterVector;

            spriteRender.DrawScale(spriteButtons.Sprite("internet"), new Microsoft.Xna.Framework.Vector2(maxWidth / 2, maxHeight / 2) * Settings.ScreenScale + Settings.ScreenCenterVector, new Vector2(Settings.ScreenScale, Settings.ScreenScale), Microsoft.Xna.Framework.Color.White, 0f, SpriteEffects.None);

            buttonConfirmOk = new Microsoft.Xna.Framework.Rectangle((int)(center.X + 54 * Settings.ScreenScale), (int)(center.Y + 106 * Settings.ScreenScale), (int)(131 * Settings.ScreenScale), (int)(62 * Settings.ScreenScale));

            // The message is split on '#'; the first piece is drawn 100 design units above center
            // and the second 50 above, if present. Pieces after the second are not drawn, and a
            // string with no '#' gives one line.
            string[] lines = lng_no_internet_panel.Split('#');

            float koeff = 0.7f;
            // Centering: the text width is measured at the same scale used to draw it, and half of
            // it is subtracted from X. For example, a measured width of 400 with ScreenScale 1 and
            // koeff 0.7 gives 280, so the text starts 140 px left of center.
            Vector2 font_size = new Vector2(font.MeasureString(lines[0]).X * Settings.ScreenScale * koeff, 0);
            Vector2 space = new Vector2(maxWidth / 2, maxHeight / 2 - 100) * Settings.ScreenScale + Settings.ScreenCenterVector;
            space.X -= font_size.X / 2;
            // Two black copies offset by (-2,-2) and (2,2) unscaled pixels are drawn first, then
            // white on top, which produces a shadowed outline; the white call must come last.
            spriteBatch.DrawString(font, lines[0], space + new Vector2(-2, -2), Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * koeff, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, lines[0], space + new Vector2(2, 2), Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * koeff, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, lines[0], space, Microsoft.Xna.Framework.Color.White, 0, new Vector2(0, 0), Settings.ScreenScale * koeff, SpriteEffects.None, 1);

            if (lines.Length > 1)
            {
                font_size = new Vector2(font.MeasureString(lines[1]).X * Settings.ScreenScale * koeff, 0);
                space = new Vector2(maxWidth / 2, maxHeight / 2 - 50) * Settings.ScreenScale + Settings.ScreenCenterVector;
                space.X -= font_size.X / 2;
                spriteBatch.DrawString(font, lines[1], space + new Vector2(-2, -2), Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * koeff, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, lines[1], space + new Vector2(2, 2), Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * koeff, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, lines[1], space, Microsoft.Xna.Framework.Color.White, 0, new Vector2(0, 0), Settings.ScreenScale * koeff, SpriteEffects.None, 1);
            }
        }

        /// <summary>
        /// Same layout as the no-internet panel and the same "internet" sprite, but the text comes
        /// from info and is drawn at the smaller factor 0.6.
        /// </summary>
        private void DrawInfoConfirm(SpriteBatch spriteBatch, SpriteRender spriteRender)
        {
            // horywntalny wyswietlacz
            Microsoft.Xna.Framework.Vector2 center = new Microsoft.Xna.Framework.Vector2(maxWidth / 2, maxHeight / 2) * Settings.ScreenScale + Settings.ScreenCenterVector;

            spriteRender.DrawScale(spriteButtons.Sprite("internet"), new Microsoft.Xna.Framework.Vector2(maxWidth / 2, maxHeight / 2) * Settings.ScreenScale + Settings.ScreenCenterVector, new Vector2(Settings.ScreenScale, Settings.ScreenScale), Microsoft.Xna.Framework.Color.White, 0f, SpriteEffects.None);

            buttonConfirmOk = new Microsoft.Xna.Framework.Rectangle((int)(center.X + 54 * Settings.ScreenScale), (int)(center.Y + 106 * Settings.ScreenScale), (int)(131 * Settings.ScreenScale), (int)(62 * Settings.ScreenScale));

            // Splitting on '#' gives up to two rendered lines, with the same rules as the
            // no-internet message.
            string[] lines = info.Split('#');

            float koeff = 0.6f;
            Vector2 font_size = new Vector2(font.MeasureString(lines[0]).X * Settings.ScreenScale * koeff, 0);
            Vector2 space = new Vector2(maxWidth / 2, maxHeight / 2 - 100) * Settings.ScreenScale + Settings.ScreenCenterVector;
            space.X -= font_size.X / 2;
            spriteBatch.DrawString(font, lines[0], space + new Vector2(-2, -2), Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * koeff, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, lines[0], space + new Vector2(2, 2), Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * koeff, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, lines[0], space, Microsoft.Xna.Framework.Color.White, 0, new Vector2(0, 0), Settings.ScreenScale * koeff, SpriteEffects.None, 1);

            if (lines.Length > 1)
            {
                font_size = new Vector2(font.MeasureString(lines[1]).X * Settings.ScreenScale * koeff, 0);
                space = new Vector2(maxWidth / 2, maxHeight / 2 - 50) * Settings.ScreenScale + Settings.ScreenCenterVector;
                space.X -= font_size.X / 2;
                spriteBatch.DrawString(font, lines[1], space + new Vector2(-2, -2), Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * koeff, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, lines[1], space + new Vector2(2, 2), Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), Settings.ScreenScale * koeff, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, lines[1], space, Microsoft.Xna.Framework.Color.White, 0, new Vector2(0, 0), Settings.ScreenScale * koeff, SpriteEffects.None, 1);
            }
        }

        /// <summary>
        /// Stage marker coordinates in the 622-unit-wide map image, one pair per stage.
        /// heroAttr.sLevel indexes these arrays, so it must lie in 0..26 or the array access
        /// throws.
        /// </summary>
        private void DrawWorld(SpriteBatch spriteBatch, SpriteRender spriteRender)
        {
            int[] posX = { 132, 317, 474, 369, 174, 433, 301, 180, 491, 394, 201, 144, 424, 274, 93, 265, 462, 313, 220, 54, 242, 444, 249, 335, 433, 290, 153 };
            int[] posY = { 1920, 1894, 1836, 1748, 1711, 1616, 1485, 1349, 1285, 1161, 1207, 1055, 1022, 961, 941, 853, 799, 763, 687, 670, 586, 531, 454, 348, 251, 234, 166 };

            // Scales the map to fill the viewport width; for a 1080 px wide viewport, koef is
            // about 1.736.
            float koef = GraphicsDevice.Viewport.Width / 622.0f;

            // ustawienie początkowej pozycji 
            worldPosY = -1 * posY[heroAttr.sLevel] * koef + GraphicsDevice.Viewport.Height / 2f;
            // worldPosY scrolls the map so the current stage's marker sits at mid-screen. For
            // example, sLevel 0 (posY 1920), koef 1.736 and a height of 1920 give -3333 + 960 =
            // -2373. Positive values are clamped to 0 so no gap appears above the map top.
            if (worldPosY > 0)
            {
                worldPosY = 0;
            }
            // For the first nine stages the centered offset is discarded and worldMaxPosY is used
            // instead.
            if (heroAttr.sLevel < 9)
            {
                worldPosY = worldMaxPosY;
            }

            spriteRender.DrawScale(spriteWorld.Sprite("world1"), new Microsoft.Xna.Framework.Vector2(0, worldPosY ), new Vector2(koef, koef), Microsoft.Xna.Framework.Color.White, 0, SpriteEffects.None);

            // Each stage takes exactly one branch: later stages get world2, the current one gets
            // world5 and the Go hit rectangle, and earlier ones get world4. The world5 and world4
            // sprites are lifted 50 units above the marker point.
            for (int i = 0; i < 27; i++)
            {
                if (i > heroAttr.sLevel)
                {
                    spriteRender.DrawScale(spriteWorld.Sprite("world2"), new Microsoft.Xna.Framework.Vector2(posX[i] * koef, posY[i] * koef + worldPosY ), new Vector2(koef, koef), Microsoft.Xna.Framework.Color.White, 0, SpriteEffects.None);
                }
                if (i == heroAttr.sLevel)
                {
                    spriteRender.DrawScale(spriteWorld.Sprite("world5"), new Microsoft.Xna.Framework.Vector2(posX[i] * koef, posY[i] * koef + worldPosY - 50 * koef), new Vector2(koef, koef), Microsoft.Xna.Framework.Color.White, 0, SpriteEffects.None);
                    // worldButtonGo is assigned only on the current stage's iteration and moves
                    // with worldPosY, so it tracks the scrolled map.
                    worldButtonGo = new Microsoft.Xna.Framework.Rectangle((int)(posX[i] * koef), (int)(posY[i] * koef + worldPosY ), (int)(76 * koef), (int)(56 * koef));
                }
                if (i < heroAttr.sLevel)
                {
                    spriteRender.DrawScale(spriteWorld.Sprite("world4"), new Microsoft.Xna.Framework.Vector2(posX[i] * koef, posY[i] * koef + worldPosY - 50 * koef), new Vector2(koef, koef), Microsoft.Xna.Framework.Color.White, 0, SpriteEffects.None);
                }

                // Each city label is taken from lng_world_city, which holds 27 names per world
                // picked by heroAttr.level; for example, level 1 with i 0 reads index 27. The
                // label is centered 38 units right of the marker (half the 76-unit Go width) and
                // 50 units below it. Four black diagonal copies make the outline, and the white
                // text is drawn last.
                float koeff = 0.45f;
                Vector2 font_size = new Vector2(font.MeasureString(lng_world_city[i + heroAttr.level * 27]).X * koef * koeff, 0);
                Vector2 space = new Vector2(posX[i] * koef + 38 * koef, posY[i] * koef + worldPosY + 50 * koef);
                space.X -= font_size.X / 2;

                // outline 
                spriteBatch.DrawString(font, lng_world_city[i + heroAttr.level * 27], space + new Vector2(-2, -2), Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), koef * koeff, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, lng_world_city[i + heroAttr.level * 27], space + new Vector2(2, 2), Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), koef * koeff, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, lng_world_city[i + heroAttr.level * 27], space + new Vector2(2, -2), Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), koef * koeff, SpriteEffects.None, 1);
                spriteBatch.DrawString(font, lng_world_city[i + heroAttr.level * 27], space + new Vector2(-2, 2), Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), koef * koeff, SpriteEffects.None, 1);
                // draw text
                spriteBatch.DrawString(font, lng_world_city[i + heroAttr.level * 27], space, Microsoft.Xna.Framework.Color.White, 0, new Vector2(0, 0), koef * koeff, SpriteEffects.None, 1);
            }

            // world6 is drawn at the screen origin without worldPosY, so it stays fixed while the
            // map scrolls and covers markers drawn before it. The Back hit area is a fixed 118 by
            // 137 unit rectangle at the top-left.
            spriteRender.DrawScale(spriteWorld.Sprite("world6"), new Microsoft.Xna.Framework.Vector2(0, 0), new Vector2(koef, koef), Microsoft.Xna.Framework.Color.White, 0, SpriteEffects.None);

            // zaznacz guzik back
            float worldButtonWidth = 118 * koef;
            float worldButtonHeight = 137 * koef;
            worldButtonBack = new Microsoft.Xna.Framework.Rectangle(0, 0, (int)worldButtonWidth, (int)worldButtonHeight);

            // napis 
            float koeff2 = 0.7f;
            // The "world N" title is centered horizontally 30 units below the map top and scrolls
            // with it. Unlike the other labels, the outline copies here are white and the text is
            // black.
            Vector2 font_size3 = new Vector2(font.MeasureString(lng_world + " " + heroAttr.wLevel.ToString()).X * koef * koeff2, 0);
            Vector2 space3 = new Vector2(GraphicsDevice.Viewport.Width / 2f, 30 * koef + worldPosY);
            space3.X -= font_size3.X / 2;
            spriteBatch.DrawString(font, lng_world + " " + heroAttr.wLevel.ToString(), space3 + new Vector2(-2, -2), Microsoft.Xna.Framework.Color.White, 0, new Vector2(0, 0), koef * koeff2, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, lng_world + " " + heroAttr.wLevel.ToString(), space3 + new Vector2(2, 2), Microsoft.Xna.Framework.Color.White, 0, new Vector2(0, 0), koef * koeff2, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, lng_world + " " + heroAttr.wLevel.ToString(), space3 + new Vector2(2, -2), Microsoft.Xna.Framework.Color.White, 0, new Vector2(0, 0), koef * koeff2, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, lng_world + " " + heroAttr.wLevel.ToString(), space3 + new Vector2(-2, 2), Microsoft.Xna.Framework.Color.White, 0, new Vector2(0, 0), koef * koeff2, SpriteEffects.None, 1);
            spriteBatch.DrawString(font, lng_world + " " + heroAttr.wLevel.ToString(), space3, Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), koef * koeff2, SpriteEffects.None, 1);

        }

        private void DrawOpcje(SpriteBatch spriteBatch, SpriteRender spriteRender)
        {
            float t = 1;
            // t is the smaller of the width and height ratios, so the whole panel fits both
            // dimensions. For example, ratios of 1.5 and 1.2 give t = 1.2 and leave horizontal
            // margins.
            float koef1 = (float)GraphicsDevice.Viewport.Width / maxWidth;
            float koef2 = (float)GraphicsDevice.Viewport.Height / maxHeight;
            if (koef1 < koef2)
            {
                t = koef1;
            }
            else
            {
                t = koef2;
            }

            // start is the panel's top-left corner, placed so that the point 315 by 519 units into
            // the panel lands on the viewport center. Every element below is offset from start in
            // units scaled by t.
            Microsoft.Xna.Framework.Vector2 start = new Microsoft.Xna.Framework.Vector2(GraphicsDevice.Viewport.Width / 2f - 315 * t, GraphicsDevice.Viewport.Height / 2f - 519 * t);
           
            spriteRender.DrawScale(spriteRek.Sprite("opbk"), start , new Vector2(t, t), Microsoft.Xna.Framework.Color.White, 0f, SpriteEffects.None);

            // The options buttons are stored as top-left positions (Vector2), not rectangles. Hit
            // testing needs the sprite size as well, and these values change whenever t or the
            // viewport changes.
            buttonOpExit = start + new Microsoft.Xna.Framework.Vector2(52 * t, 30 * t);
            spriteRender.DrawScale(spriteRek.Sprite("op0"), buttonOpExit, new Vector2(t, t), Microsoft.Xna.Framework.Color.White, 0f, SpriteEffects.None);

            // napis opcje
            Vector2 vText = start + new Microsoft.Xna.Framework.Vector2(160 * t * 0.8f, 30 * t);
            // The title's X offset and its text scale are both reduced by 0.8.
            spriteBatch.DrawString(font, lng_options, vText, Microsoft.Xna.Framework.Color.White, 0, new Vector2(0, 0), t * 0.8f, SpriteEffects.None, 1);

            // guziki dzwieku

            buttonSfx = start + new Microsoft.Xna.Framework.Vector2(142 * t, 194 * t);
            spriteRender.DrawScale(spriteRek.Sprite("op2"), buttonSfx, new Vector2(t, t), Microsoft.Xna.Framework.Color.White, 0f, SpriteEffects.None);
            // When sfx is 0, the op4 sprite is drawn over the sound icon to show it is off; music
            // follows the same rule with its own flag.
            if (heroAttr.sfx == 0)
            {
                spriteRender.DrawScale(spriteRek.Sprite("op4"), buttonSfx, new Vector2(t, t), Microsoft.Xna.Framework.Color.White, 0f, SpriteEffects.None);
            }

            buttonMus = start + new Microsoft.Xna.Framework.Vector2(375 * t, 194 * t);
            spriteRender.DrawScale(spriteRek.Sprite("op3"), buttonMus, new Vector2(t, t), Microsoft.Xna.Framework.Color.White, 0f, SpriteEffects.None);
            if (heroAttr.music == 0)
            {
                Microsoft.Xna.Framework.Vector2 c1 = start + new Microsoft.Xna.Framework.Vector2(375 * t, 194 * t);
                spriteRender.DrawScale(spriteRek.Sprite("op4"), c1, new Vector2(t, t), Microsoft.Xna.Framework.Color.White, 0f, SpriteEffects.None);
            }

            buttonOcena = start + new Microsoft.Xna.Framework.Vector2(39 * t, 347 * t);
            spriteRender.DrawScale(spriteRek.Sprite("op6"), buttonOcena, new Vector2(t, t), Microsoft.Xna.Framework.Color.White, 0f, SpriteEffects.None);

            float koeff = 0.7f;
            float font_size = font.MeasureString(lng_options_rateapp).X * t * koeff / 2;
            Microsoft.Xna.Framework.Vector2 start2 = start + new Microsoft.Xna.Framework.Vector2(315 * t, 360 * t);
            spriteBatch.DrawString(font, lng_options_rateapp, start2 - new Vector2(font_size, 0), Microsoft.Xna.Framework.Color.Black, 0, new Vector2(0, 0), t * koeff, SpriteEffects.None, 1);

            // The same language rule picks the sprite as in the exit panel, but buttonMilion is
            // placed at a different offset here. Its stored value therefore depends on which panel
            // was drawn last.
            string rkk = "rekk";
            if (language == "pl")
            {
                rkk = "rekkk";
            }
            buttonMilion = start + new Microsoft.Xna.Framework.Vector2(40 * t, 756 * t);
            spriteRender.DrawScale(spriteRek.Sprite(rkk), buttonMilion, new Vector2(t, t), Microsoft.Xna.Framework.Color.White, 0f, SpriteEffects.None);

            // Nazwij bohatera 
            buttonNick = start + new Microsoft.Xna.Framework.Vector2(39 * t, 542 * t);
            // The nickname and language buttons share the op5 sprite and differ only by their
            // label and vertical offset (542 vs 633 units).
            spriteRender.DrawScale(spriteRek.Sprite("op5"), buttonNick, new Vector2(t, t), Microsoft.Xna.Framework.Color.White, 0f, SpriteEffects.None);

            float koeff2 = 0.5f;
            // Half of the label width at scale t*0.5 is subtracted so the nickname text is
            // centered on the panel's middle line.
            float font_size2 = font.MeasureString(lng_nick_change_button).X * t * koeff2 / 2;
            Microsoft.Xna.Framework.Vector2 start3 = start + new Microsoft.Xna.Framework.Vector2(315 * t, 560 * t);
            spriteBatch.DrawString(font, lng_nick_change_button, start3 - new Vector2(font_size2, 0), Microsoft.Xna.Framework.Color.White, 0, new Vector2(0, 0), t * koeff2, SpriteEffects.None, 1);

            // Zmiana języka
            buttonLang = start + new Microsoft.Xna.Framework.Vector2(39 * t, 633 * t);
            spriteRender.DrawScale(spriteRek.Sprite("op5"), buttonLang, new Vector2(t, t), Microsoft.Xna.Framework.Color.White, 0f, SpriteEffects.None);

            float koeff3 = 0.5f;
            // The language label is centered the same way, 651 units below the panel top.
            float font_size3 = font.MeasureString(lng_language).X * t * koeff3 / 2;
            Microsoft.Xna.Framework.Vector2 start4 = start + new Microsoft.Xna.Framework.Vector2(315 * t, 651 * t);
            spriteBatch.DrawString(font, lng_language, start4 - new Vector2(font_size3, 0), Microsoft.Xna.Framework.Color.White, 0, new Vector2(0, 0), t * koeff3, SpriteEffects.None, 1);

        }
    }
}
