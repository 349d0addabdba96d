// Stand-in for Android (not served here): written from this project's callers.
namespace Android.Runtime
{
    /// <summary>
    /// Who owns the platform handle passed to a constructor.
    /// </summary>
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0
    }
}
