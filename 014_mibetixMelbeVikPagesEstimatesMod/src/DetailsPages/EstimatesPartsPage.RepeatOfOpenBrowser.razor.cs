/*
 * Adds openBrowser to the EstimatesPartsPage partial class; it takes a flag saying whether to open
 * and returns nothing.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using MatBlazor;
using System.Net.Http.Json;
using System.Text.Json.Serialization;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Grids;
using static System.Runtime.InteropServices.JavaScript.JSType;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Calendars;
using Microsoft.JSInterop;
using System;
using System.Text.Json;
using System.Runtime.InteropServices.JavaScript;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    public partial class EstimatesPartsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
       /// <summary>
       /// The body is empty, so a call returns at once and the open flag is ignored.
       /// </summary>
       void openBrowser(bool open)
       {
       }

    }


}
