/*
 * Shows a modal dialog with a checkbox grid of groups and assigns the checked groups to a list of
 * customers. After the first render it posts a search for up to 100 groups, puts the result in
 * GridData and sets CanRender, which lets the grid render. A caller passes the customers to
 * openDialog, which stores them in selCust and shows the dialog. On Yes, for each customer it
 * fetches the groups the customer already has, posts only the checked groups that are missing,
 * hides the dialog and calls dialogClosed(true).
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using static System.Net.WebRequestMethods;
using System.Text.Json.Serialization;
using System.Net.Http;
using Microsoft.AspNetCore.Components.Authorization;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Accelist.FluentValidation.Blazor;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Navigations;
using mibetix.Global;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor;
using System.Runtime.CompilerServices;
using System.Net;

namespace mibetix.MelbeVik.Pages.CRM.CustomerPages
{
    /// <summary>
    /// Routable component whose whole markup, including its own style block, is produced in
    /// BuildRenderTree.
    /// </summary>
    [Route("/CRM/CustomersPages/CustomersGroup")]
    public class CustomersGroup :  ComponentBase,  IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created once after the first render and released by each of the dispose methods.
        /// </summary>
        private DotNetObjectReference<CustomersGroup> ObjectReference { get; set; }
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        HttpClient _httpClient { get; set; }

        /// <summary>
        /// The cascaded list is the ancestor's own instance, so the Clear calls in the dispose
        /// methods empty it for the ancestor too.
        /// </summary>
        [CascadingParameter(Name = "selectedConts")]
       private List<Customers> selectedContacts { get; set; }
        /// <summary>
        /// Passed as the grid's Toolbar attribute; this class never adds items to it.
        /// </summary>
        public List<string> toolBarForSpare = new List<string>();
        /// <summary>
        /// Filled by the reference capture in BuildRenderTree, so it is null until the first render
        /// and openDialog must not be called before then.
        /// </summary>
        private SfDialog DialogObj;
        /// <summary>
        /// These two fields are not what the dialog shows; the Yes and No buttons are built
        /// separately in BuildRenderTree with their own text and handlers.
        /// </summary>
        public DialogButton OkBtn = new DialogButton { Content = "Yes", IsPrimary = true };
        public DialogButton CancelBtn = new DialogButton { Content = "No" };
        /// <summary>
        /// Bound to the read-only text box under the grid.
        /// </summary>
        public string errorText = "";
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;
        /// <summary>
        /// Holds the very list passed to openDialog, not a copy, so clearing it on dispose also
        /// empties the caller's list.
        /// </summary>
        private List<Customers> selCust;

        /// <summary>
        /// Invoked only after a Yes click has finished its requests, never on No, so the parent
        /// must set it before the user can press Yes.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        public ObservableCollection<Groups> GridData { get; set; }
        /// <summary>
        /// Gates creation of the grid; until it is true customergroupsDataGrid stays null because
        /// the grid is never rendered.
        /// </summary>
        public bool CanRender { get; set; } = false;
        private SfGrid<Groups> customergroupsDataGrid;
        /// <summary>
        /// Being async void, the caller cannot await the show or catch its exceptions; the customer
        /// list must be stored before the dialog opens because OnOKClick reads it.
        /// </summary>
        public async void openDialog(List<Customers> _selCust)
        
        {
            
            selCust= _selCust;
            await DialogObj.ShowAsync();
        }
        /// <summary>
        /// Splits a "horizontal vertical" string on a space: "left top" gives Xvalue "left" and
        /// Yvalue "top", while "right" gives Xvalue "right" and keeps the old Yvalue because
        /// ElementAtOrDefault(1) returns null.
        /// </summary>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<string> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ').ElementAtOrDefault(1) ?? Yvalue;
            StateHasChanged();
        }
        /// <summary>
        /// Runs the requests one after another. For example, if a customer already has groups 3 and
        /// 5 and groups 3 and 7 are checked, only group 7 is posted for that customer. With an
        /// empty customer list no request is made, but the dialog still hides and
        /// dialogClosed(true) is still called.
        /// </summary>
        private async void OnOKClick()
        {

            foreach (Customers cc in selCust)
            {
                // The token call is awaited before every request in this component.
                await httpService.setToken();
                // ReferenceHandler.Preserve writes and reads $id/$ref metadata and property names
                // are matched case-sensitively, so the server has to use the same JSON shape.
                var options = new JsonSerializerOptions { ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128, PropertyNameCaseInsensitive = false, };
                var response = await _httpClient.PostAsJsonAsync("/GetGroupsForCustomer", cc.CustomerID, options);
                var custGroups = await response.Content.ReadFromJsonAsync<List<Customers_Groups>>(options);

                // The grid's current checkbox selection decides which groups are assigned; it is
                // read again for each customer.
                List<Groups> s = await customergroupsDataGrid.GetSelectedRecordsAsync();
                foreach (Groups g in s)
                {
                    // A group counts as already assigned when any existing link has the same
                    // GroupID.
                    if(custGroups.Count(x=>x.GroupID==g.GroupID)==0)
                    {
                        addCustGroupData dd = new addCustGroupData();
                        dd.custId = cc.CustomerID;
                        dd.g = g;
                        await httpService.setToken();
                        var optionsArgs = new JsonSerializerOptions { ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128, PropertyNameCaseInsensitive = false, };
                        var response2 = await _httpClient.PostAsJsonAsync("/CreateAndAddCustomerGroup", dd, optionsArgs);
                        var assignments = await response2.Content.ReadFromJsonAsync<List<Customers_Groups>>(optionsArgs);

                    }
                }
              
             
            }
            // The dialog is hidden before the parent is told, so the parent's handler runs with
            // the dialog already closing.
            await DialogObj.HideAsync();
            dialogClosed(true);

            
        }
        /// <summary>
        /// Closes without calling dialogClosed; the hide task is not awaited, so the method returns
        /// before the dialog has finished closing.
        /// </summary>
        private void OnCancelClick()
        {
            DialogObj.HideAsync();
        }
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }
        /// <summary>
        /// Does nothing; the groups are loaded in OnAfterRenderAsync instead.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {

          
        }
       /// <summary>
       /// Blazor does not re-render on its own after this method, so the loaded groups appear on
       /// this component's next render.
       /// </summary>
       protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // A search with null filters and MaxResults 100 asks the endpoint for up to 100
                // groups with no filtering.
                searchCustGroupData args = new searchCustGroupData();

                args.MaxResults = 100;
                args.gs = null;
                args.id = null;
                args.searchText = null;
                await httpService.setToken();
                var options = new JsonSerializerOptions { ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128, PropertyNameCaseInsensitive = false, };
                var response = await _httpClient.PostAsJsonAsync("/SimpleSearchGroups", args, options);
                var records = await response.Content.ReadFromJsonAsync<List<Groups>>(options);
                // If the response body is JSON null, records is null and the ObservableCollection
                // constructor throws ArgumentNullException.
                GridData = new ObservableCollection<Groups>(records);
                
                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
                

            }
        }


        /// <summary>
        /// Releases only the object reference and leaves the lists untouched, unlike Dispose and
        /// DisposeAsync.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();

            }

        }

        /// <summary>
        /// Sequence numbers are fixed constants that Blazor uses to diff renders, so any added
        /// frame needs its own unique number that keeps the order increasing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetCustomersGroup");
            builder.OpenComponent<SfDialog>(2);
            builder.AddAttribute(3, "Width", "250px");
            // The dialog starts hidden; openDialog shows it and the button handlers hide it again.
            builder.AddAttribute(4, "Visible", false);
            builder.AddAttribute(5, "IsModal", true);
            builder.AddAttribute(6, "ShowCloseIcon", true);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(8);
                dialogBuilder.AddAttribute(9, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(10, "<div style=\"text-align: left;font-weight:350;\">Group Customers</div>");
                }));
                dialogBuilder.AddAttribute(11, "Content", (RenderFragment)(contentBuilder =>
                {
                    // While the groups are not loaded a loader element is emitted, and the early
                    // return skips the grid and the text box.
                    if (GridData == null)
                    {
                        contentBuilder.OpenElement(12, "CubeLoader");
                        contentBuilder.CloseElement();
                        return;
                    }
                    contentBuilder.OpenElement(13, "div");
                    contentBuilder.AddAttribute(14, "style", "height:calc(100% - 350px);width:100%;");
                    contentBuilder.AddAttribute(15, "class", "control-section");
                    contentBuilder.OpenElement(16, "div");
                    contentBuilder.AddAttribute(17, "style", "height:100%;");
                    contentBuilder.AddAttribute(18, "class", "content-wrapper");
                    contentBuilder.OpenElement(19, "div");
                    contentBuilder.AddAttribute(20, "style", "height:100%;");
                    contentBuilder.OpenElement(21, "div");
                    contentBuilder.AddAttribute(22, "style", "height:100%; min-height:300px; width:100%;");
                    // The grid needs both loaded data and CanRender, and both are set together in
                    // OnAfterRenderAsync.
                    if (CanRender)
                    {
                        contentBuilder.OpenComponent<SfGrid<Groups>>(23);
                        contentBuilder.AddAttribute(24, "ID", "customergroupsFieldsDG");
                        contentBuilder.AddAttribute(25, "AllowPaging", true);
                        contentBuilder.AddAttribute(26, "GridLines", Syncfusion.Blazor.Grids.GridLine.Both);
                        contentBuilder.AddAttribute(27, "DataSource", GridData);
                        contentBuilder.AddAttribute(28, "Height", "100%");
                        contentBuilder.AddAttribute(29, "Toolbar", toolBarForSpare);
                        contentBuilder.AddAttribute(30, "AllowSelection", true);
                        contentBuilder.AddAttribute(31, "AllowSorting", true);
                        contentBuilder.AddAttribute(32, "AllowResizing", false);
                        contentBuilder.AddAttribute(33, "AllowFiltering", true);
                        contentBuilder.AddAttribute(34, "ChildContent", (RenderFragment)(gridBuilder =>
                        {
                            gridBuilder.OpenComponent<GridEvents<Groups>>(35);
                            gridBuilder.CloseComponent();

                            gridBuilder.OpenComponent<GridPageSettings>(37);
                            gridBuilder.AddAttribute(38, "PageSize", 10);
                            gridBuilder.CloseComponent();

                            gridBuilder.OpenComponent<GridFilterSettings>(40);
                            gridBuilder.AddAttribute(41, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
                            gridBuilder.CloseComponent();

                            // Rows can be selected only through their checkboxes, several at once,
                            // and this selection is what GetSelectedRecordsAsync returns in
                            // OnOKClick.
                            gridBuilder.OpenComponent<GridSelectionSettings>(43);
                            gridBuilder.AddAttribute(44, "CheckboxOnly", true);
                            gridBuilder.AddAttribute(45, "CheckboxMode", Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick);
                            gridBuilder.AddAttribute(46, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
                            gridBuilder.CloseComponent();

                            gridBuilder.OpenComponent<GridColumns>(48);
                            gridBuilder.AddAttribute(49, "ChildContent", (RenderFragment)(columnsBuilder =>
                            {
                                columnsBuilder.OpenComponent<GridColumn>(50);
                                columnsBuilder.AddAttribute(51, "Type", Syncfusion.Blazor.Grids.ColumnType.CheckBox);
                                columnsBuilder.AddAttribute(52, "TextAlign", Syncfusion.Blazor.Grids.TextAlign.Center);
                                columnsBuilder.AddAttribute(53, "AutoFit", false);
                                columnsBuilder.AddAttribute(54, "AllowResizing", false);
                                columnsBuilder.AddAttribute(55, "MinWidth", "50");
                                columnsBuilder.AddAttribute(56, "Width", "50");
                                columnsBuilder.CloseComponent();

                                columnsBuilder.OpenComponent<GridColumn>(58);
                                // The hidden GroupID column is the primary key the grid uses to
                                // identify rows, including selected ones.
                                columnsBuilder.AddAttribute(59, "Field", "GroupID");
                                columnsBuilder.AddAttribute(60, "HeaderText", "ID");
                                columnsBuilder.AddAttribute(61, "AllowEditing", false);
                                columnsBuilder.AddAttribute(62, "Visible", false);
                                columnsBuilder.AddAttribute(63, "IsPrimaryKey", true);
                                columnsBuilder.AddAttribute(64, "Width", "400");
                                columnsBuilder.CloseComponent();

                                columnsBuilder.OpenComponent<GridColumn>(66);
                                columnsBuilder.AddAttribute(67, "Field", "GroupName");
                                columnsBuilder.AddAttribute(68, "HeaderText", "Name");
                                columnsBuilder.AddAttribute(69, "AllowEditing", false);
                                columnsBuilder.AddAttribute(70, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                                columnsBuilder.CloseComponent();
                            }));
                            gridBuilder.CloseComponent();
                        }));
                        // Captures the grid instance that OnOKClick reads the selected rows from.
                        contentBuilder.AddComponentReferenceCapture(71, reference => customergroupsDataGrid = (SfGrid<Groups>)reference);
                        contentBuilder.CloseComponent();
                    }
                    contentBuilder.CloseElement();

                    // Read-only display of errorText; the ValueChanged callback writes any change
                    // back to the field.
                    contentBuilder.OpenComponent<SfTextBox>(73);
                    contentBuilder.AddAttribute(74, "Placeholder", "");
                    contentBuilder.AddAttribute(75, "Multiline", true);
                    contentBuilder.AddAttribute(76, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
                    contentBuilder.AddAttribute(77, "Readonly", true);
                    contentBuilder.AddAttribute(78, "Value", errorText);
                    contentBuilder.AddAttribute(79, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { errorText = value; }));
                    contentBuilder.AddAttribute(80, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => errorText));
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                    contentBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogButtons>(82);
                dialogBuilder.AddAttribute(83, "ChildContent", (RenderFragment)(buttonsBuilder =>
                {
                    buttonsBuilder.OpenComponent<DialogButton>(84);
                    buttonsBuilder.AddAttribute(85, "Content", "Yes");
                    buttonsBuilder.AddAttribute(86, "IsPrimary", true);
                    // OnOKClick is async void and binds as a plain action, so Blazor re-renders as
                    // soon as it returns at its first await, not after all the requests finish.
                    buttonsBuilder.AddAttribute(87, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnOKClick));
                    buttonsBuilder.CloseComponent();

                    buttonsBuilder.OpenComponent<DialogButton>(89);
                    buttonsBuilder.AddAttribute(90, "Content", "No");
                    buttonsBuilder.AddAttribute(91, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnCancelClick));
                    buttonsBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogPositionData>(93);
                // The dialog position is set to the literal "center", not to Xvalue or Yvalue.
                dialogBuilder.AddAttribute(94, "X", "center");
                dialogBuilder.AddAttribute(95, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            // Fills DialogObj, which openDialog, OnOKClick and OnCancelClick all use.
            builder.AddComponentReferenceCapture(96, reference => DialogObj = (SfDialog)reference);
            builder.CloseComponent();
            builder.CloseElement();

            // The style element is not scoped, so while this component is on the page its rules
            // apply to the whole document, including hidden overflow on html and body.
            builder.AddMarkupContent(98, @"<style>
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

    .DialogClassCustG {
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
</style>");
        }
     
        /// <summary>
        /// When a component implements both interfaces, the Blazor renderer calls only
        /// DisposeAsync. It clears the grid's data source, the cascaded list and the caller's
        /// customer list, since both lists are shared instances, and then releases the object
        /// reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            if (selectedContacts != null && selectedContacts != null)
            {
                selectedContacts.Clear();
            }

            toolBarForSpare.Clear();
           


            if (selCust != null)
            {
                selCust.Clear();
            }

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();

            }

        }
        /// <summary>
        /// Does the same clearing as DisposeAsync for code that disposes the component
        /// synchronously; every step checks for null or clears a list, so running it after
        /// DisposeAsync does not throw.
        /// </summary>
        public async void Dispose()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            if (selectedContacts != null && selectedContacts != null)
            {
                selectedContacts.Clear();
            }

            toolBarForSpare.Clear();



            if (selCust != null)
            {
                selCust.Clear();
            }

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();

            }
        }
    }
}
