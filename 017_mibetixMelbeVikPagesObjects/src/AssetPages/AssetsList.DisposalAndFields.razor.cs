using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.SplitButtons;
using System.Text.Json;
using Microsoft.JSInterop;
using Blazored.LocalStorage;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Syncfusion.Blazor;
using Syncfusion.Blazor.DropDowns;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using IJSRuntime = Microsoft.JSInterop.IJSRuntime;
using mibetix.shared.ModelsEx;
using System.Net.Http.Json;
using Syncfusion.Blazor.Navigations;

namespace mibetix.MelbeVik.Pages.Objects.AssetPages
{
    public partial class AssetsList : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Async teardown path: releases the script helper first, then empties the page's lists so
        /// the grid and dropdown data are not held after the page closes.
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
            _hierarchyDefs.Clear();
            // These lists may be unassigned when the page closes before loading finished, so each
            // is checked for null before clearing; the others are created with the page and never
            // null here.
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

            // Runs last, after the lists are emptied.
            if (ObjectReference != null) ObjectReference?.Dispose();
        }
        /// <summary>
        /// Synchronous teardown clears the same lists as DisposeAsync but does not touch the script
        /// helper, which only the async path releases.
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



            if (ObjectReference != null) ObjectReference?.Dispose();

        }

        private String modName = "Assets";
        private string ToastContent { get; set; } = "Succesfully restored selected items";
        private string ToastContent2 { get; set; } = "Failed to restore selected items";
        public ObservableCollection<Assets_Types> _assetTypes { get; set; } = new();
        public ObservableCollection<Assets_SubTypes> _assetSubTypes { get; set; } = new();
        public ObservableCollection<HierarchyDefinitions> _hierarchyDefs { get; set; } = new();
        public ObservableCollection<MiniUser> UsersL { get; set; } = new();

        /// <summary>
        /// Default date range covers the past year up to tomorrow, so records stamped today are
        /// still inside the end bound.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);
        private int maxResults = 10;
        private string searchText = "";


        private string target { get; set; } = "#container";

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public List<DropDownMenuItem> batchItems = new List<DropDownMenuItem>();

        /// <summary>
        /// Page-size choices; IDs and texts are strings, so the chosen value must be parsed before
        /// use as a row count.
        /// </summary>
        private List<Filter> rowFilterData = new List<Filter>()
        {
            new Filter(){ID= "10", Text= "10"},
            new Filter(){ID= "15", Text= "15"},
            new Filter(){ID= "20", Text= "20"},
            new Filter(){ID= "30", Text= "30"},
            new Filter(){ID= "40", Text= "40"},
        };

        /// <summary>
        /// Backing data for yes/no filter dropdowns; BVal is nullable so a filter can also stand
        /// for no choice.
        /// </summary>
        private List<BoolFilter> rowBoolFilterData = new List<BoolFilter>()
        {
            new BoolFilter(){BVal = true, Text= "Yes"},
            new BoolFilter(){BVal = false, Text= "No"},
        };

        public List<Filter> quickViewData = new List<Filter>();

        public bool IsExcelVisible { get; set; } = true;
        public bool IsPrintVisible { get; set; } = true;

        public List<ListData> Data = new List<ListData>()
        {
            new ListData(){Class="data", Text="Print",  Id="data1"},
            new ListData(){Class="data", Text="Save As", Id="data2"},
            new ListData(){Class="data",Text="Update Folder", Id="data3"},
            new ListData(){Class="data",Text="Reply", Id="data4"},
        };

        public List<ListData> DataColumn = new List<ListData>()
        {
            new ListData(){Class="data", Text="Column1",  Id="data1"},
            new ListData(){Class="data", Text="Column2", Id="data2"},
            new ListData(){Class="data",Text="Column3", Id="data3"},
            new ListData(){Class="data",Text="Column4", Id="data4"},
        };

        /// <summary>
        /// Field names searched by the grid's search box.
        /// </summary>
        private string[] search = new string[] { "PostalName" };

        public List<renameFieldsDatasRet> allRenameFields = new();
        public List<renameFieldsDataRet> allRenameFieldsVis = new();

        private bool shouldClose = true;
        private int currentPage = 1;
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
    /// Wraps the browser script that reports the window size and sets up the column chooser.
    /// </summary>
    public class ScreenSizeJSInterop : IAsyncDisposable
    {
        private readonly Lazy<Task<IJSObjectReference>> moduleTask;

        public ScreenSizeJSInterop(IJSRuntime jsRuntime)
        {
            // Lazy import: the script module is loaded at most once, on the first call to any
            // method, and every later call awaits the same task.
            moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
            "import", "./_content/mibetix.MelbeVik.Pages.Objects/ScreenSizeJSInterop.js").AsTask());
        }

        /// <summary>
        /// The script's result is mapped onto WindowDimensions by property name.
        /// </summary>
        public async ValueTask<WindowDimensions> getWindowSize()
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<WindowDimensions>("getWindowSize");
        }

        /// <summary>
        /// Always reports true once the browser call completes; a failure in the script surfaces as
        /// an exception, not as false.
        /// </summary>
        public async ValueTask<bool> Columnchooser(int colCount, string elementID)
        {
            var module = await moduleTask.Value;
            await module.InvokeVoidAsync("Columnchooser", colCount, elementID);
            return true;
        }

        public async ValueTask DisposeAsync()
        {
            // Import runs only on first use, so if the module was never requested there is nothing
            // to release and no browser call is made.
            if (moduleTask.IsValueCreated)
            {
                // Disposal can run after the browser connection is gone, and the module dispose
                // call can then throw; failures here are swallowed so teardown of the page
                // continues.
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
