/*
 * Fills the Reminders tab after its first render. setDataForPage picks the search route for the
 * record's runtime type from searchRoutes, posts a single search body carrying the record id, and
 * puts the results into GridData. Types without a route get an empty grid.
 */
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.Screens
{
    /// <summary>
    /// The Reminders tab of a details screen: lists the reminders of the record that selContact (a GenericPass: the
    /// record's type and id) names, asking the back end's search for that kind of record, as the Notes tab does for notes.
    /// </summary>
    public partial class GenericRemindersPage<TItem> : ComponentBase
    {
        /// <summary>
        /// Keys are matched by exact runtime type, so a subclass of a listed type finds no route
        /// and shows no reminders. Supporting another record kind means adding its route here.
        /// </summary>
        private static readonly Dictionary<Type, string> searchRoutes = new()
        {
            [typeof(Customers)] = "/SearchCustomerReminders",
            [typeof(Customers_Contacts)] = "/SearchContactReminders",
            [typeof(Stock)] = "/SearchStockReminders",
            [typeof(Assets)] = "/SearchAssetReminders",
            [typeof(Activities_Items)] = "/SearchJobReminders",
            [typeof(Orders)] = "/SearchOrderReminders",
            [typeof(ProfileData)] = "/SearchUserReminders",
        };

        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        [CascadingParameter(Name = "_isEditing")] private bool _isEditing { get; set; }

        [Parameter] public TItem? selContact { get; set; }
        [Parameter] public string? PanelGUID { get; set; }
        [Parameter] public bool isVisExp { get; set; }
        [Parameter] public bool ExpanderChangedd { get; set; }
        [Parameter] public Action<bool>? fieldUpdatedCasc { get; set; }
        [Parameter] public Action<bool, string>? expanderChanged { get; set; }
        [Parameter] public Action<bool>? tabRefresh { get; set; }

        public ObservableCollection<Reminders>? GridData { get; set; }
        public bool isVisEx { get; set; }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Loads only once, after the first render. The explicit StateHasChanged redraws
                // the tab with the data, because Blazor does not re-render after
                // OnAfterRenderAsync by itself.
                isVisEx = isVisExp;
                await setDataForPage();
                StateHasChanged();
            }
        }

        public async Task setDataForPage()
        {
            // GridData stays null until this method runs. A record that is not a GenericPass, has
            // no Type, or has no route gets an empty collection instead of a request.
            if (selContact is not GenericPass th || th.Type == null || !searchRoutes.TryGetValue(th.Type, out var route))
            {
                GridData = new ObservableCollection<Reminders>();
                return;
            }
            // Every kind's search body carries the same fields (ParentID, from/to dates, MaxResults, SearchText).
            var search = new getCustomersRemindersModel { ParentID = Convert.ToInt32(th.ID), MaxResults = 1000, SearchText = "" };
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            await httpService.setToken();
            var response = await _httpClient.PostAsJsonAsync(route, search, options);
            // A null body becomes an empty list. The collection is built only after the reply is
            // read, so the grid changes in a single assignment.
            GridData = new ObservableCollection<Reminders>(await response.Content.ReadFromJsonAsync<List<Reminders>>(options) ?? new List<Reminders>());
        }

        private void exvisCheckChanged(ChangeEventArgs args)
        {
            // As on the other tabs, the toggle is cast to bool and reported with this panel's GUID
            // before fieldUpdatedCasc gets true.
            isVisEx = (bool)args.Value!;
            expanderChanged?.Invoke(isVisEx, PanelGUID!);
            fieldUpdatedCasc?.Invoke(true);
        }
    }
}
