/*
 * Shows a modal dialog for creating or editing one customer's fixed price for a single job type
 * (an activity item type). A caller invokes openDialog with the customer and either an existing
 * mapping or null. openDialog loads the job type list, sets PageData and opens the dialog. The
 * dialog body is an EditForm bound to PageData, and it shows a skeleton until 1.5 seconds after
 * the first render. On a valid submit, a duplicate job type is rejected with an alert; otherwise
 * the create or update requests are sent. A failed request shows an error toast, and a successful
 * one notifies the parent and hides the dialog.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Syncfusion.Blazor.Popups;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Spinner;
using TValue = mibetix.shared.ModelsCore.Customers_Activities_Items_Types_Mapping;
using mibetix.UIComponents.Components.GenericControls.RenameField;

namespace mibetix.MelbeVik.Pages.CRM.CustomerPages.DetailsPages
{
    [Route("/CRM/CustomerPages/CustomersFixedPriceDetailsEditPage")]
    public class CustomersFixedPriceDetailsEditPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render and released by DisposeOld, Dispose and DisposeAsync.
        /// </summary>
        private DotNetObjectReference<CustomersFixedPriceDetailsEditPage> ObjectReference;

        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Passed unchanged, with regionalVocab, to every field component and rename editor in the
        /// dialog.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }

        [CascadingParameter(Name = "spareDropDowns")]
        private IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }

        /// <summary>
        /// Both Dispose and DisposeAsync clear this list.
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>()
        {

        } ;

        /// <summary>
        /// Copied into isVisEx once, on the first render.
        /// </summary>
        [Parameter]
        public bool isVisExp { get; set; }

        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }

        /// <summary>
        /// Invoked with true only after a save succeeds, before the dialog is hidden.
        /// </summary>
        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }

        /// <summary>
        /// exvisCheckChanged invokes this with the checkbox value and PanelGUID.
        /// </summary>
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }

        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }   
    
        /// <summary>
        /// Copied into _isEditing whenever parameters are set. When it is true, the form shows
        /// rename editors (for admins) in place of the input fields and the Save button.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }

        [Parameter]
        public Action<bool> tabRefresh { get; set; }

        private bool _isEditing { get; set; }

        [Parameter]
        public string PanelGUID { get; set; }


        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }

        [Inject]
        public NavigationManager NavigationManager { get; set; }

        [Inject]
        public IJSRuntime JsRuntime { get; set; }




        [Parameter]
        public Action<bool> contactCreated { get; set; }

        [Inject]
        public ILocalStorageService localStorage { get; set; }


        /// <summary>
        /// Invoked from diaClose, so it runs whenever the dialog's Closed event fires, whether the
        /// dialog was hidden after a save or closed with its close icon.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        public bool firstNameField { get; set; } = false;
        public bool isVisEx { get; set; }

        /// <summary>
        /// This is invoked directly by fieldUpdated and exvisCheckChanged, so the parent must
        /// supply it wherever a rename editor or the expander checkbox can raise a change.
        /// </summary>
        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }

        public bool Checked { get; set; } = true;

        /// <summary>
        /// Passed as the updatedField callback of each RenameFieldGen. It ignores its argument and
        /// always forwards true to the parent.
        /// </summary>
        public void fieldUpdated(bool arg)
        {

            fieldUpdatedCasc(true);
        }

        /// <summary>
        /// Builds the attributes spread onto the form's fieldset. Without the EditCustomers
        /// permission it adds disabled=true, which by HTML rules disables every form control inside
        /// the fieldset. Otherwise the dictionary is empty and no attribute is written.
        /// </summary>
        private Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> attr = new Dictionary<string, object>();

            if (!permMethods.Permission.EditCustomers)
            {
                attr.Add("disabled", true);
            }
            return attr;
        }

   
        /// <summary>
        /// Model of the EditForm. openDialog replaces it with a new mapping for a create, or with
        /// the caller's mapping instance for an edit, so edits to the form change that instance
        /// directly.
        /// </summary>
        public Customers_Activities_Items_Types_Mapping PageData { get; set; } = new Customers_Activities_Items_Types_Mapping();

        public Customers_Activities_Items_Types_Mapping pageDataEntity;

        /// <summary>
        /// Only requests a re-render; the change arguments are not read.
        /// </summary>
        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)

        {
         
            this.StateHasChanged();
        }

        string textVal { get; set; }



        private SfDialog DialogObjP;
        private EditForm mainForm;

        private SfCheckBox<bool?> expanderCheckbox;

        private DropDownListFieldNN<Activities_Items_Types> jobtypeDD;

        /// <summary>
        /// ToastContentE is the text of the error toast built in BuildRenderTree.
        /// </summary>
        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";


        public ValidationMessage<TValue> valMessage;

        /// <summary>
        /// Passed as blurredPassMS to each field. When a field loses focus, the child calls this
        /// with its EditContext and the property name, for example "FixedPrice". The method builds
        /// a FieldIdentifier for that property on PageData. It then raises field-changed and
        /// validation-state-changed, so the validators run again and the messages refresh. A null
        /// name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null) { 

            var fi = new Microsoft.AspNetCore.Components.Forms.FieldIdentifier(PageData, fieldN);

            if (fi.FieldName != null && fi.Model != null)
            {
                args.NotifyFieldChanged(fi);
                args.NotifyValidationStateChanged();
            }
            }
        }
              

        /// <summary>
        /// Handler for the dialog's Closed event; it forwards true to dialogClosed.
        /// </summary>
        public async void diaClose(Syncfusion.Blazor.Popups.CloseEventArgs arsg)
        {

            dialogClosed(true);
        }
        private async void onRowUsersChange(int args)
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
        /// ValueChanged handler of the job type dropdown. It stores the chosen id on PageData and
        /// re-renders so the new selection shows.
        /// </summary>
        public async void VChange(int args)
        {
           

            PageData.ActivityItemTypeID = args;

            StateHasChanged();


        }

        /// <summary>
        /// Captured in BuildRenderTree; every failed create or update shows this toast and leaves
        /// the dialog open.
        /// </summary>
        private SfToast ToastObjE;

        ////for alert

        public void diagClosedAlert(bool args)
        {

            StateHasChanged();
        }

        private SfSpinner SpinnerObj;

        private string target { get; set; } = "#containerSpin";


        /// <summary>
        /// The customer passed to openDialog. Its mapping collection is used for the duplicate
        /// check, and the create path sends it with the new mapping.
        /// </summary>
        private Customers curS;

        /// <summary>
        /// Set by openDialog: true when no mapping was passed. HandleValidSubmit uses it to choose
        /// between the create path and the update path.
        /// </summary>
        private bool isNew;
        /// <summary>
        /// Job type id of the mapping opened for editing. The update path runs its duplicate check
        /// only when the current id differs from this value, and a successful save resets it to
        /// null.
        /// </summary>
        private int? roT;
        private AlertDialog AlertDialogs;

        /// <summary>
        /// Entry point used by the parent. For an edit, setDataForPage loads the job types and then
        /// adopts the given mapping as PageData. For a create, the job types are loaded first, then
        /// a fresh mapping is linked to the customer by both CustomerID and Customer. The dropdown
        /// source is therefore filled before ShowAsync opens the dialog.
        /// </summary>
        public async void openDialog(Customers s, Customers_Activities_Items_Types_Mapping ro)
        {
            curS = s;
            if (ro != null) { roT = ro.ActivityItemTypeID; }

            if (ro != null)
            {
                isNew = false;

                await setDataForPage(ro);
            }
            else
            {
                isNew = true;
                await setDropdownSources();
                // A new model instance lets EditForm start a new EditContext, so validation state
                // from an earlier opening does not carry over.
                PageData = new Customers_Activities_Items_Types_Mapping();
                PageData.CustomerID = s.CustomerID;
                PageData.Customer = s;

            }


            await this.DialogObjP.ShowAsync();


        }

        public bool isLookingUp = false;

        public bool CanRenderDetails = false;
        

       
     

        /// <summary>
        /// OnValidSubmit handler, which runs only after EditForm validation passes. Both paths
        /// return early on a duplicate or on a failed response, leaving the dialog open. Only when
        /// every request succeeds does control reach the shared tail, which notifies the parent and
        /// hides the dialog.
        /// </summary>
        private async void HandleValidSubmit()
        {
            if (isNew)
            {
                if (PageData != null)
                {
                    // A customer may hold only one fixed price per job type. For example, with
                    // existing mappings for types 3 and 5, a new mapping for type 5 raises the
                    // alert and nothing is sent.
                    if (curS.Customers_Activities_Items_Types_Mapping.Any(sp => sp.ActivityItemTypeID == PageData.ActivityItemTypeID))
                    {
                        AlertDialogs.openDialog("Error", "Only one Job Type per Customer fixed price is allowed.");
                        return;
                    }
                 
              
                }
                // The create request carries both the new mapping and the customer it belongs to.
                createCustomerJobTypesMappingData mapdata = new createCustomerJobTypesMappingData();
                mapdata.custmap = PageData;
                mapdata.c=curS;
                await httpService.setToken();
                // ReferenceHandler.Preserve writes shared or repeated objects once, using $id/$ref
                // metadata, instead of repeating them. The same options are used to read the
                // response, and the server must accept this format.
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var response = await _httpClient.PostAsJsonAsync("/CreateCustomerJobTypesMapping", mapdata, options);

                // The create endpoint answers with a number, and -1 is treated as failure.
                var jsonResponse = await response.Content.ReadFromJsonAsync<Int64>(options);


                if (jsonResponse == -1)
                {
                    await this.ToastObjE.ShowAsync();
                    return;
                }
                await httpService.setToken();
                var options2 = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // After the mapping is created, the customer object (the same one passed to
                // openDialog) is sent to the customer update endpoint, which must answer true.
                var response2 = await _httpClient.PutAsJsonAsync("/UpdateCustomer", PageData.Customer, options2);

                var jsonResponse2 = await response2.Content.ReadFromJsonAsync<Boolean>(options2);


                if (jsonResponse2 !=true)
                {
                    await this.ToastObjE.ShowAsync();
                    return;
                }

            }
            else
            {
              
                if (PageData != null)
                {
                         // For an edit, the check runs only when the job type was changed. The
                         // edited mapping is excluded by reference, so this relies on PageData
                         // being the same instance held in the customer's collection. For example,
                         // if a mapping opened with type 3 is changed to 5 while another mapping
                         // already uses 5, the alert is shown.
                         if ( PageData.ActivityItemTypeID != roT)
                    {
                        if (curS.Customers_Activities_Items_Types_Mapping.Any(sp => !ReferenceEquals(sp, PageData) && sp.ActivityItemTypeID == PageData.ActivityItemTypeID))
                        {
                            AlertDialogs.openDialog("Error", "Only one Job Type per Customer fixed price is allowed.");
                            return;
                        }
                    }
                }
                await httpService.setToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // An edit sends only the mapping itself; a response other than true counts as
                // failure.
                var response = await _httpClient.PutAsJsonAsync("/UpdateCustomerJobTypesMapping", PageData, options);

                var jsonResponse = await response.Content.ReadFromJsonAsync<Boolean>(options);

                if (jsonResponse !=true)
                {
                    await this.ToastObjE.ShowAsync();
                    return;
                }
            }
                      
          
            // Reached only after every request on the chosen path succeeded.
            additionalDetailsCreated(true);
          roT = null;
             
            // Hiding the dialog raises its Closed event, which diaClose forwards to dialogClosed.
            await this.DialogObjP.HideAsync();
          
            Console.WriteLine("OnValidSubmit");
         }

        /// <summary>
        /// OnInvalidSubmit handler: it only logs. The ValidationSummary in the form shows the
        /// messages.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");


        }


        bool avoidSaveOnEnter = false;
        /// <summary>
        /// Handler for the form's onkeypress. Only the Enter key has an effect, which is to set
        /// avoidSaveOnEnter. The key press itself is not cancelled.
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
        public bool ExpanderChangedd { get; set; } = false;
        [Parameter]
        public int selContact { get; set; }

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



        public ScreenSizeJSInterop JSscreen { get; set; }
        /// <summary>
        /// On Android or iOS, and elsewhere when openInNewTab is set, the URL is opened through a
        /// new ScreenSizeJSInterop. Otherwise NavigationManager navigates inside the app without
        /// forcing a reload and without replacing the history entry.
        /// </summary>
        public async Task NavigateToUrlAsync(string url, bool openInNewTab)
        {
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_self");

            }
            else
            {
                if (openInNewTab)
                {
                    JSscreen = new ScreenSizeJSInterop(JsRuntime);
                    await JSscreen.openLink(url, "_self");
                }
                else
                {
                    NavigationManager.NavigateTo(url, false, false);
                }
            }
        }

        public async void tabSelected()
        {
        }
        public async void tabSelectedReload()
        {



        }




        /// <summary>
        /// Delegates to setDataSources. The returned true only signals completion and carries no
        /// status.
        /// </summary>
        public async Task<bool> setDataForPage(Customers_Activities_Items_Types_Mapping selectedCustActType)
        {
            await setDataSources(selectedCustActType);

            return true;
        }




        //Nominals

        public async Task setNominals()
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var JTMs = await _httpClient.GetFromJsonAsync<List<NominalCodes>>("/GetNominalCodes", options);

            _nominalCodes = new ObservableCollection<NominalCodes>(JTMs);



        }





        public ObservableCollection<NominalCodes> _nominalCodes { get; set; } = new ObservableCollection<NominalCodes>();

        //end Nominals

        public string defVal = "";
     
        public string nameOfString = "";


        /// <summary>
        /// Copies the cascading flag into a private field that the render code reads.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;
          
        }


        /// <summary>
        /// The dropdown source is loaded before PageData is assigned, so the list already holds the
        /// item whose id the form will select when it re-renders.
        /// </summary>
        public async Task<bool> setDataSources(Customers_Activities_Items_Types_Mapping selectedContacts)
        {
            await setDropdownSources();

            PageData = selectedContacts;
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Currently this only loads the job type list; the returned true only signals completion.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {

            
            await loadJobTypeList();

            return true;
        }

       
        /// <summary>
        /// Toggles isVisEx whatever the arguments say. It notifies the parent only when the
        /// checkbox reports a non-null state, then flags a field update and re-renders.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;

            if (args.Checked != null)
            {
                expanderChanged((bool)args.Checked, PanelGUID);
            }
            fieldUpdatedCasc(true);
            StateHasChanged();
        }

        /// <summary>
        /// While true, BuildDialogContent renders a Skeleton instead of the form;
        /// OnAfterRenderAsync clears it.
        /// </summary>
        public bool notloaded { get; set; } = true;

        /// <summary>
        /// All work happens on the first render only. The component copies isVisExp, marks the
        /// details as renderable and resets ExpanderChangedd. It then waits 1500 ms before clearing
        /// notloaded and re-rendering. For example, a dialog opened 1 second after the first render
        /// still shows the skeleton for another half second.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {


            if (firstRender == true)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                isVisEx = isVisExp;

                CanRenderDetails = true;


                 Console.WriteLine("initcontdetails");

                if (ExpanderChangedd == true)
                {
                    ExpanderChangedd = false;
                }

                await loadActionList();


                await Task.Delay(1500);

                notloaded = false;
                StateHasChanged();
            }



        }

        /// <summary>
        /// The same instance is passed as the dropdown's DataSource, so it is cleared and refilled
        /// in place rather than replaced.
        /// </summary>
        private ObservableCollection<Activities_Items_Types> _acttypes = new ObservableCollection<mibetix.shared.ModelsCore.Activities_Items_Types>();

        public async void setFocused(bool args)
        {


        }
        /// <summary>
        /// Clearing first keeps repeated openings from piling up duplicate entries. Items are added
        /// one by one to the collection the dropdown already holds. A JSON null body would make the
        /// foreach throw.
        /// </summary>
        private async Task loadJobTypeList()
        {
            _acttypes.Clear();
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var JTMs = await _httpClient.GetFromJsonAsync<List<Activities_Items_Types>>("/GetActivityItemTypes", options);

            foreach (var v in JTMs)
            {
                _acttypes.Add(v);

            }


        }






        /// <summary>
        /// Releases the DotNetObjectReference, if one was created, without clearing ActionItems.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();

            }
        }
        /// <summary>
        /// Same cleanup as Dispose: clears the action items and releases the DotNetObjectReference
        /// when the first render has created it.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            this.ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();

            }
        }

        public async void Dispose()
        {
            this.ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();

            }
        }

        /// <summary>
        /// Builds the component from these parts in order: the error toast, the alert dialog, the
        /// spinner container and spinner, the edit dialog inside its wrapper div, and a style
        /// block. Sequence numbers must stay constant and unique within each builder so the diff
        /// can match frames between renders. New frames need fresh numbers rather than renumbering
        /// existing ones.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Error toast that closes itself after 1500 ms. Its CssClass ToastTopE gets the
            // orange-red background from the style block below.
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
            // Captures the toast instance so HandleValidSubmit can call ShowAsync on it; the field
            // stays null until this frame has rendered.
            builder.AddComponentReferenceCapture(17, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            // Alert used for the duplicate job type message. Its closing callback only re-renders.
            builder.OpenComponent<AlertDialog>(18);
            builder.AddAttribute(19, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(20, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.AddMarkupContent(21, "<div id=\"containerSpin\"></div>");

            builder.OpenComponent<SfSpinner>(22);
            builder.AddAttribute(23, "Size", "80");
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(25);
                spinnerBuilder.AddAttribute(26, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(27);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(28, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "id", "targetCustomersFixedPriceDetailsEditPage");
            // Visible is false, so the dialog opens only through ShowAsync in openDialog. It is
            // modal with a close icon.
            builder.OpenComponent<SfDialog>(31);
            builder.AddAttribute(32, "ZIndex", 999d);
            builder.AddAttribute(33, "Width", "600px");
            builder.AddAttribute(34, "Height", "100%");
            builder.AddAttribute(35, "Visible", false);
            builder.AddAttribute(36, "IsModal", true);
            builder.AddAttribute(37, "ShowCloseIcon", true);
            builder.AddAttribute(38, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogEvents>(39);
                // Wires the dialog's Closed event to diaClose, which informs the parent through
                // dialogClosed.
                dialogBuilder.AddAttribute(40, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, diaClose));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogTemplates>(41);
                dialogBuilder.AddAttribute(42, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(43, "<div style=\"text-align: left;font-weight:350;\">Edit Job Type Fixed Price</div>");
                }));
                // The content is a delegate to BuildDialogContent, so it is rebuilt on each render
                // and picks up changes to notloaded, _isEditing and PageData.
                dialogBuilder.AddAttribute(44, "Content", (RenderFragment)BuildDialogContent);
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogPositionData>(45);
                dialogBuilder.AddAttribute(46, "X", "center");
                dialogBuilder.AddAttribute(47, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(48, value => DialogObjP = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            // ToastTopE here gives the error toast its background. The other rules size the page
            // and style the dialog, tables and radio labels.
            builder.AddMarkupContent(49, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassSP {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        /// <summary>
        /// Renders a Skeleton while notloaded is true. Otherwise it renders an EditForm over
        /// PageData, with one row for the job type and price and a second row for the description,
        /// inside a fieldset that lacks edit permission can disable. In editing mode each field is
        /// replaced by a RenameFieldGen for admins and by nothing for other users.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder builder)
        {
            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(0);
                builder.CloseComponent();
                return;
            }

            // EditForm makes a new EditContext when the Model instance changes, so each PageData
            // replacement starts with clean validation state.
            builder.OpenComponent<EditForm>(1);
            builder.AddAttribute(2, "Model", PageData);
            // Submitting runs validation, then calls HandleValidSubmit or HandleInValidSubmit.
            builder.AddAttribute(3, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
            builder.AddAttribute(4, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
            builder.AddAttribute(5, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
            builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                formBuilder.OpenElement(7, "fieldset");
                formBuilder.AddMultipleAttributes(8, DisableFormFunction());
                formBuilder.OpenElement(9, "div");
                formBuilder.AddAttribute(10, "class", "container-fluid");

                formBuilder.OpenElement(11, "div");
                formBuilder.AddAttribute(12, "class", "row mt-3");
                if (!_isEditing)
                {
                    formBuilder.OpenComponent<DropDownListFieldNN<Activities_Items_Types>>(13);
                    formBuilder.AddAttribute(14, "entityType", PageData.GetType());
                    formBuilder.AddAttribute(15, "Disabled", permMethods.Permission.EditCustomers);
                    formBuilder.AddAttribute(16, "regionalVocab", regionalVocab);
                    formBuilder.AddAttribute(17, "renameFields", renameFields);
                    formBuilder.AddAttribute(18, "canEdit", false);
                    formBuilder.AddAttribute(19, "nameOfString", nameof(Customers_Activities_Items_Types_Mapping.ActivityItemTypeID));
                    // VChange and CustomDropDownValueChanged both write ActivityItemTypeID; only
                    // VChange also triggers a re-render.
                    formBuilder.AddAttribute(20, "ValueChanged", EventCallback.Factory.Create<int>(this, VChange));
                    formBuilder.AddAttribute(21, "DataSource", _acttypes);
                    formBuilder.AddAttribute(22, "itemText", "Name");
                    formBuilder.AddAttribute(23, "itemValue", "ActivityItemTypeID");
                    // Focus on the dropdown is passed to setFocusedStockCat, which does nothing.
                    formBuilder.AddAttribute(24, "focussedPassMS", new Action<bool>(setFocusedStockCat));
                    formBuilder.AddAttribute(25, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                    formBuilder.AddAttribute(26, "defaultNameOfString", "Job Type");
                    // Current value of the dropdown, read from PageData on every render.
                    formBuilder.AddAttribute(27, "CustomDropDownValue", PageData.ActivityItemTypeID);
                    formBuilder.AddAttribute(28, "CustomDropDownValueChanged", EventCallback.Factory.Create<int>(this, value => { PageData.ActivityItemTypeID = value; }));
                    formBuilder.AddComponentReferenceCapture(29, value => jobtypeDD = (DropDownListFieldNN<Activities_Items_Types>)value);
                    formBuilder.CloseComponent();
                }
                else if (permMethods.isAdmin())
                {
                    formBuilder.OpenElement(30, "div");
                    formBuilder.AddAttribute(31, "class", "col-md");
                    formBuilder.OpenComponent<RenameFieldGen>(32);
                    formBuilder.AddAttribute(33, "updatedField", new Action<bool>(fieldUpdated));
                    formBuilder.AddAttribute(34, "entityType", PageData.GetType());
                    formBuilder.AddAttribute(35, "regionalVocab", regionalVocab);
                    formBuilder.AddAttribute(36, "renameFields", renameFields);
                    formBuilder.AddAttribute(37, "defaultValue", "Job Type");
                    formBuilder.AddAttribute(38, "nameOfString", nameof(Customers_Activities_Items_Types_Mapping.ActivityItemTypeID));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();
                }

                if (!_isEditing)
                {
                    formBuilder.OpenComponent<NumericFieldCurrency>(39);
                    formBuilder.AddAttribute(40, "entityType", PageData.GetType());
                    formBuilder.AddAttribute(41, "regionalVocab", regionalVocab);
                    formBuilder.AddAttribute(42, "renameFields", renameFields);
                    // Sets 0 as the currency field's minimum, for a price stored as a nullable
                    // decimal.
                    formBuilder.AddAttribute(43, "DDMin", 0m);
                    formBuilder.AddAttribute(44, "nameOfString", nameof(Customers_Activities_Items_Types_Mapping.FixedPrice));
                    formBuilder.AddAttribute(45, "defaultNameOfString", "Fixed Price");
                    formBuilder.AddAttribute(46, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                    formBuilder.AddAttribute(47, "CustomNumericValue", PageData.FixedPrice);
                    // A cleared price is stored as null.
                    formBuilder.AddAttribute(48, "CustomNumericValueChanged", EventCallback.Factory.Create<decimal?>(this, value => { PageData.FixedPrice = value; }));
                    formBuilder.CloseComponent();
                }
                else if (permMethods.isAdmin())
                {
                    formBuilder.OpenElement(49, "div");
                    formBuilder.AddAttribute(50, "class", "col-md");
                    formBuilder.OpenComponent<RenameFieldGen>(51);
                    formBuilder.AddAttribute(52, "updatedField", new Action<bool>(fieldUpdated));
                    formBuilder.AddAttribute(53, "entityType", PageData.GetType());
                    formBuilder.AddAttribute(54, "regionalVocab", regionalVocab);
                    formBuilder.AddAttribute(55, "renameFields", renameFields);
                    formBuilder.AddAttribute(56, "defaultValue", "Price");
                    formBuilder.AddAttribute(57, "nameOfString", nameof(Customers_Activities_Items_Types_Mapping.FixedPrice));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();
                }
                formBuilder.CloseElement();

                formBuilder.OpenElement(58, "div");
                formBuilder.AddAttribute(59, "class", "row mt-3");
                if (!_isEditing)
                {
                    formBuilder.OpenComponent<TextboxField>(60);
                    formBuilder.AddAttribute(61, "entityType", PageData.GetType());
                    formBuilder.AddAttribute(62, "Disabled", permMethods.Permission.EditCustomers);
                    formBuilder.AddAttribute(63, "isMultiLine", true);
                    formBuilder.AddAttribute(64, "regionalVocab", regionalVocab);
                    formBuilder.AddAttribute(65, "renameFields", renameFields);
                    formBuilder.AddAttribute(66, "nameOfString", nameof(Customers_Activities_Items_Types_Mapping.Description));
                    formBuilder.AddAttribute(67, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                    formBuilder.AddAttribute(68, "defaultNameOfString", "Description");
                    formBuilder.AddAttribute(69, "CustomTextValue", PageData.Description);
                    // Keeps the description on PageData in step with the multi-line text box.
                    formBuilder.AddAttribute(70, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, value => { PageData.Description = value; }));
                    formBuilder.CloseComponent();
                }
                else if (permMethods.isAdmin())
                {
                    formBuilder.OpenElement(71, "div");
                    formBuilder.AddAttribute(72, "class", "col-md");
                    formBuilder.OpenComponent<RenameFieldGen>(73);
                    formBuilder.AddAttribute(74, "updatedField", new Action<bool>(fieldUpdated));
                    formBuilder.AddAttribute(75, "entityType", PageData.GetType());
                    formBuilder.AddAttribute(76, "regionalVocab", regionalVocab);
                    formBuilder.AddAttribute(77, "renameFields", renameFields);
                    formBuilder.AddAttribute(78, "defaultValue", "Description");
                    formBuilder.AddAttribute(79, "nameOfString", nameof(Customers_Activities_Items_Types_Mapping.Description));
                    formBuilder.CloseComponent();
                    formBuilder.CloseElement();
                }
                formBuilder.CloseElement();

                formBuilder.CloseElement();

                // The validation summary and the Save submit button appear only outside editing
                // mode, so the form cannot be submitted while renaming fields.
                if (!_isEditing)
                {
                    formBuilder.OpenComponent<ValidationSummary>(80);
                    formBuilder.CloseComponent();
                    formBuilder.AddMarkupContent(81, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                }
                formBuilder.CloseElement();
            }));
            // Keeps a reference to the EditForm after it renders.
            builder.AddComponentReferenceCapture(82, value => mainForm = (EditForm)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Pairs a nullable hierarchy definition id, null by default, with a display name.
        /// </summary>
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; } = null;
            public string Name { get; set; }
        }
    }
}
