/*
 * Shows a modal dialog listing StockCategory records in a Syncfusion grid, with per-row Edit and
 * Delete buttons and a New button. The render tree is built by hand in BuildRenderTree and its two
 * helper methods. A caller first hands in rows through openDialog, which shows the dialog once it
 * has rendered. New and Edit mount an EditBuilderGroup child on demand and open it; when that
 * child closes, jobstatDialogClosed reloads every row from /GetStockCategory. Delete asks for
 * confirmation through one AlertDialog, posts the row to /DeleteStockCat, and either shows the
 * server's message in a second AlertDialog or removes the row locally.
 */
namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Net.Http;
    using System.Net.Http.Json;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Threading.Tasks;
    using MatBlazor;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.AspNetCore.Http;
    using Microsoft.JSInterop;
    using Newtonsoft.Json;
    using Syncfusion.Blazor;
    using Syncfusion.Blazor.Buttons;
    using Syncfusion.Blazor.Grids;
    using Syncfusion.Blazor.Inputs;
    using Tewr.Blazor.FileReader;
    using mibetix.shared.ModelsCore;
    using mibetix.shared.ModelsEx;
    using mibetix.UIComponents.Components.GenericControls.TextBox;

    /// <summary>
    /// Routable at this path; as a component it is also opened by a parent that calls openDialog on
    /// a captured reference.
    /// </summary>
    [Route("/GenericDialogs/BuildGroupsDDDialog")]
    public class BuildGroupsDDDialog<TItem> : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render and disposed by Dispose, DisposeAsync or DisposeOld.
        /// </summary>
        private DotNetObjectReference<BuildGroupsDDDialog<TItem>> ObjectReference;

        /// <summary>
        /// Names of grid toolbar items. It starts empty, is replaced on the first render according
        /// to the user's permissions, and is cleared on dispose.
        /// </summary>
        public List<string> toolBarForSpare = new List<string>();
        /// <summary>
        /// Delete confirmation dialog; its answer arrives in diagClosedAlert.
        /// </summary>
        private AlertDialog AlertDialogs;
        /// <summary>
        /// Shows the server's reason when a delete is refused; its close arrives in
        /// diagClosedAlert2.
        /// </summary>
        private AlertDialog AlertDialogs2;
        /// <summary>
        /// Captured at sequence 166, so it stays null until the component has rendered once;
        /// openDialog relies on this having happened.
        /// </summary>
        private Syncfusion.Blazor.Popups.SfDialog DialogObjDD;
        /// <summary>
        /// Captured only while CanRender is true, because the grid is not rendered before that.
        /// </summary>
        private SfGrid<StockCategory> spareDataGrid;
        /// <summary>
        /// Captured only after renderjt has made BuildRenderTree mount the child. This is why
        /// newEntity and EditClicked wait before calling it.
        /// </summary>
        private EditBuilderGroup editBuilderGroup;
        private Syncfusion.Blazor.Popups.SfDialog DialogErrorMessageDD;

        /// <summary>
        /// Invoked with true by OnClosed and OnBtnClicked without a null check, so a parent must
        /// supply it.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        [Parameter]
        public string selectedVals { get; set; }
        /// <summary>
        /// Set to true by newEntity or EditClicked and not set back in this class, so the edit
        /// child stays mounted once created.
        /// </summary>
        public bool renderjt = false;
        /// <summary>
        /// Row waiting for deletion between DelClicked and the confirmation answer in
        /// diagClosedAlert.
        /// </summary>
        StockCategory acttodel;
        public bool Checked { get; set; } = true;
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
        public string Xvalue = "center";
        public string Yvalue = "center";
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        HttpClient _httpClient { get; set; }
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        public List<StockCategory> entityData { get; set; }
        /// <summary>
        /// Passed to the grid as its DataSource; while it is null, BuildDialogContent shows a
        /// CubeLoader instead. openDialog and jobstatDialogClosed replace it, and diagClosedAlert
        /// removes rows from it.
        /// </summary>
        public ObservableCollection<StockCategory> GridData { get; set; }
        /// <summary>
        /// False until the first OnAfterRenderAsync has built the toolbar, so the grid never
        /// renders with the permission-based toolbar missing.
        /// </summary>
        public bool CanRender { get; set; }
        private int ddParentID { get; set; }
        /// <summary>
        /// Copies spareVals into a new ObservableCollection, so later removals change this copy and
        /// not the caller's collection. After a re-render, it waits 200 ms before ShowAsync so the
        /// refreshed content is in place when the dialog appears.
        /// </summary>
        public async void openDialog(int args, ObservableCollection<StockCategory> spareVals)
        {
            ddParentID = args;
            GridData = new ObservableCollection<StockCategory>(spareVals);
            StateHasChanged();
            await Task.Delay(200);
            await DialogObjDD.ShowAsync();
        }

        /// <summary>
        /// Sets renderjt and re-renders so EditBuilderGroup gets mounted and captured. It then
        /// waits 1000 ms, except on Android and iOS, and opens the child with null, the value that
        /// stands for a new entity rather than an existing row.
        /// </summary>
        public async void newEntity()
        {
            renderjt = true;
            await InvokeAsync(StateHasChanged);


            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            editBuilderGroup.openDialog(null);
        }

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        /// <summary>
        /// Only records the row and asks for confirmation; the delete request itself is sent from
        /// diagClosedAlert once the user answers.
        /// </summary>
        protected async void DelClicked(StockCategory actt)
        {
            acttodel = actt;
            AlertDialogs.openDialog("Delete Warning", "Are you sure you want to delete a builders group!?");
        }
        /// <summary>
        /// Called when the refusal message is dismissed; it just re-renders.
        /// </summary>
        public async void diagClosedAlert2(bool args)
        {
            StateHasChanged();
        }
        /// <summary>
        /// Receives the confirmation answer. Only true sends the delete request, but the grid is
        /// refreshed and re-rendered whichever answer arrives.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            if (args)
            {
                await httpService.setToken();
                var cancellationToken = new System.Threading.CancellationToken();
                // Preserve reference handling makes the serializer write $id/$ref metadata and
                // expect it when reading. Property names are matched case-sensitively, and nesting
                // is limited to 128 levels.
                var options = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };

                // Posts the pending row as the JSON body; the server's answer is read as a JSON
                // string.
                HttpResponseMessage responseMessageForUploadJSON = await _httpClient.PostAsJsonAsync<StockCategory>($"/DeleteStockCat", acttodel, options, cancellationToken);

                var responseMessageForUploadJSONas = await responseMessageForUploadJSON.Content.ReadFromJsonAsync<string>(options);
                // A non-empty string is treated as the reason the delete was refused and is shown
                // to the user; an empty one removes the row from the local collection.
                if (responseMessageForUploadJSONas != "")
                {
                    AlertDialogs2.openDialog("Cannot Delete", responseMessageForUploadJSONas);
                }
                else
                {
                    GridData.Remove(acttodel);
                }
                // Cleared after either outcome, so a later confirmation cannot resend the same
                // row.
                acttodel = null;
            }
            spareDataGrid.Refresh();
            StateHasChanged();
        }
        /// <summary>
        /// Keeps the grid spinner visible while the edit child is mounted and the 1000 ms wait
        /// (skipped on Android and iOS) runs. It then opens the child with the clicked row and
        /// hides the spinner.
        /// </summary>
        protected async void EditClicked(StockCategory actt)
        {
            await spareDataGrid.ShowSpinnerAsync();

            renderjt = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            editBuilderGroup.openDialog(actt);
            await spareDataGrid.HideSpinnerAsync();
        }

        private void ddSelected(EventArgs arg)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Raised by the SfDialog's Closed event, for example through the close icon, and reports
        /// the close to the parent.
        /// </summary>
        private async void OnClosed(Syncfusion.Blazor.Popups.CloseEventArgs args)
        {
            dialogClosed(true);
        }
        /// <summary>
        /// Footer Close button: tells the parent first, then hides the dialog.
        /// </summary>
        private async void OnBtnClicked()
        {
            dialogClosed(true);
            await DialogObjDD.HideAsync();
        }

        protected override async Task OnInitializedAsync()
        {
        }

        /// <summary>
        /// Runs its body only on the first render. Edit is added when EditContacts is set and Add
        /// when AddContacts is set, while Delete, Cancel and Update are always present. For
        /// example, EditContacts true and AddContacts false gives Edit, Delete, Cancel, Update. If
        /// permMethods or its Permission is null, the toolbar stays empty.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                if ((permMethods != null) && (permMethods.Permission != null))
                {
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
                    else if (permMethods.Permission.AddContacts)
                    {
                        toolBarForSpare = new List<string>() { "Add", "Delete", "Cancel", "Update" };
                    }
                    else
                    {
                        toolBarForSpare = new List<string>() { "Delete", "Cancel", "Update" };
                    }
                }
                ObjectReference = DotNetObjectReference.Create(this);
                // Setting the flag does not re-render by itself; the grid appears on the next
                // render, such as the one openDialog triggers.
                CanRender = true;
            }
        }
        /// <summary>
        /// Passed to EditBuilderGroup as its dialogClosed callback. Whatever args holds, it reloads
        /// the full list from /GetStockCategory into a new collection and refreshes the grid.
        /// </summary>
        public async void jobstatDialogClosed(bool args)
        {
            await httpService.setToken();
            var cancellationToken = new System.Threading.CancellationToken();
            var options = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            GridData = new ObservableCollection<StockCategory>(await _httpClient.GetFromJsonAsync<List<StockCategory>>($"/GetStockCategory", options, cancellationToken));
            spareDataGrid.Refresh();
            StateHasChanged();
        }
        /// <summary>
        /// Disposes only the JS interop reference and leaves the collections untouched, unlike
        /// Dispose and DisposeAsync.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Sequence numbers are fixed literals tied to each call's position, which lets Blazor's
        /// diffing match frames between renders. The output is, in order: the optional edit child,
        /// both alert dialogs, a div holding the modal SfDialog, and the style block.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The edit child becomes part of the tree only after New or Edit has been clicked.
            if (renderjt)
            {
                builder.OpenComponent<EditBuilderGroup>(1);
                builder.AddAttribute(2, "dialogClosed", new Action<bool>(jobstatDialogClosed));
                builder.AddComponentReferenceCapture(3, value => editBuilderGroup = (EditBuilderGroup)value);
                builder.CloseComponent();
            }

            builder.OpenComponent<AlertDialog>(6);
            builder.AddAttribute(7, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(8, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.OpenComponent<AlertDialog>(10);
            builder.AddAttribute(11, "dialogClosed", new Action<bool>(diagClosedAlert2));
            builder.AddComponentReferenceCapture(12, value => AlertDialogs2 = (AlertDialog)value);
            builder.CloseComponent();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "id", "targetBuildGroupsDDDialog");
            builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(17);
            builder.AddAttribute(18, "ZIndex", 1112d);
            builder.AddAttribute(19, "Width", "1000px");
            builder.AddAttribute(20, "CssClass", "BuildGroupsDDDialogAIT");
            // Starts hidden; only openDialog's ShowAsync makes it visible.
            builder.AddAttribute(21, "Visible", false);
            builder.AddAttribute(22, "IsModal", true);
            builder.AddAttribute(23, "ShowCloseIcon", true);
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(26);
                dialogBuilder.AddAttribute(27, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(29, "<div style=\"text-align: left;font-weight:350;\">Edit Builders Groups</div> ");
                }));
                // The body comes from BuildDialogContent, which is re-run on each render of the
                // dialog content.
                dialogBuilder.AddAttribute(30, "Content", (RenderFragment)BuildDialogContent);
                dialogBuilder.AddAttribute(152, "FooterTemplate", (RenderFragment)(footerBuilder =>
                {
                    footerBuilder.OpenComponent<SfButton>(153);
                    footerBuilder.AddAttribute(154, "CssClass", "e-flat");
                    footerBuilder.AddAttribute(155, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnBtnClicked));
                    footerBuilder.AddAttribute(156, "ChildContent", (RenderFragment)(buttonBuilder =>
                    {
                        buttonBuilder.AddMarkupContent(157, "<span class='e-btn-icon e-icons e-close-icon e-icon-left'></span>Close");
                    }));
                    footerBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<Syncfusion.Blazor.Popups.DialogEvents>(159);
                dialogBuilder.AddAttribute(160, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, OnClosed));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<Syncfusion.Blazor.Popups.DialogPositionData>(162);
                dialogBuilder.AddAttribute(163, "X", "center");
                dialogBuilder.AddAttribute(164, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            // Blazor requires the reference capture to come after all of the component's
            // attributes and before it is closed.
            builder.AddComponentReferenceCapture(166, value => DialogObjDD = (Syncfusion.Blazor.Popups.SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            // The CSS is emitted as raw markup next to the dialog on every render.
            builder.AddMarkupContent(169, DialogStyle);
        }

        /// <summary>
        /// Writes the instruction text first. Until GridData is set, it shows only a loader and
        /// returns early. After that it lays out nested divs holding the New button, the grid (once
        /// CanRender is true) and a read-only multiline text box.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(31, "\n                    To add pricelist items to a builders group. Go to items module, open an items and assign a builders group.\n\n");
            if (GridData == null)
            {
                builder.OpenComponent<CubeLoader>(33);
                builder.CloseComponent();
                return;
            }

            // These three outer divs are closed at the end of the method; the inner div opened
            // next is closed just after the grid.
            builder.OpenElement(36, "div");
            builder.AddAttribute(37, "style", "height:calc(100% - 350px);width:100%;");
            builder.AddAttribute(38, "class", "control-section mt-2");
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "style", "height:100%;");
            builder.AddAttribute(42, "class", "content-wrapper");
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "style", "height:100%;");

            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "style", "height:100%; min-height:300px; width:100%;");
            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "style", "margin-bottom:10px");
            builder.OpenComponent<SfButton>(53);
            builder.AddAttribute(54, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, newEntity));
            builder.AddAttribute(55, "Content", "New");
            builder.AddAttribute(56, "CssClass", "e-success e-flat");
            builder.AddAttribute(57, "IsPrimary", true);
            builder.CloseComponent();
            builder.CloseElement();

            if (CanRender)
            {
                builder.OpenComponent<SfGrid<StockCategory>>(61);
                builder.AddAttribute(62, "ID", "BuildGroupsDDDialogDG");
                builder.AddAttribute(63, "AllowPaging", true);
                builder.AddAttribute(64, "GridLines", Syncfusion.Blazor.Grids.GridLine.Both);
                // Receives whichever GridData instance is current, so when jobstatDialogClosed
                // swaps in a new collection, the next render passes that one.
                builder.AddAttribute(65, "DataSource", GridData);
                builder.AddAttribute(66, "Height", "100%");
                // The permission-based list built in OnAfterRenderAsync.
                builder.AddAttribute(67, "Toolbar", toolBarForSpare);
                builder.AddAttribute(68, "AllowFiltering", true);
                builder.AddAttribute(69, "AllowGrouping", false);
                builder.AddAttribute(70, "AllowSorting", true);
                builder.AddAttribute(71, "ChildContent", (RenderFragment)BuildGridContent);
                builder.AddComponentReferenceCapture(135, value => spareDataGrid = (SfGrid<StockCategory>)value);
                builder.CloseComponent();
            }
            builder.CloseElement();

            // Read-only text box two-way bound to errorText through Value, ValueChanged and
            // ValueExpression.
            builder.OpenComponent<SfTextBox>(139);
            builder.AddAttribute(140, "Placeholder", "");
            builder.AddAttribute(141, "Multiline", true);
            builder.AddAttribute(142, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
            builder.AddAttribute(143, "Readonly", true);
            builder.AddAttribute(144, "Value", errorText);
            builder.AddAttribute(145, "ValueChanged", EventCallback.Factory.Create<string>(this, value => errorText = value));
            builder.AddAttribute(146, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => errorText));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Configures the grid: 10 rows per page, menu-style filters, and multiple selection that
        /// resets on row click. It adds four columns: an Edit button, a Delete button, a hidden
        /// StockCategoryID key and the Name.
        /// </summary>
        private void BuildGridContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridEvents<StockCategory>>(73);
            builder.CloseComponent();

            builder.OpenComponent<GridPageSettings>(75);
            builder.AddAttribute(76, "PageSize", 10);
            builder.CloseComponent();

            builder.OpenComponent<GridFilterSettings>(78);
            builder.AddAttribute(79, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
            builder.CloseComponent();

            builder.OpenComponent<GridSelectionSettings>(81);
            builder.AddAttribute(82, "CheckboxOnly", false);
            builder.AddAttribute(83, "CheckboxMode", Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick);
            builder.AddAttribute(84, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
            builder.CloseComponent();

            builder.OpenComponent<GridColumns>(86);
            builder.AddAttribute(87, "ChildContent", (RenderFragment)(columnsBuilder =>
            {
                columnsBuilder.OpenComponent<GridColumn>(89);
                columnsBuilder.AddAttribute(90, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                columnsBuilder.AddAttribute(91, "HeaderText", "Edit Builders Group");
                columnsBuilder.AddAttribute(92, "Width", "100");
                columnsBuilder.AddAttribute(93, "MinWidth", "100");
                // The template gets the row as object and casts it with as before passing it to
                // EditClicked on mouse-up.
                columnsBuilder.AddAttribute(94, "Template", (RenderFragment<object>)(context => templateBuilder =>
                {
                    templateBuilder.OpenComponent<SfButton>(97);
                    templateBuilder.AddAttribute(98, "CssClass", "e-link");
                    templateBuilder.AddAttribute(99, "onmouseup", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => EditClicked(context as StockCategory)));
                    templateBuilder.AddAttribute(100, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(101, "Edit")));
                    templateBuilder.CloseComponent();
                }));
                columnsBuilder.CloseComponent();

                columnsBuilder.OpenComponent<GridColumn>(105);
                columnsBuilder.AddAttribute(106, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                columnsBuilder.AddAttribute(107, "HeaderText", "Delete Builders Group");
                columnsBuilder.AddAttribute(108, "Width", "100");
                columnsBuilder.AddAttribute(109, "MinWidth", "100");
                columnsBuilder.AddAttribute(110, "Template", (RenderFragment<object>)(context => templateBuilder =>
                {
                    templateBuilder.OpenComponent<SfButton>(113);
                    templateBuilder.AddAttribute(114, "CssClass", "e-link");
                    // Same pattern as the Edit column, but mouse-up passes the row to DelClicked.
                    templateBuilder.AddAttribute(115, "onmouseup", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => DelClicked(context as StockCategory)));
                    templateBuilder.AddAttribute(116, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(117, "Delete")));
                    templateBuilder.CloseComponent();
                }));
                columnsBuilder.CloseComponent();

                columnsBuilder.OpenComponent<GridColumn>(121);
                // Hidden and not editable, but marked as primary key so the grid can tell rows
                // apart.
                columnsBuilder.AddAttribute(122, "Field", "StockCategoryID");
                columnsBuilder.AddAttribute(123, "HeaderText", "ID");
                columnsBuilder.AddAttribute(124, "AllowEditing", false);
                columnsBuilder.AddAttribute(125, "Visible", false);
                columnsBuilder.AddAttribute(126, "IsPrimaryKey", true);
                columnsBuilder.AddAttribute(127, "Width", "400");
                columnsBuilder.CloseComponent();

                columnsBuilder.OpenComponent<GridColumn>(129);
                columnsBuilder.AddAttribute(130, "Field", "Name");
                columnsBuilder.AddAttribute(131, "HeaderText", "Name");
                columnsBuilder.AddAttribute(132, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                columnsBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Injected by BuildRenderTree as markup, so these global rules, including hidden overflow
        /// on html and body, apply to the whole page while the component is rendered.
        /// </summary>
        private const string DialogStyle = @"<style>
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

        .BuildGroupsDDDialogAIT {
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
        /// Clears both lists and the toolbar and disposes the interop reference. Because openDialog
        /// copied the caller's rows, clearing GridData leaves the caller's collection untouched.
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
        /// Performs the same steps as DisposeAsync for callers that dispose synchronously.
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
        /// <summary>
        /// Bound to the read-only text box in BuildDialogContent.
        /// </summary>
        public string errorText = "";
        /// <summary>
        /// A static field in a generic class exists once per closed type, so all instances with the
        /// same TItem share one list.
        /// </summary>
        public static List<MiniInventoryForDropDown> inventoryCharges = new List<MiniInventoryForDropDown>();
    }
}
