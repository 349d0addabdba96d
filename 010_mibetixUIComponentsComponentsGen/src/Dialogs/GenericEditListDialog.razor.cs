/*
 * Shows a modal dialog with an editable grid for one of several lookup lists, picked by the
 * generic item type, and saves the edited rows back over HTTP. The dialog, grid, error box and
 * buttons are all built in code by BuildRenderTree and its helper builders. On first render,
 * OnAfterRenderAsync sets the toolbar from permissions, loads the parent-category list and sets
 * CanRender, which the grid needs before it is drawn. A caller then invokes openDialog with the
 * rows, which reloads categories, stores the rows as GridData and shows the dialog. On Save,
 * OnClicked sends the grid's data to the endpoint for TItem and either closes the dialog and
 * reports true through dialogClosed or shows the returned message.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Grids;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using System.Linq.Expressions;
using System.Text.Json;
using mibetix.Global;
using System.Collections.ObjectModel;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using System.Net.Http.Json;
using Syncfusion.Blazor.Navigations;


namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/CRM/Contacts/GenericEditListDialog")]

    public class GenericEditListDialog<TItem> : ComponentBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Id and text pair used as the drop-down source of the parent-category column for
        /// StockListSubCategory. BuildColumns names these properties as strings ("ID" as
        /// ForeignKeyField, "Text" as ForeignKeyValue), so renaming either breaks that column.
        /// </summary>
        public class CatL
        {
            public long? ID { get; set; }
            public string? Text { get; set; }
        }
        /// <summary>
        /// Static, so there is one list for each closed TItem type, shared by every instance of
        /// this dialog with that TItem. loadCatsList clears and refills it, so each load replaces
        /// the contents for all of them.
        /// </summary>
        private static List<CatL> _parcats = new List<CatL>();

        #region [Props]
        /// <summary>
        /// Called with true after a successful save, or when TItem has no save branch. Invoke is
        /// called on it directly, so a caller must set it before Save is pressed.
        /// </summary>
        [Parameter] public Action<bool> dialogClosed { get; set; }
        [Parameter] public string selectedVals { get; set; }
        /// <summary>
        /// Read once, on first render, to build the toolbar. If it or its Permission is null,
        /// toolBarForSpare stays empty and the grid shows no toolbar items.
        /// </summary>
        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        #endregion [Props]

        #region [Props START]
        /// <summary>
        /// Created once on first render. Dispose, DisposeAsync and DisposeOld all release it, and
        /// their null check covers a component torn down before its first render.
        /// </summary>
        private DotNetObjectReference<GenericEditListDialog<TItem>> ObjectReference;
        [Inject] HttpService httpService { get; set; }
        /// <summary>
        /// Filled by the reference capture in BuildRenderTree, so it is null until the component
        /// has rendered once; openDialog and OnClicked depend on it being set.
        /// </summary>
        private SfDialog DialogObjDDJobTitles;
        private SfDialog DialogErrorMessageDD;
        /// <summary>
        /// Captured only when the grid is actually rendered, which needs both CanRender and a
        /// non-null GridData. OnClicked reads its DataSource back as the concrete collection type.
        /// </summary>
        private SfGrid<TItem> genericDataGrid;
        /// <summary>
        /// Given to the grid as its Toolbar; stays empty until the first-render permission check
        /// replaces it.
        /// </summary>
        public List<string> toolBarForSpare = new List<string>();

        public List<TItem> entityData { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        /// <summary>
        /// Bound to the read-only text box under the grid; OnClicked sets it from the server's
        /// message when a save is not accepted.
        /// </summary>
        public string errorText;
        #endregion [Props END]




        #region [Methods and Logic]


        /// <summary>
        /// Categories are loaded before GridData is set, so the parent-category drop-down already
        /// has its items when the grid draws. The collection passed in is kept as GridData without
        /// copying, so the grid works on the caller's own instance. The dialog reference must
        /// already be captured for ShowAsync to work.
        /// </summary>
        public async void openDialog(int args, ObservableCollection<TItem> jtList)
        {
            await loadCatsList();
            GridData = jtList;
            await DialogObjDDJobTitles.ShowAsync();
        }

        private async Task loadCatsList()
        {
            await httpService.setToken();
            // The bearer token is set first so this request carries it. The options use reference
            // preservation, so the reply is read with its id and reference metadata.
            var footData = await _httpClient.GetFromJsonAsync<List<StockListCategory>>("/GetStockListCategory", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            // If the body is JSON null, footData is null and this constructor throws, which leaves
            // _parcats as it was.
            var jtList = new ObservableCollection<StockListCategory>(footData);
            // The list is cleared before refilling so repeated loads do not duplicate entries.
            // Each StockCategoryID becomes ID and each Name becomes Text.
            _parcats.Clear();
            foreach (var item in jtList)
            {
                _parcats.Add(new CatL() { ID = item.StockCategoryID, Text = item.Name });
            }

        }

        #endregion [Methods and Logic END]

        /// <summary>
        /// False until the first-render work in OnAfterRenderAsync finishes; BuildGridContent
        /// leaves the grid out while it is false.
        /// </summary>
        public bool CanRender { get; set; }


        public bool Checked { get; set; } = false;
        public string Xvalue = "Service";
        public string Yvalue = "Payment";

        /// <summary>
        /// Splits the value's text on spaces and keeps the first two words, as a position radio
        /// sends it ("left top").
        /// </summary>
        private void OnChangeHandler(ChangeArgs<string> arg)
        {
            // Xvalue is assigned before Yvalue is read, so a value with no space, such as "left",
            // sets Xvalue to "left" and then throws IndexOutOfRangeException at index 1, leaving
            // Yvalue unchanged.
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        private async void ToolbarClick(ClickEventArgs args)
        {
        }

        /// <summary>
        /// Does nothing while GridData is null. Each branch casts the grid's DataSource to the
        /// collection of its concrete type, which holds because the grid is bound to GridData and
        /// TItem is exactly that type. The footer registers this through the Action overload of
        /// EventCallback.Factory.Create, so the automatic re-render happens when the method reaches
        /// its first await, not when the save ends. That is why each failure path calls
        /// StateHasChanged itself.
        /// </summary>
        private async void OnClicked()
        {
            // generic okay and update button

            if (GridData != null)
            {
                // The exact type comparison means a subclass of a listed type does not match here
                // and falls through to the final else.
                if (typeof(TItem) == typeof(Job_Titles))
                {
                    var EditedDataChanges = (ObservableCollection<Job_Titles>)genericDataGrid.DataSource;
                    await httpService.setToken();
                    // The rows are serialized with the same reference-preserving options used to
                    // read the reply.
                    var resp = await _httpClient.PutAsJsonAsync("/updateGenericListsJobTitles", EditedDataChanges, new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });

                    // An error status is not read as a reply: it shows as the error text, and
                    // the dialog stays open. The same applies to each branch below.
                    var ziga = !resp.IsSuccessStatusCode ? new genListRetData { data = "Unable to save values." } : await resp.Content.ReadFromJsonAsync<genListRetData>(new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    // On a failure status the substitute object leaves value at its default of
                    // false, so it always takes the else branch and shows "Unable to save
                    // values.".
                    if (ziga.value)
                    {
                        // The dialog is hidden before dialogClosed runs, so the caller's handler
                        // sees it already closed.
                        await DialogObjDDJobTitles.HideAsync();
                        dialogClosed.Invoke(true);
                    }
                    else
                    {
                        // The server's data text becomes the error shown under the grid, and the
                        // dialog stays open so the rows can be edited and saved again.
                        errorText = ziga.data;
                        // Needed because the automatic re-render after the click has already run
                        // at the first await, before this text was set.
                        StateHasChanged();
                    }
                }
                else if (typeof(TItem) == typeof(Regions))
                {
                    // Same steps as the Job_Titles branch, against the Regions endpoint.
                    var EditedDataChanges = (ObservableCollection<Regions>)genericDataGrid.DataSource;
                    await httpService.setToken();
                    var resp = await _httpClient.PutAsJsonAsync("/updateGenericListsRegions", EditedDataChanges, new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });

                    var ziga = !resp.IsSuccessStatusCode ? new genListRetData { data = "Unable to save values." } : await resp.Content.ReadFromJsonAsync<genListRetData>(new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    if (ziga.value)
                    {
                        await DialogObjDDJobTitles.HideAsync();
                        dialogClosed.Invoke(true);
                    }
                    else
                    {
                        errorText = ziga.data;
                        StateHasChanged();
                    }
                }
                else if (typeof(TItem) == typeof(Departments))
                {
                    // Same steps as the Job_Titles branch, against the Departments endpoint.
                    var EditedDataChanges = (ObservableCollection<Departments>)genericDataGrid.DataSource;
                    await httpService.setToken();
                    var resp = await _httpClient.PutAsJsonAsync("/updateGenericListsDepartments", EditedDataChanges, new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });

                    var ziga = !resp.IsSuccessStatusCode ? new genListRetData { data = "Unable to save values." } : await resp.Content.ReadFromJsonAsync<genListRetData>(new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    if (ziga.value)
                    {
                        await DialogObjDDJobTitles.HideAsync();
                        dialogClosed.Invoke(true);
                    }
                    else
                    {
                        errorText = ziga.data;
                        StateHasChanged();
                    }
                }
                else if (typeof(TItem) == typeof(StockCategory))
                {
                    // Same steps as the Job_Titles branch, against the StockCategory endpoint.
                    var EditedDataChanges = (ObservableCollection<StockCategory>)genericDataGrid.DataSource;
                    await httpService.setToken();
                    var resp = await _httpClient.PutAsJsonAsync("/updateGenericListsStockCategory", EditedDataChanges, new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });

                    var ziga = !resp.IsSuccessStatusCode ? new genListRetData { data = "Unable to save values." } : await resp.Content.ReadFromJsonAsync<genListRetData>(new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    if (ziga.value)
                    {
                        await DialogObjDDJobTitles.HideAsync();
                        dialogClosed.Invoke(true);
                    }
                    else
                    {
                        errorText = ziga.data;
                        StateHasChanged();
                    }
                }
                else if (typeof(TItem) == typeof(StockListCategory))
                {
                    // Same steps as the Job_Titles branch, against the StockListCategory endpoint.
                    var EditedDataChanges = (ObservableCollection<StockListCategory>)genericDataGrid.DataSource;
                    await httpService.setToken();
                    var resp = await _httpClient.PutAsJsonAsync("/updateGenericListsStockListCategory", EditedDataChanges, new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });

                    var ziga = !resp.IsSuccessStatusCode ? new genListRetData { data = "Unable to save values." } : await resp.Content.ReadFromJsonAsync<genListRetData>(new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    if (ziga.value)
                    {
                        await DialogObjDDJobTitles.HideAsync();
                        dialogClosed.Invoke(true);
                    }
                    else
                    {
                        errorText = ziga.data;
                        StateHasChanged();
                    }
                }
                else if (typeof(TItem) == typeof(StockListSubCategory))
                {
                    // Same steps as the Job_Titles branch; the rows include the ParentCatID chosen
                    // in the foreign-key drop-down.
                    var EditedDataChanges = (ObservableCollection<StockListSubCategory>)genericDataGrid.DataSource;
                    await httpService.setToken();
                    var resp = await _httpClient.PutAsJsonAsync("/updateGenericListsStockListSubCategory", EditedDataChanges, new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });

                    var ziga = !resp.IsSuccessStatusCode ? new genListRetData { data = "Unable to save values." } : await resp.Content.ReadFromJsonAsync<genListRetData>(new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    if (ziga.value)
                    {
                        await DialogObjDDJobTitles.HideAsync();
                        dialogClosed.Invoke(true);
                    }
                    else
                    {
                        errorText = ziga.data;
                        StateHasChanged();
                    }
                }

                else if (typeof(TItem) == typeof(Users_Teams))
                {
                    // Same steps as the Job_Titles branch, against the Users_Teams endpoint.
                    var EditedDataChanges = (ObservableCollection<Users_Teams>)genericDataGrid.DataSource;
                    await httpService.setToken();
                    var resp = await _httpClient.PutAsJsonAsync("/updateGenericListsUsers_Teams", EditedDataChanges, new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });

                    var ziga = !resp.IsSuccessStatusCode ? new genListRetData { data = "Unable to save values." } : await resp.Content.ReadFromJsonAsync<genListRetData>(new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    if (ziga.value)
                    {
                        await DialogObjDDJobTitles.HideAsync();
                        dialogClosed.Invoke(true);
                    }
                    else
                    {
                        errorText = ziga.data;
                        StateHasChanged();
                    }
                }
                else
                {

                    // A TItem with no save branch closes the dialog and reports true without
                    // sending any request.
                    await DialogObjDDJobTitles.HideAsync();
                    dialogClosed.Invoke(true);
                }




            }
        }
        /// <summary>
        /// Null shows the loader in place of the grid. It is set by openDialog and cleared, not
        /// nulled, on dispose.
        /// </summary>
        public ObservableCollection<TItem> GridData { get; set; }
        public void OnActionBegin(ActionEventArgs<TItem> args)
        {
        }
        public void OnActionFail(FailureEventArgs args)
        {
        }



        /// <summary>
        /// Cancel only hides the dialog. dialogClosed is not invoked, so the caller gets no notice.
        /// </summary>
        private void OnBtnClicked()
        {
            DialogObjDDJobTitles.HideAsync();
        }

        public Syncfusion.Blazor.Buttons.SfButton OkBtn;
        public Syncfusion.Blazor.Buttons.SfButton CancelBtn;
        public object CustomerIDEditParams;




        public void dclosed(CloseEventArgs args)
        {
        }


        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// On first render, StateHasChanged is called before the toolbar is chosen and categories
        /// are loaded. CanRender is set after the awaited load, with no StateHasChanged after it,
        /// so the grid first appears on a later render of the dialog content.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                StateHasChanged();
                if (permMethods != null && permMethods.Permission != null)
                {
                    // Delete, Cancel and Update are always included once permissions are read;
                    // Edit depends on EditContacts and Add on AddContacts. For example,
                    // AddContacts without EditContacts gives Add, Delete, Cancel, Update.
                    if (permMethods.Permission.EditContacts)
                    {
                        if (permMethods.Permission.AddContacts)
                        {
                            toolBarForSpare = new List<string>() { "Add", "Edit", "Delete", "Cancel", "Update" };
                        }
                        else
                        {
                            toolBarForSpare = new List<string>() { "Edit", "Delete", "Cancel", "Update" };
                        }
                    }
                    else
                    {
                        if (permMethods.Permission.AddContacts)
                        {
                            toolBarForSpare = new List<string>() { "Add", "Delete", "Cancel", "Update" };
                        }
                        else
                        {
                            toolBarForSpare = new List<string>() { "Delete", "Cancel", "Update" };
                        }
                    }

                }


                await loadCatsList();
                // Created only on the first render, so there is a single reference per component
                // instance.
                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
            }
        }

        /// <summary>
        /// Releases only the object reference; unlike Dispose, it leaves GridData, entityData and
        /// the toolbar list untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        #region [Layout]

        /// <summary>
        /// Added as raw markup after the dialog wrapper. A style element applies to the whole
        /// document, so these rules, including the hidden overflow on html and body, affect the
        /// entire page while this component is rendered.
        /// </summary>
        private const string DialogStyles = @"<style>
    html,
    body,
    #container {
        height: 100%;
        overflow: hidden;
        width: 100%;
    }

    a, a:hover, .highcontrast #dialog a, .highcontrast #dialog a:hover {
        color: inherit;
        text-decoration: none;
    }

    .e-btn-icon.e-icons.e-ok-icon.e-icon-left:before {
        content: '\e7ff';
    }

    .e-btn-icon.e-icons.e-close-icon.e-icon-left:before {
        content: '\e825';
    }

    tempInvis {
        visibility: hidden;
    }

    .DialogClassGeneric {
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
</style>";

        /// <summary>
        /// The dialog starts hidden (Visible false) and modal; it is shown only through ShowAsync
        /// in openDialog. Sequence numbers are fixed literals for each call site, as the render
        /// diff expects.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetgenericDD");
            builder.OpenComponent<SfDialog>(2);
            builder.AddAttribute(3, "Width", "500px");
            builder.AddAttribute(4, "ZIndex", 1122d);
            builder.AddAttribute(5, "Visible", false);
            builder.AddAttribute(6, "IsModal", true);
            builder.AddAttribute(7, "ShowCloseIcon", true);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)BuildDialogContent);
            builder.AddComponentReferenceCapture(9, dialog => { DialogObjDDJobTitles = (SfDialog)dialog; });
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(10, DialogStyles);
        }

        /// <summary>
        /// Attaches the Closed event, sets the header, the grid content and the footer buttons, and
        /// centres the dialog on both axes.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogEvents>(0);
            builder.AddAttribute(1, "Closed", EventCallback.Factory.Create<CloseEventArgs>(this, dclosed));
            builder.CloseComponent();

            builder.OpenComponent<DialogTemplates>(2);
            builder.AddAttribute(3, "Header", (RenderFragment)(header =>
                header.AddMarkupContent(0, "<div style=\"text-align: left;font-weight:350;\">Edit DropDown Fields</div>")));
            builder.AddAttribute(4, "Content", (RenderFragment)BuildGridContent);
            builder.AddAttribute(5, "FooterTemplate", (RenderFragment)BuildFooter);
            builder.CloseComponent();

            builder.OpenComponent<DialogPositionData>(6);
            builder.AddAttribute(7, "X", "center");
            builder.AddAttribute(8, "Y", "center");
            builder.CloseComponent();
        }

        /// <summary>
        /// With no GridData, only the loader is drawn and the method returns early. Otherwise it
        /// draws the nested wrappers, the grid gated on CanRender, and the read-only error text box
        /// below it.
        /// </summary>
        private void BuildGridContent(RenderTreeBuilder builder)
        {
            if (GridData == null)
            {
                builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(0);
                builder.CloseComponent();
                return;
            }

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "style", "height:calc(100% - 350px);width:100%;");
            builder.AddAttribute(3, "class", "control-section mt-2");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "style", "height:100%;");
            builder.AddAttribute(6, "class", "content-wrapper");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "style", "height:100%;");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "style", "height:100%; min-height:300px; width:100%;");
            if (CanRender)
            {
                builder.OpenComponent<SfGrid<TItem>>(11);
                builder.AddAttribute(12, "ID", "GenericFieldsDG");
                builder.AddAttribute(13, "AllowPaging", true);
                builder.AddAttribute(14, "GridLines", GridLine.Both);
                // The grid is bound to the same GridData instance, and OnClicked reads it back
                // from genericDataGrid.DataSource when saving.
                builder.AddAttribute(15, "DataSource", GridData);
                builder.AddAttribute(16, "Height", "100%");
                builder.AddAttribute(17, "Toolbar", toolBarForSpare);
                builder.AddAttribute(18, "AllowFiltering", true);
                builder.AddAttribute(19, "AllowGrouping", false);
                builder.AddAttribute(20, "AllowSorting", true);
                builder.AddAttribute(21, "ChildContent", (RenderFragment)BuildGridSettings);
                builder.AddComponentReferenceCapture(22, grid => { genericDataGrid = (SfGrid<TItem>)grid; });
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(23);
            builder.AddAttribute(24, "Placeholder", "");
            builder.AddAttribute(25, "Multiline", true);
            builder.AddAttribute(26, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
            builder.AddAttribute(27, "Readonly", true);
            builder.AddAttribute(28, "Value", errorText);
            // The box is read-only, so errorText changes only from code; the two-way binding just
            // keeps the value in step.
            builder.AddAttribute(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { errorText = value; }));
            builder.AddAttribute(30, "ValueExpression", (Expression<Func<string>>)(() => errorText));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Edit settings allow add, edit and delete for every type, while the toolbar built from
        /// permissions decides which of those buttons appear. Normal mode edits one row inline, and
        /// pages hold 10 rows.
        /// </summary>
        private void BuildGridSettings(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridEditSettings>(0);
            builder.AddAttribute(1, "AllowAdding", true);
            builder.AddAttribute(2, "AllowEditing", true);
            builder.AddAttribute(3, "AllowDeleting", true);
            builder.AddAttribute(4, "Mode", Syncfusion.Blazor.Grids.EditMode.Normal);
            builder.CloseComponent();

            builder.OpenComponent<GridEvents<TItem>>(5);
            builder.AddAttribute(6, "OnActionFailure", EventCallback.Factory.Create<FailureEventArgs>(this, OnActionFail));
            builder.AddAttribute(7, "OnActionBegin", EventCallback.Factory.Create<ActionEventArgs<TItem>>(this, OnActionBegin));
            builder.CloseComponent();

            builder.OpenComponent<GridPageSettings>(8);
            builder.AddAttribute(9, "PageSize", 10);
            builder.CloseComponent();

            builder.OpenComponent<GridFilterSettings>(10);
            builder.AddAttribute(11, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
            builder.CloseComponent();

            builder.OpenComponent<GridSelectionSettings>(12);
            builder.AddAttribute(13, "CheckboxOnly", false);
            // With ResetOnRowClick, clicking a row clears the earlier selection and selects that
            // row.
            builder.AddAttribute(14, "CheckboxMode", CheckboxSelectionType.ResetOnRowClick);
            builder.AddAttribute(15, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
            builder.CloseComponent();

            builder.OpenComponent<GridColumns>(16);
            builder.AddAttribute(17, "ChildContent", (RenderFragment)BuildColumns);
            builder.CloseComponent();
        }

        /// <summary>
        /// The listed types are distinct, so at most one branch matches a given TItem; other types
        /// get no columns. Each branch uses its own outer sequence number, and the foreign column's
        /// numbers (6 to 15) sit between them so every number in this builder stays unique.
        /// </summary>
        private void BuildColumns(RenderTreeBuilder builder)
        {
            if (typeof(TItem) == typeof(Job_Titles))
            {
                AddIdAndNameColumns(builder, 0, "ID", "JobTitle");
            }
            if (typeof(TItem) == typeof(Regions))
            {
                AddIdAndNameColumns(builder, 1, "RegionID", "Name");
            }
            if (typeof(TItem) == typeof(Departments))
            {
                AddIdAndNameColumns(builder, 2, "DepartmentID", "Department");
            }
            if (typeof(TItem) == typeof(StockCategory))
            {
                AddIdAndNameColumns(builder, 3, "StockCategoryID", "Name");
            }
            if (typeof(TItem) == typeof(StockListCategory))
            {
                AddIdAndNameColumns(builder, 4, "StockCategoryID", "Name");
            }
            if (typeof(TItem) == typeof(StockListSubCategory))
            {
                AddIdAndNameColumns(builder, 5, "StockCategoryID", "Name");

                // Shows each row's ParentCatID as the Text of the CatL whose ID matches, and edits
                // it with a drop-down over _parcats. If categories were not loaded, the list is
                // empty and no names appear.
                builder.OpenComponent<GridForeignColumn<CatL>>(6);
                builder.AddAttribute(7, "Field", "ParentCatID");
                builder.AddAttribute(8, "HeaderText", "Parent Category");
                builder.AddAttribute(9, "AllowEditing", true);
                builder.AddAttribute(10, "EditType", Syncfusion.Blazor.Grids.EditType.DropDownEdit);
                builder.AddAttribute(11, "AllowFiltering", false);
                builder.AddAttribute(12, "ForeignKeyField", "ID");
                builder.AddAttribute(13, "ForeignKeyValue", "Text");
                builder.AddAttribute(14, "AllowSorting", true);
                builder.AddAttribute(15, "ForeignDataSource", _parcats);
                builder.CloseComponent();
            }
            if (typeof(TItem) == typeof(Users_Teams))
            {
                AddIdAndNameColumns(builder, 16, "TeamID", "TeamName");
            }
        }

        /// <summary>
        /// Wraps the two columns in a region so their inner sequence numbers restart at 0, which
        /// lets every branch of BuildColumns reuse this helper. The hidden, non-editable ID column
        /// is the primary key the grid uses to match rows on edit and delete; for example, Regions
        /// gets key RegionID and text field Name.
        /// </summary>
        private static void AddIdAndNameColumns(RenderTreeBuilder builder, int sequence, string idField, string nameField)
        {
            builder.OpenRegion(sequence);

            builder.OpenComponent<GridColumn>(0);
            builder.AddAttribute(1, "Field", idField);
            builder.AddAttribute(2, "HeaderText", "ID");
            builder.AddAttribute(3, "AllowEditing", false);
            builder.AddAttribute(4, "Visible", false);
            builder.AddAttribute(5, "IsPrimaryKey", true);
            builder.AddAttribute(6, "Width", "400");
            builder.CloseComponent();

            builder.OpenComponent<GridColumn>(7);
            builder.AddAttribute(8, "Field", nameField);
            builder.AddAttribute(9, "HeaderText", "Name");
            builder.AddAttribute(10, "EditType", Syncfusion.Blazor.Grids.EditType.DefaultEdit);
            builder.AddAttribute(11, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
            builder.CloseComponent();

            builder.CloseRegion();
        }

        /// <summary>
        /// Save runs OnClicked and Cancel runs OnBtnClicked; both are passed as mouse-event
        /// callbacks on the buttons.
        /// </summary>
        private void BuildFooter(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfButton>(0);
            builder.AddAttribute(1, "CssClass", "e-primary e-flat");
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClicked));
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
                content.AddMarkupContent(0, "<span class='e-btn-icon e-icons e-ok-icon e-icon-left'></span>Save")));
            builder.CloseComponent();

            builder.OpenComponent<SfButton>(4);
            builder.AddAttribute(5, "CssClass", "e-flat");
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnBtnClicked));
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(content =>
                content.AddMarkupContent(0, "<span class='e-btn-icon e-icons e-close-icon e-icon-left'></span>Cancel")));
            builder.CloseComponent();
        }

        #endregion [Layout]

        /// <summary>
        /// Same steps as Dispose. Because openDialog stores the caller's collection without copying
        /// it, clearing GridData here also empties that caller's collection.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            if (entityData != null)
            {
                entityData.Clear();
            }
            toolBarForSpare.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Clears GridData, entityData and the toolbar list, then releases the object reference;
        /// GridData here is the same instance the caller passed to openDialog.
        /// </summary>
        public async void Dispose()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }
            if (entityData != null)
            {
                entityData.Clear();
            }
            toolBarForSpare.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
