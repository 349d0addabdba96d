/*
 * Holds a string name paired with an integer ID, with no logic of its own.
 */
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Calendars;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages
{
    public class contractLength
    {
        /// <summary>
        /// Stays null until assigned.
        /// </summary>
        public string Name { get; set; }
        public int ID { get; set; }
    }
}
