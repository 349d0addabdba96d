using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.SignalR.Protocol;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Charts;
using Syncfusion.Blazor.Navigations;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.Global;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsExported;
using static Microsoft.AspNetCore.Razor.Language.TagHelperMetadata;
using static System.Runtime.CompilerServices.RuntimeHelpers;

namespace mibetix.PDFTemplates.Basic
{
    /// <summary>
    /// This type is separate from mibetix.PDFTemplates.EmailerTypes but has the same members in the
    /// same order. Code in this namespace binds here, and an int cast maps between the two.
    /// </summary>
    public enum EmailerTypes
    {
        AcceptedSub,
        DeclinedSub,
        SubmittedSub,
        ReopenedSub,
        AcceptedClientSub,
        DeclinedClientSub
    }
}
