/*
 * Defines a plain data class that pairs an optional small numeric identifier with a text name,
 * with no behavior of its own.
 */
using Microsoft.AspNetCore.Components;
using System.Text.Json;
using Microsoft.JSInterop;
using System.Net.Http;
using System.Net.Http.Json;
using mibetix.shared;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Data;

using System.Net.Mail;
using Microsoft.AspNetCore.Components.Forms;

using Syncfusion.Blazor.SplitButtons;

using Syncfusion.Blazor.Spinner;
using Microsoft.AspNetCore.Components.Authorization;
using Tewr.Blazor.FileReader;
using Microsoft.Extensions.Configuration;
using System.Web;
using mibetix.MelbeVik.TimeSheetCard;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages
{
    /// <summary>
    /// Has only two settable properties and no constructor or validation, so a new instance holds
    /// null in both until they are assigned.
    /// </summary>
    public class PayT
    {
        /// <summary>
        /// A nullable byte, so the value is either absent (null) or a whole number from 0 to 255.
        /// </summary>
        public byte? ID { get; set; }
        public string Name { get; set; }
    }
}
