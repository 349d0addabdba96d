// Stand-in for Android (not served here): written from this project's callers.
using System;

namespace Android.App
{
    /// <summary>
    /// Declares a class as the app's application object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }
}
