/*
 * Holds two 64-bit identifiers, orderID and catID, as a plain data type with public getters and
 * setters and no behaviour of its own.
 */
using Blazored.LocalStorage;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Notifications;
using Syncfusion.XlsIO;
using System.Dynamic;
using System.Net.Http.Headers;
using System.Reflection.Metadata;
using System.Text.Json;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages
{
    public class trackExp
    {
        /// <summary>
        /// Starts at 0 until set, and nothing here checks its range or uniqueness.
        /// </summary>
        public long orderID { get; set; }
        /// <summary>
        /// Like orderID, defaults to 0 and accepts any long value.
        /// </summary>
        public long catID { get; set; }
    }
}
