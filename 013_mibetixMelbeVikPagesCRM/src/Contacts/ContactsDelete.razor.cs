/*
 * Opens a confirm dialog. On OK it sends either one contact or the cascaded selection to
 * /DeleteContacts, hides the spinner and dialog, and hands the same list to dialogClosed.
 * openDialog overwrites ContactID on every call, so opening without an id after a single-row
 * delete falls back to the selection.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.CRM.Contacts;

/// <summary>
/// Asks before deleting Contacts: the one whose id openDialog was given, or else the rows selected in the list
/// (cascaded as "selectedConts"). Yes sends them to /DeleteContacts and hands the deleted rows to dialogClosed.
/// </summary>
public partial class ContactsDelete : ComponentBase
{
    private SfDialog DialogObj;
    private SfSpinner? SpinnerObj;
    public int? ContactID = null;

    [Inject] HttpService httpService { get; set; } = null!;
    [Inject] private HttpClient _httpClient { get; set; } = null!;

    [CascadingParameter(Name = "selectedConts")] List<MiniCustomerContactSearch> selectedContacts { get; set; } = null!;
    [Parameter] public Action<List<MiniCustomerContactSearch>> dialogClosed { get; set; } = null!;

    public async void openDialog(int? id = null)
    {
        ContactID = id;
        await DialogObj.ShowAsync();
    }

    private async void OnOKClick()
    {
        if (SpinnerObj != null)
        {
            await SpinnerObj.ShowAsync();
        }
        // Example: openDialog(42) sends a one-item list holding only ContactID 42. openDialog()
        // sends selectedContacts itself, not a copy.
        List<MiniCustomerContactSearch> toDelete = ContactID != null
            ? new List<MiniCustomerContactSearch> { new MiniCustomerContactSearch { ContactID = ContactID.Value } }
            : selectedContacts;
        JsonSerializerOptions options = new JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        };
        await httpService.setToken();
        await (await _httpClient.PutAsJsonAsync("/DeleteContacts", toDelete, options)).Content.ReadFromJsonAsync<bool>(options);
        if (SpinnerObj != null)
        {
            await SpinnerObj.HideAsync();
        }
        await DialogObj.HideAsync();
        // For a selection delete the parent gets back its own cascaded list object, since toDelete
        // is that same reference.
        dialogClosed(toDelete);
    }

    private void OnCancelClick()
    {
        DialogObj.HideAsync();
    }
}
