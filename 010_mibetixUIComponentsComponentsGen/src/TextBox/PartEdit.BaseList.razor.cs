using Accelist.FluentValidation.Blazor;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Inputs;
using System.Net.Mail;
using System.Net.WebSockets;
using mibetix.Global;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    public partial class PartEdit : ComponentBase, IDisposable, IAsyncDisposable
    {
    }
}
