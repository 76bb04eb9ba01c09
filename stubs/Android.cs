// Stand-in for the Android host (Xamarin.Android and MonoGame's Android platform): the desktop build has no
// Android workload. The namespaces that the game imports without using a type are declared empty; the calls
// it makes on the host are served from the desktop: assets from the Assets folder beside the program, the
// system language from the current culture.
using System.Globalization;
using System.IO;
using Microsoft.Xna.Framework;

namespace Android { }
namespace Android.Content { }
namespace Android.Graphics { }
namespace Android.OS { }
namespace Android.Runtime { }
namespace Android.Views { }
namespace Android.Views.InputMethods { }
namespace Android.Webkit { }
namespace Android.Widget { }
namespace AndroidX.Core.Content { }

namespace Android.App
{
    public class Activity
    {
        public AssetManager Assets { get; } = new AssetManager();
    }

    public class AssetManager
    {
        public Stream Open(string name)
        {
            return File.OpenRead(Path.Combine(System.AppContext.BaseDirectory, "Assets", name));
        }
    }

    // MonoGame on Android gives the running activity as the static Game.Activity.
    public static class GameActivity
    {
        static readonly Activity activity = new Activity();

        extension(Game)
        {
            public static Activity Activity => activity;
        }
    }
}

namespace Java.Util
{
    public class Locale
    {
        public static Locale Default => new Locale();

        public string Language => CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
    }
}
