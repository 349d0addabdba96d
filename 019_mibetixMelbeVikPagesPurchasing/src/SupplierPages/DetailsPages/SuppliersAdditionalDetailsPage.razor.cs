/*
 * Shows and edits a supplier's miscellaneous details, held in a Customers object, inside a modal
 * dialog, and sends changes back to the server. The component builds its render tree by hand: an
 * error toast, a region-list editor that is only added on demand, an alert dialog, and a
 * Syncfusion dialog whose content is a spinner followed by either a skeleton placeholder or an
 * EditForm. On first render it loads company users and regions over HTTP, waits, then clears
 * notloaded so the form replaces the skeleton. A parent calls openDialog with the record to show,
 * and a valid submit PUTs PageData to /UpdateCustomer and reports back through
 * additionalDetailsCreated. While the cascaded editing flag is set, admins see rename controls for
 * each field instead of value editors, and other users see no fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Builder.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http.Features.Authentication;
using Microsoft.AspNetCore.Http.Metadata;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.RenameField;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.MelbeVik.Pages.CRM.CustomerPages.DetailsPages;
using Action = System.Action;

namespace mibetix.MelbeVik.Pages.Purchasing.SupplierPages.DetailsPages
{
    /// <summary>
    /// The route makes the component reachable as a page, but its content lives in a dialog that
    /// starts hidden and only appears through openDialog.
    /// </summary>
    [Route("/Purchasing/SupplierPages/SuppliersAdditionalDetailsPage")]
    
    public class SuppliersAdditionalDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Cascaded rename and vocabulary lists are forwarded unchanged to every field and rename
        /// control built in renderFormContent.
        /// </summary>
        [CascadingParameter(Name = "renameFields")] private List<RenameField> renameFields {get; set;}
        [CascadingParameter(Name = "regionalVocab")] private List<RegionalVocab> regionalVocab{get; set;}
        [Parameter]
        public bool isVisExp { get; set; }
        [CascadingParameter(Name = "configItems")] controlsConfigTemp ccT{get; set;}
        [CascadingParameter(Name = "layoutID")]
        private string layoutID{get; set;}
        /// <summary>
        /// The cascaded editing flag is copied into _isEditing on each parameter set, and rendering
        /// reads only the copy.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing {get; set;}
        /// <summary>
        /// Invoked with true after every valid submit, whether or not the server's reply was true.
        /// </summary>
        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }
        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        [Inject]
          HttpService httpService { get; set; }
           [Inject] HttpClient _httpClient { get; set; }
           /// <summary>
           /// Created on the first render and released by Dispose, DisposeAsync or DisposeOld.
           /// </summary>
           private DotNetObjectReference<SuppliersAdditionalDetailsPage> ObjectReference;
        /// <summary>
        /// Captured from the region dropdown in renderFormContent, so it is only set while the form
        /// is not in editing mode and has rendered at least once.
        /// </summary>
        private DropDownListField<mibetix.shared.ModelsCore.Regions> regionDD;
        private AlertDialog AlertDialogs;
        /// <summary>
        /// The only toast rendered here; its content is ToastContentE, so it serves as the
        /// save-error notice shown by HandleValidSubmit.
        /// </summary>
        private SfToast ToastObjE;
        private SfDialog DialogObj;
        private EditForm mainForm;
        private SfCheckBox<bool?> expanderCheckbox;
        public Customers pageDataEntity;
        public ValidationMessage<Customers> valMessage;
        private SfSpinner SpinnerObj;
        private NominalsDDDialog<NominalCodes> nominalCodesDialog;
        /// <summary>
        /// Only assigned once rendertitles is true and the dialog has rendered, which is why
        /// editRegion waits before using it.
        /// </summary>
        private GenericEditListDialog<mibetix.shared.ModelsCore.Regions> regionTitlesDialog;
        public bool isLookingUp;
        public bool CanRenderDetails;
        private bool selDD;
        private int?[] selectVals;
        private string ToastContent { get; set; } = "Succesfully Saved";
         private string ToastContentE { get; set; } = "Error Saving";
         /// <summary>
         /// Local copy of the cascaded isEditing value; renderFormContent branches on it for every
         /// field.
         /// </summary>
         private bool _isEditing {get; set;}
         [Parameter]public string PanelGUID { get; set; }
         private bool _isEnterprise{get; set;}
         private bool _isHierarchy{get; set;}=false;
        /// <summary>
        /// The model bound to the EditForm and sent on submit; it starts as an empty Customers so
        /// the form always has a non-null model, and setDataSources replaces it with the caller's
        /// instance.
        /// </summary>
        public Customers PageData { get; set; } = new();
          public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        [Inject] public PermissionsMethodsClient permMethods { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        [Parameter]
        public Action<bool> contactCreated { get; set; }
        [Inject] public ILocalStorageService localStorage { get; set; }
        [Parameter] public Action<bool> dialogClosed { get; set; }
        public bool firstNameField { get; set; } = false;
        public bool isVisEx {get; set;} = false;
        [Parameter] public Action<bool> fieldUpdatedCasc {get; set;}
        /// <summary>
        /// Passed to every rename control as updatedField and forwards the notice to the parent's
        /// fieldUpdatedCasc, ignoring the argument it receives.
        /// </summary>
        public void fieldUpdated(bool arg){
           fieldUpdatedCasc.Invoke(true);
        }
        public bool Checked { get; set; } = true;
        private string target { get; set; } = "#containerSpin";
         /// <summary>
         /// setRegions replaces this collection instead of filling it, so regionsDialogClosed has
         /// to hand the new instance to the region dropdown itself.
         /// </summary>
         public ObservableCollection<mibetix.shared.ModelsCore.Regions> _regions { get; set; } = new();
        public string defVal = "";
        public string nameOfString = "";
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();
        public List<mibetix.shared.ModelsEx.MiniUser> UsersL { get; set; } = new List<mibetix.shared.ModelsEx.MiniUser>();
        /// <summary>
        /// Stays true until first-render loading and its delay finish; while true,
        /// renderDialogContent shows a Skeleton in place of the form.
        /// </summary>
        public bool notloaded { get; set; } = true;
        /// <summary>
        /// Builds the attribute set spread onto the form's fieldset. Without EditSuppliers it holds
        /// disabled=true, which under HTML rules disables every native control inside the fieldset;
        /// otherwise it is empty and adds no attributes.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            var dictParams = new Dictionary<string, object>();
            if (!permMethods.Permission.EditSuppliers)
            {
                dictParams.Add("disabled", true);
            }
            return dictParams;
        }
        void OnChangeHandler(ChangeArgs<bool> arg)
        {
          StateHasChanged();
        }
       private string textVal{get; set;}


       /// <summary>
       /// Passed to each field control as blurredPassMS. For a non-null field name it builds an
       /// identifier on PageData and notifies the EditContext, so validation reruns for that field
       /// and validation messages refresh; a null name does nothing.
       /// </summary>
       public void setMessageStore(EditContext args, string fieldN){
        if (fieldN != null){
           var fieldID = new FieldIdentifier(PageData, fieldN);
           if (fieldID.FieldName != null && fieldID.Model != null){
              args.NotifyFieldChanged(fieldID);
              args.NotifyValidationStateChanged();
           }
        }
      }
       
       bool avoidSaveOnEnter = false;
        
         
       public bool rendertitles = false;
          /// <summary>
          /// Opens the region-list editor. Setting rendertitles adds the editor to the render tree,
          /// and the re-render makes the component exist; on non-mobile platforms a one-second wait
          /// follows before openDialog is called on the captured reference. On Android and iOS
          /// there is no wait. Being async void, the caller cannot await it or see its exceptions.
          /// </summary>
          public async void editRegion(string args){
            rendertitles = true;
            await InvokeAsync(StateHasChanged);
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS()){
                await Task.Delay(1000);
            }
           regionTitlesDialog.openDialog(1,_regions);
            StateHasChanged();
        }
        
        /// <summary>
        /// Runs when the region editor closes: it reloads the list from the server, then pushes the
        /// new collection into the dropdown because setRegions created a fresh instance.
        /// </summary>
        public async void regionsDialogClosed(bool args){
            await setRegions(); 
            regionDD.triggerBinding2(_regions);
        }
        /// <summary>
        /// Fetches all company users with an empty search and no hierarchy or team filter. The
        /// options need property names that match exactly in case and handle $id/$ref reference
        /// metadata, and the token is a default one that never cancels. The deserialized list
        /// replaces UsersL outright.
        /// </summary>
        public async Task setUsers(){
          await httpService.setToken();
          CancellationToken token = new CancellationToken();
          getProfileDataSimpleData p = new getProfileDataSimpleData{searcharg = "",
        HierarchyVal = null, teamID = null};
            JsonSerializerOptions optionsy = new();
                optionsy.PropertyNameCaseInsensitive = false;
                optionsy.ReferenceHandler = ReferenceHandler.Preserve;
                optionsy.MaxDepth = 128;
          var result =  await _httpClient.PostAsJsonAsync("/GetAllCompanyUsersMiniSimpleTask", p, optionsy,  token);
           List<mibetix.shared.ModelsEx.MiniUser> e = await result.Content.ReadFromJsonAsync<List<mibetix.shared.ModelsEx.MiniUser>>(optionsy);
           UsersL = e;
        }
        /// <summary>
        /// Loads all regions with the same strict, reference-preserving JSON options and wraps the
        /// result in a new ObservableCollection.
        /// </summary>
        public async Task setRegions(){
           await httpService.setToken();
    CancellationToken token = new CancellationToken();
     JsonSerializerOptions optionsp = new();
                optionsp.PropertyNameCaseInsensitive = false;
                optionsp.ReferenceHandler = ReferenceHandler.Preserve;
                optionsp.MaxDepth = 128;
          List<mibetix.shared.ModelsCore.Regions> result2 = await _httpClient.GetFromJsonAsync<List<mibetix.shared.ModelsCore.Regions>>("/GetRegions",optionsp, token);
          _regions = new ObservableCollection<mibetix.shared.ModelsCore.Regions>(result2);
        }
         /// <summary>
         /// Bound to the dialog's Closed event, and tells the parent through dialogClosed that the
         /// dialog has closed.
         /// </summary>
         public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
        {
             dialogClosed.Invoke(true);
            
        }
        async void onRowUsersChange(int args){
            
        }
         public async void setFocusedJobTitles(bool args){
            
        }
         public async void setFocusedRegions(bool args){
            
        }
         public async void setFocusedStockTax(bool args){
            
        }
         public async void setFocusedStockCat(bool args){
            
        }
         public async void setFocusedDepartments(bool args){
            
        }
         public async void setFocusedDefaultPhone(bool args){
            
        }
         public async void setFocusedDefaultEmail(bool args){
            
        }
         /// <summary>
         /// Re-renders after the alert dialog reports that it has closed.
         /// </summary>
         public async void diagClosedAlert(bool args){
             StateHasChanged();
         }
        [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }
        [Parameter] public bool ExpanderChangedd { get; set; } = false;
        [Parameter] public int selContact { get; set; }
         protected override async Task OnInitializedAsync()
         {
        
         }
         async Task loadActionList(){
            
            StateHasChanged();
         }
         
        /// <summary>
        /// Entry point for a parent: it loads the given record into PageData, then shows the hidden
        /// dialog. As async void, the caller cannot await it.
        /// </summary>
        public async void openDialog(Customers ro)
        {
             await setDataForPage(ro);
            await DialogObj.ShowAsync();
            
        }
        public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {
          
            
        }
        /// <summary>
        /// Runs after the form passes validation. It shows the spinner, sets the auth token, and
        /// PUTs PageData. When the server's boolean reply is false, it shows the error toast. It
        /// then notifies the parent, hides the spinner, and closes the dialog. The spinner checks
        /// cover the case where the spinner reference has not been captured.
        /// </summary>
        async void HandleValidSubmit()
        {

            if (SpinnerObj != null){
                await SpinnerObj.ShowAsync();
            }
            await httpService.setToken();
            CancellationToken token = new CancellationToken();
            JsonSerializerOptions optionsy = new();
                optionsy.PropertyNameCaseInsensitive = false;
                optionsy.ReferenceHandler = ReferenceHandler.Preserve;
                optionsy.MaxDepth = 128;
            var result = await _httpClient.PutAsJsonAsync("/UpdateCustomer", PageData, optionsy, token);
             // The response body is read as a bool, and only a false value leads to the error
             // toast.
             if (!(await result.Content.ReadFromJsonAsync<bool>(optionsy))){
                 await ToastObjE.ShowAsync();
             }
             additionalDetailsCreated.Invoke(true);
             
             if (SpinnerObj != null){
                await SpinnerObj.HideAsync();
             }
            await DialogObj.HideAsync();
            Console.WriteLine("OnValidSubmit");
        }
        
        
        /// <summary>
        /// When validation fails, the form stays open with its messages and only a console line is
        /// written.
        /// </summary>
        async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        
     
         /// <summary>
         /// Bound to the form's keypress, and records that Enter was pressed by setting
         /// avoidSaveOnEnter.
         /// </summary>
         public async void keypressH(KeyboardEventArgs args){
            if (args.Key == "Enter"){
                avoidSaveOnEnter = true;
            }
         }
public ScreenSizeJSInterop JSscreen {get; set;}
public async Task NavigateToUrlAsync(string url, bool openInNewTab)
        {
            // Mobile builds always open the link through JS interop in the same tab. On other
            // platforms, openInNewTab also goes through interop with "_blank", and the rest use
            // Blazor navigation with no forced reload.
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS()){
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url,"_self");
            }else if (openInNewTab){
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url,"_blank");
            }else{
            // Passing false for both flags means Blazor navigates without a full reload and adds a
            // history entry instead of replacing the current one.
            NavigationManager.NavigateTo(url, false, false);
            }
        }
        public async void tabSelected(){
          
        }
        public async void tabSelectedReload(){
           
        }
        
        /// <summary>
        /// Compares by reference, so passing the same instance again skips reloading, while a
        /// different instance with equal values is still reassigned. It always returns true.
        /// </summary>
        public async Task<bool> setDataForPage(Customers selectedCustomer){
            if (PageData != selectedCustomer){
               await setDataSources(selectedCustomer);
            }
            return true;
        }
       
       
        /// <summary>
        /// Runs on every parameter update, so the editing flag the form reads stays in step with
        /// the cascaded value.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
          _isEditing = isEditing;
      
  
        }
        /// <summary>
        /// Assigns the record after the dropdown-source step and re-renders so the form binds to
        /// it; it always returns true.
        /// </summary>
        public async Task<bool> setDataSources(Customers selectedContacts){
            await setDropdownSources();
            PageData = selectedContacts;
            StateHasChanged();
            return true;
        }
        public async Task<bool> setDropdownSources(){
         
            return true;
        }
         /// <summary>
         /// Toggles isVisEx on every change regardless of the new value. The parent is notified
         /// only when Checked is not null, so an indeterminate checkbox state is not forwarded.
         /// </summary>
         public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
           
            isVisEx = !isVisEx;
            if(args.Checked != null){
            expanderChanged.Invoke(args.Checked.Value, PanelGUID);
            }
            StateHasChanged();
        }
        /// <summary>
        /// Loading happens after the first render only. It creates the object reference, copies
        /// isVisExp, clears the lists, and loads users and then regions one after the other. A
        /// 1.5-second delay follows before notloaded is cleared. The explicit StateHasChanged is
        /// needed because finishing OnAfterRenderAsync does not trigger a re-render by itself.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                isVisEx = isVisExp;
              CanRenderDetails = true;
              Console.WriteLine("initcontdetails");
              if (ExpanderChangedd){
                ExpanderChangedd = false;
              }
             
              await loadActionList();
            UsersL.Clear();
            _regions.Clear();
            
           await setUsers();
            await setRegions();
              
               await Task.Delay(1500);
               notloaded= false;
               StateHasChanged();
          
            }
          
        }
         async void custvalchange(Guid? args){
            
         }
         async void contvalchange(long? args){
            
         }
         async void cvalsel(){
            
         }
         
         

         public async void setFocused(bool args){
           
         }
         /// <summary>
         /// Rebuilds PageData.HierarchyCompanyLookup from selected definition IDs after showing the
         /// spinner and waiting two seconds. Null input leaves an empty collection. Otherwise each
         /// ID is fetched from the server and turned into a lookup that is added only if its
         /// returned definition ID is not already present. For example, input [3, 3, 5] fetches
         /// three times but yields two entries.
         /// </summary>
         public async void hierarchySet(int?[] args){
            
            await SpinnerObj.ShowAsync();
            await Task.Delay(2000);
            if (args == null){
                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
            }else{
            PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
               foreach (int HCLID in args){

                  await httpService.setToken();
                  CancellationToken token = new CancellationToken();
                  JsonSerializerOptions optionsy = new();
                        optionsy.PropertyNameCaseInsensitive = false;
                        optionsy.ReferenceHandler = ReferenceHandler.Preserve;
                        optionsy.MaxDepth = 128;
                  var response = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsCore.HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID).ToString(),optionsy, token);

                  HierarchyCompanyLookup tt = new HierarchyCompanyLookup();
                  
                        // Fields are filled only when PageData is exactly Customers, not a
                        // subtype; in any other case the lookup is added with default values.
                        if (PageData.GetType() == typeof(Customers))
                        {
                            tt.StockID = PageData.CustomerID;
                            tt.CompanyHierarchyDefinitionsID = response.HierarchyDefinitionID;
                        }




                        var hasH = PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == tt.CompanyHierarchyDefinitionsID);
                        if (!hasH)
                        {
                            PageData.HierarchyCompanyLookup.Add(tt);
                        }   
               }
            }
            await SpinnerObj.HideAsync();
         }
           public class HierarchySelectTemp
        {
           public int? HierarchyDefinitionID{get; set;}
           public string Name{get; set;}
        }
         /// <summary>
         /// Releases only the object reference and leaves the lists untouched, unlike Dispose and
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
        /// The render tree is written by hand with fixed sequence numbers, so Blazor's diff can
        /// match frames between renders. The region-editor block keeps its numbers even in renders
        /// where it is skipped. Output order is the toast, the optional region editor, the alert
        /// dialog, the wrapped modal dialog, and then the style block.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfToast>(0);
            builder.AddComponentParameter(1, "Title", "Info");
            builder.AddComponentParameter(2, "CssClass", "ToastTopE");
            builder.AddComponentParameter(3, "Timeout", 1500);
            builder.AddComponentParameter(4, "ShowCloseButton", true);
            builder.AddComponentParameter(5, "ShowProgressBar", true);
            builder.AddComponentParameter(6, "Icon", "e-meeting");
            builder.AddComponentParameter(7, "Content", ToastContentE);
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(9);
                toastBuilder.AddComponentParameter(10, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(11);
                    animationBuilder.AddComponentParameter(12, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(13);
                    animationBuilder.AddComponentParameter(14, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(15);
                toastBuilder.AddComponentParameter(16, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            // Reference captures only assign after the component renders, so ToastObjE is null
            // until the first render completes.
            builder.AddComponentReferenceCapture(17, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            if (rendertitles){
                builder.OpenComponent<GenericEditListDialog<mibetix.shared.ModelsCore.Regions>>(18);
                builder.AddComponentParameter(19, "dialogClosed", new Action<bool>(regionsDialogClosed));
                builder.AddComponentReferenceCapture(20, value => regionTitlesDialog = (GenericEditListDialog<mibetix.shared.ModelsCore.Regions>)value);
                builder.CloseComponent();
            }

            builder.OpenComponent<AlertDialog>(21);
            builder.AddComponentParameter(22, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(23, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "id", "targetSuppliersAdditionalDetailsPage");
            builder.OpenComponent<SfDialog>(26);
            builder.AddComponentParameter(27, "ZIndex", 999d);
            builder.AddComponentParameter(28, "Width", "600px");
            builder.AddComponentParameter(29, "Height", "100%");
            // The dialog is declared hidden and becomes visible only through ShowAsync in
            // openDialog.
            builder.AddComponentParameter(30, "Visible", false);
            builder.AddComponentParameter(31, "IsModal", true);
            builder.AddComponentParameter(32, "AllowDragging", false);
            builder.AddComponentParameter(33, "ShowCloseIcon", true);
            builder.AddComponentParameter(34, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogEvents>(35);
                dialogBuilder.AddComponentParameter(36, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, diaClose));
                dialogBuilder.CloseComponent();
                dialogBuilder.OpenComponent<DialogTemplates>(37);
                dialogBuilder.AddComponentParameter(38, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(39, "<div style=\"text-align: left;font-weight:350;\">Misc Details</div>");
                }));
                // Dialog body rendering is delegated to renderDialogContent, which has its own
                // sequence space because it is a separate fragment.
                dialogBuilder.AddComponentParameter(40, "Content", new RenderFragment(renderDialogContent));
                dialogBuilder.CloseComponent();
                dialogBuilder.OpenComponent<DialogPositionData>(41);
                dialogBuilder.AddComponentParameter(42, "X", "center");
                dialogBuilder.AddComponentParameter(43, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(44, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            // The stylesheet is emitted as raw markup after the dialog on every render.
            builder.AddMarkupContent(45, dialogStyles);
        }

        /// <summary>
        /// The spinner always renders first, so SpinnerObj is captured even while the skeleton is
        /// shown. While notloaded is true, the method returns early and the EditForm is not created
        /// at all.
        /// </summary>
        private void renderDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfSpinner>(0);
            builder.AddComponentParameter(1, "Size", "80");
            builder.AddComponentParameter(2, "CssClass", "e-spin-overlay  overlaybg");
            builder.AddComponentParameter(3, "ZIndex", "1500");
            builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(5);
                spinnerBuilder.AddComponentParameter(6, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(7);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(8, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            if (notloaded){
                builder.OpenComponent<Skeleton>(9);
                builder.CloseComponent();
                return;
            }

            builder.OpenComponent<EditForm>(10);
            builder.AddComponentParameter(11, "Model", PageData);
            builder.AddComponentParameter(12, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
            builder.AddComponentParameter(13, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
            // EditForm takes parameters it does not declare as extra attributes of its form
            // element, which is how this keypress handler reaches the form.
            builder.AddComponentParameter(14, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
            // The fragment ignores the EditContext argument; field controls inside receive the
            // context through the cascading value EditForm provides.
            builder.AddComponentParameter(15, "ChildContent", (RenderFragment<EditContext>)(context => renderFormContent));
            builder.AddComponentReferenceCapture(16, value => mainForm = (EditForm)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// For each field, it renders a value editor when not editing, a rename control when
        /// editing as an admin, or nothing when editing as a non-admin. The fieldset spreads
        /// DisableFormFunction's attributes, FluentValidator adds validation to the form's
        /// EditContext, and the validation summary and Save button appear only outside editing
        /// mode.
        /// </summary>
        private void renderFormContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "fieldset");
            builder.AddMultipleAttributes(1, DisableFormFunction());
            builder.OpenComponent<FluentValidator>(2);
            builder.CloseComponent();

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "container-fluid");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row mt-3");
            if (!_isEditing){
                // Both date fields use renderDateField, which always marks them read-only.
                renderDateField(builder, 7, "DateAdded", "Date Created", PageData.DateAdded, value => PageData.DateAdded = value);
            }else if (permMethods.isAdmin()){
                renderRenameField(builder, 8, "Date Created", "DateAdded", "Suppliers");
            }
            if (!_isEditing){
                renderDateField(builder, 9, "LastUpdated", "Modified Date", PageData.LastUpdated, value => PageData.LastUpdated = value);
            }else if (permMethods.isAdmin()){
                renderRenameField(builder, 10, "Modified Date", "LastUpdated", "Suppliers");
            }
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "row mt-3");
            if (!_isEditing){
                // Shown read-only, since the value is display-only on this form.
                renderTextField(builder, 13, "LastupdatedBy", "Last Modified By", PageData.LastupdatedBy, value => PageData.LastupdatedBy = value, isReadOnly: true);
            }else if (permMethods.isAdmin()){
                renderRenameField(builder, 14, "Last Modified By", "LastupdatedBy", "Suppliers");
            }
            // Disallow Mobile has no value editor here and only appears as a rename control for
            // admins in editing mode.
            if (_isEditing && permMethods.isAdmin()){
                renderRenameField(builder, 15, "Disallow Mobile", "DisallowMobile", "Suppliers");
            }
            builder.CloseElement();

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "row mt-3");
            if (!_isEditing){
                renderTextField(builder, 18, "Notes", "Notes", PageData.Notes, value => PageData.Notes = value, isReadOnly: false, isMultiLine: true);
            }else if (permMethods.isAdmin()){
                renderRenameField(builder, 19, "Notes", "Notes", "Suppliers");
            }
            builder.CloseElement();

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "row mt-3");
            if (!_isEditing){
                renderTextField(builder, 22, "Fax", "Fax", PageData.Fax, value => PageData.Fax = value);
            }else if (permMethods.isAdmin()){
                renderRenameField(builder, 23, "Fax", "Fax", "Suppliers");
            }
            if (!_isEditing){
                renderTextField(builder, 24, "Website", "Website", PageData.Website, value => PageData.Website = value);
            }else if (permMethods.isAdmin()){
                renderRenameField(builder, 25, "Website", "Website", "Suppliers");
            }
            builder.CloseElement();

            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "row mt-3");
            if (!_isEditing){
                renderTextField(builder, 28, "AltEmail", "Other Email", PageData.AltEmail, value => PageData.AltEmail = value);
            }else if (permMethods.isAdmin()){
                renderRenameField(builder, 29, "Other Email", "AltEmail", "Suppliers");
            }
            if (!_isEditing){
                renderTextField(builder, 30, "AltPhone", "Other Phone", PageData.AltPhone, value => PageData.AltPhone = value,
                    tooltip: "This phone number is user to send SMS message alerts to customer if enabled and if main phone isn't specified. (Do not enter country code)");
            }else if (permMethods.isAdmin()){
                renderRenameField(builder, 31, "Other Phone", "AltPhone", "Suppliers");
            }
            builder.CloseElement();

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "row mt-3");
            if (!_isEditing){
                // The region dropdown passes the EditCustomers permission as Disabled, while the
                // text and date helpers pass EditSuppliers. Its value binds to PageData.RegionID,
                // and editCalled opens the region-list editor.
                builder.OpenComponent<DropDownListField<mibetix.shared.ModelsCore.Regions>>(34);
                builder.AddComponentParameter(35, "entityType", PageData.GetType());
                builder.AddComponentParameter(36, "Disabled", permMethods.Permission.EditCustomers);
                builder.AddComponentParameter(37, "regionalVocab", regionalVocab);
                builder.AddComponentParameter(38, "renameFields", renameFields);
                builder.AddComponentParameter(39, "nameOfString", "RegionID");
                builder.AddComponentParameter(40, "DataSource", _regions);
                builder.AddComponentParameter(41, "itemText", "Name");
                builder.AddComponentParameter(42, "itemValue", "RegionID");
                builder.AddComponentParameter(43, "focussedPassMS", new Action<bool>(setFocusedRegions));
                builder.AddComponentParameter(44, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddComponentParameter(45, "editCalled", new Action<string>(editRegion));
                builder.AddComponentParameter(46, "defaultNameOfString", "Region");
                builder.AddComponentParameter(47, "CustomDropDownValue", PageData.RegionID);
                builder.AddComponentParameter(48, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, value => PageData.RegionID = value));
                builder.AddComponentReferenceCapture(49, value => regionDD = (DropDownListField<mibetix.shared.ModelsCore.Regions>)value);
                builder.CloseComponent();
            }else if (permMethods.isAdmin()){
                // Passing null as overrideName means the rename control gets no override here,
                // unlike the other fields, which pass "Suppliers".
                renderRenameField(builder, 50, "Region", "RegionID", null);
            }
            if (!_isEditing){
                // The assigned-user picker binds PageData.UserID and uses the users loaded by
                // setUsers as its data source, along with the whole PageData object.
                builder.OpenComponent<UsersDropDownListFieldUseID>(51);
                builder.AddComponentParameter(52, "entityType", PageData.GetType());
                builder.AddComponentParameter(53, "Disabled", permMethods.Permission.EditCustomers);
                builder.AddComponentParameter(54, "regionalVocab", regionalVocab);
                builder.AddComponentParameter(55, "renameFields", renameFields);
                builder.AddComponentParameter(56, "nameOfString", "UserID");
                builder.AddComponentParameter(57, "CValueSelect", new Action(cvalsel));
                builder.AddComponentParameter(58, "CValueChanged", new Action<Guid?>(custvalchange));
                builder.AddComponentParameter(59, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddComponentParameter(60, "defaultNameOfString", "Assigned User");
                builder.AddComponentParameter(61, "pageData", PageData);
                builder.AddComponentParameter(62, "DataSource", UsersL);
                builder.AddComponentParameter(63, "CustomUValue", PageData.UserID);
                builder.AddComponentParameter(64, "CustomUValueChanged", EventCallback.Factory.Create<Guid?>(this, value => PageData.UserID = value));
                builder.CloseComponent();
            }else if (permMethods.isAdmin()){
                renderRenameField(builder, 65, "User", "UserID", null);
            }
            builder.CloseElement();

            builder.CloseElement();

            if (!_isEditing){
                builder.OpenComponent<ValidationSummary>(66);
                builder.CloseComponent();
                // A plain submit button makes EditForm run validation and then call
                // HandleValidSubmit or HandleInValidSubmit.
                builder.AddMarkupContent(67, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Each call opens a region at the caller's sequence number, so the inner numbers 0 to 11
        /// can repeat across calls without clashing. The picker is always read-only, and Disabled
        /// receives the EditSuppliers permission value.
        /// </summary>
        private void renderDateField(RenderTreeBuilder builder, int sequence, string fieldName, string defaultName, DateTime? value, Action<DateTime?> valueChanged)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<DatePickerField>(0);
            builder.AddComponentParameter(1, "entityType", PageData.GetType());
            builder.AddComponentParameter(2, "entityTypeOverride", "Suppliers");
            builder.AddComponentParameter(3, "Disabled", permMethods.Permission.EditSuppliers);
            builder.AddComponentParameter(4, "isReadOnly", true);
            builder.AddComponentParameter(5, "regionalVocab", regionalVocab);
            builder.AddComponentParameter(6, "renameFields", renameFields);
            builder.AddComponentParameter(7, "nameOfString", fieldName);
            builder.AddComponentParameter(8, "defaultNameOfString", defaultName);
            builder.AddComponentParameter(9, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddComponentParameter(10, "CustomDateValue", value);
            builder.AddComponentParameter(11, "CustomDateValueChanged", EventCallback.Factory.Create<DateTime?>(this, valueChanged));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Optional settings are added only when supplied, so otherwise the TextboxField keeps its
        /// own defaults. For example, the Notes call passes isReadOnly false and isMultiLine true,
        /// so parameters 4 and 5 are set and the tooltip parameter 6 is skipped.
        /// </summary>
        private void renderTextField(RenderTreeBuilder builder, int sequence, string fieldName, string defaultName, string value, Action<string> valueChanged, bool? isReadOnly = null, bool isMultiLine = false, string tooltip = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TextboxField>(0);
            builder.AddComponentParameter(1, "entityType", PageData.GetType());
            builder.AddComponentParameter(2, "entityTypeOverride", "Suppliers");
            builder.AddComponentParameter(3, "Disabled", permMethods.Permission.EditSuppliers);
            if (isReadOnly.HasValue){
                builder.AddComponentParameter(4, "isReadOnly", isReadOnly.Value);
            }
            if (isMultiLine){
                builder.AddComponentParameter(5, "isMultiLine", true);
            }
            if (tooltip != null){
                builder.AddComponentParameter(6, "TTContent", tooltip);
            }
            builder.AddComponentParameter(7, "regionalVocab", regionalVocab);
            builder.AddComponentParameter(8, "renameFields", renameFields);
            builder.AddComponentParameter(9, "nameOfString", fieldName);
            builder.AddComponentParameter(10, "defaultNameOfString", defaultName);
            builder.AddComponentParameter(11, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddComponentParameter(12, "CustomTextValue", value);
            builder.AddComponentParameter(13, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps a rename control in a col-md column; note that its argument order is default label
        /// first and field name second, the reverse of the other helpers.
        /// </summary>
        private void renderRenameField(RenderTreeBuilder builder, int sequence, string defaultValue, string fieldName, string overrideName)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md");
            builder.OpenComponent<RenameFieldGen>(2);
            builder.AddComponentParameter(3, "updatedField", new Action<bool>(fieldUpdated));
            builder.AddComponentParameter(4, "entityType", PageData.GetType());
            builder.AddComponentParameter(5, "regionalVocab", regionalVocab);
            builder.AddComponentParameter(6, "renameFields", renameFields);
            builder.AddComponentParameter(7, "defaultValue", defaultValue);
            builder.AddComponentParameter(8, "nameOfString", fieldName);
            if (overrideName != null){
                builder.AddComponentParameter(9, "overrideName", overrideName);
            }
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// A raw string literal holding the component's stylesheet, including the ToastTopE class
        /// used by the toast and the overlaybg class used by the spinner.
        /// </summary>
        private const string dialogStyles = """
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

                .DialogClassSupAd {
                    max-width: 450px;
                }

                .overlaybg {
                    background-color: #42424255 !important;
                    height: 110%;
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
         /// Clears the same list instances that were passed to child controls as data sources, then
         /// releases the object reference. Clear on an already empty list does nothing, so running
         /// this alongside Dispose repeats no harmful work.
         /// </summary>
         public async ValueTask DisposeAsync()
        {
            HierarchyDefs.Clear();
            UsersL.Clear();
            _regions.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();

            }
            
          
        }
         /// <summary>
         /// Performs the same clean-up as DisposeAsync, for callers that dispose synchronously.
         /// </summary>
         public async void Dispose()
        {
            HierarchyDefs.Clear();
            UsersL.Clear();
            _regions.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();

            }
        }
    }
}
