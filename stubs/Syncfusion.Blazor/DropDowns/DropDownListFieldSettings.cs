// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.

namespace Syncfusion.Blazor.DropDowns
{
    public class DropDownListFieldSettings : FieldSettingsBase { }
}
