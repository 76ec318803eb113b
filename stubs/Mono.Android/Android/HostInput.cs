// Plain stand-in of the Android host: what the start program (stubs/AndroidHost) does as the device's
// user that the menus do not offer publicly: tapping a menu item (its listener, then the menu's owner).
namespace Android.Views
{
    public static class HostInput
    {
        public static bool Tap(IMenuItem item) => ((MenuItem)item).Invoke();
    }
}
