/*
 * Holds static lookup lists shared by every TimesheetsList instance, two small text and id holder
 * classes, and the component's teardown. DisposeAsync and Dispose run the same sequence: empty
 * each per-instance collection in turn, then dispose ObjectReference last.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Recurly.Resources;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.SplitButtons;
using System.Text.Json;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.UsersMods.TimesheetPages
{
    public partial class TimesheetsList : IDisposable, IAsyncDisposable 
    {
        /// <summary>
        /// These five lists are static, so one copy is shared by all instances of the component in
        /// the process, and neither disposal method clears them, so their contents outlive any
        /// single page.
        /// </summary>
        private static List<SupplierL> _suppliers = new List<SupplierL>();
        private static List<AssetL> _assets = new List<AssetL>(); 
        private static List<CustomerL> _customers = new List<CustomerL>();
        private static List<UserL> _users = new List<UserL>();
        public static List<MiniTimesheetRef> timeSheetRefs = new List<MiniTimesheetRef>();

        public class Filter
        {
            public string ID { get; set; }
            public string Text { get; set; }
        }

        public class ListData
        {
            public string Text { get; set; }
            public string Id { get; set; }
            public string Class { get; set; }
        }

        /// <summary>
        /// Awaits nothing, so it runs to the end synchronously and returns an already-completed
        /// task.
        /// </summary>
        public async ValueTask DisposeAsync()
        {

            if (GridData != null) { GridData.Clear(); }
            // Cleared with no null check, as are quickViewData, UsersL, rowFilterData, batchItems
            // and ActionItems, so each must be non-null at disposal or a NullReferenceException
            // stops the remaining steps.
            _hierarchyDefs.Clear();
            if (selectedConts != null)
            {
                selectedConts.Clear();
            }
            if (currentCompanyLayoutInfo != null) { currentCompanyLayoutInfo.Clear(); }
            if (entityData != null)
            {
                entityData.Clear();
            }
            quickViewData.Clear();
            UsersL.Clear();
            if (renameFields != null) { renameFields.Clear(); }
            rowFilterData.Clear();
            if (regionalVocab != null) { regionalVocab.Clear(); }
            batchItems.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
            { ObjectReference?.Dispose(); }

        }

        /// <summary>
        /// Repeats DisposeAsync step for step; if both run, the second pass's Clear calls find
        /// empty collections and change nothing.
        /// </summary>
        public async void Dispose()
        {

            if (GridData != null) { GridData.Clear(); }
            _hierarchyDefs.Clear();
            if (selectedConts != null)
            {
                selectedConts.Clear();
            }
            if (currentCompanyLayoutInfo != null) { currentCompanyLayoutInfo.Clear(); }
            if (entityData != null)
            {
                entityData.Clear();
            }
            quickViewData.Clear();
            UsersL.Clear();
            if (renameFields != null) { renameFields.Clear(); }
            rowFilterData.Clear();
            if (regionalVocab != null) { regionalVocab.Clear(); }
            batchItems.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
            { ObjectReference?.Dispose(); }

        }



    }


}
