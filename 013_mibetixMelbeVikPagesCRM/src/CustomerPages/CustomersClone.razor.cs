/*
 * Clones customers in two steps: openDialog stores the optional id in CustomerID and shows the
 * dialog, and OnOKClick does the work. OnOKClick builds a list of clone requests from either the
 * one loaded customer or the cascaded selection. It then posts them one after another, refreshing
 * the token before each. The spinner covers the whole run and is hidden before the dialog closes.
 * CustomerID is the only state kept between the two calls.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.CRM.CustomerPages;

/// <summary>
/// Asks before cloning customers: the one whose id openDialog was given (loaded in full first), or else
/// the rows selected in the list (cascaded as "selectedConts"). Each goes to /CloneCustSuppSite with one
/// shared timestamp; dialogClosed(true) follows once every request has returned.
/// </summary>
public partial class CustomersClone : ComponentBase
{
    private SfDialog DialogObj;
    private SfSpinner? SpinnerObj;
    /// <summary>
    /// Null selects the cascaded rows. openDialog overwrites it on every open, so a plain
    /// openDialog() clears an earlier id.
    /// </summary>
    public int? CustomerID = null;

    [Inject] HttpService httpService { get; set; } = null!;
    [Inject] private HttpClient _httpClient { get; set; } = null!;

    [CascadingParameter(Name = "selectedConts")] List<MiniCustomerSearch> selectedContacts { get; set; } = null!;
    [Parameter] public Action<bool> dialogClosed { get; set; } = null!;

    /// <summary>
    /// The caller cannot await this async void method; it returns to the caller once ShowAsync is
    /// under way.
    /// </summary>
    public async void openDialog(int? customerID = null)
    {
        CustomerID = customerID;
        await DialogObj.ShowAsync();
    }

    private async void OnOKClick()
    {
        // Taken once, before any request, so every clone in one run carries the same datet.
        var datet = DateTimeProvider.Now;
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }
        JsonSerializerOptions options = new JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        };
        List<cloneCustomerData> clones = new List<cloneCustomerData>();
        if (CustomerID != null)
        {
            await httpService.setToken();
            var cust = await _httpClient.GetFromJsonAsync<Customers>("/GetCustomerById?id=" + CustomerID, options);
            // The full record goes in cust, while the selection path fills mcust instead.
            clones.Add(new cloneCustomerData { cust = cust, datet = datet });
        }
        else
        {
            // An empty selection sends nothing, yet the dialog still closes and dialogClosed(true)
            // is still called.
            foreach (var customer in selectedContacts)
            {
                clones.Add(new cloneCustomerData { mcust = customer, datet = datet });
            }
        }
        foreach (var args in clones)
        {
            await httpService.setToken();
            // Each request and its body are awaited before the next one starts, so two clones
            // never run at the same time.
            HttpResponseMessage response = await _httpClient.PostAsJsonAsync("/CloneCustSuppSite", args, options);
            await response.Content.ReadFromJsonAsync<Customers>(options);
        }
        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }
        await DialogObj.HideAsync();
        dialogClosed(true);
    }

    private void OnCancelClick()
    {
        // Closes without calling dialogClosed, and leaves CustomerID as it was until the next
        // openDialog.
        DialogObj.HideAsync();
    }
}
