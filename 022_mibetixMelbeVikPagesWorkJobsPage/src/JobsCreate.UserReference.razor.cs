using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Configuration;
using MatBlazor;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Lists;
using System;
using Syncfusion.Blazor.Notifications;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Navigations;

using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx.MiniEntities;
using mibetix.shared.ModelsAuthCore;


using Blazored.LocalStorage;
using mibetix.MelbeVik.TimeSheetCard;

using Microsoft.AspNetCore.Http;
using System.Net.Http;

using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.MelbeVik.Pages.Work.JobsPages
{
    public partial class JobsCreate : JobsBase, IDisposable, IAsyncDisposable
    {

        // Kept out: nothing calls it, and it was written for another version of the job model (a single fault-code row,
        // siteName) and a PDialog that exists nowhere.
#if false
        void HaveObjectsOfNewActivityForJobCreate()
        {
            // The dialog is given the same PageData instance, so edits made there show up in this
            // form.
            PDialog.pageData = PageData;
            // The EditContext tracks this PageData instance, so replacing PageData later leaves
            // validation pointing at the old object.
            FormEditContext = new EditContext(PageData);
            PageData.Activities_Items_FaultCodes_Mapping = new Activities_Items_FaultCodes_Mapping();
            PageData.Activities_Items_FaultCodes_Mapping.RowGuid = new Guid();
            // The default proposed date is the local time at the moment the form is set up.
            PageData.ProposedDate = DateTime.Now;
            // Starting with empty strings rather than null gives the bound text fields a value to
            // show.
            PageData.UserDefinedReference = "";
            PageData.siteName = "";
            PageData.ConsolidationRequired = false;

        }
#endif
        private void userDefRefChanged(string value)
        {
            PageData.UserDefinedReference = value;

            // This runs from a child field's callback, so re-render to show the new reference.
            StateHasChanged();
        }
        public string dialogAssTitle { get; set; }
        private bool DialogAssVisibility { get; set; } = false;



    }
}
