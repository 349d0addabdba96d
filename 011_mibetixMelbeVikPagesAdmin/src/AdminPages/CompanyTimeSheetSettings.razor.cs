/*
 * Loads the company's time-type visibility record after the first render, lets the form toggle
 * each flag on it, and posts the whole record back on save. Both calls first refresh the token
 * through httpService, then use the injected HttpClient with one shared set of serializer options.
 * The save therefore sends back the same object the load produced, with whatever edits the form
 * made to it.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;

namespace mibetix.Administration.AdminPages;

/// <summary>
/// The TimeSheets tab of the company settings: which time types (normal, overtime, double, travel,
/// break, idle and the rate multiples) timesheets offer. It edits the company's Companies_TimeChargeVis
/// record, the one the time clock and the job timesheets read from /GetTimeChargeVis.
/// </summary>
public partial class CompanyTimeSheetSettings : ComponentBase
{
    [Inject] HttpService httpService { get; set; }
    [Inject] HttpClient _httpClient { get; set; }

    [Parameter] public Companies selContact { get; set; }
    [Parameter] public Action<bool> dialogClosed { get; set; }
    [Parameter] public bool ExpanderChangedd { get; set; }
    [Parameter] public bool isVisExp { get; set; }
    [Parameter] public Action<bool> tabRefresh { get; set; }

    /// <summary>
    /// Null until the first-render load finishes, so anything bound to it must wait or check for
    /// null. The save posts this same instance.
    /// </summary>
    public Companies_TimeChargeVis PageData { get; set; }
    private string statusText = "";

    /// <summary>
    /// One row a time type, in the order the time clock lists them.
    /// </summary>
    private record TimeType(string Text, Func<Companies_TimeChargeVis, bool?> Get, Action<Companies_TimeChargeVis, bool> Set);

    /// <summary>
    /// Each entry pairs a label with a getter and a setter over one flag, so one loop can read and
    /// write every flag by its label. Get returns bool? because a flag may be unset in the stored
    /// record, while Set always writes true or false.
    /// </summary>
    private static readonly List<TimeType> TimeTypes = new List<TimeType>()
    {
        new TimeType("Normal Time", t => t.NormalTimeVis, (t, v) => t.NormalTimeVis = v),
        new TimeType("Overtime", t => t.OvertimeVis, (t, v) => t.OvertimeVis = v),
        new TimeType("Double Time", t => t.DoubleTimeVis, (t, v) => t.DoubleTimeVis = v),
        new TimeType("Travel Time", t => t.TravelTimeVis, (t, v) => t.TravelTimeVis = v),
        new TimeType("Break Time", t => t.BreakTimeVis, (t, v) => t.BreakTimeVis = v),
        new TimeType("Idle Time", t => t.IdleTimeVis, (t, v) => t.IdleTimeVis = v),
        new TimeType("1.25x Time", t => t.Time125Vis, (t, v) => t.Time125Vis = v),
        new TimeType("1.5x Time", t => t.Time15Vis, (t, v) => t.Time15Vis = v),
        new TimeType("2.0x Time", t => t.Time2Vis, (t, v) => t.Time2Vis = v),
        new TimeType("2.25x Time", t => t.Time225Vis, (t, v) => t.Time225Vis = v),
        new TimeType("2.5x Time", t => t.time25Vis, (t, v) => t.time25Vis = v),
    };

    /// <summary>
    /// Static, so every instance shares one options object. Names match case-sensitively, Preserve
    /// reads and writes $id and $ref metadata, and MaxDepth 128 lifts the default limit of 64. The
    /// server must use the same reference format.
    /// </summary>
    private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions
    {
        PropertyNameCaseInsensitive = false,
        ReferenceHandler = ReferenceHandler.Preserve,
        MaxDepth = 128
    };

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // The load runs on the first after-render pass, so the first render always sees PageData
        // as null. StateHasChanged is needed because finishing OnAfterRenderAsync does not trigger
        // another render by itself.
        if (firstRender)
        {
            await httpService.setToken();
            PageData = await _httpClient.GetFromJsonAsync<Companies_TimeChargeVis>("/GetTimeChargeVis", jsonOptions);
            StateHasChanged();
        }
    }

    private async Task HandleValidSubmit()
    {
        await httpService.setToken();
        var response = await _httpClient.PostAsJsonAsync("/SaveTimeChargeVis", PageData, jsonOptions);
        // The reply body is a bare JSON boolean: true shows "Saved" and false shows the failure
        // text.
        bool saved = await response.Content.ReadFromJsonAsync<bool>(jsonOptions);
        statusText = saved ? "Saved" : "Unable to save";
    }
}
