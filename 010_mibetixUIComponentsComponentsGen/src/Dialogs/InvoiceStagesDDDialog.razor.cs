/*
 * Blazor dialog, built by hand in code, that lists the invoice stages of one estimate type and
 * lets the user create, edit or delete them. openDialog loads the stages and the estimate types
 * over HTTP, renders, then shows the modal SfDialog. Picking another type in the drop-down reloads
 * the list through getINvs. Create and edit go through an EditInvoiceStage child, and its close
 * callback reloads the list. A delete is confirmed in one AlertDialog, then posted, and any server
 * message appears in a second one. The handlers and BuildRenderTree share GridData,
 * DefaultQuoteTypeID, errorText and the captured child references.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Mail;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.Global;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using System.ComponentModel.DataAnnotations;
using mibetix.shared.ModelsEx;
using System.Net.Http.Json;
using System.Text.Json.Serialization;
using mibetix.shared;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Data;
using System.IO;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/InvoiceStagesDDDialog")]
    public class InvoiceStagesDDDialog<TItem> : ComponentBase, IDisposable, IAsyncDisposable
    {
        
        /// <summary>
        /// Filled once on first render from the permission flags, as OnAfterRenderAsync sets out,
        /// and cleared on dispose.
        /// </summary>
        public List<string> toolBarForSpare = new List<string>();
       
        public SfButton OkBtn = new SfButton { Content = "Save", IsPrimary = true };
       
        public SfButton CancelBtn = new SfButton { Content = "Cancel" };

        /// <summary>
        /// Null until the first OnAfterRenderAsync creates it, so every release path checks it
        /// before disposing.
        /// </summary>
        private DotNetObjectReference<InvoiceStagesDDDialog<TItem>> ObjectReference;
        // default Values
        public bool Checked { get; set; } = true;
        public String Xvalue = "center";
        public String Yvalue = "center";

        /// <summary>
        /// Set again each time the list box raises its Created event.
        /// </summary>
        public bool InitialRender = true;

        [Inject]
        private HttpService httpService { get; set; }
       
        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Captured only while CanRender is true, because the list box is left out of the tree
        /// before that.
        /// </summary>
        SfListBox<string[], InvoiceStages> gridList;

        /// <summary>
        /// AlertDialogs asks to confirm a delete and its close runs diagClosedAlert. AlertDialogs2
        /// only shows messages, such as a missing estimate type or a server refusal, and its close
        /// just re-renders.
        /// </summary>
        AlertDialog AlertDialogs;
        AlertDialog AlertDialogs2;

        /// <summary>
        /// False until the first OnAfterRenderAsync. Setting it does not trigger a render by
        /// itself, so the list box appears on the next render, such as the one openDialog requests.
        /// </summary>
        public bool CanRender { get; set; }

        /// <summary>
        /// Holds openDialog's first argument.
        /// </summary>
        private int ddParentID { get; set; }

        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        [Parameter]
        public string selectedVals { get; set; }

        /// <summary>
        /// Cleared by the list box Created and OnItemRender events.
        /// </summary>
        private bool butdis = true;

       
        /// <summary>
        /// Captured from the SfDialog in BuildRenderTree, so openDialog and OnBtnClicked can only
        /// show or hide the dialog after at least one render.
        /// </summary>
        private SfDialog DialogObjDD;

        private SfDialog DialogErrorMessageDD;
    
        SfGrid<InvoiceStages> spareDataGrid;
       
        public List<InvoiceStages> entityData { get; set; }
       
        /// <summary>
        /// Data source of the list box. Each load assigns a new collection rather than editing the
        /// old one. It is null only before the first openDialog; until then BuildDialogBody renders
        /// a loader instead of the form.
        /// </summary>
        public ObservableCollection<InvoiceStages> GridData { get; set; }
        
        /// <summary>
        /// Selected estimate type, two-way bound to the drop-down. Every stage load and newEntity
        /// act only when it has a value, and it is sent as the acttype query value.
        /// </summary>
        public int? DefaultQuoteTypeID;

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        /// <summary>
        /// Static, so one list is shared by every instance that has the same TItem, and it lives as
        /// long as the process.
        /// </summary>
        public static List<MiniInventoryForDropDown> inventoryCharges = new List<MiniInventoryForDropDown>();
        
        /// <summary>
        /// async void, so callers cannot await it. It returns at its first await, before the data
        /// is loaded or the dialog is shown. The spareVals argument is not read.
        /// </summary>
        public async void openDialog(int args, System.Collections.ObjectModel.ObservableCollection<InvoiceStages> spareVals)
        {
            ddParentID = args;
            // Resetting to an empty list first lets BuildDialogBody get past its null check. It
            // also keeps a list from an earlier open off screen when no type is selected or a
            // request fails.
            GridData = new ObservableCollection<InvoiceStages>();

            // Cleared on every open so a message from a previous failure does not carry over.
            errorText = "";
            try
            {
            if (DefaultQuoteTypeID.HasValue)
            {

                await httpService.setToken();
                // Property names are matched case-sensitively, and ReferenceHandler.Preserve reads
                // $id and $ref metadata. Every request in this class uses these same options.
                var response = await _httpClient.GetFromJsonAsync<List<InvoiceStages>>
                            ($"/GetInvoiceStages?acttype=" + DefaultQuoteTypeID.Value.ToString(), new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = ReferenceHandler.Preserve,
                                MaxDepth = 128
                            });
                GridData = new ObservableCollection<InvoiceStages>(response);
            }
            // The estimate types are fetched on every open, not cached. If either request throws,
            // its message is placed in errorText and the dialog still opens.
            await setActItemTypes();
            }
            catch (Exception ex)
            {
                errorText = ex.Message;
            }

            // The render is requested and given 200 ms before ShowAsync, so the body reflects the
            // newly loaded data when the dialog becomes visible.
            StateHasChanged();
            await Task.Delay(200);

            await DialogObjDD.ShowAsync();
        }

        /// <summary>
        /// Assigned by the reference capture only after renderjt is true and a render has run; null
        /// before that.
        /// </summary>
        private EditInvoiceStage editInvoiceStage;

        /// <summary>
        /// Nothing in this class sets it back to false, so once added the edit child stays in the
        /// render tree.
        /// </summary>
        public bool renderjt = false;

        /// <summary>
        /// Opens the edit child in create mode for the selected estimate type, or shows an alert
        /// when no type is chosen. Like the other handlers it is async void, so the click returns
        /// while the work continues.
        /// </summary>
        public async void newEntity()
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }

            try
            {


                // Rendering with renderjt set adds EditInvoiceStage so its reference is captured.
                // The one-second wait, skipped on Android and iOS, gives that render time to
                // finish before editInvoiceStage is used.
                renderjt = true;
                await InvokeAsync(StateHasChanged);
                if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                {
                    await Task.Delay(1000);
                }

                if (DefaultQuoteTypeID.HasValue == true)
                {

                    // Passes no existing stage, a copy of the current list, the type id and true.
                    // EditClicked instead passes the stage, null and false.
                    editInvoiceStage.openDialog(null,
                        GridData.ToList(),DefaultQuoteTypeID, true);


                }
                else
                {
                    AlertDialogs2.openDialog("Missing Estimate Type", "Estimate type dropdown must be selected to create new stage.");

                }
            }
            catch (Exception ex)
            {

                // A failure to open hides the spinner here and drops the exception. The hide after
                // the delay below still runs.
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }

            }

            // The spinner stays up for a further two seconds after the edit dialog is asked to
            // open, whether or not it succeeded.
            await Task.Delay(2000);

            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

      
       
        public bool newDisabled = false;
       
        public bool Clicked = false;

        private bool loaded = false;

        
        /// <summary>
        /// Runs on the list box Created event and re-enables the buttons. The loaded flag limits
        /// the second block to the first Created event of this instance.
        /// </summary>
        public async void listBoxCreated()
        {
            InitialRender = true;

            butdis = false;

            StateHasChanged();

            // SpinnerObj comes from the spinner rendered before the list box in BuildDialogBody,
            // and it is called here without a null check.
            await SpinnerObj.HideAsync();

            if (!loaded)
            {
                loaded = true;

                newDisabled = false;

                butdis = false;

                StateHasChanged();
            }
        }

        
        SfSpinner SpinnerObj;

        /// <summary>
        /// Runs on mouse down over any stage row. Nothing in this class resets the flag.
        /// </summary>
        public async void DownL(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {

            Clicked = true;
        }

        public async void listBoxRender()
        {

            butdis = false;
        }

        /// <summary>
        /// Only records the stage and asks for confirmation; the delete request happens in
        /// diagClosedAlert after the alert closes. The spinner covers opening the alert, not the
        /// request.
        /// </summary>
        protected async void DelClicked(InvoiceStages actt)
        {

            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }

            // acttodel is the hand-off between this method and diagClosedAlert, which acts on it.
            acttodel = actt;
            AlertDialogs.openDialog("Delete Warning", "Are you sure you want to delete a invoice stage!?");

            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }
                
        /// <summary>
        /// Loads every estimate type for the drop-down into a new collection. Unlike the stage
        /// loads it has no condition and does not request a render itself.
        /// </summary>
        public async Task setActItemTypes()
        {

            await httpService.setToken();
            var response = await _httpClient.GetFromJsonAsync<List<Orders_Item_Types>>
                        ($"/GetEstItemTypes", new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128
                        });
            _estItemTypes = new ObservableCollection<Orders_Item_Types>(response);
        }


        /// <summary>
        /// Closing the message alert needs nothing beyond a re-render.
        /// </summary>
        public async void diagClosedAlert2(bool args)
        {
            StateHasChanged();
        }

        private InvoiceStages acttodel;

        /// <summary>
        /// args is true when the user confirmed. The stage list is reloaded whatever the answer, so
        /// a declined delete still refreshes the list.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {

            // Only a stage with an ActivityTypeID is sent, and that id, not StageID, is the value
            // posted to the delete endpoint.
            if (args == true && acttodel != null)
            {
                if (acttodel.ActivityTypeID.HasValue)
                {
                    await httpService.setToken();
                    var response2 = await _httpClient.PostAsJsonAsync<int>
                                ($"/DeleteInvoiceStageC", acttodel.ActivityTypeID.Value, new JsonSerializerOptions
                                {
                                    PropertyNameCaseInsensitive = false,
                                    ReferenceHandler = ReferenceHandler.Preserve,
                                    MaxDepth = 128
                                });


                    // The endpoint replies with a JSON string. An empty string means the delete
                    // went through; any other text is shown as the reason.
                    string errormess = await response2.Content.ReadFromJsonAsync<string>();

                    if (errormess != "")
                    {
                        AlertDialogs2.openDialog("Cannot Delete", errormess);
                    }


                    // Cleared only after a request. After a declined or id-less delete, acttodel
                    // keeps the old stage until the next DelClicked replaces it.
                    acttodel = null;
                }
            }


            // Same stage reload as getINvs, inlined here.
            if (DefaultQuoteTypeID.HasValue)
            {

                await httpService.setToken();
                var response = await _httpClient.GetFromJsonAsync<List<InvoiceStages>>
                            ($"/GetInvoiceStages?acttype=" + DefaultQuoteTypeID.Value.ToString(), new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = ReferenceHandler.Preserve,
                                MaxDepth = 128
                            });
                GridData = new ObservableCollection<InvoiceStages>(response);
            }

            StateHasChanged();
        }
       
        /// <summary>
        /// Follows the same render-then-wait sequence as newEntity, but it null-checks
        /// editInvoiceStage and skips newEntity's extra two-second delay before hiding the spinner.
        /// </summary>
        protected async void EditClicked(InvoiceStages actt)
        {

            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }



            // Adds the edit child so its reference can be captured before openDialog is called on
            // it.
            renderjt = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }

            // If the capture has not happened yet, the click silently does nothing.
            if (editInvoiceStage != null)
            {
                editInvoiceStage.openDialog(actt,
                            GridData.ToList(), null, false);
            }

            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }

        }

        private void ddSelected(EventArgs arg)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Fires on every close, including the close icon and Escape, so the parent is told however
        /// the dialog is dismissed.
        /// </summary>
        private async void OnClosed(CloseEventArgs args)
        {
            dialogClosed(true);

        }
       
        /// <summary>
        /// Tells the parent before asking the dialog to hide.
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
        /// Work runs only on the first render, when child references exist and permMethods has been
        /// injected.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {

                // Created here and released in Dispose, DisposeAsync and DisposeOld.
                ObjectReference = DotNetObjectReference.Create(this);
                if (permMethods != null)
                {
                    if (permMethods.Permission != null)
                    {
                       
                        // Both edit and add rights give Add, Edit, Delete, Cancel and Update. Edit
                        // alone drops Add, add alone drops Edit, and neither leaves Delete, Cancel
                        // and Update. With no permMethods or Permission the list stays empty.
                        if (permMethods.Permission.EditContacts == true &&
                        permMethods.Permission.AddContacts == true)
                        {
                            toolBarForSpare = new List<string> { "Add", "Edit", "Delete", "Cancel", "Update" };
                        }
                        else
                        {
                            if (permMethods.Permission.EditContacts == true)
                            {
                                toolBarForSpare = new List<string> {  "Edit", "Delete", "Cancel", "Update" };
                            }
                            else
                            {
                                if (permMethods.Permission.AddContacts == true)
                                {
                                    toolBarForSpare = new List<string> {"Add",  "Delete", "Cancel", "Update" };
                                }
                                else
                                {
                                    toolBarForSpare = new List<string> {"Delete", "Cancel", "Update" };
                                }
                            }
                        }
                    }
                }

                // Set even when permission data is missing, so the list box is always allowed in
                // from the next render on.
                CanRender = true;
            }
        }

        /// <summary>
        /// Close callback of the EditInvoiceStage child. It reloads the stages so a created or
        /// edited stage shows, and ignores args.
        /// </summary>
        public async void jobstatDialogClosed(bool args)
        {

            if (DefaultQuoteTypeID.HasValue)
            {

                await httpService.setToken();
                var response = await _httpClient.GetFromJsonAsync<List<InvoiceStages>>
                            ($"/GetInvoiceStages?acttype=" + DefaultQuoteTypeID.Value.ToString(), new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = ReferenceHandler.Preserve,
                                MaxDepth = 128
                            });
                GridData = new ObservableCollection<InvoiceStages>(response);

            }

            StateHasChanged();
        }

        // Estimate Type

        public ObservableCollection<Orders_Item_Types> _estItemTypes { get; set; } = new ObservableCollection<Orders_Item_Types>();

        public SfDropDownList<int?, Orders_Item_Types> EstTypesDefaultDD;

        /// <summary>
        /// Reloads only when a type is selected, so clearing the drop-down leaves the old list on
        /// screen.
        /// </summary>
        public async void acttypeValchange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, Orders_Item_Types> args)
        {

            if (args.Value.HasValue == true)
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }

                // getINvs reads DefaultQuoteTypeID, which the drop-down's ValueChanged binding
                // writes, rather than args.Value.
                await getINvs();

                // Keeps the spinner visible for 500 ms after the load.
                await Task.Delay(500);

                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }

             

            }

        }

        /// <summary>
        /// Awaitable form of the stage reload, used by the drop-down handler.
        /// </summary>
        public async Task getINvs()
        {

            if (DefaultQuoteTypeID.HasValue)
            {

                await httpService.setToken();
                var response = await _httpClient.GetFromJsonAsync<List<InvoiceStages>>
                            ($"/GetInvoiceStages?acttype=" + DefaultQuoteTypeID.Value.ToString(), new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = ReferenceHandler.Preserve,
                                MaxDepth = 128
                            });
                GridData = new ObservableCollection<InvoiceStages>(response);
            }

            // InvokeAsync dispatches the render to the renderer's context, so this is safe after
            // awaits that resume elsewhere.
            await InvokeAsync(StateHasChanged);
        }



        /// <summary>
        /// Shown in the read-only text box under the list. Only openDialog writes failure messages
        /// into it.
        /// </summary>
        public string errorText = "";

        /// <summary>
        /// Releases only ObjectReference and leaves the collections untouched, unlike Dispose and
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
        /// Sequence numbers are fixed literals so the diff can match frames between renders. When
        /// editing, keep each one unique and unchanged, and give conditional branches their own
        /// numbers.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The edit child exists in the tree only after newEntity or EditClicked sets renderjt.
            if (renderjt)
            {
                builder.OpenComponent<EditInvoiceStage>(1);
                builder.AddAttribute(2, "dialogClosed", jobstatDialogClosed);
                builder.AddComponentReferenceCapture(3, value => editInvoiceStage = (EditInvoiceStage)value);
                builder.CloseComponent();
            }

            // Both alerts are always rendered so their references are ready before any handler
            // calls openDialog on them.
            builder.OpenComponent<AlertDialog>(5);
            builder.AddAttribute(6, "dialogClosed", diagClosedAlert);
            builder.AddComponentReferenceCapture(7, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            // Message-only alert, so closing it only re-renders.
            builder.OpenComponent<AlertDialog>(9);
            builder.AddAttribute(10, "dialogClosed", diagClosedAlert2);
            builder.AddComponentReferenceCapture(11, value => AlertDialogs2 = (AlertDialog)value);
            builder.CloseComponent();

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "id", "targetInvStageTypeDDDialog");

            // Starts hidden, modal and with a close icon. openDialog reveals it through ShowAsync
            // on the captured DialogObjDD.
            builder.OpenComponent<SfDialog>(16);
            builder.AddAttribute(17, "ZIndex", 3003d);
            builder.AddAttribute(18, "Width", "1000px");
            builder.AddAttribute(19, "Visible", false);
            builder.AddAttribute(20, "IsModal", true);
            builder.AddAttribute(21, "ShowCloseIcon", true);
            builder.AddAttribute(22, "ChildContent", (RenderFragment)BuildDialogContent);
            builder.AddComponentReferenceCapture(217, value => DialogObjDD = (SfDialog)value);
            builder.CloseComponent();

            builder.CloseElement();

            // The style block is plain markup, so its rules for html, body, #container and td
            // apply to the whole page while this component is rendered.
            builder.AddMarkupContent(220, @"<style>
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

    .DialogClassAssetAIT {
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
</style>");
        }

        /// <summary>
        /// Header, body and footer templates plus the Closed event and centered position for the
        /// SfDialog.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogTemplates>(24);
            builder.AddAttribute(25, "Header", (RenderFragment)(header =>
                header.AddMarkupContent(27, "<div style=\"text-align: left;font-weight:350;\">Edit Invoice Stages</div> ")));
            builder.AddAttribute(28, "Content", (RenderFragment)BuildDialogBody);
            // The footer holds only a Close button, wired to OnBtnClicked.
            builder.AddAttribute(203, "FooterTemplate", (RenderFragment)(footer =>
            {
                footer.OpenComponent<SfButton>(204);
                footer.AddAttribute(205, "CssClass", "e-flat");
                footer.AddAttribute(206, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnBtnClicked));
                footer.AddAttribute(207, "ChildContent", (RenderFragment)(content =>
                    content.AddMarkupContent(208, "<span class='e-btn-icon e-icons e-close-icon e-icon-left'></span>Close")));
                footer.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<DialogEvents>(210);
            builder.AddAttribute(211, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, OnClosed));
            builder.CloseComponent();

            // Fixed at center; Xvalue and Yvalue are not used here.
            builder.OpenComponent<DialogPositionData>(213);
            builder.AddAttribute(214, "X", "center");
            builder.AddAttribute(215, "Y", "center");
            builder.CloseComponent();
        }

        /// <summary>
        /// Spinner first, then the drop-down, Create New button, list box and error box, all
        /// wrapped in nested divs.
        /// </summary>
        private void BuildDialogBody(RenderTreeBuilder builder)
        {
            // Rendered before any other content so SpinnerObj is captured in the same pass as the
            // list box.
            builder.OpenComponent<SfSpinner>(30);
            builder.AddAttribute(31, "Size", "80");
            builder.AddAttribute(32, "CssClass", "e-spin-overlay ");
            builder.AddAttribute(33, "ChildContent", (RenderFragment)(spinner =>
            {
                spinner.OpenComponent<SpinnerTemplates>(35);
                spinner.AddAttribute(36, "Template", (RenderFragment)(template =>
                {
                    template.OpenComponent<CubeLoader>(37);
                    template.CloseComponent();
                }));
                spinner.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(39, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            // Returning early skips the drop-down, list box and their reference captures until
            // openDialog has set GridData.
            if (GridData == null)
            {
                builder.OpenComponent<CubeLoader>(42);
                builder.CloseComponent();
                return;
            }

            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "style", "height:calc(100% - 350px);width:100%;");
            builder.AddAttribute(47, "class", "control-section mt-2");

            builder.OpenElement(49, "div");
            builder.AddAttribute(50, "style", "height:100%;");
            builder.AddAttribute(51, "class", "content-wrapper");

            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "style", "height:100%;");

            builder.OpenElement(56, "div");
            builder.AddAttribute(57, "style", "height:100%; min-height:300px; width:100%;");

            // Value, ValueChanged and ValueExpression together form a two-way binding to
            // DefaultQuoteTypeID. The field settings map each item's EstimateItemTypeID to the
            // value and Name to the text.
            builder.OpenComponent<SfDropDownList<int?, Orders_Item_Types>>(59);
            builder.AddAttribute(60, "EnableVirtualization", false);
            builder.AddAttribute(61, "Width", "calc(100% - 50px)");
            builder.AddAttribute(62, "ID", "itemtyesetinvstage");
            builder.AddAttribute(63, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            builder.AddAttribute(64, "Placeholder", "Estimate Type");
            builder.AddAttribute(65, "DataSource", _estItemTypes);
            builder.AddAttribute(66, "Value", DefaultQuoteTypeID);
            builder.AddAttribute(67, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => DefaultQuoteTypeID = value));
            builder.AddAttribute(68, "ValueExpression", (Expression<Func<int?>>)(() => DefaultQuoteTypeID));
            builder.AddAttribute(69, "ChildContent", (RenderFragment)(dropDown =>
            {
                dropDown.OpenComponent<DropDownListEvents<int?, Orders_Item_Types>>(71);
                dropDown.AddAttribute(72, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, Orders_Item_Types>>(this, acttypeValchange));
                dropDown.CloseComponent();

                dropDown.OpenComponent<DropDownListFieldSettings>(74);
                dropDown.AddAttribute(75, "Value", "EstimateItemTypeID");
                dropDown.AddAttribute(76, "Text", "Name");
                dropDown.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(78, value => EstTypesDefaultDD = (SfDropDownList<int?, Orders_Item_Types>)value);
            builder.CloseComponent();

            // Create New calls newEntity, which requires a selected estimate type.
            builder.OpenElement(80, "div");
            builder.AddAttribute(81, "style", "margin-bottom:10px");
            builder.OpenComponent<SfButton>(83);
            builder.AddAttribute(84, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, newEntity));
            builder.AddAttribute(85, "Content", "Create New");
            builder.AddAttribute(86, "CssClass", "e-success e-flat");
            builder.AddAttribute(87, "IsPrimary", true);
            builder.CloseComponent();
            builder.CloseElement();

            // CanRender is false until the first OnAfterRenderAsync, so the list box only appears
            // from a later render.
            if (CanRender)
            {
                builder.OpenComponent<SfListBox<string[], InvoiceStages>>(91);
                builder.AddAttribute(92, "AllowDragAndDrop", false);
                builder.AddAttribute(93, "DataSource", GridData);
                builder.AddAttribute(94, "AllowFiltering", false);
                builder.AddAttribute(95, "CssClass", "e-list-template");
                // Ascending sort and a fixed 50vh height, with drag-and-drop and filtering off.
                builder.AddAttribute(96, "SortOrder", Syncfusion.Blazor.DropDowns.SortOrder.Ascending);
                builder.AddAttribute(97, "Height", "50vh");
                builder.AddAttribute(98, "ChildContent", (RenderFragment)BuildListBoxContent);
                builder.AddComponentReferenceCapture(186, value => gridList = (SfListBox<string[], InvoiceStages>)value);
                builder.CloseComponent();
            }

            builder.CloseElement();

            // Read-only multiline box showing errorText; it stays empty when loads succeed.
            builder.OpenComponent<SfTextBox>(190);
            builder.AddAttribute(191, "Placeholder", "");
            builder.AddAttribute(192, "Multiline", true);
            builder.AddAttribute(193, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
            builder.AddAttribute(194, "Readonly", true);
            builder.AddAttribute(195, "Value", errorText);
            builder.AddAttribute(196, "ValueChanged", EventCallback.Factory.Create<string>(this, value => errorText = value));
            builder.AddAttribute(197, "ValueExpression", (Expression<Func<string>>)(() => errorText));
            builder.CloseComponent();

            // These three closes end the divs opened with sequences 53, 49 and 45. The one from 56
            // was closed after the list box.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Wires the list box events and field mapping, and supplies the empty-list and per-item
        /// templates.
        /// </summary>
        private void BuildListBoxContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ListBoxEvents<string[], InvoiceStages>>(100);
            builder.AddAttribute(101, "Created", EventCallback.Factory.Create<object>(this, listBoxCreated));
            builder.AddAttribute(102, "OnItemRender", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.BeforeItemRenderEventArgs<InvoiceStages>>(this, listBoxRender));
            builder.CloseComponent();

            builder.OpenComponent<ListBoxFieldSettings>(104);
            // Text and Value both map to StageID; each row's visible content comes from the item
            // template.
            builder.AddAttribute(105, "Text", "StageID");
            builder.AddAttribute(106, "Value", "StageID");
            builder.CloseComponent();

            builder.OpenComponent<ListBoxTemplates<InvoiceStages>>(108);
            builder.AddAttribute(109, "NoRecordsTemplate", (RenderFragment)BuildNoRecords);
            // The outer lambda parameter is the stage and the inner one the builder, so they are
            // swapped when passed to BuildStageItem.
            builder.AddAttribute(123, "ItemTemplate", (RenderFragment<InvoiceStages>)(quotedata => item => BuildStageItem(item, quotedata)));
            builder.CloseComponent();
        }

        /// <summary>
        /// Shows a clickable banner that starts a new stage when the list is empty.
        /// </summary>
        private void BuildNoRecords(RenderTreeBuilder builder)
        {
            // GridData is never null once the list box renders, so the banner branch is the one
            // normally seen.
            if (GridData != null)
            {
                builder.OpenElement(112, "div");
                builder.AddAttribute(113, "class", "mt-4");
                builder.AddAttribute(114, "style", "text-align:center");
                builder.AddAttribute(115, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, newEntity));
                builder.AddMarkupContent(117, "<div id=\"nodata\"><h1 style=\"color:white;text-align: center;\">Staged Invoicing!</h1></div>");
                builder.AddMarkupContent(118, "<div id=\"nodata\" style=\"text-align: center;font-size: medium;\" class=\"mb-3\">Split your invoices into multiple stages.</div>");
                builder.CloseElement();
            }
            else
            {
                builder.AddMarkupContent(121, "<div id=\"nodata\" style=\"text-align: left; font-size: medium;\" class=\"mb-3\">No records returned</div>");
            }
        }

        /// <summary>
        /// One row of the list: the stage name and percentage on the left, and delete and edit
        /// buttons on the right.
        /// </summary>
        private void BuildStageItem(RenderTreeBuilder builder, InvoiceStages quotedata)
        {
            builder.OpenElement(125, "div");
            builder.AddAttribute(126, "class", "e-list-wrapper e-list-multi-line");
            // Mouse down anywhere on the row sets Clicked through DownL.
            builder.AddAttribute(127, "onmousedown", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, DownL));

            builder.OpenElement(129, "div");
            builder.AddAttribute(130, "class", "row");

            builder.OpenElement(132, "div");
            builder.AddAttribute(133, "class", "col-8");

            builder.OpenElement(135, "span");
            builder.AddAttribute(136, "class", "e-list-item-header");
            builder.OpenElement(138, "span");
            builder.AddAttribute(139, "style", "color:white");
            // A stage without a name is shown as "No name" instead of an empty header.
            if (quotedata.Name != null)
            {
                builder.OpenElement(142, "h5");
                builder.AddAttribute(143, "style", "color: #37b8eb");
                builder.AddContent(144, quotedata.Name.ToString());
                builder.CloseElement();
            }
            else
            {
                builder.AddMarkupContent(147, "<h5 style=\"color: #37b8eb\">No name</h5>");
            }
            builder.CloseElement();
            builder.CloseElement();

            // Percentage is a whole percent. For example, 25 becomes 0.25, which P2 shows as
            // 25.00% in en-US, where the format follows the current culture. Zero is written as a
            // literal 0% and a null value shows nothing.
            if (quotedata.Percentage.HasValue)
            {
                if (quotedata.Percentage.Value == 0)
                {
                    builder.AddMarkupContent(152, "<span>0%</span>");
                }
                else
                {
                    builder.OpenElement(154, "span");
                    builder.AddContent(155, (quotedata.Percentage.Value / 100.0).ToString("P2"));
                    builder.CloseElement();
                }
            }

            builder.CloseElement();

            builder.OpenElement(159, "div");
            builder.AddAttribute(160, "class", "col");
            builder.AddAttribute(161, "style", "justify-content: right;text-align: right;");
            // Stopping click propagation on the button column and on each button keeps icon clicks
            // from reaching the list item, while the actions run on onmouseup.
            builder.AddEventStopPropagationAttribute(162, "onclick", true);

            builder.OpenComponent<SfButton>(164);
            builder.AddAttribute(165, "CssClass", "e-danger mt-2");
            builder.AddAttribute(166, "IsPrimary", false);
            builder.AddEventStopPropagationAttribute(167, "onclick", true);
            builder.AddEventPreventDefaultAttribute(168, "onkeypress", true);
            // The lambda captures this row's quotedata, so each button acts on its own stage.
            builder.AddAttribute(169, "onmouseup", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => DelClicked(quotedata)));
            builder.AddAttribute(170, "ChildContent", (RenderFragment)(content =>
                content.AddMarkupContent(171, "<i class=\"fa fa-trash\" aria-hidden=\"true\"></i>")));
            builder.CloseComponent();

            builder.OpenComponent<SfButton>(173);
            builder.AddAttribute(174, "CssClass", "e-success mt-2");
            builder.AddAttribute(175, "IsPrimary", false);
            builder.AddEventStopPropagationAttribute(176, "onclick", true);
            builder.AddEventPreventDefaultAttribute(177, "onkeypress", true);
            builder.AddAttribute(178, "onmouseup", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => EditClicked(quotedata)));
            builder.AddAttribute(179, "ChildContent", (RenderFragment)(content =>
                content.AddMarkupContent(180, "<i class=\"fa fa-edit\" aria-hidden=\"true\"></i>")));
            builder.CloseComponent();

            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Clears the collections, so GridData.Clear empties the very instance the list box was
        /// given. It then releases ObjectReference; Dispose repeats the same steps.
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
        /// Mirrors DisposeAsync step for step and contains no awaits, so keep the two in step when
        /// changing cleanup.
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
