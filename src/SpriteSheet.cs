/*
 * Sprite sheets are loaded from a PNG and a text file of frames, keyed by name, and drawn through
 * SpriteRender. Load decodes the image and then builds one SpriteFrame per line, all sharing that
 * texture. Sprite looks a frame up by name, and DrawScale draws it with its pivot as the origin.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GarveVel
{
    class SpriteFrame
    {
        public Texture2D Texture;
        public Rectangle SourceRectangle;
        public Vector2 Origin;

        public Vector2 Size
        {
            get { return new Vector2(SourceRectangle.Width, SourceRectangle.Height); }
        }
    }

    class SpriteSheet
    {
        public Dictionary<string, SpriteFrame> frames = new Dictionary<string, SpriteFrame>();

        public SpriteFrame Sprite(string name)
        {
            // An unknown name throws KeyNotFoundException.
            return frames[name];
        }
    }

    // Reads a sheet from Content: <name>.png and <name>.txt, one sprite a line: name;x;y;width;height;pivotX;pivotY
    // (the pivot as a part of the width and height, 0 to 1).
    class SpriteSheetLoader
    {
        ContentManager contentManager;
        GraphicsDevice graphicsDevice;

        public SpriteSheetLoader(ContentManager contentManager, GraphicsDevice graphicsDevice)
        {
            this.contentManager = contentManager;
            this.graphicsDevice = graphicsDevice;
        }

        public SpriteSheet Load(string name, Game game)
        {
            SpriteSheet sheet = new SpriteSheet();
            Texture2D texture;
            using (Stream stream = TitleContainer.OpenStream(Path.Combine(contentManager.RootDirectory, name + ".png")))
            {
                // The PNG is decoded directly from the title container, bypassing the content
                // pipeline.
                texture = Texture2D.FromStream(graphicsDevice, stream);
            }

            using (StreamReader reader = new StreamReader(TitleContainer.OpenStream(Path.Combine(contentManager.RootDirectory, name + ".txt"))))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // A line with fewer than seven fields, a blank line included, throws
                    // IndexOutOfRangeException.
                    string[] p = line.Split(';');
                    SpriteFrame frame = new SpriteFrame();
                    frame.Texture = texture;
                    frame.SourceRectangle = new Rectangle(int.Parse(p[1]), int.Parse(p[2]), int.Parse(p[3]), int.Parse(p[4]));
                    // Invariant parsing accepts '0.5' whatever the locale's decimal sign. A pivot
                    // of 0.5;0.5 on a 64×32 frame gives origin (32, 16).
                    frame.Origin = new Vector2(float.Parse(p[5], CultureInfo.InvariantCulture) * frame.SourceRectangle.Width, float.Parse(p[6], CultureInfo.InvariantCulture) * frame.SourceRectangle.Height);
                    // A repeated name replaces the earlier frame.
                    sheet.frames[p[0]] = frame;
                }
            }

            return sheet;
        }
    }

    class SpriteRender
    {
        SpriteBatch spriteBatch;

        public SpriteRender(SpriteBatch spriteBatch)
        {
            this.spriteBatch = spriteBatch;
        }

        public void DrawScale(SpriteFrame frame, Vector2 position, Vector2 scale, Color color, float rotation = 0f, SpriteEffects effects = SpriteEffects.None)
        {
            // The origin is in source pixels, so rotation and scaling happen around the pivot;
            // layer depth is always 0.
            spriteBatch.Draw(frame.Texture, position, frame.SourceRectangle, color, rotation, frame.Origin, scale, effects, 0f);
        }
    }
}
