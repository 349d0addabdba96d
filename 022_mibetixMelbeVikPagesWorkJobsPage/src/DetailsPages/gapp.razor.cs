/*
 * Groups a Day, a start and end TimeSpan, a CalendarUser, an integer type, an integer array and an
 * integer count into one object with settable properties and no logic.
 */
using System;
using System.Net.Http.Headers;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using System.Net.Http.Json;
using mibetix.Administration;
using mibetix.Global;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using mibetix.shared.ModelsEx;
using MatBlazor;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Calendars;
using mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.Kanban;
using Microsoft.AspNetCore.Components.Forms;
namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
    public class gapp
    {
        public Day curVisibleDay { get; set; }
        public TimeSpan GapStartTime { get; set; }
        public TimeSpan GapEndTime { get; set; }
        public CalendarUser availableUser { get; set; }
        public int type { get; set; }
        /// <summary>
        /// Starts as null until assigned, and nothing here allocates it or ties its length to coun.
        /// </summary>
        public int[] currentVal { get; set; }
        public int coun { get; set; }

        
    }
}
