/*
 * Plain value types for keys, buttons and pointer samples. Being structs, one read from an
 * ArrayList is a copy, so any change must be stored back.
 */
using Microsoft.Xna.Framework;

namespace GarveVel
{
    struct Key
    {
        public string key;
        public Vector2 position;
        public float width;
        public float height;
        public float scale;
        public Vector2 keyPosition;
        public Vector2 keyOrigin;
        public float keyScale;
    }

    struct ButtonLang
    {
        public float x;
        public float y;
        public float w;
        public float h;
        public string js;
    }

    struct PointerMove
    {
        public Vector2 pos;
        public double time;
    }
}
