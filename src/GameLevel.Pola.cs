/*
 * Declares the state of GameLevel, a DrawableGameComponent. This covers the scale that fits a
 * 720×1280 design onto the viewport, popup flags, sprites and sounds, localized strings,
 * keyboards, the puzzle strings, the players, the wheel, turn bookkeeping, timers and button
 * positions. Only SetupScale computes anything: it writes the static Settings values from
 * GraphicsDevice.Viewport, so it needs a ready graphics device.
 */
using System;
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace GarveVel
{
    partial class GameLevel : DrawableGameComponent
    {
        /// <summary>
        /// Static, so one scale and offset are shared by every GameLevel. ScreenScale stays 1 and
        /// ScreenCenterVector stays zero until SetupScale runs, and the last call wins.
        /// </summary>
        public static class Settings
        {
            public static float ScreenScale = 1f;
            public static Vector2 ScreenCenterVector = Vector2.Zero;
        }

        Game game;

        // rozmiar ekranu, dla którego rysowana jest gra
        int maxWidth = 720;
        int maxHeight = 1280;
        /// <summary>
        /// Design width divided by viewport width. It is the inverse of the horizontal factor
        /// alone, not of ScreenScale: for a 1080-wide viewport it is 720/1080 ≈ 0.667.
        /// </summary>
        float screenScaleWidth = 1f;

        Tools.Hero heroAttr;
        string language;
        /// <summary>
        /// The only public field among these. Once it is set true from outside, the next frame
        /// offers buttonAli and buttonConfirmNo.
        /// </summary>
        public bool cButtonBackPress;
        bool cButtonRate;
        bool cButtonInternet;
        bool cButtonInfo;
        bool cButtonPurchase;
        bool cOpcje;
        bool cLanguage;
        bool cWorld;
        bool cReklama;
        string info;
        string purchaseCost;

        SpriteFont font;
        SpriteFont font2;
        SpriteSheet spriteKolo;
        SpriteSheet spriteBg;
        SpriteSheet spriteBg2;
        SpriteSheet spriteTbl;
        SpriteSheet spriteKey;
        SpriteSheet spriteAvatarM;
        SpriteSheet spriteAvatarW;
        SpriteSheet spriteAvatarP;
        SpriteSheet spriteButtons;
        SpriteSheet[] spriteWheels;
        SpriteSheet spriteTitle;
        SpriteSheet spriteBravo;
        SpriteSheet spriteLogo;
        SpriteSheet spriteRek;
        SpriteSheet spriteWorld;
        SoundEffect[] sfx;
        Song music;

        TouchCollection touchCollection;

        // teksty
        string[] alPytania;
        ArrayList imieM;
        ArrayList imieW;
        string lng_language;
        string lng_game_name;
        string lng_trening;
        string lng_turniej;
        string lng_rywalizacja;
        string lng_ok_button;
        string lng_cancel_button;
        string lng_options;
        string lng_options_rateapp;
        string lng_nick_change_button;
        string lng_avatar_change_button;
        string lng_nick_change_popup;
        string lng_nick_change_exist;
        string lng_avatar_change_popup;
        string lng_avatar_change_woman;
        string lng_avatar_change_man;
        string lng_iap_no_ads;
        string lng_gameroom_vowel_button;
        string lng_gameroom_spin_button;
        string lng_gameroom_no_consonants;
        string lng_gameroom_solve_button;
        string lng_gameroom_choose_letter;
        string lng_gameroom_buy_vowel;
        string lng_gameroom_solve_panel;
        string lng_gameroom_forward_button;
        string lng_no_internet_panel;
        string lng_rateapp_panel;
        string lng_rateapp_panel_great_button_1;
        string lng_rateapp_panel_great_button_2;
        string lng_rateapp_panel_nope_button;
        string lng_world;
        string[] lng_world_city;
        string lng_ads_ok;
        string lng_ads_nook;
        string lng_ads_wait;

        // klawiatury
        ArrayList alKeys_1;
        ArrayList alKeys_2;
        ArrayList alKeys_3;
        string spolgloski;
        string samogloski;
        string tmpKlaw;
        int tmpKtKlaw;
        ButtonLang[] buttonChLang;

        // hasło
        string aktHaslo;
        /// <summary>
        /// The board as shown: the same length as aktHaslo, with a space in each cell still hidden.
        /// It equals aktHaslo once the puzzle is solved.
        /// </summary>
        string ukrHaslo;
        string odgHaslo;
        string tmpHaslo;
        string pytanieText;
        /// <summary>
        /// Every letter already picked, right or wrong. A wrong consonant lands here even though
        /// the board does not change.
        /// </summary>
        string wybraneLitery;
        string migTbl = "tbl2";

        // gracze
        ArrayList telefonGracze;
        int telefonKtGracz;
        string setAvatarName = "";
        int setAvatarSex;
        int setAvatar = 1;
        int setAvatarTab;

        // koło
        float koloRotate;
        int ktKoloPos;
        /// <summary>
        /// Drag on the wheel. Short taps, even held ones, leave it at 0; only a drag spins the
        /// wheel.
        /// </summary>
        float kreciol;
        float kreciolY;
        float rotKreciol;
        float rot;
        bool cZmianaPosKola;
        bool cPointerMove;
        ArrayList alPointerMove;
        ArrayList al;
        string odS;
        string doS;
        string roS;

        // przebieg gry
        int ktRunda;
        bool odgadnietaSpolgloska;
        bool brakSpolglosek;
        bool cZmianaGracza;
        bool cWyswietlicWynik1;
        bool cWyswietlicWynik2;
        int tmpWysp;
        FazaState.State nextState;
        float zliPauza;
        int zliPass;
        int bravoZli;
        int bravoId;
        bool nextAutomat;
        bool automatWyswietlWynik;
        int automatFake;
        string automatLitera = "";
        int automatKasa;

        // czas
        TimeSpan nowTime;
        TimeSpan previousFrameChangeTime;
        TimeSpan dtFrame;
        TimeSpan timePerFrame;
        TimeSpan nowTimeZ;
        TimeSpan previousFrameChangeTimeZ;
        TimeSpan dtFrameZ;
        TimeSpan timePerFrameZ;

        // intro
        int mAlphaValue = 255;
        int mAlphaObValue;
        int faza;
        int zli;

        // świat
        float worldPosY;
        float worldMaxPosY;
        float worldMinPosY;
        Rectangle worldButtonGo;
        Rectangle worldButtonBack;

        // przyciski
        Vector2 button1;
        Vector2 button2;
        Vector2 button3;
        Vector2 button4;
        Vector2 buttonPass;
        Vector2 buttonAnuluj1;
        Vector2 buttonTab1;
        Vector2 buttonTab2;
        Vector2[] buttonAv;
        Vector2[] imageAv;
        /// <summary>
        /// One slot per place in the hot-phone list. Slot telefonGracze.Count is the first empty
        /// place, and tapping a filled slot removes that player, moving the later ones up.
        /// </summary>
        Rectangle[] buttonWybGracz;
        Vector2[] imageWybGracz;
        Rectangle buttonConfirmOk;
        Rectangle buttonConfirmNo;
        Rectangle buttonAli;
        Vector2 buttonMilion;
        Vector2 buttonPP;
        Vector2 buttonOpc;
        Vector2 buttonOpExit;
        Vector2 buttonSfx;
        Vector2 buttonMus;
        Vector2 buttonOcena;
        Vector2 buttonNick;
        Vector2 buttonLang;

        public GameLevel(Game game) : base(game)
        {
            this.game = game;
        }

        /// <summary>
        /// Picks the smaller axis factor so the whole design fits, then centres it. For example, a
        /// 1080×1800 viewport gives factors 1.5 and 1.40625, so the scale is 1.40625 and the offset
        /// is ((1080−1012.5)/2, 0) = (33.75, 0).
        /// </summary>
        void SetupScale()
        {
            float skalaX = GraphicsDevice.Viewport.Width / (float)maxWidth;
            float skalaY = GraphicsDevice.Viewport.Height / (float)maxHeight;
            Settings.ScreenScale = Math.Min(skalaX, skalaY);
            Settings.ScreenCenterVector = new Vector2((GraphicsDevice.Viewport.Width - maxWidth * Settings.ScreenScale) / 2f, (GraphicsDevice.Viewport.Height - maxHeight * Settings.ScreenScale) / 2f);
            screenScaleWidth = maxWidth / (float)GraphicsDevice.Viewport.Width;
        }
    }
}
