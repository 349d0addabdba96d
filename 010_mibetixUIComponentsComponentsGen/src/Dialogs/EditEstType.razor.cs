/*
 * Edits an Orders_Item_Types record in a modal dialog. openDialog fetches the stock categories,
 * the record's existing category mappings and a static list of inventory items, converts the
 * stored colour to hex, and then shows the SfDialog. The dialog shows a skeleton until 1.5 s after
 * the first render, then a form with name, description, default text, a colour picker and a
 * category multi-select whose choices categoriesSet turns back into mapping rows. editCategory
 * switches on a nested category dialog, and when that closes the category list is fetched again.
 * OnSaveClick POSTs or PUTs the record and reports true through dialogClosed; every request first
 * calls httpService.setToken().
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text.Json.Serialization;
using System.Text.Json;
using System;
using System.Drawing;
using Microsoft.AspNetCore.Components.Forms;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Buttons;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Microsoft.AspNetCore.Components.Route("/Admin/AdminPages/EditEstType")]
    public class EditEstType : ComponentBase, IDisposable, IAsyncDisposable
    {
        [Microsoft.AspNetCore.Components.Inject]
        private HttpService httpService { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        private HttpClient _httpClient { get; set; }
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        /// <summary>
        /// Created on the first render and released by Dispose, DisposeAsync or DisposeOld.
        /// </summary>
        DotNetObjectReference<EditEstType> ObjectReference { get; set; }
        BuildGroupsDDDialog<StockCategory> stockcategoryDialog;
        DurationField durfield;
        /// <summary>
        /// As async void it cannot be awaited, so the caller regains control at the first await
        /// while loading continues. The steps run in order and end with ShowAsync, so the dialog
        /// appears only after all data has arrived.
        /// </summary>
        public async void openDialog(Orders_Item_Types _selectedContacts = null)
        {
            // CategoryDefs is cleared and refilled in place, so the multi-select that receives it
            // as DataSource keeps the same list instance.
            CategoryDefs.Clear();
            await httpService.setToken();
            var custTypesF = await _httpClient.GetFromJsonAsync<List<StockCategory>>("/GetStockCategory", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            foreach (var item in custTypesF)
            {
                CategoryDefs.Add(item);
            }
            // Preselection is rebuilt only when the passed record has at least one mapping;
            // otherwise selectVals becomes null and the multi-select starts empty.
            if(_selectedContacts != null && _selectedContacts.Orders_Items_Category_Mapping != null && _selectedContacts.Orders_Items_Category_Mapping.Count > 0) {
                List<int?> selectValsT = new List<int?>();
                foreach (var HCL in _selectedContacts.Orders_Items_Category_Mapping)
                {
                    await httpService.setToken();
                    // Each mapping's category is fetched one request at a time. CategoryID must
                    // have a value, because .Value on an empty int? throws
                    // InvalidOperationException.
                    var cat = await _httpClient.GetFromJsonAsync<StockCategory>("/GetCategoriesAsync?catsetID=" + HCL.CategoryID.Value.ToString(), new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                    // The fetched category is attached to the mapping, and its StockCategoryID
                    // becomes one preselected value.
                    HCL.Category = cat;
                    var catVal = HCL.Category.StockCategoryID;
                    selectValsT.Add(catVal);
                    
                }

                selectVals = selectValsT.ToArray();
            } else
            {
                selectVals = null;
            }
            
            await setCategories();
            await httpService.setToken();
            // Fills the static inventoryCharges list, shared by every instance of this component,
            // with up to 10000000 results for an empty search text.
            inventoryCharges = await _httpClient.GetFromJsonAsync<List<MiniInventoryForDropDown>>("/SimpleStockSearch?MaxResults=10000000&searchText=&Stype=1", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            if (_selectedContacts == null)
            {
                // A null argument means a new record. Its EstimateItemTypeID keeps whatever
                // default the type gives it, and OnSaveClick POSTs when that ID is 0.
                selectedContacts = new Orders_Item_Types();
               
            } else
            {
                selectedContacts = _selectedContacts;
                // iconColor is stored as "A,R,G,B". For example, "255,16,32,48" gives A=255, R=16,
                // G=32, B=48, which ColorTranslator.ToHtml turns into "#102030" for the picker.
                // Alpha is dropped, and each part must be a 0–255 integer or Convert.ToByte
                // throws.
                if (selectedContacts.iconColor != null)
                {
                    var sdddsd = selectedContacts.iconColor.Split(",");
                    Color rgbColor = Color.FromArgb(Convert.ToByte(sdddsd[0]), Convert.ToByte(sdddsd[1]), Convert.ToByte(sdddsd[2]), Convert.ToByte(sdddsd[3]));
                    ct = ColorTranslator.ToHtml(rgbColor);
                }
            }
            
            this.StateHasChanged();
            // Waits 200 ms after asking for a render so the form rebuilt from the new data is in
            // place before the dialog opens.
            await Task.Delay(200);
            await DialogObj.ShowAsync();

        }
        public string ct { get; set; }
        /// <summary>
        /// Reverses the conversion in openDialog. FromHtml("#102030") yields A=255, so iconColor
        /// becomes "255,16,32,48".
        /// </summary>
        public async void colorChangedd(string args)
        {
            Color mycolor = ColorTranslator.FromHtml(args);
            selectedContacts.iconColor = mycolor.A + "," + mycolor.R + "," + mycolor.G + "," + mycolor.B;
        }
        /// <summary>
        /// Wired to the colour picker's ValueChange and writes the selection straight into the
        /// record in the same A,R,G,B form.
        /// </summary>
        public async void colorChangedda(ColorPickerEventArgs args)
        {
            Color mycolor = ColorTranslator.FromHtml(args.CurrentValue.Hex);
            selectedContacts.iconColor = mycolor.A + "," + mycolor.R + "," + mycolor.G + "," + mycolor.B;
        }
        /// <summary>
        /// stockcategoryDialog is only rendered, and its reference captured, once rendercat is
        /// true. The render is requested first, then the method waits 1 s on platforms other than
        /// Android and iOS before calling openDialog on it.
        /// </summary>
        public async void editCategory(string args)
        {
            rendercat = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            stockcategoryDialog.openDialog(1, _categories);
            StateHasChanged();
        }
        public void setMessageStore(EditContext args, string fieldN) { }
        /// <summary>
        /// Called by the multi-select with the chosen category IDs. A null array leaves the record
        /// with an empty mapping collection.
        /// </summary>
        public async void categoriesSet(int?[] args) {
           
            if (args == null)
            {
                selectedContacts.Orders_Items_Category_Mapping = new Collection<Orders_Items_Category_Mapping>();
                return;
            }
            // The collection is replaced rather than merged, so deselected categories drop out.
            // For example, [3, 7] yields two mappings with CategoryID 3 and 7, each with
            // OrderTypeID taken from EstimateItemTypeID. A null element throws at .Value.
            selectedContacts.Orders_Items_Category_Mapping = new Collection<Orders_Items_Category_Mapping>();
            foreach (var chs in args)
            {
                var catchs = chs.Value;
                Orders_Items_Category_Mapping osd = new Orders_Items_Category_Mapping();
                osd.OrderTypeID = selectedContacts.EstimateItemTypeID;
                osd.CategoryID = catchs;
                selectedContacts.Orders_Items_Category_Mapping.Add(osd);
            }
        }
        /// <summary>
        /// Once set by editCategory it stays true, so the nested category dialog remains in the
        /// render tree for the component's lifetime.
        /// </summary>
        public bool rendercat;
        /// <summary>
        /// Runs when the nested category dialog closes. It reloads _categories from the server and,
        /// if invCatDD has been assigned, pushes the new list into it.
        /// </summary>
        public async void stockcategoryDialogClosed(bool args)
        {
            await setCategories();
            if (invCatDD != null)
            {
                invCatDD.triggerBinding2(_categories);
            }
        }
        void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }
        public async void setFocusedStockCat(bool args)
        {

        }
        /// <summary>
        /// Builds a new ObservableCollection from the server list on each call rather than updating
        /// the existing one.
        /// </summary>
        public async Task setCategories()
        {
            await httpService.setToken();
            var custTypesF = await _httpClient.GetFromJsonAsync<List<StockCategory>>("/GetStockCategory", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            _categories = new ObservableCollection<StockCategory>(custTypesF);
        }
        /// <summary>
        /// Filled from a cascading value named "selectedConts" if one exists. openDialog replaces
        /// it with either the passed record or a new one.
        /// </summary>
        [CascadingParameter(Name = "selectedConts")]
        private Orders_Item_Types selectedContacts { get; set; } = new Orders_Item_Types();
        public ObservableCollection<StockCategory> _categories { get; set; } = new ObservableCollection<StockCategory>();
        public DialogButton saveBtn = new DialogButton { Content = "Save", IsPrimary = true };
        public DialogButton updateBtn = new DialogButton { Content = "No", IsPrimary = false };
        public DialogButton CancelBtn = new DialogButton { Content = "No" };
        /// <summary>
        /// Also async void, bound to the Save button's OnClick.
        /// </summary>
        private async void OnSaveClick()
        {
            var savedTime = DateTimeProvider.Now;
            // EstimateItemTypeID 0 marks a type that has not been saved yet, so it is POSTed as
            // new. Any other ID is PUT as an update. Both paths then close the dialog and report
            // true once the server has accepted the save.
            if (selectedContacts.EstimateItemTypeID == 0)
            {
                await httpService.setToken();
                var tsst = await _httpClient.PostAsJsonAsync("/AddEstTypeToGCM", selectedContacts, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                if (!tsst.IsSuccessStatusCode) return;
                // For a new record the server's JSON body must deserialize to true; false or a
                // failed status leaves the dialog open and does not call dialogClosed.
                bool tcewds = await tsst.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                if (!tcewds) return;
            }
            else
            {
                await httpService.setToken();
                var tsst6 = await _httpClient.PutAsJsonAsync("/UpdateEstTypeCatToGCM", selectedContacts, new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                // An update is judged only by its status code; the response body is not read.
                if (!tsst6.IsSuccessStatusCode) return;

            }

            await DialogObj.HideAsync();
            // dialogClosed must be set by the parent, since it is invoked without a null check.
            dialogClosed.Invoke(true);
        }
        private void OnCancelClick()
        {
            // The hide is started but not awaited, and dialogClosed is not raised on cancel.
            DialogObj.HideAsync();
        }
        public string Xvalue = "center";
        public string Yvalue = "center";
        SfColorPicker colorpick;
        SfDialog DialogObj;
        public bool Checked { get; set; } = true;
        Int32? days = 0;
        Int32? hours = 0;
        Int32? seconds = 0;
        Int32? minutes = 0;
        public List<StockCategory> CategoryDefs { get; set; } = new List<StockCategory>();
        /// <summary>
        /// Keeps the skeleton showing in place of the form until OnAfterRenderAsync clears it.
        /// </summary>
        public bool notloaded { get; set; } = true;

        protected override async Task OnInitializedAsync()
        {
           
        }
        /// <summary>
        /// On the first render only, it creates the object reference, waits 1.5 s, then clears
        /// notloaded and re-renders so the form replaces the skeleton.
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
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        SfDropDownList<Int64?, MiniInventoryForDropDown> normalInvChargeDD;
        DropDownListField<StockCategory> invCatDD;
        /// <summary>
        /// Static, so all instances share one list; Dispose and DisposeAsync clear it for every
        /// instance.
        /// </summary>
        public static List<MiniInventoryForDropDown> inventoryCharges = new List<MiniInventoryForDropDown>();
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

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The nested category dialog is emitted ahead of the main dialog only after
            // editCategory has set rendercat.
            if (rendercat)
            {
                builder.OpenComponent<BuildGroupsDDDialog<StockCategory>>(0);
                builder.AddAttribute(1, "dialogClosed", new Action<bool>(stockcategoryDialogClosed));
                builder.AddComponentReferenceCapture(2, r => stockcategoryDialog = (BuildGroupsDDDialog<StockCategory>)r);
                builder.CloseComponent();
            }
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "id", "targetEEditEstType");
            builder.OpenComponent<SfDialog>(5);
            builder.AddAttribute(6, "Width", "600px");
            builder.AddAttribute(7, "ZIndex", 3004d);
            // The dialog starts hidden and is opened only through DialogObj.ShowAsync in
            // openDialog.
            builder.AddAttribute(8, "Visible", false);
            builder.AddAttribute(9, "IsModal", true);
            builder.AddAttribute(10, "ShowCloseIcon", true);
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(12);
                dialog.AddAttribute(13, "Header", (RenderFragment)(header =>
                {
                    header.AddMarkupContent(14, "<div style=\"text-align: left;font-weight:350;\">Edit Estimate Type</div> ");
                }));
                dialog.AddAttribute(15, "Content", (RenderFragment)(content =>
                {
                    // notloaded is cleared 1.5 s after the first render, so the form fields are
                    // built only after that.
                    if (notloaded)
                    {
                        content.OpenComponent<Skeleton>(16);
                        content.CloseComponent();
                    }
                    else
                    {
                        content.OpenComponent<SfTextBox>(17);
                        content.AddAttribute(18, "Placeholder", "Name");
                        content.AddAttribute(19, "FloatLabelType", FloatLabelType.Auto);
                        content.AddAttribute(20, "Value", selectedContacts.Name);
                        // Each text box is bound two-way to one field of selectedContacts, so
                        // edits change the record that OnSaveClick sends.
                        content.AddAttribute(21, "ValueChanged", EventCallback.Factory.Create<string>(this, v => selectedContacts.Name = v));
                        content.AddAttribute(22, "ValueExpression", (Expression<Func<string>>)(() => selectedContacts.Name));
                        content.CloseComponent();

                        content.OpenComponent<SfTextBox>(23);
                        content.AddAttribute(24, "Multiline", true);
                        content.AddAttribute(25, "Placeholder", "Description");
                        content.AddAttribute(26, "FloatLabelType", FloatLabelType.Auto);
                        content.AddAttribute(27, "Value", selectedContacts.Description);
                        content.AddAttribute(28, "ValueChanged", EventCallback.Factory.Create<string>(this, v => selectedContacts.Description = v));
                        content.AddAttribute(29, "ValueExpression", (Expression<Func<string>>)(() => selectedContacts.Description));
                        content.CloseComponent();

                        content.OpenComponent<SfTextBox>(30);
                        content.AddAttribute(31, "Multiline", true);
                        content.AddAttribute(32, "Placeholder", "Default Estimate Text");
                        content.AddAttribute(33, "FloatLabelType", FloatLabelType.Auto);
                        content.AddAttribute(34, "Value", selectedContacts.DefaultJobText);
                        content.AddAttribute(35, "ValueChanged", EventCallback.Factory.Create<string>(this, v => selectedContacts.DefaultJobText = v));
                        content.AddAttribute(36, "ValueExpression", (Expression<Func<string>>)(() => selectedContacts.DefaultJobText));
                        content.CloseComponent();

                        // The picker shows ct as its value, while its ValueChange handler writes
                        // the chosen colour into iconColor.
                        content.OpenComponent<SfColorPicker>(37);
                        content.AddAttribute(38, "ValueChange", EventCallback.Factory.Create<ColorPickerEventArgs>(this, colorChangedda));
                        content.AddAttribute(39, "EnableOpacity", false);
                        content.AddAttribute(40, "CssClass", "mb-2");
                        content.AddAttribute(41, "Value", ct);
                        content.AddAttribute(42, "ValueChanged", EventCallback.Factory.Create<string>(this, v => ct = v));
                        content.AddAttribute(43, "ValueExpression", (Expression<Func<string>>)(() => ct));
                        content.AddComponentReferenceCapture(44, r => colorpick = (SfColorPicker)r);
                        content.CloseComponent();

                        // The multi-select lists CategoryDefs, preselects selectVals, and reports
                        // selection changes through categoriesSet. editCategory opens the nested
                        // editor.
                        content.OpenComponent<CategoryMultiSelectField<int?[]>>(45);
                        content.AddAttribute(46, "entityType", selectedContacts.GetType());
                        content.AddAttribute(47, "editCalleding", new Action<string>(editCategory));
                        content.AddAttribute(48, "nameOfString", "StockCategoryID");
                        content.AddAttribute(49, "categoriesSet", new Action<int?[]>(categoriesSet));
                        content.AddAttribute(50, "DataSource", CategoryDefs);
                        content.AddAttribute(51, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                        content.AddAttribute(52, "defaultNameOfString", "Builders Groups");
                        content.AddAttribute(53, "pageData", selectedContacts);
                        content.AddAttribute(54, "SyncValue", selectVals);
                        content.AddAttribute(55, "SyncValueChanged", EventCallback.Factory.Create<int?[]>(this, v => selectVals = v));
                        content.CloseComponent();
                    }
                }));
                dialog.CloseComponent();

                dialog.OpenComponent<DialogButtons>(56);
                dialog.AddAttribute(57, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(58);
                    buttons.AddAttribute(59, "Content", "Save");
                    buttons.AddAttribute(60, "IsPrimary", true);
                    buttons.AddAttribute(61, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSaveClick));
                    buttons.CloseComponent();

                    buttons.OpenComponent<DialogButton>(62);
                    buttons.AddAttribute(63, "Content", "No");
                    buttons.AddAttribute(64, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancelClick));
                    buttons.CloseComponent();
                }));
                dialog.CloseComponent();

                // Fixes the dialog position at the centre on both axes.
                dialog.OpenComponent<DialogPositionData>(65);
                dialog.AddAttribute(66, "X", "center");
                dialog.AddAttribute(67, "Y", "center");
                dialog.CloseComponent();
            }));
            // DialogObj is assigned only when this render runs, so openDialog and the Save and
            // Cancel handlers depend on the component having rendered once.
            builder.AddComponentReferenceCapture(68, r => DialogObj = (SfDialog)r);
            builder.CloseComponent();
            builder.CloseElement();
            // These style rules are emitted as markup alongside the dialog on every render.
            builder.AddMarkupContent(69, @"<style>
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

    .DialogClassEstJT {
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
        /// Two-way bound to the multi-select's SyncValue. It holds the preselected category IDs, or
        /// null when the record has no mappings.
        /// </summary>
        int?[] selectVals;
    }
    
    
}
