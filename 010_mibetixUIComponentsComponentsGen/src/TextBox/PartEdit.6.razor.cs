using System.Reflection.PortableExecutable;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsCore;
using mibetix.shared.RestRequests;
using mibetix.UIComponents.Components.Globals;
using Microsoft.AspNetCore.Components.Web;
using mibetix.shared.ModelsEx;
using mibetix.shared;
using MatBlazor;
using Syncfusion.Blazor.Buttons;
using mibetix.shared.Functions;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Calendars;
using System.Security.Policy;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.RichTextEditor.Internal;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Data;
using mibetix.UIComponents.Components.GenericControls.ComboBox;
using static System.Net.WebRequestMethods;
using mibetix.UIComponents.Components.GenericControls.Placeholder;
using Recurly.Resources;

namespace mibetix.UIComponents.Components.GenericControls.TextBox;



public partial class PartEdit
{
}
