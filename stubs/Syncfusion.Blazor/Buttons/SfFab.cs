// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Buttons
{
    /// <summary>A floating action button: a button styled to float over the page.</summary>
    public class SfFab : SfButton
    {
        protected override string BaseCss => "e-btn e-fab";
    }
}
