/*
 * Blazor page component that lists the alternate suppliers of one stock item in a Syncfusion grid
 * and opens a details dialog to add or edit them. setDataForPage fetches the Stock into PageData
 * and then runs getPrices, which checks the date range and calls setSuppliers; setSuppliers posts
 * a search and replaces GridData, and the grid re-renders from it. The Add and Edit buttons first
 * make the details dialog render, wait until its reference is captured, and then open it; the
 * dialog's created callback reloads the grid. Search text and a date range are kept in browser
 * local storage between visits. Delete posts the checked rows and then reloads.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Buttons = Syncfusion.Blazor.Buttons;
using SplitButtons = Syncfusion.Blazor.SplitButtons;
using Navigations = Syncfusion.Blazor.Navigations;
using ModelsCore = mibetix.shared.ModelsCore;
using ModelsEx = mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages
{
    /// <summary>
    /// Page state is held in fields that the render methods, event handlers and load methods all
    /// read and write. It is not passed between calls. Both dispose methods run the same cleanup.
    /// </summary>
    [Route("/Objects/InventoryPages/InventoryAlternateSuppliersPage")]
    public class InventoryAlternateSuppliersPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Set by the reference capture in BuildRenderTree once the alert dialog has rendered; null
        /// before that.
        /// </summary>
        private AlertDialog AlertDialogs;

        /// <summary>
        /// Stays null until canshowalts is true and the nested details component has rendered.
        /// CreatePrice and editPrice wait on it.
        /// </summary>
        private InventoryAlternateSuppliersDetailsPage AltsDialog;

        /// <summary>
        /// Builds the page markup in code. Each sequence number is a fixed literal for its
        /// position, so the renderer can match frames between renders. Nested RenderFragments
        /// number their own frames from zero, so repeated numbers across fragments do not clash.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AlertDialog>(0);
            builder.AddAttribute(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(2, dialog => AlertDialogs = (AlertDialog)dialog);
            builder.CloseComponent();

            // The details dialog is added to the tree only after canshowalts is set. No code here
            // resets it, so once the dialog has been created it stays mounted for the life of the
            // page.
            if (canshowalts)
            {
                builder.OpenComponent<CascadingValue<List<RenameField>>>(3);
                builder.AddAttribute(4, "Name", "renameFields");
                builder.AddAttribute(5, "Value", renameFields);
                builder.AddAttribute(6, "ChildContent", (RenderFragment)RenderVocabCascade);
                builder.CloseComponent();
            }

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "id", "targetInventoryAlternatesPage");
            // Editing mode shows only the tab visibility checkbox, while the other mode shows the
            // actions, the Add button and the grid. The two blocks test opposite conditions, so
            // exactly one of them renders.
            if (_isEditing)
            {
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "row mt-3 ml-2");
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "col-md");
                builder.OpenComponent<SfCheckBox<bool?>>(13);
                builder.AddAttribute(14, "Label", "Tab Visibility");
                builder.AddAttribute(15, "LabelPosition", LabelPosition.After);
                builder.AddAttribute(16, "Checked", (bool?)isVisEx);
                // The checkbox is bound one way through Checked, and its changes go to
                // exvisCheckChanged, which keeps isVisEx in step.
                builder.AddAttribute(17, "ValueChange", EventCallback.Factory.Create<Buttons.ChangeEventArgs<bool?>>(this, exvisCheckChanged));
                builder.AddComponentReferenceCapture(18, box => expanderCheckbox = (SfCheckBox<bool?>)box);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            if (!_isEditing)
            {
                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "row mt-3 ml-1");
                builder.OpenElement(21, "div");
                builder.OpenComponent<SplitButtons.SfDropDownButton>(22);
                builder.AddAttribute(23, "Content", "Actions");
                builder.AddAttribute(24, "Items", ActionItems);
                builder.AddAttribute(25, "ChildContent", (RenderFragment)(events =>
                {
                    events.OpenComponent<SplitButtons.DropDownButtonEvents>(0);
                    // Menu selections are routed to MoreClick, which matches them by the item's
                    // text.
                    events.AddAttribute(1, "ItemSelected", EventCallback.Factory.Create<SplitButtons.MenuEventArgs>(this, MoreClick));
                    events.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.OpenElement(26, "div");
                builder.AddAttribute(27, "class", "ml-2");
                builder.OpenComponent<SfButton>(28);
                builder.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CreatePrice));
                builder.AddAttribute(30, "Disabled", isdisab);
                builder.AddAttribute(31, "CssClass", "e-success");
                builder.AddAttribute(32, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Add")));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(33, "div");
                builder.AddAttribute(34, "class", "container-fluid mt-3");
                // GridData is null until the first setSuppliers call completes, so a loader is
                // shown in the grid's place until then.
                if (GridData == null)
                {
                    builder.OpenComponent<CubeLoader>(35);
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<SfGrid<ModelsCore.Stock_Supplier>>(36);
                    builder.AddAttribute(37, "ID", "SalesPricingDG");
                    builder.AddAttribute(38, "AllowTextWrap", false);
                    builder.AddAttribute(39, "GridLines", GridLine.None);
                    builder.AddAttribute(40, "DataSource", GridData);
                    builder.AddAttribute(41, "Height", "400px");
                    builder.AddAttribute(42, "AllowGrouping", true);
                    builder.AddAttribute(43, "AllowMultiSorting", false);
                    builder.AddAttribute(44, "AllowFiltering", true);
                    builder.AddAttribute(45, "ChildContent", (RenderFragment)RenderGridContent);
                    // pricesDataGrid exists only after this branch has rendered. setSuppliers
                    // checks it for null, but the refresh calls in the dialog callbacks use it
                    // directly.
                    builder.AddComponentReferenceCapture(46, grid => pricesDataGrid = (SfGrid<ModelsCore.Stock_Supplier>)grid);
                    builder.CloseComponent();
                }
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.AddMarkupContent(47, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>");
            builder.AddMarkupContent(48, @"<style>
        html,
        body,
        #container {
            height: 100%;
            overflow: hidden;
            width: 100%;
        }


        tempInvis {
            visibility: hidden;
        }

        .DialogClass {
            max-width: 450px;
        }

        #defaultDialog table,
        #defaultDialog th,
        #defaultDialog td {
            border: 1px solid #D8D8D8;
            border-collapse: collapse;
        }

        #container {
            height: 365px;
        }

        #defaultDialog .e-dialog .e-footer-content {
            padding: 0px 10px 10px;
        }

        #target {
            min-height: 450px;
            height: 100%;
        }

        .e-dialog .e-dlgcontent {
            padding: 10px 16px 10px;
        }

        .e-radio + label .e-label {
            line-height: 18px;
        }

        td {
            padding: 4px;
        }

         .multiline{
    margin-top: 10px;
    width: 400px;

}
</style>");
        }

        /// <summary>
        /// Re-cascades the rename and vocabulary lists received from ancestors so that the details
        /// component sees them under the same names. It also wires that component's created and
        /// closed callbacks.
        /// </summary>
        private void RenderVocabCascade(RenderTreeBuilder cascade)
        {
            cascade.OpenComponent<CascadingValue<List<RegionalVocab>>>(0);
            cascade.AddAttribute(1, "Name", "regionalVocab");
            cascade.AddAttribute(2, "Value", regionalVocab);
            cascade.AddAttribute(3, "ChildContent", (RenderFragment)(details =>
            {
                details.OpenComponent<InventoryAlternateSuppliersDetailsPage>(0);
                details.AddAttribute(1, "additionalDetailsCreated", new Action<bool>(InventorySalesPricingPageDialogCreatedAlert));
                details.AddAttribute(2, "dialogClosed", new Action<bool>(InventorySalesPricingDetailsPageDialogClosedAlert));
                details.AddComponentReferenceCapture(3, page => AltsDialog = (InventoryAlternateSuppliersDetailsPage)page);
                details.CloseComponent();
            }));
            cascade.CloseComponent();
        }

        /// <summary>
        /// Grid children: a failure handler, the search toolbar, paging of 10 rows, Excel-style
        /// filtering, checkbox selection and the column set.
        /// </summary>
        private void RenderGridContent(RenderTreeBuilder grid)
        {
            grid.OpenComponent<GridEvents<ModelsCore.Stock_Supplier>>(0);
            grid.AddAttribute(1, "OnActionFailure", EventCallback.Factory.Create<FailureEventArgs>(this, gridFailure));
            grid.CloseComponent();

            grid.OpenComponent<Navigations.SfToolbar>(2);
            grid.AddAttribute(3, "ChildContent", (RenderFragment)RenderToolbarItems);
            grid.CloseComponent();

            grid.OpenComponent<GridPageSettings>(4);
            grid.AddAttribute(5, "PageSize", 10);
            grid.CloseComponent();

            grid.OpenComponent<GridFilterSettings>(6);
            grid.AddAttribute(7, "Type", Syncfusion.Blazor.Grids.FilterType.Excel);
            grid.CloseComponent();

            // Rows are selected only through their checkbox, and several rows can be checked at
            // once. These checked rows are what MoreClick reads for deletion.
            grid.OpenComponent<GridSelectionSettings>(8);
            grid.AddAttribute(9, "CheckboxOnly", true);
            grid.AddAttribute(10, "CheckboxMode", CheckboxSelectionType.ResetOnRowClick);
            grid.AddAttribute(11, "Type", SelectionType.Multiple);
            grid.CloseComponent();

            grid.OpenComponent<GridColumns>(12);
            grid.AddAttribute(13, "ChildContent", (RenderFragment)RenderGridColumns);
            grid.CloseComponent();
        }

        private void RenderToolbarItems(RenderTreeBuilder toolbar)
        {
            toolbar.OpenComponent<Navigations.ToolbarItems>(0);
            toolbar.AddAttribute(1, "ChildContent", (RenderFragment)(items =>
            {
                items.OpenComponent<Navigations.ToolbarItem>(0);
                items.AddAttribute(1, "Width", "120");
                items.AddAttribute(2, "Type", Navigations.ItemType.Input);
                items.AddAttribute(3, "TooltipText", "Search using entered text");
                items.AddAttribute(4, "Template", (RenderFragment)RenderSearchTemplate);
                items.CloseComponent();
            }));
            toolbar.CloseComponent();
        }

        /// <summary>
        /// The text box binds two ways to searchName and sends committed values to searchChanged.
        /// The search button runs searchEntity, so typing alone does not query the server.
        /// </summary>
        private void RenderSearchTemplate(RenderTreeBuilder search)
        {
            search.OpenElement(0, "div");
            search.AddAttribute(1, "class", "ml-4");
            search.OpenComponent<SfTextBox>(2);
            search.AddAttribute(3, "Placeholder", "Search");
            search.AddAttribute(4, "ValueChange", EventCallback.Factory.Create<ChangedEventArgs>(this, searchChanged));
            search.AddAttribute(5, "CssClass", "SearchOperationsDDDC");
            search.AddAttribute(6, "ShowClearButton", true);
            search.AddAttribute(7, "Input", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.InputEventArgs>(this, Input));
            search.AddAttribute(8, "Value", searchName);
            search.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchName = value));
            search.AddAttribute(10, "ValueExpression", (Expression<Func<string>>)(() => searchName));
            search.AddComponentReferenceCapture(11, box => searchBox = (SfTextBox)box);
            search.CloseComponent();
            search.OpenComponent<SfButton>(12);
            search.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, searchEntity));
            search.AddAttribute(14, "CssClass", "mb-1 mt-1 e-flat");
            search.AddAttribute(15, "IsPrimary", true);
            search.AddAttribute(16, "ChildContent", (RenderFragment)(icon => icon.AddMarkupContent(0, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>")));
            search.CloseComponent();
            search.CloseElement();
        }

        /// <summary>
        /// Columns: the selection checkbox, an Edit link, the hidden key and two supplier text
        /// columns. The text columns are templated because their values come from the nested
        /// Supplier object.
        /// </summary>
        private void RenderGridColumns(RenderTreeBuilder columns)
        {
            columns.OpenComponent<GridColumn>(0);
            columns.AddAttribute(1, "Type", ColumnType.CheckBox);
            columns.AddAttribute(2, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
            columns.AddAttribute(3, "AutoFit", false);
            columns.AddAttribute(4, "AllowResizing", false);
            columns.AddAttribute(5, "MinWidth", "50");
            columns.AddAttribute(6, "Width", "50");
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(7);
            columns.AddAttribute(8, "HeaderText", "Edit");
            columns.AddAttribute(9, "Width", "80");
            columns.AddAttribute(10, "MinWidth", "80");
            columns.AddAttribute(11, "Template", (RenderFragment<object>)(context => cell =>
            {
                cell.OpenElement(0, "div");
                cell.OpenComponent<SfButton>(1);
                cell.AddAttribute(2, "CssClass", "e-link");
                // The template context is the row's Stock_Supplier, and that row is passed to
                // editPrice so the dialog opens on it.
                cell.AddAttribute(3, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => editPrice(context as ModelsCore.Stock_Supplier)));
                cell.AddAttribute(4, "ChildContent", (RenderFragment)(label => label.AddContent(0, "Edit")));
                cell.CloseComponent();
                cell.CloseElement();
            }));
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(12);
            // AlternateSupplierID is the grid's primary key and is kept hidden, so rows stay
            // identifiable without showing the ID.
            columns.AddAttribute(13, "Field", "AlternateSupplierID");
            columns.AddAttribute(14, "HeaderText", "AlternateSupplierID");
            columns.AddAttribute(15, "IsPrimaryKey", true);
            columns.AddAttribute(16, "Visible", false);
            columns.AddAttribute(17, "AllowEditing", false);
            columns.AddAttribute(18, "EditType", EditType.DefaultEdit);
            columns.AddAttribute(19, "Type", ColumnType.String);
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(20);
            columns.AddAttribute(21, "HeaderText", "Name");
            columns.AddAttribute(22, "AllowEditing", false);
            columns.AddAttribute(23, "Width", "300");
            columns.AddAttribute(24, "Type", ColumnType.String);
            columns.AddAttribute(25, "Visible", true);
            columns.AddAttribute(26, "Template", (RenderFragment<object>)(context => cell =>
            {
                var op = context as ModelsCore.Stock_Supplier;
                cell.OpenElement(0, "div");
                // A row with no Supplier renders an empty cell rather than a name.
                if (op.Supplier != null)
                {
                    cell.AddContent(1, op.Supplier.CustomerNameFull);
                }
                cell.CloseElement();
            }));
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(27);
            columns.AddAttribute(28, "HeaderText", "Phone");
            columns.AddAttribute(29, "AllowEditing", false);
            columns.AddAttribute(30, "Width", "300");
            columns.AddAttribute(31, "Type", ColumnType.String);
            columns.AddAttribute(32, "Visible", true);
            columns.AddAttribute(33, "Template", (RenderFragment<object>)(context => cell =>
            {
                var op = context as ModelsCore.Stock_Supplier;
                cell.OpenElement(0, "div");
                if (op.Supplier != null)
                {
                    cell.AddContent(1, op.Supplier.Phone);
                }
                cell.CloseElement();
            }));
            columns.CloseComponent();
        }

/// <summary>
/// Replaced with a single "Search" entry on first render.
/// </summary>
public List<string> toolBarForSpare = new List<string>();

/// <summary>
/// Default search window runs from one year back to one day ahead. Stored values replace these on
/// first render when local storage has them.
/// </summary>
public DateTime? StartValue { get; set; }= DateTime.Now.AddYears(-1);


public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);

/// <summary>
/// Created on first render and released in the dispose methods.
/// </summary>
private DotNetObjectReference<InventoryAlternateSuppliersPage>? ObjectReference;

/// <summary>
/// Filled by loadActionList on first render and shown in the Actions dropdown.
/// </summary>
public List<SplitButtons.DropDownMenuItem> ActionItems = new List<SplitButtons.DropDownMenuItem>();



public bool Checked { get; set; } = true;
[CascadingParameter(Name = "renameFields")]
    private List<RenameField> renameFields { get; set; }
    [CascadingParameter(Name = "regionalVocab")]
    private List<RegionalVocab> regionalVocab { get; set; }

    [Inject]
    private HttpService httpService { get; set; }
    [Inject]
    private HttpClient _httpClient { get; set; }
    [Inject]
public NavigationManager NavigationManager { get; set; }
    [Inject]
        public IJSRuntime JsRuntime { get; set; }
     /// <summary>
     /// Initial tab visibility; copied into isVisEx on first render only.
     /// </summary>
     [Parameter]
    public bool isVisExp { get; set; }
     [Inject]
    public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }
    /// <summary>
    /// When true at first render, it triggers a load of selContact and is then set back to false.
    /// </summary>
    [Parameter]
    public bool ExpanderChangedd { get; set; }
    [Parameter]
    public long selContact { get; set; }
  
  

     [CascadingParameter(Name = "configItems")]
    private controlsConfigTemp? ccT { get; set; }
        public bool firstNameField { get; set; }
     [CascadingParameter(Name = "layoutID")]
    private string layoutID { get; set; }
    

    /// <summary>
    /// Nothing is loaded here; loading happens in OnAfterRenderAsync or through setDataForPage.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        
    
        


    }


    private async Task loadActionList()
    {   
        // This text must match the string tested in MoreClick, because the menu item is recognised
        // by its text alone.
        ActionItems.Add(new SplitButtons.DropDownMenuItem(){ Text = "Delete Alternate"});
        



    }

 

    

    /// <summary>
    /// Opens the details dialog for a new entry. It passes no record and true, whereas editPrice
    /// passes the clicked row and false.
    /// </summary>
    public async void CreatePrice(MouseEventArgs args)
    {   
        canshowalts = true;

        await InvokeAsync(StateHasChanged);
        if(!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            // Waits for the re-render that creates the details dialog before it is used; on
            // Android and iOS the fixed wait is skipped, and the loop below waits for the render
            // instead.
            await Task.Delay(1000);
        }
        // Yields on each pass until the reference capture in RenderVocabCascade assigns
        // AltsDialog. On later calls the dialog is already mounted, so the loop exits at once.
        while (AltsDialog == null)
        {
            await Task.Yield();
        }
        AltsDialog.openDialog(PageData, null, true);
        
    }
     /// <summary>
     /// The stock item whose alternates are listed. Its StockID is the ParentID of each search, and
     /// it is handed to the dialog.
     /// </summary>
     public ModelsCore.Stock PageData { get; set; }
    public bool isVisEx { get; set; }
    [Parameter]
    public Action<bool,string> expanderChanged { get; set; }

   private bool isdisab;


       /// <summary>
       /// Runs when the dialog reports a save. It reloads the rows, then refreshes the grid so the
       /// new GridData is shown.
       /// </summary>
       public async void InventorySalesPricingPageDialogCreatedAlert(bool args)
    {
        await getPrices();
        pricesDataGrid.Refresh();
        StateHasChanged();

    }
public async void InventorySalesPricingDetailsPageDialogClosedAlert(bool args)
    {
        StateHasChanged();
    }

  /// <summary>
  /// Same sequence as CreatePrice, but it opens the dialog on an existing row.
  /// </summary>
  private async void editPrice( ModelsCore.Stock_Supplier args)
    {   
        canshowalts = true;
        await InvokeAsync(StateHasChanged);
        if(!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
        {
            await Task.Delay(1000);
        }
        while (AltsDialog == null)
        {
            await Task.Yield();
        }
        AltsDialog.openDialog(PageData, args, false);
    }

    /// <summary>
    /// Reloads and refreshes the grid; setSuppliers already requests a re-render.
    /// </summary>
    public async void priceCreated(bool refresh)
    {


        await getPrices();
        pricesDataGrid.Refresh();
    }


  
    [Parameter]
    public string PanelGUID { get; set; }
   
   
  private bool avoidSaveOnEnter = false;

     public async void MoreClick(SplitButtons.MenuEventArgs args)
    {
            if(args.Item.Text == "Delete Alternate")
            {
                deletePrice(await pricesDataGrid.GetSelectedRecordsAsync());
            }
    }

        /// <summary>
        /// Sends all checked rows in one request. The boolean reply is read but does not change the
        /// flow, and the grid is reloaded either way. An empty selection is still posted.
        /// </summary>
        private async void deletePrice(List<ModelsCore.Stock_Supplier> args)
    {   
        await httpService.setToken();
        // ReferenceHandler.Preserve makes the serializer write and expect $id/$ref metadata for
        // shared objects. The same options are therefore used to read the reply.
        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };

       var response = await _httpClient.PostAsJsonAsync<List<ModelsCore.Stock_Supplier>>("/DeleteStockSupplierAlternates", args, options);
               await response.Content.ReadFromJsonAsync<bool>(options);

        await getPrices();

    }
    /// <summary>
    /// Posts one request per ChangeLog entry and reloads the grid after each one. An empty list
    /// sends nothing.
    /// </summary>
    private async void deleteHistory(List<ChangeLog> args)
    {   
        foreach(var rem in args)
        {
        await httpService.setToken();
        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };

       var response = await _httpClient.PostAsJsonAsync<ChangeLog>("/DeleteChangeLog", rem, options);
               await response.Content.ReadFromJsonAsync<bool>(options);
        

      
        await getPrices();
        }

    }

    /// <summary>
    /// Grid action failures reach this handler, which does nothing with them.
    /// </summary>
    private async void gridFailure(FailureEventArgs args)
    {
        
    }

   

    

    /// <summary>
    /// Fetches the stock by ID. PageData is replaced only when it is null or not equal to the
    /// fetched object, but the supplier list is reloaded in every case. It always returns true.
    /// </summary>
    public async System.Threading.Tasks.Task<bool> setDataForPage(long selectedContactsid)
    {

         await httpService.setToken();
        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };

        var selectedContacts = await _httpClient.GetFromJsonAsync<ModelsCore.Stock>("/GetStockByIDAsync?stockID=" + selectedContactsid.ToString(), options);

            if(PageData == null || !PageData.Equals(selectedContacts))
            {
         await setDataSources(selectedContacts);
            }
         await setDropdownSources();
         return true;

        
    }

    /// <summary>
    /// The cascaded isEditing is copied into _isEditing on every parameter update, and rendering
    /// reads the copy.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;
    }

    
    /// <summary>
    /// This handler is not attached to the grid; RenderGridContent registers only OnActionFailure.
    /// </summary>
    public void OnActionBegin(ActionEventArgs<ModelsCore.ChangeLog> args)
    {
     
       
        
    }

    
    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }

/// <summary>
/// Trace for an empty box: null becomes "", the spinner is shown, then "" becomes null, so null is
/// what gets stored and searched. The spinner is hidden only inside setSuppliers, which getPrices
/// skips when either date is null.
/// </summary>
public async void searchEntity()
        {
            if(searchText == null)
            {
                searchText = "";
            }
            await pricesDataGrid.ShowSpinnerAsync();
            if(searchText=="")
            {
                searchText = null;
            }
             await localStorage.SetItemAsync("searchPricingText", searchText);
            await getPrices();
            
        }
  /// <summary>
  /// Only the Enter key sets avoidSaveOnEnter, and no code here sets it back.
  /// </summary>
  public async void keypressH(KeyboardEventArgs args)
    {
  
   
            if (args.Key == "Enter") {
               avoidSaveOnEnter = true;
            }
    }
        SfTextBox searchBox;

      

        /// <summary>
        /// Reads the typed value but keeps nothing. searchText changes only in searchChanged.
        /// </summary>
        public   void Input(Syncfusion.Blazor.Inputs.InputEventArgs args)
        {
            var value = args.Value;
        }
         /// <summary>
         /// Holds the committed text until searchEntity sends it.
         /// </summary>
         private void searchChanged(ChangedEventArgs args)
        {   
            var value = args.Value;
            searchText = args.Value;
        }

        public List<ModelsEx.MiniCustomer>? CustomersSuppliers { get; set; } = new List<ModelsEx.MiniCustomer>();

        public string defVal = "";
        public string nameOfString = "";

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        /// <summary>
        /// Example: when the EditStock permission is false it returns {disabled: true}; otherwise
        /// it returns an empty dictionary, so no attribute is added.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> htmlAttr = new Dictionary<string, object>();
            if (permMethods.Permission.EditStock == false){ htmlAttr.Add("disabled", true);}
            return htmlAttr;
        }
        
        //grids
        private SfGrid<ModelsCore.Stock_Supplier>? pricesDataGrid { get; set; }

        /// <summary>
        /// Replaced with a new collection on every search rather than updated in place.
        /// </summary>
        public ObservableCollection<ModelsCore.Stock_Supplier>? GridData { get; set; }


        private SfDialog? DialogObj { get; set; }

        EditForm? mainForm;

        SfCheckBox<bool?>? expanderCheckbox;
         private void OnChangeHandler(Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

      

        public ValidationMessage<ModelsCore.Customers_Contacts>? valMessage;

        /// <summary>
        /// Marks the named PageData field as changed and asks the EditContext to re-run validation
        /// display. A null field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string? fieldN)
        {
            if(fieldN != null)
            {
                var fci = new FieldIdentifier(PageData, fieldN);
                if(fci.FieldName != null)
                {
                    if(fci.Model != null)
                    {
                        args.NotifyFieldChanged(fci);
                        args.NotifyValidationStateChanged();
                    }
                }
            }
        }

 

    

        /// <summary>
        /// Gates rendering of the details dialog; set by CreatePrice and editPrice.
        /// </summary>
        public bool canshowalts = false;

public bool isLookingUp;

public bool CanRenderDetails = false;

    /// <summary>
    /// Searches at most 1000 alternates of PageData's stock using the current searchText, so
    /// PageData must already be set. The returned list becomes GridData, then the spinner started
    /// by searchEntity is hidden.
    /// </summary>
    public async System.Threading.Tasks.Task<bool> setSuppliers()
    {
        ModelsCore.searchStkAltSupData altd = new ModelsCore.searchStkAltSupData(){MaxResults = 1000, ParentID = PageData.StockID, SearchText=searchText};


         
                    await httpService.setToken();
        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };


                var response = await _httpClient.PostAsJsonAsync<ModelsCore.searchStkAltSupData>("/SearchStockSupplierAlternates", altd, options);
                var con = await response.Content.ReadFromJsonAsync<List<ModelsCore.Stock_Supplier>>(options);
                GridData = new ObservableCollection<ModelsCore.Stock_Supplier>(con);   
           
        if(pricesDataGrid != null)
        {
                await pricesDataGrid.HideSpinnerAsync();
        }
                    StateHasChanged();
            return true;
    }

    /// <summary>
    /// Only reloads the alternates; setDataForPage calls it after setting PageData.
    /// </summary>
    public async System.Threading.Tasks.Task<bool> setDropdownSources()
    {

        
                    await getPrices();
            return true;

    }

    private bool _isEditing { get; set; }
    [CascadingParameter(Name = "_isEditing")]
    private bool isEditing { get; set; }
   
    private bool DlgVisible = false;
    
     [Parameter]
    public Action<bool> tabRefresh { get; set; }

  

    /// <summary>
    /// Stores the stock and re-renders without loading suppliers; setDataForPage follows it with
    /// setDropdownSources.
    /// </summary>
    public async Task<bool> setDataSources(ModelsCore.Stock selectedContacts)
    {
        PageData = selectedContacts;
        StateHasChanged();
        return true;
      
    }
    [Parameter]
    public Action<bool> fieldUpdatedCasc { get; set; }
    /// <summary>
    /// Flips isVisEx instead of copying the event value, so the two stay aligned only while each
    /// change event is one toggle. Example: isVisEx false and the box is checked, so isVisEx
    /// becomes true and expanderChanged(true, PanelGUID) runs. fieldUpdatedCasc is called even when
    /// Checked is null.
    /// </summary>
    public async void exvisCheckChanged(Buttons.ChangeEventArgs<bool?> args)
    {
   
        
        isVisEx = !isVisEx;
        if(args.Checked != null)
        {
        expanderChanged(args.Checked.Value, PanelGUID);
        }
        fieldUpdatedCasc(true);
        StateHasChanged();
     
    }

      /// <summary>
      /// All setup runs on the first render only. The optional data load runs before the stored
      /// search text and dates are restored. That first search therefore uses searchText's default
      /// of "" and the default dates.
      /// </summary>
      protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender) {
      
            ObjectReference = DotNetObjectReference.Create(this);
            isVisEx = isVisExp;
            CanRenderDetails = true;   
            Console.WriteLine("initcontdetails");
            if(ExpanderChangedd)
            {
                ExpanderChangedd = false;
          
                await setDataForPage(selContact);
            }

await loadActionList();
            toolBarForSpare = new List<string>(){"Search"};
            string? searchTextJson= await localStorage.GetItemAsync<string>("searchPricingText");
                            searchText = searchTextJson;                
                             // Both a null entry and the literal text "null" are treated as no
                             // saved search and become "", and the box shows the result.
                             if(searchText =="null")
                             {
                                 searchText = null;
                             }
                             if(searchText == null)
                             {
                                 searchText = "";
                             }
                 searchName = searchText;
                             // Stored dates replace the defaults only when present; otherwise the
                             // defaults stay.
                             DateTime? searchHistoryStart = await localStorage.GetItemAsync<DateTime?>("searchPricingStartValue");
                             searchHistoryStartValue = searchHistoryStart;
                             if(searchHistoryStartValue != null)
                             {
                                StartValue = searchHistoryStartValue;
                             }
                              DateTime? searchHistoryEnd = await localStorage.GetItemAsync<DateTime?>("searchPricingEndValue");
                             searchHistoryEndValue = searchHistoryEnd;
                             if(searchHistoryEndValue != null)
                             {
                                EndValue = searchHistoryEndValue;
                             }
               
}
}

         

         private DateTime? searchHistoryStartValue;

        private DateTime? searchHistoryEndValue;   

/// <summary>
/// The date range is saved and the grid reloaded only when both ends are set. A cleared range
/// updates the properties but triggers no reload.
/// </summary>
private async void onChange(RangeEventArgs args)
    {   
        
        StartValue = args.StartDate;
        EndValue = args.EndDate;
        if(StartValue != null && EndValue != null)
        {

       
            await localStorage.SetItemAsync("searchPricingStartValue", StartValue);
            await localStorage.SetItemAsync("searchPricingEndValue", EndValue);
            await getPrices();
            StateHasChanged();

        }
    }

    

      /// <summary>
      /// Two-way bound to the search text box's Value.
      /// </summary>
      public string searchName { get; set; }


  
  private string searchText = "";

 

  

   bool selDD;
private bool isPressing;

        /// <summary>
        /// A search runs only when both dates are set. Before that, a StartValue earlier than the
        /// fixed cutoff is reset to one year before now, and an EndValue earlier than it is reset
        /// to now; later values are kept. The dates themselves are not part of the search request.
        /// </summary>
        public async Task<bool> getPrices()
    {
        if(StartValue != null && EndValue != null)
        {
                    //fix dates 
        if(DateTime.Compare((DateTime)StartValue, new DateTime(1755, 8, 1)) < 0)
        {
            StartValue = DateTime.Now.AddYears(-1);
        }
        if(DateTime.Compare((DateTime)EndValue, new DateTime(1755, 8, 1)) < 0)
        {
            EndValue = DateTime.Now;
        }

            await setSuppliers();
        }
      
  
    return true;
    }

  

    

    /// <summary>
    /// Empties the grid rows, menu items and customer list, and releases the .NET object reference
    /// if one was created.
    /// </summary>
    public async void Dispose()
    {
        if (GridData != null) {
            GridData.Clear();
        }

      

        ActionItems.Clear();
        CustomersSuppliers.Clear();   

        if (ObjectReference != null) {
            ObjectReference?.Dispose();
        }
   
        
    }

    /// <summary>
    /// Same cleanup as Dispose, for asynchronous disposal.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
         if (GridData != null) {
            GridData.Clear();
         }

      

         ActionItems.Clear();
         CustomersSuppliers.Clear();
         if (ObjectReference != null) {
                ObjectReference?.Dispose();
            }
   
     }

    /// <summary>
    /// Releases only the object reference; the lists are left as they are.
    /// </summary>
    public async void DisposeOld()
    {
     
        if (ObjectReference != null) {
            ObjectReference?.Dispose();
        }
    }
    }
}
