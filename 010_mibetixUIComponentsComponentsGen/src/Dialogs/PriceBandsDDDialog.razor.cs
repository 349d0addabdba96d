/*
 * Shows a modal dialog with an editable grid of price bands and saves the edited rows to the
 * server. A caller passes rows to openDialog, which stores them as the grid's data source and
 * opens the dialog after a short delay. The render tree is built by hand: BuildRenderTree hands
 * off to nested fragment methods for the template, content, grid, grid settings, columns and
 * footer. The first render picks the grid toolbar from the injected permissions and sets
 * CanRender, which decides whether the grid is drawn at all. Save rejects duplicate band names,
 * sends every row in one PUT and, only on a true reply, hides the dialog and reports success
 * through dialogClosed.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Popups;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;


namespace mibetix.UIComponents.Components.GenericControls.Dialogs;



[Route("/GenericDialogs/PriceBandsDDDialog")]
public class PriceBandsDDDialog<TItem> : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Called with true only after a successful save has hidden the dialog; Cancel does not call
    /// it. It is invoked without a null check, so a caller must set it before Save can succeed.
    /// </summary>
    [Parameter]
    public Action<bool> dialogClosed { get; set; }


    [Parameter]
    public string selectedVals { get; set; }


    /// <summary>
    /// Created once on the first render and released by DisposeOld, Dispose or DisposeAsync.
    /// </summary>
    private DotNetObjectReference<PriceBandsDDDialog<TItem>>? ObjectReference;

    /// <summary>
    /// Toolbar item names passed to the grid. The list is empty until the first render replaces it
    /// according to the permissions, and it is cleared on dispose.
    /// </summary>
    public List<string> toolBarForSpare = new List<string>();
    /// <summary>
    /// Set by the reference capture in BuildRenderTree, so it is null until this component has
    /// rendered once; openDialog and both footer buttons depend on it.
    /// </summary>
    SfDialog DialogObjDD;
    SfDialog DialogErrorMessageDD;

    [Inject]
    public PermissionsMethodsClient permMethods { get; set; }


    [Inject]
    private HttpService httpService { get; set; }

    [Inject]
    private HttpClient _httpClient { get; set; }


    public Syncfusion.Blazor.Buttons.SfButton OkBtn = new Syncfusion.Blazor.Buttons.SfButton() { Content = "Save", IsPrimary = true };
    public Syncfusion.Blazor.Buttons.SfButton CancelBtn = new Syncfusion.Blazor.Buttons.SfButton() { Content = "Cancel", };
    

    public List<PriceBands> entityData { get; set; }
    /// <summary>
    /// When null, the content area shows a loader instead of the grid. The caller's collection is
    /// stored by reference, and Save reads the rows back through the grid's DataSource cast to this
    /// collection type.
    /// </summary>
    public ObservableCollection<PriceBands> GridData { get; set; }
    /// <summary>
    /// The render is requested before the dialog is shown, and the 200 ms wait gives that render
    /// time to place the grid content before ShowAsync. Because the method is async void, callers
    /// cannot await it, so the dialog may still be opening when the call returns.
    /// </summary>
    public async void openDialog(ObservableCollection<PriceBands> pricebandVals)
    {
        GridData = pricebandVals;

        StateHasChanged();

        await Task.Delay(200);

        await DialogObjDD.ShowAsync();


    }

    public string Xvalue = "center";
    public string Yvalue = "center";

    public bool Checked { get; set; } = true;

    private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
    {
        Xvalue = arg.Value.ToString().Split(' ')[0];
        Yvalue = arg.Value.ToString().Split(' ')[1];
        StateHasChanged();
    }


    /// <summary>
    /// Bound to the read-only text box under the grid. It is written by the duplicate check and by
    /// a failed save.
    /// </summary>
    public string errorText = "";
    /// <summary>
    /// Captured by RenderGrid. It stays null while CanRender is false, and in that case Save does
    /// nothing.
    /// </summary>
    Syncfusion.Blazor.Grids.SfGrid<PriceBands> spareDataGrid;
    /// <summary>
    /// Validates the rows, sends them to the server and then either closes the dialog or shows the
    /// error. It runs from the Save button through an EventCallback.
    /// </summary>
    private async void OnClicked()
    {
        if (spareDataGrid != null)
        {
            ObservableCollection<PriceBands> EditedDataChanges = (ObservableCollection<PriceBands>)spareDataGrid.DataSource;

            bool hasMoreThanOne = false;
            // Each row is counted against every row by BandName, so the work grows with the square
            // of the row count. For example, names A, B, A give counts 2, 1, 2, and the save is
            // blocked. The comparison is plain string equality, so "A" and "a" count as different
            // names.
            foreach (var item in EditedDataChanges)
            {
                var tempRm = EditedDataChanges.Where(x => x.BandName == item.BandName).Count();
                if (tempRm > 1)
                {
                    hasMoreThanOne = true;
                    errorText = "Cannot have duplicate references for price bands.";
                }
            }
            
            // With a duplicate the method stops here and sends nothing.
            if(!hasMoreThanOne)
            {
                // The token step is awaited so that it completes before the PUT starts.
                await httpService.setToken();
                // A default token never signals, so the request runs until it completes or fails.
                CancellationToken cancellationToken = new CancellationToken();
                // With ReferenceHandler.Preserve, the list is sent as an object with $id and
                // $values instead of a bare JSON array, so the endpoint must accept that shape.
                // The same options read the reply, and because names are case-sensitive, reply
                // property names must match priceBandData exactly.
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };


                // All rows go in one request, including rows the user did not touch.
                var response = await _httpClient.PutAsJsonAsync("/updatePriceBandsValues", EditedDataChanges.ToList(), options, cancellationToken);
                // Stays null for a non-success status or for a body that fails to parse as JSON,
                // and both cases end in the general message below.
                priceBandData data = null;
                if (response.IsSuccessStatusCode)
                {
                    try
                    {
                        data = await response.Content.ReadFromJsonAsync<priceBandData>(options, cancellationToken);
                    }
                    catch (JsonException)
                    {
                    }
                }

                // Only a true value closes the dialog and reports success to the caller. Otherwise
                // the server's message, or a general one when none came back, replaces errorText
                // and stays in the open dialog.
                if (data != null && data.value)
                {
                    await DialogObjDD.HideAsync();
                    dialogClosed.Invoke(true);
                }
                else
                {
                    errorText = data?.data ?? "Price bands could not be saved.";
                    StateHasChanged();
                }
            }
            
            
        }
    }


    /// <summary>
    /// Only hides the dialog. Nothing is sent to the server and dialogClosed is not called.
    /// </summary>
    private void OnBtnClicked()
    {
        DialogObjDD.HideAsync();
    }

    protected override async Task OnInitializedAsync()
    {

    }


    /// <summary>
    /// On the first render the toolbar is chosen from the permissions. Add needs AddStock and Edit
    /// needs EditStock, while Delete, Cancel and Update are present whenever permissions are
    /// loaded. If permMethods or its Permission is null, the toolbar stays empty. Setting CanRender
    /// here does not request a render, so the grid and toolbar first appear on the next render,
    /// such as the one openDialog requests.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {

            if (permMethods != null && permMethods.Permission != null)
            {
                if (permMethods.Permission.EditStock)
                {
                    if (permMethods.Permission.AddStock)
                    {
                        toolBarForSpare = new List<string>() { "Add", "Edit", "Delete", "Cancel", "Update" };
                    }
                    else
                    {
                        toolBarForSpare = new List<string>() { "Edit", "Delete", "Cancel", "Update" };
                    }
                }
                else if (permMethods.Permission.AddStock)
                {
                    toolBarForSpare = new List<string>() { "Add", "Delete", "Cancel", "Update" };
                }
                else
                {
                    toolBarForSpare = new List<string>() { "Delete", "Cancel", "Update" };
                }
            }

            ObjectReference = DotNetObjectReference.Create(this);
            CanRender = true;

        }
    }

    /// <summary>
    /// Gates RenderGrid inside the content fragment. It becomes true only after the first render
    /// has finished.
    /// </summary>
    public bool CanRender { get; set; }


    /// <summary>
    /// Releases only the object reference and leaves the collections and toolbar intact.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// The dialog starts hidden, modal and at z-index 1122, and its content comes from
    /// RenderDialogTemplates. The style block is emitted next to the wrapper div, so its rules are
    /// in the page whenever this component is rendered.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", "targetPriceBandsDDDialog");
        builder.OpenComponent<SfDialog>(2);
        builder.AddAttribute(3, "ZIndex", 1122d);
        builder.AddAttribute(4, "Width", "1000px");
        builder.AddAttribute(5, "Visible", false);
        builder.AddAttribute(6, "IsModal", true);
        builder.AddAttribute(7, "ShowCloseIcon", true);
        builder.AddAttribute(8, "ChildContent", (RenderFragment)RenderDialogTemplates);
        // Without this capture DialogObjDD would stay null, and openDialog and the buttons could
        // not show or hide the dialog.
        builder.AddComponentReferenceCapture(9, dialog => DialogObjDD = (SfDialog)dialog);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(10, DialogStyles);
    }

    /// <summary>
    /// Supplies the header text, the content and footer fragments, and a fixed centre position.
    /// Sequence numbers restart at 0 inside each fragment because each fragment is its own builder
    /// frame.
    /// </summary>
    private void RenderDialogTemplates(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DialogTemplates>(0);
        builder.AddAttribute(1, "Header", (RenderFragment)(header =>
            header.AddMarkupContent(0, "<div style=\"text-align: left;font-weight:350;\">Edit Price Bands</div> ")));
        builder.AddAttribute(2, "Content", (RenderFragment)RenderDialogContent);
        builder.AddAttribute(3, "FooterTemplate", (RenderFragment)RenderDialogFooter);
        builder.CloseComponent();

        builder.OpenComponent<DialogPositionData>(4);
        builder.AddAttribute(5, "X", "center");
        builder.AddAttribute(6, "Y", "center");
        builder.CloseComponent();
    }

    /// <summary>
    /// When GridData is null, only the note and the loader are written. The early return skips the
    /// wrapper divs, so the CloseElement calls at the end run only when their OpenElement calls
    /// did.
    /// </summary>
    private void RenderDialogContent(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "Edit fields below, changing names does not clear old selections.");

        if (GridData == null)
        {
            builder.OpenComponent<CubeLoader>(1);
            builder.CloseComponent();
            return;
        }

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "style", "height:calc(100% - 350px);width:100%;");
        builder.AddAttribute(4, "class", "control-section mt-2");

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "style", "height:100%;");
        builder.AddAttribute(7, "class", "content-wrapper");

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "style", "height:100%;");

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "style", "height:100%; min-height:300px; width:100%;");
        // While CanRender is false this div stays empty and spareDataGrid is never captured.
        if (CanRender)
        {
            RenderGrid(builder);
        }
        builder.CloseElement();

        // The error text is shown here as multiline and read-only. ValueChanged still writes back
        // into errorText so the two-way binding is complete.
        builder.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(12);
        builder.AddAttribute(13, "Placeholder", "");
        builder.AddAttribute(14, "Multiline", true);
        builder.AddAttribute(15, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
        builder.AddAttribute(16, "Readonly", true);
        builder.AddAttribute(17, "Value", errorText);
        builder.AddAttribute(18, "ValueChanged", EventCallback.Factory.Create<string>(this, value => errorText = value));
        builder.AddAttribute(19, "ValueExpression", (Expression<Func<string>>)(() => errorText));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// OpenRegion gives the grid its own sequence-number space, so its numbers starting at 0 do not
    /// clash with the content fragment's numbers around it.
    /// </summary>
    private void RenderGrid(RenderTreeBuilder builder)
    {
        builder.OpenRegion(20);
        builder.OpenComponent<Syncfusion.Blazor.Grids.SfGrid<PriceBands>>(0);
        builder.AddAttribute(1, "ID", "PriceBandsDDDialogDG");
        builder.AddAttribute(2, "AllowPaging", true);
        builder.AddAttribute(3, "GridLines", Syncfusion.Blazor.Grids.GridLine.Both);
        // The grid edits rows in GridData, and OnClicked later reads them back as the DataSource.
        builder.AddAttribute(4, "DataSource", GridData);
        builder.AddAttribute(5, "Height", "100%");
        builder.AddAttribute(6, "Toolbar", toolBarForSpare);
        builder.AddAttribute(7, "AllowFiltering", true);
        builder.AddAttribute(8, "AllowGrouping", false);
        builder.AddAttribute(9, "AllowSorting", true);
        builder.AddAttribute(10, "ChildContent", (RenderFragment)RenderGridSettings);
        builder.AddComponentReferenceCapture(11, grid => spareDataGrid = (Syncfusion.Blazor.Grids.SfGrid<PriceBands>)grid);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Sets inline (Normal) editing with add, edit and delete allowed, ten rows per page, menu
    /// filters and multi-row selection. Which edit actions the user can reach still depends on the
    /// toolbar chosen at first render.
    /// </summary>
    private void RenderGridSettings(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Syncfusion.Blazor.Grids.GridEditSettings>(0);
        builder.AddAttribute(1, "AllowAdding", true);
        builder.AddAttribute(2, "AllowEditing", true);
        builder.AddAttribute(3, "AllowDeleting", true);
        builder.AddAttribute(4, "Mode", Syncfusion.Blazor.Grids.EditMode.Normal);
        builder.CloseComponent();

        builder.OpenComponent<Syncfusion.Blazor.Grids.GridEvents<PriceBands>>(5);
        builder.CloseComponent();

        builder.OpenComponent<Syncfusion.Blazor.Grids.GridPageSettings>(6);
        builder.AddAttribute(7, "PageSize", 10);
        builder.CloseComponent();

        builder.OpenComponent<Syncfusion.Blazor.Grids.GridFilterSettings>(8);
        builder.AddAttribute(9, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
        builder.CloseComponent();

        builder.OpenComponent<Syncfusion.Blazor.Grids.GridSelectionSettings>(10);
        builder.AddAttribute(11, "CheckboxOnly", false);
        builder.AddAttribute(12, "CheckboxMode", Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick);
        builder.AddAttribute(13, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
        builder.CloseComponent();

        builder.OpenComponent<Syncfusion.Blazor.Grids.GridColumns>(14);
        builder.AddAttribute(15, "ChildContent", (RenderFragment)RenderGridColumns);
        builder.CloseComponent();
    }

    private void RenderGridColumns(RenderTreeBuilder builder)
    {
        // The hidden, non-editable ID is the primary key, which the grid needs to match rows when
        // it edits or deletes them.
        builder.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(0);
        builder.AddAttribute(1, "Field", "PriceBandID");
        builder.AddAttribute(2, "HeaderText", "ID");
        builder.AddAttribute(3, "AllowEditing", false);
        builder.AddAttribute(4, "Visible", false);
        builder.AddAttribute(5, "IsPrimaryKey", true);
        builder.AddAttribute(6, "Width", "400");
        builder.CloseComponent();

        builder.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(7);
        builder.AddAttribute(8, "Field", "BandName");
        builder.AddAttribute(9, "HeaderText", "Name");
        builder.AddAttribute(10, "EditType", Syncfusion.Blazor.Grids.EditType.DefaultEdit);
        builder.AddAttribute(11, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
        builder.CloseComponent();

        // Markup is edited as a number and UseMarkup as a checkbox, and these are the values sent
        // to the server with each row.
        builder.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(12);
        builder.AddAttribute(13, "Field", "JobMarkup");
        builder.AddAttribute(14, "HeaderText", "Markup %");
        builder.AddAttribute(15, "EditType", Syncfusion.Blazor.Grids.EditType.DefaultEdit);
        builder.AddAttribute(16, "Type", Syncfusion.Blazor.Grids.ColumnType.Number);
        builder.CloseComponent();

        builder.OpenComponent<Syncfusion.Blazor.Grids.GridColumn>(17);
        builder.AddAttribute(18, "Field", "UseMarkup");
        builder.AddAttribute(19, "HeaderText", "Use Price Band Markup");
        builder.AddAttribute(20, "EditType", Syncfusion.Blazor.Grids.EditType.BooleanEdit);
        builder.AddAttribute(21, "DisplayAsCheckBox", true);
        builder.AddAttribute(22, "Type", Syncfusion.Blazor.Grids.ColumnType.Boolean);
        builder.CloseComponent();
    }

    /// <summary>
    /// Save runs OnClicked and Cancel runs OnBtnClicked. Both buttons are rendered as the dialog
    /// footer template.
    /// </summary>
    private void RenderDialogFooter(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(0);
        builder.AddAttribute(1, "CssClass", "e-primary e-flat");
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClicked));
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
            content.AddMarkupContent(0, "<span class='e-btn-icon e-icons e-ok-icon e-icon-left'></span>Save")));
        builder.CloseComponent();

        builder.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(4);
        builder.AddAttribute(5, "CssClass", "e-flat");
        builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnBtnClicked));
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(content =>
            content.AddMarkupContent(0, "<span class='e-btn-icon e-icons e-close-icon e-icon-left'></span>Cancel")));
        builder.CloseComponent();
    }

    /// <summary>
    /// These rules are not scoped to the component: the html, body, td and .e-dialog selectors
    /// affect the whole page while this component is rendered.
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

    .DialogClassPB {
        max-width: 1000px;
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
    /// GridData is the caller's collection, so clearing it here also empties that collection for
    /// any caller that still holds it.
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
    /// Performs the same steps as DisposeAsync, so either path leaves the collections empty and the
    /// object reference released.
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
