// Stand-in for Android (not served here): written from this project's callers.
namespace _Microsoft.Android.Resource.Designer
{
    /// <summary>
    /// The ids of the app's bundled resources, by kind, numbered as the resource compiler numbers them
    /// (package 0x7f, one type byte a kind, then the entry).
    /// </summary>
    public partial class ResourceConstant
    {
        public partial class Drawable
        {
            public const int alert_small = 0x7f080001;
        }

        public partial class Raw
        {
            public const int samsung_doorbell = 0x7f120001;
        }
    }
}
