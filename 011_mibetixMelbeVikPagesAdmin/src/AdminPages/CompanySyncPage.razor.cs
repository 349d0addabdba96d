using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;

namespace mibetix.Administration.AdminPages;

/// <summary>
/// The Sync tab of SyncDetails: switches the company's accounting sync (QuickBooks Online, QuickBooks
/// Desktop, Xero) on or off; the invoicing settings show their nominal codes while one is on.
/// </summary>
public partial class CompanySyncPage : ComponentBase
{
    [Inject] HttpService httpService { get; set; }
    [Inject] HttpClient _httpClient { get; set; }

    [Parameter] public Companies selContact { get; set; }
    [Parameter] public bool ExpanderChangedd { get; set; }
    [Parameter] public bool isVisExp { get; set; }
    [Parameter] public Action<bool> tabRefresh { get; set; }

    public Companies PageData { get; set; }
    private string statusText = "";

    private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions
    {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = ReferenceHandler.Preserve,
        MaxDepth = 128
    };

    /// <summary>
    /// Loads the company record afresh; the company handed in only says which one is shown.
    /// </summary>
    public async Task<bool> setDataForPage(Companies selectedContacts)
    {
        selContact = selectedContacts;
        await httpService.setToken();
        PageData = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", jsonOptions);
        StateHasChanged();
        return true;
    }

    /// <summary>
    /// Reloads the record when the tab is selected again, so changes saved elsewhere show.
    /// </summary>
    public async void tabSelectedReload()
    {
        await setDataForPage(selContact);
    }

    public void clearDataSource()
    {
        selContact = new Companies();
        PageData = selContact;
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender && PageData == null)
        {
            await setDataForPage(selContact);
        }
    }

    private async Task HandleValidSubmit()
    {
        await httpService.setToken();
        var response = await _httpClient.PostAsJsonAsync("/SaveCompany", PageData, jsonOptions);
        bool saved = await response.Content.ReadFromJsonAsync<bool>(jsonOptions);
        statusText = saved ? "Saved" : "Unable to save";
    }
}
