/*
 * Shows a Yes/No confirmation dialog that clones assets on the server. openDialog either stores
 * one asset id or clears it, then shows the dialog. OnOKClick either fetches that asset by id from
 * /GetAssetById and PUTs it to /CloneAsset, or PUTs each asset of the cascaded selection to
 * /CloneAsset, one request at a time. Every clone from one click carries the same timestamp. After
 * the requests the spinner and dialog are hidden and dialogClosed is invoked with true, while
 * disposal clears the cascaded selection and disposes the .NET object reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using System.Text.Json;
using System.IO.Compression;
using mibetix.MelbeVik.Pages.Objects.ContractPages;


namespace mibetix.MelbeVik.Pages.Objects.AssetPages
{
    [Route("/Objects/AssetsPages/AssetsClone")]
    public partial class AssetsClone : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Cascaded by the name "selectedConts" and cloned when AssetID is null; because the list
        /// object itself is shared, the Clear in disposal also empties it for the ancestor that
        /// cascades it.
        /// </summary>
        [CascadingParameter(Name = "selectedConts")] private List<Assets> selectedContacts {  get; set; }
        [CascadingParameter] private Task<AuthenticationState> authenticationStateTask { get; set; }

        /// <summary>
        /// Stays null until the first render creates it, which is why every disposal path checks
        /// for null.
        /// </summary>
        DotNetObjectReference<AssetsClone> ObjectReference;

        
        /// <summary>
        /// openDialog, OnOKClick and OnCancelClick all call this dialog directly, so it must be set
        /// before any of them runs.
        /// </summary>
        private SfDialog DialogObj;
        private SfSpinner SpinnerObj;

        /// <summary>
        /// When set, OK clones just this asset; when null, every selected asset is cloned. It is
        /// reset on each open, so a later open without an id clones the selected assets.
        /// </summary>
        public Guid? AssetID;

        /// <summary>
        /// Must be supplied by the parent, since OnOKClick invokes it without a null check.
        /// </summary>
        [Parameter]
        public Action<bool> dialogClosed { get; set; }


        [Inject] HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }


        public DialogButton OkBtn = new DialogButton { Content = "Yes", IsPrimary = true };
        public DialogButton CancelBtn = new DialogButton { Content = "No" };

        /// <summary>
        /// A null id clears any earlier AssetID before the dialog is shown.
        /// </summary>
        public async void openDialog(Guid? assetID = null)
        {
            if (assetID != null)
            {
                AssetID = assetID;
                
            }
            else
            {
                AssetID = null;
            }
            await DialogObj.ShowAsync();
        }

        public bool Checked { get; set; } = true;
        public string Xvalue = "center";
        public string Yvalue = "center";
        /// <summary>
        /// Expects a value of the form "X Y" split by one space; a value with no space sets only
        /// Xvalue.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            string[] parts = arg.Value.ToString().Split(' ');
            Xvalue = parts[0];
            if (parts.Length > 1)
                Yvalue = parts[1];
            StateHasChanged();
        }

        private async void OnOKClick()
        {
            if (SpinnerObj != null)
                await SpinnerObj.ShowAsync();

            // Taken once before any request, so several sequential clones share one `now` value.
            DateTime now = DateTimeProvider.Now;

            ObservableCollection<Assets> assetData = new();

            // With an id, the clone is built from the asset the server returns for that id, not
            // from an entry in the selection.
            if (AssetID != null)
            {
                await httpService.setToken();
                // ReferenceHandler.Preserve on both the write and the read lets $id/$ref metadata
                // round-trip object graphs with cycles; MaxDepth 128 allows graphs deeper than the
                // serializer's default limit of 64.
                Assets ret = await (await _httpClient.PostAsJsonAsync("/GetAssetById", AssetID, new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                })).Content.ReadFromJsonAsync<Assets>(new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                cloneAssetData cloneD = new cloneAssetData
                {
                    c = ret,
                    now = now
                };

                // The token is set again before each request, including the second call on this
                // path.
                await httpService.setToken();
                // The Assets returned by /CloneAsset is read but not stored or used.
                await (await _httpClient.PutAsJsonAsync("/CloneAsset", cloneD, new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                })).Content.ReadFromJsonAsync<Assets>(new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
            }
            else
            {
                // With an empty or null-free but empty selection, no request is sent, yet the
                // dialog still closes and dialogClosed still fires with true.
                foreach (Assets c in selectedContacts)
                {
                    await httpService.setToken();
                    cloneAssetData cloneD = new cloneAssetData
                    {
                        c = c,
                        now = now
                    };

                    await (await _httpClient.PutAsJsonAsync("/CloneAsset", cloneD, new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    })).Content.ReadFromJsonAsync<Assets>(new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                }
            }

            if (SpinnerObj != null)
                await SpinnerObj.HideAsync();

            // dialogClosed is invoked only after the dialog has been hidden.
            await DialogObj.HideAsync();
            dialogClosed.Invoke(true);
        }

        private void OnCancelClick()
        {
            DialogObj.HideAsync();
        }

        protected override async Task OnInitializedAsync()
        {

        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Created only on the first render, so repeated renders do not replace the
                // reference.
                ObjectReference = DotNetObjectReference.Create(this);
            }
        }

        /// <summary>
        /// Unlike Dispose and DisposeAsync, this disposes only the reference and leaves the
        /// selection untouched.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference.Dispose();
        }

        public async ValueTask DisposeAsync()
        {
            selectedContacts?.Clear();

            if (ObjectReference != null)
                ObjectReference.Dispose();
        }
        public async void Dispose()
        {
            selectedContacts?.Clear();

            if (ObjectReference != null)
                ObjectReference.Dispose();
        }
    }
}
