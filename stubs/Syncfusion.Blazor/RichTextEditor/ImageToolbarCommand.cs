// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.RichTextEditor
{
    /// <summary>The commands of the quick toolbar shown on an image.</summary>
    public enum ImageToolbarCommand
    {
        Separator, HorizontalSeparator, Replace, Remove, InsertLink, Display, Dimension, Caption, AltText, Align,
        RemoveImageLink, OpenImageLink, EditImageLink, Styles, Positions, Back
    }
}
