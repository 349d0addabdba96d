using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.Purchasing.SupplierPages
{
    /// <summary>
    /// Dialog for a new supplier. A supplier is a Customers record that is neither a customer nor a
    /// site (IsCustomer and IsSite false). Opening it asks /CreateCustomerQuick for a record filled with
    /// the profile's defaults (not yet stored); Save stores it through /CreateCustomer and hands the
    /// stored supplier to contactCreated. dialogDisposed tells the host that the dialog has left the page.
    /// </summary>
    public partial class SuppliersCreate : ComponentBase, IDisposable
    {
        private SfDialog DialogObj;
        private SfSpinner SpinnerObj;
        private bool nameMissing;
        public Customers PageData { get; set; } = new Customers();

        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        [Parameter] public ProfileData profileData { get; set; }
        [Parameter] public Action<bool, Customers> contactCreated { get; set; }
        [Parameter] public Action<bool> dialogClosed { get; set; }
        [Parameter] public Action<bool> dialogDisposed { get; set; }

        private readonly JsonSerializerOptions options = new JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        };

        public async void openDialog()
        {
            nameMissing = false;
            await httpService.setToken();
            quickCustomerData args = new quickCustomerData() { parentID = null, profileData = profileData };
            PageData = await (await _httpClient.PostAsJsonAsync("/CreateCustomerQuick", args, options)).Content.ReadFromJsonAsync<Customers>(options);
            PageData.IsCustomer = false;
            PageData.IsSite = false;
            await InvokeAsync(StateHasChanged);
            await DialogObj.ShowAsync();
        }

        private async Task HandleValidSubmit()
        {
            nameMissing = string.IsNullOrWhiteSpace(PageData.CustomerName);
            if (nameMissing)
            {
                return;
            }
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }
            await httpService.setToken();
            Customers created = await (await _httpClient.PostAsJsonAsync("/CreateCustomer", PageData, options)).Content.ReadFromJsonAsync<Customers>(options);
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
            await DialogObj.HideAsync();
            contactCreated?.Invoke(true, created);
            dialogClosed?.Invoke(true);
        }

        private async Task OnCancelClick()
        {
            await DialogObj.HideAsync();
            dialogClosed?.Invoke(false);
        }

        public void Dispose()
        {
            dialogDisposed?.Invoke(true);
        }
    }
}
