using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.CRM.Contacts;

/// <summary>
/// Dialog for a new contact. Save stores it through /CreateContact and hands the stored contact to
/// contactCreated. dialogDisposed tells the list that the dialog has left the page.
/// </summary>
public partial class ContactsCreate : ComponentBase, IDisposable
{
    private SfDialog DialogObj;
    private SfSpinner? SpinnerObj;
    private bool nameMissing;
    public Customers_Contacts PageData { get; set; } = new Customers_Contacts();

    [Inject] HttpService httpService { get; set; } = null!;
    [Inject] private HttpClient _httpClient { get; set; } = null!;

    [Parameter] public ProfileData profileData { get; set; }
    [Parameter] public Action<bool, Customers_Contacts> contactCreated { get; set; }
    [Parameter] public Action<bool>? dialogClosed { get; set; }
    [Parameter] public Action<bool>? dialogDisposed { get; set; }

    private readonly JsonSerializerOptions options = new JsonSerializerOptions()
    {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = ReferenceHandler.Preserve,
        MaxDepth = 128,
    };

    public void openDialog() => openDialog(null);

    /// <summary>
    /// A new contact of the given customer or site (022's job pages pass the job's customer or site); null gives one
    /// of no customer. 020's quote requests start it without waiting for it (they discard the task).
    /// </summary>
    public async Task openDialog(int? customerID)
    {
        nameMissing = false;
        PageData = new Customers_Contacts() { Active = true, CustomerID = customerID };
        await InvokeAsync(StateHasChanged);
        await DialogObj.ShowAsync();
    }

    private async Task HandleValidSubmit()
    {
        nameMissing = string.IsNullOrWhiteSpace(PageData.Firstname) && string.IsNullOrWhiteSpace(PageData.Surname);
        if (nameMissing)
        {
            return;
        }
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }
        PageData.DateAdded = DateTimeProvider.Now;
        await httpService.setToken();
        Customers_Contacts created = await (await _httpClient.PostAsJsonAsync("/CreateContact", PageData, options)).Content.ReadFromJsonAsync<Customers_Contacts>(options);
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
