/*
 * Loads one stock record from the server, shows its spare fields for editing and writes the record
 * back. setDataForPage fetches the Stock by id. setDataSources then has setDropDowns download
 * every spare dropdown value and sort them by ParentID into four source lists and four
 * SpareDropdownValuesT copies, and only after that replaces PageData and re-renders. On first
 * render, OnAfterRenderAsync creates the .NET object reference, copies isVisExp, loads selContact
 * if ExpanderChangedd is set, fills the action menu and clears notloaded after a delay. A valid
 * submit PUTs PageData to /UpdateStock. Editing a spare list opens SpareDDDialogs, and diagClosed
 * reloads all four lists and pushes them into the dropdown fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Syncfusion.Blazor.Notifications;
using mibetix.shared.ModelsCore;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Blazored.LocalStorage;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.SplitButtons;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Popups;
using System.Net.Http.Json;
using Syncfusion.Blazor.Buttons;
using System.Net.Http;
using Syncfusion.Blazor.DropDowns;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsAuthCore;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages;
public partial class InventorySpareFieldsPage : ComponentBase, IDisposable, IAsyncDisposable
{
    public String nameOfString = "";
    public string defVal = "";
    /// <summary>
    /// Created on first render in OnAfterRenderAsync and released by DisposeOld, DisposeAsync and
    /// Dispose; it stays null until that first render, which is why each release checks for null.
    /// </summary>
    DotNetObjectReference<InventorySpareFieldsPage> ObjectReference;
    private AlertDialog? AlertDialogs { get; set; }
    private SfDialog DialogObj { get; set; }
    private EditForm mainForm = null!;

    /// <summary>
    /// The model the form edits. It starts as an empty Stock and is replaced by setDataSources and
    /// clearDataSource. setMessageStore builds its field identifiers against this instance, so they
    /// follow whichever object is current.
    /// </summary>
    public Stock PageData { get; set; } = new Stock();
    public Stock pageDataEntity;

    public ValidationMessage<Stock> valMessage;
    private string ToastContent { get; set; } = "Succesfully Saved";
    private string ToastContentE { get; set; } = "Error Saving";

    [Inject] 
    private HttpService httpService { get; set; }
    private SfToast ToastObjE { get; set; } = null!;
    [Inject] 
    private HttpClient _httpClient { get; set; } = null!;

    /// <summary>
    /// Cascading parameters bound by name; each Name must match the name the ancestor cascades, or
    /// the property stays null.
    /// </summary>
    [CascadingParameter(Name = "renameFields")] 
    private List<RenameField> renameFields { get; set; }
    [CascadingParameter(Name = "regionalVocab")]
    private List<RegionalVocab> regionalVocab { get; set; }

    [Parameter]
    public bool isVisExp { get; set;}

    [CascadingParameter(Name = "configItems")] 
    private controlsConfigTemp ccT { get; set; }
    [CascadingParameter(Name = "layoutID")] 
    private string layoutID { get; set; }

    /// <summary>
    /// keypressH sets this to true when Enter is pressed.
    /// </summary>
    private bool avoidSaveOnEnter = false;
    private bool selDD;
    SfCheckBox<bool?> expanderCheckbox;
    /// <summary>
    /// The cascaded editing flag; OnParametersSetAsync copies it into _isEditing each time
    /// parameters are set.
    /// </summary>
    [CascadingParameter(Name = "_isEditing")] 
    private bool isEditing { get; set; }
    private bool _isEditing { get; set; }

    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

    public bool Checked { get; set; } = true;
    void OnChangeHandler(ChangeArgs<bool> arg)
    {
        StateHasChanged();
    }
    
    [Inject]
    public PermissionsMethodsClient permMethods { get; set; }

    [Inject]
    public  NavigationManager NavigationManager { get; set; }

    [Parameter]
    public string PanelGUID { get; set; }
    [Inject]
    public IJSRuntime JsRuntime { get; set; }

    public bool firstNameField { get; set; }

    /// <summary>
    /// Returns an attribute dictionary meant to be splatted onto inputs. Without the EditStock
    /// permission it holds disabled=true, so the inputs render disabled. With the permission it is
    /// empty and adds no attribute. permMethods.Permission must already be loaded when this runs.
    /// </summary>
    private Dictionary<string, object> DisableFormFunction()
    {
        Dictionary<string, object> disabledWhenEdit = new Dictionary<string, object>();
        if (!permMethods.Permission.EditStock)
            disabledWhenEdit.Add("disabled", true);
        return disabledWhenEdit;
    }



    [Parameter]
    public Action<bool> fieldUpdatedCasc { get; set; }
    /// <summary>
    /// Passes true to the parent's fieldUpdatedCasc whatever arg is. The parent must supply that
    /// delegate, since invoking a null delegate throws NullReferenceException.
    /// </summary>
    public void fieldUpdated(bool arg)
    {
        fieldUpdatedCasc(true);
    }


    [Parameter]
    public Action<bool, string> expanderChanged { get; set; }

    [Parameter]
    public Action<bool> tabRefresh { get; set; }

    [Parameter]
    public Action<bool> contactCreated { get; set; }

    /// <summary>
    /// Tells the EditContext that the named property of PageData changed, then raises a validation
    /// state change so messages re-render. The field notice comes first so that validators run on
    /// the new value before the refresh. A null fieldN does nothing.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
        if (fieldN != null)
        {
            var fieldIdentifier = new FieldIdentifier(PageData, fieldN);

            if (fieldIdentifier.FieldName != null && fieldIdentifier.Model != null)
            {
                args.NotifyFieldChanged(fieldIdentifier);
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

    /// <summary>
    /// Sets the auth token, then PUTs the whole PageData as JSON. ReferenceHandler.Preserve writes
    /// $id/$ref metadata so that shared or cyclic references in the Stock graph serialize. MaxDepth
    /// 128 caps nesting, and property names are matched case-sensitively.
    /// </summary>
    private async void HandleValidSubmit()
    {
        await httpService.setToken();
        var cT = new System.Threading.CancellationToken();
        var optionsy = new JsonSerializerOptions();
        optionsy.PropertyNameCaseInsensitive = false;
        optionsy.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
        optionsy.MaxDepth = 128;
        var respy = await _httpClient.PutAsJsonAsync<Stock>("/UpdateStock",PageData, optionsy,cT);
        // The server's answer is read as a bool on a success status. An error status or false
        // shows the error toast; a successful save shows nothing.
        var content = respy.IsSuccessStatusCode && await respy.Content.ReadFromJsonAsync<bool>(options: optionsy); 
        if (content == false)
        {
            await this.ToastObjE.ShowAsync();
        }
        
        Console.WriteLine("OnValidSubmit");
    }

    [Parameter]
    public bool ExpanderChangedd { get; set; } = false;


    [Parameter]
    public long selContact { get; set; } = 0;

    public async void diagClosedAlert(bool args)
    {
        this.StateHasChanged();
    }

    private async void HandleInValidSubmit()
    {
        Console.WriteLine("OnInvalidValidSubmit");
    }

    public bool isLookingUp = false;

    [CascadingParameter]
    private Task<AuthenticationState> authenticationStateTask { get; set; }
            /// <summary>
            /// Only the Enter key is handled here; other keys leave avoidSaveOnEnter unchanged.
            /// </summary>
            public async void keypressH(KeyboardEventArgs args)
    {
        if (args.Key is "Enter")
        {
            avoidSaveOnEnter = true;
        }
    }

    protected override async Task OnInitializedAsync()
    {

    }

    async Task loadActionList(){
        ActionItems.Add(
        new DropDownMenuItem()
        {
            Text = "Copy Company Address",
            
        });
    }

    public async void tabSelected()
    {

    }
    public async void tabSelectedReload()
    {

    }

    /// <summary>
    /// Fetches one Stock by id through the query string; id 42 gives /GetStockByIDAsync?stockID=42.
    /// GetFromJsonAsync throws on a non-success status, so a failed lookup ends in an exception
    /// rather than false. When the result differs from PageData under Stock's != operator,
    /// setDataSources loads the dropdowns and swaps the model. When no exception occurs, the result
    /// is true.
    /// </summary>
    public async Task<bool> setDataForPage(long selectedContactsid)
    {
        await httpService.setToken();
        var cT = new System.Threading.CancellationToken();
        var optionsy = new JsonSerializerOptions();
        optionsy.PropertyNameCaseInsensitive = false;
        optionsy.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
        optionsy.MaxDepth = 128;
        Stock selectedContact = await _httpClient.GetFromJsonAsync<Stock>("/GetStockByIDAsync?stockID="+selectedContactsid.ToString(),optionsy, cT);
        if (PageData != selectedContact)
        {
            await setDataSources(selectedContact);
        }
        return true;
    }
    /// <summary>
    /// Runs after every parameter update, so _isEditing always mirrors the latest cascaded
    /// isEditing.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        _isEditing = isEditing;
    }

    /// <summary>
    /// Order matters here: the dropdown sources are filled first, then PageData is assigned, and
    /// StateHasChanged renders both together. Dropdowns bound to the new record's values therefore
    /// already have their items.
    /// </summary>
    public async Task<bool> setDataSources(Stock selectedContacts)
    {
        await setDropdownSources();
        PageData = selectedContacts;
        StateHasChanged();
        return true;
    }

    /// <summary>
    /// Passes the current PageData. When called from setDataSources, that is still the record shown
    /// before the swap.
    /// </summary>
    public async Task<bool> setDropdownSources()
    {
        await setDropDowns(PageData);
        return true;
    }
    /// <summary>
    /// Replaces the model with a blank Stock. No re-render is requested here, so the caller must
    /// trigger one to see the empty form.
    /// </summary>
    public  void clearDataSource()
    {
        Stock selectedContact = new Stock();
        PageData = selectedContact;
    }




    /// <summary>
    /// Flips isVisEx on each change rather than reading args. When Checked has a value, the parent
    /// hears it together with PanelGUID; when Checked is null, isVisEx still flips but
    /// expanderChanged is not invoked. fieldUpdatedCasc(true) and a re-render follow in both cases.
    /// </summary>
    public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
    {
        isVisEx = !isVisEx;
        if (args.Checked != null)
        {
            expanderChanged.Invoke((bool)args.Checked, PanelGUID);
        }

        fieldUpdatedCasc(true);
        StateHasChanged();
    }

    public bool isVisEx { get; set; }

    public async void setFocused(bool args)
    {
    }

    public bool notloaded { get; set; } = true;

    /// <summary>
    /// All of the work runs on the first render only; later renders do nothing here.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);
            isVisEx = isVisExp;
            CanRenderDetails = true;
            Console.WriteLine("initcontdetails");
            if (ExpanderChangedd)
            {
                ExpanderChangedd = false;
                // ExpanderChangedd is reset before loading, so the selContact record is fetched
                // once per component instance.
                await setDataForPage(selContact);
            }

            await loadActionList();
            // notloaded stays true for at least 1.5 seconds after the first render, and the action
            // list has been loaded before it turns false.
            await Task.Delay(1500);
            notloaded = false;
            StateHasChanged();
        }
        
    }

    public bool CanRenderDetails = false;

    /// <summary>
    /// These stay null until setDropDowns receives a non-null response. editSpareNItem and
    /// diagClosed use them directly, so those calls expect the lists to have been loaded.
    /// </summary>
    public System.Collections.ObjectModel.ObservableCollection<SpareDropdownValues> SpareDropdownListItems1 { get; set; }
    public System.Collections.ObjectModel.ObservableCollection<SpareDropdownValues> SpareDropdownListItems2 { get; set; }
    public System.Collections.ObjectModel.ObservableCollection<SpareDropdownValues> SpareDropdownListItems3 { get; set; }
    public System.Collections.ObjectModel.ObservableCollection<SpareDropdownValues> SpareDropdownListItems4 { get; set; }


    /// <summary>
    /// The copies are created empty up front, so Clear and Add in setDropDowns and diagClosed work
    /// before any data arrives.
    /// </summary>
    public  System.Collections.ObjectModel.ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems1 { get; set; } = new System.Collections.ObjectModel.ObservableCollection<SpareDropdownValuesT>();
    public  System.Collections.ObjectModel.ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems2 { get; set; } = new System.Collections.ObjectModel.ObservableCollection<SpareDropdownValuesT>();
    public  System.Collections.ObjectModel.ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems3 { get; set; } = new System.Collections.ObjectModel.ObservableCollection<SpareDropdownValuesT>();
    public  System.Collections.ObjectModel.ObservableCollection<SpareDropdownValuesT> TSpareDropdownListItems4 { get; set; } = new System.Collections.ObjectModel.ObservableCollection<SpareDropdownValuesT>();
        
    /// <summary>
    /// SpareDDDialogs and spareDD1 to spareDD4 are component references that are only available
    /// once the page has rendered.
    /// </summary>
    private SpareDDDialog<SpareDropdownValues> SpareDDDialogs;

    /// <summary>
    /// The int value of the ItemTypeHolder member serves both as the group id given to the dialog
    /// and as the ParentID filter in setDropDowns. Each group's dialog and list therefore refer to
    /// the same set of values. args is not read.
    /// </summary>
    public void editSpare1Item(string args)
    {
        SpareDDDialogs.openDialog((int)ItemTypeHolder.SpareDropdownListItems1,SpareDropdownListItems1);
    }

    public void editSpare2Item(string args)
    {
        SpareDDDialogs.openDialog((int)ItemTypeHolder.SpareDropdownListItems2,SpareDropdownListItems2);
    }


    public void editSpare3Item(string args)
    {
        SpareDDDialogs.openDialog((int)ItemTypeHolder.SpareDropdownListItems3,SpareDropdownListItems3);
    }


    public void editSpare4Item(string args)
    {
        SpareDDDialogs.openDialog((int)ItemTypeHolder.SpareDropdownListItems4,SpareDropdownListItems4);
    }

    /// <summary>
    /// Runs after the edit dialog closes. It downloads the values again, rebuilds each
    /// SpareDropdownValuesT copy and hands it to its dropdown field through triggerBinding2, so all
    /// four dropdowns show the edited values.
    /// </summary>
    public async void diagClosed(bool args)
    {
        await setDropDowns(PageData);
        // setDropDowns has already filled this list, so clearing it here drops those entries
        // before the copy is rebuilt from the fresh source list.
        TSpareDropdownListItems1.Clear();
        foreach(var spv in SpareDropdownListItems1)
        {
            // Convert.ToInt32 narrows SpareDropdownValueID to int; a value that does not fit in an
            // int throws OverflowException and stops the rebuild part-way.
            TSpareDropdownListItems1.Add(new  SpareDropdownValuesT{Name= spv.Name,ParentID = spv.ParentID,SpareDropdownValueID = Convert.ToInt32(spv.SpareDropdownValueID),Value=spv.Value});
        }
        spareDD1.triggerBinding2(TSpareDropdownListItems1);

        TSpareDropdownListItems2.Clear();
        foreach(var spv in SpareDropdownListItems2)
        {
            TSpareDropdownListItems2.Add(new SpareDropdownValuesT{Name= spv.Name,ParentID = spv.ParentID,SpareDropdownValueID = Convert.ToInt32(spv.SpareDropdownValueID),Value=spv.Value});
        }
        spareDD2.triggerBinding2(TSpareDropdownListItems2);
        TSpareDropdownListItems3.Clear();
        foreach(var spv in SpareDropdownListItems3)
        {
            TSpareDropdownListItems3.Add(new SpareDropdownValuesT{Name= spv.Name,ParentID = spv.ParentID,SpareDropdownValueID = Convert.ToInt32(spv.SpareDropdownValueID),Value=spv.Value});
        }
        spareDD3.triggerBinding2(TSpareDropdownListItems3);
        TSpareDropdownListItems4.Clear();
        foreach(var spv in SpareDropdownListItems4)
        {
            TSpareDropdownListItems4.Add(new SpareDropdownValuesT{Name= spv.Name,ParentID = spv.ParentID,SpareDropdownValueID = Convert.ToInt32(spv.SpareDropdownValueID),Value=spv.Value});
        }
        spareDD4.triggerBinding2(TSpareDropdownListItems4);
        return;
    }



    /// <summary>
    /// Received from an ancestor, but setDropDowns overwrites it with the server's full list, and
    /// the dispose methods set it to null.
    /// </summary>
    [CascadingParameter(Name = "spareDropDowns")]
    IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }


    [Inject]
    public  ILocalStorageService localStorage { get; set; }
    private DropDownListField<SpareDropdownValuesT> spareDD1;
    private DropDownListField<SpareDropdownValuesT> spareDD2;
    private DropDownListField<SpareDropdownValuesT> spareDD3;
    private DropDownListField<SpareDropdownValuesT> spareDD4;

    /// <summary>
    /// Downloads every spare dropdown item and sorts them by ParentID. For example, an item whose
    /// ParentID equals (int)ItemTypeHolder.SpareDropdownListItems2 goes into
    /// SpareDropdownListItems2 and its copy. Items whose ParentID matches none of the four groups
    /// go into no list. The d argument is not read.
    /// </summary>
    public async Task setDropDowns(Stock d)
    {
        await httpService.setToken();
        var cT = new System.Threading.CancellationToken();
        var optionsy = new JsonSerializerOptions();
        optionsy.PropertyNameCaseInsensitive = false;
        optionsy.ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve;
        optionsy.MaxDepth = 128;

        _spareDropDownValues = await _httpClient.GetFromJsonAsync<List<SpareDropdownValues>>
                ("/GetAllSpareDropDownItemsTask", optionsy, cT);
        
        // A null response leaves all eight lists as they were.
        if(_spareDropDownValues != null)
        {
            SpareDropdownListItems1 = new System.Collections.ObjectModel.ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)ItemTypeHolder.SpareDropdownListItems1).ToList());
            // The copy is cleared in place rather than replaced, so any component already holding
            // this collection keeps the same instance.
            TSpareDropdownListItems1.Clear();
            
            foreach (var s in SpareDropdownListItems1)
            {
                TSpareDropdownListItems1.Add(new SpareDropdownValuesT { Name = s.Name, ParentID = s.ParentID, SpareDropdownValueID = Convert.ToInt32(s.SpareDropdownValueID), Value = s.Value } );
            }
            SpareDropdownListItems2 = new System.Collections.ObjectModel.ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)ItemTypeHolder.SpareDropdownListItems2).ToList());
            TSpareDropdownListItems2.Clear();
            
            foreach (var s in SpareDropdownListItems2)
            {
                TSpareDropdownListItems2.Add(new SpareDropdownValuesT { Name = s.Name, ParentID = s.ParentID, SpareDropdownValueID = Convert.ToInt32(s.SpareDropdownValueID), Value = s.Value } );
            }

            SpareDropdownListItems3 = new System.Collections.ObjectModel.ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)ItemTypeHolder.SpareDropdownListItems3).ToList());
            TSpareDropdownListItems3.Clear();

            foreach (var s in SpareDropdownListItems3)
            {
                TSpareDropdownListItems3.Add(new SpareDropdownValuesT { Name = s.Name, ParentID = s.ParentID, SpareDropdownValueID = Convert.ToInt32(s.SpareDropdownValueID), Value = s.Value } );
            }

            SpareDropdownListItems4 = new System.Collections.ObjectModel.ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == (int)ItemTypeHolder.SpareDropdownListItems4).ToList());
            TSpareDropdownListItems4.Clear();

            foreach (var s in SpareDropdownListItems4)
            {
                TSpareDropdownListItems4.Add(new SpareDropdownValuesT { Name = s.Name, ParentID = s.ParentID, SpareDropdownValueID = Convert.ToInt32(s.SpareDropdownValueID), Value = s.Value } );
            }

        }


    }

    /// <summary>
    /// Releases only the object reference and leaves the lists intact.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null) ObjectReference?.Dispose();
    }

    /// <summary>
    /// Performs the same steps as Dispose: empties the lists, drops the dropdown values and
    /// releases the object reference created on first render.
    /// </summary>
    public async ValueTask DisposeAsync()
    { 
        CustomersSuppliers.Clear();
        ActionItems.Clear();
        _spareDropDownValues = null!;
        if (ObjectReference != null) ObjectReference?.Dispose();
    }

    public async void Dispose()
    {
        CustomersSuppliers.Clear();
        ActionItems.Clear();
        _spareDropDownValues = null!;
        if (ObjectReference != null) ObjectReference?.Dispose();
    }



    #region "Customer Methods"

    /// <summary>
    /// Cleared by both dispose methods.
    /// </summary>
    public List<MiniCustomer> CustomersSuppliers { get; set; } = new List<MiniCustomer>();

    #endregion
}
