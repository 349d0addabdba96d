using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.ProjectsMod.ProjectPages;

/// <summary>
/// Asks before deleting the Projects selected in the list (cascaded as "selectedConts"). Yes sends them to
/// /DeleteProjects (the counterpart of the list's /UnDeleteProjects) and hands the deleted rows to dialogClosed.
/// </summary>
public partial class ProjectsDelete : ComponentBase
{
    private SfDialog DialogObj;
    private SfSpinner SpinnerObj;

    [Inject] HttpService httpService { get; set; }
    [Inject] private HttpClient _httpClient { get; set; }

    [CascadingParameter(Name = "selectedConts")] List<Projects> selectedContacts { get; set; }
    [Parameter] public Action<List<Projects>> dialogClosed { get; set; }

    public async void openDialog()
    {
        await DialogObj.ShowAsync();
    }

    private async void OnOKClick()
    {
        await SpinnerObj.ShowAsync();
        JsonSerializerOptions options = new JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        };
        await httpService.setToken();
        await (await _httpClient.PutAsJsonAsync("/DeleteProjects", selectedContacts, options)).Content.ReadFromJsonAsync<bool>(options);
        await SpinnerObj.HideAsync();
        await DialogObj.HideAsync();
        dialogClosed(selectedContacts);
    }

    private void OnCancelClick()
    {
        DialogObj.HideAsync();
    }
}
