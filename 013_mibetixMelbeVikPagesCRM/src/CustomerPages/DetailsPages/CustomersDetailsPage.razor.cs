using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.CRM.CustomerPages.DetailsPages;

/// <summary>
/// The Details tab of a customer: loads the customer selContact names through /GetAllCustomerData,
/// shows its name, person names, phone and email, and saves them through /UpdateCustomer. Clone and
/// Delete go back to the details dialog through callClone and callDelete.
/// </summary>
public partial class CustomersDetailsPage : ComponentBase
{
    public Customers PageData { get; set; } = new Customers();
    private bool notloaded = true;
    private bool saveFailed;
    private CancellationTokenSource source;
    public bool isVisEx { get; set; }

    [Inject] private HttpService httpService { get; set; } = null!;
    [Inject] private HttpClient _httpClient { get; set; } = null!;

    [CascadingParameter(Name = "_isEditing")] private bool _isEditing { get; set; }

    [Parameter] public int selContact { get; set; }
    [Parameter] public string PanelGUID { get; set; }
    [Parameter] public bool isVisExp { get; set; }
    [Parameter] public bool ExpanderChangedd { get; set; }
    [Parameter] public Action<bool> startSpinner { get; set; }
    [Parameter] public Action<bool, int?> callClone { get; set; }
    [Parameter] public Action<bool, int?> callDelete { get; set; }
    [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }
    [Parameter] public Action<bool, string> expanderChanged { get; set; }
    [Parameter] public Action<bool> tabRefresh { get; set; }

    private readonly JsonSerializerOptions options = new JsonSerializerOptions()
    {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = ReferenceHandler.Preserve,
        MaxDepth = 128,
    };

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            isVisEx = isVisExp;
            startSpinner?.Invoke(true);
            await setDataForPage(selContact);
            notloaded = false;
            StateHasChanged();
        }
    }

    public async Task setDataForPage(int customerID)
    {
        source = new CancellationTokenSource();
        await httpService.setToken();
        try
        {
            PageData = await _httpClient.GetFromJsonAsync<Customers>("/GetAllCustomerData?c=" + customerID.ToString(), options, source.Token) ?? new Customers();
        }
        catch (OperationCanceledException)
        {
            // The tab was changed while the customer was loading; the page keeps what it shows.
        }
    }

    /// <summary>
    /// Called when the details dialog changes tab: a load still running is cancelled.
    /// </summary>
    public void tabChange()
    {
        if (source != null)
        {
            source.Cancel();
        }
    }

    public async void tabSelectedReload()
    {
        await setDataForPage(selContact);
        await InvokeAsync(StateHasChanged);
    }

    public void clearDataSource()
    {
        PageData = new Customers();
    }

    private async Task saveSubmit()
    {
        await httpService.setToken();
        var response = await _httpClient.PutAsJsonAsync("/UpdateCustomer", PageData, options);
        saveFailed = !response.IsSuccessStatusCode || !await response.Content.ReadFromJsonAsync<bool>(options);
    }

    private void exvisCheckChanged(ChangeEventArgs args)
    {
        isVisEx = (bool)args.Value;
        expanderChanged?.Invoke(isVisEx, PanelGUID);
        fieldUpdatedCasc?.Invoke(true);
    }
}
