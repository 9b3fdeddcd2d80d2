// Stand-in for the Android share sheet (a device service): prints the title and message it would share.
namespace StuckPixel
{
    public static class SPAndroidShare
    {
        public static void ShareScreenshot(string title, string message, bool option) => System.Console.WriteLine($"share \"{title}\": {message}");
    }
}
