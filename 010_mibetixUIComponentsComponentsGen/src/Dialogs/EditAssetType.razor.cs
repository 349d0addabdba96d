/*
 * Provides a modal dialog for creating or editing an `Assets_Types` record: its name and the
 * custom forms linked to it. `openDialog` sets the record being edited, reloads the list of
 * available forms from the server, preselects the record's current form IDs and then shows the
 * dialog. The multi-select reports each change through `formsSet`, which rebuilds the record's
 * `Form` collection. Save sends the record as a POST when `AssetTypeID` is 0 and as a PUT
 * otherwise. The dialog hides and `dialogClosed(true)` runs only when the call returns a success
 * status and a `true` body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection.Metadata;
using System.Net.Http.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using System.Collections.ObjectModel;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// The route attribute also makes the component reachable as a page at this path, besides being
    /// used as an embedded dialog.
    /// </summary>
    [Route("/Admin/AdminPages/EditAssetType")]
    public class EditAssetType : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Invoked with true after a successful save and never on cancel. It is called without a
        /// null check, so a host must set it before Save can succeed.
        /// </summary>
        [Parameter]
        public System.Action<bool> dialogClosed { get; set; }
        /// <summary>
        /// Receives a cascading value, but `openDialog` overwrites it each time the dialog opens.
        /// </summary>
        [CascadingParameter(Name = "selectedConts")] private Assets_Types selectedContacts { get; set; } = new Assets_Types();
        /// <summary>
        /// Created on first render; `Dispose`, `DisposeAsync` and `DisposeOld` release it.
        /// </summary>
        private DotNetObjectReference<EditAssetType> ObjectReference;
        public string Xvalue = "center";
        public string Yvalue = "center";
        public DialogButton saveBtn = new DialogButton { Content = "Save", IsPrimary = true };
        public DialogButton updateBtn = new DialogButton { Content = "No", IsPrimary = false };
        public DialogButton CancelBtn = new DialogButton { Content = "No" };
        DurationField durfield;
        public bool Checked { get; set; } = true;
        private int? days = 0;
        private int? hours = 0;
        private int? seconds = 0;
        private int? minutes = 0;
        SfColorPicker colorpick;


        /// <summary>
        /// The same list instance is cleared and refilled rather than replaced, so the reference
        /// handed to the multi-select as `DataSource` stays the same between opens.
        /// </summary>
        public List<MiniForm> FormDefs { get; set; } = new List<MiniForm>();
        SfDialog DialogObj;
        [Inject]
        private HttpService httpService { get; set; }


        /// <summary>
        /// Keeps a skeleton in the dialog body until 1.5 seconds after the first render, when the
        /// name box and form selector replace it.
        /// </summary>
        public bool notloaded { get; set; } = true;
        [Inject]
        private HttpClient _httpClient { get; set; }
        /// <summary>
        /// Declared `async void`, so callers cannot await it or observe its exceptions. `DialogObj`
        /// is captured during rendering, so this must not run before the component's first render.
        /// </summary>
        public async void openDialog(Assets_Types _selectedContacts = null)
        {
            // A fresh record is used for "add"; Save tells add from update only by whether
            // `AssetTypeID` is 0.
            if (_selectedContacts == null)
            {
                Assets_Types CPF = new Assets_Types();
                selectedContacts = CPF;
            }
            else
            {
                selectedContacts = _selectedContacts;
            }
            // Clearing first stops repeated opens from appending duplicate form entries.
            FormDefs.Clear();
            await httpService.setToken();
            System.Text.Json.JsonSerializerOptions opt = new System.Text.Json.JsonSerializerOptions();
            opt.PropertyNameCaseInsensitive = false;
            // Preserve writes and reads `$id`/`$ref` metadata, which the cycle built in `formsSet`
            // needs: each `CustomFormDetails` points back to the asset type through `AssetType`.
            // Case-sensitive matching means property names must match exactly.
            opt.ReferenceHandler = ReferenceHandler.Preserve;
            opt.MaxDepth = 128;
           

            // Posts an empty string as the body. The status code is not checked before the
            // response is deserialised.
            var response1 = await _httpClient.PostAsJsonAsync("/GetCustomFormsMini", "",opt);
            List<MiniForm> _FormDefs = await response1.Content.ReadFromJsonAsync<List<MiniForm>>(opt);
            foreach(MiniForm cf in _FormDefs)
            {
                FormDefs.Add(cf);
            }
            // Preselects the record's linked forms by their `FormID`. For example, a record with
            // two forms yields a two-element array. No forms yields null, so nothing is
            // preselected.
            if (selectedContacts != null && selectedContacts.Form != null && selectedContacts.Form.Count > 0)
            {
                List<Guid?> ids = new List<Guid?>();
                foreach (CustomFormDetails CFD in selectedContacts.Form)
                {
                    Guid FormID = CFD.FormID;
                    ids.Add(FormID);
                }

                selectVals = ids.ToArray();
            }
            else
            {
                selectVals = null;
            }


            // Re-renders so the selector receives the new `DataSource` and `SyncValue`, then waits
            // 200 ms before showing the dialog.
            StateHasChanged();
            await Task.Delay(200);
            await DialogObj.ShowAsync();
        }

        /// <summary>
        /// Passed to the selector as `blurredPassMS`; it takes no action when called.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
        }
      
        private void OnChangeHandler(ChangeArgs<Boolean> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        /// <summary>
        /// The dialog stays open and `dialogClosed` is not called when the request fails or returns
        /// false, so the user can retry.
        /// </summary>
        private async void OnSaveClick()
        {
            DateTime dt = DateTimeProvider.Now;
            // An `AssetTypeID` of 0 means the record has not been stored yet, so it is added; any
            // other value updates the existing record.
            if (selectedContacts.AssetTypeID == 0)
            {
                await httpService.setToken();
                System.Text.Json.JsonSerializerOptions opt = new System.Text.Json.JsonSerializerOptions();
                opt.PropertyNameCaseInsensitive = false;
                opt.ReferenceHandler = ReferenceHandler.Preserve;
                opt.MaxDepth = 128;

                var response = await _httpClient.PostAsJsonAsync("/AddAssetTypeAndFormsToGCM", selectedContacts,opt);
                if (!response.IsSuccessStatusCode)
                {
                    return;
                }
                var CRet = await response.Content.ReadFromJsonAsync<Boolean>(opt);
                if (!CRet)
                {
                    return;
                }
            }
            else
            {
                await httpService.setToken();
                System.Text.Json.JsonSerializerOptions opt = new System.Text.Json.JsonSerializerOptions();
                opt.PropertyNameCaseInsensitive = false;
                opt.ReferenceHandler = ReferenceHandler.Preserve;
                opt.MaxDepth = 128;
                var response = await _httpClient.PutAsJsonAsync("/UpdateAssetTypeAndFormsToGCM", selectedContacts,opt);
                if (!response.IsSuccessStatusCode)
                {
                    return;
                }
                var CRet = await response.Content.ReadFromJsonAsync<Boolean>(opt);
                if (!CRet)
                {
                    return;
                }

            }
            // Reached only after the add or update both returned a success status and deserialised
            // to true.
            await DialogObj.HideAsync();
            dialogClosed(true);

        }



        /// <summary>
        /// `HideAsync` is not awaited and `dialogClosed` is not invoked, so the host learns nothing
        /// of a cancel.
        /// </summary>
        private void OnCancelClick()
        {
            DialogObj.HideAsync();
        }

        protected override async Task OnInitializedAsync()
        {

        }
        /// <summary>
        /// On first render only, it creates the .NET object reference, waits 1500 ms, then clears
        /// `notloaded` and re-renders to show the form fields.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);

                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();

            }

        }
        /// <summary>
        /// Releases only the object reference; unlike `Dispose`, it leaves `inventoryCharges`
        /// alone.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// IDs of the forms currently selected, two-way bound to the multi-select through
        /// `SyncValue`/`SyncValueChanged`; null means none.
        /// </summary>
        Nullable<Guid>[]? selectVals;
        /// <summary>
        /// Static, so one list is shared by every instance, and disposing any instance clears it
        /// for all.
        /// </summary>
        public static List<MiniInventoryForDropDown> inventoryCharges = new List<MiniInventoryForDropDown>();

        /// <summary>
        /// Rebuilds `Form` from scratch on every selection change. For example, args of `[A, B]`
        /// give two new `CustomFormDetails`, each with `FormID` set and the record added to its
        /// `AssetType`. Null args give an empty collection. A null element in the array throws at
        /// the cast.
        /// </summary>
        public async void formsSet(Nullable<Guid>[]? args)
        {
            
          
            if (args == null)
            {
                selectedContacts.Form = new Collection<CustomFormDetails>();
            }
            else
            {
                selectedContacts.Form =new Collection<CustomFormDetails>();
                foreach (Guid? id in args)
                {
                    Guid LID = (Guid)id;
                    CustomFormDetails TM = new CustomFormDetails();
                    TM.AssetType.Add(selectedContacts);
                    TM.FormID = LID;
                    selectedContacts.Form.Add(TM);
                }
            }
        }

        /// <summary>
        /// Sequence numbers are hand-assigned constants per call site; Blazor's diffing relies on
        /// them staying stable across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetEditAssetType");
            builder.OpenComponent<SfDialog>(3);
            builder.AddAttribute(4, "Width", "600px");
            // Starts hidden; only `ShowAsync` in `openDialog` makes it visible.
            builder.AddAttribute(5, "ZIndex", 1111d);
            builder.AddAttribute(6, "Visible", false);
            builder.AddAttribute(7, "IsModal", true);
            builder.AddAttribute(8, "ShowCloseIcon", true);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(dialogContent =>
            {
                dialogContent.OpenComponent<DialogTemplates>(11);
                dialogContent.AddAttribute(12, "Header", (RenderFragment)(header =>
                {
                    header.AddMarkupContent(14, "<div style=\"text-align: left;font-weight:350;\">Edit Asset Type</div> ");
                }));
                dialogContent.AddAttribute(15, "Content", (RenderFragment)(content =>
                {
                    // The render fragment reads `notloaded` on each render, so the skeleton is
                    // swapped out after the delayed re-render in `OnAfterRenderAsync`.
                    if (notloaded)
                    {
                        content.OpenComponent<Skeleton>(18);
                        content.CloseComponent();
                    }
                    else
                    {
                        content.OpenComponent<SfTextBox>(21);
                        content.AddAttribute(22, "Placeholder", "Name");
                        content.AddAttribute(23, "FloatLabelType", FloatLabelType.Auto);
                        content.AddAttribute(24, "Value", selectedContacts.Name);
                        // Edits go straight into the record, so a cancelled edit still leaves the
                        // changed name on the object passed to `openDialog`.
                        content.AddAttribute(25, "ValueChanged", EventCallback.Factory.Create<string>(this, value => selectedContacts.Name = value));
                        content.AddAttribute(26, "ValueExpression", (Expression<Func<string>>)(() => selectedContacts.Name));
                        content.CloseComponent();

                        // The selector reports changes to `formsSet` and binds the selected IDs to
                        // `selectVals`; `pageData` and `entityType` pass it the record and its
                        // runtime type.
                        content.OpenComponent<FormsMultiSelectField<Guid?[]>>(29);
                        content.AddAttribute(30, "entityType", selectedContacts.GetType());
                        content.AddAttribute(31, "nameOfString", "Form");
                        content.AddAttribute(32, "formsSet", new Action<Guid?[]>(formsSet));
                        content.AddAttribute(33, "DataSource", FormDefs);
                        content.AddAttribute(34, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                        content.AddAttribute(35, "defaultNameOfString", "Forms");
                        content.AddAttribute(36, "pageData", selectedContacts);
                        content.AddAttribute(37, "SyncValue", selectVals);
                        content.AddAttribute(38, "SyncValueChanged", EventCallback.Factory.Create<Guid?[]>(this, value => selectVals = value));
                        content.CloseComponent();
                    }
                }));
                dialogContent.CloseComponent();

                dialogContent.OpenComponent<DialogButtons>(42);
                dialogContent.AddAttribute(43, "ChildContent", (RenderFragment)(buttons =>
                {
                    buttons.OpenComponent<DialogButton>(45);
                    buttons.AddAttribute(46, "Content", "Save");
                    buttons.AddAttribute(47, "IsPrimary", true);
                    // The `MouseEventArgs` overload of the factory still accepts the parameterless
                    // `OnSaveClick`.
                    buttons.AddAttribute(48, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSaveClick));
                    buttons.CloseComponent();

                    buttons.OpenComponent<DialogButton>(50);
                    buttons.AddAttribute(51, "Content", "No");
                    buttons.AddAttribute(52, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancelClick));
                    buttons.CloseComponent();
                }));
                dialogContent.CloseComponent();

                dialogContent.OpenComponent<DialogPositionData>(55);
                dialogContent.AddAttribute(56, "X", "center");
                dialogContent.AddAttribute(57, "Y", "center");
                dialogContent.CloseComponent();
            }));
            // Sets `DialogObj`, which `openDialog`, Save and Cancel use to show and hide the
            // dialog.
            builder.AddComponentReferenceCapture(59, value => DialogObj = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();
            // Inline styles emitted after the dialog; they include global rules for `html`, `body`
            // and bare `td` elements, so they affect the whole page while the component is
            // mounted.
            builder.AddMarkupContent(62, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassAssetTEJT {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }


        /// <summary>
        /// Performs the same cleanup as `Dispose`: it clears the shared static list and releases
        /// the object reference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            inventoryCharges.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public async void Dispose()
        {
            inventoryCharges.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
