/*
 * Disposal logic and field declarations for the ContractsList component. Both disposal paths clear
 * the page's lookup lists, filters, menus and selection, then dispose the .NET object reference.
 * Only DisposeAsync also disposes JSscreen. The fields hold contract, customer, hierarchy and
 * job-type lookups, a default date range, page-size options, static list and column items, and
 * paging state. Every collection here is cleared directly, without ?., and each one is created at
 * its declaration, so it is non-null unless reassigned.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Text.Json;
using mibetix.MelbeVik.Pages.Objects.AssetPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.Objects.ContractPages
{
    public partial class ContractsList : ComponentBase, IDisposable, IAsyncDisposable
    {
        public async ValueTask DisposeAsync()
        {
            // JSscreen is disposed only on this path, and the await completes before any
            // collection is cleared.
            if (JSscreen != null)
                await JSscreen.DisposeAsync();
            // Members cleared with ?. may be null at disposal, so a null one is skipped instead of
            // throwing.
            GridData?.Clear();
            _hierarchyDefs.Clear();
            selectedConts?.Clear();
            currentCompanyLayoutInfo?.Clear();
            entityData?.Clear();
            quickViewData.Clear();
            _contractsTypes.Clear();
            _contractCustomerTypes.Clear();
            _contractCustomerJobTypes.Clear();
            renameFields?.Clear();
            rowFilterData.Clear();
            Data.Clear();
            DataColumn.Clear();
            regionalVocab?.Clear();
            batchItems.Clear();
            ActionItems.Clear();
            // Disposed last, after the collections; the reference may still be null if it was
            // never created.
            if (ObjectReference != null)
                ObjectReference.Dispose();
        }

        /// <summary>
        /// Clears the same collections in the same order as DisposeAsync, but leaves JSscreen
        /// undisposed.
        /// </summary>
        public async void Dispose()
        {
            GridData?.Clear(); 
            _hierarchyDefs.Clear();
            selectedConts?.Clear();
            currentCompanyLayoutInfo?.Clear();
            entityData?.Clear();
            quickViewData.Clear();
            _contractsTypes.Clear();
            _contractCustomerTypes.Clear();
            _contractCustomerJobTypes.Clear();
            renameFields?.Clear();
            rowFilterData.Clear();
            Data.Clear();
            DataColumn.Clear();
            regionalVocab?.Clear();
            batchItems.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
                ObjectReference.Dispose();
        }

        private string modName = "Customers_Contracts";
        private string ToastContent { get; set; } = "Succesfully restored selected items";
        private string ToastContent2 { get; set; } = "Failed to restore selected items";

        public ObservableCollection<Customers_Contracts_Types> _contractsTypes { get; set; } = new();
        public ObservableCollection<MiniCustomer> _contractCustomerTypes { get; set; } = new();
        public ObservableCollection<HierarchyDefinitions> _hierarchyDefs { get; set; } = new();
        public ObservableCollection<Activities_Items_Types> _contractCustomerJobTypes { get; set; } = new();

        /// <summary>
        /// Both bounds are computed when the instance is created: if it is created at 10:00, the
        /// range runs from 10:00 one year earlier to 10:00 the next day. Being nullable, either
        /// bound can be cleared.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);
        /// <summary>
        /// Starts at 10, the first entry of rowFilterData.
        /// </summary>
        private int maxResults = 10;

        private string searchText = "";
        private string target { get; set; } = "#container";

        public bool IsExcelVisible { get; set; } = true;
        public bool IsPrintVisible { get; set; } = true;
        public List<DropDownMenuItem> ActionItems = new();
        public List<DropDownMenuItem> batchItems = new();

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

        /// <summary>
        /// Page-size choices, with ID and Text holding the same number as strings.
        /// </summary>
        private List<Filter> rowFilterData = new() {
            new() { ID = "10", Text = "10" },
            new() { ID = "15", Text = "15" },
            new() { ID = "20", Text = "20" },
            new() { ID = "30", Text = "30" },
            new() { ID = "40", Text = "40" }
        };
        /// <summary>
        /// Only true and false are listed, though BVal is nullable.
        /// </summary>
        private List<BoolFilter> rowBoolFilterData = new() {
            new() { BVal = true, Text = "Yes" },
            new() { BVal = false, Text = "No" }
        };
                /// <summary>
                /// Starts empty and reuses the Filter shape of ID and Text.
                /// </summary>
                public List<Filter> quickViewData = new();

        public class ListData
        {
            public string? Text { get; set; }
            public string? Id { get; set; }
            public string? Class { get; set; }
        }

        /// <summary>
        /// The Ids data1 to data4 repeat across Data and DataColumn, so an Id alone does not tell
        /// which list an item came from.
        /// </summary>
        public List<ListData> Data = new()
        {
            new() { Class = "data", Text = "Print", Id = "data1" }, new() { Class = "data", Text = "Save As", Id = "data2" },
            new() { Class = "data", Text = "Update Folder", Id = "data3" }, new() { Class = "data", Text = "Reply", Id = "data4" },
        };

        public List<ListData> DataColumn = new()
        {
            new() { Class = "data", Text = "Column1", Id = "data1" }, new() { Class = "data", Text = "Column2", Id = "data2" },
            new() { Class = "data", Text = "Column3", Id = "data3" }, new() { Class = "data", Text = "Column4", Id = "data4" },
        };

        private string[] search = new[] { "PostalName" };

        /// <summary>
        /// The two lists hold different element types, renameFieldsDatasRet and
        /// renameFieldsDataRet.
        /// </summary>
        public List<renameFieldsDatasRet> allRenameFields = new List<renameFieldsDatasRet>();
        public List<renameFieldsDataRet> allRenameFieldsVis = new List<renameFieldsDataRet>();

        private bool shouldClose = true;
        /// <summary>
        /// currentPage starts at 1, and pages starts empty.
        /// </summary>
        private int currentPage = 1;
        public List<int> pages = new List<int>();
        private bool butdis = true;
    }
}
