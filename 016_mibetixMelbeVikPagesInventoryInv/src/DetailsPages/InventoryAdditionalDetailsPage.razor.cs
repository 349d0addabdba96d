/*
 * Shows a modal dialog for editing the extra fields of one Stock item: three category dropdowns,
 * free-text tags, a customer-visibility flag, sizes, colour, brand, material and weight. A parent
 * calls openDialog, which loads the three category lists from the server, sets PageData, splits
 * its pipe-joined StockCategory into tag chips and shows the dialog. On a valid submit the chips
 * are joined back into StockCategory, PageData is sent by PUT to /UpdateStock, and a true reply
 * tells the parent through additionalDetailsCreated and hides the dialog. When the cascaded
 * isEditing flag is set, admins see label rename editors in place of the inputs. The category edit
 * dialogs enter the render tree only once requested, and their close callbacks refetch the lists
 * and rebind the dropdowns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Lists;
using Tewr.Blazor.FileReader;
using Microsoft.AspNetCore.Components.Forms;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.DropDowns;
using System.Net.Http.Json;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.UIComponents.Components.GenericControls.RenameField;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsEx;
using Microsoft.JSInterop.Infrastructure;
using System.Text.Json;
using Syncfusion.Blazor.Buttons;
using mibetix.shared.ModelsCore;

namespace mibetix.MelbeVik.Pages.Inventory.InventoryPages.DetailsPages
{  
     /// <summary>
     /// The UI is built by hand in BuildRenderTree, not from markup, so every visible element and
     /// its sequence number is set in the render methods at the end of this class.
     /// </summary>
     [Route("/Objects/InventoryPages/InventoryAdditionalDetailsPage")]
      public class InventoryAdditionalDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// setToken is awaited on this service before each server request in this component, so
        /// each call follows the same preparation step.
        /// </summary>
        [Inject] private HttpService httpService { get; set; }
        /// <summary>
        /// Every request here uses a relative path such as "/UpdateStock", which resolves against
        /// this client's base address.
        /// </summary>
        [Inject] private HttpClient _httpClient { get; set; }
         
         /// <summary>
         /// Passed unchanged to every field component and rename editor so they can show any
         /// renamed labels.
         /// </summary>
         [CascadingParameter(Name = "renameFields")]
        private List<mibetix.shared.ModelsCore.RenameField>? renameFields { get; set; }
          /// <summary>
          /// Handed on, like renameFields, to each field and rename editor this page renders.
          /// </summary>
          [CascadingParameter(Name = "regionalVocab")]
        private List<mibetix.shared.ModelsAuthCore.RegionalVocab>? regionalVocab { get; set; }
              
        /// <summary>
        /// Created on the first render and disposed by DisposeOld, Dispose and DisposeAsync.
        /// </summary>
        DotNetObjectReference<InventoryAdditionalDetailsPage>? ObjectReference;
         /// <summary>
         /// Each of the three lists is replaced by a new collection, not filled in place, whenever
         /// it is refetched; that is why the close handlers pass the new collection back to the
         /// dropdown through triggerBinding2.
         /// </summary>
         public ObservableCollection<StockCategory> _cats { get; set; } = new ObservableCollection<StockCategory>();
        public ObservableCollection<StockListCategory> _catslist { get; set; } = new ObservableCollection<StockListCategory>();
        public ObservableCollection<StockListSubCategory> _catssublist { get; set; } = new ObservableCollection<StockListSubCategory>();
        /// <summary>
        /// Copied into isVisEx once, on the first render; later changes to this parameter are not
        /// copied.
        /// </summary>
        [Parameter] public bool isVisExp { get; set; }
        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }
          [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }
          /// <summary>
          /// Mirrored into _isEditing by OnParametersSetAsync. When true, the form swaps its inputs
          /// for rename editors, shown to admins only.
          /// </summary>
          [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; } 
        /// <summary>
        /// These references are captured during rendering. A category edit dialog only exists after
        /// its render flag is set, so its reference stays null until editCategory, editListCategory
        /// or editListSubCategory has run.
        /// </summary>
        private BuildGroupsDDDialog<StockCategory> stockcategoryDialog;
        private GenericEditListDialog<StockListCategory> stocklistcategoryDialog;
        private DropDownListField<StockListCategory> invCatDD;
        private DropDownListField<StockListSubCategory> invsubCatDD;
        private GenericEditListDialog<StockListSubCategory> stocklistsubcategoryDialog;
        private DropDownListField<StockCategory> invBuildCatDD;
         /// <summary>
         /// Invoked with true after the server confirms a save. It is called without a null check,
         /// so the parent must supply it.
         /// </summary>
         [Parameter] public Action<bool>? additionalDetailsCreated { get; set; }
        /// <summary>
        /// Receives the checkbox state and PanelGUID so the parent can tell which panel changed.
        /// </summary>
        [Parameter] public Action<bool, string>? expanderChanged { get; set; } = null;
        [Parameter] public Action<bool>? tabRefresh { get; set; } = null;
        bool _isEditing { get; set; }     
         /// <summary>
         /// Sent along with the checkbox state through expanderChanged to identify this panel.
         /// </summary>
         [Parameter] public string PanelGUID { get; set; }
        bool _isEnterprise { get; set; }
         /// <summary>
         /// Reset to false on the first render if the parent passed true.
         /// </summary>
         [Parameter] public bool ExpanderChangedd { get; set; }
        /// <summary>
        /// While true, the form body shows a Skeleton in place of the fields; it is cleared 1.5
        /// seconds after the first render.
        /// </summary>
        public bool notloaded { get; set; } = true;
        bool _isHierarchy { get; set; }
         /// <summary>
         /// Permission.EditStock and isAdmin() decide whether the fieldset is disabled and whether
         /// rename editors appear.
         /// </summary>
         [Inject] public mibetix.shared.ModelsEx.PermissionsMethodsClient permMethods { get; set; }
        [Inject] public NavigationManager? NavigationManager { get; set; }
        /// <summary>
        /// Holds the parts of StockCategory split on '|' by the most recent openDialog call.
        /// </summary>
        public string[] invTags { get; set; }

        SfChip tagchip;
        public ValidationMessage<Stock>? valMessage = null;
        [Inject] public IJSRuntime JsRuntime { get; set; }
        [Parameter] public Action<bool>? contactCreated { get; set; }
        [Inject] public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }
        [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }
        /// <summary>
        /// Called by diaClose when the dialog's Closed event fires; it too has no null check, so
        /// the parent must set it.
        /// </summary>
        [Parameter] public Action<bool>? dialogClosed { get; set; } = null;
        public bool firstNameField { get; set; }
        public bool isVisEx { get; set; }
        /// <summary>
        /// Builds the attributes spread onto the form's fieldset. Without EditStock it adds
        /// disabled=true, and a disabled fieldset disables every form control inside it in HTML.
        /// With the permission the dictionary stays empty, so the attribute is left out entirely.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
           var DisabledProperty = new Dictionary<string, object>();

            if (!permMethods.Permission.EditStock)
            {
                DisabledProperty.Add("disabled", true);
            }
            

            return DisabledProperty;

        }
      /// <summary>
      /// Invoked by fieldUpdated and exvisCheckChanged; neither checks it for null.
      /// </summary>
      [Parameter] public Action<bool>? fieldUpdatedCasc { get; set; }

            /// <summary>
            /// Wired to each RenameFieldGen's updatedField callback. It ignores arg and always
            /// forwards true to the parent.
            /// </summary>
            public void fieldUpdated(bool arg)
            {
              
                    fieldUpdatedCasc.Invoke(true);
                
            }
        /// <summary>
        /// Only re-renders; the change arguments are not read.
        /// </summary>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
               StateHasChanged();
        }

         string textVal {  get; set; }
        /// <summary>
        /// Used as the blurredPassMS callback of every field component. It builds a FieldIdentifier
        /// on PageData for the property name given, then raises field-changed followed by
        /// validation-state-changed on the form's EditContext so the validator and messages update.
        /// For example, leaving the Colour box calls this with "colour" and PageData.colour is
        /// revalidated. A null field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier fieldIdentifier = new FieldIdentifier(PageData, fieldN);

                if (fieldIdentifier.FieldName != null && fieldIdentifier.Model != null)
                {
                    args.NotifyFieldChanged(fieldIdentifier);
                    args.NotifyValidationStateChanged();
                }
            }



            
        }
        /// <summary>
        /// Forwards the SfDialog Closed event to the parent; the event arguments are not used.
        /// </summary>
        public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
            {
                dialogClosed.Invoke(true);
            }


 
 


    private async void onRowUsersChange(int  args)
    {
  
        
    }
 



       

       
        public async void setFocusedJobTitles(bool args)
        {

        }
        public async void setFocusedRegions(bool args)
        {

        }
        public async void setFocusedStockTax(bool args)
        {

        }
        public  async void setFocusedStockCat(bool args)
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
         /// Callback of the AlertDialog; it only triggers a re-render.
         /// </summary>
         public async void diagClosedAlert(bool args)
        {
          
            StateHasChanged();

        }


        /// <summary>
        /// Entry point used by the parent to show the dialog for one stock item. The tag textbox
        /// and chips are cleared first so nothing carries over from the item shown before.
        /// setDataForPage is awaited before the chips are built because they come from the new
        /// PageData. Split keeps empty parts, so "Red||Blue" yields three chips, one of them empty,
        /// while "Red|Blue" yields Red and Blue. DialogObj is captured on the first render, so this
        /// must not run before the component has rendered once.
        /// </summary>
        public async void openDialog(Stock ro)
        {

            TextboxValue = string.Empty;
            if (ChipItemCollection != null)
            {
                ChipItemCollection.Clear();
            }

            await setDataForPage(ro);
            if (PageData.StockCategory != null && PageData.StockCategory != "")
            {
                invTags = PageData.StockCategory.Split('|');
                foreach (var ele in invTags)
                {


                    Chip tem = new Chip();
                    tem.Text = ele;
                    tem.Value = ele;
                    ChipItemCollection.Add(tem);

                }
            }


            await DialogObj.ShowAsync();

           
        }
           /// <summary>
           /// Bound two-way to the tag input box; onToggleClick reads it to make a new chip.
           /// </summary>
           private string TextboxValue = string.Empty;

                /// <summary>
                /// Adds the typed text as a chip when it is not empty. The box is not cleared and
                /// duplicates are not filtered, so clicking twice adds the same tag twice, and both
                /// copies are saved.
                /// </summary>
                public async void onToggleClick()
           {

               if (TextboxValue.Length > 0)
               {
                   Chip tem = new Chip();
                   tem.Text = TextboxValue;
                   tem.Value = TextboxValue;
                   ChipItemCollection.Add(tem);
               }
           }

           /// <summary>
           /// Holds the tags while the dialog is open. RenderTagEditor draws one chip per entry in
           /// list order, and HandleValidSubmit joins them into StockCategory.
           /// </summary>
           private List<Chip> ChipItemCollection = new List<Chip>();

                /// <summary>
                /// Removes by the index the chip component reports. This matches the list position
                /// because the chips are rendered by walking ChipItemCollection in order.
                /// </summary>
                public async void delChip(ChipEventArgs args)
                {

                    int removeIndex = args.Index;

                    ChipItemCollection.RemoveAt(removeIndex);


                }
                private bool avoidSaveOnEnter = false;

                /// <summary>
                /// Runs only after the EditForm validator passes. It shows the spinner, writes the
                /// tags into PageData, sends PageData to the server and, on success, notifies the
                /// parent and hides the dialog.
                /// </summary>
                private async void HandleValidSubmit()
                {
                    if (SpinnerObj != null)
                    {

                        await this.SpinnerObj.ShowAsync();
                    }


                    // Joining adds a '|' after each tag and TrimEnd strips the trailing ones:
                    // chips Red and Blue give "Red|Blue|" and then "Red|Blue". TrimEnd removes
                    // every trailing '|', so a last tag that itself ends in '|' loses it. With no
                    // chips, StockCategory is set to an empty string.
                    if (ChipItemCollection != null  && ChipItemCollection.Count > 0)
                    {
                        string _cat = "";
                        foreach (Chip ele in ChipItemCollection)
                        {


                            _cat = _cat + ele.Text + "|";

                        }
                        PageData.StockCategory = _cat.TrimEnd('|');
                    }
                    else
                    {
                        PageData.StockCategory = "";
                    }



                await httpService.setToken();


                // A default CancellationToken can never be cancelled, so the request runs until
                // the server replies or the client gives up.
                var cancellationToken = new CancellationToken();
                // Preserve reference handling writes and reads $id/$ref metadata, so shared or
                // circular object references in PageData survive the trip. Property names are
                // matched case-sensitively. The same options are used to read the bool reply
                // below.
                var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                   
                    var res = await _httpClient.PutAsJsonAsync("/UpdateStock", PageData, options, cancellationToken);

              
                
                // The server answers with a JSON bool. False shows the error toast and stops, so
                // the parent is not told of a save and the dialog stays open with the edits.
                if (!await res.Content.ReadFromJsonAsync<bool>(options))
                 {
                
                    await ToastObjE.ShowAsync();
                    if (SpinnerObj != null)
                    {
                        await this.SpinnerObj.HideAsync();
                    }
                    return;
                }




                // The parent is told before the spinner and dialog are hidden, so its handler runs
                // while the dialog is still on screen.
                this.additionalDetailsCreated.Invoke(true);
                if (SpinnerObj != null)
                {
                    await this.SpinnerObj.HideAsync();
                }
                    await DialogObj.HideAsync();
                    Console.WriteLine("OnValidSubmit");
                }

                /// <summary>
                /// Only logs. The dialog stays open and the ValidationSummary shows the failing
                /// fields.
                /// </summary>
                private async void  HandleInValidSubmit()
                {

                    Console.WriteLine("OnInvalidValidSubmit");
                }

                 /// <summary>
                 /// Attached as onkeypress to the EditForm, so it sees Enter pressed in any input
                 /// inside the form and sets avoidSaveOnEnter.
                 /// </summary>
                 public async void keypressH(KeyboardEventArgs args)
                {
                    if (args.Key == "Enter")
                    {
                        avoidSaveOnEnter = true;
                    }
                }

        protected async override Task OnInitializedAsync()
        {
           
        }

        

        /// <summary>
        /// Only triggers a re-render; it is awaited once from the first render.
        /// </summary>
        private async Task loadActionList()
        {
          
            StateHasChanged();

        }

        public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {
  



        }
        public async void tabSelected()
        {
            
        }

        public async void tabSelectedReload()
        {

        }

        

        /// <summary>
        /// Compares by reference: passing the same Stock instance already held in PageData skips
        /// both the list refetch and the reassignment. The result is always true.
        /// </summary>
        public async Task<bool> setDataForPage(Stock selectedInventory)
        {
            if (PageData != selectedInventory)
            {
                await setDataSources(selectedInventory);
              
            }

            return true;

        }



      
        /// <summary>
        /// Runs each time parameters or cascaded values arrive, so switching the ancestor's edit
        /// mode changes the form on the next render.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            this._isEditing = this.isEditing;


           

        }

        /// <summary>
        /// The dropdown lists are loaded before PageData is replaced, so the re-render that follows
        /// has both the options and the selected values.
        /// </summary>
        public async Task<bool> setDataSources(Stock selectedContacts)

        {
            await setDropdownSources();

            PageData = selectedContacts;

            StateHasChanged();
            return true;


        }

      
       /// <summary>
       /// The three lists are fetched one after another. GetFromJsonAsync throws on a non-success
       /// status, so a failure stops the chain and leaves the remaining lists unchanged.
       /// </summary>
       public async Task<bool> setDropdownSources()
        {
            await setCategories();
            await setListCategories();
            await setListSubCategories();



            return true;

        }

      
     

         /// <summary>
         /// isVisEx is flipped whatever the arguments say. The parent's expanderChanged is called
         /// only when Checked has a value, so an indeterminate (null) state is not passed on, while
         /// fieldUpdatedCasc is always called.
         /// </summary>
         public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args) 
         {
            isVisEx = (!this.isVisEx);
            if (args.Checked != null)
            {
                this.expanderChanged.Invoke((bool)args.Checked, this.PanelGUID);
            }
            this.fieldUpdatedCasc.Invoke(true);
                  StateHasChanged();
        }
          /// <summary>
          /// Once set, this flag is never cleared, so the builders' group dialog stays in the
          /// render tree and later calls reuse it.
          /// </summary>
          public bool rendercat = false;

        /// <summary>
        /// Sets the flag and re-renders so that BuildGroupsDDDialog is created and its reference
        /// captured. Outside Android and iOS it then waits one second before opening; on those two
        /// platforms it opens right after the render. It passes 1 and the current _cats list to
        /// openDialog.
        /// </summary>
        public async void editCategory(string args)
        {
            rendercat = true;
            await this.InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() )
            {
               await Task.Delay(1000);
            }


            stockcategoryDialog.openDialog(1,this._cats);
 
          
           StateHasChanged();
        }
        public bool renderlistcat = false;
        /// <summary>
        /// Same sequence as editCategory for the list category dialog: set the flag, render, wait
        /// one second except on Android and iOS, then open it with _catslist.
        /// </summary>
        public async void editListCategory(string args)
        {
            renderlistcat = true;
            await this.InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() )
            {
               await Task.Delay(1000);
            }
            stocklistcategoryDialog.openDialog(1,this._catslist);
            StateHasChanged();
        }
        public bool renderlistsubcat = false;
        /// <summary>
        /// Same sequence for the sub category dialog, opened with _catssublist.
        /// </summary>
        public async void editListSubCategory(string args)
        {
            renderlistsubcat = true;
            await this.InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() )
            {
               await Task.Delay(1000);
            }
            stocklistsubcategoryDialog.openDialog(1, this._catssublist);
            StateHasChanged();
        }

        /// <summary>
        /// Only the first render does work here. After the set-up and loadActionList it waits 1.5
        /// seconds, clears notloaded and re-renders, which replaces the Skeleton with the real
        /// fields. Later renders skip all of this.
        /// </summary>
        protected async override Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
           
               
                ObjectReference = DotNetObjectReference.Create(this);
                isVisEx  = isVisExp;
                CanRenderDetails = true;
                Console.WriteLine("initcontdetails");
                if (this.ExpanderChangedd == true)
                {
                    this.ExpanderChangedd = false;
                }
               
                 
                
             await loadActionList();
             await Task.Delay(1500);
             notloaded = false;
             StateHasChanged();


            }
        }
      




        public async void setFocused(bool args)
        {

        }



       

        

        /// <summary>
        /// Captured once the dialog is first rendered; openDialog and HandleValidSubmit rely on it
        /// being set.
        /// </summary>
        private SfDialog? DialogObj;
        /// <summary>
        /// The error toast, shown when the server replies false to a save; its content is
        /// ToastContentE.
        /// </summary>
        private SfToast ToastObjE;
        private AlertDialog AlertDialogs;
        public bool CanRenderDetails = false;
        /// <summary>
        /// Lives inside the dialog body and is captured when that body renders, which is why the
        /// submit path checks it for null.
        /// </summary>
        SfSpinner SpinnerObj;
        private EditForm mainForm;

     
        SfCheckBox<bool?> expanderCheckbox;
        string ToastContent { get; set; } = "Succesfully Saved";
        /// <summary>
        /// Text of the error toast built in BuildRenderTree.
        /// </summary>
        string ToastContentE { get; set; } = "Error Saving";
        [Parameter] public long selContact { get; set; }
         /// <summary>
         /// Runs when the builders' group dialog closes. The list is refetched so the dialog's
         /// changes show up. Because setCategories replaces the collection, the new one must be
         /// handed to the dropdown through triggerBinding2. Only this dropdown also calls
         /// refreshDataSource.
         /// </summary>
         public async void stockcategoryDialogClosed(bool args) 
        {

            await this.setCategories();
            this.invBuildCatDD.triggerBinding2(_cats);
            this.invBuildCatDD.refreshDataSource();
           StateHasChanged();
        }
         /// <summary>
         /// Same refetch and rebind for the list category dropdown after its edit dialog closes.
         /// </summary>
         public async void stocklistcategoryDialogClosed(bool args) 
        {

            await this.setListCategories();
            this.invCatDD.triggerBinding2(_catslist);
           StateHasChanged();
        }
         /// <summary>
         /// Same refetch and rebind for the sub category dropdown after its edit dialog closes.
         /// </summary>
         public async void stocklistsubcategoryDialogClosed(bool args) 
        {

            await this.setListSubCategories();
            this.invsubCatDD.triggerBinding2(_catssublist);
           StateHasChanged();
        }

        public Stock pageDataEntity;
        /// <summary>
        /// The EditForm model. setDataSources replaces it, every field's change callback writes
        /// into it, and HandleValidSubmit sends it as it stands.
        /// </summary>
        public Stock PageData { get; set; } = new Stock();
        /// <summary>
        /// Cleared on dispose together with the three category lists.
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public bool Checked { get; set; } = true;
        private string target { get; set; } = "#containerSpin";


        /// <summary>
        /// Fetches the builders' groups and wraps them in a new collection. A JSON null reply
        /// leaves res null, and the collection constructor then throws.
        /// </summary>
        public async Task setCategories()

        {

            await httpService.setToken();
            var cancellationToken = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var res = await _httpClient.GetFromJsonAsync<List<StockCategory>>("/GetStockCategory", options,cancellationToken);
            this._cats = new ObservableCollection<StockCategory>(res);
        }
                /// <summary>
                /// Same pattern as setCategories for the list categories endpoint, replacing
                /// _catslist.
                /// </summary>
                public async Task setListCategories()

        {

            await httpService.setToken();
            var cancellationToken = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var res = await _httpClient.GetFromJsonAsync<List<StockListCategory>>("/GetStockListCategory",options, cancellationToken);
            this._catslist = new ObservableCollection<StockListCategory>(res);
        }
                   /// <summary>
                   /// Same pattern for the sub category endpoint, replacing _catssublist.
                   /// </summary>
                   public async Task setListSubCategories()

        {

            await httpService.setToken();
            var cancellationToken = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var res = await _httpClient.GetFromJsonAsync<List<StockListSubCategory>>("/GetStockListSubCategoryS",options, cancellationToken);
            this._catssublist = new ObservableCollection<StockListSubCategory>(res);
        }

             public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();
        public string defVal  = "";
        public string nameOfString = "";
        public bool isLookingUp = false;
        private bool selDD = false;
        private int?[] selectVals;
        /// <summary>
        /// Rebuilds PageData.HierarchyCompanyLookup from the selected hierarchy IDs. Outside
        /// Android and iOS it first waits two seconds with the spinner shown. A null array leaves
        /// an empty collection. For each ID it fetches the definition and links it to the stock
        /// item, skipping definition IDs already added: [4, 4, 7] gives two entries. A null element
        /// in the array throws when converted to int in the loop.
        /// </summary>
        public async void hierarchySet(int?[] args) 
        {
            await SpinnerObj.ShowAsync();
             if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() )
            {
                await Task.Delay(2000);
            }
            

                
                if (args == null)
                {
                    this.PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
                    
                }
                else
                {

                    this.PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
                
                foreach (int HCLID in args)

                    {
                    await httpService.setToken();
                    var cancellationToken = new CancellationToken();
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // One request per selected ID, made one after another; each request is
                    // preceded by setToken.
                    var TEMPHierarchy = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID).ToString(), options, cancellationToken);
                    
                        HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();
                        if (PageData.GetType() == typeof(Stock))
                        {
                            HCL.StockID = PageData.StockID;
                            HCL.CompanyHierarchyDefinitionsID = TEMPHierarchy.HierarchyDefinitionID;
                        }
                        if (!this.PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID))
                        {
                            this.PageData.HierarchyCompanyLookup.Add(HCL);
                        }

                    }

                }

       

            await SpinnerObj.HideAsync();
        }

        /// <summary>
        /// Disposes the .NET object reference but leaves the field set to it.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Sequence numbers are fixed per position so the renderer can match frames between
        /// renders. Each conditional block keeps its own numbers, so turning on a dialog flag does
        /// not shift the others. The order is: error toast, category dialogs once requested, alert
        /// dialog, the main dialog inside its target div, then a style block.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A 1.5 second timeout toast with close button and progress bar; it is only shown from
            // the failed-save path.
            builder.OpenComponent<SfToast>(0);
            builder.AddAttribute(1, "Title", "Info");
            builder.AddAttribute(2, "CssClass", "ToastTopE");
            builder.AddAttribute(3, "Timeout", 1500);
            builder.AddAttribute(4, "ShowCloseButton", true);
            builder.AddAttribute(5, "ShowProgressBar", true);
            builder.AddAttribute(6, "Icon", "e-meeting");
            builder.AddAttribute(7, "Content", ToastContentE);
            builder.AddAttribute(8, "ChildContent", new RenderFragment(RenderToastSettings));
            builder.AddComponentReferenceCapture(9, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            if (rendercat)
            {
                builder.OpenComponent<BuildGroupsDDDialog<StockCategory>>(10);
                builder.AddAttribute(11, "dialogClosed", new Action<bool>(stockcategoryDialogClosed));
                builder.AddComponentReferenceCapture(12, value => stockcategoryDialog = (BuildGroupsDDDialog<StockCategory>)value);
                builder.CloseComponent();
            }
            if (renderlistcat)
            {
                builder.OpenComponent<GenericEditListDialog<StockListCategory>>(13);
                builder.AddAttribute(14, "dialogClosed", new Action<bool>(stocklistcategoryDialogClosed));
                builder.AddComponentReferenceCapture(15, value => stocklistcategoryDialog = (GenericEditListDialog<StockListCategory>)value);
                builder.CloseComponent();
            }
            if (renderlistsubcat)
            {
                builder.OpenComponent<GenericEditListDialog<StockListSubCategory>>(16);
                builder.AddAttribute(17, "dialogClosed", new Action<bool>(stocklistsubcategoryDialogClosed));
                builder.AddComponentReferenceCapture(18, value => stocklistsubcategoryDialog = (GenericEditListDialog<StockListSubCategory>)value);
                builder.CloseComponent();
            }

            builder.OpenComponent<AlertDialog>(19);
            builder.AddAttribute(20, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(21, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "id", "targetInventoryAdditionalDetailsPage");
            // Starts hidden (Visible false) and modal; openDialog shows it and a successful save
            // hides it.
            builder.OpenComponent<SfDialog>(24);
            builder.AddAttribute(25, "ZIndex", 999d);
            builder.AddAttribute(26, "Width", "600px");
            builder.AddAttribute(27, "Height", "100%");
            builder.AddAttribute(28, "Visible", false);
            builder.AddAttribute(29, "IsModal", true);
            builder.AddAttribute(30, "AllowDragging", false);
            builder.AddAttribute(31, "ShowCloseIcon", true);
            builder.AddAttribute(32, "ChildContent", new RenderFragment(RenderDialogContent));
            builder.AddComponentReferenceCapture(33, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            // Page-wide rules, including the orange-red background for the ToastTopE error toast
            // and the translucent overlaybg used by the spinner.
            builder.AddMarkupContent(34, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassInvAddD {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    .overlaybg {\n        background-color: #42424255 !important;\n        height: 110%;\n    }\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        /// <summary>
        /// Gives the toast fade-in and fade-out effects and places it on the right.
        /// </summary>
        private void RenderToastSettings(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ToastAnimationSettings>(0);
            builder.AddAttribute(1, "ChildContent", new RenderFragment(animation =>
            {
                animation.OpenComponent<ToastShowAnimationSettings>(2);
                animation.AddAttribute(3, "Effect", ToastEffect.FadeIn);
                animation.CloseComponent();
                animation.OpenComponent<ToastHideAnimationSettings>(4);
                animation.AddAttribute(5, "Effect", ToastEffect.FadeOut);
                animation.CloseComponent();
            }));
            builder.CloseComponent();
            builder.OpenComponent<ToastPosition>(6);
            builder.AddAttribute(7, "X", "Right");
            builder.CloseComponent();
        }

        /// <summary>
        /// Wires the Closed event to diaClose, sets the "Misc Details" header, renders the body as
        /// the content and centres the dialog.
        /// </summary>
        private void RenderDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogEvents>(0);
            builder.AddAttribute(1, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, diaClose));
            builder.CloseComponent();
            builder.OpenComponent<DialogTemplates>(2);
            builder.AddAttribute(3, "Header", new RenderFragment(header =>
                header.AddMarkupContent(4, "<div style=\"text-align: left;font-weight:350;\">Misc Details</div>")));
            builder.AddAttribute(5, "Content", new RenderFragment(RenderDialogBody));
            builder.CloseComponent();
            builder.OpenComponent<DialogPositionData>(6);
            builder.AddAttribute(7, "X", "center");
            builder.AddAttribute(8, "Y", "center");
            builder.CloseComponent();
        }

        /// <summary>
        /// A spinner overlay sits above the form so saves and hierarchy lookups can cover it. The
        /// EditForm binds to PageData, and its child content ignores the passed EditContext and
        /// renders RenderFormBody.
        /// </summary>
        private void RenderDialogBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfSpinner>(0);
            builder.AddAttribute(1, "Size", "80");
            builder.AddAttribute(2, "CssClass", "e-spin-overlay  overlaybg");
            builder.AddAttribute(3, "ZIndex", "1500");
            builder.AddAttribute(4, "ChildContent", new RenderFragment(spinner =>
            {
                spinner.OpenComponent<SpinnerTemplates>(5);
                spinner.AddAttribute(6, "Template", new RenderFragment(template =>
                {
                    template.OpenComponent<CubeLoader>(7);
                    template.CloseComponent();
                }));
                spinner.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(8, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            builder.OpenComponent<EditForm>(9);
            builder.AddAttribute(10, "Model", PageData);
            builder.AddAttribute(11, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
            builder.AddAttribute(12, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
            builder.AddAttribute(13, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
            builder.AddAttribute(14, "ChildContent", new RenderFragment<EditContext>(context => RenderFormBody));
            builder.AddComponentReferenceCapture(15, value => mainForm = (EditForm)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Everything is wrapped in the fieldset from DisableFormFunction, so one attribute can
        /// disable all inputs. Most fields show an input outside edit mode and a rename editor for
        /// admins in edit mode; non-admins in edit mode see nothing for those fields.
        /// </summary>
        private void RenderFormBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "fieldset");
            builder.AddMultipleAttributes(1, DisableFormFunction());
            builder.OpenComponent<FluentValidator>(2);
            builder.CloseComponent();

            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(3);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "container-fluid");

                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "row mt-2");
                builder.OpenComponent<SfAccordion>(8);
                builder.AddAttribute(9, "LoadOnDemand", false);
                builder.AddAttribute(10, "ChildContent", new RenderFragment(RenderAccordionItems));
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "row mt-3");
                // Disallow Mobile only ever appears as a rename editor, for admins in edit mode;
                // no input for it is rendered.
                if (_isEditing && permMethods.isAdmin())
                {
                    RenderRenameField(builder, 13, "Disallow Mobile", "DisallowMobile");
                }
                if (!_isEditing)
                {
                    builder.OpenComponent<CheckBoxField>(14);
                    builder.AddAttribute(15, "entityType", PageData.GetType());
                    builder.AddAttribute(16, "regionalVocab", regionalVocab);
                    builder.AddAttribute(17, "Disabled", permMethods.Permission.EditStock);
                    builder.AddAttribute(18, "renameFields", renameFields);
                    builder.AddAttribute(19, "nameOfString", "IsCustomerOnly");
                    builder.AddAttribute(20, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                    builder.AddAttribute(21, "defaultNameOfString", "Customers cannot see item");
                    builder.AddAttribute(22, "CustomCheckBoxValue", PageData.IsCustomerOnly);
                    // Each change callback writes straight back into PageData, so the model sent
                    // on save already holds the user's edits.
                    builder.AddAttribute(23, "CustomCheckBoxValueChanged", EventCallback.Factory.Create<bool?>(this, value => { PageData.IsCustomerOnly = value; }));
                    builder.CloseComponent();
                }
                else if (permMethods.isAdmin())
                {
                    RenderRenameField(builder, 24, "Customers cannot see item", "IsCustomerOnly");
                }
                builder.CloseElement();

                builder.OpenElement(25, "div");
                builder.AddAttribute(26, "class", "row mt-3");
                if (!_isEditing)
                {
                    // ERP number is shown read-only and disabled, so users can see it but not
                    // change it here.
                    builder.OpenComponent<TextboxField>(27);
                    builder.AddAttribute(28, "entityType", PageData.GetType());
                    builder.AddAttribute(29, "isReadOnly", true);
                    builder.AddAttribute(30, "Disabled", true);
                    builder.AddAttribute(31, "regionalVocab", regionalVocab);
                    builder.AddAttribute(32, "floatType", Syncfusion.Blazor.Inputs.FloatLabelType.Never);
                    builder.AddAttribute(33, "renameFields", renameFields);
                    builder.AddAttribute(34, "nameOfString", "ERPStockNumber");
                    builder.AddAttribute(35, "defaultNameOfString", "ERP Ref (Read-only).");
                    builder.AddAttribute(36, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                    builder.AddAttribute(37, "CustomTextValue", PageData.ERPStockNumber);
                    builder.AddAttribute(38, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, value => { PageData.ERPStockNumber = value; }));
                    builder.CloseComponent();
                }
                else if (permMethods.isAdmin())
                {
                    RenderRenameField(builder, 39, "Accounts software No.", "ERPStockNumber");
                }
                if (!_isEditing)
                {
                    RenderTagEditor(builder, 40);
                }
                else if (permMethods.isAdmin())
                {
                    RenderRenameField(builder, 41, "Tag", "StockCategory");
                }
                builder.CloseElement();

                // The coverage row appears only when DimensionMeasure has a value, and in edit
                // mode the row is empty because no rename editor is added for it.
                if (PageData.DimensionMeasure.HasValue)
                {
                    builder.OpenElement(42, "div");
                    builder.AddAttribute(43, "class", "row mt-3");
                    if (!_isEditing)
                    {
                        RenderNumericField(builder, 44, "coverage", "Coverage", PageData.coverage, value => { PageData.coverage = value; }, "Coverage to apply to this inventory item");
                    }
                    builder.CloseElement();
                }

                builder.OpenElement(45, "div");
                builder.AddAttribute(46, "class", "row mt-3");
                if (!_isEditing)
                {
                    RenderNumericField(builder, 47, "itemWidth", "Item Width", PageData.itemWidth, value => { PageData.itemWidth = value; });
                }
                if (!_isEditing)
                {
                    RenderNumericField(builder, 48, "itemHeight", "Item Height", PageData.itemHeight, value => { PageData.itemHeight = value; });
                }
                builder.CloseElement();

                builder.OpenElement(49, "div");
                builder.AddAttribute(50, "class", "row mt-3");
                if (!_isEditing)
                {
                    RenderNumericField(builder, 51, "itemDepth", "Item Depth", PageData.itemDepth, value => { PageData.itemDepth = value; });
                }
                builder.CloseElement();

                builder.OpenElement(52, "div");
                builder.AddAttribute(53, "class", "row mt-3");
                if (!_isEditing)
                {
                    RenderNumericField(builder, 54, "packageWidth", "Package Width", PageData.packageWidth, value => { PageData.packageWidth = value; });
                }
                if (!_isEditing)
                {
                    RenderNumericField(builder, 55, "packageHeight", "Package Height", PageData.packageHeight, value => { PageData.packageHeight = value; });
                }
                builder.CloseElement();

                builder.OpenElement(56, "div");
                builder.AddAttribute(57, "class", "row mt-3");
                if (!_isEditing)
                {
                    RenderNumericField(builder, 58, "packageDepth", "Package Depth", PageData.packageDepth, value => { PageData.packageDepth = value; });
                }
                builder.CloseElement();

                builder.OpenElement(59, "div");
                builder.AddAttribute(60, "class", "row mt-3");
                if (!_isEditing)
                {
                    RenderTextField(builder, 61, "colour", "Colour", PageData.colour, value => { PageData.colour = value; });
                }
                if (!_isEditing)
                {
                    RenderTextField(builder, 62, "brand", "Brand", PageData.brand, value => { PageData.brand = value; });
                }
                builder.CloseElement();

                builder.OpenElement(63, "div");
                builder.AddAttribute(64, "class", "row mt-3");
                if (!_isEditing)
                {
                    RenderTextField(builder, 65, "material", "Material", PageData.material, value => { PageData.material = value; });
                }
                if (!_isEditing)
                {
                    RenderNumericField(builder, 66, "Weight", "Weight", PageData.Weight, value => { PageData.Weight = value; });
                }
                builder.CloseElement();

                builder.CloseElement();
            }

            // The summary and Save button appear only outside edit mode. The button's submit type
            // makes the EditForm validate and then call HandleValidSubmit or HandleInValidSubmit.
            if (!_isEditing)
            {
                builder.OpenComponent<ValidationSummary>(67);
                builder.CloseComponent();
                builder.AddMarkupContent(68, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
            }
            builder.CloseElement();
        }

        /// <summary>
        /// One accordion item titled Categories. LoadOnDemand is set false at the accordion, so its
        /// content is rendered with the accordion rather than on first expand.
        /// </summary>
        private void RenderAccordionItems(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AccordionItems>(0);
            builder.AddAttribute(1, "ChildContent", new RenderFragment(items =>
            {
                items.OpenComponent<AccordionEvents>(2);
                items.CloseComponent();
                items.OpenComponent<AccordionItem>(3);
                items.AddAttribute(4, "HeaderTemplate", new RenderFragment(header =>
                    header.AddMarkupContent(5, "<div style=\"color: white\">Categories</div>")));
                items.AddAttribute(6, "ContentTemplate", new RenderFragment(RenderCategoryFields));
                items.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Three dropdowns, each bound to its own PageData ID property and list, whose editCalled
        /// callback opens the matching edit dialog. References are captured so the close handlers
        /// can rebind the new lists.
        /// </summary>
        private void RenderCategoryFields(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row mt-3 ml-1");
            if (!_isEditing)
            {
                builder.OpenComponent<DropDownListField<StockListCategory>>(2);
                builder.AddAttribute(3, "entityType", PageData.GetType());
                builder.AddAttribute(4, "showClear", true);
                builder.AddAttribute(5, "Disabled", permMethods.Permission.EditStock);
                builder.AddAttribute(6, "regionalVocab", regionalVocab);
                builder.AddAttribute(7, "renameFields", renameFields);
                builder.AddAttribute(8, "editCalled", new Action<string>(editListCategory));
                builder.AddAttribute(9, "nameOfString", "StockListCategoryID");
                builder.AddAttribute(10, "DataSource", _catslist);
                builder.AddAttribute(11, "itemText", "Name");
                builder.AddAttribute(12, "itemValue", "StockCategoryID");
                builder.AddAttribute(13, "focussedPassMS", new Action<bool>(setFocusedStockCat));
                builder.AddAttribute(14, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddAttribute(15, "defaultNameOfString", "Category");
                builder.AddAttribute(16, "CustomDropDownValue", PageData.StockListCategoryID);
                builder.AddAttribute(17, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, value => { PageData.StockListCategoryID = value; }));
                builder.AddComponentReferenceCapture(18, value => invCatDD = (DropDownListField<StockListCategory>)value);
                builder.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                RenderRenameField(builder, 19, "Category", "StockListCategoryID");
            }
            if (!_isEditing)
            {
                builder.OpenComponent<DropDownListField<StockListSubCategory>>(20);
                builder.AddAttribute(21, "entityType", PageData.GetType());
                builder.AddAttribute(22, "showClear", true);
                builder.AddAttribute(23, "Disabled", permMethods.Permission.EditStock);
                builder.AddAttribute(24, "regionalVocab", regionalVocab);
                builder.AddAttribute(25, "renameFields", renameFields);
                builder.AddAttribute(26, "editCalled", new Action<string>(editListSubCategory));
                builder.AddAttribute(27, "nameOfString", "StockListSubCategoryID");
                builder.AddAttribute(28, "DataSource", _catssublist);
                builder.AddAttribute(29, "itemText", "Name");
                builder.AddAttribute(30, "itemValue", "StockCategoryID");
                builder.AddAttribute(31, "focussedPassMS", new Action<bool>(setFocusedStockCat));
                builder.AddAttribute(32, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddAttribute(33, "defaultNameOfString", "Sub Category");
                builder.AddAttribute(34, "CustomDropDownValue", PageData.StockListSubCategoryID);
                builder.AddAttribute(35, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, value => { PageData.StockListSubCategoryID = value; }));
                builder.AddComponentReferenceCapture(36, value => invsubCatDD = (DropDownListField<StockListSubCategory>)value);
                builder.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                RenderRenameField(builder, 37, "Sub Category", "StockListSubCategory");
            }
            builder.CloseElement();

            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "row mt-3 ml-1");
            if (!_isEditing)
            {
                builder.OpenComponent<DropDownListField<StockCategory>>(40);
                builder.AddAttribute(41, "entityType", PageData.GetType());
                builder.AddAttribute(42, "showClear", true);
                builder.AddAttribute(43, "Disabled", permMethods.Permission.EditStock);
                builder.AddAttribute(44, "isAllowFiltering", true);
                builder.AddAttribute(45, "regionalVocab", regionalVocab);
                builder.AddAttribute(46, "renameFields", renameFields);
                builder.AddAttribute(47, "editCalled", new Action<string>(editCategory));
                builder.AddAttribute(48, "nameOfString", "StockCategoryID");
                builder.AddAttribute(49, "DataSource", _cats);
                builder.AddAttribute(50, "itemText", "Name");
                builder.AddAttribute(51, "itemValue", "StockCategoryID");
                builder.AddAttribute(52, "focussedPassMS", new Action<bool>(setFocusedStockCat));
                builder.AddAttribute(53, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddAttribute(54, "defaultNameOfString", "Builders Groups");
                builder.AddAttribute(55, "CustomDropDownValue", PageData.StockCategoryID);
                builder.AddAttribute(56, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, value => { PageData.StockCategoryID = value; }));
                builder.AddComponentReferenceCapture(57, value => invBuildCatDD = (DropDownListField<StockCategory>)value);
                builder.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                RenderRenameField(builder, 58, "Builders Categories", "StockCategoryID");
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Wrapped in a region so its sequence numbers restart at 0 without clashing with the
        /// caller's. The text box is bound two-way through Value, ValueChanged and ValueExpression.
        /// The button has type="button" so clicking Add Tag does not submit the form, and its
        /// keypress default is prevented. The chips are drawn from ChipItemCollection in order, and
        /// a chip delete calls delChip with its index.
        /// </summary>
        private void RenderTagEditor(RenderTreeBuilder builder, int sequence)
        {
            System.Linq.Expressions.Expression<Func<string>> valueExpression = () => TextboxValue;

            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md pl-0");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col");
            builder.OpenComponent<SfTextBox>(6);
            builder.AddAttribute(7, "Placeholder", "Enter text");
            builder.AddAttribute(8, "ShowClearButton", true);
            builder.AddAttribute(9, "Value", TextboxValue);
            builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { TextboxValue = value; }));
            builder.AddAttribute(11, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(12, "div");
            builder.OpenComponent<SfButton>(13);
            builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onToggleClick));
            builder.AddEventPreventDefaultAttribute(15, "onkeypress", true);
            builder.AddAttribute(16, "type", "button");
            builder.AddAttribute(17, "CssClass", "e-info e-outline");
            builder.AddAttribute(18, "IsToggle", true);
            builder.AddAttribute(19, "IsPrimary", true);
            builder.AddAttribute(20, "Content", "Add Tag");
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "row");
            builder.OpenComponent<SfChip>(23);
            builder.AddAttribute(24, "EnableDelete", true);
            builder.AddAttribute(25, "ChildContent", new RenderFragment(chip =>
            {
                chip.OpenComponent<ChipEvents>(26);
                chip.AddAttribute(27, "OnDelete", EventCallback.Factory.Create<ChipEventArgs>(this, delChip));
                chip.CloseComponent();
                chip.OpenComponent<ChipItems>(28);
                chip.AddAttribute(29, "ChildContent", new RenderFragment(items =>
                {
                    foreach (Chip item in ChipItemCollection)
                    {
                        items.OpenComponent<ChipItem>(30);
                        items.AddAttribute(31, "Text", item.Text);
                        items.AddAttribute(32, "Value", item.Value);
                        items.CloseComponent();
                    }
                }));
                chip.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders one label rename editor for fieldName, showing defaultValue as its label. Its
        /// updatedField goes to fieldUpdated, which tells the parent through fieldUpdatedCasc.
        /// </summary>
        private void RenderRenameField(RenderTreeBuilder builder, int sequence, string defaultValue, string fieldName)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md");
            builder.OpenComponent<RenameFieldGen>(2);
            builder.AddAttribute(3, "updatedField", new Action<bool>(fieldUpdated));
            builder.AddAttribute(4, "entityType", PageData.GetType());
            builder.AddAttribute(5, "regionalVocab", regionalVocab);
            builder.AddAttribute(6, "renameFields", renameFields);
            builder.AddAttribute(7, "defaultValue", defaultValue);
            builder.AddAttribute(8, "nameOfString", fieldName);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders a decimal input for one Stock property with a minimum of zero. The tooltip
        /// attribute is added only when toolTip is given. Blur runs setMessageStore for validation,
        /// and each change runs valueChanged, which writes into PageData; for example, the
        /// itemWidth field sets PageData.itemWidth.
        /// </summary>
        private void RenderNumericField(RenderTreeBuilder builder, int sequence, string fieldName, string label, decimal? value, Action<decimal?> valueChanged, string? toolTip = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<NumericFieldDecimal>(0);
            if (toolTip != null)
            {
                builder.AddAttribute(1, "TTContent", toolTip);
            }
            builder.AddAttribute(2, "Disabled", permMethods.Permission.EditStock);
            builder.AddAttribute(3, "entityType", typeof(Stock));
            builder.AddAttribute(4, "isReadOnly", false);
            builder.AddAttribute(5, "regionalVocab", regionalVocab);
            builder.AddAttribute(6, "renameFields", renameFields);
            builder.AddAttribute(7, "DDMin", decimal.Zero);
            builder.AddAttribute(8, "nameOfString", fieldName);
            builder.AddAttribute(9, "defaultNameOfString", label);
            builder.AddAttribute(10, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddAttribute(11, "CustomNumericValue", value);
            builder.AddAttribute(12, "CustomNumericValueChanged", EventCallback.Factory.Create<decimal?>(this, valueChanged));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Text version of RenderNumericField: same region, validation hook and write-back through
        /// valueChanged, with no minimum or tooltip.
        /// </summary>
        private void RenderTextField(RenderTreeBuilder builder, int sequence, string fieldName, string label, string value, Action<string> valueChanged)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TextboxField>(0);
            builder.AddAttribute(1, "entityType", PageData.GetType());
            builder.AddAttribute(2, "Disabled", permMethods.Permission.EditStock);
            builder.AddAttribute(3, "regionalVocab", regionalVocab);
            builder.AddAttribute(4, "renameFields", renameFields);
            builder.AddAttribute(5, "nameOfString", fieldName);
            builder.AddAttribute(6, "defaultNameOfString", label);
            builder.AddAttribute(7, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddAttribute(8, "CustomTextValue", value);
            builder.AddAttribute(9, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Pairs a nullable hierarchy definition ID with an optional display name.
        /// </summary>
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string? Name { get; set; } 
        }


        #region Dispose
        
            /// <summary>
            /// Clears the action items and the three category lists and disposes the object
            /// reference. When a component implements IAsyncDisposable, the renderer uses this
            /// method for teardown.
            /// </summary>
            public async ValueTask DisposeAsync()
             {
                ActionItems.Clear();
                _cats.Clear();
                _catslist.Clear();
                _catssublist.Clear();

                if (ObjectReference != null)
                {
                    ObjectReference?.Dispose();
                }
             }
            /// <summary>
            /// Does the same clean-up as DisposeAsync for callers that dispose synchronously.
            /// </summary>
            public async void Dispose() 
            {
                ActionItems.Clear();
                _cats.Clear();
                _catslist.Clear();
                _catssublist.Clear();

                if (ObjectReference != null)
                {
                    ObjectReference.Dispose();
                }
            }
         #endregion
    }
}
