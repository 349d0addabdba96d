/*
 * Edits the full list of tax codes inside a modal Syncfusion dialog whose markup is built by hand
 * in BuildRenderTree. A caller first invokes openDialog, which loads every code from /GetTaxCodes
 * into GridData and then shows the hidden dialog. The list box, the item template and the error
 * box all read GridData and errorText directly. Row actions change GridData only in memory: adding
 * a row, toggling active to delete or restore, and editing through the nested EditTaxCode dialog,
 * whose result taxCodeClosed copies back. Nothing reaches the server until Save, where OnClicked
 * rejects duplicate references, PUTs the whole list and reports success to the parent through
 * dialogClosed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/GenericDialogs/TaxCodesDDDialog")]


    public class TaxCodesDDDialog<TItem> : ComponentBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Invoked with true only after the server accepts a save; Cancel and the close icon hide
        /// the dialog without any call to it from this class.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        [Inject]
        private HttpService httpService { get; set; }
        /// <summary>
        /// Each request in this class first awaits httpService.setToken and then goes through this
        /// client.
        /// </summary>
        [Inject]
        private HttpClient _httpClient { get; set; }


        [Parameter]
        public string selectedVals { get; set; }

        [Inject] public PermissionsMethodsClient? permMethods { get; set; }

        [Inject] public IJSRuntime JsRuntime { get; set; }
        public List<TaxCodes> entityData { get; set; }
        /// <summary>
        /// Working copy of every tax code, including rows added or marked inactive since loading.
        /// It is both the list box DataSource and the body of the save request. It stays null until
        /// openDialog has loaded it, and while it is null RenderDialogContent shows a loader.
        /// </summary>
        public ObservableCollection<TaxCodes> GridData { get; set; }
        /// <summary>
        /// Filled on first render from the injected permissions; stays empty when no permissions
        /// are available.
        /// </summary>
        public List<string> toolBarForSpare = new List<string>();
        /// <summary>
        /// Created on first render; released by DisposeOld, Dispose and DisposeAsync.
        /// </summary>
        DotNetObjectReference<TaxCodesDDDialog<TItem>> ObjectReference;
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
        public string Xvalue = "center";
        public string Yvalue = "center";
        public int windowHeight;
        public int windowWidth;
        public bool Checked { get; set; } = true;
        public bool CanRender { get; set; }
        private SfDialog DialogObjDD;

        private SfGrid<TaxCodes> spareDataGrid;

        private SfDialog DialogErrorMessageDD;

        private SfListBox<string[], TaxCodes> gridList;

        /// <summary>
        /// Message shown in the read-only red text box under the list, set by each failing path of
        /// OnClicked.
        /// </summary>
        public string errorText = "";
        private EditTaxCode editTaxCodes;
        /// <summary>
        /// Row currently open in EditTaxCode; set by renameDoc and written back to by
        /// taxCodeClosed.
        /// </summary>
        private TaxCodes editingTaxCode;
        public bool isPressed = false;
        private bool butdis = true;

        public bool Clicked = false;
        /// <summary>
        /// Captured from the render tree; listBoxCreated hides it once the list box exists.
        /// </summary>
        private SfSpinner SpinnerObj;

        /// <summary>
        /// Limits the second block in listBoxCreated to the first creation for each component
        /// instance.
        /// </summary>
        private bool loaded = false;

        public bool newDisabled = false;
        private int ddParentID { get; set; }
        public bool InitialRender = true;

        /// <summary>
        /// Appended as raw markup after the wrapper div on every render. The .erC rule colours the
        /// error box red, and the icon rules supply the glyphs for the Save and Cancel spans.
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

    .erC{
        color: #ff4f4f !important;
    }

    tempInvis {
        visibility: hidden;
    }

    .DialogClassTC {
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
        /// Stores args in ddParentID, sets the token and replaces GridData with a fresh list from
        /// the server, discarding unsaved edits from any earlier opening. It then re-renders so the
        /// list box binds to the new data and shows the dialog. DialogObjDD is captured during
        /// rendering, so this must run after the component's first render.
        /// </summary>
        public async void openDialog(int args, ObservableCollection<MiniTaxCodes> spareVals)
        {
            ddParentID = args;
            await httpService.setToken();
            // Reference preservation lets the JSON carry $id/$ref metadata. MaxDepth 128 allows
            // deeper nesting than the serializer's default of 64. The same options are used for
            // the save request and its response.
            GridData = new ObservableCollection<TaxCodes>(await _httpClient.GetFromJsonAsync<List<TaxCodes>>($"/GetTaxCodes", new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128

            }));
            StateHasChanged();
            // The 200 ms pause separates the queued re-render from ShowAsync, so the dialog opens
            // over the rebuilt list.
            await Task.Delay(200);
            await DialogObjDD.ShowAsync();

        }



        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }


        private async void OnClicked()
        {
            var error = false;
            // Each row is counted against the whole list, so n rows cost n×n comparisons, and rows
            // whose reference is null never count. Example: references A, B, A give a count of 2
            // for both A rows, so error is set and the message names A. Inactive rows are checked
            // too, because active is not tested. When several references repeat, errorText ends up
            // naming the last one found.
            foreach (var TC in GridData)
            {
                if (GridData.Where(x => x.reference == TC.reference && x.reference != null).Count() > 1)
                {
                    error = true;
                    errorText = "Cannot have duplicate references for tax codes. Duplicate reference is - " + TC.reference.ToString();
                }
            }
            // On a duplicate, no request is sent. The message still appears because this runs as
            // the Save button's EventCallback, which re-renders the component once the handler
            // returns.
            if (!error)
            {
                await httpService.setToken();
                // Sends every row in GridData, new and inactive ones included, so deactivated rows
                // go up with active set to false rather than being left out.
                var httpResponse = await _httpClient.PutAsJsonAsync("/updateTaxCodesValues", GridData.ToList(), new System.Text.Json.JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128

                });
                if (!httpResponse.IsSuccessStatusCode)
                {
                    errorText = "Unable to save tax codes.";
                    StateHasChanged();
                    return;
                }
                // A body that is not valid JSON is caught and leaves response null, so it ends in
                // the same message as a failed status code.
                TaxCodesDataRet response = null;
                try
                {
                    response = await httpResponse.Content.ReadFromJsonAsync<TaxCodesDataRet>(new System.Text.Json.JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128

                    });
                }
                catch (System.Text.Json.JsonException)
                {
                }
                if (response == null)
                {
                    errorText = "Unable to save tax codes.";
                    StateHasChanged();
                    return;
                }
                // value is the server's success flag. When it is false, the server's data text
                // becomes the shown message and the dialog stays open for corrections.
                if (response.value)
                {
                    // The dialog is hidden before the parent is told. dialogClosed is invoked
                    // without a null check, so a parent that lets users save must supply it.
                    await DialogObjDD.HideAsync();
                    dialogClosed.Invoke(true);
                }
                else
                {
                    errorText = response.data;
                    StateHasChanged();
                }
            }

        }

        /// <summary>
        /// The new row starts active, with value 0 and marked as a sales code, and has no reference
        /// or TaxCodeID set here. It exists only in GridData until Save.
        /// </summary>
        private void OnBtnClickedNew()
        {
            GridData.Add(new TaxCodes() { active = true, value = 0, IsSaleTaxCode2 = true });
            StateHasChanged();

        }

        /// <summary>
        /// Hides the dialog without awaiting it and without calling dialogClosed. Edits stay in
        /// GridData until the next openDialog reloads it.
        /// </summary>
        private void OnBtnClicked()
        {
            DialogObjDD.HideAsync();
        }
        protected override async Task OnInitializedAsync()
        {


        }





        public ScreenSizeJSInterop JSscreen { get; set; }

        /// <summary>
        /// On first render only, picks grid toolbar items from the permissions. Edit needs
        /// EditContacts, Add needs AddContacts, and Delete, Cancel and Update are present whenever
        /// permissions exist. Example: EditContacts false and AddContacts true gives Add, Delete,
        /// Cancel, Update. Without permMethods or its Permission, the list stays empty.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                if (permMethods != null && permMethods.Permission != null)
                {
                    if (permMethods.Permission.EditContacts)
                    {
                        if (permMethods.Permission.AddContacts)
                        {
                            toolBarForSpare = new List<string>()
                            {
                               "Add", "Edit", "Delete", "Cancel", "Update"
                            };
                        }
                        else
                        {
                            toolBarForSpare = new List<string>()
                            {
                               "Edit", "Delete", "Cancel", "Update"
                            };
                        }
                    }
                    else if (permMethods.Permission.AddContacts)
                    {
                        toolBarForSpare = new List<string>()
                        {
                           "Add", "Delete", "Cancel", "Update"
                        };
                    }
                    else
                    {
                        toolBarForSpare = new List<string>()
                        {
                           "Delete", "Cancel", "Update"
                        };
                    }
                }
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }



        /// <summary>
        /// Runs from the list box's OnItemRender for every item and only clears butdis.
        /// </summary>
        public async void listBoxRender()
        {
            butdis = false;

        }
        /// <summary>
        /// Records the row before opening EditTaxCode, so taxCodeClosed writes back to this exact
        /// object. editTaxCodes is a captured child reference and is set only after the first
        /// render.
        /// </summary>
        private async void renameDoc(TaxCodes args)
        {
            isPressed = true;

            editingTaxCode = args;
            editTaxCodes.openDialog("", args);



        }

        /// <summary>
        /// Handed to EditTaxCode as its dialogClosed parameter in BuildRenderTree.
        /// </summary>
        private async void taxCodeClosed(string arg, TaxCodes TC)
        {
            // The edited copy is matched back to the row that was opened for editing, since new
            // rows all share the default TaxCodeID. Only value, valueText and reference are copied,
            // so active and IsSaleTaxCode2 keep their list values.
            var doc = editingTaxCode ?? GridData.FirstOrDefault(x => x.TaxCodeID == TC.TaxCodeID);
            doc.value = TC.value;
            doc.valueText = TC.valueText;
            doc.reference = TC.reference;
            StateHasChanged();

        }

        /// <summary>
        /// Soft delete: the row stays in GridData and in the list with active false.
        /// RenderTaxCodeItem then swaps its trash button for a restore button, and Save sends the
        /// row with that flag.
        /// </summary>
        private async void deleteDoc(TaxCodes args)
        {
            args.active = false;
            StateHasChanged();
            isPressed = true;

        }

        /// <summary>
        /// Reverses deleteDoc; the row shows the trash button again on the re-render.
        /// </summary>
        private async void undeleteDoc(TaxCodes args)
        {
            args.active = true;
            StateHasChanged();

        }

        /// <summary>
        /// Wired to each row's mousedown; it only records that a press happened.
        /// </summary>
        public async void DownL(MouseEventArgs args)
        {
            Clicked = true;
        }
        private async void openDocMob(TaxCodes args)
        {

        }


        /// <summary>
        /// Runs from the list box's Created event and hides the overlay spinner. The loaded flag
        /// keeps the inner block to the first creation.
        /// </summary>
        public async void listBoxCreated()
        {
            InitialRender = true;
            butdis = false;
            StateHasChanged();
            await SpinnerObj.HideAsync();
            if (!loaded)
            {
                loaded = true;
                newDisabled = false;
                butdis = false;
                StateHasChanged();
            }

        }









        /// <summary>
        /// Releases only the .NET object reference and leaves GridData and the other collections as
        /// they are.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Builds the markup by hand: a wrapper div holding the overlay spinner, the EditTaxCode
        /// child and the modal dialog, followed by the style block. Blazor's diffing relies on
        /// sequence numbers that stay fixed for each source position, so new frames need new
        /// numbers. SpinnerObj, editTaxCodes and DialogObjDD are captured here and stay null until
        /// the first render completes.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetTaxCodesDDDialog");

            builder.OpenComponent<SfSpinner>(2);
            builder.AddAttribute(3, "Size", "80");
            builder.AddAttribute(4, "CssClass", "e-spin-overlay");
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(spinner =>
            {
                spinner.OpenComponent<SpinnerTemplates>(6);
                spinner.AddAttribute(7, "Template", (RenderFragment)(template =>
                {
                    template.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(8);
                    template.CloseComponent();
                }));
                spinner.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(9, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            builder.OpenComponent<EditTaxCode>(10);
            // Each edit confirmed in the child comes back through taxCodeClosed.
            builder.AddAttribute(11, "dialogClosed", new Action<string, TaxCodes>(taxCodeClosed));
            builder.AddComponentReferenceCapture(12, value => editTaxCodes = (EditTaxCode)value);
            builder.CloseComponent();

            // The dialog starts hidden; only openDialog shows it, while Cancel, Save success or
            // the close icon hide it.
            builder.OpenComponent<SfDialog>(13);
            builder.AddAttribute(14, "ZIndex", 3003d);
            builder.AddAttribute(15, "Width", "1000px");
            builder.AddAttribute(16, "Visible", false);
            builder.AddAttribute(17, "IsModal", true);
            builder.AddAttribute(18, "ShowCloseIcon", true);
            builder.AddAttribute(19, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogTemplates>(20);
                dialog.AddAttribute(21, "Header", (RenderFragment)(header =>
                {
                    header.AddMarkupContent(22, "<div style=\"text-align: left;font-weight:350;\">Edit Tax Codes</div> ");
                }));
                // Passing the method group means GridData and errorText are read again on every
                // render of the dialog.
                dialog.AddAttribute(23, "Content", (RenderFragment)RenderDialogContent);
                dialog.AddAttribute(24, "FooterTemplate", (RenderFragment)(footer =>
                {
                    footer.OpenComponent<SfButton>(25);
                    footer.AddAttribute(26, "CssClass", "e-primary e-flat");
                    // Both footer buttons use EventCallback with this as receiver. The component
                    // therefore re-renders when OnClicked or OnBtnClicked returns, which for these
                    // async void methods is at their first await.
                    footer.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClicked));
                    footer.AddAttribute(28, "ChildContent", (RenderFragment)(content =>
                    {
                        content.AddMarkupContent(29, "<span class='e-btn-icon e-icons e-ok-icon e-icon-left'></span>Save");
                    }));
                    footer.CloseComponent();

                    footer.OpenComponent<SfButton>(30);
                    footer.AddAttribute(31, "CssClass", "e-flat");
                    footer.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnBtnClicked));
                    footer.AddAttribute(33, "ChildContent", (RenderFragment)(content =>
                    {
                        content.AddMarkupContent(34, "<span class='e-btn-icon e-icons e-close-icon e-icon-left'></span>Cancel");
                    }));
                    footer.CloseComponent();
                }));
                dialog.CloseComponent();

                // Position is fixed at the centre here rather than read from Xvalue and Yvalue.
                dialog.OpenComponent<DialogPositionData>(35);
                dialog.AddAttribute(36, "X", "center");
                dialog.AddAttribute(37, "Y", "center");
                dialog.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(38, value => DialogObjDD = (SfDialog)value);
            builder.CloseComponent();

            builder.CloseElement();
            // The style block sits outside the wrapper div but is emitted on every render.
            builder.AddMarkupContent(39, DialogStyles);
        }

        /// <summary>
        /// Shows a loader until GridData exists. After that it renders an Add New button, the tax
        /// code list box, and a read-only error box bound to errorText.
        /// </summary>
        private void RenderDialogContent(RenderTreeBuilder builder)
        {
            if (GridData == null)
            {
                builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(0);
                builder.CloseComponent();
                return;
            }

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "row mb-3 mt-2");
            builder.OpenComponent<SfButton>(3);
            builder.AddAttribute(4, "CssClass", "e-success ml-3");
            builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnBtnClickedNew));
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(content => content.AddContent(7, "Add New")));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "style", "height:calc(100% - 350px);width:100%;");
            builder.AddAttribute(10, "class", "control-section mt-2");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "style", "height:100%;");
            builder.AddAttribute(13, "class", "content-wrapper");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "style", "height:100%;");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "style", "height:100%; min-height:300px; width:100%;");

            // The list box binds straight to GridData, so additions, deletions and restores appear
            // on the next render without reloading. Items are sorted ascending on the field mapped
            // as Text, here TaxCodeID.
            builder.OpenComponent<SfListBox<string[], TaxCodes>>(18);
            builder.AddAttribute(19, "AllowDragAndDrop", false);
            builder.AddAttribute(20, "DataSource", GridData);
            builder.AddAttribute(21, "AllowFiltering", false);
            builder.AddAttribute(22, "CssClass", "e-list-template");
            builder.AddAttribute(23, "SortOrder", Syncfusion.Blazor.DropDowns.SortOrder.Ascending);
            builder.AddAttribute(24, "Height", "50vh");
            builder.AddAttribute(25, "ChildContent", (RenderFragment)(listBox =>
            {
                listBox.OpenComponent<ListBoxEvents<string[], TaxCodes>>(26);
                // Both events discard their arguments and just call listBoxCreated and
                // listBoxRender.
                listBox.AddAttribute(27, "Created", EventCallback.Factory.Create<object>(this, () => listBoxCreated()));
                listBox.AddAttribute(28, "OnItemRender", EventCallback.Factory.Create<BeforeItemRenderEventArgs<TaxCodes>>(this, () => listBoxRender()));
                listBox.CloseComponent();

                listBox.OpenComponent<ListBoxFieldSettings>(29);
                listBox.AddAttribute(30, "Text", "TaxCodeID");
                listBox.AddAttribute(31, "Value", "TaxCodeID");
                listBox.CloseComponent();

                listBox.OpenComponent<ListBoxTemplates<TaxCodes>>(32);
                // Shown when the loaded list has no rows, as an introduction to adding codes by
                // hand.
                listBox.AddAttribute(33, "NoRecordsTemplate", (RenderFragment)(noRecords =>
                {
                    if (GridData != null)
                    {
                        noRecords.AddMarkupContent(34, "<div class=\"mt-4\" style=\"text-align:center\">\n    <div id=\"nodata\"><h1 style=\"color:white;text-align: center;\">Tax Codes</h1></div>\n    <div id=\"nodata\" style=\"text-align: center;font-size: medium;\" class=\"mb-3\">Manually add and edit tax codes.</div>\n</div>\n");
                    }
                    else
                    {
                        noRecords.AddMarkupContent(35, "<div id=\"nodata\" style=\"text-align: left; font-size: medium;\" class=\"mb-3\">No records returned</div>\n");
                    }
                }));
                listBox.AddAttribute(36, "ItemTemplate", (RenderFragment<TaxCodes>)RenderTaxCodeItem);
                listBox.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(37, value => gridList = (SfListBox<string[], TaxCodes>)value);
            builder.CloseComponent();
            builder.CloseElement();

            // Read-only, so errorText changes only in code; the two-way binding keeps the
            // component value and the box in step.
            builder.OpenComponent<SfTextBox>(38);
            builder.AddAttribute(39, "Placeholder", "");
            builder.AddAttribute(40, "CssClass", "erC");
            builder.AddAttribute(41, "Multiline", true);
            builder.AddAttribute(42, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
            builder.AddAttribute(43, "Readonly", true);
            builder.AddAttribute(44, "Value", errorText);
            builder.AddAttribute(45, "ValueChanged", EventCallback.Factory.Create<string>(this, value => errorText = value));
            builder.AddAttribute(46, "ValueExpression", (Expression<Func<string>>)(() => errorText));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds one list row. The left side shows the reference as a heading, the description,
        /// the rate and the tax kind. The right side shows a delete or restore button plus an edit
        /// button. Row-level mousedown and mouseup go to DownL and openDocMob.
        /// </summary>
        private RenderFragment RenderTaxCodeItem(TaxCodes quotedata) => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "e-list-wrapper e-list-multi-line");
            builder.AddAttribute(2, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, DownL));
            builder.AddAttribute(3, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => openDocMob(quotedata)));

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row");

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col-8");
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", "e-list-item-header");
            builder.OpenElement(10, "span");
            builder.AddAttribute(11, "style", "color:white");
            // A null reference shows the placeholder heading instead of the value.
            if (quotedata.reference != null)
            {
                builder.OpenElement(12, "h5");
                builder.AddAttribute(13, "style", "color: #37b8eb");
                builder.AddContent(14, quotedata.reference.ToString());
                builder.CloseElement();
            }
            else
            {
                builder.AddMarkupContent(15, "<h5 style=\"color: #37b8eb\">No reference</h5>\n");
            }
            builder.CloseElement();
            builder.CloseElement();

            if (quotedata.valueText != null)
            {
                // Longer descriptions are cut with no ellipsis: a 25-character text shows only its
                // first 20 characters.
                if (quotedata.valueText.Length > 20)
                {
                    builder.OpenElement(16, "h6");
                    builder.AddContent(17, quotedata.valueText.Substring(0, 20));
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(18, "h6");
                    builder.AddContent(19, quotedata.valueText.ToString());
                    builder.CloseElement();
                }
            }
            else
            {
                builder.AddMarkupContent(20, "<span>No document description</span>\n");
            }

            // A null value shows no rate at all, and zero prints a literal 0%. Any other value
            // goes through P2, which multiplies by 100, adds a percent sign and keeps two
            // decimals, so the value is divided by 100 first.
            if (quotedata.value.HasValue)
            {
                if (quotedata.value == 0)
                {
                    builder.AddMarkupContent(21, "<span>0%</span>\n");
                }
                else
                {
                    builder.OpenElement(22, "span");
                    builder.AddContent(23, (quotedata.value.Value / 100).ToString("P2"));
                    builder.CloseElement();
                }
            }

            // Three states: true means sales, false means purchase, and null covers both.
            if (quotedata.IsSaleTaxCode2.HasValue)
            {
                if (quotedata.IsSaleTaxCode2.Value)
                {
                    builder.AddMarkupContent(24, "<span>Sales Tax</span>\n");
                }
                else
                {
                    builder.AddMarkupContent(25, "<span>Purchase Tax</span>\n");
                }
            }
            else
            {
                builder.AddMarkupContent(26, "<span>Sales & Purchase Tax</span>\n");
            }
            builder.CloseElement();

            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "col");
            builder.AddAttribute(29, "style", "justify-content: right;text-align: right;");
            // active true gets a trash button calling deleteDoc; any other value gets a check
            // button calling undeleteDoc.
            if (quotedata.active == true)
            {
                builder.OpenComponent<SfButton>(30);
                builder.AddAttribute(31, "CssClass", "e-danger mt-2");
                builder.AddAttribute(32, "IsPrimary", false);
                // The action fires on mouseup, while onclick propagation is stopped and the
                // keypress default is suppressed, so pressing the button does not bubble to the
                // surrounding list item.
                builder.AddEventStopPropagationAttribute(33, "onclick", true);
                builder.AddEventPreventDefaultAttribute(34, "onkeypress", true);
                builder.AddAttribute(35, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => deleteDoc(quotedata)));
                builder.AddAttribute(36, "ChildContent", (RenderFragment)(content =>
                {
                    content.AddMarkupContent(37, "<i class=\"fa fa-trash\" aria-hidden=\"true\"></i>");
                }));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<SfButton>(38);
                builder.AddAttribute(39, "CssClass", "e-warning mt-2");
                builder.AddAttribute(40, "IsPrimary", false);
                builder.AddEventStopPropagationAttribute(41, "onclick", true);
                builder.AddEventPreventDefaultAttribute(42, "onkeypress", true);
                builder.AddAttribute(43, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => undeleteDoc(quotedata)));
                builder.AddAttribute(44, "ChildContent", (RenderFragment)(content =>
                {
                    content.AddMarkupContent(45, "<i class=\"fa fa-check\" aria-hidden=\"true\"></i>");
                }));
                builder.CloseComponent();
            }
            // The edit button appears on every row, active or not.
            builder.OpenComponent<SfButton>(46);
            builder.AddAttribute(47, "CssClass", "e-success mt-2");
            builder.AddAttribute(48, "IsPrimary", false);
            builder.AddEventStopPropagationAttribute(49, "onclick", true);
            builder.AddEventPreventDefaultAttribute(50, "onkeypress", true);
            builder.AddAttribute(51, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => renameDoc(quotedata)));
            builder.AddAttribute(52, "ChildContent", (RenderFragment)(content =>
            {
                content.AddMarkupContent(53, "<i class=\"fa fa-edit\" aria-hidden=\"true\"></i>");
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// Empties GridData, which also empties the list box bound to it, plus entityData and the
        /// toolbar list, then releases the object reference. Dispose below performs the same steps.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (GridData is not null)
            {
                GridData.Clear();
            }
            if (entityData is not null)
            {
                entityData.Clear();

            }

            toolBarForSpare.Clear();
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Same clean-up as DisposeAsync, run synchronously; each step checks for null or tolerates
        /// an empty collection.
        /// </summary>
        public async void Dispose()
        {

            if (GridData is not null)
            {
                GridData.Clear();
            }
            if (entityData is not null)
            {
                entityData.Clear();

            }

            toolBarForSpare.Clear();
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
        }
    }


}
