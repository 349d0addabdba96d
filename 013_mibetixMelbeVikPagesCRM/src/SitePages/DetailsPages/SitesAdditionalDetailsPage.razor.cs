/*
 * Shows a modal dialog for editing the additional details of a Customers record: dates, last
 * editor, notes, fax, website, other email and phone, region and assigned user. The render tree is
 * built by hand in BuildRenderTree and its fragment methods. A parent calls openDialog, which sets
 * PageData through setDataForPage and setDataSources and then shows the SfDialog. On first render
 * the component fetches users and regions over HTTP, waits, then clears notloaded so the form
 * replaces the skeleton. A valid submit PUTs PageData to /UpdateCustomer, reports failure with a
 * toast, notifies the parent and hides the dialog. When the cascaded editing flag is set, admins
 * see rename blocks in place of the input fields.
 */
using Blazored.LocalStorage;
using global::mibetix.UIComponents.Components.GenericControls.Dialogs;
using global::mibetix.UIComponents.Components.GenericControls.TextBox;
using global::mibetix.UIComponents.Components.GenericControls.RenameField;
using global::mibetix.shared.ModelsAuthCore;
using global::mibetix.shared.ModelsCore;
using global::mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Syncfusion.Blazor.Popups;
using System.Net.Http.Json;
using Syncfusion.Blazor.SplitButtons;
using global::mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Notifications;
using System.Net.Http;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using TextBoxField = mibetix.UIComponents.Components.GenericControls.TextBox.TextboxField;
using Syncfusion.Blazor.Spinner;
using System.Security.Cryptography.X509Certificates;
using DropDownListField = mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<mibetix.shared.ModelsCore.Regions>;

namespace mibetix.MelbeVik.Pages.CRM.SitePages.DetailsPages
{
    /// <summary>
    /// The class is routable at this path, and it can also be rendered as a child; its [Parameter]
    /// and cascading properties are filled only by whatever renders it.
    /// </summary>
    [Route("/CRM/SitePages/SitesAdditionalDetailsPage")]
    public class SitesAdditionalDetailsPage : ComponentBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Created on the first render, and disposed by DisposeOld, Dispose and DisposeAsync.
        /// </summary>
        DotNetObjectReference<SitesAdditionalDetailsPage> ObjectReference;

        /// <summary>
        /// Region dropdown data source. setRegions replaces this collection with a new instance
        /// instead of filling it, so regionsDialogClosed has to hand the new instance to regionDD
        /// explicitly.
        /// </summary>
        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();



        /// <summary>
        /// Every request in this class first awaits httpService.setToken() and then goes through
        /// _httpClient.
        /// </summary>
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }


        /// <summary>
        /// Captured when BuildRenderTree renders the AlertDialog; closing that dialog calls
        /// diagClosedAlert.
        /// </summary>
        AlertDialog AlertDialogs;

        /// <summary>
        /// Captured only when RegionFieldOrRename renders the dropdown, which happens when not
        /// editing; regionsDialogClosed dereferences it with the null-forgiving operator.
        /// </summary>
        DropDownListField regionDD;

        EditForm mainForm;

        SfCheckBox<bool?> expanderCheckbox;

        public Customers pageDataEntity;

        public ValidationMessage<Customers> valMessage;

        NominalsDDDialog<NominalCodes> nominalCodesDialog;

        /// <summary>
        /// Exists only after rendertitles becomes true, because BuildRenderTree renders
        /// GenericEditListDialog only in that case; editRegion waits for that render before it
        /// opens the dialog.
        /// </summary>
        GenericEditListDialog<Regions> regionTitlesDialog;

        public bool isLookingUp;

        public bool CanRenderDetails;

        bool selDD;

        int?[] selectVals;



        /// <summary>
        /// renameFields and regionalVocab are passed unchanged to every field component and rename
        /// block, so all of them resolve labels from the same cascaded lists.
        /// </summary>
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }

        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }

        [CascadingParameter(Name = "spareDropDowns")]
        private IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }


        private string ToastContent { get; set; } = "Succesfully Saved";
        /// <summary>
        /// Shown as the content of the error toast, which HandleValidSubmit displays when the save
        /// does not return true.
        /// </summary>
        private string ToastContentE { get; set; } = "Error Saving";


        /// <summary>
        /// The model bound to the EditForm and the field components, and the object
        /// HandleValidSubmit sends. setDataSources replaces it with the Customers the caller passes
        /// in.
        /// </summary>
        public Customers PageData { get; set; } = new Customers();


        /// <summary>
        /// Copied into isVisEx only on the first render; later changes to this parameter do not
        /// reach isVisEx.
        /// </summary>
        [Parameter] public bool isVisExp { get; set; }


        [CascadingParameter(Name = "configItems")]
        controlsConfigTemp ccT { get; set; }

        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }

        /// <summary>
        /// The cascaded value is copied into _isEditing in OnParametersSetAsync, and every render
        /// decision reads the copy.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }

        /// <summary>
        /// Invoked with true after every submit attempt, whether or not the save succeeded.
        /// </summary>
        [Parameter] public Action<bool> additionalDetailsCreated { get; set; }

        /// <summary>
        /// Receives the checkbox value and PanelGUID from exvisCheckChanged, and only when the
        /// checkbox reports a value.
        /// </summary>
        [Parameter] public Action<bool, string> expanderChanged { get; set; }

        [Parameter] public Action<bool> tabRefresh { get; set; }

        private bool _isEditing { get; set; }


        [Parameter] public string PanelGUID { get; set; }


        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }




        [Inject] public PermissionsMethodsClient permMethods { get; set; }

        [Inject] public NavigationManager NavigationManager { get; set; }

        [Inject] public IJSRuntime JsRuntime { get; set; }

        [Parameter] public Action<bool> contactCreated { get; set; }

        [Inject] public ILocalStorageService localStorage { get; set; }

        [Parameter] public Action<bool> dialogClosed { get; set; }


        public bool firstNameField { get; set; }


        public bool isVisEx { get; set; }



        /// <summary>
        /// Invoked without a null check by fieldUpdated and exvisCheckChanged, so a parent that
        /// triggers either path must supply it.
        /// </summary>
        [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }

        /// <summary>
        /// Passed as updatedField to each RenameFieldGen. It ignores its argument and always
        /// forwards true to the parent.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc.Invoke(true);
        }


        /// <summary>
        /// Builds the attributes that are splatted onto the form's fieldset. Without the EditSites
        /// permission it returns {"disabled": true}, and an HTML disabled fieldset disables every
        /// control inside it; with the permission the dictionary is empty and no attribute is
        /// written.
        /// </summary>
        Dictionary<string, object> DisableFormFunction()
        {
            var userAttributes = new Dictionary<string, object>();
            if (!permMethods.Permission.EditSites)
            {
                userAttributes.Add("disabled", true);

            }
            return userAttributes;
        }





        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();


        public List<MiniUser> UsersL { get; set; } = new List<MiniUser>();


        /// <summary>
        /// Stays true until OnAfterRenderAsync finishes its first-render loading. While it is true,
        /// DialogBody renders a Skeleton in place of the form.
        /// </summary>
        public bool notloaded { get; set; } = true;
        void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        private string textVal { get; set; }


        /// <summary>
        /// Passed as blurredPassMS to the fields. It builds a FieldIdentifier for the named
        /// property on PageData, the EditForm's model, and notifies the EditContext so validators
        /// re-run for that field and messages refresh. A null field name makes the call do nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier fieldsd = new FieldIdentifier(PageData, fieldN);
                if (fieldsd.FieldName != null && fieldsd.Model != null)
                {
                    args.NotifyFieldChanged(fieldsd);
                    args.NotifyValidationStateChanged();
                }


            }
        }



        /// <summary>
        /// Set to true by keypressH when Enter is pressed inside the form.
        /// </summary>
        bool avoidSaveOnEnter = false;

        /// <summary>
        /// Called by the region dropdown's edit action. Setting rendertitles adds
        /// GenericEditListDialog to the next render, and that render captures regionTitlesDialog.
        /// Off Android and iOS it waits one second first so the render can complete. rendertitles
        /// is never reset here, so the dialog stays in the tree for later edits.
        /// </summary>
        public async void editRegion(string args)
        {
            rendertitles = true;

            await InvokeAsync(StateHasChanged);

            if ((!OperatingSystem.IsAndroid()) && (!OperatingSystem.IsIOS()))
            {
                await Task.Delay(1000);
            }
            regionTitlesDialog!.openDialog(1, _regions);

            StateHasChanged();
        }


        /// <summary>
        /// After the region editor closes, regions are fetched again. The new collection instance
        /// is then pushed into the dropdown, because the dropdown still holds the instance it was
        /// given when it rendered.
        /// </summary>
        public async void regionsDialogClosed(bool args)
        {
            await setRegions();
            regionDD!.triggerBinding2(_regions);

        }


        /// <summary>
        /// Posts a request with an empty search string and no hierarchy or team filter, and stores
        /// the returned MiniUser list in UsersL for the user dropdown. The options set no naming
        /// policy and match property names case-sensitively, so JSON names must match C# property
        /// names exactly; ReferenceHandler.Preserve handles $id/$ref metadata.
        /// </summary>
        public async Task setUsers()
        {
            await httpService.setToken();
            CancellationToken cancellationToken;
            cancellationToken = default(CancellationToken);

            getProfileDataSimpleData cPCC = new getProfileDataSimpleData
            {
                searcharg = "",
                HierarchyVal = null,
                teamID = null
            };



            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            List<MiniUser> _l = await (await _httpClient.PostAsJsonAsync<getProfileDataSimpleData>("/GetAllCompanyUsersMiniSimpleTask", cPCC, options, cancellationToken)).Content.ReadFromJsonAsync<List<MiniUser>>(options);



            UsersL = _l;
        }




        /// <summary>
        /// Fetches all regions with the same serializer options as setUsers and wraps them in a new
        /// ObservableCollection. If the body deserializes to null, the ObservableCollection
        /// constructor throws ArgumentNullException.
        /// </summary>
        public async Task setRegions()
        {
            await httpService.setToken();
            CancellationToken cancellationToken;
            cancellationToken = default(CancellationToken);

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            List<Regions>? _l = await _httpClient.GetFromJsonAsync<List<Regions>>("/GetRegions", options, cancellationToken);

            _regions = new ObservableCollection<Regions>(_l);
        }

        /// <summary>
        /// Wired to the SfDialog Closed event in DialogContent, and forwards the close to the
        /// parent through dialogClosed.
        /// </summary>
        public async void diaClose(CloseEventArgs arsg)
        {
            dialogClosed.Invoke(true);
        }





        private async void onRowUsersChange(int args)
        {


        }


        public async void setFocusedJobTitles(bool args)
        {

        }

        /// <summary>
        /// Passed to the region dropdown as focussedPassMS. The body is empty, so focusing the
        /// dropdown changes no state here.
        /// </summary>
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
        /// Re-renders after the AlertDialog reports that it closed.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }



        /// <summary>
        /// Captured when BuildRenderTree renders the dialog, so openDialog and HandleValidSubmit
        /// can only reach it after the first render.
        /// </summary>
        SfDialog DialogObj;

        /// <summary>
        /// Captured inside the dialog body, so it is set only once that content has rendered.
        /// HandleValidSubmit checks it for null, while hierarchySet assumes it is set.
        /// </summary>
        SfSpinner SpinnerObj;





        /// <summary>
        /// Entry point for parents. The Customers is bound before ShowAsync is awaited, so the
        /// dialog opens with that record's data in place.
        /// </summary>
        public async void openDialog(Customers ro)
        {
            await setDataForPage(ro);

            await DialogObj.ShowAsync();
        }


        /// <summary>
        /// Shows the spinner, then PUTs PageData. The save counts as a success only when the status
        /// is 2xx and the body deserializes to true; because &amp;&amp; short-circuits, the body is
        /// not read on a non-success status. For example, a 200 response with body false shows the
        /// error toast. The parent is notified, the spinner is hidden and the dialog closes on both
        /// outcomes.
        /// </summary>
        private async void HandleValidSubmit()
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }


            await httpService.setToken();
            CancellationToken cancellationToken;
            cancellationToken = default(CancellationToken);

            var optionsy = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var saveResponse = await _httpClient.PutAsJsonAsync<Customers>("/UpdateCustomer", PageData, optionsy, cancellationToken);
            bool _l = saveResponse.IsSuccessStatusCode && await saveResponse.Content.ReadFromJsonAsync<bool>(optionsy);



            if (_l == false)
            {
                await ToastObjE!.ShowAsync();
            }


            additionalDetailsCreated.Invoke(true);

            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }

            await DialogObj.HideAsync();



            Console.WriteLine("OnValidSubmit");
        }
        /// <summary>
        /// Only logs. The ValidationSummary inside the form shows the errors, and the dialog stays
        /// open.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }


        /// <summary>
        /// Captured when BuildRenderTree renders the toast, and shown by HandleValidSubmit when a
        /// save fails.
        /// </summary>
        SfToast ToastObjE;


        /// <summary>
        /// Wired to the form's keypress; it reacts only to the "Enter" key.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;

            }
        }



        [CascadingParameter]
        private Task<AuthenticationState>? authenticationStateTask { get; set; }


        [Parameter] public bool ExpanderChangedd { get; set; } = false;

        [Parameter] public int selContact { get; set; }

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        public bool Checked { get; set; } = true;

        private string target { get; set; } = "#containerSpin";

        /// <summary>
        /// Data loading happens in OnAfterRenderAsync on the first render, not here.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
        }


        /// <summary>
        /// Only triggers a re-render.
        /// </summary>
        async Task loadActionList()
        {
            StateHasChanged();
        }


        public async void MoreClick(MenuEventArgs args)
        {
        }







        public async void tabSelected()
        {

        }

        public async void tabSelectedReload()
        {
        }



        /// <summary>
        /// Rebinds only when the given Customers differs from PageData under the != operator, so
        /// passing the instance that is already bound skips setDataSources. It returns true in both
        /// cases.
        /// </summary>
        public async Task<bool> setDataForPage(Customers selectedCustomer)
        {


            if (PageData != selectedCustomer)
            {
                await setDataSources(selectedCustomer);
            }

            return true;
        }


        /// <summary>
        /// Re-read on every parameter update, so a change to the cascaded editing flag is picked up
        /// on the next render.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = this.isEditing;
        }




        /// <summary>
        /// Awaits setDropdownSources, binds the given record as PageData and re-renders so the form
        /// shows its values.
        /// </summary>
        public async Task<bool> setDataSources(Customers selectedContacts)
        {
            await setDropdownSources();
            PageData = selectedContacts;
            StateHasChanged();

            return true;
        }

        /// <summary>
        /// Completes at once with true; it loads nothing.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {
            return true;
        }


        /// <summary>
        /// Flips isVisEx whatever the event carries. The parent's expanderChanged is told only when
        /// Checked has a value; for example, a null Checked flips isVisEx but skips
        /// expanderChanged. fieldUpdatedCasc is always invoked afterwards.
        /// </summary>
        public async void exvisCheckChanged(ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if (args.Checked.HasValue)
            {
                expanderChanged.Invoke(args.Checked!.Value, PanelGUID);
            }

            fieldUpdatedCasc.Invoke(true);
            StateHasChanged();
        }


        /// <summary>
        /// Runs only on the first render. It creates the .NET object reference, copies isVisExp,
        /// clears the user and region lists, then fetches users and regions one after the other. It
        /// waits another 1.5 seconds before clearing notloaded, so the skeleton shows for at least
        /// that long after both requests finish.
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
                }

                await loadActionList();
                UsersL.Clear();
                _regions.Clear();

                await setUsers();
                await setRegions();


                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }



        /// <summary>
        /// Passed to the user dropdown as CValueChanged. The body is empty, so the selected user
        /// reaches PageData only through CustomUValueChanged.
        /// </summary>
        private async void custvalchange(Guid? args)
        {
        }

        private async void contvalchange(long? args)
        {
        }


        private async void cvalsel()
        {
        }

        public async void setFocused(bool args)
        {
        }



        /// <summary>
        /// Rebuilds PageData.HierarchyCompanyLookup from the selected definition IDs; a null array
        /// leaves it empty. Each ID costs one GET for its definition, and duplicates are then
        /// dropped by definition ID. For example, [3, 3, 5] makes three requests but adds two
        /// entries. A null element throws at item.Value. The IDs are filled only when PageData's
        /// runtime type is exactly Customers. Off Android and iOS it first waits two seconds with
        /// the spinner showing.
        /// </summary>
        public async void hierarchySet(int?[]? args)
        {

            await SpinnerObj!.ShowAsync();

            if ((!OperatingSystem.IsAndroid()) && (!OperatingSystem.IsIOS()))
            {
                await Task.Delay(2000);
            }



            if (args == null)
            {
                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
            }
            else
            {
                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();


                foreach (var item in args)
                {
					int HCLID = item.Value;

					await httpService.setToken();
					var cancellationToken = default(CancellationToken);

					var options = new JsonSerializerOptions
					{
						PropertyNameCaseInsensitive = false,
						ReferenceHandler = ReferenceHandler.Preserve,
						MaxDepth = 128
					};

					HierarchyDefinitions? HCDef = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>(("/GetHierarchyDefinitionById?id=" + Convert.ToInt32(HCLID)), options, cancellationToken);

					HierarchyCompanyLookup HCL = new HierarchyCompanyLookup();

					if (PageData.GetType() == typeof(Customers))
					{
						HCL.StockID = PageData.CustomerID;
						HCL.CompanyHierarchyDefinitionsID = HCDef.HierarchyDefinitionID;
					}

					if (!PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID))
					{
						PageData.HierarchyCompanyLookup.Add(HCL);
					}


				}
            }


            await SpinnerObj!.HideAsync();

        }




        /// <summary>
        /// Disposes only the .NET object reference and leaves the lists untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }


        /// <summary>
        /// Empties the user, region, hierarchy and action lists and disposes the .NET object
        /// reference. Dispose below repeats the same steps for callers that use IDisposable.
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




        public string defVal = "";
        public string nameOfString = "";


        /// <summary>
        /// Set by editRegion; while it is true, BuildRenderTree includes the region list editor.
        /// </summary>
        public bool rendertitles = false;


        /// <summary>
        /// The sequence numbers are fixed per source position, so the diffing can match elements
        /// between renders; the conditional editor uses 10–12, so adding it does not shift the
        /// numbers after it. Render order is the error toast, the optional region editor, the
        /// alert, the hidden modal dialog in its wrapper div, and then the style block.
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
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)ToastSettings);
            builder.AddComponentReferenceCapture(9, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            if (rendertitles)
            {
                builder.OpenComponent<GenericEditListDialog<Regions>>(10);
                builder.AddComponentParameter(11, "dialogClosed", new Action<bool>(regionsDialogClosed));
                builder.AddComponentReferenceCapture(12, value => regionTitlesDialog = (GenericEditListDialog<Regions>)value);
                builder.CloseComponent();
            }

            builder.OpenComponent<AlertDialog>(13);
            builder.AddComponentParameter(14, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(15, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "id", "targetCustomersAdditionalDetailsPage");
            builder.OpenComponent<SfDialog>(18);
            builder.AddComponentParameter(19, "ZIndex", 999d);
            builder.AddComponentParameter(20, "Width", "600px");
            builder.AddComponentParameter(21, "Height", "100%");
            builder.AddComponentParameter(22, "Visible", false);
            builder.AddComponentParameter(23, "IsModal", true);
            builder.AddComponentParameter(24, "AllowDragging", false);
            builder.AddComponentParameter(25, "ShowCloseIcon", true);
            builder.AddComponentParameter(26, "ChildContent", (RenderFragment)DialogContent);
            builder.AddComponentReferenceCapture(27, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(28, PageStyles);
        }


        /// <summary>
        /// Gives the error toast fade-in and fade-out effects and places it at the right.
        /// </summary>
        private void ToastSettings(RenderTreeBuilder builder)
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
        /// Connects the dialog's Closed event to diaClose, sets the fixed "Misc Details" header,
        /// uses DialogBody as the content and centres the dialog on both axes.
        /// </summary>
        private void DialogContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DialogEvents>(0);
            builder.AddComponentParameter(1, "Closed", EventCallback.Factory.Create<CloseEventArgs>(this, diaClose));
            builder.CloseComponent();

            builder.OpenComponent<DialogTemplates>(2);
            builder.AddComponentParameter(3, "Header", (RenderFragment)(header =>
                header.AddMarkupContent(0, "<div style=\"text-align: left;font-weight:350;\">Misc Details</div>")));
            builder.AddComponentParameter(4, "Content", (RenderFragment)DialogBody);
            builder.CloseComponent();

            builder.OpenComponent<DialogPositionData>(5);
            builder.AddComponentParameter(6, "X", "center");
            builder.AddComponentParameter(7, "Y", "center");
            builder.CloseComponent();
        }


        /// <summary>
        /// The spinner renders before the loading check, so SpinnerObj is captured even while only
        /// the skeleton shows. The early return keeps the EditForm out of the tree until notloaded
        /// is false. EditForm passes the onkeypress attribute, which it does not declare as a
        /// parameter, on to its form element.
        /// </summary>
        private void DialogBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfSpinner>(0);
            builder.AddComponentParameter(1, "Size", "80");
            builder.AddComponentParameter(2, "CssClass", "e-spin-overlay  overlaybg");
            builder.AddComponentParameter(3, "ZIndex", "1500");
            builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(spinner =>
            {
                spinner.OpenComponent<SpinnerTemplates>(0);
                spinner.AddComponentParameter(1, "Template", (RenderFragment)(loader =>
                {
                    loader.OpenComponent<CubeLoader>(0);
                    loader.CloseComponent();
                }));
                spinner.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(5, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            if (notloaded)
            {
                builder.OpenComponent<Skeleton>(6);
                builder.CloseComponent();
                return;
            }

            builder.OpenComponent<EditForm>(7);
            builder.AddComponentParameter(8, "Model", PageData);
            builder.AddComponentParameter(9, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
            builder.AddComponentParameter(10, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInValidSubmit));
            builder.AddComponentParameter(11, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, keypressH));
            builder.AddComponentParameter(12, "ChildContent", (RenderFragment<EditContext>)FormContent);
            builder.AddComponentReferenceCapture(13, value => mainForm = (EditForm)value);
            builder.CloseComponent();
        }


        /// <summary>
        /// Everything sits in a fieldset whose disabled state comes from DisableFormFunction, with
        /// FluentValidator supplying validation for the EditContext. In editing mode, admins also
        /// get a rename block for DisallowMobile. The ValidationSummary and the Save button appear
        /// only outside editing mode, so the form can be submitted only then.
        /// </summary>
        private RenderFragment FormContent(EditContext context) => builder =>
        {
            builder.OpenElement(0, "fieldset");
            builder.AddMultipleAttributes(1, DisableFormFunction());
            builder.OpenComponent<FluentValidator>(2);
            builder.CloseComponent();

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "container-fluid");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row mt-3");
            builder.AddContent(7, DateFieldOrRename("DateAdded", "Date Created", PageData.DateAdded, value => PageData.DateAdded = value));
            builder.AddContent(8, DateFieldOrRename("LastUpdated", "Modified Date", PageData.LastUpdated, value => PageData.LastUpdated = value));
            builder.CloseElement();

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "row mt-3");
            builder.AddContent(11, TextFieldOrRename("LastupdatedBy", "Last Modified By", PageData.LastupdatedBy, value => PageData.LastupdatedBy = value, isReadOnly: true));
            if (_isEditing && permMethods.isAdmin())
            {
                builder.AddContent(12, RenameFieldBlock("Disallow Mobile", "DisallowMobile", "Sites", "Sites"));
            }
            builder.CloseElement();

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "row mt-3");
            builder.AddContent(15, TextFieldOrRename("Notes", "Notes", PageData.Notes, value => PageData.Notes = value, isReadOnly: false, isMultiLine: true));
            builder.CloseElement();

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "row mt-3");
            builder.AddContent(18, TextFieldOrRename("Fax", "Fax", PageData.Fax, value => PageData.Fax = value));
            builder.AddContent(19, TextFieldOrRename("Website", "Website", PageData.Website, value => PageData.Website = value));
            builder.CloseElement();

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "row mt-3");
            builder.AddContent(22, TextFieldOrRename("AltEmail", "Other Email", PageData.AltEmail, value => PageData.AltEmail = value));
            builder.AddContent(23, TextFieldOrRename("AltPhone", "Other Phone", PageData.AltPhone, value => PageData.AltPhone = value,
                toolTip: "This phone number is user to send SMS message alerts to customer if enabled and if main phone isn't specified. (Do not enter country code)"));
            builder.CloseElement();

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "row mt-3");
            builder.AddContent(26, RegionFieldOrRename());
            builder.AddContent(27, UserFieldOrRename());
            builder.CloseElement();

            builder.CloseElement();

            if (!_isEditing)
            {
                builder.OpenComponent<ValidationSummary>(28);
                builder.CloseComponent();
                builder.AddMarkupContent(29, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
            }

            builder.CloseElement();
        };


        /// <summary>
        /// Outside editing mode it renders a read-only date picker bound through CustomDateValue
        /// and the given setter. In editing mode only admins get a rename block, and other users
        /// see nothing for this field.
        /// </summary>
        private RenderFragment DateFieldOrRename(string fieldName, string label, DateTime? value, Action<DateTime?> setValue) => builder =>
        {
            if (!_isEditing)
            {
                builder.OpenComponent<DatePickerField>(0);
                builder.AddComponentParameter(1, "entityType", PageData.GetType());
                builder.AddComponentParameter(2, "entityTypeOverride", "Sites");
                builder.AddComponentParameter(3, "Disabled", permMethods.Permission.EditSites);
                builder.AddComponentParameter(4, "isReadOnly", true);
                builder.AddComponentParameter(5, "regionalVocab", regionalVocab);
                builder.AddComponentParameter(6, "renameFields", renameFields);
                builder.AddComponentParameter(7, "nameOfString", fieldName);
                builder.AddComponentParameter(8, "defaultNameOfString", label);
                builder.AddComponentParameter(9, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddComponentParameter(10, "CustomDateValue", value);
                builder.AddComponentParameter(11, "CustomDateValueChanged", EventCallback.Factory.Create<DateTime?>(this, setValue));
                builder.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                builder.AddContent(12, RenameFieldBlock(label, fieldName, "Sites"));
            }
        };


        /// <summary>
        /// The optional isReadOnly, isMultiLine and toolTip parameters are emitted only when given,
        /// so the TextboxField keeps its own defaults otherwise. For example, Fax omits isReadOnly,
        /// LastupdatedBy sets it to true and Notes sets it to false with multi-line. Editing mode
        /// behaves as in DateFieldOrRename.
        /// </summary>
        private RenderFragment TextFieldOrRename(string fieldName, string label, string value, Action<string> setValue,
            bool? isReadOnly = null, bool isMultiLine = false, string? toolTip = null) => builder =>
        {
            if (!_isEditing)
            {
                builder.OpenComponent<TextboxField>(0);
                builder.AddComponentParameter(1, "entityType", PageData.GetType());
                builder.AddComponentParameter(2, "entityTypeOverride", "Sites");
                if (isReadOnly.HasValue)
                {
                    builder.AddComponentParameter(3, "isReadOnly", isReadOnly.Value);
                }
                builder.AddComponentParameter(4, "Disabled", permMethods.Permission.EditSites);
                if (isMultiLine)
                {
                    builder.AddComponentParameter(5, "isMultiLine", true);
                }
                if (toolTip != null)
                {
                    builder.AddComponentParameter(6, "TTContent", toolTip);
                }
                builder.AddComponentParameter(7, "regionalVocab", regionalVocab);
                builder.AddComponentParameter(8, "renameFields", renameFields);
                builder.AddComponentParameter(9, "nameOfString", fieldName);
                builder.AddComponentParameter(10, "defaultNameOfString", label);
                builder.AddComponentParameter(11, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddComponentParameter(12, "CustomTextValue", value);
                builder.AddComponentParameter(13, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, setValue));
                builder.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                builder.AddContent(14, RenameFieldBlock(label, fieldName, "Sites"));
            }
        };


        /// <summary>
        /// The dropdown shows each region's Name and stores its RegionID in PageData.RegionID; its
        /// edit action calls editRegion. Unlike the text fields, its Disabled value comes from the
        /// EditCustomers permission.
        /// </summary>
        private RenderFragment RegionFieldOrRename() => builder =>
        {
            if (!_isEditing)
            {
                builder.OpenComponent<DropDownListField>(0);
                builder.AddComponentParameter(1, "entityType", PageData.GetType());
                builder.AddComponentParameter(2, "Disabled", permMethods.Permission.EditCustomers);
                builder.AddComponentParameter(3, "regionalVocab", regionalVocab);
                builder.AddComponentParameter(4, "renameFields", renameFields);
                builder.AddComponentParameter(5, "nameOfString", "RegionID");
                builder.AddComponentParameter(6, "DataSource", _regions);
                builder.AddComponentParameter(7, "itemText", "Name");
                builder.AddComponentParameter(8, "itemValue", "RegionID");
                builder.AddComponentParameter(9, "focussedPassMS", new Action<bool>(setFocusedRegions));
                builder.AddComponentParameter(10, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddComponentParameter(11, "editCalled", new Action<string>(editRegion));
                builder.AddComponentParameter(12, "defaultNameOfString", "Region");
                builder.AddComponentParameter(13, "CustomDropDownValue", PageData.RegionID);
                builder.AddComponentParameter(14, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, value => PageData.RegionID = value));
                builder.AddComponentReferenceCapture(15, value => regionDD = (DropDownListField)value);
                builder.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                builder.AddContent(16, RenameFieldBlock("Region", "RegionID"));
            }
        };


        /// <summary>
        /// Binds PageData.UserID to a selection from UsersL through CustomUValueChanged, and passes
        /// the whole PageData to the dropdown as well.
        /// </summary>
        private RenderFragment UserFieldOrRename() => builder =>
        {
            if (!_isEditing)
            {
                builder.OpenComponent<UsersDropDownListFieldUseID>(0);
                builder.AddComponentParameter(1, "entityType", PageData.GetType());
                builder.AddComponentParameter(2, "Disabled", permMethods.Permission.EditCustomers);
                builder.AddComponentParameter(3, "regionalVocab", regionalVocab);
                builder.AddComponentParameter(4, "renameFields", renameFields);
                builder.AddComponentParameter(5, "nameOfString", "UserID");
                builder.AddComponentParameter(6, "CValueSelect", new System.Action(cvalsel));
                builder.AddComponentParameter(7, "CValueChanged", new Action<Guid?>(custvalchange));
                builder.AddComponentParameter(8, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                builder.AddComponentParameter(9, "defaultNameOfString", "Assigned User");
                builder.AddComponentParameter(10, "pageData", PageData);
                builder.AddComponentParameter(11, "DataSource", UsersL);
                builder.AddComponentParameter(12, "CustomUValue", PageData.UserID);
                builder.AddComponentParameter(13, "CustomUValueChanged", EventCallback.Factory.Create<Guid?>(this, value => PageData.UserID = value));
                builder.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                builder.AddContent(14, RenameFieldBlock("User", "UserID"));
            }
        };


        /// <summary>
        /// overrideName and entityTypeOverride are emitted only when non-null. The DisallowMobile
        /// block passes both as "Sites", the date and text fields pass only overrideName, and the
        /// region and user blocks pass neither.
        /// </summary>
        private RenderFragment RenameFieldBlock(string defaultValue, string fieldName, string? overrideName = null, string? entityTypeOverride = null) => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-md");
            builder.OpenComponent<RenameFieldGen>(2);
            builder.AddComponentParameter(3, "updatedField", new Action<bool>(fieldUpdated));
            builder.AddComponentParameter(4, "entityType", PageData.GetType());
            if (entityTypeOverride != null)
            {
                builder.AddComponentParameter(5, "entityTypeOverride", entityTypeOverride);
            }
            builder.AddComponentParameter(6, "regionalVocab", regionalVocab);
            builder.AddComponentParameter(7, "renameFields", renameFields);
            builder.AddComponentParameter(8, "defaultValue", defaultValue);
            builder.AddComponentParameter(9, "nameOfString", fieldName);
            if (overrideName != null)
            {
                builder.AddComponentParameter(10, "overrideName", overrideName);
            }
            builder.CloseComponent();
            builder.CloseElement();
        };


        /// <summary>
        /// Rendered as raw markup after the dialog on each render, so these rules apply to the
        /// whole document while the component is shown. #container is declared twice with equal
        /// specificity, and the later height of 365px overrides the earlier 100%. ToastTopE gives
        /// the error toast its background.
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

    .DialogClassCustAd {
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

    .overlaybg {
        background-color: #42424255 !important;
        height: 110%;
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
        /// Holds a nullable hierarchy definition ID together with a display name.
        /// </summary>
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }

            public string Name { get; set; }
        }
    }
}
