/*
 * Edits or adds an asset subtype together with the custom forms linked to it. openDialog takes the
 * given record or a new one and fills FormDefs from /GetCustomFormsMini. It then turns the
 * record's linked forms into the selectVals array of form IDs before showing the dialog. formsSet
 * rebuilds the record's Form collection from chosen IDs. OnSaveClick adds or updates the record by
 * its ID and notifies the parent only when the server confirms. inventoryCharges is static, so
 * every instance shares it.
 */
using System.Net.Mail;
using System.Text.Json;
using System.Text.Json.Serialization;

using System.Collections.ObjectModel;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

using Accelist.FluentValidation.Blazor;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;

using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using System.Net.Http.Json;
using Blazored.LocalStorage;
using Microsoft.JSInterop;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;

using mibetix.shared.ModelsCore;
using SixLabors.ImageSharp.Memory;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    [Route("/Admin/AdminPages/EditAssetSubType")]
    public partial class EditAssetSubType : ComponentBase, IDisposable, IAsyncDisposable
    {
        

        private DotNetObjectReference<EditAssetSubType> ObjectReference;

        /// <summary>
        /// Provided by a cascading value, but openDialog replaces it on each open.
        /// </summary>
        [CascadingParameter(Name = "selectedConts")]
        private Assets_SubTypes selectedContacts { get; set; } = new Assets_SubTypes();

        [Parameter]
        public Action<bool> dialogClosed { get; set; }
       
        public DialogButton saveBtn = new DialogButton() { Content = "Save", IsPrimary = true };
        public DialogButton updateBtn = new DialogButton() { Content = "No", IsPrimary = false };
        public DialogButton CancelBtn = new DialogButton() { Content = "No" };

        private DurationField durfield;
        private SfColorPicker colorpick;

       
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;
        private int? days { get; set; } = 0;
        private int? hours { get; set; } = 0;
        private int? seconds { get; set; } = 0;
        private int? minutes { get; set; } = 0;


        /// <summary>
        /// Static, so clearing it on dispose empties it for every instance of this dialog.
        /// </summary>
        public static List<MiniInventoryForDropDown> inventoryCharges = new();

        public List<MiniForm> FormDefs { get; set; } = new List<MiniForm>();

        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Starts true and becomes false 1.5 seconds after the first render.
        /// </summary>
        public bool notloaded { get; set; } = true;

       


        #region ActionMethods

        SfDialog DialogObj;
        private SfDropDownList<long?, MiniInventoryForDropDown> normalInvChargeDD;



        /// <summary>
        /// A null argument gives a fresh Assets_SubTypes. OnSaveClick later chooses add or update
        /// from its AssetSubTypeID.
        /// </summary>
        public async void openDialog(Assets_SubTypes _selectedContacts = null)
        {
            if (_selectedContacts == null)
            {
                Assets_SubTypes p = new Assets_SubTypes();
                selectedContacts = p;
            }
            else
            {
                selectedContacts = _selectedContacts;
            }
           
            // Cleared before the refill so repeated opens do not duplicate form definitions.
            FormDefs.Clear();

            await httpService.setToken();
            // A default token can never be cancelled, so the request runs to completion.
            var cts = new CancellationToken();
            // Preserve writes and reads $id/$ref reference metadata. The same options are used for
            // the read so the references resolve, and property names are matched case-sensitively.
            JsonSerializerOptions _options1 = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };

            var resultForm = await _httpClient.PostAsJsonAsync("/GetCustomFormsMini", string.Empty, _options1, cts);
            foreach (var item in await resultForm.Content.ReadFromJsonAsync<List<MiniForm>>(_options1))
            {
                FormDefs.Add(item);
            }

            // For example, a record with two linked forms yields a two-element selectVals of their
            // FormIDs. A record with none sets selectVals to null, so nothing is preselected.
            if(selectedContacts != null && selectedContacts.Form!= null && selectedContacts.Form.Count >0)
            {
                List<Guid?> formIds = new List<Guid?>();

                foreach (var item in selectedContacts.Form)
                {
                    Guid id = item.FormID;
                    formIds.Add(id);
                }

                selectVals = formIds.ToArray();
            }
            else
            {
                selectVals = null;
            }




            StateHasChanged();

            await Task.Delay(200);

            await DialogObj.ShowAsync();

        }

        public void setMessageStore(EditContext args, string fieldN)
        {
           
        }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            // Yvalue changes only when the value has a second space-separated part; otherwise it
            // keeps its previous value.
            var parts = arg.Value.ToString().Split(' ');
            Xvalue = parts[0];
            if (parts.Length > 1)
            {
                Yvalue = parts[1];
            }
            StateHasChanged();
        }

        private Guid?[] selectVals;

        private async void OnSaveClick()
        {
            var dt = DateTimeProvider.Now;

            // An ID of 0 is sent as a new record by POST; any other ID is sent as an update by
            // PUT.
            if (selectedContacts.AssetSubTypeID == 0)
            {

                await httpService.setToken();
                var cts = new CancellationToken();
                JsonSerializerOptions _options = new ()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };


                var returnBool = await _httpClient.PostAsJsonAsync("/AddAssetSubTypeAndFormsToGCM", selectedContacts, _options, cts);
                // The body is read as a bool only when the status is successful. A failure status
                // or a false reply returns early, leaving the dialog open.
                if (!returnBool.IsSuccessStatusCode || !await returnBool.Content.ReadFromJsonAsync<bool>(_options))
                {
                    return;
                }
            }
            else 
            {
                await httpService.setToken();
                var cts = new CancellationToken();
                JsonSerializerOptions _options = new()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                };


                var returnBool = await _httpClient.PutAsJsonAsync("/UpdateAssetSubTypeAndFormsToGCM", selectedContacts, _options, cts);
                if (!returnBool.IsSuccessStatusCode || !await returnBool.Content.ReadFromJsonAsync<bool>(_options))
                {
                    return;
                }
            }
            // Hides the dialog and then reports true after a saved add or update, so the parent
            // can reload; a refused save leaves the dialog open.
            await DialogObj.HideAsync();
            dialogClosed.Invoke(true);
        }

        /// <summary>
        /// Hides without invoking dialogClosed, so the parent is not told about a cancel.
        /// </summary>
        private void OnCancelClick()
        {
            DialogObj.HideAsync();
        }
        #endregion
        protected override async Task OnInitializedAsync() { 
         
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Created once on the first render, then the 1500 ms wait and the re-render clear
                // notloaded.
                ObjectReference = DotNetObjectReference.Create(this);



                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }
        /// <summary>
        /// Each call replaces the whole Form collection. Every chosen ID becomes a new
        /// CustomFormDetails that links back to this subtype. For example, two IDs give two
        /// entries, and null gives an empty collection.
        /// </summary>
        public async void formsSet(Guid?[] args)
        {
            if (args == null)
            {
                selectedContacts.Form = new Collection<CustomFormDetails>();
            }
            else
            {
                selectedContacts.Form = new Collection<CustomFormDetails>();
                foreach (Guid? item in args)
                {
                    CustomFormDetails ass = new CustomFormDetails();
                    ass.AssetSubType.Add(selectedContacts);
                    Guid id = item.Value;
                    ass.FormID = id;
                    selectedContacts.Form.Add(ass);
                }

            }
        }

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Besides releasing the reference, this empties the shared static inventoryCharges, the
        /// same as Dispose.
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
