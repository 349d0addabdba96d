using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace mibetix.PDFTemplates
{
    /// <summary>
    /// _Imports represents the shared imports component.
    /// </summary>
    public partial class _Imports
    {
    }
}
