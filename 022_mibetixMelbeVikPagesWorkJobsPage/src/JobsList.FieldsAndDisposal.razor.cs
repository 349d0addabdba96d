using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Threading.Tasks;

using Blazored.LocalStorage;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using System.Text.Json;

using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Grids;
using System.Web;
using System.Collections.ObjectModel;
using Syncfusion.Blazor.Spinner;
using MatBlazor;


using Syncfusion.Blazor.Inputs;
using mibetix.MelbeVik.TimeSheetCard;
using mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.Calendars;
using mibetix.Global;
using System.Security.Cryptography;
using Syncfusion.Blazor.Navigations;
using mibetix.MelbeVik.Pages.CRM;

namespace mibetix.MelbeVik.Pages.Work.JobsPages
{
    public partial class JobsList : ComponentBase, IAsyncDisposable, IDisposable
    {
        private string modName = "Activities_Items";

        private string target { get; set; } = "#containerT";
        private string targetLong { get; set; } = "#containerTLong";



        public string totTool { get; set; } = "Shows the totals column data - slower to run";

        private string ToastContent { get; set; } = "Succesfully restored selected items";
        private string ToastContent2 { get; set; } = "Failed to restore selected items";

        public ObservableCollection<Regions> _customerregions { get; set; } = new ObservableCollection<Regions>();
        public ObservableCollection<Regions> _siteregions { get; set; } = new ObservableCollection<Regions>();
        public ObservableCollection<Users_Skillsets> _skillsets { get; set; } = new ObservableCollection<Users_Skillsets>();
        public ObservableCollection<Activities_Items_Types> _jobtypes { get; set; } = new ObservableCollection<Activities_Items_Types>();
        public ObservableCollection<Activities_Items_Status> _jobstatuses { get; set; } = new ObservableCollection<Activities_Items_Status>();
        public ObservableCollection<Projects> _jobprojects { get; set; } = new ObservableCollection<Projects>();
        public ObservableCollection<HierarchyDefinitions> _hierarchyDefs { get; set; } = new ObservableCollection<HierarchyDefinitions>();
        public ObservableCollection<MiniUser> UsersL { get; set; } = new ObservableCollection<MiniUser>();

        /// <summary>
        /// Six months either side of the moment this instance is built, in local time. AddMonths
        /// clamps the day, so starting on the 31st lands on the last day of a shorter month rather
        /// than overflowing into the next.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddMonths(-6);
        public DateTime? EndValue { get; set; } = DateTime.Now.AddMonths(6);
        public DateTime? StartValueCreated { get; set; } = DateTime.Now.AddMonths(-6);
        public DateTime? EndValueCreated { get; set; } = DateTime.Now.AddMonths(6);

        private int maxResults = 10;
        private string searchText = "";

        public List<JobSDEntity> entityData = new List<JobSDEntity>();


        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public List<DropDownMenuItem> batchItems = new List<DropDownMenuItem>();
        /// <summary>
        /// ID and Text hold the same row count as text, from 10 to 40.
        /// </summary>
        private List<Filter> rowFilterData = new List<Filter> {
             new Filter { ID = "10", Text = "10" },
             new Filter { ID = "15", Text = "15" },
             new Filter { ID = "20", Text = "20" },
             new Filter { ID = "30", Text = "30" },
             new Filter { ID = "40", Text = "40" }
        };

        public List<Filter> quickViewData = new List<Filter>();


        public List<ListData> Data = new List<ListData>()
        {
          new ListData() { Class="data", Text = "Print", Id = "data1" },
          new ListData() { Class="data", Text = "Save As", Id = "data2" },
          new ListData() { Class="data", Text = "Update Folder", Id = "data3" },
          new ListData() { Class="data", Text = "Reply", Id = "data4" }
        };


        public List<ListData> DataColumn = new List<ListData>()
        {
          new ListData() { Class="data", Text = "Column1", Id = "data1" },
          new ListData() { Class="data", Text = "Column2", Id = "data2" },
          new ListData() { Class="data", Text = "Column3", Id = "data3" },
          new ListData() { Class="data", Text = "Column4", Id = "data4" }
        };

        private string[] search = { "PostalName" };

        public List<renameFieldsDatasRet> allRenameFields = new List<renameFieldsDatasRet>();
        public List<renameFieldsDataRet> allRenameFieldsVis = new List<renameFieldsDataRet>();

        public bool IsExcelVisible { get; set; } = true;

        public bool IsPrintVisible { get; set; } = true;


        private bool shouldClose = true;

        private int currentPage = 1;

        public List<int> pages = new List<int>();


        private bool butdis = true;

        public bool InitialRender = true;

        private string currentTooltipText = "";

        public bool IsJobTypeKeyVisible { get; set; } = true;


        /// <summary>
        /// The only disposal path Blazor runs for this page, since it implements both interfaces.
        /// JSscreen is released only here.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JSscreen != null)
            {
                await JSscreen.DisposeAsync();
            }
            if (GridData != null)
            {
                GridData.Clear();
            }
            // Fields initialised at declaration are cleared without a null check, so assigning
            // null to any of them elsewhere would make disposal throw. Clearing an
            // ObservableCollection raises a Reset notification to any subscriber.
            _hierarchyDefs.Clear();
            if (selectedConts != null)
            {
                selectedConts.Clear();
            }
            if (currentCompanyLayoutInfo != null)
            {
                currentCompanyLayoutInfo.Clear();
            }
            if (entityData != null)
            {
                entityData.Clear();
            }

            quickViewData.Clear();
            _customerregions.Clear();
            _siteregions.Clear();
            _skillsets.Clear();
            _jobtypes.Clear();
            _jobstatuses.Clear();
            _jobprojects.Clear();
            UsersL.Clear();
            if (renameFields != null)
            {
                renameFields.Clear();
            }
            rowFilterData.Clear();
            Data.Clear();
            DataColumn.Clear();
            if (regionalVocab != null)
            {
                regionalVocab.Clear();
            }
            batchItems.Clear();
            ActionItems.Clear();
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }

        }

        /// <summary>
        /// Mirrors DisposeAsync for direct callers but leaves JSscreen undisposed.
        /// </summary>
        public async void Dispose()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            _hierarchyDefs.Clear();
            if (selectedConts != null)
            {
                selectedConts.Clear();
            }
            if (currentCompanyLayoutInfo != null)
            {
                currentCompanyLayoutInfo.Clear();
            }
            if (entityData != null)
            {
                entityData.Clear();
            }
            quickViewData.Clear();
            _customerregions.Clear();
            _siteregions.Clear();
            _skillsets.Clear();
            _jobtypes.Clear();
            _jobstatuses.Clear();
            _jobprojects.Clear();
            UsersL.Clear();
            if (renameFields != null)
            {
                renameFields.Clear();
            }
            rowFilterData.Clear();
            Data.Clear();
            DataColumn.Clear();
            if (regionalVocab != null)
            {
                regionalVocab.Clear();
            }
            batchItems.Clear();
            ActionItems.Clear();
            if (this.ObjectReference != null)
            {
                this.ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Nested and public so other pages can use it unqualified through a static import of
        /// JobsList, as JobsStatus does.
        /// </summary>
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

    }


    // A repeat: ScreenSizeJSInterop is built once, in 001 (mibetix.Administration.ScreenSizeJSInterop, which has
    // getWindowSize, saveAsFile and Columnchooser too); callers here use that one.
#if false
    /// <summary>
    /// Wraps one browser module that is imported on first use and shared by every later call.
    /// </summary>
    public class ScreenSizeJSInterop : IAsyncDisposable
    {
        private readonly Lazy<Task<IJSObjectReference>> moduleTask;

        public ScreenSizeJSInterop(IJSRuntime jsRuntime)
        {
            // Lazy's default mode is thread-safe, so the import starts once. A failed import
            // leaves a faulted task cached, and every later call rethrows that failure instead of
            // retrying. The _content prefix is where a Razor class library's static files are
            // served, so the path must use that library's name.
            moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
               "import", "./_content/mibetix.MelbeVik.Pages.Work/ScreenSizeJSInterop.js").AsTask());
        }

        public async ValueTask<WindowDimensions> getWindowSize()
        {
            var module = await moduleTask.Value;
            var dim = await module.InvokeAsync<WindowDimensions>("getWindowSize");
            return dim;
        }

        /// <summary>
        /// File content crosses as base64 text: n bytes become 4·ceil(n/3) characters, so 10 bytes
        /// travel as 16. Returns true once the script call completes. A script error surfaces as a
        /// JSException instead.
        /// </summary>
        public async ValueTask<bool> saveAsFile(string filename, string bytesBase64)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("saveAsFile", filename, bytesBase64);
            return true;
        }

        /// <summary>
        /// Same contract as saveAsFile: true after the script returns, and errors are thrown rather
        /// than returned as false.
        /// </summary>
        public async ValueTask<bool> Columnchooser(int colCount, string elementID)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("Columnchooser", colCount, elementID);
            return true;
        }

        public async ValueTask DisposeAsync()
        {
            // Skips modules never imported, so disposal does not start an import just to release
            // it.
            if (moduleTask.IsValueCreated)
            {
                // Any failure, such as a faulted import or a JS runtime already disconnected, is
                // swallowed so disposing the owner never throws from here.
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
