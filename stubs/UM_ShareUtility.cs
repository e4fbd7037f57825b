// Stand-in for the share plug-in (UM_ShareUtility): there is no share sheet here; it prints what it
// would share.
using System;

public static class UM_ShareUtility
{
    public static void ShareMedia(string caption, string message) { Console.WriteLine("share: " + caption + ": " + message); }
}
