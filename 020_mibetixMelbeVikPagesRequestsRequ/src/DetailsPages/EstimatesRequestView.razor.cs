using System.Globalization;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.MelbeVik.Pages.Requests.RequestsPages.DetailsPages
{
    [Route("/Requests/RequestsPages/EstimatesRequestView")]
    public class EstimatesRequestView : ComponentBase, IDisposable, IAsyncDisposable
    {
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        [Parameter]
        public Action<mibetix.shared.ModelsCore.JobRequests_Rec, mibetix.shared.ModelsCore.Orders> acceptRequest { get; set; }
        [Parameter]
        public Action<mibetix.shared.ModelsCore.JobRequests_Rec, mibetix.shared.ModelsCore.Orders> declineRequest { get; set; }
        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; } = default!;
        private DotNetObjectReference<EstimatesRequestView> ObjectReference;
        DurationField durfield;
        Syncfusion.Blazor.Inputs.SfColorPicker colorpick;
        private JobRequests_Rec jobRequests { get; set; } = new JobRequests_Rec();
        public string  RequestNotes { get; set; } = "";
        private Orders orders { get; set; } = new Orders();
        public ConfirmDialog ConfirmDialogs;
        public ConfirmDialog ConfirmDialogsDec;
        SfDialog DialogObj;
        SfSpinner SpinnerObj;
        AlertDialog AlertDialogs;
        private Guid?[] selectVals;
        public List<ToolbarItemModel> Toolsb = new List<ToolbarItemModel>()
        {
            new ToolbarItemModel() {Command=ToolbarCommand.Bold},
            new ToolbarItemModel() {Command = ToolbarCommand.Italic},
            new ToolbarItemModel() {Command = ToolbarCommand.Underline },
            new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                   new ToolbarItemModel() { Command = ToolbarCommand.InsertLink },
                   new ToolbarItemModel() { Command = ToolbarCommand.CreateLink },
                         new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                               new ToolbarItemModel() { Command = ToolbarCommand.FontName },
                                new ToolbarItemModel() { Command = ToolbarCommand.FontSize },
                                                                  new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                                                                        new ToolbarItemModel() { Command = ToolbarCommand.FontColor },
                                                                        new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                                                                        new ToolbarItemModel() { Command = ToolbarCommand.Undo },
                                                                        new ToolbarItemModel() { Command = ToolbarCommand.Redo }
        };

        public List<ImageToolbarItemModel> Image = new List<ImageToolbarItemModel>()
        {

            new ImageToolbarItemModel(){Command = ImageToolbarCommand.Replace},
            new ImageToolbarItemModel(){Command = ImageToolbarCommand.Align},
             new ImageToolbarItemModel(){Command = ImageToolbarCommand.Caption},
            new ImageToolbarItemModel(){ Command = ImageToolbarCommand.Remove},
            new ImageToolbarItemModel(){Command = ImageToolbarCommand.InsertLink},
            new ImageToolbarItemModel(){Command = ImageToolbarCommand.OpenImageLink },
                                                                  new Syncfusion.Blazor.RichTextEditor.ImageToolbarItemModel(){Command = Syncfusion.Blazor.RichTextEditor.ImageToolbarCommand.Separator},
                                                                  new Syncfusion.Blazor.RichTextEditor.ImageToolbarItemModel(){Command = Syncfusion.Blazor.RichTextEditor.ImageToolbarCommand.EditImageLink},
                                                                  new Syncfusion.Blazor.RichTextEditor.ImageToolbarItemModel(){Command = Syncfusion.Blazor.RichTextEditor.ImageToolbarCommand.RemoveImageLink},
            new ImageToolbarItemModel(){Command = ImageToolbarCommand.Display},
                                                                  new Syncfusion.Blazor.RichTextEditor.ImageToolbarItemModel(){Command = Syncfusion.Blazor.RichTextEditor.ImageToolbarCommand.AltText},
                                                                  new Syncfusion.Blazor.RichTextEditor.ImageToolbarItemModel(){Command = Syncfusion.Blazor.RichTextEditor.ImageToolbarCommand.Dimension}
        };

        public DialogButton saveBtn = new DialogButton() { Content = "Save", IsPrimary = true };
        public DialogButton updateBtn = new DialogButton() { Content = "No", IsPrimary = false };
        public DialogButton CancelBtn = new DialogButton() { Content = "No" };
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;

        private int? days = 0;
        private int? hours = 0;
        private int? seconds = 0;
        private int? minutes = 0;
        public MiniCustomer cust = new MiniCustomer();
        public Orders_Items_Cats cat = new Orders_Items_Cats();
        public List<MiniForm> FormDefs { get; set; } = new List<MiniForm>();


        public async void openDialog(mibetix.shared.ModelsCore.JobRequests_Rec _jobRequests = null, Orders currentEst = null,Orders_Items_Cats _cat=null)
        {
            try
            {
            cat = _cat;
            jobRequests = _jobRequests;
            await httpService.setToken();
            var jsonOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            cust = await _httpClient.GetFromJsonAsync<MiniCustomer>("/GetCustomerByIdMini?id=" + jobRequests.CustomerID.Value.ToString(), jsonOptions);
            orders = currentEst;
            StateHasChanged();
            await Task.Delay(200);
            await DialogObj.ShowAsync();
            }
            catch (Exception)
            {
                AlertDialogs.openDialog("Failed to load", "Something went wrong, please try again or contact support.");
            }
        }
        public void setMessageStore(Microsoft.AspNetCore.Components.Forms.EditContext args, string fieldN)
        {

        }
        public async void diagConfirmClosedCloneAlertDec(bool args)
        {
            if (args)
            {
                await declineQR();
            }
        }
        public async void diagConfirmClosedCloneAlert(bool args)
        {
            if (args)
            {
                await acceptQR();
            }
        }
        public async Task addedPart()
        {
            dialogClosed.Invoke(true);
            await DialogObj.HideAsync();
        }
        public async void diagClosedAlert(bool args)
        {
        }
        public async Task acceptedBuidler()
        {
            dialogClosed.Invoke(true);
            await DialogObj.HideAsync();

        }
        public async Task failedBuidler()
        {
            AlertDialogs.openDialog("Failed to accept", "Something went wrong, please try again or contact support.");

        }

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(" ")[0];
            Yvalue = arg.Value.ToString().Split(" ")[1];
            StateHasChanged();
        }

        [Parameter]
        public Action<JobRequests_Rec, Orders, JobRequest_Parts, Orders_Items_Cats>? addRequestItem { get; set; }
        private async void addQRItem(JobRequest_Parts part)
        {
            await SpinnerObj.ShowAsync();
            addRequestItem(jobRequests, orders, part, cat);
            await SpinnerObj.HideAsync();
        }
        private async void declineQRPre()
        {
            ConfirmDialogsDec.openDialog("Confirm Decline", "Once declined you cannot reopen this request?");
        }
        private async void acceptQRPre()
        {
            ConfirmDialogs.openDialog("Confirm Accept", "Accepting an estimate will automatically reject all other recipients of this request. You are not legally obligated to engage the supplier by clicking accept.");
        }
        private async Task declineQR()
        {
            await SpinnerObj.ShowAsync();
            declineRequest(jobRequests, orders);
            await SpinnerObj.HideAsync();
        }
        private async Task acceptQR()
        {
            await SpinnerObj.ShowAsync();
            acceptRequest(jobRequests, orders);
            await SpinnerObj.HideAsync();
        }
        private async void OnSaveClick()
        {
            await DialogObj.HideAsync();
            dialogClosed.Invoke(true);
        }
        private void OnCancelClick()
        {
            DialogObj.HideAsync();
        }
        protected override async Task OnInitializedAsync()
        {
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
               ObjectReference?.Dispose();
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfSpinner>(0);
            builder.AddComponentParameter(1, "ZIndex", "1400");
            builder.AddComponentParameter(2, "Size", "80");
            builder.AddComponentParameter(3, "CssClass", "e-spin-overlay");
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(spinner =>
            {
                spinner.OpenComponent<SpinnerTemplates>(5);
                spinner.AddAttribute(6, "Template", (RenderFragment)(template =>
                {
                    template.OpenComponent<CubeLoader>(7);
                    template.CloseComponent();
                }));
                spinner.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(8, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            builder.OpenComponent<AlertDialog>(10);
            builder.AddComponentParameter(11, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(12, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.OpenComponent<ConfirmDialog>(14);
            builder.AddComponentParameter(15, "dialogClosed", new Action<bool>(diagConfirmClosedCloneAlert));
            builder.AddComponentReferenceCapture(16, value => ConfirmDialogs = (ConfirmDialog)value);
            builder.CloseComponent();

            builder.OpenComponent<ConfirmDialog>(18);
            builder.AddComponentParameter(19, "dialogClosed", new Action<bool>(diagConfirmClosedCloneAlertDec));
            builder.AddComponentReferenceCapture(20, value => ConfirmDialogsDec = (ConfirmDialog)value);
            builder.CloseComponent();

            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "id", "targetEditUnit");
            builder.OpenComponent<SfDialog>(24);
            builder.AddComponentParameter(25, "Width", "800px");
            builder.AddComponentParameter(26, "ZIndex", 1112d);
            builder.AddComponentParameter(27, "Visible", false);
            builder.AddComponentParameter(28, "IsModal", true);
            builder.AddComponentParameter(29, "ShowCloseIcon", true);
            builder.AddAttribute(30, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(31);
                dialog.AddAttribute(32, "Header", (RenderFragment)(header =>
                {
                    header.AddMarkupContent(33, "<div style=\"text-align: left;font-weight:350;\">Request</div>");
                }));
                dialog.AddAttribute(34, "Content", (RenderFragment)BuildRequestContent);
                dialog.CloseComponent();

                dialog.OpenComponent<DialogButtons>(119);
                dialog.AddAttribute(120, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(121);
                    buttons.AddComponentParameter(122, "Content", "Close");
                    buttons.AddComponentParameter(123, "IsPrimary", true);
                    buttons.AddComponentParameter(124, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSaveClick));
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();

                dialog.OpenComponent<DialogPositionData>(126);
                dialog.AddComponentParameter(127, "X", "center");
                dialog.AddComponentParameter(128, "Y", "center");
                dialog.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(129, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(131, PageStyles);
        }

        private void BuildRequestContent(RenderTreeBuilder content)
        {
            content.AddMarkupContent(35, "<div><b>Status</b></div>\n<br>");
            if (jobRequests.Won == true)
            {
                content.AddMarkupContent(36, "<div>You awarded the job to this supplier.</div>");
            }
            else if (jobRequests.Lost == true)
            {
                content.AddMarkupContent(37, "<div>You declined the quote request.</div>");
            }
            else if (jobRequests.Submitted == true)
            {
                content.AddMarkupContent(38, "<div>The supplier has submitted their quote.</div>");
            }
            else if (jobRequests.Declined == true)
            {
                content.AddMarkupContent(39, "<div>The supplier has declined.</div>");
            }
            else if (jobRequests.Accepted == true)
            {
                content.AddMarkupContent(40, "<div>The supplier has accepted your request and is now completing their quote.</div>");
            }

            content.OpenComponent<SfRichTextEditor>(41);
            content.AddComponentParameter(42, "CssClass", "mt-2");
            content.AddComponentParameter(43, "Readonly", true);
            content.AddComponentParameter(44, "Placeholder", "Supplier Notes");
            content.AddComponentParameter(45, "Value", jobRequests.RequestNotes);
            content.AddComponentParameter(46, "ValueChanged", EventCallback.Factory.Create<string>(this, value => jobRequests.RequestNotes = value));
            content.AddComponentParameter(47, "ValueExpression", (Expression<Func<string>>)(() => jobRequests.RequestNotes));
            content.AddAttribute(48, "ChildContent", (RenderFragment)(editor =>
            {
                editor.OpenComponent<RichTextEditorQuickToolbarSettings>(49);
                editor.AddComponentParameter(50, "Image", Image);
                editor.CloseComponent();
                editor.OpenComponent<RichTextEditorToolbarSettings>(52);
                editor.AddComponentParameter(53, "Items", Toolsb);
                editor.CloseComponent();
            }));
            content.CloseComponent();

            content.OpenElement(55, "table");
            content.AddAttribute(56, "class", "styled-table");
            content.AddMarkupContent(57, "<thead><tr><th>Name</th>\n<th>Quantity</th>\n<th>Price</th>\n<th>Total Price</th>\n<th>Is a New Item</th></tr></thead>\n");
            content.OpenElement(58, "tbody");
            foreach (var item in jobRequests.JobRequest_Parts.ToList())
            {
                content.OpenElement(59, "tr");

                if (item.Details != null)
                {
                    content.OpenElement(60, "td");
                    content.AddContent(61, item.Details.ToString());
                    content.CloseElement();
                }
                else
                {
                    content.AddMarkupContent(62, "<td></td>");
                }

                if (item.Quantity.HasValue)
                {
                    content.OpenElement(63, "td");
                    content.AddContent(64, Math.Round(item.Quantity.Value, 2));
                    content.CloseElement();
                }
                else
                {
                    content.AddMarkupContent(65, "<td>0</td>");
                }

                if (item.Price.HasValue)
                {
                    content.OpenElement(66, "td");
                    content.AddContent(67, item.Price.Value.ToString("C2", CultureInfo.CurrentCulture));
                    content.CloseElement();
                }
                else
                {
                    content.AddMarkupContent(68, "<td>0</td>");
                }

                if (item.TotalPrice.HasValue)
                {
                    content.OpenElement(69, "td");
                    content.AddContent(70, item.TotalPrice.Value.ToString("C2", CultureInfo.CurrentCulture));
                    content.CloseElement();
                }
                else
                {
                    content.AddMarkupContent(71, "<td>0</td>");
                }

                if (item.NewContrItem == true)
                {
                    content.OpenElement(72, "td");
                    content.AddMarkupContent(73, "Yes \n");
                    if (jobRequests.Won == true && !item.OriginatingOrderID.HasValue)
                    {
                        content.OpenComponent<SfButton>(74);
                        content.AddComponentParameter(75, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, () => addQRItem(item)));
                        content.AddEventStopPropagationAttribute(76, "onclick", true);
                        content.AddComponentParameter(77, "type", "button");
                        content.AddEventPreventDefaultAttribute(78, "onkeypress", true);
                        content.AddComponentParameter(79, "CssClass", "e-success ml-2");
                        content.AddAttribute(80, "ChildContent", (RenderFragment)(button => button.AddContent(81, "Add Item")));
                        content.CloseComponent();
                    }
                    content.CloseElement();
                }
                else
                {
                    content.AddMarkupContent(82, "<td>No</td>");
                }

                content.CloseElement();
            }
            content.CloseElement();
            content.CloseElement();

            content.AddMarkupContent(84, "<div>Supplier Details</div>\n");
            content.OpenElement(85, "div");
            content.AddContent(86, "Name: ");
            content.AddContent(87, cust.CustomerNameFull);
            content.CloseElement();
            content.OpenElement(89, "div");
            content.AddContent(90, "Phone: ");
            content.AddContent(91, cust.Phone);
            content.CloseElement();
            content.OpenElement(93, "div");
            content.AddContent(94, "Email: ");
            content.AddContent(95, cust.BillingEmail);
            content.CloseElement();
            content.OpenElement(97, "div");
            content.AddContent(98, "Contact Email: ");
            content.AddContent(99, jobRequests.EmailTo);
            content.CloseElement();
            content.AddMarkupContent(100, "\n<br>");

            if (jobRequests.Won != true && jobRequests.Lost != true)
            {
                if (jobRequests.Submitted == true)
                {
                    content.OpenComponent<SfButton>(101);
                    content.AddComponentParameter(102, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, () => acceptQRPre()));
                    content.AddEventStopPropagationAttribute(103, "onclick", true);
                    content.AddComponentParameter(104, "type", "button");
                    content.AddEventPreventDefaultAttribute(105, "onkeypress", true);
                    content.AddComponentParameter(106, "CssClass", "e-success mt-2");
                    content.AddAttribute(107, "ChildContent", (RenderFragment)(button => button.AddContent(108, "Accept")));
                    content.CloseComponent();
                }
                else
                {
                    content.AddMarkupContent(109, "<div>Waiting on client to submit their estimate.</div>\n");
                    content.OpenComponent<SfButton>(110);
                    content.AddComponentParameter(111, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, () => declineQRPre()));
                    content.AddEventStopPropagationAttribute(112, "onclick", true);
                    content.AddComponentParameter(113, "type", "button");
                    content.AddEventPreventDefaultAttribute(114, "onkeypress", true);
                    content.AddComponentParameter(115, "CssClass", "e-danger mt-2");
                    content.AddAttribute(116, "ChildContent", (RenderFragment)(button => button.AddContent(117, "Decline")));
                    content.CloseComponent();
                }
            }
        }

        private const string PageStyles = @"<style>
    html,
    body,
    #container {
        height: 100%;
        overflow: hidden;
        width: 100%;
    }

    .styled-table {
    border-collapse: collapse;
    margin: 25px 0;
    font-size: 0.9em;
    font-family: sans-serif;
    min-width: 400px;
    box-shadow: 0 0 20px rgba(0, 0, 0, 0.15);
}
.styled-table thead tr {
    background-color: #03A9F4;
    color: #ffffff;
    text-align: left;
}
.styled-table th,
.styled-table td {
    padding: 12px 15px;
}


.styled-table tbody tr {
    border-bottom: 1px solid #dddddd;
}

.styled-table tbody tr:nth-of-type(even) {
    background-color: #727272;
}

.styled-table tbody tr:last-of-type {
    border-bottom: 2px solid #03A9F4;
}
.styled-table tbody tr.active-row {
    font-weight: bold;
    color: #03A9F4;
}



    tempInvis {
        visibility: hidden;
    }

    .DialogClassEditUnit {
        max-width: 600px;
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

        public static List<MiniInventoryForDropDown> inventoryCharges = [];
        public async ValueTask DisposeAsync()
        {
            inventoryCharges.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        public async void Dispose()
        {
            inventoryCharges.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
