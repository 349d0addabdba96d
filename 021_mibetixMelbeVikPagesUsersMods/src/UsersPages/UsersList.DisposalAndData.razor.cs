/*
 * Holds the disposal logic and the field state of the UsersList component. On disposal it empties
 * each collection the component keeps and releases its JS module and object reference. The rest of
 * the fields seed that state: a default date range, page-size and yes/no choices for dropdowns,
 * fixed menu entries, and paging and search settings.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.MelbeVik.TimeSheetCard;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages
{
    public partial class UsersList : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Disposes JSscreen first, then empties every collection, then disposes ObjectReference
        /// last. Collections that may be null are checked before clearing. The others, such as
        /// _hierarchyDefs and UsersL, are cleared directly and rely on still holding the instances
        /// they were given at declaration.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JSscreen != null)
            {
                // Releasing the JS object is done only here, in the async path, because it needs
                // an await.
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
            _userTeams.Clear();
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
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Clears the same collections in the same order as DisposeAsync but leaves JSscreen
        /// untouched, so the JS object is released only when DisposeAsync runs.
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
            _userTeams.Clear();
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
                ObjectReference?.Dispose();
        }

        private string modName = "ProfileData";
        public ObservableCollection<Users_Teams> _userTeams { get; set; } = new ObservableCollection<Users_Teams>();
        public ObservableCollection<HierarchyDefinitions> _hierarchyDefs { get; set; } = new ObservableCollection<HierarchyDefinitions>();

        public ObservableCollection<MiniUser> UsersL { get; set; } = new ObservableCollection<MiniUser>();
        /// <summary>
        /// The default range runs from one year before the component is created to one day after
        /// it. Entries stamped later on the current day therefore still fall inside the range.
        /// </summary>
        public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
        public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(+1);
        private int maxResults = 10;
        private string searchText = "";
        public bool IsExcelVisible { get; set; } = true;

        public bool IsPrintVisible { get; set; } = true;

        /// <summary>
        /// Stored as a CSS id selector string, with the leading '#'.
        /// </summary>
        private string target { get; set; } = "#container";

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public List<DropDownMenuItem> batchItems = new List<DropDownMenuItem>();

        /// <summary>
        /// Page-size choices are kept as strings, with ID and Text equal, for example "20" and
        /// "20". Any numeric use of a choice needs a parse.
        /// </summary>
        private List<Filter> rowFilterData = new List<Filter>
    {
        new Filter() { ID = "10", Text = "10" },
        new Filter() { ID = "15", Text = "15" },
        new Filter() { ID = "20", Text = "20" },
        new Filter() { ID = "30", Text = "30" },
        new Filter() { ID = "40", Text = "40" }
    };

        /// <summary>
        /// Maps the labels Yes and No to true and false. BVal is nullable, though both entries here
        /// set a value.
        /// </summary>
        private List<BoolFilter> rowBoolFilterData = new List<BoolFilter>
    {
        new BoolFilter() { BVal = true, Text = "Yes" },
        new BoolFilter() { BVal = false, Text = "No" }
    };


        public List<Filter> quickViewData = new List<Filter>();
        /// <summary>
        /// Every entry shares the Class "data". The Ids data1 to data4 are reused in DataColumn
        /// below, so an Id alone does not tell which list an item came from.
        /// </summary>
        public List<ListData> Data = new List<ListData> {
        new ListData() { Class = "data", Text = "Print", Id = "data1" },
        new ListData() { Class = "data", Text = "Save As", Id = "data2" },
        new ListData() { Class = "data", Text = "Update Folder", Id = "data3" },
        new ListData() { Class = "data", Text = "Reply", Id = "data4" },
      };
        public List<ListData> DataColumn = new List<ListData> {
        new ListData() { Class = "data", Text = "Column1", Id = "data1" },
        new ListData() { Class = "data", Text = "Column2", Id = "data2" },
        new ListData() { Class = "data", Text = "Column3", Id = "data3" },
        new ListData() { Class = "data", Text = "Column4", Id = "data4" },
      };

        /// <summary>
        /// Names the single field that search applies to.
        /// </summary>
        private string[] search = new string[] { "PostalName" };

        public List<renameFieldsDatasRet> allRenameFields = new();

        public List<renameFieldsDataRet> allRenameFieldsVis = new();

        /// <summary>
        /// Plain holder pairing an ID string with its display Text.
        /// </summary>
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



        private bool shouldClose = true;

        /// <summary>
        /// Paging is one-based, so the first page is 1, not 0.
        /// </summary>
        private int currentPage = 1;
        public List<int> pages = new List<int>();

        private bool butdis = true;

        /// <summary>
        /// Plain holder for a menu entry's display text, id and CSS class.
        /// </summary>
        public class ListData
        {
            public string Text { get; set; }
            public string Id { get; set; }
            public string Class { get; set; }
        }

        public bool InitialRender = true;

    }
}
