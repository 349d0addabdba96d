/*
 * Shows a modal dialog that slides in from the right for creating an asset; the whole render tree
 * is built by hand in BuildRenderTree. On first render the component loads eight feature flags
 * into static fields. openDialog shows the dialog, asks the server for a new asset, loads the type
 * and subtype lists, and binds that asset to the EditForm. A valid submit first checks the serial
 * number with the server. If the check passes, it posts the asset, hides the dialog and hands the
 * saved asset to the parent through contactCreated; if not, an alert names where the serial is
 * already used. The type and subtype edit dialogs reload their lists when they close and push the
 * lists back into the dropdowns.
 */
using Accelist.FluentValidation.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Buttons;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx.MiniEntities;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components.Forms;
using System.Collections.ObjectModel;
using Microsoft.AspNetCore.Components.Authorization;
using System.Text.Json;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.DropDowns;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Http;
using Action = System.Action;

namespace mibetix.MelbeVik.Pages.Objects.AssetPages
{
    /// <summary>
    /// The route makes this a routable page, and it also works as a child dialog. When it is
    /// reached as a page, no parent supplies the Parameter delegates, so they stay null.
    /// </summary>
    [Microsoft.AspNetCore.Components.Route("/Objects/AssetPages/AssetCreate")]
    public class AssetsCreate : ComponentBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// Created on first render and disposed by Dispose, DisposeAsync and DisposeOld. Each of
        /// those checks for null first, so disposing before the first render does nothing to it.
        /// </summary>
        private DotNetObjectReference<AssetsCreate>? ObjectReference;

        /// <summary>
        /// Every request sent through this client is preceded by an awaited httpService.setToken()
        /// call. Keep that pairing when adding new requests.
        /// </summary>
        [Inject] private HttpClient? _httpClient { get; set; } = null!;
        [Inject] private mibetix.shared.ModelsEx.HttpService httpService { get; set; } = null!;


        /// <summary>
        /// Invoked with true from diaClosed whenever the SfDialog raises its Closed event.
        /// </summary>
        [Parameter] public Action<bool> dialogClosed { get; set; }
        /// <summary>
        /// Invoked with true from both Dispose and DisposeAsync, so a caller that runs both
        /// notifies the parent twice.
        /// </summary>
        [Parameter] public Action<bool> dialogDisposed { get; set; }

        /// <summary>
        /// Captured by the reference capture in BuildRenderTree, so it is null until the first
        /// render. HandleValidSubmit uses it to report a serial number that is already taken.
        /// </summary>
        private mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog AlertDialogs;

        /// <summary>
        /// Passed unchanged to every field component in the form, together with regionalVocab.
        /// </summary>
        [CascadingParameter(Name = "renameFields")] private List<mibetix.shared.ModelsCore.RenameField>? renameFields { get; set; } = null!;
        [CascadingParameter(Name = "regionalVocab")] private List<mibetix.shared.ModelsAuthCore.RegionalVocab>? regionalVocab { get; set; } = null!;

        /// <summary>
        /// Called after a successful save with true and the asset as the server returned it from
        /// /CreateAsset, once the dialog has been hidden.
        /// </summary>
        [Parameter] public Action<bool, Assets> contactCreated { get; set; }

        private DropDownListField<StockTypeL> invTitleDD = null!;
        private DropDownListField<Assets_Types> assTypeDD = null!;
        private DropDownListField<Assets_SubTypes> assSubTypeDD = null!;
        /// <summary>
        /// Captured during rendering. editType opens this dialog with the current _Types list, and
        /// its close callback is assetTypeDialogClosed.
        /// </summary>
        private AssetTypeDDDialog<Assets_Types> assetTypeDialog = null!;
        private AssetSubTypeDDDialog<Assets_SubTypes> assetSubTypeDialog = null!;

        [Parameter] public mibetix.shared.ModelsAuthCore.ProfileData profileData { get; set; }
        /// <summary>
        /// Passed straight to the SfDialog ZIndex parameter on each render.
        /// </summary>
        [Parameter] public double zindex { get; set; }

        public bool firstNameField { get; set; } = false;
        /// <summary>
        /// The EditForm model. openDialog replaces it with the server-created asset, and a new
        /// Model makes EditForm build a fresh EditContext, which discards earlier validation state.
        /// </summary>
        public Assets PageData { get; set; } = new Assets();

        public bool Checked { get; set; }


        private SfDialog DialogObj = null!;

        private EditForm mainForm;
        Type curType = null!;

        /// <summary>
        /// Holds the asset returned by /CreateNewAsset. After openDialog, PageData points to the
        /// same object, so edits made through the form show up here as well.
        /// </summary>
        public Assets pageDataEntity = null!;

        /// <summary>
        /// The dialog is shown before any data arrives, so the form first renders the previous
        /// PageData. Because this is async void, callers cannot await it and get control back at
        /// the first await. DialogObj is only assigned after a render, so the component must have
        /// rendered before this is called.
        /// </summary>
        public async void openDialog()
        {
            await DialogObj.ShowAsync();
            await httpService.setToken();
            // Posts an empty JSON string and expects a new Assets object back.
            // ReferenceHandler.Preserve makes the serializer write and read $id/$ref metadata, so
            // the server must use the same format.
            var woo = await _httpClient.PostAsJsonAsync<string>($"/CreateNewAsset", "", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false
            ,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
            ,
                MaxDepth = 128
            });
            // Deserializes the response body with the same options. If the body is JSON null, apD
            // is null and PageData becomes null.
            Assets apD = await woo.Content.ReadFromJsonAsync<Assets>(new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false
            ,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
            ,
                MaxDepth = 128
            });

            pageDataEntity = apD;
            // setDropDowns ignores its argument and runs setTypes and setSubTypes. The two calls
            // that follow fetch both lists a second time, so the order ends with fresh lists
            // before StateHasChanged.
            await setDropDowns(PageData);
            PageData = pageDataEntity;
            await setTypes();
            await setSubTypes();
            // Re-renders so the form binds to the new PageData and the dropdowns receive the new
            // _Types and _subTypes collections.
            StateHasChanged();
        }

        /// <summary>
        /// Set from OnChangeHandler; nothing else in this class reads them.
        /// </summary>
        public string Xvalue;
        public string Yvalue;

        /// <summary>
        /// These are static, so their values are shared by every instance of this component in the
        /// process. The last first render to finish determines the values all instances see.
        /// </summary>
        private static bool invstatus { get; set; } = false;
        private static bool eststatus { get; set; } = false;
        private static bool projstatus { get; set; } = false;
        private static bool assstatus { get; set; } = false;
        private static bool aistatus { get; set; } = false;
        private static bool formsstatus { get; set; } = false;
        private static bool psstatus { get; set; } = false;
        private static bool tsstatus { get; set; } = false;
        private static bool repstatus { get; set; } = false;
        private static bool cpstatus { get; set; } = false;
        private static bool omstatus { get; set; } = false;
        private static bool sostatus { get; set; } = false;
        private static bool contstatus { get; set; } = false;

        private decimal? Tmargin { get; set; }
        private decimal? TsellingPrice { get; set; }
        private long? Tquantity { get; set; }


        /// <summary>
        /// Splits the bool's text on spaces. For a bool the text is "True" or "False", which
        /// contains no space, so parts has length 1: true gives Xvalue "True" and leaves Yvalue
        /// unchanged.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            string[] parts = arg.Value.ToString().Split(' ');
            Xvalue = parts[0];
            if (parts.Length > 1)
                Yvalue = parts[1];

            StateHasChanged();
        }

        /// <summary>
        /// Runs only after FluentValidator and EditForm accept the model. Because this is async
        /// void, the EditForm callback completes at the first await, before the server calls have
        /// finished.
        /// </summary>
        private async void HandleValidSubmit()
        {

            // Sends the serial together with the asset's own ID, so the server can compare the
            // serial against other assets.
            var args = new uniqueSerialData()
            {
                serial = PageData.SerialNumber,
                assID = PageData.AssetID
            };

            await httpService.setToken();
            var resultY = await _httpClient.PostAsJsonAsync<uniqueSerialData>("/BeUniqueSerial", args, new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false
            ,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
            ,
                MaxDepth = 128
            });

            // The raw response body decides the branch. An empty body leads to creation; any other
            // text is shown to the user as the place where the serial is already in use.
            string stringwww = await resultY.Content.ReadAsStringAsync();

            if (stringwww == "")
            {
                await httpService.setToken();
                // Posts the whole PageData graph with reference metadata and reads back the saved
                // asset. The saved asset is handed to the parent, not copied into PageData.
                var woo = await _httpClient.PostAsJsonAsync<Assets>($"/CreateAsset", PageData, new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false
                ,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
                ,
                    MaxDepth = 128
                });
                Assets apD = await woo.Content.ReadFromJsonAsync<Assets>(new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false
                ,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
                ,
                    MaxDepth = 128
                });

                // The dialog is hidden before the parent is told, so the parent's handler runs
                // with the dialog already closed.
                await DialogObj.HideAsync();
                contactCreated.Invoke(true, apD);
            }
            else
            {
                // The dialog stays open so the user can change the serial and submit again.
                AlertDialogs.openDialog("Already Exists", "Serial number already used on - " + stringwww);
            }
            Console.WriteLine("OnValidSubmit");
        }

        /// <summary>
        /// Reached when validation fails; it only logs, and the messages themselves come from
        /// ValidationSummary.
        /// </summary>
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }


        /// <summary>
        /// Passed to AlertDialog as its dialogClosed callback. It re-renders this component after
        /// the alert closes.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {

            StateHasChanged();
        }

        [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }
        /// <summary>
        /// Nothing is loaded here. Flag loading happens in OnAfterRenderAsync, and the asset and
        /// the lists load in openDialog.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {

        }

        public async void setFocusedStockType(bool args)
        {
        }

        /// <summary>
        /// When true, the dialog content renders a Skeleton instead of the form.
        /// </summary>
        public bool notloaded { get; set; } = false;

        /// <summary>
        /// All work happens on the first render only, so later re-renders do not fetch the flags
        /// again.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                // The eight flag requests run one after another, each with its own setToken call.
                // A failing request throws, and the flags after it are not fetched.
                await httpService.setToken();
                invstatus = await _httpClient.GetFromJsonAsync<bool>("/GetInvoicingStatus", new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false
                ,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
                ,
                    MaxDepth = 128
                });
                await httpService.setToken();
                eststatus = await _httpClient.GetFromJsonAsync<bool>("/GetEstimatesStatus", new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false
                ,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
                ,
                    MaxDepth = 128
                });
                await httpService.setToken();
                projstatus = await _httpClient.GetFromJsonAsync<bool>("/GetProjectsStatus", new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false
                ,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
                ,
                    MaxDepth = 128
                });
                await httpService.setToken();
                assstatus = await _httpClient.GetFromJsonAsync<bool>("/GetAssetsStatus", new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false
                ,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
                ,
                    MaxDepth = 128
                });
                await httpService.setToken();
                aistatus = await _httpClient.GetFromJsonAsync<bool>("/GetAIStatus", new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false
                ,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
                ,
                    MaxDepth = 128
                });
                await httpService.setToken();
                psstatus = await _httpClient.GetFromJsonAsync<bool>("/GetPSStatus", new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false
                ,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
                ,
                    MaxDepth = 128
                });
                await httpService.setToken();
                tsstatus = await _httpClient.GetFromJsonAsync<bool>("/GetTSStatus", new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false
                ,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
                ,
                    MaxDepth = 128
                });
                await httpService.setToken();
                sostatus = await _httpClient.GetFromJsonAsync<bool>("/GetSOStatus", new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false
                ,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
                ,
                    MaxDepth = 128
                });


                // After a further 1.5-second pause the loading marker is cleared and the component
                // re-renders.
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Each of these lists is replaced with a new ObservableCollection on reload rather than
        /// changed in place. The dropdowns therefore see the new list only through a re-render or
        /// triggerBinding2.
        /// </summary>
        public ObservableCollection<Assets_Types> _Types { get; set; } = null!;
        public ObservableCollection<Assets_SubTypes> _subTypes { get; set; } = null!;
        public ObservableCollection<mibetix.shared.ModelsEx.MiniEntities.StockTypeL> _stockTypes { get; set; } = null!;

        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems1 { get; set; } = null!;
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems2 { get; set; } = null!;
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems3 { get; set; } = null!;
        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems4 { get; set; } = null!;

        /// <summary>
        /// The argument is not used; this simply loads both lists in order.
        /// </summary>
        public async Task setDropDowns(Assets d)
        {
            await setTypes();
            await setSubTypes();
        }

        /// <summary>
        /// Passed as blurredPassMS to every field. It builds a FieldIdentifier on PageData for the
        /// named property and notifies the EditContext, so FluentValidator validates that single
        /// field. The second notification makes validation message components re-render. A null
        /// field name does nothing.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                FieldIdentifier cp = new FieldIdentifier(PageData, fieldN);

                if (cp.FieldName != null && cp.Model != null)
                {
                    args.NotifyFieldChanged(cp);
                    args.NotifyValidationStateChanged();
                }
            }
        }


        public async void setFocused(bool args)
        {

        }


        public void editSpare1Item(string args)
        {

        }
        public void editSpare2Item(string args)
        {

        }
        public void editSpare3Item(string args)
        {

        }
        public void editSpare4Item(string args)
        {

        }

        /// <summary>
        /// Replaces _Types with the server list. A JSON null body makes the ObservableCollection
        /// constructor throw ArgumentNullException.
        /// </summary>
        public async Task setTypes()
        {
            await httpService.setToken();
            var resY = await _httpClient.GetFromJsonAsync<List<Assets_Types>>($"/GetAssetTypes", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false
            ,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
            ,
                MaxDepth = 128
            });
            _Types = new ObservableCollection<Assets_Types>(resY);
        }

        /// <summary>
        /// Same pattern as setTypes, for the subtype list behind the second dropdown.
        /// </summary>
        public async Task setSubTypes()
        {
            await httpService.setToken();
            var resY = await _httpClient.GetFromJsonAsync<List<Assets_SubTypes>>($"/GetAssetSubTypes", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false
            ,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve
            ,
                MaxDepth = 128
            });
            _subTypes = new ObservableCollection<Assets_SubTypes>(resY);
        }

        /// <summary>
        /// Called by the type dropdown's editCalled callback with a string that is ignored. It
        /// opens the type dialog with the list currently loaded.
        /// </summary>
        public void editType(string args)
        {
            assetTypeDialog.openDialog(1, _Types);
            StateHasChanged();
        }

        public void editSubType(string args)
        {
            assetSubTypeDialog.openDialog(1, _subTypes);
            StateHasChanged();
        }

        /// <summary>
        /// Reloads first so that triggerBinding2 receives the new collection, which includes any
        /// changes made in the dialog.
        /// </summary>
        public async void assetTypeDialogClosed(bool args)
        {
            await setTypes();
            assTypeDD.triggerBinding2(_Types);
        }

        /// <summary>
        /// Mirrors assetTypeDialogClosed for subtypes: it reloads _subTypes and then pushes the new
        /// list into assSubTypeDD.
        /// </summary>
        public async void assetSubTypeDialogClosed(bool args)
        {
            await setSubTypes();
            assSubTypeDD.triggerBinding2(_subTypes);
        }


        /// <summary>
        /// Forwards the SfDialog Closed event to the parent, and only when a dialogClosed delegate
        /// was supplied.
        /// </summary>
        public async void diaClosed(Syncfusion.Blazor.Popups.CloseEventArgs args)
        {
            if (dialogClosed != null)
            {
                dialogClosed.Invoke(true);
            }
        }

        /// <summary>
        /// Releases ObjectReference without notifying the parent, unlike Dispose and DisposeAsync.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// The sequence numbers are fixed constants that let Blazor's diff match frames between
        /// renders. Each position must keep its own unique number, and new frames need new numbers.
        /// All reference captures run after rendering, so the captured fields stay null until the
        /// first render completes.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Placed outside the SfDialog, so the alert can show on top of the create dialog.
            builder.OpenComponent<AlertDialog>(0);
            builder.AddComponentParameter(1, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(2, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\n\n");

            builder.OpenComponent<AssetSubTypeDDDialog<Assets_SubTypes>>(4);
            builder.AddComponentParameter(5, "dialogClosed", new Action<bool>(assetSubTypeDialogClosed));
            builder.AddComponentReferenceCapture(6, value => assetSubTypeDialog = (AssetSubTypeDDDialog<Assets_SubTypes>)value);
            builder.CloseComponent();
            builder.AddMarkupContent(7, "\n\n");

            builder.OpenComponent<AssetTypeDDDialog<Assets_Types>>(8);
            builder.AddComponentParameter(9, "dialogClosed", new Action<bool>(assetTypeDialogClosed));
            builder.AddComponentReferenceCapture(10, value => assetTypeDialog = (AssetTypeDDDialog<Assets_Types>)value);
            builder.CloseComponent();
            builder.AddMarkupContent(11, "\n\n");

            // The wrapper div gives the dialog a fixed element id of targetAssetCreate.
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "id", "targetAssetCreate");
            builder.OpenComponent<SfDialog>(14);
            builder.AddComponentParameter(15, "Height", "98%");
            builder.AddComponentParameter(16, "Width", "450px");
            builder.AddComponentParameter(17, "ZIndex", zindex);
            // The dialog starts hidden. openDialog shows it through DialogObj.ShowAsync, and
            // HandleValidSubmit hides it again.
            builder.AddComponentParameter(18, "Visible", false);
            builder.AddComponentParameter(19, "IsModal", true);
            builder.AddComponentParameter(20, "ShowCloseIcon", true);
            builder.AddAttribute(21, "ChildContent", new RenderFragment(dialogBuilder =>
            {
                dialogBuilder.OpenComponent<DialogEvents>(22);
                // An EventCallback created with this as receiver re-renders this component after
                // diaClosed returns.
                dialogBuilder.AddComponentParameter(23, "Closed", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, new Action<Syncfusion.Blazor.Popups.CloseEventArgs>(diaClosed)));
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(24, "\n            ");

                dialogBuilder.OpenComponent<DialogAnimationSettings>(25);
                // The dialog slides in from the right over 400 milliseconds, matching the
                // right-top position set in DialogPositionData.
                dialogBuilder.AddComponentParameter(26, "Effect", DialogEffect.SlideRight);
                dialogBuilder.AddComponentParameter(27, "Duration", 400d);
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(28, "\n        ");

                dialogBuilder.OpenComponent<DialogTemplates>(29);
                dialogBuilder.AddAttribute(30, "Header", new RenderFragment(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(31, "<div style=\"text-align: left;font-weight:350;\">Create Asset</div>");
                }));
                dialogBuilder.AddAttribute(32, "Content", new RenderFragment(contentBuilder =>
                {
                    // While notloaded is true, only the placeholder renders. The EditForm and the
                    // dropdowns are not built, so mainForm, assTypeDD and assSubTypeDD keep their
                    // earlier values, or null before they have ever rendered.
                    if (notloaded)
                    {
                        contentBuilder.OpenComponent<Skeleton>(33);
                        contentBuilder.CloseComponent();
                        return;
                    }

                    // Both submit callbacks are plain Action delegates. The EditContext that
                    // EditForm passes is dropped, and the handlers read PageData directly.
                    contentBuilder.OpenComponent<EditForm>(34);
                    contentBuilder.AddComponentParameter(35, "Model", PageData);
                    contentBuilder.AddComponentParameter(36, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleValidSubmit)));
                    contentBuilder.AddComponentParameter(37, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, new Action(HandleInValidSubmit)));
                    // The form content is rebuilt on each render of this component, so each field
                    // reads the current PageData values at render time.
                    contentBuilder.AddAttribute(38, "ChildContent", new RenderFragment<EditContext>(context => formBuilder =>
                    {
                        // Validates PageData with FluentValidation validators on each submit and
                        // whenever setMessageStore notifies a field change.
                        formBuilder.OpenComponent<FluentValidator>(39);
                        formBuilder.CloseComponent();
                        formBuilder.AddMarkupContent(40, "\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n                    ");

                        formBuilder.OpenComponent<TextboxField>(41);
                        // The runtime type of the current model is passed down along with
                        // nameOfString, the name of the bound property.
                        formBuilder.AddComponentParameter(42, "entityType", PageData.GetType());
                        formBuilder.AddComponentParameter(43, "regionalVocab", regionalVocab);
                        formBuilder.AddComponentParameter(44, "renameFields", renameFields);
                        formBuilder.AddComponentParameter(45, "nameOfString", "Name");
                        formBuilder.AddComponentParameter(46, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                        formBuilder.AddComponentParameter(47, "defaultNameOfString", "Reference");
                        formBuilder.AddComponentParameter(48, "CustomTextValue", PageData.Name);
                        // The change callback writes straight into PageData. Because this
                        // component is the receiver, the form re-renders after each change.
                        formBuilder.AddComponentParameter(49, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => PageData.Name = value)));
                        formBuilder.CloseComponent();
                        formBuilder.AddMarkupContent(50, "\n\n\n\n\n\n\n\n                    ");

                        // This field is also bound to PageData.Name, with the default label "Name"
                        // instead of "Reference", so both boxes show and set the same value.
                        formBuilder.OpenComponent<TextboxField>(51);
                        formBuilder.AddComponentParameter(52, "entityType", PageData.GetType());
                        formBuilder.AddComponentParameter(53, "regionalVocab", regionalVocab);
                        formBuilder.AddComponentParameter(54, "renameFields", renameFields);
                        formBuilder.AddComponentParameter(55, "nameOfString", "Name");
                        formBuilder.AddComponentParameter(56, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                        formBuilder.AddComponentParameter(57, "defaultNameOfString", "Name");
                        formBuilder.AddComponentParameter(58, "CustomTextValue", PageData.Name);
                        formBuilder.AddComponentParameter(59, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => PageData.Name = value)));
                        formBuilder.CloseComponent();
                        formBuilder.AddMarkupContent(60, "\n\n\n\n\n                    ");

                        // This is the value the duplicate-serial check in HandleValidSubmit sends
                        // to the server.
                        formBuilder.OpenComponent<TextboxField>(61);
                        formBuilder.AddComponentParameter(62, "entityType", PageData.GetType());
                        formBuilder.AddComponentParameter(63, "regionalVocab", regionalVocab);
                        formBuilder.AddComponentParameter(64, "renameFields", renameFields);
                        formBuilder.AddComponentParameter(65, "nameOfString", "SerialNumber");
                        formBuilder.AddComponentParameter(66, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                        formBuilder.AddComponentParameter(67, "defaultNameOfString", "Serial Number");
                        formBuilder.AddComponentParameter(68, "CustomTextValue", PageData.SerialNumber);
                        formBuilder.AddComponentParameter(69, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => PageData.SerialNumber = value)));
                        formBuilder.CloseComponent();
                        formBuilder.AddMarkupContent(70, "\n\n\n\n\n                    ");

                        // The only multi-line field; it binds PageData.Details.
                        formBuilder.OpenComponent<TextboxField>(71);
                        formBuilder.AddComponentParameter(72, "entityType", PageData.GetType());
                        formBuilder.AddComponentParameter(73, "regionalVocab", regionalVocab);
                        formBuilder.AddComponentParameter(74, "isMultiLine", true);
                        formBuilder.AddComponentParameter(75, "renameFields", renameFields);
                        formBuilder.AddComponentParameter(76, "nameOfString", "Details");
                        formBuilder.AddComponentParameter(77, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                        formBuilder.AddComponentParameter(78, "defaultNameOfString", "Details");
                        formBuilder.AddComponentParameter(79, "CustomTextValue", PageData.Details);
                        formBuilder.AddComponentParameter(80, "CustomTextValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(value => PageData.Details = value)));
                        formBuilder.CloseComponent();
                        formBuilder.AddMarkupContent(81, "\n\n\n\n\n\n                    ");

                        // itemText and itemValue name the properties of Assets_Types used for the
                        // displayed text and the stored value.
                        formBuilder.OpenComponent<DropDownListField<Assets_Types>>(82);
                        formBuilder.AddComponentParameter(83, "entityType", PageData.GetType());
                        formBuilder.AddComponentParameter(84, "regionalVocab", regionalVocab);
                        formBuilder.AddComponentParameter(85, "renameFields", renameFields);
                        // Its edit action opens the type dialog through editType.
                        formBuilder.AddComponentParameter(86, "editCalled", new Action<string>(editType));
                        formBuilder.AddComponentParameter(87, "nameOfString", "AssetTypeID");
                        formBuilder.AddComponentParameter(88, "DataSource", _Types);
                        formBuilder.AddComponentParameter(89, "itemText", "Name");
                        formBuilder.AddComponentParameter(90, "itemValue", "AssetTypeID");
                        formBuilder.AddComponentParameter(91, "focussedPassMS", new Action<bool>(setFocusedStockType));
                        formBuilder.AddComponentParameter(92, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                        formBuilder.AddComponentParameter(93, "defaultNameOfString", "Type");
                        formBuilder.AddComponentParameter(94, "CustomDropDownValue", PageData.AssetTypeID);
                        // The selected AssetTypeID flows back into PageData as a nullable int, so
                        // a cleared selection stores null.
                        formBuilder.AddComponentParameter(95, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, new Action<int?>(value => PageData.AssetTypeID = value)));
                        // This captured reference is what assetTypeDialogClosed uses to rebind the
                        // list after the type dialog closes.
                        formBuilder.AddComponentReferenceCapture(96, value => assTypeDD = (DropDownListField<Assets_Types>)value);
                        formBuilder.CloseComponent();
                        formBuilder.AddMarkupContent(97, "\n\n\n                    ");

                        // Same wiring as the type dropdown, but for subtypes. Its edit action goes
                        // through editSubType, and its default label text is "Manufacturer".
                        formBuilder.OpenComponent<DropDownListField<Assets_SubTypes>>(98);
                        formBuilder.AddComponentParameter(99, "entityType", PageData.GetType());
                        formBuilder.AddComponentParameter(100, "regionalVocab", regionalVocab);
                        formBuilder.AddComponentParameter(101, "renameFields", renameFields);
                        formBuilder.AddComponentParameter(102, "editCalled", new Action<string>(editSubType));
                        formBuilder.AddComponentParameter(103, "nameOfString", "AssetSubTypeID");
                        formBuilder.AddComponentParameter(104, "DataSource", _subTypes);
                        formBuilder.AddComponentParameter(105, "itemText", "Name");
                        formBuilder.AddComponentParameter(106, "itemValue", "AssetSubTypeID");
                        formBuilder.AddComponentParameter(107, "focussedPassMS", new Action<bool>(setFocusedStockType));
                        formBuilder.AddComponentParameter(108, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                        formBuilder.AddComponentParameter(109, "defaultNameOfString", "Manufacturer");
                        formBuilder.AddComponentParameter(110, "CustomDropDownValue", PageData.AssetSubTypeID);
                        formBuilder.AddComponentParameter(111, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(this, new Action<int?>(value => PageData.AssetSubTypeID = value)));
                        // This captured reference is what assetSubTypeDialogClosed uses to rebind
                        // the subtype list.
                        formBuilder.AddComponentReferenceCapture(112, value => assSubTypeDD = (DropDownListField<Assets_SubTypes>)value);
                        formBuilder.CloseComponent();
                        formBuilder.AddMarkupContent(113, "\n\n\n\n\n\n\n\n\n\n\n                   ");

                        // Lists every validation message from the current EditContext. Because the
                        // button is a submit button inside the EditForm, clicking it runs
                        // validation and then calls either HandleValidSubmit or
                        // HandleInValidSubmit.
                        formBuilder.OpenComponent<ValidationSummary>(114);
                        formBuilder.CloseComponent();
                        formBuilder.AddMarkupContent(115, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                    }));
                    // mainForm is assigned only when the form itself renders, so it stays unset
                    // while the skeleton is showing.
                    contentBuilder.AddComponentReferenceCapture(116, value => mainForm = (EditForm)value);
                    contentBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(117, "\n        ");

                // Anchors the dialog to the top right, matching the slide-right animation.
                dialogBuilder.OpenComponent<DialogPositionData>(118);
                dialogBuilder.AddComponentParameter(119, "X", "right");
                dialogBuilder.AddComponentParameter(120, "Y", "top");
                dialogBuilder.CloseComponent();
            }));
            // DialogObj is assigned here after the first render, and openDialog and
            // HandleValidSubmit depend on it.
            builder.AddComponentReferenceCapture(121, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(122, "\n\n");
            // The style block is emitted on every render and is not scoped. Its html, body and
            // #container rules set full height with overflow hidden for the whole page while this
            // component is mounted.
            builder.AddMarkupContent(123, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassAssetCre {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        /// <summary>
        /// Releases the object reference and then tells the parent through dialogDisposed. It does
        /// the same work as Dispose.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

            if (dialogDisposed != null)
            {
                dialogDisposed.Invoke(true);
            }

        }

        /// <summary>
        /// Does the same work as DisposeAsync, so whichever path a caller uses, the reference is
        /// released and the parent is notified.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

            if (dialogDisposed != null)
            {
                dialogDisposed.Invoke(true);
            }
        }




    }
}
