/*
 * Shows a modal dialog for editing a customer's payment type, payment term, on-hold flag and
 * on-hold status, and sends the edited record back to the server. A caller passes the record to
 * openDialog, which loads both dropdown lists from the server, assigns the record to PageData and
 * then shows the dialog; the form inside it stays bound to PageData. After the first render the
 * dialog body shows a skeleton for about 1.5 seconds before the form appears. A valid submit PUTs
 * PageData, shows an error toast when the save does not succeed, notifies the parent through
 * additionalDetailsCreated and hides the dialog, whose Closed event then fires dialogClosed. When
 * the cascaded editing flag is on, admins see rename controls in place of the fields, and the side
 * dialogs for payment types and terms reload their lists when they close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Blazored.LocalStorage;
using System.Collections.ObjectModel;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Http;

using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.SplitButtons;
using System.Net.Http.Json;
using System.Text.Json.Serialization;
using System.Text.Json;
using Syncfusion.Blazor.Popups;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Notifications;

using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Buttons;
using System.Security.Principal;
using mibetix.shared.ModelsAuthCore;
using Syncfusion.Blazor.Spinner;
using System.Collections;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Authorization;

namespace mibetix.MelbeVik.Pages.CRM.SitePages.DetailsPages
{
    [Route("/CRM/SitePages/SitesPaymentDetailsPage")]
    public class SitesPaymentDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {   
        /// <summary>
        /// Created once on the first render in OnAfterRenderAsync and disposed by Dispose,
        /// DisposeAsync and DisposeOld.
        /// </summary>
        private DotNetObjectReference<SitesPaymentDetailsPage> ObjectReference;

        private string ToastContent { get; set; } = "Succesfully Saved" ;
        /// <summary>
        /// Text of the orange-red error toast built in BuildRenderTree, which HandleValidSubmit
        /// shows when the save does not succeed.
        /// </summary>
        private string ToastContentE { get; set; } = "Error Saving" ;
        private AlertDialog AlertDialogs;

        [CascadingParameter(Name = "configItems")]
        controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        string layoutID { get; set; }

        
        /// <summary>
        /// Lists behind the payment type and term dropdowns. setPaymentTypes and setPaymentTerms
        /// replace each with a new collection instead of refilling it, so a dropdown still holding
        /// the old instance only sees the new items after a re-render or a triggerBinding2 call.
        /// </summary>
        public ObservableCollection<Payment_Types> _paymentTypes { get; set; } = new ObservableCollection<Payment_Types>();
        public ObservableCollection<Payment_Terms> _paymentTerms { get; set; } = new ObservableCollection<Payment_Terms>();

        /// <summary>
        /// Captured by reference in BuildRenderTree, so these stay null until the first render has
        /// run; editType and editTerm open them.
        /// </summary>
        private PaymentTypesDDDialog<Payment_Types> paymentTypesDDDialog;
        private PaymentTermsDDDialog<Payment_Terms> paymentTermsDDDialog;


        /// <summary>
        /// Captured only when the dropdowns are rendered, which is outside editing mode; the
        /// dialog-closed handlers push reloaded lists into them.
        /// </summary>
        private DropDownListFieldLong<Payment_Terms> termsDD;
        private DropDownListFieldLong<Payment_Types> typesDD;

        
        /// <summary>
        /// Callbacks into the parent; they are invoked without null checks, so a parent must supply
        /// each one that its use of this component reaches.
        /// </summary>
        [Parameter] public Action<bool> additionalDetailsCreated { get; set; }
        [Parameter] public Action<bool,string> expanderChanged { get; set; }
        [Parameter] public Action<bool> tabRefresh { get; set; }
        [CascadingParameter(Name = "_isEditing")]
        bool isEditing { get; set; }
        /// <summary>
        /// Local copy of the cascaded isEditing, taken in OnParametersSetAsync; the render code
        /// reads this copy.
        /// </summary>
        bool _isEditing { get; set; }

        [Parameter] public string PanelGUID { get; set; }

        bool _isEnterprise { get; set; }
        bool _isHierarchy { get; set; }

        [CascadingParameter(Name = "renameFields")]
        List<RenameField> renameFields { get; set; }

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }


        private SfToast ToastObjE;

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject] 
        public IJSRuntime JsRuntime { get; set; }
        [Parameter] public Action<bool> contactCreated { set; get; }


        [Inject]
        public ILocalStorageService localStorage { get; set; }

        [Parameter] public Action<bool> dialogClosed { get; set; }
        public bool firstNameField {get;set;}            

        public bool isVisEx { get; set; }
        [Parameter] public bool isVisExp { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }

        [CascadingParameter(Name = "spareDropDowns")]
        IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }

        [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }

        /// <summary>
        /// Passed to each rename control as updatedField; the incoming flag is ignored and the
        /// parent is always told true.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc(true);
        }

        private Microsoft.AspNetCore.Components.Forms.EditForm mainForm;

        /// <summary>
        /// Builds the attributes spread onto the form's fieldset. Without EditSites permission it
        /// adds disabled=true, which in HTML disables every form control inside the fieldset; with
        /// permission the dictionary is empty and no attribute is written.
        /// </summary>
        private Dictionary<String, Object> DisableFormFunction()
       {
            var returnValue = new Dictionary<String, Object>();

            if (!permMethods.Permission.EditSites) {
               returnValue.Add("disabled", true);
           }
            return returnValue;
        }

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            this.StateHasChanged();
        }


        public List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem> ActionItems= new List<Syncfusion.Blazor.SplitButtons.DropDownMenuItem>();



        private SfCheckBox<bool?> expanderCheckbox;
        public bool Checked { get; set; } = true;

        private string textVal { get; set; }

        private string target { get; set; } = "#containerSpin";

        public string defVal = "";

        public string nameOfString = "";

        public bool notloaded { get; set; } = true;

        /// <summary>
        /// Passed to the field components as blurredPassMS. It tells the caller's EditContext that
        /// the named property of PageData changed, so the form's validator checks that field and
        /// its messages refresh; a null field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null) {
                    var fieldTemp = new FieldIdentifier(PageData, fieldN);

                    if(fieldTemp.FieldName != null && fieldTemp.Model != null)
                    {

                        // NotifyFieldChanged marks the field as modified and runs field
                        // validation; NotifyValidationStateChanged then asks message displays to
                        // redraw.
                        args.NotifyFieldChanged(fieldTemp);
                        args.NotifyValidationStateChanged();

                    }
                        
            }           

            }


        private SfDialog DialogObj;

        public bool isLookingUp;

    [Inject]
    private HttpService httpService { get; set; }



     [Inject]
     private HttpClient _httpClient { get; set; }



      public Customers pageDataEntity;
      public ValidationMessage<Customers> valMessage;


           
  /// <summary>
  /// Wired to the dialog's Closed event, so it runs whenever the dialog closes, through its close
  /// icon or through the HideAsync at the end of HandleValidSubmit.
  /// </summary>
  public async void diaClose(CloseEventArgs arsg)
  {

    dialogClosed.Invoke(true);
    
  }
          public List<MiniHierarchyDefinitions> HierarchyDefs {get;set;} = new List<MiniHierarchyDefinitions>();



      private async void onRowUsersChange(int args)
      {

      }

      /// <summary>
      /// Form keypress handler; only the Enter key changes anything, by setting avoidSaveOnEnter.
      /// </summary>
      public async void keypressH(KeyboardEventArgs args)
      {

        if(args.Key == "Enter")
        {
             avoidSaveOnEnter = true;
        }
          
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

      public async void setFocusedStockCat(bool args)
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
      /// Re-renders after the alert dialog closes; the flag it receives is not used.
      /// </summary>
      public async void diagClosedAlert(bool args)
      {

            StateHasChanged();


      }


/// <summary>
/// Entry point for callers. The data load is awaited before ShowAsync, so the dialog opens with
/// PageData and both dropdown lists already set. Being async void, it cannot be awaited by the
/// caller, and its exceptions do not reach the caller.
/// </summary>
public async void openDialog(Customers ro)
    {

        await setDataForPage(ro);

        await DialogObj.ShowAsync();

        
    }


/// <summary>
/// Runs when the payment types editor closes: refetches the list from the server, hands the new
/// collection to the dropdown, then re-renders. typesDD must already be captured, which happens
/// only when the form was rendered outside editing mode.
/// </summary>
public async void paymentTypesDialogClosed(bool args)
    {


            await setPaymentTypes();
            typesDD.triggerBinding2(_paymentTypes);
            StateHasChanged();


    }

    /// <summary>
    /// Same reload as paymentTypesDialogClosed, for the terms list and termsDD.
    /// </summary>
    public async void paymentTermsDialogClosed(bool args)
    {


            await setPaymentTerms();
            termsDD.triggerBinding2(_paymentTerms);

            
            
            StateHasChanged();


    }

    /// <summary>
    /// The argument is not read: the lookup uses the ID already stored on PageData and sets the
    /// PaymentType navigation property to the matching list item, or to null when none matches.
    /// </summary>
    public async void PTypeVChange(long? args)
    {
        PageData.PaymentType = _paymentTypes.FirstOrDefault(x => x.PaymentTypeID == PageData.PaymentTypeID);

        StateHasChanged();
    }

    /// <summary>
    /// Same lookup as PTypeVChange, matching TermID against PageData.PaymentTermID to set
    /// PaymentTerm.
    /// </summary>
    public async void PTermVChange(long? args)
    {
        PageData.PaymentTerm = _paymentTerms.FirstOrDefault(x => x.TermID == PageData.PaymentTermID);

        StateHasChanged();
    }

    /// <summary>
    /// Called by the term dropdown's edit action; the current list is handed to the editor dialog,
    /// whose close later triggers paymentTermsDialogClosed.
    /// </summary>
    public void editTerm(string args)
    {
        paymentTermsDDDialog.openDialog(_paymentTerms);
        StateHasChanged();
    }

    public void editType(string args)
    {
        paymentTypesDDDialog.openDialog(_paymentTypes);
        StateHasChanged();
    }

    /// <summary>
    /// Fetches all payment terms, awaiting httpService.setToken before the request. The options
    /// keep property names case-sensitive and resolve $id/$ref reference metadata, with nesting
    /// allowed up to 128 levels. A non-success status makes GetFromJsonAsync throw
    /// HttpRequestException, which leaves the old list in place.
    /// </summary>
    public async Task setPaymentTerms()
    {
        await httpService.setToken();

        // A default token can never be cancelled, so the request runs until it completes or the
        // client's own timeout ends it.
        CancellationToken token = new CancellationToken();

        var options = new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve,MaxDepth =128};

        var paymentTerms = await _httpClient.GetFromJsonAsync<List<Payment_Terms>>("/GetPaymentTerms", options, token);

        // A JSON null body yields a null list, which this constructor rejects with
        // ArgumentNullException.
        _paymentTerms = new ObservableCollection<Payment_Terms>(paymentTerms);
    }

    /// <summary>
    /// Same steps as setPaymentTerms, against the payment types endpoint.
    /// </summary>
    public async Task setPaymentTypes()
    {
        await httpService.setToken();

        CancellationToken token = new CancellationToken();

        var options = new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve,MaxDepth =128};

        var paymentTypes = await _httpClient.GetFromJsonAsync<List<Payment_Types>>("/GetPaymentTypes", options, token);

        _paymentTypes = new ObservableCollection<Payment_Types>(paymentTypes);
    }


         /// <summary>
         /// Reloads only when selectedCustomer compares unequal to PageData with !=; passing the
         /// record already held refetches neither list and leaves PageData as is. Always returns
         /// true.
         /// </summary>
         public async Task<bool> setDataForPage(Customers selectedCustomer)

      {

        if(PageData != selectedCustomer)
        {

            await setDataSources(selectedCustomer);

            
        }

        
        return true;
      }

    /// <summary>
    /// The lists are loaded before PageData is assigned, so the re-render that follows already has
    /// both dropdown sources for the new record. Always returns true.
    /// </summary>
    public async Task<bool> setDataSources(Customers selectedContacts)
    {
        await setDropdownSources();

        PageData = selectedContacts;

        StateHasChanged();

        return true;
    }

    /// <summary>
    /// Loads types, then terms, one after the other; an exception in the first skips the second.
    /// </summary>
    public async Task<bool> setDropdownSources()
    {
        await setPaymentTypes();
        await setPaymentTerms();

        return true;
    }

/// <summary>
/// Re-copies the cascaded flag each time parameters are set, so a change of the editing flag above
/// this component swaps the fields and the rename controls on the next render.
/// </summary>
protected override async Task OnParametersSetAsync()
    {
               _isEditing = isEditing;
        
    }



      /// <summary>
      /// isVisEx flips on every change, whatever the new value. The expander callback gets the
      /// checked state with PanelGUID only when the value is not null, while fieldUpdatedCasc is
      /// called in every case.
      /// </summary>
      public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
      {



                  isVisEx = !isVisEx;

                if(args.Checked != null)
             {

            
            expanderChanged(args.Checked.Value, PanelGUID);

             }



             fieldUpdatedCasc(true);



        StateHasChanged();
          
      }

              /// <summary>
              /// OnValidSubmit handler, so it runs only after the form's validator accepts
              /// PageData. The null check on SpinnerObj lets the save go on without a spinner if
              /// the reference was never captured.
              /// </summary>
              private async void HandleValidSubmit()
        {

            if(SpinnerObj != null) {
            await SpinnerObj.ShowAsync();  
            }



       await httpService.setToken();

    CancellationToken token = new CancellationToken();


    var optionsy = new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve,MaxDepth =128};

    // Sends the whole PageData record, with the same reference-preserving options used for
    // reading.
    var responseN2 = await _httpClient.PutAsJsonAsync("/UpdateCustomer", PageData,optionsy, token);

    // The response body is read as a bool only on a success status. A failed status or a false
    // value only shows the error toast. The parent
    // callback, the spinner hide and the dialog close below run whatever the result.
    var isAuthorizedObj = responseN2.IsSuccessStatusCode && await responseN2.Content.ReadFromJsonAsync<bool>(optionsy);


    if (isAuthorizedObj == false)
    {

        await ToastObjE.ShowAsync();

    }


                additionalDetailsCreated(true);


                    if(SpinnerObj != null) {
            await SpinnerObj.HideAsync();  
            }

await DialogObj.HideAsync();
            Console.WriteLine("OnValidSubmit");

      }
            /// <summary>
            /// Runs when validation fails and only writes a log line; the failing messages are
            /// shown by the ValidationSummary in the form.
            /// </summary>
            private async void HandleInValidSubmit()
        {

            Console.WriteLine("OnInvalidValidSubmit");
        }


        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

    [Parameter] public bool ExpanderChangedd {get;set;}

    [Parameter] public int selContact{get; set;}


        /// <summary>
        /// The record the form edits. It starts as an empty Customers so the first render has a
        /// model, and setDataSources replaces it with the caller's object. Field changes are
        /// written straight onto that object, so the caller sees them before any save.
        /// </summary>
        public Customers PageData { get; set; } = new Customers();

        private SfSpinner SpinnerObj;

        private bool avoidSaveOnEnter;

        protected override async Task OnInitializedAsync()
        {

        }

        private async Task loadActionList()
        {

StateHasChanged();
            
        }

        public async void MoreClick(Syncfusion.Blazor.SplitButtons.MenuEventArgs args)
        {

        }


 public async void setFocused(bool args)
      {
        
      }


public async void tabSelected()
{

}

public async void tabSelectedReload()
{

}

/// <summary>
/// Runs its block only on the first render. The 1.5 second delay keeps notloaded true, so the
/// dialog body shows a skeleton; clearing the flag and calling StateHasChanged then swaps in the
/// form. A record opened within that window stays behind the skeleton until the delay ends.
/// </summary>
protected override async Task OnAfterRenderAsync(bool firstRender)
        {


            if(firstRender == true)
            {

            ObjectReference = DotNetObjectReference.Create(this);

                // Copies the parent's initial expander visibility; later changes of isVisExp are
                // not copied here.
                isVisEx = isVisExp;

                CanRenderDetails = true;
            
                Console.WriteLine("initcontdetails");


 // Clears the parameter locally only; a parent re-render can set it again.
 if(ExpanderChangedd == true)
 {
ExpanderChangedd = false;
 }



            await  loadActionList();


            await Task.Delay(1500);


      notloaded = false;



      this.StateHasChanged();

            }

        }


         /// <summary>
         /// Replaces the record's hierarchy links with one entry per selected hierarchy definition
         /// ID. For each ID the definition is fetched from the server, and a link is built from the
         /// customer ID and the returned definition ID. A null selection leaves an empty
         /// collection.
         /// </summary>
         public async void hierarchySet(System.Nullable<int>[] args)
        {

          // There is no null check here, unlike in HandleValidSubmit, so a render must already
          // have captured the spinner.
          await SpinnerObj.ShowAsync();


           // On platforms other than Android and iOS a 2 second pause runs before any work, with
           // the spinner already showing.
           if (!(OperatingSystem.IsAndroid()) && !(OperatingSystem.IsIOS()))
        {
             await Task.Delay(2000);
        }
   



            if(args == null) {

                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();


            } else {



                // The collection is replaced rather than cleared, so earlier links are dropped
                // whatever the new selection holds.
                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();

                foreach (var item in args)
                {



  await httpService.setToken();



    CancellationToken token = new CancellationToken();



    var options = new JsonSerializerOptions() { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve,MaxDepth =128};


            // Value throws InvalidOperationException for a null element; requests run one at a
            // time in selection order.
            var HCLID = item.Value;



    // A non-success status throws HttpRequestException, leaving in place the links built so far.
    var isAuthorizedObj = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID).ToString(), options, token);



        
        HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();


        // Exact type check: an object of a type derived from Customers would not match, and both
        // IDs on the new link would stay at their defaults.
        if(PageData.GetType() == typeof(Customers))
            {

                HCL.StockID = PageData.CustomerID;

                HCL.CompanyHierarchyDefinitionsID = isAuthorizedObj.HierarchyDefinitionID;

            }

         

        // Duplicate check by definition ID, so the first link for an ID wins: a selection of 3, 3
        // and 5 ends with two links when each request returns the definition it asked for.
        if(!(PageData.HierarchyCompanyLookup.Any(x=>x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID)))
        {

            PageData.HierarchyCompanyLookup.Add(HCL);
            
        }

                }
            }

                  await SpinnerObj.HideAsync();

        }

         public bool CanRenderDetails;


           bool selDD = false;

        System.Nullable<int>[] selectVals;


        /// <summary>
        /// Disposes ObjectReference without clearing ActionItems, unlike Dispose and DisposeAsync.
        /// </summary>
        public async void DisposeOld()
        {
            if(ObjectReference != null)
			  ObjectReference?.Dispose();
        }

        /// <summary>
        /// Markup built by hand in place of a Razor template. Each sequence number is a fixed
        /// constant for its call site, which the diffing relies on to match frames between renders.
        /// The helper methods wrap their frames in OpenRegion so their own numbering can restart at
        /// 0 without clashing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Error toast, captured as ToastObjE and shown by HandleValidSubmit; its content is
            // the ToastContentE text.
            builder.OpenComponent<SfToast>(0);
            builder.AddComponentParameter(1, "Title", "Info");
            builder.AddComponentParameter(2, "CssClass", "ToastTopE");
            builder.AddComponentParameter(3, "Timeout", 1500);
            builder.AddComponentParameter(4, "ShowCloseButton", true);
            builder.AddComponentParameter(5, "ShowProgressBar", true);
            builder.AddComponentParameter(6, "Icon", "e-meeting");
            builder.AddComponentParameter(7, "Content", ToastContentE);
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)RenderToastSettings);
            builder.AddComponentReferenceCapture(9, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            // Editors for the payment type and term lists. Their dialogClosed callbacks reload the
            // lists, and editType and editTerm open them through the captured references.
            builder.OpenComponent<PaymentTypesDDDialog<Payment_Types>>(10);
            builder.AddComponentParameter(11, "dialogClosed", new Action<bool>(paymentTypesDialogClosed));
            builder.AddComponentReferenceCapture(12, value => paymentTypesDDDialog = (PaymentTypesDDDialog<Payment_Types>)value);
            builder.CloseComponent();

            builder.OpenComponent<PaymentTermsDDDialog<Payment_Terms>>(13);
            builder.AddComponentParameter(14, "dialogClosed", new Action<bool>(paymentTermsDialogClosed));
            builder.AddComponentReferenceCapture(15, value => paymentTermsDDDialog = (PaymentTermsDDDialog<Payment_Terms>)value);
            builder.CloseComponent();

            builder.OpenComponent<AlertDialog>(16);
            builder.AddComponentParameter(17, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(18, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.AddMarkupContent(19, "<div id=\"containerSpin\"></div>");

            // Shared spinner with a cube loader template; HandleValidSubmit and hierarchySet show
            // and hide it through SpinnerObj.
            builder.OpenComponent<SfSpinner>(20);
            builder.AddComponentParameter(21, "Size", "80");
            builder.AddComponentParameter(22, "ZIndex", "1000");
            builder.AddComponentParameter(23, "ChildContent", (RenderFragment)(spinner =>
            {
                spinner.OpenComponent<SpinnerTemplates>(0);
                spinner.AddComponentParameter(1, "Template", (RenderFragment)(template =>
                {
                    template.OpenComponent<CubeLoader>(0);
                    template.CloseComponent();
                }));
                spinner.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(24, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            // The modal starts hidden because Visible is false, and openDialog shows it through
            // DialogObj.ShowAsync.
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "id", "targetSitesPaymentDetailsPage");
            builder.OpenComponent<SfDialog>(27);
            builder.AddComponentParameter(28, "ZIndex", 999d);
            builder.AddComponentParameter(29, "Width", "600px");
            builder.AddComponentParameter(30, "Height", "100%");
            builder.AddComponentParameter(31, "Visible", false);
            builder.AddComponentParameter(32, "IsModal", true);
            builder.AddComponentParameter(33, "AllowDragging", false);
            builder.AddComponentParameter(34, "ShowCloseIcon", true);
            builder.AddComponentParameter(35, "ChildContent", (RenderFragment)RenderDialogContent);
            builder.AddComponentReferenceCapture(36, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            // The style block is written as raw markup after the dialog on every render.
            builder.AddMarkupContent(37, PageStyles);
        }

        private void RenderToastSettings(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ToastAnimationSettings>(0);
            builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(animation =>
            {
                animation.OpenComponent<ToastShowAnimationSettings>(0);
                animation.AddComponentParameter(1, "Effect", ToastEffect.FadeIn);
                animation.CloseComponent();

                animation.OpenComponent<ToastHideAnimationSettings>(2);
                animation.AddComponentParameter(3, "Effect", ToastEffect.FadeOut);
                animation.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<ToastPosition>(2);
            builder.AddComponentParameter(3, "X", "Right");
            builder.CloseComponent();
        }

        /// <summary>
        /// Dialog children: the Closed event wired to diaClose, a fixed header, the body, and
        /// centred placement.
        /// </summary>
        private void RenderDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogEvents>(0);
            builder.AddComponentParameter(1, "Closed", EventCallback.Factory.Create<CloseEventArgs>(this, diaClose));
            builder.CloseComponent();

            builder.OpenComponent<DialogTemplates>(2);
            builder.AddComponentParameter(3, "Header", (RenderFragment)(header =>
                header.AddMarkupContent(0, "<div style=\"text-align: left;font-weight:350;\">Payment Details</div>")));
            builder.AddComponentParameter(4, "Content", (RenderFragment)RenderDialogBody);
            builder.CloseComponent();

            builder.OpenComponent<DialogPositionData>(5);
            builder.AddComponentParameter(6, "X", "center");
            builder.AddComponentParameter(7, "Y", "center");
            builder.CloseComponent();
        }

        private void RenderDialogBody(RenderTreeBuilder builder)
        {
            // While notloaded is true only a skeleton is rendered, so the form and its component
            // references are not built yet.
            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(0);
                builder.CloseComponent();
                return;
            }

            // Because Model is set, EditForm builds a new EditContext whenever PageData points to
            // a different object, which drops the validation state of the previous record.
            builder.OpenComponent<EditForm>(1);
            builder.AddComponentParameter(2, "Model", PageData);
            builder.AddComponentParameter(3, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
            builder.AddComponentParameter(4, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
            builder.AddComponentParameter(5, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
            // The EditContext argument is ignored; the fields read PageData directly.
            builder.AddComponentParameter(6, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormFields));
            builder.AddComponentReferenceCapture(7, value => mainForm = (EditForm)value);
            builder.CloseComponent();
        }

        private void RenderFormFields(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "fieldset");
            // Spreads the result of DisableFormFunction, so without EditSites permission the
            // fieldset and every control in it are disabled.
            builder.AddMultipleAttributes(1, DisableFormFunction());

            builder.OpenComponent<FluentValidator>(2);
            builder.CloseComponent();

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "container-fluid");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row mt-3");

            // Each field follows the same pattern: outside editing mode the real control is
            // rendered; in editing mode admins get a rename control for that field's label
            // instead, and other users get nothing in that slot.
            if (!_isEditing)
            {
                RenderPaymentDropDown(builder, 7, _paymentTypes, "PaymentTypeID", "Payment Type", "Name", "PaymentTypeID",
                    PageData.PaymentTypeID, value => PageData.PaymentTypeID = value, PTypeVChange, editType,
                    component => typesDD = component);
            }
            else if (permMethods.isAdmin())
            {
                RenderRenameField(builder, 8, "Payment Type", "PaymentTypeID");
            }

            if (!_isEditing)
            {
                RenderPaymentDropDown(builder, 9, _paymentTerms, "PaymentTermID", "Payment Term", "TextValue", "TermID",
                    PageData.PaymentTermID, value => PageData.PaymentTermID = value, PTermVChange, editTerm,
                    component => termsDD = component);
            }
            else if (permMethods.isAdmin())
            {
                RenderRenameField(builder, 10, "Payment Term", "PaymentTermID");
            }

            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "row mt-3");

            if (!_isEditing)
            {
                builder.OpenComponent<CheckBoxField>(13);
                builder.AddComponentParameter(14, "entityType", PageData.GetType());
                builder.AddComponentParameter(15, "entityTypeOverride", "Sites");
                builder.AddComponentParameter(16, "regionalVocab", regionalVocab);
                builder.AddComponentParameter(17, "Disabled", permMethods.Permission.EditSites);
                builder.AddComponentParameter(18, "renameFields", renameFields);
                builder.AddComponentParameter(19, "nameOfString", "OnHold");
                builder.AddComponentParameter(20, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddComponentParameter(21, "defaultNameOfString", "On Hold");
                builder.AddComponentParameter(22, "CustomCheckBoxValue", PageData.OnHold);
                builder.AddComponentParameter(23, "CustomCheckBoxValueChanged",
                    EventCallback.Factory.Create<bool?>(this, value => PageData.OnHold = value));
                builder.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                RenderRenameField(builder, 24, "On Hold", "OnHold");
            }

            if (!_isEditing)
            {
                builder.OpenComponent<TextboxField>(25);
                builder.AddComponentParameter(26, "entityType", PageData.GetType());
                builder.AddComponentParameter(27, "entityTypeOverride", "Sites");
                builder.AddComponentParameter(28, "isReadOnly", false);
                builder.AddComponentParameter(29, "Disabled", permMethods.Permission.EditSites);
                builder.AddComponentParameter(30, "regionalVocab", regionalVocab);
                builder.AddComponentParameter(31, "renameFields", renameFields);
                builder.AddComponentParameter(32, "nameOfString", "OnHoldStatus");
                builder.AddComponentParameter(33, "defaultNameOfString", "On Hold Status");
                builder.AddComponentParameter(34, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddComponentParameter(35, "CustomTextValue", PageData.OnHoldStatus);
                builder.AddComponentParameter(36, "CustomTextValueChanged",
                    EventCallback.Factory.Create<string>(this, value => PageData.OnHoldStatus = value));
                builder.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                RenderRenameField(builder, 37, "On Hold Status", "OnHoldStatus");
            }

            builder.CloseElement();
            builder.CloseElement();

            // The save button and validation summary exist only outside editing mode, so in
            // editing mode this form has no submit button.
            if (!_isEditing)
            {
                builder.OpenComponent<ValidationSummary>(38);
                builder.CloseComponent();
                builder.AddMarkupContent(39, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Shared builder for the two ID dropdowns. Two callbacks come back on value changes:
        /// setValue stores the new ID on PageData through CustomDropDownValueChanged, and
        /// valueChanged runs through ValueChanged to refresh the matching navigation property.
        /// setReference receives the created component so the caller can keep it in typesDD or
        /// termsDD.
        /// </summary>
        private void RenderPaymentDropDown<TItem>(RenderTreeBuilder builder, int sequence, ObservableCollection<TItem> dataSource,
            string fieldName, string defaultName, string itemText, string itemValue, long? value,
            Action<long?> setValue, Action<long?> valueChanged, Action<string> editCalled,
            Action<DropDownListFieldLong<TItem>> setReference)
        {
            // The region gives this dropdown its own sequence space, so the inner numbers 0 to 18
            // can repeat for the second dropdown.
            builder.OpenRegion(sequence);
            builder.OpenComponent<DropDownListFieldLong<TItem>>(0);
            builder.AddComponentParameter(1, "entityType", PageData.GetType());
            builder.AddComponentParameter(2, "entityTypeOverride", "Sites");
            builder.AddComponentParameter(3, "Disabled", permMethods.Permission.EditSites);
            builder.AddComponentParameter(4, "regionalVocab", regionalVocab);
            builder.AddComponentParameter(5, "showClear", true);
            builder.AddComponentParameter(6, "renameFields", renameFields);
            builder.AddComponentParameter(7, "editCalled", editCalled);
            builder.AddComponentParameter(8, "nameOfString", fieldName);
            builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<long?>(this, valueChanged));
            builder.AddComponentParameter(10, "DataSource", dataSource);
            builder.AddComponentParameter(11, "itemText", itemText);
            builder.AddComponentParameter(12, "itemValue", itemValue);
            // Both dropdowns get setFocusedStockCat as their focus callback, and its body is
            // empty.
            builder.AddComponentParameter(13, "focussedPassMS", new Action<bool>(setFocusedStockCat));
            builder.AddComponentParameter(14, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
            builder.AddComponentParameter(15, "defaultNameOfString", defaultName);
            builder.AddComponentParameter(16, "CustomDropDownValue", value);
            builder.AddComponentParameter(17, "CustomDropDownValueChanged", EventCallback.Factory.Create<long?>(this, setValue));
            builder.AddComponentReferenceCapture(18, component => setReference((DropDownListFieldLong<TItem>)component));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds one rename control for a field label, with Sites as the override name; a rename
        /// reaches fieldUpdated and then the parent's fieldUpdatedCasc.
        /// </summary>
        private void RenderRenameField(RenderTreeBuilder builder, int sequence, string defaultValue, string fieldName)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md");
            builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen>(2);
            builder.AddComponentParameter(3, "updatedField", new Action<bool>(fieldUpdated));
            builder.AddComponentParameter(4, "entityType", PageData.GetType());
            builder.AddComponentParameter(5, "regionalVocab", regionalVocab);
            builder.AddComponentParameter(6, "renameFields", renameFields);
            builder.AddComponentParameter(7, "defaultValue", defaultValue);
            builder.AddComponentParameter(8, "nameOfString", fieldName);
            builder.AddComponentParameter(9, "overrideName", "Sites");
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Page-wide styles, including the orange-red ToastTopE class used by the error toast.
        /// </summary>
        private const string PageStyles = @"<style>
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

    .DialogClassCustPayD {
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
</style>";

          /// <summary>
          /// Clears the menu items and releases ObjectReference; Dispose does the same for callers
          /// that dispose synchronously.
          /// </summary>
          public async ValueTask DisposeAsync()
        {
            ActionItems.Clear();
            if(ObjectReference != null)
			  ObjectReference?.Dispose();
        }

              public async void Dispose()
        {
            ActionItems.Clear();
            if(ObjectReference != null)
			  ObjectReference?.Dispose();
        }

        /// <summary>
        /// Pairs a nullable hierarchy definition ID with a display name.
        /// </summary>
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }

            public string Name { get; set; }
        }
        
    }
}
