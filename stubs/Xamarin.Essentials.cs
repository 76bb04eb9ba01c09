// Stand-in for Xamarin.Essentials' Browser: opens the address with the system's handler for URLs
// (xdg-open on Linux). A failure to start it is thrown to the caller, as the callers catch it.
using System.Diagnostics;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode
    {
        SystemPreferred
    }

    public static class Browser
    {
        public static Task<bool> OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            Process.Start(new ProcessStartInfo(uri) { UseShellExecute = true });
            return Task.FromResult(true);
        }
    }
}
