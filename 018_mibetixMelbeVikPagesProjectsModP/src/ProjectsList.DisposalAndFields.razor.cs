using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.VisualBasic;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents;
using static System.Net.WebRequestMethods;

namespace mibetix.MelbeVik.Pages.ProjectsMod.ProjectPages
{
    public partial class ProjectsList : ComponentBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Releases the screen-size module first, then empties every list the page holds and
        /// disposes the object reference; the null-conditional calls cover collections that may
        /// never have been assigned.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            // JSscreen is null when the page is torn down before the helper was created.
            if (JSscreen is not null)
            {
                await JSscreen.DisposeAsync();
            }
            this.GridData?.Clear();
            this._hierarchyDefs.Clear();
            this.selectedConts?.Clear();
            this.currentCompanyLayoutInfo?.Clear();
            this.entityData?.Clear();
            this.quickViewData.Clear();
            this._projectStatus.Clear();
            this._projectPri.Clear();
            this.UsersL.Clear();
            this.renameFields?.Clear();
            this.rowFilterData.Clear();
            this.Data.Clear();
            this.DataColumn.Clear();
            this.regionalVocab?.Clear();
            this.batchItems.Clear();
            this.ActionItems.Clear();
            this.ObjectReference?.Dispose();
        }
        /// <summary>
        /// Repeats the clearing done in DisposeAsync without releasing JSscreen, since the module
        /// can only be released asynchronously.
        /// </summary>
        public async void Dispose()
        {
            this.GridData?.Clear();
            this._hierarchyDefs.Clear();
            this.selectedConts?.Clear();
            this.currentCompanyLayoutInfo?.Clear();
            this.entityData?.Clear();
            this.quickViewData.Clear();
            this._projectStatus.Clear();
            this._projectPri.Clear();
            this.UsersL.Clear();
            this.renameFields?.Clear();
            this.rowFilterData.Clear();
            this.Data.Clear();
            this.DataColumn.Clear();
            this.regionalVocab?.Clear();
            this.batchItems.Clear();
            this.ActionItems.Clear();
            this.ObjectReference?.Dispose();
        }
        private string modName = "Projects";

        private string ToastContent { get; set; } = "Succesfully restored selected items";
        private string ToastContent2 { get; set; } = "Failed to restore selected items";
        public ObservableCollection<Statuses> _projectStatus { get; set; } = new ObservableCollection<Statuses>();
        public ObservableCollection<int?> _projectPri { get; set; } = new ObservableCollection<int?>();
        public ObservableCollection<HierarchyDefinitions> _hierarchyDefs { get; set; } = new ObservableCollection<HierarchyDefinitions>();
        public ObservableCollection<MiniUser> UsersL { get; set; } = new ObservableCollection<MiniUser>();
        /// <summary>
        /// The start-date range defaults to one year back through tomorrow, so records dated later
        /// today still fall inside it.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);

        /// <summary>
        /// The end-date range defaults to one year back up to the current moment.
        /// </summary>
        public DateTime? EndStartValue { get; set; } = DateTime.Now.AddYears(-1);
        public DateTime? EndEndValue { get; set; } = DateTime.Now;
        int maxResults = 10;
        string searchText = "";
        private string target { get; set; } = "#container";
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public List<DropDownMenuItem> batchItems = new List<DropDownMenuItem>();
        /// <summary>
        /// Each ID and Text holds the number of rows per page as a string; the smallest option, 10,
        /// matches the maxResults default.
        /// </summary>
        private List<Filter> rowFilterData = new List<Filter>
        {
            new Filter() {  ID="10", Text="10"},
            new Filter() {  ID="15", Text="15"},
            new Filter() {  ID="20", Text="20"},
            new Filter() {  ID="30", Text="30"},
            new Filter() {  ID="40", Text="40"},
        };
        /// <summary>
        /// BVal is nullable so a filter can also stand for no choice, besides the Yes and No
        /// entries listed.
        /// </summary>
        private List<BoolFilter> rowBoolFilterData = new List<BoolFilter>
        {
            new BoolFilter() {  BVal=true, Text="Yes"},
            new BoolFilter() {  BVal=false, Text="No"},
        };
        public List<Filter> quickViewData = new List<Filter>();

        public bool IsExcelVisible { get; set; } = true;
        public bool IsPrintVisible { get; set; } = true;

        public List<ListData> Data = new List<ListData>() {
                new ListData() { Class ="data", Text = "Print", Id="data1" },
                new ListData() { Class ="data", Text = "Save As", Id="data2" },
                new ListData() { Class ="data", Text = "Update Folder", Id="data3" },
                new ListData() { Class ="data", Text = "Reply", Id="data4" }
        };
        public List<ListData> DataColumn = new List<ListData>() {
                new ListData() { Class ="data", Text = "Column1", Id="data1" },
                new ListData() { Class ="data", Text = "Column2", Id="data2" },
                new ListData() { Class ="data", Text = "Column3", Id="data3" },
                new ListData() { Class ="data", Text = "Column4", Id="data4" }
        };
        /// <summary>
        /// Lists the field names used for search; only PostalName is set here.
        /// </summary>
        string[] search = new string[]
{
                "PostalName"
};

        public List<renameFieldsDatasRet> allRenameFields = new List<renameFieldsDatasRet>();
        public List<renameFieldsDataRet> allRenameFieldsVis = new List<renameFieldsDataRet>();
        private bool shouldClose = true;
        int currentPage = 1;
        public List<int> pages = new List<int>();
        private bool butdis = true;

        public bool InitialRender = true;

        public class Filter
        {
            public string ID { get; set; }
            public string Text { get; set; }
        }
        public class BoolFilter
        {
            public bool? BVal { get; set; }
            public string Text { get; set; }
        }
        public class ListData
        {
            public string Text { get; set; }
            public string Id { get; set; }
            public string Class { get; set; }
        }
    }


#if false // ScreenSizeJSInterop is built once, in 001 (mibetix.Administration.ScreenSizeJSInterop); this copy stays out of the build.
    /// <summary>
    /// Wraps a browser script module that reads the window size and sets up the column chooser for
    /// an element.
    /// </summary>
    public class ScreenSizeJSInterop : IAsyncDisposable
            {
                private readonly Lazy<Task<IJSObjectReference>> moduleTask;
                public ScreenSizeJSInterop(IJSRuntime jsRuntime)
                {

                    // The import is wrapped in Lazy so the script module loads once, on first use,
                    // and every later call awaits the same task.
                    moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>("import", "./_content/mibetix.MelbeVik.Pages.ProjectsMod/ScreenSizeJSInterop.js").AsTask());

                }

                /// <summary>
                /// The first call waits for the module import to finish before the script runs.
                /// </summary>
                public async ValueTask<WindowDimensions> getWindowSize()
                {
                    var module = await moduleTask.Value;
                    return await module.InvokeAsync<WindowDimensions>("getWindowSize");
                }

                /// <summary>
                /// The result is always true once the script call returns; a script failure
                /// surfaces as an exception instead.
                /// </summary>
                public async ValueTask<bool> Columnchooser(int colCount, string elementID)
                {
                    var module = await moduleTask.Value;
                    await module.InvokeVoidAsync("Columnchooser", colCount, elementID);
                    return true;
                }

                public async ValueTask DisposeAsync()
                {
                    // Only a module whose import was started is disposed; checking IsValueCreated
                    // keeps disposal from starting a fresh import just to release it.
                    if (moduleTask.IsValueCreated)
                    {
                        // Awaiting a failed import throws again here, and disposal while the
                        // circuit is going away can also throw; both are swallowed so teardown
                        // finishes.
                        try
                        {
                            var module = await moduleTask.Value;
                            await module.DisposeAsync();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

#endif
}
