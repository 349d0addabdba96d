using System.Reflection.PortableExecutable;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsCore;
using Microsoft.AspNetCore.Components.Web;
using mibetix.shared.ModelsEx;
using mibetix.shared;
using MatBlazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Calendars;
using System.Security.Policy;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Data;
using static System.Net.WebRequestMethods;
using Recurly.Resources;

namespace mibetix.UIComponents.Components.GenericControls.TextBox;



public partial class PartEdit
{
}
