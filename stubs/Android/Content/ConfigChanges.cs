// Stand-in for Android (not served here): written from this project's callers.
using System;

namespace Android.Content.PM
{
    /// <summary>
    /// Configuration changes an activity handles itself instead of being recreated.
    /// </summary>
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenLayout = 0x100,
        UiMode = 0x200,
        ScreenSize = 0x400,
        SmallestScreenSize = 0x800,
        Density = 0x1000
    }
}
