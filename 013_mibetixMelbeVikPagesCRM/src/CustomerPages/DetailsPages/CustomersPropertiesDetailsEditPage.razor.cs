/*
 * Holds one Customers_Addresses record for a modal dialog. openDialog sets the create-or-update
 * mode and the model, then shows the dialog. A valid submit sends the record, replaces the model
 * with the server's reply, hides the dialog and raises its three callbacks, each with true. Cancel
 * only hides the dialog and reports false through dialogClosed.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.CRM.CustomerPages.DetailsPages;

/// <summary>
/// Dialog that edits one property (an other address) of a customer. openDialog with no address starts a
/// new one for the customer; Save stores it through /CreateCustomerAddress or /UpdateCustomerAddress and
/// tells the properties tab through additionalDetailsCreated and fieldUpdatedCasc.
/// </summary>
public partial class CustomersPropertiesDetailsEditPage : ComponentBase
{
    private SfDialog DialogObj;
    private bool isNew;
    public Customers_Addresses PageData { get; set; } = new Customers_Addresses();

    [Inject] private HttpService httpService { get; set; } = null!;
    [Inject] private HttpClient _httpClient { get; set; } = null!;

    [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }
    [Parameter] public Action<bool> additionalDetailsCreated { get; set; }
    [Parameter] public Action<bool> dialogClosed { get; set; }

    /// <summary>
    /// Property names must match in case. ReferenceHandler.Preserve writes and reads $id/$ref
    /// metadata, so the server has to use the same convention. MaxDepth 128 doubles the default
    /// nesting limit of 64.
    /// </summary>
    private readonly JsonSerializerOptions options = new JsonSerializerOptions()
    {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = ReferenceHandler.Preserve,
        MaxDepth = 128,
    };

    public async void openDialog(Customers customer, Customers_Addresses address)
    {
        // isNew picks the verb on save. A null address means POST to /CreateCustomerAddress, and
        // any other value means PUT to /UpdateCustomerAddress.
        isNew = address == null;
        PageData = address ?? new Customers_Addresses() { CustomerID = customer.CustomerID };
        // The model is rendered before ShowAsync, so the dialog opens on the new record and not on
        // the previous one.
        await InvokeAsync(StateHasChanged);
        await DialogObj.ShowAsync();
    }

    private async Task HandleValidSubmit()
    {
        await httpService.setToken();
        HttpResponseMessage response = isNew
            ? await _httpClient.PostAsJsonAsync("/CreateCustomerAddress", PageData, options)
            : await _httpClient.PutAsJsonAsync("/UpdateCustomerAddress", PageData, options);
        PageData = await response.Content.ReadFromJsonAsync<Customers_Addresses>(options);
        await DialogObj.HideAsync();
        additionalDetailsCreated?.Invoke(true);
        fieldUpdatedCasc?.Invoke(true);
        dialogClosed?.Invoke(true);
    }

    private async Task OnCancelClick()
    {
        await DialogObj.HideAsync();
        dialogClosed?.Invoke(false);
    }
}
