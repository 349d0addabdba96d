/*
 * Declares an empty component class inside a namespace block of component using directives, with
 * warning 1591 on missing XML documentation turned off.
 */
#pragma warning disable 1591

namespace mibetix.PDFQuoteTemplates
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.JSInterop;
    using mibetix.PDFQuoteTemplates;

    public class _Imports : ComponentBase
    {
    }
}
