/*
 * A Blazor page component that shows and edits an asset's spare fields: six text, two date, two
 * time, four numeric, four dropdown and four checkbox values, all stored on PageData.
 * setDataForPage fetches the asset by GUID. It then hands the asset to setDataSources, which first
 * reloads the dropdown lists through setDropDowns and then swaps in the new PageData.
 * BuildRenderTree draws every field through AddSpareField, with binding closures made by
 * BindSpareValue or BindSpareDropDown. A valid submit PUTs PageData back and shows an error toast
 * unless the server answers true. Editing a dropdown's values opens SpareDDDialog, and closing it
 * reloads the lists and pushes them into the four dropdown components.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Dynamic;
using System.Formats.Asn1;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Json;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using static System.Formats.Asn1.AsnWriter;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsAuthCore;
using System.Collections.ObjectModel;
using RenameFieldGen = mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen;

namespace mibetix.MelbeVik.Pages.Objects.AssetPages.DetailsPages;

/// <summary>
/// The page can be opened at this route or hosted by a parent. Cascading values and the callbacks
/// expanderChanged and fieldUpdatedCasc come from that host, and the handlers invoke those
/// callbacks directly, so a host must supply them.
/// </summary>
[Route("/Objects/AssetPages/AssetsSpareFieldsPage")]
public class AssetsSpareFieldsPage : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Created on first render and released by Dispose, DisposeAsync and DisposeOld.
    /// </summary>
    DotNetObjectReference<AssetsSpareFieldsPage> ObjectReference;
    AlertDialog AlertDialogs;
    SfDialog DialogObj;
    EditForm mainForm;
    public Assets pageDataEntity;
    public ValidationMessage<Assets> valMessage;
    public bool CanRenderDetails;
    private bool selDD;
    [Inject]
    HttpService httpService { get; set; }
    [Inject]
    HttpClient _httpClient { get; set; }
    /// <summary>
    /// Passed unchanged to every spare field and to every rename control.
    /// </summary>
    [CascadingParameter(Name = "renameFields")]
    private List<RenameField> renameFields { get; set; }
    [CascadingParameter(Name = "regionalVocab")]
    private List<RegionalVocab> regionalVocab { get; set; }
    [Parameter]
    public bool isVisExp { get; set; }

    [CascadingParameter(Name = "configItems")]
    private controlsConfigTemp ccT { get; set; }
    [CascadingParameter(Name = "layoutID")]
    private string layoutID{ get; set; }
    /// <summary>
    /// Cascaded layout-edit flag. OnParametersSetAsync copies it into _isEditing, which is what
    /// rendering reads.
    /// </summary>
    [CascadingParameter(Name = "_isEditing")]
    private bool isEditing { get; set; }
    /// <summary>
    /// Called by exvisCheckChanged with the new checkbox state and this panel's PanelGUID.
    /// </summary>
    [Parameter]
    public Action<bool, string> expanderChanged { get; set; }
    [Parameter]
    public Action<bool> tabRefresh { get; set; }


    /// <summary>
    /// When true, rendering shows the Tab Visibility checkbox, shows rename controls to admins in
    /// place of the fields, and hides Save.
    /// </summary>
    private bool _isEditing { get; set; }
    [Inject]
    public PermissionsMethodsClient permMethods { get; set; }

    /// <summary>
    /// The EditForm model, replaced wholesale by setDataSources and clearDataSource. The binding
    /// setters read PageData when they run, so they write into whichever instance is current at
    /// that moment.
    /// </summary>
    public Assets PageData { get; set; } = new Assets();

    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
    public bool Checked { get; set; } = true;
    public string defVal = "";
    public string nameOfString = "";
    /// <summary>
    /// Stays true until first-render work and a 1500 ms delay finish. While it is true a skeleton
    /// replaces the form, so the spareDD references are not yet captured.
    /// </summary>
    public bool notloaded { get; set; } = true;

    [Inject]
    public NavigationManager NavigationManager { get; set; }
    [Parameter]
    public string PanelGUID { get; set; }
    [Inject]
    public IJSRuntime JsRuntime { get; set; }
    [Parameter]
    public Action<bool> contactCreated { get; set; }

    public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();

    /// <summary>
    /// Arrives as a cascading value, but setDropDowns overwrites it with the server's list and
    /// disposal sets it to null.
    /// </summary>
    [CascadingParameter(Name = "spareDropDowns")]
    IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }




    /// <summary>
    /// Server items grouped by ParentID, one collection per AssetSpare enum value. They are handed
    /// to SpareDDDialog for editing and stay null until setDropDowns gets a non-null response.
    /// </summary>
    public ObservableCollection<SpareDropdownValues> SpareDropdownListItems1 { get; set; }
    public ObservableCollection<SpareDropdownValues> SpareDropdownListItems2 { get; set; }
    public ObservableCollection<SpareDropdownValues> SpareDropdownListItems3 { get; set; }
    public ObservableCollection<SpareDropdownValues> SpareDropdownListItems4 { get; set; }

    [Inject]
    public ILocalStorageService localStorage { get; set; }

    public bool firstNameField { get; set; }

    public bool isVisEx { get; set; }
    private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }
    [Parameter]
    public Action<bool> fieldUpdatedCasc { get; set; }
    /// <summary>
    /// Given to each RenameFieldGen as updatedField. The incoming flag is ignored and the parent is
    /// always told true.
    /// </summary>
    public void fieldUpdated(bool arg)
    {
        fieldUpdatedCasc.Invoke(true);
    }
    /// <summary>
    /// Returns the attributes that are spread onto the form's fieldset. A fieldset with the
    /// disabled attribute disables every input inside it. When EditAssets is granted the dictionary
    /// stays empty, so no attribute is added.
    /// </summary>
    private Dictionary<string, object> DisableFormFunction() // disable form for users without edit rights
    {
        Dictionary<string, object> _DisabledTrueIfUserCantEdit = new Dictionary<string, object>();
        if (!permMethods.Permission.EditAssets)
        {
            _DisabledTrueIfUserCantEdit.Add("disabled", true);
        }
        return _DisabledTrueIfUserCantEdit;
    }
    // this method allows the messagestore to update the required fields - required for Dropdowns that do not update required fields automatically
    public void setMessageStore(EditContext args, string fieldN)
    {
        // Given to each field as blurredPassMS. A null field name notifies nothing.
        if (fieldN != null)
        {


            // Binds the name to the current PageData instance, for example "SpareDropDown1" on the
            // loaded asset.
            FieldIdentifier updatedField = new FieldIdentifier(PageData, fieldN);
            if (updatedField.FieldName != null && updatedField.Model != null)
            {

                // Field change goes first so validators re-run for that property. Validation-state
                // change comes second so displayed messages and the summary redraw with the new
                // result.
                args.NotifyFieldChanged(updatedField);
                args.NotifyValidationStateChanged();
            }
        }
    }
    public async void setFocusedJobTitles(bool args)
    {
    }
    public async void setFocusedRegions(bool args)
    {
    }
    public async void setFocusedDepartments(bool args)
    {
    }
    public async void setFocusedDefaultPhone(bool args)
    {
    }
    public async void setFocusedDefaultEmail(bool args)
    {
    }
    SfToast ToastObjE;
    string ToastContent { get; set; } = "Succesfully Saved";
    string ToastContentE { get; set; } = "Error Saving";
    /// <summary>
    /// Bound to the form's OnValidSubmit. The token is set before the request. Preserve reference
    /// handling writes $id/$ref metadata into the JSON, and the same options read the reply.
    /// </summary>
    private async void HandleValidSubmit()
    {
        await httpService.setToken();
        CancellationToken cts = new CancellationToken();
        JsonSerializerOptions optionsA = new JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128

        };
        HttpResponseMessage httpResponse = await _httpClient.PutAsJsonAsync<Assets>("/UpdateAsset", PageData, optionsA,cts);

        var envelopeStringA = httpResponse.Content;
        // val is true only for a success status whose body deserializes to true. On a non-success
        // status the && short-circuits and the body is not read.
        bool val = httpResponse.IsSuccessStatusCode && await envelopeStringA.ReadFromJsonAsync<bool>(optionsA, new CancellationToken());

        if (!val)
        {
            // ToastObjE is captured when the SfToast renders in BuildRenderTree, and it shows
            // ToastContentE. This method shows no toast on success.
            await ToastObjE.ShowAsync();
        }
        Console.WriteLine("OnValidSubmit");
    }
    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }
    private async void HandleInValidSubmit()
    {
        Console.WriteLine("OnInvalidValidSubmit");
    }
    bool avoidSaveOnEnter = false;
    /// <summary>
    /// Attached to the EditForm's onkeypress. An Enter key press sets avoidSaveOnEnter.
    /// </summary>
    public async void keypressH(KeyboardEventArgs args)
    {

        if (args.Key == "Enter")
        {
            avoidSaveOnEnter = true;


        }
    }
    [CascadingParameter]
    private Task<AuthenticationState> authenticationStateTask { get; set; }

    [Parameter]
    public bool ExpanderChangedd { get; set; }
    public bool isLookingUp;


    [Parameter]
    public System.Guid selContact { get; set; }

    protected override async Task OnInitializedAsync()
    {
    }
    /// <summary>
    /// Appends one entry per call. It runs once on first render, so ActionItems holds one item
    /// until disposal clears it.
    /// </summary>
    private async Task loadActionList()
    {
        ActionItems.Add(new DropDownMenuItem() { Text = "Copy Company Address" });

    }
    public async void tabSelected()
    {
    }
    public async void tabSelectedReload()
    {
    }
    /// <summary>
    /// POSTs the GUID as the JSON body to /GetAssetWithDetails and reads back an Assets with the
    /// same Preserve options. It returns true whatever the response held.
    /// </summary>
    public async Task<bool> setDataForPage(System.Guid selectedContactsid)
    {
        await httpService.setToken();
        CancellationToken cts = new CancellationToken();
        JsonSerializerOptions options = new JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128

        };

        HttpResponseMessage httpResponse = await _httpClient.PostAsJsonAsync<System.Guid>("/GetAssetWithDetails", selectedContactsid, options, cts);
        var envelopeString = httpResponse.Content;
        Assets selectedContacts = await envelopeString.ReadFromJsonAsync<Assets>(options, new CancellationToken());
        // Compares with the current PageData using the Assets inequality operator. When they
        // differ, the lists reload and then PageData is replaced.
        if (PageData != selectedContacts)
        {
            await setDataSources(selectedContacts);

        }



        return true;


    }

    /// <summary>
    /// Runs on every parameter update, so toggling the cascaded edit flag takes effect on the next
    /// render.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;
    }
    /// <summary>
    /// Order matters: the dropdown lists load first, then PageData is assigned, then one re-render
    /// shows both together. Always returns true.
    /// </summary>
    public async Task<bool> setDataSources(Assets selectedContacts)
    {
        await setDropdownSources();

        PageData = selectedContacts;

        StateHasChanged();
        return true;


    }
    /// <summary>
    /// Thin wrapper over setDropDowns with the current PageData. Always returns true.
    /// </summary>
    public async Task<bool> setDropdownSources()
    {



        await setDropDowns(PageData);
        return true;


    }
    public void clearDataSource()
    {
        // so data doesnt appear white and empty
        // this just empties out the data for the next item.
        Assets selectedAssets = new Assets();

        PageData = selectedAssets;


    }
    /// <summary>
    /// Handles the Tab Visibility checkbox. isVisEx is flipped rather than read from args. The
    /// parent hears the new state only when Checked is non-null, and fieldUpdatedCasc is always
    /// raised.
    /// </summary>
    public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
    {

        // Example: isVisEx is false and the user ticks the box. isVisEx becomes true and Checked
        // is true, so expanderChanged(true, PanelGUID) runs, followed by fieldUpdatedCasc(true).
        isVisEx = !isVisEx;
        if (args.Checked != null)
            expanderChanged.Invoke((bool)args.Checked, PanelGUID);
        fieldUpdatedCasc.Invoke(true);
        StateHasChanged();

    }
    public async void setFocused(bool args)
    {
    }

    SfCheckBox<bool?> expanderCheckbox;
    /// <summary>
    /// First render only, in this order: create the object reference, take the initial visibility
    /// from isVisExp, and optionally load data. Then add the action item, wait 1500 ms, clear
    /// notloaded and re-render. The form therefore appears at least 1.5 s after first render, and
    /// after any data load.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);

            isVisEx = isVisExp;
            CanRenderDetails = true;


            Console.WriteLine("initcontdetails");
            // The flag is consumed once. It is reset before the load, so later renders do not
            // fetch again.
            if (ExpanderChangedd)
            {
                ExpanderChangedd = false;
                await setDataForPage(selContact);

            }
            await loadActionList();
            await Task.Delay(1500);
            notloaded = false;
            StateHasChanged();
        }
    }
    /// <summary>
    /// Captured when the dialog renders in BuildRenderTree. Its dialogClosed callback is
    /// diagClosed.
    /// </summary>
    SpareDDDialog<SpareDropdownValues> SpareDDDialogs;
    /// <summary>
    /// Given as editCalled to SpareDropDown1. The argument is ignored, and the dialog opens with
    /// the AssetSpare1 id and list 1. Items 2–4 follow the same pairing.
    /// </summary>
    public void editSpare1Item(string args)
    {
        SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.AssetSpare1, SpareDropdownListItems1);
    }
    public void editSpare2Item(string args)
    {
        SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.AssetSpare2, SpareDropdownListItems2);
    }
    public void editSpare3Item(string args)
    {
        SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.AssetSpare3, SpareDropdownListItems3);
    }
    public void editSpare4Item(string args)
    {
        SpareDDDialogs.openDialog((int)CustomFieldTypes.SpareDropDownValuesEnum.AssetSpare4, SpareDropdownListItems4);
    }
    /// <summary>
    /// Filled by the setReference callbacks from BindSpareDropDown when the form renders.
    /// diagClosed calls triggerBinding2 on them, so they must exist, which means notloaded must be
    /// false.
    /// </summary>
    DropDownListField<SpareDropdownValuesT> spareDD1;
    DropDownListField<SpareDropdownValuesT> spareDD2;
    DropDownListField<SpareDropdownValuesT> spareDD3;
    DropDownListField<SpareDropdownValuesT> spareDD4;

    /// <summary>
    /// Reloads all lists through setDropDowns, which already rebuilds the int-ID lists. Each list
    /// is then rebuilt again from SpareDropdownListItems1–4 and pushed into its dropdown. The loops
    /// need SpareDropdownListItems1–4 to be non-null, that is, at least one setDropDowns call with
    /// a non-null response.
    /// </summary>
    public async void diagClosed(bool args)
    {
        await setDropDowns(PageData);
        TSpareDropdownListItems1.Clear();
        // Each item is copied into SpareDropdownValuesT with an int ID. A null ID becomes 0, and
        // an ID outside the int range makes Convert.ToInt32 throw.
        foreach (SpareDropdownValues i in SpareDropdownListItems1)
        {
            this.TSpareDropdownListItems1.Add(new SpareDropdownValuesT
            {
                Name = i.Name,
                ParentID = i.ParentID,
                SpareDropdownValueID = Convert.ToInt32(i.SpareDropdownValueID),
                Value = i.Value
            });
        }
        spareDD1.triggerBinding2(TSpareDropdownListItems1);
        TSpareDropdownListItems2.Clear();
        foreach (SpareDropdownValues i in SpareDropdownListItems2)
        {
            TSpareDropdownListItems2.Add(new SpareDropdownValuesT
            {
                Name = i.Name,
                ParentID = i.ParentID,
                SpareDropdownValueID = Convert.ToInt32(i.SpareDropdownValueID),
                Value = i.Value
            });

        }
        spareDD2.triggerBinding2(TSpareDropdownListItems2);

        TSpareDropdownListItems3.Clear();
        foreach (SpareDropdownValues i in SpareDropdownListItems3)
        {
            TSpareDropdownListItems3.Add(new SpareDropdownValuesT
            {
                Name = i.Name,
                ParentID = i.ParentID,
                SpareDropdownValueID = Convert.ToInt32(i.SpareDropdownValueID),
                Value = i.Value
            });

        }
        spareDD3.triggerBinding2(TSpareDropdownListItems3);

        TSpareDropdownListItems4.Clear();
        foreach (SpareDropdownValues i in SpareDropdownListItems4)
        {
            TSpareDropdownListItems4.Add(new SpareDropdownValuesT
            {
                Name = i.Name,
                ParentID = i.ParentID,
                SpareDropdownValueID = Convert.ToInt32(i.SpareDropdownValueID),
                Value = i.Value
            });
        }
        spareDD4.triggerBinding2(TSpareDropdownListItems4);
    }
    /// <summary>
    /// Bound as DataSource to the four dropdowns. Each collection is created once and only cleared
    /// and refilled, so every dropdown keeps the same DataSource instance across reloads.
    /// </summary>
    public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems1 { get; set; } = new ObservableCollection<SpareDropdownValuesT>();
    public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems2 { get; set; } = new ObservableCollection<SpareDropdownValuesT>();
    public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems3 { get; set; } = new ObservableCollection<SpareDropdownValuesT>();
    public ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems4 { get; set; } = new ObservableCollection<SpareDropdownValuesT>();

    /// <summary>
    /// Fetches every spare dropdown item in one GET and splits it into four groups by ParentID.
    /// Example: an item whose ParentID equals (int)AssetSpare3 goes into SpareDropdownListItems3
    /// and its int copy into TSpareDropdownListItems3. The argument d is not read. A null response
    /// leaves every list as it was.
    /// </summary>
    public async Task setDropDowns(Assets d)
    {


        await httpService.setToken();

        CancellationToken cts = new CancellationToken();
        JsonSerializerOptions options = new JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128



        };
        // The server's list replaces whatever value was cascaded in.
        _spareDropDownValues = await _httpClient.GetFromJsonAsync<List<SpareDropdownValues>>("/GetAllSpareDropDownItemsTask", options, cts);
        if (_spareDropDownValues != null)// watch for nulls
        {
            // A new ObservableCollection is built here on each load, whereas the T lists below are
            // reused. This new collection is what the dialog receives next time.
            SpareDropdownListItems1 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.AssetSpare1).ToList());
            TSpareDropdownListItems1.Clear();
            foreach (SpareDropdownValues i in SpareDropdownListItems1)
            {
                TSpareDropdownListItems1.Add(new SpareDropdownValuesT
                {
                    Name = i.Name,
                    ParentID = i.ParentID,
                    SpareDropdownValueID = Convert.ToInt32(i.SpareDropdownValueID),
                    Value = i.Value
                });
            }
            SpareDropdownListItems2 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.AssetSpare2).ToList());


            TSpareDropdownListItems2.Clear();
            foreach (SpareDropdownValues i in SpareDropdownListItems2)
            {
                TSpareDropdownListItems2.Add(new SpareDropdownValuesT
                {
                    Name = i.Name,
                    ParentID = i.ParentID,
                    SpareDropdownValueID = Convert.ToInt32(i.SpareDropdownValueID),
                    Value = i.Value
                });
            }
            SpareDropdownListItems3 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.AssetSpare3).ToList());


            TSpareDropdownListItems3.Clear();
            foreach (SpareDropdownValues i in SpareDropdownListItems3)
            {
                TSpareDropdownListItems3.Add(new SpareDropdownValuesT
                {
                    Name = i.Name,
                    ParentID = i.ParentID,
                    SpareDropdownValueID = Convert.ToInt32(i.SpareDropdownValueID),
                    Value = i.Value
                });
            }
            SpareDropdownListItems4 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)CustomFieldTypes.SpareDropDownValuesEnum.AssetSpare4).ToList());
            TSpareDropdownListItems4.Clear();
            foreach (SpareDropdownValues i in SpareDropdownListItems4)
            {
                TSpareDropdownListItems4.Add(new SpareDropdownValuesT
                {
                    Name = i.Name,
                    ParentID = i.ParentID,
                    SpareDropdownValueID = Convert.ToInt32(i.SpareDropdownValueID),
                    Value = i.Value
                });
            }
        }
    }

    /// <summary>
    /// Releases only the JS object reference and leaves the lists alone.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null) { ObjectReference?.Dispose(); }
    }

    /// <summary>
    /// Builds the render tree by hand with fixed sequence numbers per position, so the diff can
    /// match frames between renders. The error toast, the alert dialog and the spare dialog render
    /// before the page div, which captures their references on the first render. Inside the target
    /// div come the optional Tab Visibility checkbox, then either the skeleton or the form,
    /// followed by a spacer and the style block.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Error toast: red via ToastTopE, 1500 ms timeout, fade in and out, right aligned. It is
        // shown from HandleValidSubmit.
        builder.OpenComponent<SfToast>(0);
        builder.AddAttribute(1, "Title", "Info");
        builder.AddAttribute(2, "CssClass", "ToastTopE");
        builder.AddAttribute(3, "Timeout", 1500);
        builder.AddAttribute(4, "ShowCloseButton", true);
        builder.AddAttribute(5, "ShowProgressBar", true);
        builder.AddAttribute(6, "Icon", "e-meeting");
        builder.AddAttribute(7, "Content", ToastContentE);
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(toastBuilder =>
        {
            toastBuilder.OpenComponent<ToastAnimationSettings>(9);
            toastBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(animationBuilder =>
            {
                animationBuilder.OpenComponent<ToastShowAnimationSettings>(11);
                animationBuilder.AddAttribute(12, "Effect", ToastEffect.FadeIn);
                animationBuilder.CloseComponent();
                animationBuilder.OpenComponent<ToastHideAnimationSettings>(13);
                animationBuilder.AddAttribute(14, "Effect", ToastEffect.FadeOut);
                animationBuilder.CloseComponent();
            }));
            toastBuilder.CloseComponent();
            toastBuilder.OpenComponent<ToastPosition>(15);
            toastBuilder.AddAttribute(16, "X", "Right");
            toastBuilder.CloseComponent();
        }));
        // Reference captures have to come after all attribute frames of the component they belong
        // to.
        builder.AddComponentReferenceCapture(17, reference => ToastObjE = (SfToast)reference);
        builder.CloseComponent();

        builder.OpenComponent<AlertDialog>(18);
        builder.AddAttribute(19, "dialogClosed", new Action<bool>(diagClosedAlert));
        builder.AddComponentReferenceCapture(20, reference => AlertDialogs = (AlertDialog)reference);
        builder.CloseComponent();

        builder.OpenComponent<SpareDDDialog<SpareDropdownValues>>(21);
        builder.AddAttribute(22, "dialogClosed", new Action<bool>(diagClosed));
        builder.AddComponentReferenceCapture(23, reference => SpareDDDialogs = (SpareDDDialog<SpareDropdownValues>)reference);
        builder.CloseComponent();

        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "id", "targetAssetSpareFieldsPage");
        // Layout-edit mode only. The checkbox shows isVisEx and reports changes to
        // exvisCheckChanged.
        if (_isEditing)
        {
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "row mt-3 ml-2");
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "col-md");
            builder.OpenComponent<SfCheckBox<bool?>>(30);
            builder.AddAttribute(31, "Label", "Tab Visibility");
            builder.AddAttribute(32, "LabelPosition", Syncfusion.Blazor.Buttons.LabelPosition.After);
            builder.AddAttribute(33, "Checked", (bool?)isVisEx);
            builder.AddAttribute(34, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?>>(this, exvisCheckChanged));
            builder.AddComponentReferenceCapture(35, reference => expanderCheckbox = (SfCheckBox<bool?>)reference);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }
        if (notloaded)
        {
            builder.OpenComponent<SkeletonSpare>(36);
            builder.CloseComponent();
        }
        else
        {
            // EditForm builds a new EditContext whenever the Model reference changes, so replacing
            // PageData also resets validation state.
            builder.OpenComponent<EditForm>(40);
            builder.AddAttribute(41, "Model", PageData);
            builder.AddAttribute(42, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
            builder.AddAttribute(43, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
            builder.AddAttribute(44, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
            // ChildContent takes the EditContext. The builder lambda has its own frames, with
            // sequences continuing from 48.
            builder.AddAttribute(45, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                formBuilder.OpenElement(48, "fieldset");
                // An empty dictionary adds nothing, so the fieldset stays enabled.
                formBuilder.AddMultipleAttributes(49, DisableFormFunction());
                // Rendered inside the EditForm so it receives the cascaded EditContext.
                formBuilder.OpenComponent<FluentValidator>(50);
                formBuilder.CloseComponent();
                formBuilder.OpenElement(51, "div");
                formBuilder.AddAttribute(52, "class", "container-fluid");

                formBuilder.OpenElement(53, "div");
                formBuilder.AddAttribute(54, "class", "row mt-3");
                // Each row holds two fields. The number passed in becomes the region sequence
                // inside AddSpareField, and the first string names the model property. Text fields
                // bind through CustomTextValue.
                AddSpareField<TextboxField>(formBuilder, 55, "SpareText1", "Spare1", BindSpareValue("CustomTextValue", PageData.SpareText1, v => PageData.SpareText1 = v));
                AddSpareField<TextboxField>(formBuilder, 56, "SpareText2", "Spare2", BindSpareValue("CustomTextValue", PageData.SpareText2, v => PageData.SpareText2 = v));
                formBuilder.CloseElement();

                formBuilder.OpenElement(57, "div");
                formBuilder.AddAttribute(58, "class", "row mt-3");
                AddSpareField<TextboxField>(formBuilder, 59, "SpareText3", "Spare3", BindSpareValue("CustomTextValue", PageData.SpareText3, v => PageData.SpareText3 = v));
                AddSpareField<TextboxField>(formBuilder, 60, "SpareText4", "Spare4", BindSpareValue("CustomTextValue", PageData.SpareText4, v => PageData.SpareText4 = v));
                formBuilder.CloseElement();

                formBuilder.OpenElement(61, "div");
                formBuilder.AddAttribute(62, "class", "row mt-3");
                AddSpareField<TextboxField>(formBuilder, 63, "SpareText5", "Spare5", BindSpareValue("CustomTextValue", PageData.SpareText5, v => PageData.SpareText5 = v));
                AddSpareField<TextboxField>(formBuilder, 64, "SpareText6", "Spare6", BindSpareValue("CustomTextValue", PageData.SpareText6, v => PageData.SpareText6 = v));
                formBuilder.CloseElement();

                formBuilder.OpenElement(65, "div");
                formBuilder.AddAttribute(66, "class", "row mt-3");
                // Date, time, numeric and checkbox rows differ only in component type and binding
                // parameter name. TValue is inferred from each PageData property.
                AddSpareField<DatePickerField>(formBuilder, 67, "SpareDate1", "SpareDate1", BindSpareValue("CustomDateValue", PageData.SpareDate1, v => PageData.SpareDate1 = v));
                AddSpareField<DatePickerField>(formBuilder, 68, "SpareDate2", "SpareDate2", BindSpareValue("CustomDateValue", PageData.SpareDate2, v => PageData.SpareDate2 = v));
                formBuilder.CloseElement();

                formBuilder.OpenElement(69, "div");
                formBuilder.AddAttribute(70, "class", "row mt-3");
                AddSpareField<TimePickerField>(formBuilder, 71, "SpareTime1", "SpareTime1", BindSpareValue("CustomTimeValue", PageData.SpareTime1, v => PageData.SpareTime1 = v));
                AddSpareField<TimePickerField>(formBuilder, 72, "SpareTime2", "SpareTime2", BindSpareValue("CustomTimeValue", PageData.SpareTime2, v => PageData.SpareTime2 = v));
                formBuilder.CloseElement();

                formBuilder.OpenElement(73, "div");
                formBuilder.AddAttribute(74, "class", "row mt-3");
                AddSpareField<NumericField>(formBuilder, 75, "SpareNum1", "SpareNum1", BindSpareValue("CustomNumericValue", PageData.SpareNum1, v => PageData.SpareNum1 = v));
                AddSpareField<NumericField>(formBuilder, 76, "SpareNum2", "SpareNum2", BindSpareValue("CustomNumericValue", PageData.SpareNum2, v => PageData.SpareNum2 = v));
                formBuilder.CloseElement();

                formBuilder.OpenElement(77, "div");
                formBuilder.AddAttribute(78, "class", "row mt-3");
                AddSpareField<NumericField>(formBuilder, 79, "SpareNum3", "SpareNum3", BindSpareValue("CustomNumericValue", PageData.SpareNum3, v => PageData.SpareNum3 = v));
                AddSpareField<NumericField>(formBuilder, 80, "SpareNum4", "SpareNum4", BindSpareValue("CustomNumericValue", PageData.SpareNum4, v => PageData.SpareNum4 = v));
                formBuilder.CloseElement();

                formBuilder.OpenElement(81, "div");
                formBuilder.AddAttribute(82, "class", "row mt-3");
                // Each dropdown gets its matching list, edit callback, setter and reference slot.
                // Pairing one dropdown with another's list or slot would show one list and reload
                // or edit a different one.
                AddSpareField<DropDownListField<SpareDropdownValuesT>>(formBuilder, 83, "SpareDropDown1", "SpareDropDown1", BindSpareDropDown(TSpareDropdownListItems1, editSpare1Item, PageData.SpareDropDown1, v => PageData.SpareDropDown1 = v, r => spareDD1 = r));
                AddSpareField<DropDownListField<SpareDropdownValuesT>>(formBuilder, 84, "SpareDropDown2", "SpareDropDown2", BindSpareDropDown(TSpareDropdownListItems2, editSpare2Item, PageData.SpareDropDown2, v => PageData.SpareDropDown2 = v, r => spareDD2 = r));
                formBuilder.CloseElement();

                formBuilder.OpenElement(85, "div");
                formBuilder.AddAttribute(86, "class", "row mt-3");
                AddSpareField<DropDownListField<SpareDropdownValuesT>>(formBuilder, 87, "SpareDropDown3", "SpareDropDown3", BindSpareDropDown(TSpareDropdownListItems3, editSpare3Item, PageData.SpareDropDown3, v => PageData.SpareDropDown3 = v, r => spareDD3 = r));
                AddSpareField<DropDownListField<SpareDropdownValuesT>>(formBuilder, 88, "SpareDropDown4", "SpareDropDown4", BindSpareDropDown(TSpareDropdownListItems4, editSpare4Item, PageData.SpareDropDown4, v => PageData.SpareDropDown4 = v, r => spareDD4 = r));
                formBuilder.CloseElement();

                formBuilder.OpenElement(89, "div");
                formBuilder.AddAttribute(90, "class", "row mt-3");
                AddSpareField<CheckBoxField>(formBuilder, 91, "SpareBool1", "SpareBool1", BindSpareValue("CustomCheckBoxValue", PageData.SpareBool1, v => PageData.SpareBool1 = v));
                AddSpareField<CheckBoxField>(formBuilder, 92, "SpareBool2", "SpareBool2", BindSpareValue("CustomCheckBoxValue", PageData.SpareBool2, v => PageData.SpareBool2 = v));
                formBuilder.CloseElement();

                formBuilder.OpenElement(93, "div");
                formBuilder.AddAttribute(94, "class", "row mt-3");
                AddSpareField<CheckBoxField>(formBuilder, 95, "SpareBool3", "SpareBool3", BindSpareValue("CustomCheckBoxValue", PageData.SpareBool3, v => PageData.SpareBool3 = v));
                AddSpareField<CheckBoxField>(formBuilder, 96, "SpareBool4", "SpareBool4", BindSpareValue("CustomCheckBoxValue", PageData.SpareBool4, v => PageData.SpareBool4 = v));
                formBuilder.CloseElement();

                formBuilder.CloseElement();
                // Save and the validation summary appear only outside layout-edit mode.
                if (!_isEditing)
                {
                    formBuilder.OpenElement(97, "div");
                    // OperatingSystem.IsAndroid/IsIOS check the platform the code is running on,
                    // which picks the button container class.
                    formBuilder.AddAttribute(98, "class", OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() ? "but-container-Trans" : "but-container");
                    formBuilder.AddMarkupContent(99, "<button class=\"e-control e-btn e-lib e-large e-info mr-1\" type=\"submit\">Save</button>");
                    formBuilder.OpenComponent<ValidationSummary>(100);
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();
                }
                formBuilder.CloseElement();
            }));
            builder.AddComponentReferenceCapture(101, reference => mainForm = (EditForm)reference);
            builder.CloseComponent();
        }
        builder.CloseElement();
        // The spacer and the style markup are appended after the target div on every render.
        builder.AddMarkupContent(102, "<div style=\"width:100%; height:30px; margin-top: 30px;\" class=\"bgimg\"></div>");
        builder.AddMarkupContent(103, SpareFieldsStyles);
    }

    // renders a spare field for editing, or its rename control for administrators in layout editing mode
    private void AddSpareField<TField>(RenderTreeBuilder builder, int sequence, string fieldName, string defaultName, Action<RenderTreeBuilder> addFieldParameters) where TField : IComponent
    {
        // The region gives each field its own sequence space, so the inner numbers 0–7 and 20–28,
        // plus the binder's 8–16, repeat across fields without clashing. In edit mode a non-admin
        // gets an empty region.
        builder.OpenRegion(sequence);
        if (!_isEditing)
        {
            builder.OpenComponent<TField>(0);
            builder.AddAttribute(1, "entityType", PageData.GetType());
            builder.AddAttribute(2, "regionalVocab", regionalVocab);
            builder.AddAttribute(3, "Disabled", permMethods.Permission.EditAssets);
            builder.AddAttribute(4, "renameFields", renameFields);
            builder.AddAttribute(5, "nameOfString", fieldName);
            builder.AddAttribute(6, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddAttribute(7, "defaultNameOfString", defaultName);
            // Appends the binding attributes at sequence 8 and up, after the shared 0–7, which
            // keeps sequences ascending within the region.
            addFieldParameters(builder);
            builder.CloseComponent();
        }
        else if (permMethods.isAdmin())
        {
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "col-md");
            builder.OpenComponent<RenameFieldGen>(22);
            builder.AddAttribute(23, "updatedField", new Action<bool>(fieldUpdated));
            builder.AddAttribute(24, "entityType", PageData.GetType());
            builder.AddAttribute(25, "regionalVocab", regionalVocab);
            builder.AddAttribute(26, "renameFields", renameFields);
            builder.AddAttribute(27, "defaultValue", defaultName);
            builder.AddAttribute(28, "nameOfString", fieldName);
            builder.CloseComponent();
            builder.CloseElement();
        }
        builder.CloseRegion();
    }

    /// <summary>
    /// Returns a closure that adds a Value/ValueChanged pair following Blazor's two-way binding
    /// naming. For example, "CustomTextValue" also produces "CustomTextValueChanged". The value is
    /// captured when the form is rendered.
    /// </summary>
    private Action<RenderTreeBuilder> BindSpareValue<TValue>(string parameterName, TValue value, Action<TValue> setValue)
    {
        return builder =>
        {
            builder.AddAttribute(8, parameterName, value);
            builder.AddAttribute(9, parameterName + "Changed", EventCallback.Factory.Create<TValue>(this, setValue));
        };
    }

    /// <summary>
    /// Binds the nullable int selection to SpareDropdownValueID, shown through the Value text, with
    /// a clear button. It also wires focus to setFocused and the edit button to editCalled, and
    /// captures the component through setReference so diagClosed can rebind it.
    /// </summary>
    private Action<RenderTreeBuilder> BindSpareDropDown(ObservableCollection<SpareDropdownValuesT> items, Action<string> editCalled, int? value, Action<int?> setValue, Action<DropDownListField<SpareDropdownValuesT>> setReference)
    {
        return builder =>
        {
            builder.AddAttribute(8, "CustomDropDownValue", value);
            builder.AddAttribute(9, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, setValue));
            builder.AddAttribute(10, "showClear", true);
            builder.AddAttribute(11, "DataSource", items);
            builder.AddAttribute(12, "itemText", "Value");
            builder.AddAttribute(13, "itemValue", "SpareDropdownValueID");
            builder.AddAttribute(14, "focussedPassMS", new Action<bool>(setFocused));
            builder.AddAttribute(15, "editCalled", editCalled);
            builder.AddComponentReferenceCapture(16, reference => setReference((DropDownListField<SpareDropdownValuesT>)reference));
        };
    }

    /// <summary>
    /// Injected as raw markup on every render. It contains the ToastTopE colour that the error
    /// toast uses.
    /// </summary>
    private const string SpareFieldsStyles = """
        <style>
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

            .DialogClass {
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


            .ToastTop {
                background-color: forestgreen !important;
            }

            .ToastTopE {
                background-color: orangered !important;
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
        </style>
        """;


    /// <summary>
    /// Performs the same cleanup as Dispose: both lists are cleared, the dropdown values are
    /// dropped and the object reference is released.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        CustomersSuppliers.Clear();
        ActionItems.Clear();

        _spareDropDownValues = null;


        if (ObjectReference != null) {  ObjectReference?.Dispose(); }

    }
    public async void Dispose()
    {
        CustomersSuppliers.Clear();
        ActionItems.Clear();

        _spareDropDownValues = null;


        if (ObjectReference != null) { ObjectReference?.Dispose(); }
    }
}
