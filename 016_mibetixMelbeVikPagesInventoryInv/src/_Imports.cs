/*
 * Brings into scope the framework, Syncfusion, spreadsheet, local-storage and shared model
 * namespaces that the inventory pages use. It also declares _Imports as a component in the package
 * namespace.
 */
using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Buttons;
using Syncfusion.XlsIO;
using mibetix.shared.ModelsEx;
using System.Text.Json;
using System.Linq.Expressions;
using mibetix.shared.ModelsCore;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Lists;
using Blazored.LocalStorage;

namespace mibetix.MelbeVik.Pages.Inventory
{
    public class _Imports : ComponentBase
    {
        /// <summary>
        /// The render tree adds no frames, so rendering _Imports produces no output.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
        }
    }
}
