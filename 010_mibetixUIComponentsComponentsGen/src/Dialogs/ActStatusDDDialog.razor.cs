/*
 * Shows a modal Syncfusion dialog listing job statuses (Activities_Items_Status) in a grid, with
 * buttons to add, edit and delete them. The render tree is built by hand in BuildRenderTree and
 * BuildDialogContent. Another component calls openDialog with the rows; this copies them into
 * GridData and shows the dialog, which must already have been rendered so that DialogObjDD is
 * captured. New and Edit set renderjt so an EditJobStatus editor joins the tree, then open it;
 * when it closes, jobstatDialogClosed reloads every status from the server. Delete stores the row,
 * asks for confirmation through one AlertDialog, posts it to the server, and either removes it
 * locally or shows the server's reply in a second AlertDialog.
 */
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Net.Http.Json;
using Microsoft.JSInterop;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Newtonsoft.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Net.Http;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;
using System.Threading.Tasks;
using Syncfusion.Blazor.Popups;
using System;
using Syncfusion.Blazor.Grids;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// Makes the component reachable at this path as a page, besides being embedded by components
    /// that call openDialog.
    /// </summary>
    [Route("/GenericDialogs/ActStatusDDDialog")]
    public class ActStatusDDDialog<TItem> : ComponentBase, IDisposable , IAsyncDisposable
    {

        /// <summary>
        /// Created once on the first render in OnAfterRenderAsync and released by Dispose,
        /// DisposeAsync and DisposeOld.
        /// </summary>
        private DotNetObjectReference<ActStatusDDDialog<TItem>>? ObjectReference;

        /// <summary>
        /// Delete confirmation box; the result it reports on closing goes to diagClosedAlert.
        /// </summary>
        private AlertDialog AlertDialogs;

        /// <summary>
        /// Shows the reason the server gives for refusing a delete; on closing it only calls
        /// diagClosedAlert2, which re-renders.
        /// </summary>
        private AlertDialog AlertDialogs2;
        /// <summary>
        /// Captured when the render tree is applied, so it stays null until the component has
        /// rendered at least once.
        /// </summary>
        private SfDialog DialogObjDD;
        
        /// <summary>
        /// Captured only when CanRender is true and GridData is not null. Code that calls Refresh
        /// or the spinner methods relies on the grid having been rendered.
        /// </summary>
        private SfGrid<Activities_Items_Status> spareDataGrid;
        
        /// <summary>
        /// Captured only after renderjt becomes true and the EditJobStatus component has rendered.
        /// </summary>
        private EditJobStatus editJobStatus;
        
        /// <summary>
        /// Set to true by newEntity and EditClicked and never set back in this code, so once the
        /// editor has been added it stays in the tree.
        /// </summary>
        public bool renderjt = false;
        
        /// <summary>
        /// The row waiting for confirmation. It is set by DelClicked and cleared only on the
        /// confirmed path, so a cancelled delete leaves it set until the next delete click
        /// overwrites it.
        /// </summary>
        private Activities_Items_Status acttodel;
        
        private SfDialog DialogErrorMessageDD;

        public bool Checked { get; set; } = true;

        /// <summary>
        /// Bound to the read-only multiline text box under the grid.
        /// </summary>
        public string errorText = "";

        /// <summary>
        /// Invoked with true by OnClosed and by OnBtnClicked.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        [Parameter]
        public string selectedVals { get; set; }
        [Inject]
        HttpService httpService { get; set; }
        [Inject]
        HttpClient _httpClient { get; set; }


        /// <summary>
        /// Empty until the first render fills it from the permission flags. It is passed to the
        /// grid as the toolbar items and cleared on dispose.
        /// </summary>
        public List<string> toolBarForSpare = new List<string>();

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        //Dialog primary button properties
        public SfButton OkBtn = new SfButton
        {
            Content = "Save",
            IsPrimary = true
        };
        //Dialog close icon button properties
        public SfButton CancelBtn = new SfButton
        {
            Content = "Cancel"
        };

        public string Xvalue = "center";
        public string Yvalue = "center";

        public List<Activities_Items_Status> entityData { get; set; }
        /// <summary>
        /// Null until openDialog runs, and while it is null the dialog body shows only the
        /// CubeLoader. openDialog and jobstatDialogClosed each replace it with a new collection.
        /// </summary>
        public ObservableCollection<Activities_Items_Status> GridData { get; set; }

        /// <summary>
        /// False until the first render finishes. The grid is only added to the dialog body after
        /// this is true.
        /// </summary>
        public bool CanRender { get; set; }


        private int ddParentID { get; set; }//This is set from a parmeter passed to the openDialog method
        //Method triggered when this dialog openes from a request by another component/page. 
        //It also feeds data to the grid
        public async void openDialog(int args, ObservableCollection<Activities_Items_Status> spareVals)
        {
            // Kept from the caller's first argument.
            ddParentID = args;
            // Copies the items into a new collection, so a later Remove after a delete changes
            // this list and not the caller's.
            GridData = new ObservableCollection<Activities_Items_Status>(spareVals);
            {
                // Queues a render with the new data. The 200 ms pause before ShowAsync gives that
                // render time to run, so the dialog opens with the grid filled.
                StateHasChanged();
                await Task.Delay(200);
                await DialogObjDD.ShowAsync();
            }
        }
        
        
        /// <summary>
        /// Bound to the New button in the dialog body.
        /// </summary>
        public async void newEntity()
        {
            // Adding the editor to the tree is what makes the editJobStatus reference get
            // captured.
            renderjt = true;
            await InvokeAsync(StateHasChanged);
            // Away from Android and iOS, the code waits one second after requesting the render and
            // before using editJobStatus; on those two platforms it calls openDialog without
            // waiting.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    await Task.Delay(1000);
                    
            // Passes null where EditClicked passes the clicked row.
            editJobStatus.openDialog(null);
        }

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            // Takes a space-separated pair, for example a value of "left top" gives Xvalue "left"
            // and Yvalue "top". A value with no space would make index 1 throw.
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }
        
        
        protected async void DelClicked(Activities_Items_Status actt)
        {
            // The row is remembered here because the confirmation result arrives later, in
            // diagClosedAlert.
            acttodel = actt;
            AlertDialogs.openDialog("Delete Warning", "Are you sure you want to delete a job status!?");
        }

        public async void diagClosedAlert2(bool args)
        {


            StateHasChanged();
        }

        //Whether or not to delete the activity in question
        public async void diagClosedAlert(bool args)
        {
            // True means the user confirmed in AlertDialogs.
            if (args)
            {

                // Awaited first, so the token step finishes before the post is sent.
                await httpService.setToken();
                // ReferenceHandler.Preserve makes System.Text.Json write and read $id/$ref
                // metadata. The same options are used for both the request body and the reply.
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // Posts the remembered row and reads the body of the reply as a JSON string.
                string resultIfAny = await (await _httpClient.PostAsJsonAsync("/DeleteJobStatus", acttodel, options)).Content.ReadFromJsonAsync<string>(options);
                // A reply equal to the empty string counts as success. Any other reply, for
                // example a message saying the status is in use, is shown as the reason and the
                // row stays in the grid.
                if (resultIfAny != "")
                {

                    AlertDialogs2.openDialog("Cannot Delete", resultIfAny);

                }
                else
                {
                    // Removes the row only from the local collection. The grid is refreshed below
                    // rather than reloaded from the server.
                    GridData?.Remove(acttodel);
                }
                acttodel = null;

            }
            // Runs whether or not the delete was confirmed.
            spareDataGrid.Refresh();
            StateHasChanged();
        }

        //Readies the editing de jure
        protected async void EditClicked(Activities_Items_Status actt)
        {
            // The spinner covers the grid for the length of the wait below and is hidden once the
            // editor has been asked to open.
            await spareDataGrid.ShowSpinnerAsync();
      
            // Same sequence as newEntity: add the editor to the tree, re-render, wait where the
            // platform is not Android or iOS, then call openDialog on the captured reference.
            renderjt = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                await Task.Delay(1000);

            // Passes the clicked row, where newEntity passes null.
            editJobStatus.openDialog(actt);

            await spareDataGrid.HideSpinnerAsync();
        }
        
        


       

        private void ddSelected(EventArgs arg)
        {
            StateHasChanged();

        }

        /// <summary>
        /// Fires through DialogEvents whenever the dialog closes, including by the close icon. It
        /// tells the parent through dialogClosed.
        /// </summary>
        private async void OnClosed(Syncfusion.Blazor.Popups.CloseEventArgs args)
        {

            dialogClosed(true);

        }


        //Called from the close button in this dialog
        private async void OnBtnClicked()
        {
            // The parent is told first, and the dialog is then hidden.
            dialogClosed(true);
            await DialogObjDD.HideAsync();
        }

        /// <summary>
        /// Static, so one list is shared by every instance of the component.
        /// </summary>
        public static List<MiniInventoryForDropDown> inventoryCharges = new List<MiniInventoryForDropDown>();


        protected override async Task OnInitializedAsync()
        {

        }


        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The work is done once, after the first render, when injected services are available
            // and the component references have been set.
            if (firstRender)
            {


                // If permMethods or its Permission is null, the toolbar stays an empty list.
                if (permMethods != null && permMethods.Permission != null)
                {
                    // With both flags the toolbar has five items. With only EditContacts, Add is
                    // dropped. With only AddContacts, Edit is dropped. With neither flag, only
                    // Delete, Cancel and Update remain.
                    if (permMethods.Permission.EditContacts && permMethods.Permission.AddContacts)
                        toolBarForSpare = new List<string>() { "Add", "Edit", "Delete", "Cancel", "Update" };
                    else if (permMethods.Permission.EditContacts && !permMethods.Permission.AddContacts)
                        toolBarForSpare = new List<string>() { "Edit", "Delete", "Cancel", "Update" };
                    else if (!permMethods.Permission.EditContacts && permMethods.Permission.AddContacts)
                        toolBarForSpare = new List<string>() { "Add", "Delete", "Cancel", "Update" };
                    else
                        toolBarForSpare = new List<string>() { "Delete", "Cancel", "Update" };
                }
                ObjectReference = DotNetObjectReference.Create(this);
                // No StateHasChanged follows here, so the grid first appears on the next render,
                // for example the one openDialog requests.
                CanRender = true;
                
                
            }



        }

        /// <summary>
        /// Called by EditJobStatus when it closes. It ignores args and reloads the whole list
        /// instead of patching the changed row.
        /// </summary>
        public async void jobstatDialogClosed(bool args)
        {

            await httpService.setToken();

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // Uses the same Preserve options as the delete call, so the $id/$ref metadata in the
            // reply is resolved.
            var mac = await _httpClient.GetFromJsonAsync<List<Activities_Items_Status>>("/GetJobStatuses", options);
            GridData = new ObservableCollection<Activities_Items_Status>(mac);
            // The grid was given the old collection at the last render. Refresh and the
            // StateHasChanged below make it pick up the replaced GridData.
            spareDataGrid.Refresh();
            
            StateHasChanged();
        }

        /// <summary>
        /// Sequence numbers are fixed constants, which is how Blazor matches elements between
        /// renders. They must stay the same for the same element even when a branch such as
        /// renderjt is skipped.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The editor is only in the tree once New or Edit has been used.
            if (renderjt)
            {
                builder.OpenComponent<EditJobStatus>(0);
                builder.AddAttribute(1, "dialogClosed", new Action<bool>(jobstatDialogClosed));
                builder.AddComponentReferenceCapture(2, value => editJobStatus = (EditJobStatus)value);
                builder.CloseComponent();
            }

            // Confirmation alert, with its result going to diagClosedAlert.
            builder.OpenComponent<AlertDialog>(3);
            builder.AddAttribute(4, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(5, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // Second alert, used only to show a refused delete.
            builder.OpenComponent<AlertDialog>(6);
            builder.AddAttribute(7, "dialogClosed", new Action<bool>(diagClosedAlert2));
            builder.AddComponentReferenceCapture(8, value => AlertDialogs2 = (AlertDialog)value);
            builder.CloseComponent();

            builder.OpenElement(9, "div");
            // Wraps the dialog in a div with this id.
            builder.AddAttribute(10, "id", "targetAssetTypeDDDialog");

            // Starts hidden (Visible false); openDialog shows it with ShowAsync and OnBtnClicked
            // hides it.
            builder.OpenComponent<SfDialog>(11);
            builder.AddAttribute(12, "ZIndex", 1022d);
            builder.AddAttribute(13, "Width", "1000px");
            builder.AddAttribute(14, "Visible", (object)false);
            builder.AddAttribute(15, "IsModal", (object)true);
            builder.AddAttribute(16, "ShowCloseIcon", (object)true);
            builder.AddAttribute(17, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(18);
                dialogBuilder.AddAttribute(19, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(20, "<div style=\"text-align: left;font-weight:350;\">Edit Statuses</div> ");
                }));
                // Each RenderFragment has its own sequence space, so BuildDialogContent can start
                // its numbering again at 0.
                dialogBuilder.AddAttribute(21, "Content", (RenderFragment)BuildDialogContent);
                dialogBuilder.AddAttribute(22, "FooterTemplate", (RenderFragment)(footerBuilder =>
                {
                    footerBuilder.OpenComponent<SfButton>(23);
                    footerBuilder.AddAttribute(24, "CssClass", "e-flat");
                    // The footer Close button routes to OnBtnClicked.
                    footerBuilder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnBtnClicked));
                    footerBuilder.AddAttribute(26, "ChildContent", (RenderFragment)(buttonBuilder =>
                    {
                        buttonBuilder.AddMarkupContent(27, "<span class='e-btn-icon e-icons e-close-icon e-icon-left'></span>Close");
                    }));
                    footerBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();

                // Connects the Closed event to OnClosed, so the parent is told however the dialog
                // is closed.
                dialogBuilder.OpenComponent<DialogEvents>(28);
                dialogBuilder.AddAttribute(29, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, OnClosed));
                dialogBuilder.CloseComponent();

                // Sets the dialog position to center for both axes.
                dialogBuilder.OpenComponent<DialogPositionData>(30);
                dialogBuilder.AddAttribute(31, "X", "center");
                dialogBuilder.AddAttribute(32, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(33, value => DialogObjDD = (SfDialog)value);
            builder.CloseComponent();

            builder.CloseElement();

            // Page styles written straight into the markup, including the icon glyphs used by the
            // close button.
            builder.AddMarkupContent(34, "<style>\n        html,\n        body,\n        #container {\n            height: 100%;\n            overflow: hidden;\n            width: 100%;\n        }\n\n\n        a, a:hover, .highcontrast #dialog a, .highcontrast #dialog a:hover {\n            color: inherit;\n            text-decoration: none;\n        }\n\n        .e-btn-icon.e-icons.e-ok-icon.e-icon-left:before {\n            content: '\\e7ff';\n        }\n\n        .e-btn-icon.e-icons.e-close-icon.e-icon-left:before {\n            content: '\\e825';\n        }\n\n\n        tempInvis {\n            visibility: hidden;\n        }\n\n        .DialogClassAssetAIT {\n            max-width: 1000px;\n        }\n\n        #defaultDialog table,\n        #defaultDialog th,\n        #defaultDialog td {\n            border: 1px solid #D8D8D8;\n            border-collapse: collapse;\n        }\n\n        #container {\n            height: 365px;\n        }\n\n        #defaultDialog .e-dialog .e-footer-content {\n            padding: 0px 10px 10px;\n        }\n\n        #target {\n            min-height: 450px;\n            height: 100%;\n        }\n\n        .e-dialog .e-dlgcontent {\n            padding: 10px 16px 10px;\n        }\n\n        .e-radio + label .e-label {\n            line-height: 18px;\n        }\n\n        td {\n            padding: 4px;\n        }\n    </style>");
        }

        //Body of the dialog: the loader while data is missing, otherwise the grid and the error box
        private void BuildDialogContent(RenderTreeBuilder contentBuilder)
        {
            contentBuilder.AddMarkupContent(0, "\n                    Edit fields below, changing names does not clear old selections.\n\n");
            // While there is no data, only the loader is rendered and nothing below it.
            if (GridData == null)
            {
                contentBuilder.OpenComponent<CubeLoader>(1);
                contentBuilder.CloseComponent();
                return;
            }

            contentBuilder.OpenElement(2, "div");
            contentBuilder.AddAttribute(3, "style", "height:calc(100% - 350px);width:100%;");
            contentBuilder.AddAttribute(4, "class", "control-section mt-2");

            contentBuilder.OpenElement(5, "div");
            contentBuilder.AddAttribute(6, "style", "height:100%;");
            contentBuilder.AddAttribute(7, "class", "content-wrapper");

            contentBuilder.OpenElement(8, "div");
            contentBuilder.AddAttribute(9, "style", "height:100%;");

            contentBuilder.OpenElement(10, "div");
            contentBuilder.AddAttribute(11, "style", "height:100%; min-height:300px; width:100%;");

            contentBuilder.OpenElement(12, "div");
            contentBuilder.AddAttribute(13, "style", "margin-bottom:10px");
            contentBuilder.OpenComponent<SfButton>(14);
            // The New button routes to newEntity.
            contentBuilder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, newEntity));
            contentBuilder.AddAttribute(16, "Content", "New");
            contentBuilder.AddAttribute(17, "CssClass", "e-success e-flat");
            contentBuilder.AddAttribute(18, "IsPrimary", (object)true);
            contentBuilder.CloseComponent();
            contentBuilder.CloseElement();

            // Without this check, the grid would be built before the first render has set the
            // toolbar from permissions.
            if (CanRender)
            {
                contentBuilder.OpenComponent<SfGrid<Activities_Items_Status>>(19);
                contentBuilder.AddAttribute(20, "ID", "ActStatusDG");
                contentBuilder.AddAttribute(21, "AllowPaging", (object)true);
                contentBuilder.AddAttribute(22, "GridLines", Syncfusion.Blazor.Grids.GridLine.Both);
                // The grid is given the current GridData instance. A replaced collection reaches
                // the grid on the next render.
                contentBuilder.AddAttribute(23, "DataSource", GridData);
                contentBuilder.AddAttribute(24, "Height", "100%");
                // The toolbar list is read at render time, so it reflects whatever the first
                // render put into toolBarForSpare.
                contentBuilder.AddAttribute(25, "Toolbar", toolBarForSpare);
                contentBuilder.AddAttribute(26, "AllowFiltering", (object)true);
                contentBuilder.AddAttribute(27, "AllowGrouping", (object)false);
                contentBuilder.AddAttribute(28, "AllowSorting", (object)true);
                contentBuilder.AddAttribute(29, "ChildContent", (RenderFragment)BuildGridContent);
                contentBuilder.AddComponentReferenceCapture(30, value => spareDataGrid = (SfGrid<Activities_Items_Status>)value);
                contentBuilder.CloseComponent();
            }

            contentBuilder.CloseElement();

            // Read-only, so errorText is set only by code; ValueChanged and ValueExpression
            // complete the two-way binding that SfTextBox expects.
            contentBuilder.OpenComponent<SfTextBox>(31);
            contentBuilder.AddAttribute(32, "Placeholder", "");
            contentBuilder.AddAttribute(33, "Multiline", (object)true);
            contentBuilder.AddAttribute(34, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
            contentBuilder.AddAttribute(35, "Readonly", (object)true);
            contentBuilder.AddAttribute(36, "Value", errorText);
            contentBuilder.AddAttribute(37, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { errorText = value; }));
            contentBuilder.AddAttribute(38, "ValueExpression", (Expression<Func<string>>)(() => errorText));
            contentBuilder.CloseComponent();

            contentBuilder.CloseElement();
            contentBuilder.CloseElement();
            contentBuilder.CloseElement();
        }

        //Settings and columns of the job status grid
        private void BuildGridContent(RenderTreeBuilder gridBuilder)
        {
            // Registers grid events with no handlers attached.
            gridBuilder.OpenComponent<GridEvents<Activities_Items_Status>>(0);
            gridBuilder.CloseComponent();

            // Ten rows per page, so 23 statuses take three pages: 10, 10 and 3 rows.
            gridBuilder.OpenComponent<GridPageSettings>(1);
            gridBuilder.AddAttribute(2, "PageSize", 10);
            gridBuilder.CloseComponent();

            // Filtering uses the menu style for each column.
            gridBuilder.OpenComponent<GridFilterSettings>(3);
            gridBuilder.AddAttribute(4, "Type", Syncfusion.Blazor.Grids.FilterType.Menu);
            gridBuilder.CloseComponent();

            // Multiple rows can be selected, and a row click resets any checkbox selection.
            gridBuilder.OpenComponent<GridSelectionSettings>(5);
            gridBuilder.AddAttribute(6, "CheckboxOnly", (object)false);
            gridBuilder.AddAttribute(7, "CheckboxMode", Syncfusion.Blazor.Grids.CheckboxSelectionType.ResetOnRowClick);
            gridBuilder.AddAttribute(8, "Type", Syncfusion.Blazor.Grids.SelectionType.Multiple);
            gridBuilder.CloseComponent();

            gridBuilder.OpenComponent<GridColumns>(9);
            gridBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(columnsBuilder =>
            {
                columnsBuilder.OpenComponent<GridColumn>(11);
                columnsBuilder.AddAttribute(12, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                columnsBuilder.AddAttribute(13, "HeaderText", "Edit Job Status");
                columnsBuilder.AddAttribute(14, "Width", "100");
                columnsBuilder.AddAttribute(15, "MinWidth", "100");
                // The template context is an object; the as cast gives EditClicked a null if the
                // context is not an Activities_Items_Status.
                columnsBuilder.AddAttribute(16, "Template", (RenderFragment<object>)(context => templateBuilder =>
                {
                    templateBuilder.OpenComponent<SfButton>(17);
                    templateBuilder.AddAttribute(18, "CssClass", "e-link");
                    // Fires on mouse up rather than on click.
                    templateBuilder.AddAttribute(19, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditClicked(context as Activities_Items_Status)));
                    templateBuilder.AddAttribute(20, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(21, "Edit")));
                    templateBuilder.CloseComponent();
                }));
                columnsBuilder.CloseComponent();

                columnsBuilder.OpenComponent<GridColumn>(22);
                columnsBuilder.AddAttribute(23, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                columnsBuilder.AddAttribute(24, "HeaderText", "Delete Job Status");
                columnsBuilder.AddAttribute(25, "Width", "100");
                columnsBuilder.AddAttribute(26, "MinWidth", "100");
                columnsBuilder.AddAttribute(27, "Template", (RenderFragment<object>)(context => templateBuilder =>
                {
                    templateBuilder.OpenComponent<SfButton>(28);
                    templateBuilder.AddAttribute(29, "CssClass", "e-link");
                    // Fires on mouse up, like the Edit column, and routes to DelClicked with the
                    // row.
                    templateBuilder.AddAttribute(30, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => DelClicked(context as Activities_Items_Status)));
                    templateBuilder.AddAttribute(31, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(32, "Delete")));
                    templateBuilder.CloseComponent();
                }));
                columnsBuilder.CloseComponent();

                // Hidden ID column marked as the primary key; the grid uses it to identify rows.
                columnsBuilder.OpenComponent<GridColumn>(33);
                columnsBuilder.AddAttribute(34, "Field", "ActivityItemStatusID");
                columnsBuilder.AddAttribute(35, "HeaderText", "ID");
                columnsBuilder.AddAttribute(36, "AllowEditing", (object)false);
                columnsBuilder.AddAttribute(37, "Visible", (object)false);
                columnsBuilder.AddAttribute(38, "IsPrimaryKey", (object)true);
                columnsBuilder.AddAttribute(39, "Width", "400");
                columnsBuilder.CloseComponent();

                // The only visible data column, showing each status's Name.
                columnsBuilder.OpenComponent<GridColumn>(40);
                columnsBuilder.AddAttribute(41, "Field", "Name");
                columnsBuilder.AddAttribute(42, "HeaderText", "Name");
                columnsBuilder.AddAttribute(43, "Type", Syncfusion.Blazor.Grids.ColumnType.String);
                columnsBuilder.CloseComponent();
            }));
            gridBuilder.CloseComponent();
        }
        

        
        /// <summary>
        /// Clears the same state as Dispose. GridData is this component's own copy, so clearing it
        /// leaves the caller's collection alone.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (GridData != null)
                GridData.Clear();
            if (entityData != null)
                entityData.Clear();
            toolBarForSpare.Clear();
            if (ObjectReference != null)
                ObjectReference?.Dispose();

        }

        /// <summary>
        /// The synchronous dispose path, with the same steps as DisposeAsync.
        /// </summary>
        public async void Dispose()
        {
            if (GridData != null)
                GridData.Clear();
            if (entityData != null)
                entityData.Clear();
            toolBarForSpare.Clear();
            if (ObjectReference != null)
                ObjectReference?.Dispose();

        }

        /// <summary>
        /// Releases only the object reference and leaves the lists untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }
      

    }
}
