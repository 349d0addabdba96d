/*
 * Runs a modal dialog that lists the payment stages of one invoice and lets the user add, remove
 * and split them by percentage or by amount against the invoice gross, then saves them back over
 * HTTP. A caller invokes openDialog with the invoice ID and gross. It fetches the stages into
 * GridData, recomputes the remaining share and only then shows the dialog. The render tree is
 * built by hand: the dialog body shows the remaining percentage and amount, a switch for isperc,
 * an Add button and a Virtualize list whose ItemsProvider reads slices of GridData. Any change to
 * GridData needs virtc.RefreshDataAsync before it shows, and percentage, amount or delete changes
 * rerun calcremamount so the remaining totals stay current. Save validates those totals, posts the
 * whole list and reports closing through the dialogClosed callback.
 */
using System.Collections.ObjectModel;
using Syncfusion.Blazor.DropDowns;
using mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using System.Globalization;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Buttons;
using System.Net.Http.Json;
using mibetix.shared;
using Syncfusion.Blazor.Inputs;
using static System.Net.WebRequestMethods;
using System.IO;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.ProgressBar;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Syncfusion.Blazor.Notifications;
using Syncfusion.XlsIO;
using System.IO.Compression;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor;
using Microsoft.JSInterop;
using System;
using Syncfusion.Blazor.Navigations;
using System.Security.Policy;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Forms;
using System.Threading;
using mibetix.UIComponents;
using Syncfusion.Blazor.InPlaceEditor;
using Syncfusion.Blazor.RichTextEditor;
using mibetix.shared.ModelsEx;
using Accelist.FluentValidation.Blazor;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.RichTextEditor;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
namespace mibetix.UIComponents.Components.GenericControls.Dialogs;
[Route("/GenericDialogs/InvoicePaymentsPage")]
public class InvoiceStagesInvoiceDDDialog<TItem> : ComponentBase, IDisposable, IAsyncDisposable
{

    public List<string> toolBarForSpare = new List<string>();

     /// <summary>
     /// Created on the first render in OnAfterRenderAsync and released by DisposeOld, Dispose or
     /// DisposeAsync; it stays null if the component is disposed before any render.
     /// </summary>
     Microsoft.JSInterop.DotNetObjectReference<InvoiceStagesInvoiceDDDialog<TItem>> ObjectReference;

    AlertDialog AlertDialogs;
    /// <summary>
    /// Captured from the AlertDialog rendered at the top of BuildRenderTree; OnBtnSaveClicked uses
    /// it for both the over-total message and the failed-save message.
    /// </summary>
    AlertDialog AlertDialogs2;

    [Inject] private HttpService httpService { get; set; }
    /// <summary>
    /// Captured from the SfDialog in BuildRenderTree, so it is null until the component has
    /// rendered once; openDialog and the close and save handlers show or hide the dialog through
    /// it.
    /// </summary>
    SfDialog DialogObjDD;

    SfGrid<InvoiceStages> spareDataGrid;

     public SfDropDownList<int?,Orders_Item_Types> EstTypesDefaultDD;


    EditInvoiceStage editInvoiceStage;

    SfListBox<string[], InvoiceEstimateStages> gridList;

    /// <summary>
    /// Captured only once CanRender is true and GridData is loaded, because the Virtualize list is
    /// rendered only then; setStages checks it for null for that reason.
    /// </summary>
    Virtualize<InvoiceEstimateStages> virtc;

    [Inject]
    private HttpClient _httpClient { get; set; }

    /// <summary>
    /// Invoked with true when the dialog closes, whether through the close icon (OnClosed), the
    /// Close button or a successful save; the handlers call it directly, so it has to be set.
    /// </summary>
    [Parameter]
    public Action<bool> dialogClosed { get; set; }

    [Parameter]
    public string selectedVals { get; set; }

    
    [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

    public List<InvoiceStages> entityData { get; set; }

    /// <summary>
    /// Working list that the dialog edits in place. It stays null until the first setStages, which
    /// makes BuildDialogContent show the loader instead of the form; the inputs bind to these same
    /// objects, so edits land here directly.
    /// </summary>
    public ObservableCollection< InvoiceEstimateStages> GridData { get; set; }

    /// <summary>
    /// Entry point for a parent: loads the invoice's stages, recomputes the remaining totals
    /// against the given gross and requests a render before the dialog is made visible.
    /// </summary>
    public async void openDialog(long _InvoiceID, decimal _gross)
    {

        // InvoiceID must be set before setStages builds its query string from it, and gross before
        // calcremamount multiplies or divides by it.
        InvoiceID = _InvoiceID;
        gross = _gross;
        await setStages();

        await calcremamount();

        StateHasChanged();
        await Task.Delay(200);
        await DialogObjDD.ShowAsync();
    }

    /// <summary>
    /// Replaces GridData with a fresh list fetched for InvoiceID, discarding any unsaved edits from
    /// an earlier opening.
    /// </summary>
    public async Task setStages()
    {
         ObservableCollection< InvoiceEstimateStages> retm = new ObservableCollection<InvoiceEstimateStages>();
        await httpService.setToken();
        System.Threading.CancellationToken cancellationToken = default(CancellationToken);
         // Property names must match the JSON exactly, and ReferenceHandler.Preserve reads
         // $id/$ref metadata, so these options have to agree with how the payload is written;
         // OnBtnSaveClicked posts with the same settings.
         var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

        // With InvoiceID 42 the request goes to /GetInvoiceEstimateStagesForInvoice?invoiceID=42.
        // The fetched items are copied into retm and again into a new collection, so GridData
        // receives a collection of its own.
        retm = new ObservableCollection<InvoiceEstimateStages>(await _httpClient.GetFromJsonAsync<List<InvoiceEstimateStages>>("/GetInvoiceEstimateStagesForInvoice?invoiceID=" + InvoiceID.ToString(), options, cancellationToken));
        this.GridData = new ObservableCollection<InvoiceEstimateStages>(retm);
        // virtc exists only after the list has rendered once; on the first opening GridData was
        // still null, so there is nothing to refresh yet and the first render calls LoadPayments
        // itself.
        if (virtc != null)
            await virtc.RefreshDataAsync();
    }
    /// <summary>
    /// Set on the first render in OnAfterRenderAsync; until then BuildDialogContent leaves out the
    /// Virtualize list.
    /// </summary>
    public bool CanRender { get; set; }

    /// <summary>
    /// Hands Virtualize the slice of GridData that it asks for. Any change to GridData shows only
    /// after RefreshDataAsync is called on virtc.
    /// </summary>
    private async ValueTask<ItemsProviderResult<InvoiceEstimateStages>> LoadPayments(ItemsProviderRequest request)
    {

        // Example: with 12 stages, a request with StartIndex 10 and Count 5 gets stages 10 and 11
        // plus a total of 12, which Virtualize uses to size its scroll area.
        return new ItemsProviderResult<InvoiceEstimateStages>(GridData.Skip(request.StartIndex).Take(request.Count), GridData.Count);
    }
    /// <summary>
    /// Bound to OnChange of the percentage boxes, while valchangeA serves the amount boxes. Both
    /// only rerun calcremamount, which reads isperc to choose the direction of the conversion.
    /// </summary>
    public async void valchangeP()
    {
        await calcremamount();
    }
    public async void valchangeA()
    {
        await calcremamount();
    }
    /// <summary>
    /// Gross minus the summed stage amounts, rounded to cents; a negative value means the schedule
    /// exceeds the gross. It is shown in the header and checked on save in amount mode.
    /// </summary>
    public decimal amountDolrem {get;set;}




     /// <summary>
     /// Makes the given stage the single deposit. The flag is cleared on every stage in GridData
     /// before this one is set, so right after the call exactly one stage is marked. The refresh
     /// and StateHasChanged redraw the other rows' checkboxes.
     /// </summary>
     public async void deposit(InvoiceEstimateStages invs)
     {
        foreach (var item in GridData)
        {
            item.Deposit = false;
        }

        invs.Deposit = true;
        await virtc.RefreshDataAsync();
        StateHasChanged();
     }
    /// <summary>
    /// Aligns every stage's percentage and amount in the direction that isperc selects, then
    /// derives the two remaining totals. In percent mode a stage with a percentage gets amount =
    /// gross × percentage / 100, rounded to cents. In amount mode a stage with an amount gets a
    /// truncated integer percentage, or 0 when gross is not positive. A stage whose driving value
    /// is null keeps its other value, which still counts in the sums.
    /// </summary>
    public async Task<bool> calcremamount()
    {
        decimal amountDolrems = 0;
        decimal amountrems = 0;
        foreach (var item in GridData.ToList())
        {
            if(isperc == true)
            {
                if(item.Percentage != null)
                {
                    // Example: a gross of 1250 at 30% gives 375.00. Math.Round uses banker's
                    // rounding by default, so a half-cent result such as 0.125 becomes 0.12.
                    item.Amount = Math.Round(gross * (item.Percentage ?? 0) / 100, 2);
                }
            }
            else
            {
                if(item.Amount != null)
                {
                    if(gross >0)
                    {
                        // The cast truncates: an amount of 333.33 against a gross of 1000 gives
                        // 33.333, stored as 33. Percentages derived from amounts can therefore sum
                        // below 100 even when the amounts cover the whole gross.
                        item.Percentage = (int)(100 * item.Amount/ gross) ;
                    }
                    else
                    {
                        item.Percentage = 0;
                    }
                }
            }
            
            if(item.Percentage != null)
            {
                amountrems = amountrems + ((decimal)item.Percentage);
            }
            if(item.Amount != null)
            {
                amountDolrems = amountDolrems + ((decimal)item.Amount);
            }
        }
        // Percentages are whole numbers, so the rounding leaves 100 minus their sum unchanged.
        // Example: stages of 30% and 50% on a gross of 1000 give amountrem 20 and amountDolrem
        // 200.00. Stages of 60% and 50% give amountrem -10, which the save check refuses.
        amountrem = Convert.ToInt32(Math.Round((100-amountrems), 2));
        amountDolrem = Convert.ToDecimal(Math.Round((gross-amountDolrems), 2));

        StateHasChanged();
         return true;
     }

    /// <summary>
    /// Removes the stage from the working list at once, with no confirmation; the server learns of
    /// it only when the whole list is saved. The Virtualize refresh drops the row, then the totals
    /// are recomputed without it.
    /// </summary>
    public async void DeleteItem(InvoiceEstimateStages arg)
    {
        GridData.Remove(arg);
        await virtc.RefreshDataAsync();
        await calcremamount();
    }


     public async void changeCheck()
     {
     }

    /// <summary>
    /// Set by openDialog; used in the fetch URL, in the save payload and on each stage added with
    /// newEntity.
    /// </summary>
    public long InvoiceID { get; set; }
    /// <summary>
    /// Invoice total that percentages and amounts are converted against; in amount mode a value of
    /// 0 or less gives every stage with an amount 0%.
    /// </summary>
    public decimal gross { get; set; }

    /// <summary>
    /// Appends a stage with zero percentage and amount, named after the new count. For example,
    /// with three stages the new one is "Payment Stage 4". Names are not checked against existing
    /// ones, so deleting and then adding can repeat a name. The totals need no recalculation
    /// because a zero stage leaves both sums unchanged.
    /// </summary>
    public async void newEntity()
    {
        InvoiceEstimateStages tactt = new InvoiceEstimateStages
        {

            Name = "Payment Stage " + (GridData.Count + 1).ToString(),
            TempStageID = new Guid(),
            Percentage = 0,
            Amount = 0,
            InvoiceID = InvoiceID,

        };
         GridData.Add(tactt);
         await virtc.RefreshDataAsync();
        StateHasChanged();
    }

    private bool loaded = false;

    public async void DisposeOld()
    {
       if (ObjectReference != null)
            ObjectReference?.Dispose();
    }

    public bool renderjt = false;
    /// <summary>
    /// Clears butdis the first time it runs; the loaded flag keeps later calls from repeating the
    /// work.
    /// </summary>
    public async void listBoxCreated()
    {
        StateHasChanged();
        if (!loaded)
        {
            loaded = true;

            butdis = false;
            StateHasChanged();
        }
    }

    public async void listBoxRender()
    {
        butdis = false;
    }

    private void OnChangeHandler(ChangeArgs<Boolean> arg)
    {
        Xvalue = arg.Value.ToString().Split(' ')[0];
        Yvalue = arg.Value.ToString().Split(' ')[1];
        StateHasChanged();
    }
    InvoiceStages acttodel = null;
    protected async void DelClicked(InvoiceStages actt)
    {
        acttodel = actt;
        AlertDialogs.openDialog("Delete Warning", "Are you sure you want to delete an invoice stage!?");
    }

    /// <summary>
    /// Close handler of the error AlertDialog; it only rerenders, so the stages dialog stays open
    /// with its edits.
    /// </summary>
    public async void diagClosedAlert2(bool args)
    {
        StateHasChanged();
    }



     void ddSelected(System.EventArgs arg)
    {
        StateHasChanged();
    }

    protected override async Task OnInitializedAsync()
    {



    }

    /// <summary>
    /// Raised by the SfDialog Closed event, so the parent hears of closes through the close icon as
    /// well as through the buttons.
    /// </summary>
    private async void OnClosed(CloseEventArgs args)
    {
        dialogClosed(true);
    }

    private bool butdis = true;
    /// <summary>
    /// Closes without saving. GridData keeps the edits in memory, but the next openDialog reloads
    /// the stages from the server.
    /// </summary>
    private async void OnBtnClicked()
    {
        dialogClosed(true);
        await this.DialogObjDD.HideAsync();
    }


    /// <summary>
    /// 100 minus the summed stage percentages, as of the last calcremamount run; it starts at 100
    /// for an empty schedule. A negative value blocks saving in either mode.
    /// </summary>
    public  int amountrem {get;set;} = 100;
    /// <summary>
    /// Refuses to save when the summed percentages exceed 100, or in amount mode when the summed
    /// amounts exceed the gross.
    /// </summary>
    private async void OnBtnSaveClicked()
    {


        // The values checked are those left by the last calcremamount run; toggling the
        // percent/amount switch alone does not rerun it.
        if(amountrem < 0 || (!isperc && amountDolrem < 0))
        {
            AlertDialogs2.openDialog("Error", "Schedule total cannot be greater than the total.");
        }
        else
        {

        

                // Every stage, whether loaded or added here, is posted with StageID 0, so the
                // request carries no stage IDs.
                foreach (var gridrow in GridData)
                {
                    gridrow.StageID = 0;
                }
                // The payload is the invoice ID plus the full current list, including stages whose
                // name or values were left at their defaults.
                invstageData ist = new invstageData();

                ist.invoiceID = InvoiceID;

                ist.stages = GridData.ToList<InvoiceEstimateStages>();

                await httpService.setToken();
                System.Threading.CancellationToken cancellationToken = default(CancellationToken);

                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                // The dialog closes only when the server reports a successful save.
                var response = await this._httpClient.PostAsJsonAsync<invstageData>("/SaveInvoiceEstInvStage", ist, options, cancellationToken);
                // Because && short-circuits, the body is read only on a success status. A failure
                // status or a false body both count as failure, and the dialog then stays open
                // with the edits kept.
                var test = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(options);
                if (!test)
                {
                    AlertDialogs2.openDialog("Error", "The payment stages could not be saved.");
                    return;
                }
                dialogClosed(true);
                await this.DialogObjDD.HideAsync();
        }

    }
    /// <summary>
    /// Clears the working collections and releases the DotNetObjectReference; Dispose does the same
    /// work for the synchronous path.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (GridData != null)
            this.GridData.Clear();
        if (entityData != null)
            this.entityData.Clear();
        this.toolBarForSpare.Clear();
        if (ObjectReference != null)
            ObjectReference?.Dispose();
    }


    public async void Dispose()
    {
        if (GridData != null)
            this.GridData.Clear();
        if (entityData != null)
            this.entityData.Clear();
        this.toolBarForSpare.Clear();
        if (ObjectReference != null)
            ObjectReference?.Dispose();
    }

    public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
    public SfButton CancelBtn = new SfButton() { Content = "Cancel" };

    SfDialog DialogErrorMessageDD;

    public bool Checked { get; set; } = true;
    public string Xvalue = "center";
    public string Yvalue = "center";


    private int ddParentID { get; set; }

    /// <summary>
    /// CanRender is only set here and triggers no render by itself, so the Virtualize list enters
    /// the tree on a later render, such as the one openDialog requests.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {

            this.ObjectReference = DotNetObjectReference.Create(this);
            CanRender = true;

        }
    }

    public ObservableCollection<Orders_Item_Types> _estItemTypes { get; set; } = new ObservableCollection<Orders_Item_Types>();

     /// <summary>
     /// Picks the direction that calcremamount converts in and the input that BuildStageItem shows:
     /// true edits percentages, false edits amounts. It is bound two-way to the switch in the
     /// dialog body.
     /// </summary>
     public bool isperc = true;

        public static  List<MiniInventoryForDropDown> inventoryCharges = new List<MiniInventoryForDropDown>();

    public string errorText = "";

    /// <summary>
    /// Sequence numbers are fixed per source position, as Blazor's diffing expects, so they must
    /// not be computed or shared between positions. The error AlertDialog sits outside the dialog.
    /// The SfDialog starts hidden and modal, and only ShowAsync in openDialog reveals it.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AlertDialog>(0);
        builder.AddAttribute(1, "dialogClosed", new Action<bool>(diagClosedAlert2));
        builder.AddComponentReferenceCapture(2, value => AlertDialogs2 = (AlertDialog)value);
        builder.CloseComponent();

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "id", "targetEstiincstaDDDialog");
        builder.OpenComponent<SfDialog>(5);
        builder.AddAttribute(6, "ZIndex", 1022d);
        builder.AddAttribute(7, "Width", "1000px");
        builder.AddAttribute(8, "Visible", false);
        builder.AddAttribute(9, "IsModal", true);
        builder.AddAttribute(10, "ShowCloseIcon", true);
        builder.AddAttribute(11, "ChildContent", (RenderFragment)(dialogBuilder =>
        {
            dialogBuilder.OpenComponent<DialogTemplates>(12);
            dialogBuilder.AddAttribute(13, "Header", (RenderFragment)(header =>
                header.AddMarkupContent(14, "<div style=\"text-align: left;font-weight:350;\">Edit Payment Stages</div>")));
            dialogBuilder.AddAttribute(15, "Content", (RenderFragment)BuildDialogContent);
            dialogBuilder.AddAttribute(16, "FooterTemplate", (RenderFragment)BuildDialogFooter);
            dialogBuilder.CloseComponent();

            dialogBuilder.OpenComponent<DialogEvents>(17);
            dialogBuilder.AddAttribute(18, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, OnClosed));
            dialogBuilder.CloseComponent();

            dialogBuilder.OpenComponent<DialogPositionData>(19);
            dialogBuilder.AddAttribute(20, "X", "center");
            dialogBuilder.AddAttribute(21, "Y", "center");
            dialogBuilder.CloseComponent();
        }));
        builder.AddComponentReferenceCapture(22, value => DialogObjDD = (SfDialog)value);
        builder.CloseComponent();
        builder.CloseElement();

        // The style block is emitted after the dialog on every render; its selectors are global
        // and apply to the whole page, including html and body.
        builder.AddMarkupContent(23, DialogStyles);
    }

    /// <summary>
    /// Shows a loader until the first setStages fills GridData. After that it shows the
    /// remaining-total header, the mode switch, the Add button and, once CanRender is set, the
    /// virtualized stage rows.
    /// </summary>
    private void BuildDialogContent(RenderTreeBuilder content)
    {
        if (GridData == null)
        {
            content.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(0);
            content.CloseComponent();
        }
        else
        {
            content.OpenElement(1, "div");
            content.AddAttribute(2, "style", "height:calc(100% - 350px);width:100%;");
            content.AddAttribute(3, "class", "control-section mt-2");
            content.OpenElement(4, "div");
            content.AddAttribute(5, "style", "height:100%;");
            content.AddAttribute(6, "class", "content-wrapper");
            content.OpenElement(7, "div");
            content.AddAttribute(8, "style", "height:100%;");
            content.OpenElement(9, "div");
            content.AddAttribute(10, "style", "height:100%; min-height:300px; width:100%;");

            content.OpenElement(11, "div");
            content.AddAttribute(12, "style", "height:100%; min-height: 26px; width:100%;top:0;position:relative;background-color: #515151;padding-top: 5px;padding-left: 5px;    margin-bottom: 8px;");
            // The header reads like "20% / $200.00 Remaining", with the currency symbol and
            // separators taken from the current culture.
            content.AddContent(13, amountrem);
            content.AddContent(14, "% / ");
            content.AddContent(15, amountDolrem.ToString("C2", CultureInfo.CurrentCulture));
            content.AddContent(16, " Remaining");
            content.CloseElement();

            content.OpenComponent<SfSwitch<bool>>(17);
            content.AddAttribute(18, "CssClass", "handle-text mt-2 mb-2");
            content.AddAttribute(19, "Checked", isperc);
            // Flipping the switch rerenders every row with the other input type, since
            // BuildStageItem picks the box from isperc.
            content.AddAttribute(20, "CheckedChanged", EventCallback.Factory.Create<bool>(this, (value => isperc = value)));
            content.AddAttribute(21, "CheckedExpression", (System.Linq.Expressions.Expression<Func<bool>>)(() => isperc));
            content.CloseComponent();

            content.OpenElement(22, "div");
            content.AddAttribute(23, "style", "margin-bottom:10px; margin-top:2px");
            content.OpenComponent<SfButton>(24);
            content.AddAttribute(25, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, newEntity));
            content.AddAttribute(26, "Content", "Add");
            content.AddAttribute(27, "CssClass", "e-success");
            content.AddAttribute(28, "IsPrimary", true);
            content.CloseComponent();
            content.CloseElement();

            if (CanRender)
            {
                content.OpenElement(29, "div");
                content.AddAttribute(30, "style", "height:auto");
                content.OpenComponent<Virtualize<InvoiceEstimateStages>>(31);
                // In ItemsProvider mode Virtualize pulls rows through LoadPayments instead of
                // watching GridData; OverscanCount 4 renders four extra rows beyond the visible
                // range.
                content.AddAttribute(32, "ItemsProvider", new ItemsProviderDelegate<InvoiceEstimateStages>(LoadPayments));
                content.AddAttribute(33, "OverscanCount", 4);
                content.AddAttribute(34, "ItemContent", (RenderFragment<InvoiceEstimateStages>)(stage => item => BuildStageItem(item, stage)));
                content.AddComponentReferenceCapture(35, value => virtc = (Virtualize<InvoiceEstimateStages>)value);
                content.CloseComponent();
                content.CloseElement();
            }

            content.CloseElement();
            content.CloseElement();
            content.CloseElement();
            content.CloseElement();
        }
    }

    /// <summary>
    /// Renders one stage row: a bound name box, the percentage or amount box as isperc selects, a
    /// delete button and a deposit checkbox. The bindings write straight into the stage object held
    /// in GridData.
    /// </summary>
    private void BuildStageItem(RenderTreeBuilder item, InvoiceEstimateStages stage)
    {
        // OperatingSystem reports the platform that the .NET runtime itself runs on, so this is
        // true only when the code runs natively on Android or iOS; in a browser it is false.
        bool onPhone = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();

        item.OpenElement(0, "div");
        item.AddAttribute(1, "class", "row");

        item.OpenElement(2, "div");
        item.AddAttribute(3, "class", "col");
        item.OpenComponent<SfTextBox>(4);
        item.AddAttribute(5, "Placeholder", "Payment Name");
        item.AddAttribute(6, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
        item.AddAttribute(7, "Value", stage.Name);
        item.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<string>(this, (value => stage.Name = value)));
        item.AddAttribute(9, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => stage.Name));
        item.CloseComponent();
        item.CloseElement();

        item.OpenElement(10, "div");
        item.AddAttribute(11, "class", "col");
        // The two branches use different region sequence numbers, 12 and 13, so switching modes
        // replaces the input component instead of reusing a box of the other value type.
        if (isperc)
        {
            BuildPercentageBox(item, 12, stage, onPhone);
        }
        else
        {
            BuildAmountBox(item, 13, stage, onPhone);
        }
        item.CloseElement();

        item.OpenElement(14, "div");
        item.OpenComponent<SfButton>(15);
        // Deletion fires on mouseup rather than click, for the stage captured by this row's
        // lambda.
        item.AddAttribute(16, "onmouseup", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => DeleteItem(stage)));
        item.AddEventStopPropagationAttribute(17, "onclick", true);
        item.AddEventPreventDefaultAttribute(18, "onkeypress", true);
        item.AddAttribute(19, "type", "button");
        item.AddAttribute(20, "CssClass", "e-info mr-1");
        item.AddAttribute(21, "ChildContent", (RenderFragment)(icon =>
            icon.AddMarkupContent(22, "<i class=\"fa fa-trash\" aria-hidden=\"true\"></i>")));
        item.CloseComponent();
        item.CloseElement();

        item.AddMarkupContent(23, "<br>");
        item.CloseElement();

        item.OpenElement(24, "div");
        item.AddAttribute(25, "class", "row ml-1 mt-1");
        item.AddContent(26, "Deposit ");
        item.OpenComponent<SfCheckBox<bool?>>(27);
        item.AddAttribute(28, "CssClass", "ml-2 mt-1");
        // ValueChange runs deposit, which clears every other stage's flag, while CheckedChanged
        // writes the new value into this stage, so both handlers set stage.Deposit.
        item.AddAttribute(29, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(this, () => deposit(stage)));
        item.AddAttribute(30, "Checked", stage.Deposit);
        item.AddAttribute(31, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, (value => stage.Deposit = value)));
        item.AddAttribute(32, "CheckedExpression", (System.Linq.Expressions.Expression<Func<bool?>>)(() => stage.Deposit));
        item.CloseComponent();
        item.CloseElement();
    }

    /// <summary>
    /// Integer box limited to 0–100 in steps of 1. The format prints a literal percent sign, so 25
    /// displays as "25%". Phones get a numeric keyboard hint and no spin buttons, and OpenRegion
    /// gives the inner sequence numbers their own scope.
    /// </summary>
    private void BuildPercentageBox(RenderTreeBuilder builder, int sequence, InvoiceEstimateStages stage, bool onPhone)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<SfNumericTextBox<int?>>(0);
        builder.AddAttribute(1, "Placeholder", "Payment %");
        if (onPhone)
        {
            builder.AddAttribute(2, "HtmlAttributes", new Dictionary<string, object> { { "inputmode", "numeric" } });
        }
        // OnChange reaches valchangeP, which recalculates the totals; ValueChanged only stores the
        // number in the stage.
        builder.AddAttribute(3, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, valchangeP));
        builder.AddAttribute(4, "ShowSpinButton", !onPhone);
        builder.AddAttribute(5, "Format", "0'%'");
        builder.AddAttribute(6, "Step", (int?)1);
        builder.AddAttribute(7, "Min", (int?)0);
        builder.AddAttribute(8, "Max", (int?)100);
        builder.AddAttribute(9, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
        builder.AddAttribute(10, "Value", stage.Percentage);
        builder.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<int?>(this, (value => stage.Percentage = value)));
        builder.AddAttribute(12, "ValueExpression", (System.Linq.Expressions.Expression<Func<int?>>)(() => stage.Percentage));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Decimal box shown as currency with two decimals; unlike the percentage box it sets no Min,
    /// Max or Step.
    /// </summary>
    private void BuildAmountBox(RenderTreeBuilder builder, int sequence, InvoiceEstimateStages stage, bool onPhone)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<SfNumericTextBox<decimal?>>(0);
        builder.AddAttribute(1, "Placeholder", "Payment Amount");
        if (onPhone)
        {
            builder.AddAttribute(2, "HtmlAttributes", new Dictionary<string, object> { { "inputmode", "numeric" } });
        }
        // Edits land in stage.Amount through ValueChanged and trigger recalculation through
        // valchangeA.
        builder.AddAttribute(3, "OnChange", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, valchangeA));
        builder.AddAttribute(4, "ShowSpinButton", !onPhone);
        builder.AddAttribute(5, "Format", "c2");
        builder.AddAttribute(6, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Always);
        builder.AddAttribute(7, "Value", stage.Amount);
        builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, (value => stage.Amount = value)));
        builder.AddAttribute(9, "ValueExpression", (System.Linq.Expressions.Expression<Func<decimal?>>)(() => stage.Amount));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Save runs the validating OnBtnSaveClicked; Close runs OnBtnClicked, which hides the dialog
    /// without saving.
    /// </summary>
    private void BuildDialogFooter(RenderTreeBuilder footer)
    {
        footer.OpenComponent<SfButton>(0);
        footer.AddAttribute(1, "Content", "Save");
        footer.AddAttribute(2, "CssClass", "e-success");
        footer.AddAttribute(3, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnBtnSaveClicked));
        footer.CloseComponent();

        footer.OpenComponent<SfButton>(4);
        footer.AddAttribute(5, "CssClass", "e-flat");
        footer.AddAttribute(6, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnBtnClicked));
        footer.AddAttribute(7, "ChildContent", (RenderFragment)(label =>
            label.AddMarkupContent(8, "<span class='e-btn-icon e-icons e-close-icon e-icon-left'></span>Close")));
        footer.CloseComponent();
    }

    /// <summary>
    /// Inline CSS; the switch rules draw "$" and "%" labels on either side of the handle for the
    /// percent/amount toggle.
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

    /* Customize Handle and Bar Switch */
    .e-switch-wrapper.handle-text {
        width: 58px;
        height: 24px;
    }

        .e-switch-wrapper.handle-text .e-switch-handle {
            width: 26px;
            height: 20px;
            left: 2px;
            background-color: #fff;
        }

        .e-switch-wrapper.handle-text .e-switch-inner,
        .e-switch-wrapper.handle-text .e-switch-handle {
            border-radius: 0;
        }

            .e-switch-wrapper.handle-text .e-switch-handle.e-switch-active {
                left: 46px;
            }

            .e-switch-wrapper.handle-text .e-switch-inner.e-switch-active,
            .e-switch-wrapper.handle-text:hover .e-switch-inner.e-switch-active .e-switch-on {
                background-color: #03A9F4;
                border-color: #03A9F4;
            }

        .e-switch-wrapper.handle-text .e-switch-inner,
        .e-switch-wrapper.handle-text .e-switch-off {
            background-color: #03A9F4;
            border-color: #03A9F4;
        }

            .e-switch-wrapper.handle-text .e-switch-inner:after,
            .e-switch-wrapper.handle-text .e-switch-inner:before {
                font-size: 10px;
                position: absolute;
                line-height: 21px;
                font-family: ""Helvetica"", sans-serif;
                z-index: 1;
                height: 100%;
                transition: all 200ms cubic-bezier(0.445, 0.05, 0.55, 0.95);
            }

            .e-switch-wrapper.handle-text .e-switch-inner:before {
                content: ""$"";
                color: #03A9F4;
                left: 10px;
                top:2px;
                font-size: larger;
            }

            .e-switch-wrapper.handle-text .e-switch-inner:after {
                content: ""%"";
                right: 9px;
                color: #fff;
                top: 2px;
                font-size: larger;
            }

            .e-switch-wrapper.handle-text .e-switch-inner.e-switch-active:before {
                color: #fff;
            }

            .e-switch-wrapper.handle-text .e-switch-inner.e-switch-active:after {
                color: #03A9F4;
            }

        .e-switch-wrapper.handle-text:not(.e-switch-disabled):hover .e-switch-handle:not(.e-switch-active) {
            background-color: #fff;
        }


</style>";
}
