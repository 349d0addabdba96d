/*
 * Shows a routed Blazor component that runs a modal dialog for creating or editing one job type
 * record. The record's fields are name, duration, description, default job text, icon colour, tax
 * code and thirteen inventory charge choices. A caller invokes openDialog, which loads tax codes
 * and inventory items from the server and takes the record to edit, or starts a blank one. It then
 * converts the stored colour and duration for the controls and shows the dialog. The render tree
 * binds every control straight to selectedContacts, so edits change that object in place. Saving
 * sends the whole object and, on success, hides the dialog and calls dialogClosed(true).
 */
#nullable disable
#pragma warning disable 1591

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    using Accelist.FluentValidation;
    using Blazored.LocalStorage;
    using MatBlazor;
    using Microsoft.AspNetCore;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.Extensions.Configuration;
    using Microsoft.JSInterop;
    using Recurly;
    using SixLabors.ImageSharp.Formats;
    using SixLabors.ImageSharp.PixelFormats;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Drawing;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Json;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using System.Threading.Tasks;
    using Syncfusion.Blazor;
    using Syncfusion.Blazor.Data;
    using Syncfusion.Blazor.DropDowns;
    using Syncfusion.Blazor.Grids;
    using Syncfusion.Blazor.Inputs;
    using Syncfusion.Blazor.Popups;
    using Tewr.Blazor.FileReader;
    using mibetix.UIComponents.Components.GenericControls.TextBox;
    using mibetix.shared.ModelsCore;using mibetix.shared.ModelsEx;
    using Syncfusion.Blazor.InPlaceEditor;
    using RestSharp;
    using Syncfusion.Blazor.Notifications;
    using Syncfusion.Blazor.SplitButtons;
    using Syncfusion.Blazor.Calendars;
    using static System.Net.WebRequestMethods;
    using System.IO;
    using Syncfusion.Blazor.Buttons;
    using mibetix.shared;
    using mibetix.UIComponents.Components;
    using System.Net;
    using Newtonsoft.Json;
    using System.Net.Mail;
    using Syncfusion.Blazor.Lists;
    using Syncfusion.Blazor.RichTextEditor;
    using Syncfusion.XlsIO;
    using Syncfusion.Blazor.ProgressBar;
    using Syncfusion.Blazor.Spinner;

    [Route("/Admin/AdminPages/EditJobType")]
    public class EditJobType : ComponentBase, IAsyncDisposable, IDisposable
    {

        /// <summary>
        /// The record being edited, starting as an empty instance. openDialog replaces it, and
        /// every bound control in BuildDialogContent reads from and writes into it.
        /// </summary>
        [CascadingParameter(Name = "selectedConts")] Activities_Items_Types selectedContacts { get; set; } = new Activities_Items_Types();
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        /// <summary>
        /// Created on the first render and released by DisposeOld, DisposeAsync and Dispose.
        /// </summary>
        private DotNetObjectReference<EditJobType> ObjectReference;
        /// <summary>
        /// Data source for the tax code drop-down. setTaxCodes replaces the whole collection rather
        /// than filling this one.
        /// </summary>
        public ObservableCollection<TaxCodes> _taxCodes { get; set; } = new ObservableCollection<TaxCodes>();
        TextBox.DurationField durfield;

        Syncfusion.Blazor.Inputs.SfColorPicker colorpick;
        SfDialog DialogObj;
        SfDropDownList<long?, MiniInventoryForDropDown> normalInvChargeDD;
        [Parameter] public Action<bool> dialogClosed { get; set; }


        public DialogButton saveBtn = new DialogButton { Content = "Save", IsPrimary = true };
        public DialogButton updateBtn = new DialogButton { Content = "No", IsPrimary = false };
        public DialogButton CancelBtn = new DialogButton { Content = "No" };
        public string Xvalue = "center";
        public string Yvalue = "center";
        /// <summary>
        /// Must be called after the first render, because it uses DialogObj, which the component
        /// reference capture in BuildRenderTree assigns. Passing a record edits that same instance,
        /// so caller-held data changes as the user types, even if the dialog is later cancelled.
        /// Passing null starts a fresh record, and a zero ActivityItemTypeID then routes the save
        /// to the add endpoint.
        /// </summary>
        public async void openDialog(Activities_Items_Types _selectedContacts = null)
        {
            // Both lookup lists are fetched before the record is set up. ReferenceHandler.Preserve
            // lets the deserializer read the $id and $ref metadata that System.Text.Json uses for
            // preserved references.
            await setTaxCodes();
            await httpService.setToken();
            inventoryCharges = await _httpClient.GetFromJsonAsync<List<MiniInventoryForDropDown>>($"/SimpleStockSearch?MaxResults=10000000&searchText=&Stype=1", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            if (_selectedContacts == null)
                selectedContacts = new Activities_Items_Types();
            else
            {
                selectedContacts = _selectedContacts;
                // iconColor is stored as four comma-separated bytes in A,R,G,B order, the same
                // format the colour handlers write. For example, "255,0,128,255" gives
                // Color.FromArgb(255,0,128,255), and ToHtml turns it into "#0080FF" for the
                // picker, dropping alpha. Fewer than four parts, or a part outside 0 to 255, makes
                // this step throw.
                if (selectedContacts.iconColor != null)
                {
                    string[] c = selectedContacts.iconColor.Split(',');
                    var color = Color.FromArgb(Convert.ToByte(c[0]), Convert.ToByte(c[1]), Convert.ToByte(c[2]), Convert.ToByte(c[3]));

                    ct = ColorTranslator.ToHtml(color);
                }
            }
            // Splits the stored duration into its components. For example, 1.02:30:15 gives days
            // 1, hours 2, minutes 30 and seconds 15. Hours, minutes and seconds are the TimeSpan
            // component values, not totals.
            if (selectedContacts.ProposedDurationTS2.HasValue)
            {
                days = selectedContacts.ProposedDurationTS2.Value.Days;
                hours = selectedContacts.ProposedDurationTS2.Value.Hours;
                minutes = selectedContacts.ProposedDurationTS2.Value.Minutes;
                seconds = selectedContacts.ProposedDurationTS2.Value.Seconds;
            }


            // Queues a re-render with the new record, then pauses 200 ms so the bound controls can
            // render the new values before the dialog becomes visible.
            StateHasChanged();
            await Task.Delay(200);
            await DialogObj.ShowAsync();
        }
        /// <summary>
        /// HTML colour string such as "#0080FF" that is two-way bound to the colour picker. It is
        /// only set from iconColor when the record passed in has one.
        /// </summary>
        public string ct { get; set; }
        public bool Checked { get; set; } = true;
        /// <summary>
        /// Converts an HTML colour back into the stored A,R,G,B text. For example, "#0080FF" parses
        /// with alpha 255 and gives "255,0,128,255", which round-trips with the parsing in
        /// openDialog.
        /// </summary>
        public async void colorChangedd(string args)
        {
            var color = ColorTranslator.FromHtml(args);
            selectedContacts.iconColor = color.A + "," + color.R + "," + color.G + "," + color.B;
        }
        /// <summary>
        /// Handler wired to the colour picker's ValueChange event. It reads the chosen hex value
        /// and writes iconColor in the same A,R,G,B format as colorChangedd.
        /// </summary>
        public async void colorChangedda(Syncfusion.Blazor.Inputs.ColorPickerEventArgs args)
        {

            var color = ColorTranslator.FromHtml(args.CurrentValue.Hex);
            selectedContacts.iconColor = color.A + "," + color.R +  "," + color.G + "," + color.B;

        }
        /// <summary>
        /// Passed to the duration field as its blur callback. Its body is empty, so those
        /// notifications are accepted and ignored.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {

        }

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }
        /// <summary>
        /// Hold the duration components split out in openDialog. They start at zero and keep
        /// earlier values when a record has no duration.
        /// </summary>
        private int? days = 0, hours = 0, seconds = 0, minutes = 0;
        /// <summary>
        /// Refreshes the bearer token before the request, then swaps in a new collection built from
        /// the response. A JSON null body would make the ObservableCollection constructor throw.
        /// </summary>
        public async Task setTaxCodes()
        {
            await httpService.setToken();

            var taxcodez = await _httpClient.GetFromJsonAsync<List<TaxCodes>>($"/GetTaxCodes", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });

            _taxCodes = new ObservableCollection<TaxCodes>(taxcodez);
        }

        /// <summary>
        /// Chooses the endpoint by the record's key. ActivityItemTypeID 0 means a new record and is
        /// POSTed to the add endpoint; any other value is PUT to the update endpoint. Both requests
        /// send the whole selectedContacts object with the same serializer options used for
        /// loading.
        /// </summary>
        private async void OnSaveClick()
        {
            var timezone = DateTimeProvider.Now;
            HttpResponseMessage response;

            if (selectedContacts.ActivityItemTypeID == 0)
            {
                await httpService.setToken();

                response = await _httpClient.PostAsJsonAsync($"/AddJobTypeToGCM", selectedContacts, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            }
            else
            {
                await httpService.setToken();

                response = await _httpClient.PutAsJsonAsync($"/UpdateJobTypeToGCM", selectedContacts, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            }
            // This runs only when the request returns a success status code. The parent must
            // supply dialogClosed, because it is called without a null check.
            if (!response.IsSuccessStatusCode)
                return;
            // Hiding is awaited before the parent is notified, so the dialog is already closed
            // when the callback runs.
            await DialogObj.HideAsync();

            dialogClosed(true);
        }

        /// <summary>
        /// Hides the dialog without awaiting and without calling dialogClosed. Edits already
        /// written into selectedContacts are not rolled back.
        /// </summary>
        private void OnCancelClick()
        {

            DialogObj.HideAsync();
        }
        protected override async Task OnInitializedAsync()
        {
        }
        /// <summary>
        /// Static, so every instance of this component shares one list. openDialog replaces it with
        /// a new list, and both dispose methods clear whichever list it holds at the time.
        /// </summary>
        public static List<MiniInventoryForDropDown> inventoryCharges = new();
        /// <summary>
        /// On the first render only, it creates the object reference, waits 1.5 seconds and then
        /// clears notloaded. The re-render that follows makes BuildDialogContent switch from the
        /// skeleton placeholder to the real form.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }
        /// <summary>
        /// While true, the dialog body renders only a skeleton placeholder. It becomes false once,
        /// after the first-render delay.
        /// </summary>
        public bool notloaded { get; set; } = true;
        /// <summary>
        /// Releases the object reference without clearing the shared inventory list, unlike the two
        /// dispose methods.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Builds the markup by hand with explicit sequence numbers. The dialog starts hidden
        /// (Visible false) and is only shown through the captured DialogObj reference. Its content
        /// comes from BuildDialogContent, and its two footer buttons call OnSaveClick and
        /// OnCancelClick.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetEditJobType");
            builder.OpenComponent<SfDialog>(2);
            builder.AddAttribute(3, "Width", "600px");
            builder.AddAttribute(4, "ZIndex", 1111d);
            builder.AddAttribute(5, "Visible", false);
            builder.AddAttribute(6, "IsModal", true);
            builder.AddAttribute(7, "ShowCloseIcon", true);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogTemplates>(9);
                dialogBuilder.AddAttribute(10, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(11, "<div style=\"text-align: left;font-weight:350;\">Edit Job Type</div>");
                }));
                dialogBuilder.AddAttribute(12, "Content", (RenderFragment)BuildDialogContent);
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogButtons>(13);
                dialogBuilder.AddAttribute(14, "ChildContent", (RenderFragment)(buttonsBuilder =>
                {
                    buttonsBuilder.OpenComponent<DialogButton>(15);
                    buttonsBuilder.AddAttribute(16, "Content", "Save");
                    buttonsBuilder.AddAttribute(17, "IsPrimary", true);
                    buttonsBuilder.AddAttribute(18, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnSaveClick));
                    buttonsBuilder.CloseComponent();
                    buttonsBuilder.OpenComponent<DialogButton>(19);
                    buttonsBuilder.AddAttribute(20, "Content", "No");
                    buttonsBuilder.AddAttribute(21, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnCancelClick));
                    buttonsBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogPositionData>(22);
                dialogBuilder.AddAttribute(23, "X", "center");
                dialogBuilder.AddAttribute(24, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            // Stores the rendered SfDialog instance in DialogObj so openDialog, OnSaveClick and
            // OnCancelClick can call ShowAsync and HideAsync on it.
            builder.AddComponentReferenceCapture(25, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(26, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassEJT {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        /// <summary>
        /// Every input uses the Value, ValueChanged and ValueExpression triple, so user edits are
        /// written straight into the matching selectedContacts property. The duration field binds
        /// ProposedDurationTS2 directly and does not use the days, hours, minutes and seconds
        /// fields.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder builder)
        {
            if (notloaded)
            {
                builder.OpenComponent<TextBox.Skeleton>(0);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<SfTextBox>(1);
                builder.AddAttribute(2, "Placeholder", "Name");
                builder.AddAttribute(3, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                builder.AddAttribute(4, "Value", selectedContacts.Name);
                builder.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<string>(this, value => selectedContacts.Name = value));
                builder.AddAttribute(6, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => selectedContacts.Name));
                builder.CloseComponent();

                builder.OpenComponent<TextBox.DurationField>(7);
                builder.AddAttribute(8, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddAttribute(9, "CustomTimeValue", selectedContacts.ProposedDurationTS2);
                builder.AddAttribute(10, "CustomTimeValueChanged", EventCallback.Factory.Create<TimeSpan?>(this, value => selectedContacts.ProposedDurationTS2 = value));
                builder.AddComponentReferenceCapture(11, value => durfield = (TextBox.DurationField)value);
                builder.CloseComponent();

                builder.OpenComponent<SfTextBox>(12);
                builder.AddAttribute(13, "Multiline", true);
                builder.AddAttribute(14, "Placeholder", "Description");
                builder.AddAttribute(15, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                builder.AddAttribute(16, "Value", selectedContacts.Description);
                builder.AddAttribute(17, "ValueChanged", EventCallback.Factory.Create<string>(this, value => selectedContacts.Description = value));
                builder.AddAttribute(18, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => selectedContacts.Description));
                builder.CloseComponent();

                builder.OpenComponent<SfTextBox>(19);
                builder.AddAttribute(20, "Multiline", true);
                builder.AddAttribute(21, "Placeholder", "Default Job Text (Work to be done)");
                builder.AddAttribute(22, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                builder.AddAttribute(23, "Value", selectedContacts.DefaultJobText);
                builder.AddAttribute(24, "ValueChanged", EventCallback.Factory.Create<string>(this, value => selectedContacts.DefaultJobText = value));
                builder.AddAttribute(25, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => selectedContacts.DefaultJobText));
                builder.CloseComponent();

                // The picker writes ct through its ValueChanged binding, and its ValueChange event
                // also updates iconColor through colorChangedda, so both forms stay in step.
                builder.OpenComponent<Syncfusion.Blazor.Inputs.SfColorPicker>(26);
                builder.AddAttribute(27, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Inputs.ColorPickerEventArgs>(this, colorChangedda));
                builder.AddAttribute(28, "EnableOpacity", false);
                builder.AddAttribute(29, "Value", ct);
                builder.AddAttribute(30, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ct = value));
                builder.AddAttribute(31, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => ct));
                builder.AddComponentReferenceCapture(32, value => colorpick = (Syncfusion.Blazor.Inputs.SfColorPicker)value);
                builder.CloseComponent();

                // Maps a tax code's TaxCodeID to the record's TaxCodeId and shows the
                // FormatTaxCodeValueOneLine text for each entry. Its list comes from _taxCodes as
                // loaded by setTaxCodes.
                builder.OpenComponent<SfDropDownList<int?, TaxCodes>>(33);
                builder.AddAttribute(34, "EnableVirtualization", false);
                builder.AddAttribute(35, "AllowFiltering", false);
                builder.AddAttribute(36, "FilterBarPlaceholder", "Search Tax Codes");
                builder.AddAttribute(37, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
                builder.AddAttribute(38, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
                builder.AddAttribute(39, "Placeholder", "Job Type tax code");
                builder.AddAttribute(40, "DataSource", _taxCodes);
                builder.AddAttribute(41, "Value", selectedContacts.TaxCodeId);
                builder.AddAttribute(42, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => selectedContacts.TaxCodeId = value));
                builder.AddAttribute(43, "ValueExpression", (System.Linq.Expressions.Expression<Func<int?>>)(() => selectedContacts.TaxCodeId));
                builder.AddAttribute(44, "ChildContent", (RenderFragment)(taxBuilder =>
                {
                    taxBuilder.OpenComponent<DropDownListEvents<int?, TaxCodes>>(45);
                    taxBuilder.CloseComponent();
                    taxBuilder.OpenComponent<DropDownListFieldSettings>(46);
                    taxBuilder.AddAttribute(47, "Value", "TaxCodeID");
                    taxBuilder.AddAttribute(48, "Text", "FormatTaxCodeValueOneLine");
                    taxBuilder.CloseComponent();
                }));
                builder.CloseComponent();

                // Each call adds one drop-down of inventory items bound to a different stock ID
                // property. They all share the inventoryCharges list and pass a distinct outer
                // sequence number from 49 to 61.
                BuildChargeDropDown(builder, 49, "Normal Charge (Inventory Item)", selectedContacts.NormalLabourChargeStockID, value => selectedContacts.NormalLabourChargeStockID = value, () => selectedContacts.NormalLabourChargeStockID);
                BuildChargeDropDown(builder, 50, "Travel Charge (Inventory Item)", selectedContacts.TravelChargeStockID, value => selectedContacts.TravelChargeStockID = value, () => selectedContacts.TravelChargeStockID);
                BuildChargeDropDown(builder, 51, "Break Charge (Inventory Item)", selectedContacts.BreakChargeStockID, value => selectedContacts.BreakChargeStockID = value, () => selectedContacts.BreakChargeStockID);
                BuildChargeDropDown(builder, 52, "Overtime Charge (Inventory Item)", selectedContacts.OutOfHoursLabourChargeStockID, value => selectedContacts.OutOfHoursLabourChargeStockID = value, () => selectedContacts.OutOfHoursLabourChargeStockID);
                BuildChargeDropDown(builder, 53, "Double Charge (Inventory Item)", selectedContacts.CalloutChargeStockID, value => selectedContacts.CalloutChargeStockID = value, () => selectedContacts.CalloutChargeStockID);
                BuildChargeDropDown(builder, 54, "Miles Charge (Inventory Item)", selectedContacts.MilesChargeStockID, value => selectedContacts.MilesChargeStockID = value, () => selectedContacts.MilesChargeStockID);
                BuildChargeDropDown(builder, 55, "KM Charge (Inventory Item)", selectedContacts.KmChargeStockID, value => selectedContacts.KmChargeStockID = value, () => selectedContacts.KmChargeStockID);
                BuildChargeDropDown(builder, 56, "Time and a quarter Charge (Inventory Item)", selectedContacts.Charge1_25StockID, value => selectedContacts.Charge1_25StockID = value, () => selectedContacts.Charge1_25StockID);
                BuildChargeDropDown(builder, 57, "Time and a half Charge (Inventory Item)", selectedContacts.Charge1_5StockID, value => selectedContacts.Charge1_5StockID = value, () => selectedContacts.Charge1_5StockID);
                BuildChargeDropDown(builder, 58, "Time and three quarters Charge (Inventory Item)", selectedContacts.Charge1_75StockID, value => selectedContacts.Charge1_75StockID = value, () => selectedContacts.Charge1_75StockID);
                BuildChargeDropDown(builder, 59, "Double time Charge (Inventory Item)", selectedContacts.Charge2_0StockID, value => selectedContacts.Charge2_0StockID = value, () => selectedContacts.Charge2_0StockID);
                BuildChargeDropDown(builder, 60, "Double and a quarter Charge (Inventory Item)", selectedContacts.Charge2_25StockID, value => selectedContacts.Charge2_25StockID = value, () => selectedContacts.Charge2_25StockID);
                BuildChargeDropDown(builder, 61, "Double and a half Charge (Inventory Item)", selectedContacts.Charge2_5StockID, value => selectedContacts.Charge2_5StockID = value, () => selectedContacts.Charge2_5StockID);
            }
        }

        /// <summary>
        /// Wraps the drop-down in a region so the fixed inner sequence numbers 0 to 26 start fresh
        /// for each call. Without it, the thirteen calls would reuse the same numbers at one level
        /// and confuse the renderer's diffing. The value, setter and expression for one stock ID
        /// property are supplied by the caller.
        /// </summary>
        private void BuildChargeDropDown(RenderTreeBuilder builder, int sequence, string placeholder, long? value, Action<long?> valueChanged, System.Linq.Expressions.Expression<Func<long?>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SfDropDownList<long?, MiniInventoryForDropDown>>(0);
            builder.AddAttribute(1, "EnableVirtualization", false);
            builder.AddAttribute(2, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
            builder.AddAttribute(3, "CssClass", "e-multi-column");
            builder.AddAttribute(4, "AllowFiltering", false);
            builder.AddAttribute(5, "FilterBarPlaceholder", "Search Charge Rates");
            builder.AddAttribute(6, "Placeholder", placeholder);
            builder.AddAttribute(7, "DataSource", inventoryCharges);
            builder.AddAttribute(8, "Value", value);
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<long?>(this, valueChanged));
            builder.AddAttribute(10, "ValueExpression", valueExpression);
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.OpenComponent<DropDownListTemplates<MiniInventoryForDropDown>>(12);
                // The header shows a two-column table heading matching the Stock Name and Stock
                // Description cells that the item template renders for each entry.
                childBuilder.AddAttribute(13, "HeaderTemplate", (RenderFragment)(headerBuilder =>
                {
                    if (selectedContacts != null)
                    {
                        headerBuilder.AddMarkupContent(14, "<table><tr><th>Stock Name</th><th>Stock Description</th></tr></table>");
                    }
                }));
                childBuilder.AddAttribute(15, "ItemTemplate", (RenderFragment<MiniInventoryForDropDown>)(item => itemBuilder =>
                {
                    if (selectedContacts != null)
                    {
                        itemBuilder.OpenElement(16, "table");
                        itemBuilder.OpenElement(17, "tbody");
                        itemBuilder.OpenElement(18, "tr");
                        itemBuilder.OpenElement(19, "td");
                        itemBuilder.AddContent(20, item.StockName);
                        itemBuilder.CloseElement();
                        itemBuilder.OpenElement(21, "td");
                        itemBuilder.AddContent(22, item.StockDescription);
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                        itemBuilder.CloseElement();
                    }
                }));
                childBuilder.CloseComponent();
                childBuilder.OpenComponent<DropDownListEvents<long?, MiniInventoryForDropDown>>(23);
                childBuilder.CloseComponent();
                // The selected value is the item's StockID and the text shown in the closed box is
                // its StockName. The description appears only in the open list.
                childBuilder.OpenComponent<DropDownListFieldSettings>(24);
                childBuilder.AddAttribute(25, "Value", "StockID");
                childBuilder.AddAttribute(26, "Text", "StockName");
                childBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Clears the shared static inventory list and then releases the object reference. Dispose
        /// below does the same work.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            inventoryCharges.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Same steps as DisposeAsync, for callers that dispose synchronously.
        /// </summary>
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
