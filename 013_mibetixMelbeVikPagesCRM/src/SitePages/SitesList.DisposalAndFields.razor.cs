/*
 * Part of the SitesList component that releases its state when the component is torn down and
 * declares its fields, lookup collections and fixed option lists. Both disposal paths empty every
 * list and collection the component holds and release the .NET object reference; only DisposeAsync
 * also releases the JavaScript object reference. Fields declared here start already built, so
 * disposal clears them without null checks, while those that may still be unset are checked first.
 * The date range, page size options and paging values set up here are the component's starting
 * state.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using System.Dynamic;
using System.Linq.Expressions;
using System.Net.Http.Json;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using System;
using mibetix.shared;
using mibetix.UIComponents;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using ChangeArgs = Syncfusion.Blazor.Buttons.ChangeArgs<bool>;
using Syncfusion.Blazor.Calendars;
using System.Text.Json;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using Microsoft.JSInterop;
using MatBlazor;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;

namespace mibetix.MelbeVik.Pages.CRM.SitePages
{
    public partial class SitesList : IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Awaits release of the JavaScript object reference before anything else, then empties the
        /// shared collections and releases the .NET object reference last.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JSscreen != null)
            {
                await JSscreen.DisposeAsync();
            }
            // GridData, selectedConts, currentCompanyLayoutInfo, entityData, renameFields and
            // regionalVocab are null-checked because they may still be unset, while the
            // collections built in their declarations below are cleared directly.
            if (GridData != null)
                GridData.Clear();

            _hierarchyDefs.Clear();

            if (selectedConts != null)
                selectedConts.Clear();

            if (currentCompanyLayoutInfo != null)
                currentCompanyLayoutInfo.Clear();

            if (entityData != null)
                entityData.Clear();

            quickViewData.Clear();
            _regions.Clear();
            _stages.Clear();
            _leadsources.Clear();
            _leadstatuses.Clear();
            _potentialstatuses.Clear();
            _customertypes.Clear();
            UsersL.Clear();

            if (renameFields != null)
                renameFields.Clear();

            rowFilterData.Clear();
            Data.Clear();
            DataColumn.Clear();

            if (regionalVocab != null)
                regionalVocab.Clear();

            batchItems.Clear();
            ActionItems.Clear();
            

            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Repeats the clearing steps of DisposeAsync but leaves JSscreen alone, so only the async
        /// path releases it; if both paths run, the second one finds the collections already empty,
        /// and clearing an empty list changes nothing.
        /// </summary>
        public async void Dispose()
        {
            if (GridData != null)
                GridData.Clear();

            _hierarchyDefs.Clear();

            if (selectedConts != null)
                selectedConts.Clear();

            if (currentCompanyLayoutInfo != null)
                currentCompanyLayoutInfo.Clear();

            if (entityData != null)
                entityData.Clear();

            quickViewData.Clear();
            _regions.Clear();
            _stages.Clear();
            _leadsources.Clear();
            _leadstatuses.Clear();
            _potentialstatuses.Clear();
            _customertypes.Clear();
            UsersL.Clear();

            if (renameFields != null)
                renameFields.Clear();

            rowFilterData.Clear();
            Data.Clear();
            DataColumn.Clear();

            if (regionalVocab != null)
                regionalVocab.Clear();

            batchItems.Clear();
            ActionItems.Clear();
            

            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        string modName = "Sites";

        private string ToastContent { get; set; } = "Succesfully restored selected items";
        private string ToastContent2 { get; set; } = "Failed to restore selected items";

        /// <summary>
        /// Lookup collections start empty and are emptied again on disposal.
        /// </summary>
        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();
        public ObservableCollection<Stage> _stages { get; set; } = new ObservableCollection<Stage>();
        public ObservableCollection<LeadSource> _leadsources { get; set; } = new ObservableCollection<LeadSource>();
        public ObservableCollection<LeadStatus> _leadstatuses { get; set; } = new ObservableCollection<LeadStatus>();
        public ObservableCollection<PotentialStatus> _potentialstatuses { get; set; } = new ObservableCollection<PotentialStatus>();
        public ObservableCollection<custTypeEnumStrings> _customertypes { get; set; } = new ObservableCollection<custTypeEnumStrings>();
        public ObservableCollection<HierarchyDefinitions> _hierarchyDefs { get; set; } = new ObservableCollection<HierarchyDefinitions>();
        public ObservableCollection<MiniUser> UsersL { get; set; } = new ObservableCollection<MiniUser>();

        /// <summary>
        /// Both ends of the default date range are computed once, when the component is created:
        /// one year back to one day ahead of that moment.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);
        int maxResults = 10;
        private string searchText = "";
        private string target { get; set; } = "#container";
        
  
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        public bool IsExcelVisible { get; set; } = true;

        public bool IsPrintVisible { get; set; } = true;

        public List<DropDownMenuItem> batchItems = new List<DropDownMenuItem>();
        /// <summary>
        /// Page size choices in rows per page; ID and Text hold the same count as a string, for
        /// example "20" and "20".
        /// </summary>
        List<Filter> rowFilterData = new List<Filter>() {
            new Filter() { ID = "10", Text = "10" },
            new Filter() { ID = "15", Text = "15" },
            new Filter() { ID = "20", Text = "20" },
            new Filter() { ID = "30", Text = "30" },
            new Filter() { ID = "40", Text = "40" }
        };
        //---------------------filter----

        public List<Filter> quickViewData = new List<Filter>();
        /// <summary>
        /// Fixed menu entries; Data and DataColumn both use the Ids data1 to data4, so an Id is
        /// unique only within its own list.
        /// </summary>
        public List<ListData> Data = new List<ListData>()  {
       new ListData() { Class= "data", Text = "Print", Id = "data1" },
       new ListData() { Class= "data", Text = "Save As", Id = "data2" },
       new ListData() { Class= "data", Text = "Update Folder", Id = "data3" },
       new ListData() { Class= "data", Text = "Reply", Id = "data4" }
        };

        public List<ListData> DataColumn = new List<ListData>()  {
       new ListData() { Class= "data", Text = "Column1", Id = "data1" },
       new ListData() { Class= "data", Text = "Column2", Id = "data2" },
       new ListData() { Class= "data", Text = "Column3", Id = "data3" },
       new ListData() { Class= "data", Text = "Column4", Id = "data4" }
        };

        /// <summary>
        /// Field list holding a single field name, PostalName.
        /// </summary>
        string[]? search = new string[] { "PostalName" };
        public List<renameFieldsDatasRet> allRenameFields = new List<renameFieldsDatasRet>();
        public List<renameFieldsDataRet> allRenameFieldsVis = new List<renameFieldsDataRet>();
        //---------------------filter----
        private bool shouldClose = true;
        /// <summary>
        /// Paging starts on page 1.
        /// </summary>
        int currentPage = 1;
        public List<int> pages = new List<int>();
        bool butdis = true;

        public bool InitialRender = true;

        /// <summary>
        /// Plain ID and Text pair, the item type of rowFilterData and quickViewData.
        /// </summary>
        public class Filter
        {
            public string ID { get; set; }
            public string Text { get; set; }
        }

        /// <summary>
        /// Text, Id and CSS class triple, the item type of Data and DataColumn; every entry here
        /// uses the class "data".
        /// </summary>
        public class ListData
        {
            public string Text { get; set; }
            public string Id { get; set; }
            public string Class { get; set; }
        }
    }
}
