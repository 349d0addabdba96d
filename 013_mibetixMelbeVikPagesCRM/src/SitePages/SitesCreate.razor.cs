using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.CRM.SitePages;

/// <summary>
/// Dialog for a new site (a customer record marked IsSite). Opening it asks /CreateCustomerQuick for a customer filled with the
/// profile's defaults (not yet stored); Save stores it through /CreateCustomer and hands the stored
/// site to contactCreated. dialogDisposed tells the list that the dialog has left the page.
/// </summary>
public partial class SitesCreate : ComponentBase, IDisposable
{
    private SfDialog DialogObj;
    private SfSpinner? SpinnerObj;
    private bool nameMissing;
    public Customers PageData { get; set; } = new Customers();

    [Inject] HttpService httpService { get; set; } = null!;
    [Inject] private HttpClient _httpClient { get; set; } = null!;

    [Parameter] public ProfileData profileData { get; set; }
    [Parameter] public Action<bool, Customers> contactCreated { get; set; }
    [Parameter] public Action<bool>? dialogClosed { get; set; }
    [Parameter] public Action<bool>? dialogDisposed { get; set; }

    private readonly JsonSerializerOptions options = new JsonSerializerOptions()
    {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = ReferenceHandler.Preserve,
        MaxDepth = 128,
    };

    public async void openDialog()
    {
        await open(null);
    }

    /// <summary>
    /// A new site under the given customer (022's job pages pass the job's customer).
    /// </summary>
    public async void openDialog(int? customerID)
    {
        await open(customerID);
    }

    private async Task open(int? parentID)
    {
        nameMissing = false;
        await httpService.setToken();
        quickCustomerData args = new quickCustomerData() { parentID = parentID, profileData = profileData };
        PageData = await (await _httpClient.PostAsJsonAsync("/CreateCustomerQuick", args, options)).Content.ReadFromJsonAsync<Customers>(options);
        PageData.IsCustomer = false;
        PageData.IsSite = true;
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
