using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using System.Linq.Expressions;
using Action = System.Action;
using mibetix.Administration.AdminPages;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.Purchasing.SupplierPages
{
#if false // built once: SuppliersList.razor.cs gives the route
    [Route("/Purchasing/SupplierPages/SuppliersList")]
#endif
    public partial class SuppliersList : ComponentBase, IDisposable, IAsyncDisposable
    {

#if false // built once: SuppliersList.DisposalAndFields.razor.cs has the fuller DisposeAsync and Filter
        /// <summary>
        /// Nothing is awaited or released here. The page implements both IDisposable and
        /// IAsyncDisposable, so any cleanup added later needs to go in both paths or be shared
        /// between them.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
        }
#endif
        [Inject] IJSRuntime JS { get; set; } = default!;

        public bool visibility = false;

        public String? CCostPrimarySort;
        bool arePrimaryFiltersOn = false;

        public string CCostFooterStyle = "font-weight: bold; color: red;";
        public class ExtCustomerStatus
        {
            public string ID { get; set; }
            public string Text { get; set; }
        }

        public class ExtUsers
        {
            public int ID { get; set; }
            public string Text { get; set; }
        }



        public class ExtReferenceType
        {
            public int ID { get; set; }
            public string Text { get; set; }
        }

#if false // built once: SuppliersList.DisposalAndFields.razor.cs has the same Filter
        public class Filter
        {
            public string ID { get; set; }
            public string Text { get; set; }
        }
#endif

        public class IKeyValue
        {
            public int ID { get; set; }
            public string Text { get; set; }
        }
        public class UserMem
        {
            public int? UserID { get; set; }
        }

#if false // built once: SuppliersList.RowsAndBatch (RowSel, RowDeSel) and .Search (DataBoundHandler) have the fuller handlers
        /// <summary>
        /// The selection state is read back from the grid only after _actionCompleted is set, so
        /// selection events raised while the grid is still loading or refreshing do not touch the
        /// toolbar.
        /// </summary>
        private async void RowSel(RowSelectEventArgs<mibetix.shared.ModelsEx.MiniCustomerSearch> obj)
        {
            if (_actionCompleted)
            {
                isselected = await mainDataGrid.IsRowSelected();
                await ManageToolbarItems(1);
            }
        }

        /// <summary>
        /// This uses the same _actionCompleted gate as RowSel, so selecting and deselecting leave
        /// the toolbar in the same state.
        /// </summary>
        private async void RowDeSel(RowDeselectEventArgs<mibetix.shared.ModelsEx.MiniCustomerSearch> obj)
        {
            if (_actionCompleted)
            {
                isselected = await mainDataGrid.IsRowSelected();
                await ManageToolbarItems(1);
            }
        }

        private async void DataBoundHandler()
        {
            await ManageToolbarItems(0);
        }
#endif
        /// <summary>
        /// The export and print buttons are updated when tbarItem is 0, which is the DataBound
        /// path, and when it is 1, which selection events pass. Both buttons are enabled only
        /// while at least one row is selected, for
        /// example 3 selected rows enables them and 0 disables them.
        /// </summary>
        private async Task ManageToolbarItems(int tbarItem)
        {
            // When CCg is 0 the toolbar handling is skipped altogether, the same as the quick view
            // and search boxes, which are not rendered in that state.
            if (CCg != 0)
            {
                int selected = await mainDataGrid.GetSelectedRecordsCountAsync();
                if (IsExcelVisible)
                {
                    if (tbarItem == 0 || tbarItem == 1)
                    {
                        // "ExcelExport" must match the Id given to the export toolbar item in
                        // BuildToolbarItems, or this call finds no item to enable.
                        await mainDataGrid.ToolbarModule.EnableItemsAsync(new[] { "ExcelExport" }, selected > 0);
                    }
                }

                if (IsPrintVisible)
                {
                    if (tbarItem == 0 || tbarItem == 1)
                    {
                        // "PrintButton" must match the Id given to the print toolbar item in
                        // BuildToolbarItems.
                        await mainDataGrid.ToolbarModule.EnableItemsAsync(new[] { "PrintButton" }, selected > 0);
                    }
                }

            }
        }

        /// <summary>
        /// These are the page-size choices for the filter popup, listed in display order. The ID is
        /// the value kept in rowVal, and "0" stands for All rather than a page of zero rows. Keep
        /// the IDs numeric strings, because the text is only for display.
        /// </summary>
        private async Task<List<Filter>> GetRowFilters()
        {
            List<Filter> pagesizes = new List<Filter>();

            Filter all = new Filter();
            all.ID = "0";
            all.Text = "All";

            pagesizes.Add(all);

            Filter second = new Filter();
            second.ID = "10";
            second.Text = "10";

            pagesizes.Add(second);

            Filter third = new Filter();
            third.ID = "25";
            third.Text = "25";

            pagesizes.Add(third);

            Filter fourth = new Filter();
            fourth.ID = "50";
            fourth.Text = "50";

            pagesizes.Add(fourth);

            Filter fifth = new Filter();
            fifth.ID = "100";
            fifth.Text = "100";

            pagesizes.Add(fifth);

            Filter sixth = new Filter();
            sixth.ID = "250";
            sixth.Text = "250";

            pagesizes.Add(sixth);

            Filter seventh = new Filter();
            seventh.ID = "500";
            seventh.Text = "500";

            pagesizes.Add(seventh);

            return pagesizes;

        }





#if false // left out: no caller; written against a service layer (TypesDataService, LookupDataService, PermissionCheckService, LocalStorage, ConstantString, the filter*Suppliers settings) that no part has
        /// <summary>
        /// Export works by switching the quick view to "3" and showing the spinner. If there is no
        /// grid data, nothing changes and no spinner appears.
        /// </summary>
        private async Task exportToExcel()
        {

            if (GridData == null) return;

            QuickViewVal = "3";
            // The quick view list is reloaded when it has no entry "3". Without that entry the
            // dropdown would hold a value that is not in its data source.
            if (!QuickViewData.Any(w => w.ID == "3"))
            {
                QuickViewData = await GetQuickView();
            }

            // The re-render has to happen before the spinner is shown, so the new quick view value
            // is on screen while the spinner overlays it.
            await InvokeAsync(StateHasChanged);
            await SpinnerObj.ShowAsync();

        }
#endif

        bool isFooter = false;
        bool isOhdisabled = false;
        bool isOhrisabled = false;
        bool isCrdisabled = false;

        // Settings
#if false // built once: SuppliersList.razor.cs declares these (and the fuller onChange)
        public bool arefiltersOn = false;
#endif
        public bool filtersOn = false;
#if false // built once: SuppliersList.razor.cs declares these (and the fuller onChange)
        public SfSwitch<bool> hasContract;
        public bool hasContractBool;
#endif
        public Filter rOParams { get; set; } = new Filter();
        public Filter rowFParams { get; set; } = new Filter();

        bool entitiesLoaded2 = false;
#if false // built once: SuppliersList.razor.cs declares these (and the fuller onChange)
        bool enableHasContract = false;
#endif
        int AddColumns2 = 0;
        public List<ExtCustomerStatus> colCA = new List<ExtCustomerStatus>();
        public List<ExtReferenceType> colRef = new List<ExtReferenceType>();
        public List<ExtUsers> colUsers = new List<ExtUsers>();


        public List<IKeyValue> accountStatus = new List<IKeyValue>();
        public List<IKeyValue> customerRef = new List<IKeyValue>();


        public ExtCustomerStatus? selectedStatus;
        public IKeyValue? selectedCRef;
        public ExtUsers? selectedUser;
#if false // built once: SuppliersList.razor.cs declares these (and the fuller onChange)
        public void onChange(RangePickerEventArgs<DateTime?> args)
        {

            StartValue = args.StartDate;
            EndValue = args.EndDate;

        }
#endif
        public class OD
        {
            public string Text { get; set; }
            public DateTime? ID { get; set; }
        }
        public class RO
        {
            public string Text { get; set; }
            public int ID { get; set; }
        }
        public class COBJ
        {
            public DateTime? StartDate { get; set; }
            public DateTime? EndDate { get; set; }
        }

        public List<OD> oDRangeV = new List<OD>();
        public List<RO> rOV = new List<RO>();

        public async Task QuickFiltering()
        {

        }
#if false // left out: no caller; written against a service layer (TypesDataService, LookupDataService, PermissionCheckService, LocalStorage, ConstantString, the filter*Suppliers settings) that no part has
        /// <summary>
        /// This resets every persisted list setting to its default and then reloads the data. Each
        /// key removed here must match the key used when the setting was saved, or the old value
        /// comes back on the next visit.
        /// </summary>
        public async Task reset()
        {

            LocalStorage.DeleteItemAsync("quickViewFieldSuppliers");
            LocalStorage.DeleteItemAsync("searchWordSuppliers");
            LocalStorage.DeleteItemAsync("rowPerPageFilterSuppliers");
            LocalStorage.DeleteItemAsync("pageFilterSuppliers");
            // The saved filter options are cleared only for users with supplier edit rights or the
            // Administrator role. Other users keep theirs through a reset.
            if (permissionsMethods.GetSupplierEditP() || Roles.Contains("Administrator"))
            {
                LocalStorage.DeleteItemAsync("edfiltersOptionsSuppliers");
            }
            LocalStorage.DeleteItemAsync("filterRowPerPageFilterSuppliers");
            LocalStorage.DeleteItemAsync("filterUsersSuppliers");
            LocalStorage.DeleteItemAsync("filterHierarchyRowPerPageFilterSuppliers");
            LocalStorage.DeleteItemAsync("filterContractRowPerPageFilterSuppliers");
            LocalStorage.DeleteItemAsync("filterDateRowPerPageFilterSuppliers");
            LocalStorage.DeleteItemAsync("filterStatusRowPerPageFilterSuppliers");
            LocalStorage.DeleteItemAsync("orderFilterQtSuppliers");
            LocalStorage.DeleteItemAsync("regionFilterQtSuppliers");
            LocalStorage.DeleteItemAsync("groupFilterQtSuppliers");
            LocalStorage.DeleteItemAsync("sortColumnReset");

            // The column chooser label is put back to its default text, after passing it through
            // the same rename and vocabulary lookup as the column headers.
            await columnChooser.SetPropertyAsync("Text", GetRenamedField("&nbsp;Column", null, regionalVocab, renameFields, "DefaultColumnName".ToString()));

            visibility = false;
            colB = true;
            await mainDataGrid.SetPropertyAsync("EnableAltRow", true);



            HierarchyVal = null;
            // The hierarchy dropdown exists only in the enterprise hierarchy layout, so it can be
            // null here and has to be checked before clearing.
            if (hierarchyFilterDD != null)
            {
                await hierarchyFilterDD.ClearAsync();
            }

            GroupVal = null;
            await groupFilterDD.ClearAsync();

            // The dropdown sources are rebuilt before the sort is applied, so the filter lists are
            // back to their defaults when the grid reloads.
            await ddlReset();

            // After a reset the list sorts by Last Updated, newest first. sortDescVal is kept in
            // step with the direction passed to the grid.
            ColumnSort = GetColName("Last Updated");

            sortDescVal = true;

            await mainDataGrid.SortByColumnAsync(ColumnSort, Syncfusion.Blazor.Grids.SortDirection.Descending, isMultipleSort);


            // The page re-renders with the cleared filters before the data load runs, so the
            // dropdowns show their defaults while the new data is fetched.
            await InvokeAsync(StateHasChanged);
            await loadGridData();

        }



        /// <summary>
        /// This rebuilds every filter dropdown source from the lookup services and puts each filter
        /// back to its "-- Clear Filter --" choice. It calls the type service several times, so it
        /// costs one round trip per lookup.
        /// </summary>
        public async Task ddlReset()
        {



            // The "Customer" permission model decides whether Inactive is offered as a status
            // choice below.
            var pModel = await PermissionCheckService.GetPermissionsByModel("Customer", currentUserID);

            AddColumns2 = 0;

            var typeEmp = await TypesDataService.GetTypesSearch(ConstantString.SupplierQuery);
            // The status type is found by a name containing "Status". If no type name matches, the
            // code falls back to fetching entity 46 directly, so result is not null when
            // GetEntitiesByType runs.
            var result = typeEmp.Where(w => w.TypeName.Contains("Status")).FirstOrDefault();

            result ??= await TypesDataService.GetEntity(46);

            var colCAPT = await TypesDataService.GetEntitiesByType(result.TypeID);

            // The status list is sorted by name and uses the name as both ID and text, so the
            // filter value is the status name itself.
            colCA = colCAPT.OrderBy(w => w.TypeName).Select(x => new ExtCustomerStatus
            {
                ID = x.TypeName,
                Text = x.TypeName
            }).ToList();

            // Fixed entries are inserted ahead of the sorted statuses. When the later "-- Clear
            // Filter --" insert is included, an editor with types A and B sees: Clear Filter,
            // Active, Inactive, A, B.
            colCA.Insert(0, new ExtCustomerStatus { ID = "Active", Text = "Active" });
            if (pModel.EditP || Roles.Contains("Administrator"))
            {
                colCA.Insert(1, new ExtCustomerStatus { ID = "Inactive", Text = "Inactive" });
            }

            typeEmp = await TypesDataService.GetTypesSearch(ConstantString.SupplierQuery);
            // The reference type is found by a name containing "Reference", with a fallback to
            // entity 31 when nothing matches.
            result = typeEmp.Where(w => w.TypeName.Contains("Reference")).FirstOrDefault();

            result ??= await TypesDataService.GetEntity(31);


            var colRefPT = await TypesDataService.GetEntitiesByType(result.TypeID);


            colRef = colRefPT.Select(x => new ExtReferenceType
            {
                ID = x.TypeID,
                Text = x.TypeName,
            }).ToList();

            // ID 100 is the "clear" choice in the reference list. It must not collide with a real
            // type ID coming from the service.
            colRef.Insert(0, new ExtReferenceType { ID = 100, Text = "-- Clear Filter --" });

            colUsers = await LookupDataService.GetUsers(ConstantString.LookupUsersQuery);

            // ID 100000 is the "clear" choice for users. It is placed first so it is the top
            // option.
            colUsers.Insert(0, new ExtUsers { ID = 100000, Text = "-- Clear Filter --" });


            // The cascading dropdowns are refreshed after the status, reference and user lists are
            // rebuilt and before the fixed enum lists are set.
            await ManageCascadingDropDowns();

            // These choices map straight to AccountStatusEnum values. None is used as "clear", so
            // adding an enum member means adding a row here.
            accountStatus = new List<IKeyValue>() {

        new IKeyValue { ID = (int) AccountStatusEnum.None, Text = "-- Clear Filter --" },
        new IKeyValue { ID = (int) AccountStatusEnum.PostCredit,Text = "Post Credit Status" },
        new IKeyValue { ID = (int) AccountStatusEnum.Lead, Text = "Lead Status" },
        new IKeyValue { ID = (int) AccountStatusEnum.Account, Text = "Account Status" },
        new IKeyValue { ID = (int) AccountStatusEnum.New, Text = "New Status" },
        new IKeyValue { ID = (int) AccountStatusEnum.Warning, Text = "Warning Status" },
        new IKeyValue { ID = (int) AccountStatusEnum.Prospect, Text = "Prospect Status" },
        new IKeyValue { ID = (int) AccountStatusEnum.Dunning, Text = "Dunning Status" },
        new IKeyValue { ID = (int) AccountStatusEnum.Ledger, Text = "Ledger Status" },
        new IKeyValue { ID = (int) AccountStatusEnum.Warned, Text = "Warned Status"} };


            // CustomerRefEnum.None is likewise the "clear" entry of the reference-status list.
            customerRef = new List<IKeyValue>() { new IKeyValue { ID = (int)CustomerRefEnum.None, Text = "-- Clear Filter --" },

            new IKeyValue { ID = (int)CustomerRefEnum.External,Text = "External Reference Status" },
            new IKeyValue { ID = (int)CustomerRefEnum.Tax, Text = "Tax Reference Status" },
            new IKeyValue { ID = (int)CustomerRefEnum.Internal, Text = "Internal Reference Status" },
            new IKeyValue { ID = (int)CustomerRefEnum.Supplier, Text = "Supplier Reference Status" }
            };


            // rOParams is reset to the same "100" clear choice that GetCost builds, so the cost
            // filter shows as cleared.
            rOParams.ID = "100";
            rOParams.Text = "-- Clear Filter --";
            // This insert runs after the Active and Inactive inserts, so "-- Clear Filter --" ends
            // up at index 0 and the earlier entries each move down one place.
            colCA.Insert(0, new ExtCustomerStatus { ID = "100", Text = "-- Clear Filter --" });

            TrueFalse = false;


            enableHasContract = false;

            // A null ID is what marks the "clear" date choice, which matches how GetDates selects
            // oDV.
            oDV.ID = null;
            oDV.Text = "-- Clear Filter --";

            await InvokeAsync(StateHasChanged);

        }




        /// <summary>
        /// This copies the persisted filter values into the bound fields. Each value is applied
        /// only when it was stored, so a missing value leaves the current default in place.
        /// </summary>
        public async Task st()
        {

            await InvokeAsync(StateHasChanged);

            // The live selections are copied into the fields that are sent with a search: page
            // size, date choice, status and reference lists, and contract mode.
            FilterRowPerPage = rowFParams.ID;
            OtherDate = oDV.ID;

            StatusL = colCA;
            RefL = colRef;


            FilterContractRowPerPage = GetMenuData(TrueFalse);

            // The ID -1 "Select All" entry leads the payment-terms list. The IDs are not in
            // display order, and EOM uses 23, so these numbers are matched by ID and not by
            // position.
            selectedTermsL = new List<IKeyValue>
            {
                new IKeyValue() { ID = -1, Text = "Select All " },
                new IKeyValue() { ID = 23, Text = "EOM" },
                new IKeyValue() { ID = 1, Text = "Proforma" },
                new IKeyValue() { ID = 2, Text = "Prepayment" },
                new IKeyValue() { ID = 3, Text = "8 Days" },
                new IKeyValue() { ID = 4, Text = "14 Days" },
                new IKeyValue() { ID = 5, Text = "20 Days" },
                new IKeyValue() { ID = 6, Text = "30 Days" },
                new IKeyValue() { ID = 7, Text = "60 Days" },
                new IKeyValue() { ID = 8, Text = "90 Days" },
                new IKeyValue() { ID = 9, Text = "120 Days" },
                new IKeyValue() { ID = 10, Text = "150 Days" },
                new IKeyValue() { ID = 11, Text = "180 Days" },
                new IKeyValue() { ID = 12, Text = "210 Days" },
                new IKeyValue() { ID = 13, Text = "240 Days" },
                new IKeyValue() { ID = 14, Text = "270 Days" },
                new IKeyValue() { ID = 15, Text = "300 Days" },
                new IKeyValue() { ID = 16, Text = "330 Days" },
                new IKeyValue() { ID = 17, Text = "360 Days" },
                new IKeyValue() { ID = 19, Text = "5√∑10 EOM" },
                new IKeyValue() { ID = 20, Text = "7√∑10 EOM" },
                new IKeyValue() { ID = 21, Text = "7√∑15 EOM" },
                new IKeyValue() { ID = 22, Text = "Custom" }
            };

            if (filterUsersSuppliers != null)
            {
                rowUserVal = filterUsersSuppliers;
            }

            if (filterCreditSuppliers != null)
            {
                rowCreditVal = filterCreditSuppliers;
            }

            if (filterRegionsSuppliers != null)
            {
                rowRegionVal = filterRegionsSuppliers;
                // The region multiselect is ticked one stored value at a time, so the checkbox
                // popup shows the saved regions as well as holding them in rowRegionVal.
                for (int i = 0; i < rowRegionVal.Length; i++)
                {

                    _ = await rowFilterRegions.CheckItemAsync(rowRegionVal[i].ToString());

                }
            }

            if (filterGroupsSuppliers != null)
            {
                GroupVal = filterGroupsSuppliers;
            }

            if (filterHierarchySuppliers != null)
            {
                HierarchyVal = filterHierarchySuppliers;

            }


            if (filterWebOnlySuppliers != null)
            {
                WebStatus = filterWebOnlySuppliers;
            }

            // The null check already excludes null, so the ?? false fallback is never reached
            // here.
            if (filterBudgetHoldersCheckBoxSuppliers != null)
            {
                OHS = filterBudgetHoldersCheckBoxSuppliers ?? false;
            }

            if (filterIncludeNAsCBoxSuppliers != null)
            {
                INAC = filterIncludeNAsCBoxSuppliers ?? false;
            }

            if (filterCreditSuppliers != null)
            {
                rowCreditVal = filterCreditSuppliers;
            }

            if (filterTermsSuppliers != null)
            {
                rowTermsVal = filterTermsSuppliers;
            }




            // These casts unwrap nullable stored flags, and they run only once the null check has
            // passed.
            if (filterContractSuppliers != null)
            {
                hasContractBool = (bool)filterContractSuppliers;
            }

            if (filterHasContractSuppliers != null)
            {
                enableHasContract = (bool)filterHasContractSuppliers;
            }


        }
#endif

#if false // built once: SuppliersList.StartAndColumns.razor.cs has the fuller onComplete
        /// <summary>
        /// After every grid action completes, the selection state is read again and passed to the
        /// toolbar, without the _actionCompleted gate that the row events use.
        /// </summary>
        public async void onComplete(ActionEventArgs<MiniCustomerSearch> args)
        {

            isselected = await mainDataGrid.IsRowSelected();
            await ManageToolbarItems(1);



        }
#endif


#if false // left out: no caller; written against a service layer (TypesDataService, LookupDataService, PermissionCheckService, LocalStorage, ConstantString, the filter*Suppliers settings) that no part has
        /// <summary>
        /// The date options are appended to colCSDV, not rebuilt from scratch, so each call adds
        /// another full set to whatever the list already holds.
        /// </summary>
        public async Task<List<OD>> GetDates()
        {
            // The null-ID "-- Clear Filter --" entry is always added, so the lookup at the end
            // finds it for oDV.
            colCSDV.Add(new OD { ID = null, Text = "-- Clear Filter --" });

            // Today and Yesterday are UTC calendar dates, so near midnight they can differ from
            // the user's local day.
            colCSDV.Add(new OD { ID = System.DateTime.UtcNow.Date, Text = "Today" });



            colCSDV.Add(new OD { ID = System.DateTime.UtcNow.Date.AddDays(-1), Text = "Yesterday" });

            // The week, month, quarter and year starts below are computed from local time and then
            // labelled UTC with SpecifyKind. That relabels the value and does not convert it, so
            // the clock time is kept as it was.
            colCSDV.Add(new OD { ID = DateTime.SpecifyKind(DateTime.Now.InternationalFirstDayOfWeek(), DateTimeKind.Utc), Text = "This Week" });
            colCSDV.Add(new OD { ID = DateTime.SpecifyKind(DateTime.Now.InternationalFirstDayOfLastWeek(), DateTimeKind.Utc), Text = "Last Week" });
            colCSDV.Add(new OD { ID = DateTime.SpecifyKind(DateTime.UtcNow.FirstDayOfMonth().Date, DateTimeKind.Utc), Text = "This Month" });
            colCSDV.Add(new OD { ID = DateTime.SpecifyKind(DateTime.Now.InternationalFirstDayOfLastMonth().Date, DateTimeKind.Utc), Text = "Last Month" });
            // The quarter number is ((month - 1) / 3) + 1 using integer division. For example,
            // August gives (7 / 3) + 1 = 3, and the start of that quarter is 1 July.
            colCSDV.Add(new OD { ID = DateTime.SpecifyKind(DateTime.Now.FirstDayOfSpecificQuarter(((DateTime.Now.Month - 1) / 3) + 1).Date, DateTimeKind.Utc), Text = "This Quarter" });
            colCSDV.Add(new OD { ID = DateTime.SpecifyKind(DateTime.Now.FirstDayOfSpecificYear().Date, DateTimeKind.Utc), Text = "This Year" });
            // Last quarter is the start of the current quarter minus 3 months. With the August
            // example that is 1 April, and in January it rolls back into October of the previous
            // year.
            colCSDV.Add(new OD { ID = DateTime.SpecifyKind(DateTime.Now.FirstDayOfSpecificQuarter(((DateTime.Now.Month - 1) / 3) + 1).AddMonths(-3).Date, DateTimeKind.Utc), Text = "Last Quarter" });
            // A day is subtracted before the year start is taken, then one year is removed. For
            // example, from 1 January 2025 that gives 1 January 2024.
            colCSDV.Add(new OD { ID = DateTime.SpecifyKind(DateTime.Now.Subtract(new TimeSpan(1, 0, 0, 0)).FirstDayOfSpecificYear().AddYears(-1).Date, DateTimeKind.Utc), Text = "Last Year" });



            // The rolling ranges count back from today's UTC date. For example, Last 30 Days from
            // 31 March starts on 1 March.
            colCSDV.Add(new OD { ID = DateTime.SpecifyKind(DateTime.UtcNow.Date.AddDays(-30), DateTimeKind.Utc), Text = "Last 30 Days" });
            colCSDV.Add(new OD { ID = DateTime.SpecifyKind(DateTime.UtcNow.Date.AddDays(-90), DateTimeKind.Utc), Text = "Last 90 Days" });
            colCSDV.Add(new OD { ID = DateTime.SpecifyKind(DateTime.UtcNow.Date.AddDays(-365), DateTimeKind.Utc), Text = "Last 365 Days" });
            // This is the same 30-day start shifted back one year. From 31 March 2025 that gives 1
            // March 2024.
            colCSDV.Add(new OD { ID = DateTime.SpecifyKind(DateTime.UtcNow.Date.AddDays(-30).AddYears(-1), DateTimeKind.Utc), Text = "30 Days Last Year" });
            colCSDV.Add(new OD { ID = DateTime.SpecifyKind(DateTime.UtcNow.Date.AddDays(-90).AddYears(-1), DateTimeKind.Utc), Text = "90 Days Last Year" });
            colCSDV.Add(new OD { ID = DateTime.SpecifyKind(DateTime.UtcNow.Date.AddYears(-1), DateTimeKind.Utc), Text = "Last 12 Months" });
            colCSDV.Add(new OD { ID = DateTime.SpecifyKind(DateTime.UtcNow.Date.AddMonths(-3), DateTimeKind.Utc), Text = "Last 3 Months" });


            // The null-ID entry is selected as the default. If it was not added, oDV is null, and
            // code that reads oDV.ID will see no object.
            oDV = colCSDV.FirstOrDefault(x => x.ID == null);

            return colCSDV;


        }
#endif
        /// <summary>
        /// ID 100 is the "clear" choice for the cost filter. rOParams is set to that choice here,
        /// which keeps it in step with ddlReset.
        /// </summary>
        public async Task<List<RO>> GetCost()
        {

            rOV = new List<RO>() {

        new RO { ID = 100, Text = "-- Clear Filter --" },
        new RO { ID = 0, Text = "Budget Holder" },
        new RO { ID = 1, Text = "Northwind Cost Centre" }};



            rOParams = rOV.Where(x => x.ID == 100).Select(x => new Filter { ID = x.ID.ToString(), Text = x.Text }).FirstOrDefault();


            return rOV;


        }


#if false // left out: no caller; written against a service layer (TypesDataService, LookupDataService, PermissionCheckService, LocalStorage, ConstantString, the filter*Suppliers settings) that no part has
        /// <summary>
        /// Print works the same way as export, but uses quick view "4". PrintTriggered is set
        /// before the data check, so it stays true even when there is no data and the method
        /// returns early.
        /// </summary>
        private async Task printExcel()
        {


            Console.WriteLine("e");

            PrintTriggered = true;

            if (GridData == null) return;

            QuickViewVal = "4";

            await InvokeAsync(StateHasChanged);
            await SpinnerObj.ShowAsync();

        }
#endif

        /// <summary>
        /// Every Open, Add and Close call uses a fixed sequence number that must stay the same from
        /// one render to the next for that call site. Helpers are wrapped in OpenRegion, which is
        /// why they can number their own frames from 0 without clashing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The subscription dialog is in the tree only while canshowSub is true. When it is
            // removed, the wrapSub reference keeps pointing at the old instance.
            if (canshowSub)
            {
                builder.OpenComponent<WrapperSubscriptionDialog>(0);
                builder.AddComponentParameter(1, "dialogClosed", new Action<bool>(wrapClose));
                builder.AddComponentReferenceCapture(2, value => wrapSub = (WrapperSubscriptionDialog)value);
                builder.CloseComponent();
            }

            // The toast, alert dialog and spinner are rendered before the data check, so they
            // exist while GridData is still loading. SpinnerObj is needed by export and print.
            builder.OpenComponent<SfToast>(3);
            builder.AddComponentParameter(4, "Title", "Info");
            builder.AddComponentParameter(5, "Timeout", 5000);
            builder.AddComponentParameter(6, "Icon", "e-meeting");
            builder.AddComponentParameter(7, "Content", ToastContent2);
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(builder2 =>
            {
                builder2.OpenComponent<ToastAnimationSettings>(9);
                builder2.AddComponentParameter(10, "ChildContent", (RenderFragment)(builder3 =>
                {
                    builder3.OpenComponent<ToastShowAnimationSettings>(11);
                    builder3.AddComponentParameter(12, "Effect", ToastEffect.FadeIn);
                    builder3.CloseComponent();
                    builder3.OpenComponent<ToastHideAnimationSettings>(14);
                    builder3.AddComponentParameter(15, "Effect", ToastEffect.FadeOut);
                    builder3.CloseComponent();
                }));
                builder2.CloseComponent();
                builder2.OpenComponent<ToastPosition>(17);
                builder2.AddComponentParameter(18, "X", "Right");
                builder2.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(19, value => ToastObj2 = (SfToast)value);
            builder.CloseComponent();

            builder.OpenComponent<AlertDialog>(21);
            builder.AddComponentParameter(22, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(23, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.OpenElement(25, "div");
            builder.AddMarkupContent(26, "<div id=\"containerT\"></div>");
            builder.OpenComponent<SfSpinner>(27);
            builder.AddComponentParameter(28, "Size", "80");
            builder.AddComponentParameter(29, "ZIndex", "6000");
            builder.AddComponentParameter(30, "CssClass", "e-spin-overlay overlaybg");
            builder.AddComponentParameter(31, "ChildContent", (RenderFragment)(builder2 =>
            {
                builder2.OpenComponent<SpinnerTemplates>(32);
                builder2.AddComponentParameter(33, "Template", (RenderFragment)(builder3 =>
                {
                    builder3.OpenComponent<CubeLoader>(34);
                    builder3.CloseComponent();
                }));
                builder2.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(35, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();
            builder.CloseElement();

            // isMobile depends only on the runtime OS. It picks the list layout over the grid,
            // together with windowWidth.
            bool isMobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();

            if (GridData != null)
            {
                if (!isMobile)
                {
                    builder.AddMarkupContent(36, "<h2 style=\"color: #212529;font-weight: 400;\">Suppliers</h2>");
                }
                else
                {
                    builder.AddMarkupContent(37, "<h3 style=\"color: #ffffff;font-weight: 400;\">Suppliers</h3>");
                }
            }

            // Until GridData is set, only the loader and the page style are rendered, and none of
            // the dialogs, pager or grid exist. Any code that uses mainDataGrid before data
            // arrives will find it unset.
            if (GridData == null)
            {
                builder.OpenComponent<CubeLoader>(38);
                builder.CloseComponent();
                // Sequence 1134 appears on two paths that never run in the same render, so reusing
                // it here does not confuse the diffing.
                builder.AddMarkupContent(1134, PageStyle);
                return;
            }

            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "style", "height:100vh;width:100%;");
            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "control-section screenwidth");
            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "style", "height:100%;");
            builder.AddAttribute(45, "class", "content-wrapper");
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "style", "height:100%;");

            // Each dialog is wrapped in cascading values that it reads by name: renameFields,
            // regionalVocab, selectedcont and currentCompanyLayoutInfo. The names must match the
            // CascadingParameter names inside the dialog.
            if (CanRenderDetails)
            {
                builder.OpenComponent<CascadingValue<List<mibetix.shared.ModelsCore.RenameField>>>(48);
                builder.AddComponentParameter(49, "Value", renameFields);
                builder.AddComponentParameter(50, "Name", "renameFields");
                builder.AddComponentParameter(51, "ChildContent", (RenderFragment)(builder2 =>
                {
                    builder2.OpenComponent<CascadingValue<List<mibetix.shared.ModelsAuthCore.RegionalVocab>>>(52);
                    builder2.AddComponentParameter(53, "Value", regionalVocab);
                    builder2.AddComponentParameter(54, "Name", "regionalVocab");
                    builder2.AddComponentParameter(55, "ChildContent", (RenderFragment)(builder3 =>
                    {
                        builder3.OpenComponent<CascadingValue<int>>(56);
                        builder3.AddComponentParameter(57, "Value", selectedCont);
                        builder3.AddComponentParameter(58, "Name", "selectedcont");
                        builder3.AddComponentParameter(59, "ChildContent", (RenderFragment)(builder4 =>
                        {
                            builder4.OpenComponent<CascadingValue<List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo>>>(60);
                            builder4.AddComponentParameter(61, "Value", currentCompanyLayoutInfo);
                            builder4.AddComponentParameter(62, "Name", "currentCompanyLayoutInfo");
                            builder4.AddComponentParameter(63, "ChildContent", (RenderFragment)(builder5 =>
                            {
                                builder5.OpenComponent<SuppliersDetails>(64);
                                builder5.AddComponentParameter(65, "callClones", new Action<bool, int?>(callClone));
                                builder5.AddComponentParameter(66, "callDeletes", new Action<bool, int?>(callDelete));
                                builder5.AddComponentParameter(67, "fieldUpdatedCascToList", new Action<bool>(ListRenameFieldsUpdate));
                                builder5.AddComponentParameter(68, "dialogClosed", new Action<int>(detailsDialogClosed));
                                builder5.AddComponentParameter(69, "dialogDisposed", new Action<bool>(canReopen));
                                builder5.AddComponentReferenceCapture(70, value => DetailsDialog = (SuppliersDetails)value);
                                builder5.CloseComponent();
                            }));
                            builder4.CloseComponent();
                        }));
                        builder3.CloseComponent();
                    }));
                    builder2.CloseComponent();
                }));
                builder.CloseComponent();
            }

            if (CanRenderCreate)
            {
                builder.OpenComponent<CascadingValue<List<mibetix.shared.ModelsCore.RenameField>>>(71);
                builder.AddComponentParameter(72, "Value", renameFields);
                builder.AddComponentParameter(73, "Name", "renameFields");
                builder.AddComponentParameter(74, "ChildContent", (RenderFragment)(builder2 =>
                {
                    builder2.OpenComponent<CascadingValue<List<mibetix.shared.ModelsAuthCore.RegionalVocab>>>(75);
                    builder2.AddComponentParameter(76, "Value", regionalVocab);
                    builder2.AddComponentParameter(77, "Name", "regionalVocab");
                    builder2.AddComponentParameter(78, "ChildContent", (RenderFragment)(builder3 =>
                    {
                        builder3.OpenComponent<SuppliersCreate>(79);
                        builder3.AddComponentParameter(80, "profileData", profileData);
                        builder3.AddComponentParameter(81, "contactCreated", new Action<bool, mibetix.shared.ModelsCore.Customers>(contactCreated));
                        builder3.AddComponentParameter(82, "dialogClosed", new Action<bool>(detailsCreateDialogClosed));
                        builder3.AddComponentParameter(83, "dialogDisposed", new Action<bool>(canReopenCreate));
                        builder3.AddComponentReferenceCapture(84, value => CreateDialog = (SuppliersCreate)value);
                        builder3.CloseComponent();
                    }));
                    builder2.CloseComponent();
                }));
                builder.CloseComponent();
            }

            // Delete and clone both receive the current selectedConts as the cascading value
            // "selectedConts", so they act on whatever rows are selected when they render.
            if (CanRenderDelete)
            {
                builder.OpenComponent<CascadingValue<List<MiniCustomerSearch>>>(85);
                builder.AddComponentParameter(86, "Value", selectedConts);
                builder.AddComponentParameter(87, "Name", "selectedConts");
                builder.AddComponentParameter(88, "ChildContent", (RenderFragment)(builder2 =>
                {
                    builder2.OpenComponent<SuppliersDelete>(89);
                    builder2.AddComponentParameter(90, "dialogClosed", new Action<List<MiniCustomerSearch>>(deleteDialogClosed));
                    builder2.AddComponentReferenceCapture(91, value => DeleteDialog = (SuppliersDelete)value);
                    builder2.CloseComponent();
                }));
                builder.CloseComponent();
            }

            if (CanRenderClone)
            {
                builder.OpenComponent<CascadingValue<List<MiniCustomerSearch>>>(92);
                builder.AddComponentParameter(93, "Value", selectedConts);
                builder.AddComponentParameter(94, "Name", "selectedConts");
                builder.AddComponentParameter(95, "ChildContent", (RenderFragment)(builder2 =>
                {
                    builder2.OpenComponent<SuppliersClone>(96);
                    builder2.AddComponentParameter(97, "dialogClosed", new Action<bool>(cloneDialogClosed));
                    builder2.AddComponentReferenceCapture(98, value => CloneDialog = (SuppliersClone)value);
                    builder2.CloseComponent();
                }));
                builder.CloseComponent();
            }

            builder.OpenElement(99, "div");
            builder.AddAttribute(100, "style", (isMobile ? "margin-bottom: 0px;width: 98vw;margin-left: -9px;" : "margin-bottom: 20px;width: 98vw;margin-left: -9px;") + " ");
            builder.AddAttribute(101, "class", "row");
            builder.OpenElement(102, "div");
            builder.AddAttribute(103, "class", "col-1");
            builder.AddAttribute(104, "style", "min-width:300px");
            // The New button is shown only to users with supplier create permission. The
            // empty-list template offers its own create button, which captures the same newButton
            // reference.
            if (permissionsMethods.GetSupplierNewP())
            {
                builder.OpenComponent<SfButton>(105);
                builder.AddComponentParameter(106, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, newEntity));
                builder.AddComponentParameter(107, "Disabled", newDisabled);
                builder.AddComponentParameter(108, "Content", "New");
                builder.AddComponentParameter(109, "CssClass", "e-success e-large mr-2");
                builder.AddComponentParameter(110, "IsPrimary", true);
                builder.AddComponentReferenceCapture(111, value => newButton = (SfButton)value);
                builder.CloseComponent();
            }
            if (CCg != 0)
            {
                builder.OpenComponent<SfDropDownList<string, Filter>>(112);
                builder.AddComponentParameter(113, "EnableVirtualization", false);
                // Different IDs for mobile and desktop select different colours from PageStyle:
                // white for QuickView and dark for QuickView2.
                builder.AddComponentParameter(114, "ID", isMobile ? "QuickView" : "QuickView2");
                builder.AddComponentParameter(115, "Width", "150px");
                builder.AddComponentParameter(116, "Placeholder", "Quick View");
                builder.AddComponentParameter(117, "DataSource", quickViewData);
                builder.AddComponentParameter(118, "Value", QuickViewVal);
                builder.AddComponentParameter(119, "ValueChanged", EventCallback.Factory.Create<string>(this, value => QuickViewVal = value));
                builder.AddComponentParameter(120, "ValueExpression", (Expression<Func<string>>)(() => QuickViewVal));
                builder.AddComponentParameter(121, "ChildContent", (RenderFragment)(builder2 =>
                {
                    builder2.OpenComponent<DropDownListEvents<string, Filter>>(122);
                    builder2.AddComponentParameter(123, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Filter>>(this, quickViewChange));
                    builder2.CloseComponent();
                    builder2.OpenComponent<DropDownListFieldSettings>(125);
                    builder2.AddComponentParameter(126, "Value", "ID");
                    builder2.AddComponentParameter(127, "Text", "Text");
                    builder2.CloseComponent();
                }));
                builder.AddComponentReferenceCapture(128, value => QuickViewDD = (SfDropDownList<string, Filter>)value);
                builder.CloseComponent();
            }
            builder.CloseElement();

            // Desktop layout means not mobile and wider than 767px, the same breakpoint as the
            // media queries in PageStyle. The same test decides between grid and list below.
            if (!isMobile && windowWidth > 767)
            {
                builder.OpenElement(129, "div");
                builder.AddAttribute(130, "class", "col text-right " + (menuState ? "pageGapOpen" : "pageGapClosed"));
                builder.AddAttribute(131, "style", "min-width:300px;");
                builder.OpenRegion(132);
                AddDesktopPager(builder);
                builder.CloseRegion();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(180, "div");
                builder.AddAttribute(181, "class", "col text-left");
                builder.AddAttribute(182, "style", "min-width:300px; margin-right:0px;margin-left: 15px;");
                builder.OpenElement(183, "div");
                builder.AddAttribute(184, "class", "row");
                // The mobile search row appears only when there is at least part of a page. The
                // arrows need more than one page.
                if (noPages > decimal.Zero)
                {
                    builder.OpenElement(185, "div");
                    builder.AddAttribute(186, "class", "col");
                    builder.AddAttribute(187, "style", "justify-content:right; text-align:right");
                    if (CCg != 0)
                    {
                        builder.OpenElement(188, "div");
                        builder.AddAttribute(189, "class", "row");
                        builder.AddAttribute(190, "style", "color:white");
                        builder.OpenElement(191, "div");
                        builder.OpenRegion(192);
                        AddSearchBox(builder, "116px", "", "SearchOperationsDDDCsm");
                        builder.CloseRegion();
                        builder.CloseElement();
                        builder.OpenElement(205, "div");
                        builder.AddAttribute(206, "title", "Search using entered text");
                        builder.OpenRegion(207);
                        AddSearchButton(builder);
                        builder.CloseRegion();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                if (noPages > decimal.One)
                {
                    builder.OpenElement(213, "div");
                    builder.AddAttribute(214, "class", "pager-display mb-2");
                    // On page 1 the back arrow has no handler, which also leaves it without the
                    // primary style.
                    if (currentPage == 1)
                    {
                        AddPagerButton(builder, 215, "e-round e-flat", "fas fa-chevron-left custIconSize", null);
                    }
                    else
                    {
                        AddPagerButton(builder, 219, "e-round e-outline", "fas fa-chevron-left custIconSize", MoveBack);
                    }
                    builder.OpenElement(225, "span");
                    builder.AddAttribute(226, "class", "ml-2 mr-2");
                    builder.AddAttribute(227, "style", "color:white");
                    builder.AddContent(228, currentPage);
                    builder.AddContent(229, " / ");
                    builder.AddContent(230, noPages);
                    builder.CloseElement();
                    // noPages is a decimal, so currentPage is cast before the comparison. The
                    // forward arrow is active only while currentPage is below noPages, for example
                    // page 2 of 2.5 still moves on.
                    if (!(currentPage >= noPages))
                    {
                        AddPagerButton(builder, 231, "e-round e-outline", "fas fa-chevron-right custIconSize", MoveNext);
                    }
                    else
                    {
                        AddPagerButton(builder, 237, "e-round e-outline", "fas fa-chevron-right custIconSize", null);
                    }
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(242, "div");
            builder.AddAttribute(243, "class", menuState && !isMobile && windowWidth > 767 ? "gridWidthDynamicMenu" : "gridWidthDynamicFull");
            builder.AddAttribute(244, "style", "height:100%; min-height:100px");
            // Nothing is placed in the grid area until CanRender is true, even though GridData is
            // already set.
            if (CanRender)
            {
                if (!isMobile && windowWidth > 767)
                {
                    BuildGrid(builder);
                }
                else
                {
                    BuildList(builder);
                }
            }
            builder.CloseElement();

            // The desktop pager is drawn a second time below the grid, each copy inside its own
            // region, so the two can share the helper's sequence numbers.
            if (!isMobile && windowWidth > 767)
            {
                builder.OpenElement(1076, "div");
                builder.AddAttribute(1077, "style", "margin-top: 10px; width: 98vw;");
                builder.AddAttribute(1078, "class", "row");
                builder.OpenElement(1079, "div");
                builder.AddAttribute(1080, "class", "col text-right " + (menuState ? "pageGapOpen" : "pageGapClosed"));
                builder.AddAttribute(1081, "style", "min-width:300px;");
                builder.OpenRegion(1082);
                AddDesktopPager(builder);
                builder.CloseRegion();
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(1134, PageStyle);
        }

        /// <summary>
        /// The grid's built-in paging is turned off, and paging is handled by the page's own pager
        /// over GridData.
        /// </summary>
        private void BuildGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfGrid<MiniCustomerSearch>>(245);
            builder.AddComponentParameter(246, "ID", "AppDGSupplier");
            builder.AddComponentParameter(247, "AllowSorting", true);
            builder.AddComponentParameter(248, "AllowMultiSorting", true);
            builder.AddComponentParameter(249, "PrintMode", PrintMode.AllPages);
            builder.AddComponentParameter(250, "GridLines", GridLine.Both);
            builder.AddComponentParameter(251, "AllowExcelExport", true);
            builder.AddComponentParameter(252, "AllowPaging", false);
            builder.AddComponentParameter(253, "DataSource", GridData);
            builder.AddComponentParameter(254, "Height", "100%");
            builder.AddComponentParameter(255, "AllowResizing", true);
            builder.AddComponentParameter(256, "AllowFiltering", false);
            builder.AddComponentParameter(257, "AllowGrouping", false);
            builder.AddComponentParameter(258, "AllowPdfExport", false);
            builder.AddComponentParameter(259, "AllowReordering", false);
            builder.AddComponentParameter(260, "EnableAltRow", true);
            builder.AddComponentParameter(261, "AllowSelection", true);
            builder.AddComponentParameter(262, "ChildContent", (RenderFragment)(builder2 =>
            {
                builder2.OpenComponent<GridTemplates>(263);
                builder2.AddComponentParameter(264, "EmptyRecordTemplate", (RenderFragment<EmptyRecordTemplateContext>)(context => builder3 =>
                {
                    // The empty message waits for QuickViewVal and hasRendered, so a blank grid
                    // during the first render does not flash "No records".
                    if (QuickViewVal != null && hasRendered)
                    {
                        // Quick view "0" together with CCg equal to 0 shows the first-supplier
                        // prompt. Any other empty result shows the plain "No records returned".
                        if (QuickViewVal != "0")
                        {
                            builder3.AddMarkupContent(265, "<div id=\"nodata\" style=\"text-align: left; font-size: medium;\" class=\"mb-3\">No records returned</div>");
                        }
                        else if (GridData != null && CCg == 0)
                        {
                            builder3.OpenElement(266, "div");
                            builder3.AddAttribute(267, "class", "mt-4");
                            builder3.AddAttribute(268, "style", "text-align:center");
                            builder3.AddMarkupContent(269, "<div id=\"nodata\"><h2 style=\"color:white;text-align: center;font-weight: 400;\">Manage Suppliers!</h2></div> ");
                            builder3.AddMarkupContent(270, "<div id=\"nodata\" style=\"color:white;text-align: center; font-size: medium;\" class=\"mb-3\">Create your first supplier and start generating quote requests.</div> ");
                            builder3.OpenRegion(271);
                            AddCreateSupplierButton(builder3);
                            builder3.CloseRegion();
                            builder3.CloseElement();
                        }
                        else
                        {
                            builder3.AddMarkupContent(279, "<div id=\"nodata\" style=\"text-align: left; font-size: medium;\" class=\"mb-3\">No records returned</div>");
                        }
                    }
                }));
                builder2.CloseComponent();

                builder2.OpenComponent<GridColumnChooserSettings>(281);
                builder2.AddComponentParameter(282, "Operator", Syncfusion.Blazor.Operator.Contains);
                builder2.CloseComponent();

                builder2.OpenComponent<GridEvents<MiniCustomerSearch>>(284);
                builder2.AddComponentParameter(285, "OnActionComplete", EventCallback.Factory.Create<ActionEventArgs<MiniCustomerSearch>>(this, onComplete));
                // RowSelecting goes to TriggerOpenB, which runs before the selection is applied.
                // RowSelected and RowDeselected run after it.
                builder2.AddComponentParameter(286, "RowSelecting", EventCallback.Factory.Create<RowSelectingEventArgs<MiniCustomerSearch>>(this, TriggerOpenB));
                builder2.AddComponentParameter(287, "DataBound", EventCallback.Factory.Create<object>(this, DataBoundHandler));
                builder2.AddComponentParameter(288, "Created", EventCallback.Factory.Create<object>(this, Created));
                // OnLoad sets the column order before the grid first draws its columns.
                builder2.AddComponentParameter(289, "OnLoad", EventCallback.Factory.Create<object>(this, setColumnOrder));
                builder2.AddComponentParameter(290, "RowSelected", EventCallback.Factory.Create<RowSelectEventArgs<MiniCustomerSearch>>(this, RowSel));
                builder2.AddComponentParameter(291, "RowDeselected", EventCallback.Factory.Create<RowDeselectEventArgs<MiniCustomerSearch>>(this, RowDeSel));
                builder2.CloseComponent();

                builder2.OpenComponent<GridFilterSettings>(293);
                builder2.AddComponentParameter(294, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                builder2.CloseComponent();

                // With CheckboxOnly, only the checkbox column selects rows. PersistSelection keeps
                // selections across data refreshes, and it relies on the CustomerID primary-key
                // column set in BuildGridColumns.
                builder2.OpenComponent<GridSelectionSettings>(296);
                builder2.AddComponentParameter(297, "CheckboxOnly", true);
                builder2.AddComponentParameter(298, "CheckboxMode", CheckboxSelectionType.ResetOnRowClick);
                builder2.AddComponentParameter(299, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
                builder2.AddComponentParameter(300, "PersistSelection", true);
                builder2.CloseComponent();

                builder2.OpenComponent<SfToolbar>(302);
                builder2.AddComponentParameter(303, "ChildContent", (RenderFragment)(builder3 =>
                {
                    builder3.OpenComponent<ToolbarItems>(304);
                    builder3.AddComponentParameter(305, "ChildContent", (RenderFragment)BuildToolbarItems);
                    builder3.CloseComponent();
                }));
                builder2.CloseComponent();

                builder2.OpenComponent<GridColumns>(537);
                builder2.AddComponentParameter(538, "ChildContent", (RenderFragment)BuildGridColumns);
                builder2.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(1015, value => mainDataGrid = (SfGrid<MiniCustomerSearch>)value);
            builder.CloseComponent();
        }

        private void BuildToolbarItems(RenderTreeBuilder builder4)
        {
            builder4.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(306);
            builder4.AddComponentParameter(307, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
            builder4.AddComponentParameter(308, "TooltipText", "Filter the current grid");
            builder4.AddComponentParameter(309, "Template", (RenderFragment)(builder5 =>
            {
                builder5.OpenElement(310, "div");
                builder5.AddAttribute(311, "id", "menuFSuppliers");
                builder5.OpenComponent<SfDropDownButton>(312);
                builder5.AddComponentParameter(313, "TooltipText", "Filter the current grid");
                builder5.AddComponentParameter(314, "CssClass", "e-caret-hide");
                // The filter icon switches to its gold "on" style while any filter is applied,
                // using the .e-Filter_B_on rule in PageStyle.
                builder5.AddComponentParameter(315, "IconCss", arefiltersOn ? "e-Filter_B_on fas fa-filter" : "e-Filter_B fas fa-filter");
                builder5.AddComponentParameter(316, "IconPosition", SplitButtonIconPosition.Left);
                builder5.AddComponentParameter(317, "PopupContent", (RenderFragment)BuildFilterPopup);
                builder5.AddComponentParameter(466, "ChildContent", (RenderFragment)(builder6 =>
                {
                    builder6.OpenComponent<DropDownButtonEvents>(467);
                    builder6.AddComponentParameter(468, "OnOpen", EventCallback.Factory.Create<BeforeOpenCloseMenuEventArgs>(this, OnDropDownButtonOpen));
                    builder6.AddComponentParameter(469, "OnClose", EventCallback.Factory.Create<BeforeOpenCloseMenuEventArgs>(this, OnDropDownButtonClose));
                    builder6.CloseComponent();
                }));
                builder5.AddComponentReferenceCapture(470, value => DDfilter = (SfDropDownButton)value);
                builder5.CloseComponent();
                builder5.CloseElement();
            }));
            builder4.CloseComponent();

            builder4.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(472);
            builder4.AddComponentParameter(473, "TooltipText", "Select the columns to view");
            builder4.AddComponentParameter(474, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
            builder4.AddComponentParameter(475, "Id", "C");
            builder4.AddComponentParameter(476, "OnClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, columnSelection));
            builder4.AddComponentParameter(477, "PrefixIcon", "e-Column_chooser fas fa-columns e-fontover");
            builder4.AddComponentParameter(478, "Text", "");
            builder4.AddComponentReferenceCapture(479, value => columnChooser = (Syncfusion.Blazor.Navigations.ToolbarItem)value);
            builder4.CloseComponent();

            // Export and print are added only with export permission. Without it ExcelExport and
            // PrintExport stay unset, and IsExcelVisible and IsPrintVisible still drive
            // ManageToolbarItems, which then finds no matching item.
            if (permissionsMethods.GetExportSuppliers())
            {
                builder4.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(480);
                builder4.AddComponentParameter(481, "Visible", IsExcelVisible);
                builder4.AddComponentParameter(482, "TooltipText", "Export current view to Excel");
                builder4.AddComponentParameter(483, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                builder4.AddComponentParameter(484, "Id", "ExcelExport");
                builder4.AddComponentParameter(485, "OnClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, excelEx));
                builder4.AddComponentParameter(486, "PrefixIcon", "e-Excel_Export fas fa-file-export e-fontover");
                builder4.AddComponentParameter(487, "Text", "");
                builder4.AddComponentReferenceCapture(488, value => ExcelExport = (Syncfusion.Blazor.Navigations.ToolbarItem)value);
                builder4.CloseComponent();

                builder4.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(489);
                builder4.AddComponentParameter(490, "Visible", IsPrintVisible);
                builder4.AddComponentParameter(491, "TooltipText", "Print current view");
                builder4.AddComponentParameter(492, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
                builder4.AddComponentParameter(493, "Id", "PrintButton");
                builder4.AddComponentParameter(494, "OnClick", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.ClickEventArgs>(this, printEx));
                builder4.AddComponentParameter(495, "PrefixIcon", "e-printer-01 fas fa-print e-fontover");
                builder4.AddComponentParameter(496, "Text", "");
                builder4.AddComponentReferenceCapture(497, value => PrintExport = (Syncfusion.Blazor.Navigations.ToolbarItem)value);
                builder4.CloseComponent();
            }

            builder4.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(498);
            builder4.AddComponentParameter(499, "Type", Syncfusion.Blazor.Navigations.ItemType.Button);
            builder4.AddComponentParameter(500, "Visible", IsBatchVisible);
            builder4.AddComponentParameter(501, "Template", (RenderFragment)(builder5 =>
            {
                builder5.OpenComponent<SfDropDownButton>(502);
                builder5.AddComponentParameter(503, "ID", "BatchOperationsDDD");
                builder5.AddComponentParameter(504, "Content", "Batch");
                builder5.AddComponentParameter(505, "CssClass", "BatchOperationsDDDC");
                builder5.AddComponentParameter(506, "Items", batchItems);
                builder5.AddComponentParameter(507, "ChildContent", (RenderFragment)(builder6 =>
                {
                    builder6.OpenComponent<DropDownButtonEvents>(508);
                    builder6.AddComponentParameter(509, "ItemSelected", EventCallback.Factory.Create<Syncfusion.Blazor.SplitButtons.MenuEventArgs>(this, batchClick));
                    builder6.AddComponentParameter(510, "Created", EventCallback.Factory.Create<object>(this, batchCreated));
                    builder6.CloseComponent();
                }));
                builder5.AddComponentReferenceCapture(511, value => BatchOperationsDD = (SfDropDownButton)value);
                builder5.CloseComponent();
            }));
            builder4.AddComponentReferenceCapture(512, value => BatchOperations = (Syncfusion.Blazor.Navigations.ToolbarItem)value);
            builder4.CloseComponent();

            // The toolbar search box appears only when CCg is not 0, matching the gate on the
            // quick view dropdown.
            if (CCg != 0)
            {
                builder4.OpenComponent<Syncfusion.Blazor.Navigations.ToolbarItem>(513);
                builder4.AddComponentParameter(514, "Width", "120");
                builder4.AddComponentParameter(515, "Type", Syncfusion.Blazor.Navigations.ItemType.Input);
                builder4.AddComponentParameter(516, "TooltipText", "Search using entered text");
                builder4.AddComponentParameter(517, "Template", (RenderFragment)(builder5 =>
                {
                    builder5.OpenRegion(518);
                    AddSearchBox(builder5, null, "Search", "SearchOperationsDDDC");
                    builder5.CloseRegion();
                    builder5.OpenRegion(530);
                    AddSearchButton(builder5);
                    builder5.CloseRegion();
                }));
                builder4.CloseComponent();
            }
        }

        /// <summary>
        /// Nothing is drawn until canRenderDropdowns is set, so the popup stays empty until the
        /// lookup lists are ready. Because of this, filter dropdown references can be null before
        /// the first open.
        /// </summary>
        private void BuildFilterPopup(RenderTreeBuilder builder6)
        {
            if (!canRenderDropdowns)
            {
                return;
            }

            builder6.OpenElement(318, "div");
            builder6.AddAttribute(319, "id", "dropDownFilterSuppliers");

            builder6.OpenComponent<SfDropDownList<string, Filter>>(320);
            builder6.AddComponentParameter(321, "EnableVirtualization", false);
            builder6.AddComponentParameter(322, "Placeholder", "Page Size");
            builder6.AddComponentParameter(323, "DataSource", rowFilterData);
            builder6.AddComponentParameter(324, "Value", rowVal);
            builder6.AddComponentParameter(325, "ValueChanged", EventCallback.Factory.Create<string>(this, value => rowVal = value));
            builder6.AddComponentParameter(326, "ValueExpression", (Expression<Func<string>>)(() => rowVal));
            builder6.AddComponentParameter(327, "ChildContent", (RenderFragment)(builder7 =>
            {
                builder7.OpenComponent<DropDownListEvents<string, Filter>>(328);
                builder7.AddComponentParameter(329, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, Filter>>(this, onRowFilterChange));
                builder7.AddComponentParameter(330, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<Filter>>(this, rowsSelect));
                builder7.CloseComponent();
                builder7.OpenComponent<DropDownListFieldSettings>(332);
                builder7.AddComponentParameter(333, "Value", "ID");
                builder7.AddComponentParameter(334, "Text", "Text");
                builder7.CloseComponent();
            }));
            builder6.AddComponentReferenceCapture(335, value => rowFilterDD = (SfDropDownList<string, Filter>)value);
            builder6.CloseComponent();

            // The user filter is bound to ProfileDataID. Clearing it with the clear button sets
            // rowUserVal to null.
            builder6.OpenComponent<SfDropDownList<int?, MiniUser>>(337);
            builder6.AddComponentParameter(338, "EnableVirtualization", false);
            builder6.AddComponentParameter(339, "AllowFiltering", false);
            builder6.AddComponentParameter(340, "ShowClearButton", true);
            builder6.AddComponentParameter(341, "Placeholder", "Users");
            builder6.AddComponentParameter(342, "DataSource", UsersL);
            builder6.AddComponentParameter(343, "Value", rowUserVal);
            builder6.AddComponentParameter(344, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => rowUserVal = value));
            builder6.AddComponentParameter(345, "ValueExpression", (Expression<Func<int?>>)(() => rowUserVal));
            builder6.AddComponentParameter(346, "ChildContent", (RenderFragment)(builder7 =>
            {
                builder7.OpenComponent<DropDownListEvents<int?, MiniUser>>(347);
                builder7.AddComponentParameter(348, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, MiniUser>>(this, onRowUsersChange));
                builder7.AddComponentParameter(349, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<MiniUser>>(this, rowsSelectT));
                builder7.CloseComponent();
                builder7.OpenComponent<DropDownListFieldSettings>(351);
                builder7.AddComponentParameter(352, "Value", "ProfileDataID");
                builder7.AddComponentParameter(353, "Text", "Fullname");
                builder7.CloseComponent();
            }));
            builder6.AddComponentReferenceCapture(354, value => userFilterDD = (SfDropDownList<int?, MiniUser>)value);
            builder6.CloseComponent();

            builder6.OpenComponent<SfMultiSelect<int?[], mibetix.shared.ModelsCore.Regions>>(356);
            builder6.AddComponentParameter(357, "Mode", VisualMode.CheckBox);
            // ChangeOnBlur is set to "false" so that each ticked region raises ValueChange at
            // once, not when focus leaves the control.
            builder6.AddComponentParameter(358, "ChangeOnBlur", "false");
            builder6.AddComponentParameter(359, "Placeholder", "Region");
            builder6.AddComponentParameter(360, "ShowClearButton", true);
            builder6.AddComponentParameter(361, "AllowFiltering", false);
            builder6.AddComponentParameter(362, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
            builder6.AddComponentParameter(363, "DataSource", _regions);
            builder6.AddComponentParameter(364, "Value", rowRegionVal);
            builder6.AddComponentParameter(365, "ValueChanged", EventCallback.Factory.Create<int?[]>(this, value => rowRegionVal = value));
            builder6.AddComponentParameter(366, "ValueExpression", (Expression<Func<int?[]>>)(() => rowRegionVal));
            builder6.AddComponentParameter(367, "ChildContent", (RenderFragment)(builder7 =>
            {
                builder7.OpenComponent<MultiSelectEvents<int?[], mibetix.shared.ModelsCore.Regions>>(368);
                builder7.AddComponentParameter(369, "ValueChange", EventCallback.Factory.Create<MultiSelectChangeEventArgs<int?[]>>(this, onRowFilterRegionChange));
                builder7.AddComponentParameter(370, "Opened", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.PopupEventArgs>(this, regionsSelect));
                builder7.CloseComponent();
                builder7.OpenComponent<MultiSelectFieldSettings>(372);
                builder7.AddComponentParameter(373, "Value", "RegionID");
                builder7.AddComponentParameter(374, "Text", "Name");
                builder7.CloseComponent();
            }));
            builder6.AddComponentReferenceCapture(375, value => rowFilterRegions = (SfMultiSelect<int?[], mibetix.shared.ModelsCore.Regions>)value);
            builder6.CloseComponent();

            // The hierarchy filter exists only when both the enterprise and hierarchy flags are
            // set. Code that touches hierarchyFilterDD has to allow for it being null.
            if (_isEnterprise && _isHierarchy)
            {
                builder6.OpenComponent<SfDropDownList<int?, mibetix.shared.ModelsCore.HierarchyDefinitions>>(376);
                builder6.AddComponentParameter(377, "EnableVirtualization", false);
                builder6.AddComponentParameter(378, "ShowClearButton", true);
                builder6.AddComponentParameter(379, "Placeholder", "Hierarchy");
                builder6.AddComponentParameter(380, "DataSource", _hierarchyDefs);
                builder6.AddComponentParameter(381, "Value", HierarchyVal);
                builder6.AddComponentParameter(382, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => HierarchyVal = value));
                builder6.AddComponentParameter(383, "ValueExpression", (Expression<Func<int?>>)(() => HierarchyVal));
                builder6.AddComponentParameter(384, "ChildContent", (RenderFragment)(builder7 =>
                {
                    builder7.OpenComponent<DropDownListTemplates<mibetix.shared.ModelsCore.HierarchyDefinitions>>(385);
                    builder7.AddComponentParameter(386, "NoRecordsTemplate", (RenderFragment)(builder8 =>
                    {
                        builder8.AddMarkupContent(387, "<span class='norecord'>No Records Returned</span>");
                    }));
                    builder7.CloseComponent();
                    builder7.OpenComponent<DropDownListEvents<int?, mibetix.shared.ModelsCore.HierarchyDefinitions>>(389);
                    builder7.AddComponentParameter(390, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, mibetix.shared.ModelsCore.HierarchyDefinitions>>(this, onRowFilterHierarchyChange));
                    builder7.AddComponentParameter(391, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<mibetix.shared.ModelsCore.HierarchyDefinitions>>(this, rowsSelectH));
                    builder7.CloseComponent();
                    builder7.OpenComponent<DropDownListFieldSettings>(393);
                    builder7.AddComponentParameter(394, "Value", "HierarchyDefinitionID");
                    builder7.AddComponentParameter(395, "Text", "Name");
                    builder7.CloseComponent();
                }));
                builder6.AddComponentReferenceCapture(396, value => hierarchyFilterDD = (SfDropDownList<int?, mibetix.shared.ModelsCore.HierarchyDefinitions>)value);
                builder6.CloseComponent();
            }

            builder6.OpenComponent<SfDropDownList<int?, mibetix.shared.ModelsCore.Groups>>(397);
            builder6.AddComponentParameter(398, "EnableVirtualization", false);
            builder6.AddComponentParameter(399, "ShowClearButton", true);
            builder6.AddComponentParameter(400, "Placeholder", "SubContractor Groups");
            builder6.AddComponentParameter(401, "DataSource", _groupDefs);
            builder6.AddComponentParameter(402, "Value", GroupVal);
            builder6.AddComponentParameter(403, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => GroupVal = value));
            builder6.AddComponentParameter(404, "ValueExpression", (Expression<Func<int?>>)(() => GroupVal));
            builder6.AddComponentParameter(405, "ChildContent", (RenderFragment)(builder7 =>
            {
                builder7.OpenComponent<DropDownListEvents<int?, mibetix.shared.ModelsCore.Groups>>(406);
                builder7.AddComponentParameter(407, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, mibetix.shared.ModelsCore.Groups>>(this, onRowFilterGroupChange));
                builder7.AddComponentParameter(408, "OnValueSelect", EventCallback.Factory.Create<SelectEventArgs<mibetix.shared.ModelsCore.Groups>>(this, rowsSelectG));
                builder7.CloseComponent();
                builder7.OpenComponent<DropDownListFieldSettings>(410);
                builder7.AddComponentParameter(411, "Value", "GroupID");
                builder7.AddComponentParameter(412, "Text", "GroupName");
                builder7.CloseComponent();
            }));
            builder6.AddComponentReferenceCapture(413, value => groupFilterDD = (SfDropDownList<int?, mibetix.shared.ModelsCore.Groups>)value);
            builder6.CloseComponent();

            // The contract checkbox and switch appear only with contract view permission.
            // enableHasContract turns the contract filter on, and hasContractBool picks Yes or No.
            if (permissionsMethods.GetContractViewP())
            {
                builder6.OpenElement(414, "div");
                builder6.AddAttribute(415, "class", "row");
                builder6.OpenElement(416, "div");
                builder6.AddAttribute(417, "class", "col-sm-auto");
                builder6.OpenComponent<SfCheckBox<bool>>(418);
                builder6.AddComponentParameter(419, "Label", "Has Contracts");
                builder6.AddComponentParameter(420, "LabelPosition", LabelPosition.After);
                builder6.AddComponentParameter(421, "Checked", enableHasContract);
                builder6.AddComponentParameter(422, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => enableHasContract = value));
                builder6.AddComponentParameter(423, "CheckedExpression", (Expression<Func<bool>>)(() => enableHasContract));
                builder6.CloseComponent();
                builder6.CloseElement();
                builder6.OpenElement(425, "div");
                builder6.AddAttribute(426, "class", "col-1 mt-1");
                builder6.OpenComponent<SfSwitch<bool>>(427);
                builder6.AddComponentParameter(428, "OffLabel", "No");
                builder6.AddComponentParameter(429, "OnLabel", "Yes");
                builder6.AddComponentParameter(430, "ID", "hasContract");
                builder6.AddComponentParameter(431, "Checked", hasContractBool);
                builder6.AddComponentParameter(432, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => hasContractBool = value));
                builder6.AddComponentParameter(433, "CheckedExpression", (Expression<Func<bool>>)(() => hasContractBool));
                builder6.AddComponentReferenceCapture(434, value => hasContract = (SfSwitch<bool>)value);
                builder6.CloseComponent();
                builder6.AddMarkupContent(435, "<div></div>");
                builder6.CloseElement();
                builder6.CloseElement();
            }

            builder6.OpenComponent<SfDateRangePicker<DateTime?>>(436);
            builder6.AddComponentParameter(437, "Placeholder", "Last Updated Date");
            builder6.AddComponentParameter(438, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
            builder6.AddComponentParameter(439, "ShowClearButton", true);
            builder6.AddComponentParameter(440, "AllowEdit", true);
            builder6.AddComponentParameter(441, "StartDate", StartValue);
            builder6.AddComponentParameter(442, "StartDateChanged", EventCallback.Factory.Create<DateTime?>(this, value => StartValue = value));
            builder6.AddComponentParameter(443, "StartDateExpression", (Expression<Func<DateTime?>>)(() => StartValue));
            builder6.AddComponentParameter(444, "EndDate", EndValue);
            builder6.AddComponentParameter(445, "EndDateChanged", EventCallback.Factory.Create<DateTime?>(this, value => EndValue = value));
            builder6.AddComponentParameter(446, "EndDateExpression", (Expression<Func<DateTime?>>)(() => EndValue));
            builder6.AddComponentParameter(447, "ChildContent", (RenderFragment)(builder7 =>
            {
                builder7.OpenComponent<DateRangePickerEvents<DateTime?>>(448);
                // ValueChange copies the chosen range into StartValue and EndValue through
                // onChange. RangeSelected handles the picked range separately.
                builder7.AddComponentParameter(449, "ValueChange", EventCallback.Factory.Create<RangePickerEventArgs<DateTime?>>(this, onChange));
                builder7.AddComponentParameter(450, "RangeSelected", EventCallback.Factory.Create<RangePickerEventArgs<DateTime?>>(this, DatePickerSel));
                builder7.CloseComponent();
            }));
            builder6.CloseComponent();

            builder6.OpenElement(452, "div");
            builder6.AddAttribute(453, "class", "row mt-2 ml-1");
            builder6.OpenComponent<SfButton>(454);
            builder6.AddComponentParameter(455, "Content", "Apply");
            builder6.AddComponentParameter(456, "CssClass", "e-success");
            builder6.AddComponentParameter(457, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, applyFilters));
            builder6.CloseComponent();
            // Clear appears only while filters are applied, as shown by arefiltersOn.
            if (arefiltersOn)
            {
                builder6.OpenComponent<SfButton>(458);
                builder6.AddComponentParameter(459, "Content", "Clear");
                builder6.AddComponentParameter(460, "CssClass", "e-warning e-outline ml-2");
                builder6.AddComponentParameter(461, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, clearFilters));
                builder6.CloseComponent();
            }
            builder6.OpenComponent<SfButton>(462);
            builder6.AddComponentParameter(463, "Content", "Close");
            builder6.AddComponentParameter(464, "CssClass", "e-flat ml-2");
            builder6.AddComponentParameter(465, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, closeFilters));
            builder6.CloseComponent();
            builder6.CloseElement();

            builder6.CloseElement();
        }

        private void BuildGridColumns(RenderTreeBuilder builder3)
        {
            // CustomerID is hidden but must stay the primary key, because persisted checkbox
            // selection tracks rows by it.
            builder3.OpenComponent<GridColumn>(539);
            builder3.AddComponentParameter(540, "Field", "CustomerID");
            builder3.AddComponentParameter(541, "IsPrimaryKey", true);
            builder3.AddComponentParameter(542, "AutoFit", true);
            builder3.AddComponentParameter(543, "HeaderText", "ID");
            builder3.AddComponentParameter(544, "Visible", false);
            builder3.AddComponentParameter(545, "Width", "95");
            builder3.CloseComponent();

            builder3.OpenComponent<GridColumn>(547);
            builder3.AddComponentParameter(548, "Type", ColumnType.CheckBox);
            builder3.AddComponentParameter(549, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
            builder3.AddComponentParameter(550, "AutoFit", false);
            builder3.AddComponentParameter(551, "AllowResizing", false);
            builder3.AddComponentParameter(552, "MinWidth", "50");
            builder3.AddComponentParameter(553, "Width", "50");
            builder3.CloseComponent();

            builder3.OpenComponent<GridColumn>(555);
            builder3.AddComponentParameter(556, "Type", ColumnType.String);
            builder3.AddComponentParameter(557, "HeaderText", "Edit Supplier");
            builder3.AddComponentParameter(558, "AutoFit", true);
            builder3.AddComponentParameter(559, "Width", "100");
            builder3.AddComponentParameter(560, "MinWidth", "100");
            builder3.AddComponentParameter(561, "Template", (RenderFragment<object>)(context => builder4 =>
            {
                builder4.OpenComponent<SfButton>(562);
                builder4.AddComponentParameter(563, "CssClass", "e-link");
                builder4.AddComponentParameter(564, "Disabled", isDisQB);
                builder4.AddComponentParameter(565, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, Down));
                // The row opens on mouseup, and Down records the mousedown first, so the pair can
                // tell a click from a drag across cells.
                builder4.AddComponentParameter(566, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditClicked(context as MiniCustomerSearch)));
                builder4.AddComponentParameter(567, "ChildContent", (RenderFragment)(builder5 =>
                {
                    builder5.AddContent(568, "View");
                }));
                builder4.CloseComponent();
            }));
            builder3.CloseComponent();

            AddGridColumn(builder3, 570, "CustomerRef", "Reference", "ReferenceColumn", ReferenceColumn, "300", false);

            builder3.OpenComponent<GridColumn>(578);
            builder3.AddComponentParameter(579, "Field", "CustomerNameFull");
            builder3.AddComponentParameter(580, "AutoFit", true);
            builder3.AddComponentParameter(581, "Type", ColumnType.String);
            builder3.AddComponentParameter(582, "Uid", "NameColumn");
            // Visibility and header text both go through the rename lookup, keyed by
            // "CustomerName" and not by the field name CustomerNameFull.
            builder3.AddComponentParameter(583, "Visible", GetRenamedFieldVis(NameColumn, null, renameFields, "CustomerName".ToString()));
            builder3.AddComponentParameter(584, "HeaderText", GetRenamedField("Name", null, regionalVocab, renameFields, "CustomerName".ToString()));
            builder3.AddComponentParameter(585, "Width", "400");
            builder3.CloseComponent();

            AddGridColumn(builder3, 587, "FullAddress", "Address", "AddressColumn", AddressColumn, "400", false);

            AddRenamedGridColumn(builder3, 595, "BillingCity", ColumnType.String, "CityColumn", GetRenamedFieldVis(CityColumn, null, renameFields, "BillingCity"), "City");
            // Labels in braces, such as {County}, are passed to GetRenamedField as they stand, for
            // regional vocabulary to replace.
            AddRenamedGridColumn(builder3, 603, "BillingState", ColumnType.String, "StateColumn", GetRenamedFieldVis(StateColumn, null, renameFields, "BillingState"), "{County}");
            AddRenamedGridColumn(builder3, 611, "BillingZipCode", ColumnType.String, "PostcodeColumn", GetRenamedFieldVis(PostcodeColumn, null, renameFields, "BillingZipCode"), "{PostCode}", autoFit: true);

            builder3.OpenComponent<GridColumn>(620);
            builder3.AddComponentParameter(621, "HeaderText", GetRenamedField("Phone", null, regionalVocab, renameFields, "Phone".ToString()));
            builder3.AddComponentParameter(622, "Type", ColumnType.String);
            builder3.AddComponentParameter(623, "Uid", "PhoneColumn");
            builder3.AddComponentParameter(624, "Visible", GetRenamedFieldVis(PhoneColumn, null, renameFields, "Phone".ToString()));
            builder3.AddComponentParameter(625, "Width", "95");
            builder3.AddComponentParameter(626, "Template", (RenderFragment<object>)(context => builder4 =>
            {
                // The template context is cast to MiniCustomerSearch. A null Phone gives an "tel:"
                // link with no number and an empty cell.
                MiniCustomerSearch item = context as MiniCustomerSearch;
                builder4.OpenElement(627, "div");
                builder4.OpenElement(628, "a");
                builder4.AddAttribute(629, "style", "color: #37b8eb;");
                builder4.AddAttribute(630, "href", "tel:" + item.Phone);
                builder4.AddContent(631, item.Phone);
                builder4.CloseElement();
                builder4.CloseElement();
            }));
            builder3.CloseComponent();

            builder3.OpenComponent<GridColumn>(633);
            builder3.AddComponentParameter(634, "HeaderText", GetRenamedField("Email", null, regionalVocab, renameFields, "BillingEmail".ToString()));
            builder3.AddComponentParameter(635, "Type", ColumnType.String);
            builder3.AddComponentParameter(636, "Uid", "EmailColumn");
            builder3.AddComponentParameter(637, "Visible", GetRenamedFieldVis(EmailColumn, null, renameFields, "BillingEmail".ToString()));
            builder3.AddComponentParameter(638, "Width", "150");
            builder3.AddComponentParameter(639, "Template", (RenderFragment<object>)(context => builder4 =>
            {
                MiniCustomerSearch item = context as MiniCustomerSearch;
                builder4.OpenElement(640, "div");
                builder4.OpenElement(641, "a");
                builder4.AddAttribute(642, "style", "color: #37b8eb;");
                builder4.AddAttribute(643, "href", "mailto:" + item.BillingEmail);
                builder4.AddContent(644, item.BillingEmail);
                builder4.CloseElement();
                builder4.CloseElement();
            }));
            builder3.CloseComponent();

            AddGridColumn(builder3, 646, "Potential", "Potential", "PotentialColumn", PotentialColumn, "100", true);
            AddGridColumn(builder3, 655, "Lead", "Lead", "LeadColumn", LeadColumn, "100", true);
            AddGridColumn(builder3, 664, "Account", "Account", "AccountColumn", AccountColumn, "100", true);
            AddGridColumn(builder3, 673, "Probability", "Probability", "ProbabilityColumn", ProbabilityColumn, "100", true);
            AddGridColumn(builder3, 682, "UserName", "UserName", "UserColumn", UserColumn, "400", false);
            AddGridColumn(builder3, 690, "ExpectedRevenue", "ExpectedRevenue", "ExpectedRevenueColumn", ExpectedRevenueColumn, "100", true);

            AddRenamedGridColumn(builder3, 699, "ClosingDate", ColumnType.DateTime, "ClosingDateColumn", GetRenamedFieldVis(ClosingDateColumn, null, renameFields, "ClosingDate"), "Closing Date", autoFit: true);
            AddRenamedGridColumn(builder3, 708, "DateAdded", ColumnType.DateTime, "CreatedDateColumn", GetRenamedFieldVis(CreatedDateColumn, null, renameFields, "DateAdded"), "Date Created", autoFit: true);
            AddRenamedGridColumn(builder3, 717, "LastUpdated", ColumnType.DateTime, "ModifiedDateColumn", GetRenamedFieldVis(ModifiedDateColumn, null, renameFields, "LastUpdated"), "Last Updated", autoFit: true);
            AddRenamedGridColumn(builder3, 726, "SalesPerson", ColumnType.String, "SalesPersonColumn", GetRenamedFieldVis(SalesPersonColumn, null, renameFields, "SalesPerson"), "Sales Person");
            AddRenamedGridColumn(builder3, 734, "OnHold", ColumnType.String, "OnHoldColumn", GetRenamedFieldVis(OnHoldColumn, null, renameFields, "OnHold"), "On Hold", autoFit: true);
            AddRenamedGridColumn(builder3, 743, "OnHoldStatus", ColumnType.String, "OnHoldStatusColumn", GetRenamedFieldVis(OnHoldStatusColumn, null, renameFields, "OnHoldStatus"), "On Hold Status", autoFit: true);
            AddRenamedGridColumn(builder3, 752, "Region", ColumnType.String, "RegionColumn", GetRenamedFieldVis(RegionColumn, null, renameFields, "Region"), "Region", autoFit: true, width: "150");
            AddRenamedGridColumn(builder3, 761, "CreditLimit", ColumnType.Number, "CreditLimitColumn", GetRenamedFieldVis(CreditLimitColumn, null, renameFields, "CreditLimit"), "Credit Limit", autoFit: true, format: "N2");
            AddRenamedGridColumn(builder3, 771, "ExpectedContractRev", ColumnType.Number, "ExpectedContractRevColumn", GetRenamedFieldVis(ExpectedContractRevColumn, null, renameFields, "ExpectedContractRev"), "Expected Contract Rev", autoFit: true, format: "N2");
            AddRenamedGridColumn(builder3, 781, "ContractPeriod", ColumnType.String, "ContractPeriodColumn", GetRenamedFieldVis(ContractPeriodColumn, null, renameFields, "ContractPeriod"), "Contract Period", autoFit: true);
            AddRenamedGridColumn(builder3, 790, "CurrentBalance", ColumnType.Number, "CurrentBalanceColumn", GetRenamedFieldVis(CurrentBalanceColumn, null, renameFields, "CurrentBalance"), "Current Balance", autoFit: true, format: "N2");

            AddRenamedGridColumn(builder3, 800, "Spare1", ColumnType.String, "Spare1Column", GetRenamedFieldVis(Spare1Column, null, renameFields, "Spare1"), "Spare 1");
            AddRenamedGridColumn(builder3, 808, "Spare2", ColumnType.String, "Spare2Column", GetRenamedFieldVis(Spare2Column, null, renameFields, "Spare2"), "Spare 2");
            AddRenamedGridColumn(builder3, 816, "Spare3", ColumnType.String, "Spare3Column", GetRenamedFieldVis(Spare3Column, null, renameFields, "Spare3"), "Spare 3");
            AddRenamedGridColumn(builder3, 824, "Spare4", ColumnType.String, "Spare4Column", GetRenamedFieldVis(Spare4Column, null, renameFields, "Spare4"), "Spare 4");
            AddRenamedGridColumn(builder3, 832, "Spare5", ColumnType.String, "Spare5Column", GetRenamedFieldVis(Spare5Column, null, renameFields, "Spare5"), "Spare 5");
            AddRenamedGridColumn(builder3, 840, "Spare6", ColumnType.String, "Spare6Column", GetRenamedFieldVis(Spare6Column, null, renameFields, "Spare6"), "Spare 6");
            AddRenamedGridColumn(builder3, 848, "LastupdatedBy", ColumnType.String, "LastupdatedByColumn", GetRenamedFieldVis(LastupdatedByColumn, null, renameFields, "LastupdatedBy"), "Last Updated By");
            AddRenamedGridColumn(builder3, 856, "CreatedBy", ColumnType.String, "CreatedByColumn", GetRenamedFieldVis(CreatedByColumn, null, renameFields, "CreatedBy"), "Created By");
            AddRenamedGridColumn(builder3, 864, "SpareDate1", ColumnType.Date, "SpareDate1Column", GetRenamedFieldVis(SpareDate1Column, null, renameFields, "SpareDate1"), "Spare Date1");
            AddRenamedGridColumn(builder3, 872, "SpareDate2", ColumnType.Date, "SpareDate2Column", GetRenamedFieldVis(SpareDate2Column, null, renameFields, "SpareDate2"), "Spare Date2");
            AddRenamedGridColumn(builder3, 880, "SpareDatetime1", ColumnType.Date, "SpareDateTime1Column", GetRenamedFieldVis(SpareDateTime1Column, null, renameFields, "SpareDatetime1"), "Spare Datetime1");
            AddRenamedGridColumn(builder3, 888, "SpareDatetime2", ColumnType.Date, "SpareDateTime2Column", GetRenamedFieldVis(SpareDateTime2Column, null, renameFields, "SpareDatetime2"), "Spare Datetime2");
            AddRenamedGridColumn(builder3, 896, "SpareTime1", ColumnType.DateTime, "SpareTime1Column", GetRenamedFieldVis(SpareTime1Column, null, renameFields, "SpareTime1"), "Spare Time1");
            AddRenamedGridColumn(builder3, 904, "SpareTime2", ColumnType.DateTime, "SpareTime2Column", GetRenamedFieldVis(SpareTime2Column, null, renameFields, "SpareTime2"), "Spare Time2");
            AddRenamedGridColumn(builder3, 912, "SpareNum1", ColumnType.Number, "SpareNum1Column", GetRenamedFieldVis(SpareNum1Column, null, renameFields, "SpareNum1"), "Spare Num1");
            AddRenamedGridColumn(builder3, 920, "SpareNum2", ColumnType.Number, "SpareNum2Column", GetRenamedFieldVis(SpareNum2Column, null, renameFields, "SpareNum2"), "Spare Num2");
            AddRenamedGridColumn(builder3, 928, "SpareNum3", ColumnType.Number, "SpareNum3Column", GetRenamedFieldVis(SpareNum3Column, null, renameFields, "SpareNum3"), "Spare Num3");
            AddRenamedGridColumn(builder3, 936, "SpareNum4", ColumnType.Number, "SpareNum4Column", GetRenamedFieldVis(SpareNum4Column, null, renameFields, "SpareNum4"), "Spare Num4");
            AddRenamedGridColumn(builder3, 944, "SpareBool1", ColumnType.Boolean, "SpareBool1Column", GetRenamedFieldVis(SpareBool1Column, null, renameFields, "SpareBool1"), "Spare Bool1");
            AddRenamedGridColumn(builder3, 952, "SpareBool2", ColumnType.Boolean, "SpareBool2Column", GetRenamedFieldVis(SpareBool2Column, null, renameFields, "SpareBool2"), "Spare Bool2");
            AddRenamedGridColumn(builder3, 960, "SpareBool3", ColumnType.Boolean, "SpareBool3Column", GetRenamedFieldVis(SpareBool3Column, null, renameFields, "SpareBool3"), "Spare Bool3");
            AddRenamedGridColumn(builder3, 968, "SpareBool4", ColumnType.Boolean, "SpareBool4Column", GetRenamedFieldVis(SpareBool4Column, null, renameFields, "SpareBool4"), "Spare Bool4");

            // The spare dropdown columns are left out on Android and iOS.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                AddSpareDropDownColumn(builder3, 975, 1, GetRenamedFieldVis(SpareSelection1Column, null, renameFields, "SpareDropDown1"), item => item.SpareDropDown1v);
                AddSpareDropDownColumn(builder3, 985, 2, GetRenamedFieldVis(SpareSelection2Column, null, renameFields, "SpareDropDown2"), item => item.SpareDropDown2v);
                AddSpareDropDownColumn(builder3, 995, 3, GetRenamedFieldVis(SpareSelection3Column, null, renameFields, "SpareDropDown3"), item => item.SpareDropDown3v);
                AddSpareDropDownColumn(builder3, 1005, 4, GetRenamedFieldVis(SpareSelection4Column, null, renameFields, "SpareDropDown4"), item => item.SpareDropDown4v);
            }
        }

        /// <summary>
        /// This is the mobile and narrow layout. It shows the same GridData as a list box, with no
        /// sorting, filtering or drag-and-drop, and opens a row through EditClicked.
        /// </summary>
        private void BuildList(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfListBox<string[], MiniCustomerSearch>>(1016);
            builder.AddComponentParameter(1017, "AllowDragAndDrop", false);
            builder.AddComponentParameter(1018, "DataSource", GridData);
            builder.AddComponentParameter(1019, "AllowFiltering", false);
            builder.AddComponentParameter(1020, "CssClass", "e-list-template");
            builder.AddComponentParameter(1021, "SortOrder", Syncfusion.Blazor.DropDowns.SortOrder.None);
            builder.AddComponentParameter(1022, "Height", "100%");
            builder.AddComponentParameter(1023, "ChildContent", (RenderFragment)(builder2 =>
            {
                builder2.OpenComponent<ListBoxEvents<string[], MiniCustomerSearch>>(1024);
                builder2.AddComponentParameter(1025, "Created", EventCallback.Factory.Create<object>(this, () => listBoxCreated()));
                builder2.AddComponentParameter(1026, "OnItemRender", EventCallback.Factory.Create<BeforeItemRenderEventArgs<MiniCustomerSearch>>(this, () => listBoxRender()));
                builder2.CloseComponent();

                builder2.OpenComponent<ListBoxFieldSettings>(1028);
                builder2.AddComponentParameter(1029, "Text", "CustomerID");
                builder2.AddComponentParameter(1030, "Value", "CustomerID");
                builder2.CloseComponent();

                builder2.OpenComponent<ListBoxTemplates<MiniCustomerSearch>>(1032);
                builder2.AddComponentParameter(1033, "NoRecordsTemplate", (RenderFragment)(builder3 =>
                {
                    // This uses the same empty-state rules as the grid, but without the
                    // hasRendered gate.
                    if (QuickViewVal != null)
                    {
                        if (QuickViewVal != "0")
                        {
                            builder3.AddMarkupContent(1034, "<div id=\"nodata\" style=\"text-align: center; font-size: medium;\" class=\"mb-3 mt-4\">No records returned</div>");
                        }
                        else if (GridData != null && CCg == 0)
                        {
                            builder3.OpenElement(1035, "div");
                            builder3.AddAttribute(1036, "class", "mt-4");
                            builder3.AddAttribute(1037, "style", "text-align:center");
                            builder3.AddMarkupContent(1038, "<div id=\"nodata\"><h2 style=\"color:white;text-align: center;font-weight: 400;\">Manage Suppliers!</h2></div> ");
                            builder3.AddMarkupContent(1039, "<div id=\"nodata\" style=\"text-align: center; font-size: medium;\" class=\"mb-3\">Create your first supplier and start generating quote requests.</div> ");
                            builder3.OpenRegion(1040);
                            AddCreateSupplierButton(builder3);
                            builder3.CloseRegion();
                            builder3.CloseElement();
                        }
                        else
                        {
                            builder3.AddMarkupContent(1048, "<div id=\"nodata\" style=\"text-align: left; font-size: medium;\" class=\"mb-3\">No records returned</div>");
                        }
                    }
                }));
                builder2.AddComponentParameter(1049, "ItemTemplate", (RenderFragment<MiniCustomerSearch>)(quotedata => builder3 =>
                {
                    builder3.OpenElement(1050, "div");
                    builder3.AddAttribute(1051, "class", "e-list-wrapper e-list-multi-line");
                    // DownL and the mouseup pair work the same way as the grid's Edit button, so
                    // tapping an item opens its details.
                    builder3.AddAttribute(1052, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, DownL));
                    builder3.AddAttribute(1053, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditClicked(quotedata)));
                    builder3.OpenElement(1054, "div");
                    builder3.AddAttribute(1055, "class", "row");
                    builder3.OpenElement(1056, "div");
                    builder3.AddAttribute(1057, "class", "col");
                    builder3.OpenElement(1058, "span");
                    builder3.AddAttribute(1059, "class", "e-list-item-header");
                    // A missing name shows placeholder text, so the header line is never blank.
                    if (quotedata.CustomerNameFull != null)
                    {
                        builder3.OpenElement(1060, "h5");
                        builder3.AddAttribute(1061, "style", "color: #37b8eb");
                        builder3.AddContent(1062, quotedata.CustomerNameFull.ToString());
                        builder3.CloseElement();
                    }
                    else
                    {
                        builder3.AddMarkupContent(1063, "<h5 style=\"color: #37b8eb\">No customer selected</h5>");
                    }
                    builder3.CloseElement();
                    if (quotedata.Phone != null)
                    {
                        builder3.OpenElement(1064, "span");
                        builder3.OpenElement(1065, "a");
                        builder3.AddAttribute(1066, "style", "color: white;");
                        builder3.AddAttribute(1067, "href", "tel:" + quotedata.Phone);
                        builder3.AddContent(1068, quotedata.Phone);
                        builder3.CloseElement();
                        builder3.CloseElement();
                    }
                    builder3.AddMarkupContent(1069, "<br>");
                    if (quotedata.BillingEmail != null)
                    {
                        builder3.OpenElement(1070, "span");
                        builder3.OpenElement(1071, "a");
                        builder3.AddAttribute(1072, "style", "color: white;");
                        builder3.AddAttribute(1073, "href", "mailto:" + quotedata.BillingEmail);
                        builder3.AddContent(1074, quotedata.BillingEmail);
                        builder3.CloseElement();
                        builder3.CloseElement();
                    }
                    builder3.CloseElement();
                    builder3.CloseElement();
                    builder3.CloseElement();
                }));
                builder2.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(1075, value => gridList = (SfListBox<string[], MiniCustomerSearch>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Nothing is drawn when there is one page or fewer. On page 1 the first and back buttons
        /// have no handler, and on the last page the next and last buttons have none.
        /// </summary>
        private void AddDesktopPager(RenderTreeBuilder builder)
        {
            if (noPages > decimal.One)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "pager-display mb-2");
                if (currentPage == 1)
                {
                    AddPagerButton(builder, 2, "e-round e-flat", "fas fa-chevron-double-left custIconSize", null);
                    AddPagerButton(builder, 3, "e-round e-flat", "fas fa-chevron-left custIconSize", null);
                }
                else
                {
                    AddPagerButton(builder, 4, "e-round e-flat", "fas fa-chevron-double-left custIconSize", MoveFirst);
                    AddPagerButton(builder, 5, "e-round e-outline", "fas fa-chevron-left custIconSize", MoveBack);
                }
                builder.OpenElement(6, "span");
                builder.AddAttribute(7, "class", "ml-2 mr-2");
                builder.AddAttribute(8, "style", "color:black");
                builder.AddContent(9, currentPage);
                builder.AddContent(10, " of ");
                builder.AddContent(11, noPages);
                builder.CloseElement();
                if (!(currentPage >= noPages))
                {
                    AddPagerButton(builder, 12, "e-round e-outline", "fas fa-chevron-right custIconSize", MoveNext);
                    AddPagerButton(builder, 13, "e-round e-flat", "fas fa-chevron-double-right custIconSize", MoveLast);
                }
                else
                {
                    AddPagerButton(builder, 14, "e-round e-outline", "fas fa-chevron-right custIconSize", null);
                    AddPagerButton(builder, 15, "e-round e-flat", "fas fa-chevron-double-right custIconSize", null);
                }
                builder.CloseElement();
            }
        }

        /// <summary>
        /// A null onClick gives a button with no handler and without the primary style, which is
        /// how unavailable directions are shown. butdis disables every pager button at once, for
        /// example while a page is loading.
        /// </summary>
        private void AddPagerButton(RenderTreeBuilder builder, int sequence, string cssClass, string iconCss, Action onClick)
        {
            // The region lets each caller pass its own sequence while the inner frames always use
            // 0 to 5.
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfButton>(0);
            builder.AddComponentParameter(1, "Disabled", butdis);
            if (onClick != null)
            {
                builder.AddComponentParameter(2, "IsPrimary", true);
            }
            builder.AddComponentParameter(3, "CssClass", cssClass);
            builder.AddComponentParameter(4, "IconCss", iconCss);
            if (onClick != null)
            {
                builder.AddComponentParameter(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// A null width leaves the width parameter unset, so the toolbar copy takes its size from
        /// the toolbar item's width of 120.
        /// </summary>
        private void AddSearchBox(RenderTreeBuilder builder, string width, string placeholder, string cssClass)
        {
            builder.OpenComponent<SfTextBox>(0);
            if (width != null)
            {
                builder.AddComponentParameter(1, "Width", width);
            }
            builder.AddComponentParameter(2, "Placeholder", placeholder);
            builder.AddComponentParameter(3, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ChangedEventArgs>(this, searchChanged));
            builder.AddComponentParameter(4, "Created", EventCallback.Factory.Create<object>(this, searchBoxCreated));
            builder.AddComponentParameter(5, "CssClass", cssClass);
            builder.AddComponentParameter(6, "ShowClearButton", true);
            builder.AddComponentParameter(7, "Input", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, Input));
            builder.AddComponentParameter(8, "Value", searchName);
            builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchName = value));
            builder.AddComponentParameter(10, "ValueExpression", (Expression<Func<string>>)(() => searchName));
            // Both search boxes capture into the one searchBox field, so it points at whichever
            // instance rendered last.
            builder.AddComponentReferenceCapture(11, value => searchBox = (SfTextBox)value);
            builder.CloseComponent();
        }

        private void AddSearchButton(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfButton>(0);
            builder.AddComponentParameter(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, searchEntity));
            builder.AddComponentParameter(2, "CssClass", "mb-1 mt-1 e-flat");
            builder.AddComponentParameter(3, "IsPrimary", true);
            builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(iconBuilder =>
            {
                iconBuilder.AddMarkupContent(5, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>");
            }));
            builder.CloseComponent();
        }

        private void AddCreateSupplierButton(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfButton>(0);
            builder.AddComponentParameter(1, "ID", "NewEstLi");
            builder.AddComponentParameter(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, newEntity));
            builder.AddComponentParameter(3, "Disabled", newDisabled);
            builder.AddComponentParameter(4, "Content", "Create Supplier");
            builder.AddComponentParameter(5, "CssClass", "e-success e-large mr-2");
            builder.AddComponentParameter(6, "IsPrimary", true);
            builder.AddComponentReferenceCapture(7, value => newButton = (SfButton)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// This builds a plain string column. AutoFit is added only when requested, so the
        /// component keeps its default otherwise.
        /// </summary>
        private void AddGridColumn(RenderTreeBuilder builder, int sequence, string field, string headerText, string uid, bool visible, string width, bool autoFit)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridColumn>(0);
            builder.AddComponentParameter(1, "Field", field);
            builder.AddComponentParameter(2, "HeaderText", headerText);
            if (autoFit)
            {
                builder.AddComponentParameter(3, "AutoFit", true);
            }
            builder.AddComponentParameter(4, "Type", ColumnType.String);
            builder.AddComponentParameter(5, "Uid", uid);
            builder.AddComponentParameter(6, "Visible", visible);
            builder.AddComponentParameter(7, "Width", width);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The header text goes through GetRenamedField keyed by the field name. Width defaults to
        /// "95" unless a width is given, as the Region column does with "150".
        /// </summary>
        private void AddRenamedGridColumn(RenderTreeBuilder builder, int sequence, string field, ColumnType type, string uid, bool visible, string label, bool autoFit = false, string format = null, string width = "95")
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridColumn>(0);
            builder.AddComponentParameter(1, "Field", field);
            builder.AddComponentParameter(2, "Type", type);
            if (autoFit)
            {
                builder.AddComponentParameter(3, "AutoFit", true);
            }
            if (format != null)
            {
                builder.AddComponentParameter(4, "Format", format);
            }
            builder.AddComponentParameter(5, "Uid", uid);
            builder.AddComponentParameter(6, "Visible", visible);
            builder.AddComponentParameter(7, "HeaderText", GetRenamedField(label, null, regionalVocab, renameFields, field));
            builder.AddComponentParameter(8, "Width", width);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The field, Uid and label are built from index. For example, index 2 gives
        /// SpareDropDown2, SpareSelection2Column and "Spare DropDown2".
        /// </summary>
        private void AddSpareDropDownColumn(RenderTreeBuilder builder, int sequence, int index, bool visible, Func<MiniCustomerSearch, string> value)
        {
            string field = "SpareDropDown" + index;
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridColumn>(0);
            builder.AddComponentParameter(1, "Field", field);
            builder.AddComponentParameter(2, "Type", ColumnType.String);
            builder.AddComponentParameter(3, "Uid", "SpareSelection" + index + "Column");
            builder.AddComponentParameter(4, "Visible", visible);
            builder.AddComponentParameter(5, "HeaderText", GetRenamedField("Spare DropDown" + index, null, regionalVocab, renameFields, field));
            builder.AddComponentParameter(6, "Width", "95");
            builder.AddComponentParameter(7, "Template", (RenderFragment<object>)(context => templateBuilder =>
            {
                MiniCustomerSearch item = context as MiniCustomerSearch;
                templateBuilder.OpenElement(8, "div");
                // The row's display value comes from the passed accessor rather than from the
                // field, and a null value is shown as an empty string.
                templateBuilder.AddContent(9, value(item) != null ? value(item) : "");
                templateBuilder.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// This style block is added after the page content on every render. Its rules are not
        /// scoped to this page, for example body overflow-y: hidden, so they apply to the whole
        /// document while the page is shown.
        /// </summary>
        private const string PageStyle = @"<style>
        .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-label {
            color: white !important;
        }

        .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-material {
            color: white !important;
        }

        .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-material .e-spin-label {
            color: white !important;
        }

        #QuickView2 {
            color: #212529 !important;
        }

        #QuickView {
            color: white !important;
        }

        .e-fontover {
            font-family: 'Font Awesome 6 Pro' !important;
        }

        @media only screen and (min-width: 768px) {
            .screenwidth {
                height: calc(100% - 220px);
                width: 100%;
                width: 98vw;
            }
        }

        @media only screen and (max-width: 767px) {
            .screenwidth {
                height: calc(100% - 190px);
                width: 100%;
            }
        }

        .SearchOperationsDDDCsm {
            color: white !important;
            background: transparent !important;
            margin-top: 4px;
            border-color: white !important;
        }

        @media only screen and (max-width: 767px) {
            .custIconSize {
                line-height: 0em !important;
            }
        }

        .e-listbox-wrapper .e-list-group-item, .e-listbox-container .e-list-group-item {
            background-color: #FAFFAFA;
        }

        .e-clear-icon {
            color: #37B8EB !important;
        }

        .e-input-group-icon {
            color: #37B8EB !important;
        }

        #menuFSuppliers > .e-dropdown-btn.e-btn {
            background: transparent;
        }

        body {
            overflow-y: hidden;
        }

        .col-md {
            padding-left: 2px;
            padding-left: 17px;
        }

        .e-large {
            font-size: 18px;
            line-height: 1.8em;
            padding: 2px 12px 1px;
        }

        .e-small {
            font-size: 12px;
            line-height: 1.2em;
            padding: 2px 8px 1px;
        }

        .e-grid .e-rowcell {
            border-style: none !important;
        }

        .BatchOperationsDDDC {
        }

        .SearchOperationsDDDC {
        }

        .e-Circle_Help::before {
            content: '\e73d';
        }

        .e-Excel_Export:before {
        }

        .e-printer-01:before {
            font-size: 20px;
        }

        .e-Column_chooser fas fa-columns:before {
            font-size: 20px;
        }

        .e-Filter_B::before {
            font-size: 20px;
        }

        .e-Filter_B_on::before {
            font-size: 20px;
            color: gold;
        }

        .e-Filter_B_on::before {
            font-size: 20px;
            color: gold;
        }

        .e-Clearfilter_M::before {
            color: aqua !important;
        }

        .e-dropdown-btn.e-custom {
            width: 30px;
        }

        .e-dropdown-btn.e-custom .e-Filter_B::before {
            font-size: 20px;
        }

        .e-listview .e-text-content.e-checkbox .e-list-text {
            width: 100%;
        }

        .e-down::before {
            content: '\e969';
        }

        .e-checkbox-wrapper {
            margin: 5px 0 5px 0;
            display: block;
        }

        #dropDownFilterSuppliers {
            margin: 10px;
            min-width: 300px;
        }
    </style>";
    }
}
