/*
 * Loads one contact once, after the first render, and writes it back on save. OnAfterRenderAsync
 * refreshes the token, fetches into PageData, clears notloaded and forces a re-render. saveSubmit
 * refreshes the token again and turns the reply into saveFailed. exvisCheckChanged keeps the
 * expander flag in isVisEx and reports it to the parent through both callbacks. One options object
 * serves both load and save, so both directions use the same JSON shape.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.CRM.Contacts.DetailsPages;

/// <summary>
/// The Location tab of a contact: loads the contact selContact names through /GetAllContactData,
/// shows its address and saves it through /UpdateContact.
/// </summary>
public partial class ContactsAddressPage : ComponentBase
{
    public Customers_Contacts PageData { get; set; } = new Customers_Contacts();
    private bool notloaded = true;
    private bool saveFailed;
    public bool isVisEx { get; set; }

    [Inject] private HttpService httpService { get; set; } = null!;
    [Inject] private HttpClient _httpClient { get; set; } = null!;

    [CascadingParameter(Name = "_isEditing")] private bool _isEditing { get; set; }

    [Parameter] public int selContact { get; set; }
    [Parameter] public string PanelGUID { get; set; }
    [Parameter] public bool isVisExp { get; set; }
    [Parameter] public bool ExpanderChangedd { get; set; }
    [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }
    [Parameter] public Action<bool, string> expanderChanged { get; set; }
    [Parameter] public Action<bool> tabRefresh { get; set; }

    /// <summary>
    /// Preserve reads and writes $id/$ref metadata, so the saved payload keeps the reference layout
    /// it was loaded with. With case-insensitive matching off, JSON names must match the property
    /// casing exactly.
    /// </summary>
    private readonly JsonSerializerOptions options = new JsonSerializerOptions()
    {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = ReferenceHandler.Preserve,
        MaxDepth = 128,
    };

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Only the first render loads, so a later change to selContact on its own does not
        // refetch.
        if (firstRender)
        {
            isVisEx = isVisExp;
            await httpService.setToken();
            // A null body falls back to an empty contact, so the markup never binds to null.
            PageData = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetAllContactData?id=" + selContact.ToString(), options) ?? new Customers_Contacts();
            notloaded = false;
            // Changes made in OnAfterRenderAsync are not rendered on their own; without this call
            // the loading state would stay up until some other event.
            StateHasChanged();
        }
    }

    private async Task saveSubmit()
    {
        await httpService.setToken();
        var response = await _httpClient.PutAsJsonAsync("/UpdateContact", PageData, options);
        // The || short-circuits: a failed status skips reading the body, and a success status
        // still counts as failed unless the body reads as true. For example, 200 with false gives
        // saveFailed = true.
        saveFailed = !response.IsSuccessStatusCode || !await response.Content.ReadFromJsonAsync<bool>(options);
    }

    private void exvisCheckChanged(ChangeEventArgs args)
    {
        // Assumes the event carries a bool; a null or other value makes the cast throw.
        isVisEx = (bool)args.Value;
        // PanelGUID tells the parent which panel's expander changed.
        expanderChanged?.Invoke(isVisEx, PanelGUID);
        fieldUpdatedCasc?.Invoke(true);
    }
}
