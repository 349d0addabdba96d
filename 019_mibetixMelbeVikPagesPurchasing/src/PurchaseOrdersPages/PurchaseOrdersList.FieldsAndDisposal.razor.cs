using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using System.Net.Http.Headers;
using Microsoft.JSInterop;
using System.Data;
using System.Dynamic;

using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents;
using Blazored.LocalStorage;
using Accelist.FluentValidation.Blazor;

using Syncfusion.Blazor;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;

using mibetix.MelbeVik.Pages.Purchasing.SupplierPages;
using mibetix.MelbeVik.Pages.Purchasing.PurchaseOrdersPages;
using mibetix.Global;

using MatBlazor;
using Syncfusion.Blazor.Grids;
using System.Collections.ObjectModel;
using System.Timers;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.DropDowns;
using Microsoft.AspNetCore.Components.Forms;
using System.Net.Sockets;
using Microsoft.VisualBasic;
namespace mibetix.MelbeVik.Pages.Purchasing.PurchaseOrdersPages
{
#if false // built once: PurchaseOrdersList.razor.cs gives the route
    [Route("/Purchasing/PurchaseOrdersPages/PurchaseOrdersList")]
#endif
    public partial class PurchaseOrdersList : ComponentBase, IAsyncDisposable, IDisposable
    {
        /// <summary>
        /// Stays null until a JS reference is created for this component. Disposal checks for that.
        /// </summary>
        private DotNetObjectReference<PurchaseOrdersList>? ObjectReference = default;

        private ScreenSizeJSInterop JSscreen { get; set; }

        public List<mibetix.shared.ModelsAuthCore.RegionalVocab> regionalVocab { get; set; } = new List<RegionalVocab>() { };
        public List<mibetix.shared.ModelsCore.RenameField> renameFields { get; set; } = new List<RenameField>() { };

        /// <summary>
        /// Module key for this page. It is separate from the route and class name.
        /// </summary>
        private string modName = "PurchaseOrders";

        //data
        public List<mibetix.shared.ModelsEx.PurchaseOrdersSimplified> selectedConts { get; set; } = new List<mibetix.shared.ModelsEx.PurchaseOrdersSimplified>() { };
        public List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo> currentCompanyLayoutInfo { get; set; } = new List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo>();
        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();
        public ObservableCollection<Stage> _stages { get; set; } = new ObservableCollection<Stage>();
        public ObservableCollection<LeadSource> _leadsources { get; set; } = new ObservableCollection<LeadSource>();
        public ObservableCollection<LeadStatus> _leadstatuses { get; set; } = new ObservableCollection<LeadStatus>();
        public ObservableCollection<PotentialStatus> _potentialstatuses { get; set; } = new ObservableCollection<PotentialStatus>();
        public List<DropDownMenuItem> exportItems = new List<DropDownMenuItem>();
        public ObservableCollection<HierarchyDefinitions> _hierarchyDefs { get; set; } = new ObservableCollection<HierarchyDefinitions>();
        public ObservableCollection<MiniUser> UsersL { get; set; } = new ObservableCollection<MiniUser>();

        public List<PurchaseOrdersSimplified> entityData { get; set; } = new List<PurchaseOrdersSimplified>() { };

        private string ToastContent { get; set; } = "Succesfully restored selected items";
        private string ToastContent2 { get; set; } = "Failed to restore selected items";

        /// <summary>
        /// The default date range runs from one year back to one day ahead, in local time. For
        /// example, opening the page on 10 March gives 10 March of the previous year through 11
        /// March. The extra day takes in orders stamped later today.
        /// </summary>
        public DateTime? StartValue { get; set; } = System.DateTime.Now.AddYears(-1);
        public DateTime? EndValue { get; set; } = System.DateTime.Now.AddDays(1);

        /// <summary>
        /// The default page size of 10 matches the first entry in rowFilterData.
        /// </summary>
        private int maxResults = 10;
        private string searchText = "";

        //grid
        private string target { get; set; } = "#container";
        public ObservableCollection<PurchaseOrdersSimplified> GridData { get; set; }

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public List<DropDownMenuItem> batchItems = new List<DropDownMenuItem>();

        /// <summary>
        /// Page-size options are held as strings in both ID and Text. Each ID equals its Text.
        /// </summary>
        private List<Filter> rowFilterData = new List<Filter>()
    {
        new Filter(){ID = "10",Text ="10"},
        new Filter(){ID = "15",Text ="15"},
        new Filter(){ID = "20",Text ="20"},
        new Filter(){ID = "30",Text ="30"},
        new Filter(){ID = "40",Text ="40"}
    };

        public List<Filter> quickViewData = new List<Filter>();

        public class Filter
        {
            public string ID { get; set; }
            public string Text { get; set; }
        }

        public List<ListData> Data = new List<ListData>() {
        new ListData() {  Class="data",Text = "Print", Id= "data1"},
        new ListData() {  Class="data", Text = "Save As", Id= "data2"},
        new ListData() {  Class="data",Text = "Update Folder", Id= "data3"},
        new ListData() { Class="data", Text = "Reply" ,Id= "data4"}
     };

        public List<ListData> DataColumn = new List<ListData>() {
    new ListData() {  Class="data", Text = "Column1", Id= "data1"},
    new ListData() {  Class="data", Text = "Column2"  , Id= "data2"},
    new ListData() {  Class="data", Text = "Column3", Id= "data3"},
    new ListData() {  Class="data", Text = "Column4", Id= "data4"}
    };

        /// <summary>
        /// Field names the grid search looks in.
        /// </summary>
        private string[] search = { "PostalName" };


        public class ListData
        {
            public string Text { get; set; }
            public string Id { get; set; }
            public string Class { get; set; }
        }
        public List<renameFieldsDatasRet> allRenameFields = new List<renameFieldsDatasRet>();
        public List<renameFieldsDataRet> allRenameFieldsVis = new List<renameFieldsDataRet>();
        /// <summary>
        /// Starts true.
        /// </summary>
        private bool shouldClose = true;

        public bool IsExcelVisible { set; get; } = true;
        public bool IsPrintVisible { set; get; } = true;

        //other default values
        private int currentPage = 1;
        public List<int> pages = new List<int>();
        private bool butdis = true;

        /// <summary>
        /// True until the first render has been handled.
        /// </summary>
        public bool InitialRender = true;
        /// <summary>
        /// Releases everything the page holds when it closes. The order lists, lookup collections
        /// and menus are emptied so no component still bound to them keeps their items alive. The
        /// screen-size helper is disposed only here, not in Dispose.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            // JSscreen has no initializer, so it is null until the page assigns it. Skipping it
            // then avoids a NullReferenceException during teardown.
            if (JSscreen is not null)
            {
                await JSscreen.DisposeAsync();
            }
            // GridData has no initializer either and may still be null if no data was ever loaded.
            if (GridData != null)
            {
                GridData.Clear();
            }
            _hierarchyDefs.Clear();
            // These members have public setters, so outside code can set them to null. They are
            // checked before clearing.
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
            UsersL.Clear();
            if (renameFields != null)
            {
                renameFields.Clear();
            }
            // This empties the fixed page-size choices. Anything that renders this instance after
            // disposal will show no options.
            rowFilterData.Clear();
            Data.Clear();
            DataColumn.Clear();
            if (regionalVocab != null)
            {
                regionalVocab.Clear();
            }
            batchItems.Clear();
            ActionItems.Clear();
            exportItems.Clear();
            // Disposing the reference releases the JS side's hold on this component. Any later
            // script callback through it will fail, so this runs last.
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// This clears the same collections and releases the same object reference as DisposeAsync,
        /// but does not dispose JSscreen. Both methods may run, and clearing an already empty list
        /// does nothing.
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
            exportItems.Clear();
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
