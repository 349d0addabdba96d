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
using mibetix.Shared.Schema.Entries;
using mibetix.Shared.Schema.M_DataAccess;
using mibetix.Shared.Schema.M_DataAccess.Get;
using mibetix.Shared.Schema.Use_Case.Files.CsvImport;
using mibetix.Shared.Schema.Use_Case.User_Preferences;
using mibetix.UIComponents.Components.Data;
using mibetix.UIComponents.Shared;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    [Route("/GenericControls/PartEdit")]
    public partial class PartEdit : ComponentBase, IDisposable, IAsyncDisposable
    {
    }
}
