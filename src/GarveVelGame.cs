/*
 * Runs the game in a 540×960 window. Each frame it turns the left mouse button into touch-panel
 * events and a fresh Escape or gamepad Back press into the level's back flag, then updates the
 * level. It exits once the global state reaches Exit. Loading creates the level and calls
 * LoadLevel, and drawing is handed wholly to the level.
 */
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace GarveVel
{
    // Okno gry na komputerze: mysz zastępuje palec, Escape przycisk wstecz telefonu.
    class GarveVelGame : Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        SpriteRender spriteRender;
        public GameLevel gameLevel;
        MouseState poprzedniaMysz;
        bool poprzedniWstecz;

        // Mouse.GetState() takes SDL's global pointer position, which X servers without a window manager (Xvfb)
        // do not update while a button is held; SDL's own pointer position in the window follows the drag.
        [DllImport("libSDL2-2.0.so.0")]
        static extern uint SDL_GetMouseState(out int x, out int y);

        /// <summary>
        /// Looked up once by reflection because TouchPanel.AddEvent is not public; a null result
        /// here would make Dotyk throw.
        /// </summary>
        static MethodInfo addEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) });

        public GarveVelGame()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 540;
            graphics.PreferredBackBufferHeight = 960;
            Content.RootDirectory = "Content";
            IsMouseVisible = true;
            Window.Title = "GarveVel";
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            spriteRender = new SpriteRender(spriteBatch);
            gameLevel = new GameLevel(this);
            gameLevel.LoadLevel();
        }

        // dotyk ekranu, jak podaje go telefon
        public static void Dotyk(TouchLocationState stan, Vector2 pozycja)
        {
            // Touch id 1 is used every time, so a press, its moves and its release form one touch.
            addEvent.Invoke(null, new object[] { 1, stan, pozycja });
        }

        protected override void Update(GameTime gameTime)
        {
            MouseState mysz = Mouse.GetState();
            int x, y;
            SDL_GetMouseState(out x, out y);
            Vector2 pozycja = new Vector2(x, y);
            if (mysz.LeftButton == ButtonState.Pressed)
            {
                // The first held frame reports Pressed, and later held frames report Moved.
                Dotyk(poprzedniaMysz.LeftButton == ButtonState.Pressed ? TouchLocationState.Moved : TouchLocationState.Pressed, pozycja);
            }
            else if (poprzedniaMysz.LeftButton == ButtonState.Pressed)
            {
                // The release is reported once, on the frame the button goes up.
                Dotyk(TouchLocationState.Released, pozycja);
            }
            poprzedniaMysz = mysz;

            bool wstecz = Keyboard.GetState().IsKeyDown(Keys.Escape) || GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed;
            // Only the frame on which Escape or Back goes down sets the flag, so holding the key
            // counts as one press.
            if (wstecz && !poprzedniWstecz)
            {
                gameLevel.cButtonBackPress = true;
            }
            poprzedniWstecz = wstecz;

            gameLevel.Update(gameTime);

            // Checked after the level's Update, so an Exit set during this frame closes the game
            // at once.
            if (GameState.stateGame == GameState.StateGame.Exit)
            {
                Exit();
            }

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            gameLevel.Draw(spriteBatch, spriteRender, gameTime);
            base.Draw(gameTime);
        }
    }
}
