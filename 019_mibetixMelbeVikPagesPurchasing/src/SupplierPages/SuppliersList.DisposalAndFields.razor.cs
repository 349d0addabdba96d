/*
 * Holds the supplier list page's state: lookup collections for regions, stages, lead and potential
 * statuses, customer types, hierarchies, groups and users, plus page-size and menu options, paging
 * and date-range defaults, and flags. Two teardown methods empty these collections in the same
 * order and release the interop objects held by the component. The async path also disposes
 * JSscreen first; the synchronous path does not touch it. Blazor calls DisposeAsync rather than
 * Dispose on a component that implements both interfaces.
 */
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using Accelist.FluentValidation.Blazor;
using Blazored.LocalStorage;
using FluentValidation;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using mibetix.shared;
using mibetix.Global;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.DropDowns;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
namespace mibetix.MelbeVik.Pages.Purchasing.SupplierPages
{
    public partial class SuppliersList : ComponentBase, IAsyncDisposable, IDisposable
    {
        /// <summary>
        /// Module label kept as a plain string and not changed in this part of the class.
        /// </summary>
        string modName = "Suppliers";
        /// <summary>
        /// Each lookup collection is created at declaration, so the teardown methods can clear it
        /// without a null check, unless a caller assigns null through the public setter.
        /// </summary>
        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();
        public ObservableCollection<Stage> _stages { get; set; } = new ObservableCollection<Stage>();
        public ObservableCollection<LeadSource> _leadsources { get; set; } = new ObservableCollection<LeadSource>();
        public ObservableCollection<LeadStatus> _leadstatuses { get; set; } = new ObservableCollection<LeadStatus>();
        public ObservableCollection<PotentialStatus> _potentialstatuses { get; set; } = new ObservableCollection<PotentialStatus>();
        public ObservableCollection<custTypeEnumStrings> _customertypes { get; set; } = new ObservableCollection<custTypeEnumStrings>();
        public ObservableCollection<HierarchyDefinitions> _hierarchyDefs { get; set; } = new ObservableCollection<HierarchyDefinitions>();
        public ObservableCollection<Groups> _groupDefs { get; set; } = new ObservableCollection<Groups>();
        public ObservableCollection<MiniUser> UsersL { get; set; } = new ObservableCollection<MiniUser>();
        /// <summary>
        /// Row and batch menu items start empty; the teardown methods clear both.
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public List<DropDownMenuItem> batchItems = new List<DropDownMenuItem>();
        /// <summary>
        /// Page-size choices, where ID and Text hold the same numeric string, for example "20" and
        /// "20".
        /// </summary>
        List<Filter> rowFilterData = new List<Filter>() {
            new Filter() { ID= "10", Text = "10" },
            new Filter() { ID= "15", Text = "15" },
            new Filter() { ID= "20", Text = "20" },
            new Filter() { ID= "30", Text = "30" },
            new Filter() { ID= "40", Text = "40" },
        };
        /// <summary>
        /// Quick-view entries start empty and are cleared on teardown like the other lists.
        /// </summary>
        public List<Filter> quickViewData = new List<Filter>();
        /// <summary>
        /// Data and DataColumn both use the Ids data1 to data4, so an Id alone does not tell which
        /// list an item came from.
        /// </summary>
        public List<ListData> Data = new List<ListData>() {
            new ListData() { Class = "data", Text = "Print", Id = "data1" },
            new ListData() { Class = "data", Text = "Save As", Id = "data2" },
            new ListData() { Class = "data", Text = "Update Folder", Id = "data3" },
            new ListData() { Class = "data", Text = "Reply", Id = "data4" }
        };
        public List<ListData> DataColumn = new List<ListData>() {
              new ListData() { Class = "data", Text = "Column1", Id = "data1" },
              new ListData() { Class = "data", Text = "Column2", Id = "data2" },
              new ListData() { Class = "data", Text = "Column3", Id = "data3" },
              new ListData() { Class = "data", Text = "Column4", Id = "data4" }
        };
        /// <summary>
        /// Starts true; nothing in this part of the class sets it to false.
        /// </summary>
        public bool InitialRender = true;
        public bool IsExcelVisible { get; set; } = true;
        public bool IsPrintVisible { get; set; } = true;
     

        /// <summary>
        /// Names the single field, PostalName, that the search uses.
        /// </summary>
        string[] search = new[]
        {
            "PostalName",
        };

        /// <summary>
        /// One list holds the renameFieldsDatasRet type and the other holds renameFieldsDataRet,
        /// which differ by one letter.
        /// </summary>
        public List<renameFieldsDatasRet> allRenameFields = new List<renameFieldsDatasRet>();
        public List<renameFieldsDataRet> allRenameFieldsVis = new List<renameFieldsDataRet>();

        /// <summary>
        /// Message texts for a restore that succeeds or fails.
        /// </summary>
        private string ToastContent { get; set; } = "Succesfully restored selected items";
        private string ToastContent2 { get; set; } = "Failed to restore selected items";
        private bool shouldClose = true;

        /// <summary>
        /// Paging starts on page 1 with maxResults rows per page.
        /// </summary>
        private int currentPage = 1;
        /// <summary>
        /// Defaults are computed once, when the component is created: from one year before that
        /// moment up to one day after it. An instance created at noon on a given day ends at noon
        /// on the next day.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);
        /// <summary>
        /// Holds the page numbers shown in the pager.
        /// </summary>
        public List<int> pages = new List<int>(); //pages to display
		private string target { get; set; } = "#container";

        private int maxResults = 10;
        private string searchText = "";


        /// <summary>
        /// Starts true; nothing in this part of the class changes it.
        /// </summary>
        private bool butdis = true;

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
        /// Runs the full teardown. It awaits disposal of JSscreen first, then empties every
        /// collection, then disposes ObjectReference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            // Guarded because JSscreen may not be set if teardown runs before it has been
            // assigned.
            if (JSscreen != null)
            {
                await JSscreen.DisposeAsync();
            }
            if (GridData != null)
            {
                GridData.Clear();
            }
            // These fields are not checked for null because they are initialised where they are
            // declared.
            _hierarchyDefs.Clear();
            _groupDefs.Clear();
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
            // The fixed option lists are emptied too, so the instance cannot be reused after
            // teardown.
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
            // The inner ?. repeats the outer null check, so either one alone is enough to skip a
            // null reference.
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Clears the same fields in the same order as DisposeAsync but leaves JSscreen alone. It
        /// contains no await, so all of its work runs synchronously.
        /// </summary>
        public async void Dispose()
        {
            // Guarded because GridData may still be null if teardown runs before it is loaded.
            if (GridData != null)
            {
                GridData.Clear();
            }
            _hierarchyDefs.Clear();
            _groupDefs.Clear();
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
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
