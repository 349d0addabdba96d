// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.RichTextEditor
{
    /// <summary>The commands of the editor's toolbar.</summary>
    public enum ToolbarCommand
    {
        Separator, HorizontalSeparator, Bold, Italic, Underline, Undo, Redo, OrderedList, UnorderedList, Replace, InsertLink,
        Remove, Formats, Display, Dimension, CreateTable, CreateLink, Caption, AltText, Align, UnLink, SourceCode,
        RemoveImageLink, OpenImageLink, Open, LowerCase, UpperCase, Indent, Outdent, FontSize, FontName, FontColor, EditImageLink,
        Edit, Blockquote, Styles, Print, Positions, InsertCode, Image, FullScreen, Back, Alignments
    }
}
