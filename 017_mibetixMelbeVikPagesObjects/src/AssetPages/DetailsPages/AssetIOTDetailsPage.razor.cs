/*
 * Renders a modal dialog for editing four network fields of an Assets record (IP, Port, URL1,
 * IOTKey) and saves them with a PUT to /UpdateAsset. A caller opens it with openDialog, which
 * loads the record through setDataForPage and then shows the SfDialog captured in BuildRenderTree.
 * The EditForm is bound to PageData, so every field edit is written straight onto that object. The
 * form shows a skeleton until OnAfterRenderAsync clears notloaded after its first-render delay.
 * When the cascaded editing flag is set, admins see rename controls instead of inputs, and results
 * go back to the parent through callbacks such as dialogClosed, additionalDetailsCreated,
 * expanderChanged and fieldUpdatedCasc.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Notifications;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Blazored.LocalStorage;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using System.Linq;
using mibetix.MelbeVik.Pages.CRM;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using System.Runtime;
using System.Net.Http.Json;

namespace mibetix.MelbeVik.Pages.Objects.AssetPages.DetailsPages
{
    [Route("/Objects/AssetPages/AssetIOTDetailsPage")]
    public class AssetIOTDetailsPage : ComponentBase, IDisposable, IAsyncDisposable




    {
        #region Components/Refs
        /// <summary>
        /// Created on the first render and disposed in DisposeOld, Dispose and DisposeAsync.
        /// </summary>
        DotNetObjectReference<AssetIOTDetailsPage> ObjectReference;
        /// <summary>
        /// editCategory opens this dialog with the current _cats list.
        /// </summary>
        private mibetix.UIComponents.Components.GenericControls.Dialogs.GenericEditListDialog<StockCategory> stockcategoryDialog;
        private AlertDialog AlertDialogs;
        /// <summary>
        /// Assigned by the reference capture in BuildRenderTree, so it is null until the first
        /// render; HandleValidSubmit shows it when the update is refused.
        /// </summary>
        SfToast ToastObjE;
        /// <summary>
        /// Captured from the SfDialog in BuildRenderTree; openDialog and HandleValidSubmit call
        /// into it, so both need the component to have rendered once.
        /// </summary>
        SfDialog DialogObj;
        string ToastContent { get; set; } = "Succesfully Saved";
        /// <summary>
        /// Passed as the error toast's Content parameter on each render.
        /// </summary>
        string ToastContentE { get; set; } = "Error Saving";
        private EditForm mainForm;
        SfCheckBox<bool?> expanderCheckbox;
        #endregion



        /// <summary>
        /// Model of the EditForm; setDataSources replaces it, and the setter lambdas given to
        /// BuildField write user input directly into whichever object it holds.
        /// </summary>
        public Assets? PageData { get; set; } = new Assets();

        public Assets pageDataEntity;

        public ValidationMessage<Assets> ? valMessage;
        /// <summary>
        /// Cleared in both disposal paths.
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new();
        private SfSpinner SpinnerObj;
        #region Models
        private NominalsDDDialog<NominalCodes>? nominalCodesDialog;
        #endregion
       
        #region Booleans
        
        /// <summary>
        /// Set to true by keypressH when Enter is pressed inside the form; no code in this class
        /// sets it back to false.
        /// </summary>
        bool avoidSaveOnEnter;
        public bool isLookingUp = false;
        public bool CanRenderDetails;
        public bool Checked { get; set; } = true;
        bool selDD = false;
        #endregion
        /// <summary>
        /// Selector of the empty containerSpin div that BuildRenderTree emits just before the
        /// spinner.
        /// </summary>
        private string target { get; set; } = "#containerSpin";
        #region lists
        private Nullable<int>[] selectVals;
        /// <summary>
        /// setNominals replaces this collection with a new one instead of changing the existing
        /// one, so earlier references to it keep the old items.
        /// </summary>
        public ObservableCollection<NominalCodes> _nominalCodes { get; set; } = new();

        public ObservableCollection<StockCategory> _cats { get; set; } = new();
        public string defVal = "";
        public string nameOfString = "";

        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new();

        #endregion
        #region Cascading Params
        [CascadingParameter(Name = "renameFields")]
        List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        List<RegionalVocab> regionalVocab { get; set; }

        [Parameter]
        public bool isVisExp { get; set; }
        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }
        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }
        /// <summary>
        /// Cascaded value that OnParametersSetAsync copies into _isEditing; rendering reads only
        /// the copy.
        /// </summary>
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; } = false;
        /// <summary>
        /// Decides whether BuildField renders inputs or rename controls, and whether the Save
        /// button and validation summary appear.
        /// </summary>
        private bool _isEditing { get; set; }
        #endregion

        #region Parameters
        [Parameter]
        public Action<bool> additionalDetailsCreated { get; set; }
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }
        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        #endregion
        #region Injects
        [Parameter]
        public string PanelGUID { get; set; }

        [Inject]
        private HttpService httpService { get; set; }




        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject]
        public IJSRuntime JsRuntime { get; set; }
        [Parameter]
        public Action<bool> contactCreated { get; set; }
        [Inject] public ILocalStorageService localStorage { get; set; }
        [Parameter]
        public Action<bool> dialogClosed { get; set; }

        #endregion



        public bool firstNameField { get; set; } = false;
        public bool isVisEx { get; set; } = false;
        #region action


        # endregion 



        [Parameter]
        public Action<bool> fieldUpdatedCasc { get; set; }
        /// <summary>
        /// Passed to RenameFieldGen as updatedField; it always forwards true to the parent,
        /// whatever arg is, and needs the parent to supply fieldUpdatedCasc, otherwise Invoke
        /// throws.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc.Invoke(true);
        }


        /// <summary>
        /// Builds the attribute set that AddMultipleAttributes spreads onto the form's fieldset.
        /// With EditAssets false the set is {"disabled": true}, and an HTML fieldset with disabled
        /// disables every control inside it; otherwise the set is empty and no attribute is
        /// written.
        /// </summary>
        Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();

            if (permMethods.Permission.EditAssets == false)
                result.Add("disabled", true);

            return result;
        }
        /// <summary>
        /// Only forces a re-render after a checkbox change.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            StateHasChanged();
        }

        private string textVal { get; set; }



        /// <summary>
        /// Given to each TextboxField as blurredPassMS. For a field name such as "IP" it builds a
        /// FieldIdentifier on PageData and raises field-changed and validation-state-changed on the
        /// form's EditContext, so the validator re-checks that field and the summary refreshes; a
        /// null name does nothing.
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
        #region events
        /// <summary>
        /// Bound to the dialog's Closed event; reports the close to the parent, which must supply
        /// dialogClosed.
        /// </summary>
        public async void diaClose(CloseEventArgs arsg)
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
        /// Callback given to the AlertDialog; only re-renders.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {

            StateHasChanged();
        }
        #endregion

        /// <summary>
        /// Loads the record before showing the dialog, so the form is already bound to it when it
        /// appears. As async void it cannot be awaited, and callers do not learn when loading is
        /// done.
        /// </summary>
        public async void openDialog(Assets ro)
        {
            await setDataForPage(ro);
            await DialogObj.ShowAsync();
        }
        /// <summary>
        /// EditForm calls this only after validation passes. It refreshes the token, PUTs PageData,
        /// and reads the reply with the same options; the CancellationToken built with new never
        /// cancels.
        /// </summary>
        private async void HandleValidSubmit()
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();
            // Preserve writes and reads $id/$ref metadata, so repeated or cyclic references in the
            // Assets graph are serialized as references instead of failing; MaxDepth 128 limits
            // nesting.
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            var response = await _httpClient.PutAsJsonAsync<Assets>("/UpdateAsset",
                                                                     PageData,
                                                                     options,
                                                                     cancellationToken);
            // The endpoint answers with a bool; false or an error status means the update was
            // refused, and only then is the error toast shown.
            var newlyCreatedItemId = response.IsSuccessStatusCode && await response.Content.ReadFromJsonAsync<bool>(options);

            if (newlyCreatedItemId == false)
            {
               
            await ToastObjE.ShowAsync();
            }
            // Runs whether the update succeeded or not, so the parent is told and the dialog
            // closes in both cases.
            additionalDetailsCreated(true);
            await DialogObj.HideAsync();


            Console.WriteLine("OnValidSubmit");
        }

        /// <summary>
        /// Only logs; the messages for the invalid fields come from the ValidationSummary in the
        /// form.
        /// </summary>
        private async void HandleInValidSubmit()
        {

            Console.WriteLine("OnInvalidValidSubmit");
        }


        /// <summary>
        /// Wired to the form's keypress through EditForm's unmatched attributes; only the Enter key
        /// is acted on.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {

            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }


        #region expander custom
        /// <summary>
        /// Gets or sets the authentication state task.
        /// </summary>
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }
        
        /// <summary>
        /// Reset to false on the first render if the parent passed true.
        /// </summary>
        [Parameter]
        public bool ExpanderChangedd { get; set; } = false;
        #endregion
        [Parameter]
        public Guid selContact { get; set; }



        protected async override Task OnInitializedAsync()
        {






        }
        /// <summary>
        /// Only triggers a re-render.
        /// </summary>
        private async Task loadActionList()
        {

            StateHasChanged();
        }
        /// <summary>
        /// Reloads the nominal code list after the nominal dialog closes.
        /// </summary>
        public async void nominalsDialogClosed(bool args)
        {
            await setNominals();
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
        /// The != check skips setDataSources when the incoming record is already the one shown, so
        /// reopening the dialog on the same record does no reload; it always returns true.
        /// </summary>
        public async Task<bool> setDataForPage(Assets selectedInventory)
        {
        
            if (PageData != selectedInventory)
            {
                await setDataSources(selectedInventory);
            }
            return true;
        }

        /// <summary>
        /// Fetches all nominal codes and wraps them in a new collection; a null JSON body would
        /// make the ObservableCollection constructor throw.
        /// </summary>
        public async Task setNominals()
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            List<NominalCodes> tmpDiv = await _httpClient.GetFromJsonAsync<List<NominalCodes>>("/GetNominalCodes", options, cancellationToken);
            _nominalCodes = new ObservableCollection<NominalCodes>(tmpDiv);

            
            

        }

        /// <summary>
        /// for editing
        /// </summary>
        /// <returns></returns>
        protected async override Task OnParametersSetAsync()
        {
            // Runs on every parameter update, so a new cascaded editing value takes effect on the
            // next render.
            _isEditing = isEditing;
        }


        /// <summary>
        /// Loads dropdown sources first, then swaps the model and re-renders; EditForm then sees a
        /// different Model and builds a new EditContext for it.
        /// </summary>
        public async Task<bool> setDataSources(Assets selectedContacts)
        {
            await setDropdownSources();
           
            PageData = selectedContacts;
          

            StateHasChanged();

            return true;
        }

        /// <summary>
        /// Does no loading and always returns true.
        /// </summary>
        public async Task<bool> setDropdownSources()
        {



            return true;
        }



        /// <summary>
        /// Flips isVisEx on every change, whatever the new value is, but tells the parent, along
        /// with PanelGUID, only when the checkbox reports a non-null state.
        /// </summary>
        public async void exvisCheckChanged(Syncfusion.Blazor.Buttons.ChangeEventArgs<bool?> args)
        {
            isVisEx = !isVisEx;
            if(args.Checked.HasValue)
            expanderChanged(args.Checked.Value, PanelGUID);
            StateHasChanged();
        }
        public bool notloaded { get; set; } = true;

        #region events
        
        /// <summary>
        /// On the first render only: create the object reference, copy isVisExp, wait 1500 ms, then
        /// clear notloaded and re-render so the Skeleton is replaced by the fields. A dialog opened
        /// during that wait still shows the skeleton.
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
                await Task.Delay(1500);

                notloaded = false;
                StateHasChanged();

            }
        }
        public async void setFocused(bool args)
        {
        }

        #endregion

        /// <summary>
        /// Opens the category dialog in mode 1 with the categories loaded by setCategories; the
        /// string argument is not read.
        /// </summary>
        public void editCategory(string args)
        {
            stockcategoryDialog.openDialog(1, _cats);
            StateHasChanged();
        }

        /// <summary>
        /// Rebuilds PageData.HierarchyCompanyLookup from the chosen hierarchy IDs while the spinner
        /// shows. A null array leaves an empty collection. For each ID it fetches the definition
        /// and adds a link unless one with that definition ID is already present: for [3, 3, 5] it
        /// makes three fetches but keeps two links. Every element must have a value, because .Value
        /// on an empty int? throws.
        /// </summary>
        public async void hierarchySet(Nullable<int>[] args)
        {
            await SpinnerObj.ShowAsync();
            // Fixed two-second pause after showing the spinner, before any lookup starts.
            await Task.Delay(2000);

            if (args == null)
            {
                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
            }
            else
            {


                PageData.HierarchyCompanyLookup = new Collection<HierarchyCompanyLookup>();
                foreach (var HCLID in args)
                {
                    #region slow defs
                    await httpService.setToken();
                    CancellationToken cancellationToken = new CancellationToken();

                    JsonSerializerOptions options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    HierarchyDefinitions test = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>($"/GetHierarchyDefinitionById?id={Convert.ToInt32(HCLID.Value)}", options, cancellationToken);


                    HierarchyCompanyLookup HCL = new();

                    // AssetID and definition ID are only copied when the runtime type is exactly
                    // Assets; for a derived type the link keeps its default values.
                    if (PageData.GetType() == typeof(Assets))
                    {
                        HCL.AssetID = PageData.AssetID;
                        HCL.CompanyHierarchyDefinitionsID = test.HierarchyDefinitionID;
                    }

                    if (PageData.HierarchyCompanyLookup.Any(x => x.CompanyHierarchyDefinitionsID == HCL.CompanyHierarchyDefinitionsID) == false)
                    {
                        PageData.HierarchyCompanyLookup.Add(HCL);
                    }
                    #endregion
                }

            }

            await SpinnerObj.HideAsync();
        }



        /// <summary>
        /// Fetches all stock categories and replaces _cats with a new collection, which
        /// editCategory later hands to the category dialog.
        /// </summary>
        public async Task setCategories()
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            List<StockCategory> tmpDiv = await _httpClient.GetFromJsonAsync<List<StockCategory>>("/GetStockCategory", options, cancellationToken);
            _cats = new ObservableCollection<StockCategory>(tmpDiv);

        }
        /// <summary>
        /// Disposes the object reference only; the lists are left as they are.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        #region layout
        /// <summary>
        /// Emits, in this order, the error toast, the alert dialog, the spinner target div, the
        /// spinner, the wrapped IOT dialog and a style block. The sequence numbers are fixed
        /// literals, which Blazor uses to match frames between renders, so new frames need numbers
        /// that are not already used in the same builder. The reference captures fill ToastObjE,
        /// AlertDialogs, SpinnerObj and DialogObj once rendering is done.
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
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(9);
                toastBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(11);
                    animationBuilder.AddComponentParameter(12, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(14);
                    animationBuilder.AddComponentParameter(15, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(17);
                toastBuilder.AddComponentParameter(18, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(19, value => ToastObjE = (SfToast)value);
            builder.CloseComponent();

            builder.OpenComponent<AlertDialog>(21);
            builder.AddComponentParameter(22, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(23, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();

            builder.AddMarkupContent(24, "<div id=\"containerSpin\"></div>");

            builder.OpenComponent<SfSpinner>(25);
            builder.AddComponentParameter(26, "Size", "80");
            builder.AddAttribute(27, "ChildContent", (RenderFragment)(spinnerBuilder =>
            {
                spinnerBuilder.OpenComponent<SpinnerTemplates>(28);
                spinnerBuilder.AddAttribute(29, "Template", (RenderFragment)(templateBuilder =>
                {
                    templateBuilder.OpenComponent<CubeLoader>(30);
                    templateBuilder.CloseComponent();
                }));
                spinnerBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(31, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "id", "targetAssetIOTDetailsPage");
            // Starts hidden through Visible false; only openDialog shows it and HandleValidSubmit
            // hides it.
            builder.OpenComponent<SfDialog>(35);
            builder.AddComponentParameter(36, "ZIndex", 999d);
            builder.AddComponentParameter(37, "Width", "600px");
            builder.AddComponentParameter(38, "Height", "100%");
            builder.AddComponentParameter(39, "Visible", false);
            builder.AddComponentParameter(40, "IsModal", true);
            builder.AddComponentParameter(41, "AllowDragging", false);
            builder.AddComponentParameter(42, "ShowCloseIcon", true);
            builder.AddAttribute(43, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogEvents>(44);
                // Wraps diaClose as an EventCallback so that closing the dialog also re-renders
                // this component.
                dialogBuilder.AddComponentParameter(45, "Closed", EventCallback.Factory.Create<CloseEventArgs>(this, new Action<CloseEventArgs>(diaClose)));
                dialogBuilder.CloseComponent();

                dialogBuilder.OpenComponent<DialogTemplates>(47);
                dialogBuilder.AddAttribute(48, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(49, "<div style=\"text-align: left;font-weight:350;\">IOT Details</div>");
                }));
                // Dialog content is produced by BuildDialogContent, which reads PageData and the
                // flags each time it renders.
                dialogBuilder.AddAttribute(50, "Content", (RenderFragment)BuildDialogContent);
                dialogBuilder.CloseComponent();

                // Numbers 152 to 155 do not overlap the 44 to 50 used earlier in this fragment.
                dialogBuilder.OpenComponent<DialogPositionData>(152);
                dialogBuilder.AddComponentParameter(153, "X", "center");
                dialogBuilder.AddComponentParameter(154, "Y", "center");
                dialogBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(155, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            // Page-wide styles, including the orange-red ToastTopE class that the error toast
            // uses.
            builder.AddMarkupContent(157, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassAssIOTD {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n\n    .ToastTop {\n        background-color: forestgreen !important;\n    }\n\n    .ToastTopE {\n        background-color: orangered !important;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        /// <summary>
        /// Builds the EditForm bound to PageData, with a FluentValidator inside a fieldset that
        /// DisableFormFunction can disable. Until notloaded is cleared it shows only a Skeleton;
        /// after that it lays out two rows of two fields each.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder contentBuilder)
        {
            contentBuilder.OpenComponent<EditForm>(51);
            contentBuilder.AddComponentParameter(52, "Model", PageData);
            contentBuilder.AddComponentParameter(53, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleValidSubmit)));
            contentBuilder.AddComponentParameter(54, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleInValidSubmit)));
            // onkeypress is not an EditForm parameter, so EditForm collects it as an extra
            // attribute and places it on the rendered form element.
            contentBuilder.AddComponentParameter(55, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, new Action<KeyboardEventArgs>(keypressH)));
            contentBuilder.AddAttribute(56, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                formBuilder.OpenElement(57, "fieldset");
                formBuilder.AddMultipleAttributes(58, DisableFormFunction());
                formBuilder.OpenComponent<FluentValidator>(59);
                formBuilder.CloseComponent();

                if (notloaded)
                {
                    formBuilder.OpenComponent<Skeleton>(60);
                    formBuilder.CloseComponent();
                }
                else
                {
                    formBuilder.OpenElement(61, "div");
                    formBuilder.AddAttribute(62, "class", "container-fluid");

                    formBuilder.OpenElement(63, "div");
                    formBuilder.AddAttribute(64, "class", "row mt-3");
                    // Each BuildField call uses sequence through sequence + 19, so the start
                    // values 65, 85, 108 and 128 are at least 20 apart: 65 + 19 = 84 stays below
                    // 85, and 128 + 19 = 147 stays below 148.
                    BuildField(formBuilder, 65, "IP", PageData.IP, value => PageData.IP = value);
                    BuildField(formBuilder, 85, "Port", PageData.Port, value => PageData.Port = value);
                    formBuilder.CloseElement();

                    formBuilder.OpenElement(106, "div");
                    formBuilder.AddAttribute(107, "class", "row mt-3");
                    BuildField(formBuilder, 108, "URL1", PageData.URL1, value => PageData.URL1 = value);
                    BuildField(formBuilder, 128, "IOTKey", PageData.IOTKey, value => PageData.IOTKey = value);
                    formBuilder.CloseElement();

                    formBuilder.CloseElement();

                    // Outside editing mode the form gets a validation summary and a submit button,
                    // which is what triggers OnValidSubmit or OnInvalidSubmit.
                    if (!_isEditing)
                    {
                        formBuilder.OpenComponent<ValidationSummary>(148);
                        formBuilder.CloseComponent();
                        formBuilder.AddMarkupContent(149, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                    }
                }

                formBuilder.CloseElement();
            }));
            contentBuilder.AddComponentReferenceCapture(150, value => mainForm = (EditForm)value);
            contentBuilder.CloseComponent();
        }

        /// <summary>
        /// Outside editing mode it renders a TextboxField with a two-way binding: CustomTextValue
        /// carries the current value, and CustomTextValueChanged calls the setter lambda, which
        /// writes into PageData. In editing mode admins get a RenameFieldGen keyed by the field
        /// name, and other users get no control at all. Offsets 1 to 10 and 11 to 19 do not
        /// overlap, so the two branches share one 20-number block.
        /// </summary>
        private void BuildField(RenderTreeBuilder fieldBuilder, int sequence, string fieldName, string fieldValue, Action<string> fieldValueChanged)
        {
            if (!_isEditing)
            {
                fieldBuilder.OpenComponent<TextboxField>(sequence);
                fieldBuilder.AddComponentParameter(sequence + 1, "entityType", PageData.GetType());
                fieldBuilder.AddComponentParameter(sequence + 2, "isReadOnly", false);
                // Disabled takes the EditAssets flag as given (the field hands it on as Enabled), the
                // same permission as the fieldset disable in DisableFormFunction.
                fieldBuilder.AddComponentParameter(sequence + 3, "Disabled", permMethods.Permission.EditAssets);
                fieldBuilder.AddComponentParameter(sequence + 4, "regionalVocab", regionalVocab);
                fieldBuilder.AddComponentParameter(sequence + 5, "renameFields", renameFields);
                fieldBuilder.AddComponentParameter(sequence + 6, "nameOfString", fieldName);
                fieldBuilder.AddComponentParameter(sequence + 7, "defaultNameOfString", fieldName);
                fieldBuilder.AddComponentParameter(sequence + 8, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                fieldBuilder.AddComponentParameter(sequence + 9, "CustomTextValue", fieldValue);
                fieldBuilder.AddComponentParameter(sequence + 10, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, fieldValueChanged));
                fieldBuilder.CloseComponent();
            }
            else if (permMethods.isAdmin())
            {
                fieldBuilder.OpenElement(sequence + 11, "div");
                fieldBuilder.AddAttribute(sequence + 12, "class", "col-md");
                fieldBuilder.OpenComponent<mibetix.UIComponents.Components.GenericControls.RenameField.RenameFieldGen>(sequence + 13);
                fieldBuilder.AddComponentParameter(sequence + 14, "updatedField", new Action<bool>(fieldUpdated));
                fieldBuilder.AddComponentParameter(sequence + 15, "entityType", PageData.GetType());
                fieldBuilder.AddComponentParameter(sequence + 16, "regionalVocab", regionalVocab);
                fieldBuilder.AddComponentParameter(sequence + 17, "renameFields", renameFields);
                fieldBuilder.AddComponentParameter(sequence + 18, "defaultValue", fieldName);
                fieldBuilder.AddComponentParameter(sequence + 19, "nameOfString", fieldName);
                fieldBuilder.CloseComponent();
                fieldBuilder.CloseElement();
            }
        }
        #endregion
        

        /// <summary>
        /// Small nested type that pairs a nullable hierarchy definition ID with a display name.
        /// </summary>
        public class HierarchySelectTemp
        {
            public Nullable<int> HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }
        #region  Dispose
        /// <summary>
        /// Clears the four collections and disposes the object reference, the same cleanup that
        /// Dispose performs.
        /// </summary>
        public async ValueTask DisposeAsync()


        {
            HierarchyDefs.Clear();
            _nominalCodes.Clear();
            _cats.Clear();
            ActionItems.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }
        /// <summary>
        /// Same cleanup as DisposeAsync, for callers that dispose the component synchronously.
        /// </summary>
        public async void Dispose()
        {
            HierarchyDefs.Clear();
            _nominalCodes.Clear();
            _cats.Clear();
            ActionItems.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        #endregion
    }











}
