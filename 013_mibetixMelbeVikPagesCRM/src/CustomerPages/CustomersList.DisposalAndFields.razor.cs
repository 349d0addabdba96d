using System.Collections.ObjectModel;
using System;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsAuthCore;
using Blazored.LocalStorage;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Spinner;
using System.Text.Json;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Popups;
using mibetix.Global;

using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;

namespace mibetix.MelbeVik.Pages.CRM.CustomerPages
{
    public partial class CustomersList : IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// The script module is disposed first, while the circuit may still be reachable. The lists
        /// are cleared after it.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            // The null-guarded fields are declared outside this file. The lists without guards are
            // created at declaration.
            if (JSscreen != null)
            {
                await JSscreen.DisposeAsync();
            }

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
            _regions.Clear();
            _stages.Clear();
            _leadsources.Clear();
            _leadstatuses.Clear();
            _potentialstatuses.Clear();
            _customertypes.Clear();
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
            // Released last. The null-conditional covers a reference that was never created.
            ObjectReference?.Dispose();
        }

        /// <summary>
        /// Clears the same lists as DisposeAsync but leaves JSscreen alone. The script module is
        /// released only through DisposeAsync.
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
            _regions.Clear();
            _stages.Clear();
            _leadsources.Clear();
            _leadstatuses.Clear();
            _potentialstatuses.Clear();
            _customertypes.Clear();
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
            ObjectReference?.Dispose();
        }

        private string ToastContent { get; set; } = "Succesfully restored selected items";
        private string ToastContent2 { get; set; } = "Failed to restore selected items";

        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();

        public ObservableCollection<Stage> _stages { get; set; } = new ObservableCollection<Stage>();

        public ObservableCollection<LeadSource> _leadsources { get; set; } = new ObservableCollection<LeadSource>();

        public ObservableCollection<LeadStatus> _leadstatuses { get; set; } = new ObservableCollection<LeadStatus>();

        public ObservableCollection<PotentialStatus> _potentialstatuses { get; set; } = new ObservableCollection<PotentialStatus>();

        public ObservableCollection<custTypeEnumStrings> _customertypes { get; set; } = new ObservableCollection<custTypeEnumStrings>();

        private string modName = "Customers";

        

        public ObservableCollection<HierarchyDefinitions> _hierarchyDefs { get; set; } = new ObservableCollection<HierarchyDefinitions>();

        public ObservableCollection<MiniUser> UsersL { get; set; } = new ObservableCollection<MiniUser>();
        /// <summary>
        /// Both ends are computed once, from local time, when the component is constructed. A page
        /// opened at 09:00 gets a range from 09:00 one year back to 09:00 the next day.
        /// </summary>
        public DateTime? StartValue { get; set; } = new DateTime?((DateTime.Now).AddYears(-1));

        public DateTime? EndValue { get; set; } = new DateTime?((DateTime.Now).AddDays(1));

        string target { get; set; } = "#container";

        /// <summary>
        /// This is the starting page size. It matches the first choice in rowFilterData.
        /// </summary>
        private int maxResults = 10;

        private string searchText = "";

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        public List<DropDownMenuItem> batchItems = new List<DropDownMenuItem>();

        /// <summary>
        /// These are the page-size choices. ID and Text hold the same number as a string, so either
        /// can be parsed back to a row count.
        /// </summary>
        private List<Filter> rowFilterData = new List<Filter>()
        {
            new Filter(){ ID="10",Text="10"},
            new Filter(){ ID="15",Text="15"},
            new Filter(){ ID="20",Text="20"},
            new Filter(){ ID="30",Text="30"},
            new Filter(){ ID="40",Text="40"}
        };

        public List<Filter> quickViewData = new List<Filter>(){

        };

        public List<ListData> Data = new List<ListData>()
        {
            new ListData(){ Class="data",Text="Print",Id="data1"},
            new ListData(){ Class="data",Text="Save As",Id="data2"},
            new ListData(){ Class="data",Text="Update Folder",Id="data3"},
            new ListData(){ Class="data",Text="Reply",Id="data4"},
        };

        public List<ListData> DataColumn = new List<ListData>()
        {
            new ListData(){ Class="data",Text="Column1",Id="data1"},
            new ListData(){ Class="data",Text="Column2",Id="data2"},
            new ListData(){ Class="data",Text="Column3",Id="data3"},
            new ListData(){ Class="data",Text="Column4",Id="data4"},
        };

        public class Filter
        {
            public string ID { get; set; }
            public string Text { get; set; }
        }
        /// <summary>
        /// These are the grid fields the search box matches against.
        /// </summary>
        string[] search = { "PostalName" };

        public List<renameFieldsDatasRet> allRenameFields = new List<renameFieldsDatasRet>();

        public List<renameFieldsDataRet> allRenameFieldsVis = new List<renameFieldsDataRet>();

        bool shouldClose = true;

        /// <summary>
        /// Page numbers start at 1.
        /// </summary>
        private int currentPage = 1;

        public List<int> pages = new List<int>();

        private bool butdis = true;

        public bool IsExcelVisible { get; set; } = true;

        public bool IsPrintVisible { get; set; } = true;

        public bool InitialRender = true;

        public class ListData
        {
            public string Text { get; set; }
            public string Id { get; set; }

            public string Class { get; set; }
        }
    }

#if false // ScreenSizeJSInterop is built once, in 001 (mibetix.Administration.ScreenSizeJSInterop); this copy stays out of the build.
    public class ScreenSizeJSInterop : IAsyncDisposable
    {
        /// <summary>
        /// The first call to any method starts the import, and every later call awaits the same
        /// task. If the import fails, the faulted task stays cached, so every later call rethrows
        /// that failure.
        /// </summary>
        private readonly Lazy<Task<IJSObjectReference>> moduleTask;

        public ScreenSizeJSInterop(IJSRuntime jsRuntime)
        {
            // This is the static web asset path of the class library. It follows the assembly
            // name, so renaming the project changes it.
            moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
              "import", "./_content/mibetix.MelbeVik.Pages.CRM/ScreenSizeJSInterop.js").AsTask());
        }

        public async ValueTask<bool> openLink(string link, string target)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("openLink", link, target);
            // Always true once the script call has finished. A failed call throws instead of
            // returning false.
            return true;
        }

        public async ValueTask<WindowDimensions> getWindowSize()
        {
            var module = await moduleTask.Value;
            // The script's return value is deserialized with System.Text.Json, so the property
            // names of WindowDimensions have to match the object the script returns.
            return await module.InvokeAsync<WindowDimensions>("getWindowSize");
        }
        public async ValueTask<bool> Columnchooser(int colCount, string elementID)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("Columnchooser", colCount, elementID);
            return true;
        }
        public async ValueTask scrollTop(string name) {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("scrollTop",name);
        }

        public async ValueTask DisposeAsync()
        {
            // Skipped when no method was ever called, so disposal never triggers an import just to
            // release it.
            if (moduleTask.IsValueCreated)
            {
                // Any failure is swallowed, such as the circuit already being gone, so that page
                // teardown still completes.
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
