// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.DropDowns
{
    /// <summary>What a list box's settings and events components tell the list box they belong to.</summary>
    public interface IListBox
    {
        void SetFields(ListBoxFieldSettings fields);

        void SetPart(object part);
    }
}
