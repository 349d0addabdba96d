// Stand-in for Microsoft.Maui's Android-side types (not served for net10.0 here): written from this project's callers.
namespace Microsoft.Maui.LifecycleEvents
{
    /// <summary>
    /// Registers Android lifecycle hooks.
    /// </summary>
    public interface IAndroidLifecycleBuilder : ILifecycleBuilder
    {
    }
}
