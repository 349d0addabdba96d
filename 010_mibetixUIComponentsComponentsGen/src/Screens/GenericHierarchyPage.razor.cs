/*
 * Fills the Hierarchy tab after its first render. It copies the expander state, fetches the
 * record's lookup rows by type name and id, then fetches each distinct linked definition one at a
 * time into GridData. exvisCheckChanged passes expander toggles back to the parent through its
 * callbacks.
 */
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.UIComponents.Components.GenericControls.Screens
{
    /// <summary>
    /// The Hierarchy tab of a details screen: lists the company hierarchy definitions that the record selContact names
    /// (a GenericPass: the record's type and id) is linked to through its HierarchyCompanyLookup rows.
    /// </summary>
    public partial class GenericHierarchyPage<TItem> : ComponentBase
    {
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

        public ObservableCollection<HierarchyDefinitions>? GridData { get; set; }
        public bool isVisEx { get; set; }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Loading waits for the first render and never runs again on later renders. Blazor
                // does not re-render after OnAfterRenderAsync by itself, so the explicit
                // StateHasChanged draws the filled grid.
                isVisEx = isVisExp;
                await setDataForPage();
                StateHasChanged();
            }
        }

        public async Task setDataForPage()
        {
            // GridData is replaced first, so a record that is not a GenericPass, or that has no
            // Type, shows an empty grid rather than the previous one.
            GridData = new ObservableCollection<HierarchyDefinitions>();
            if (selContact is not GenericPass th || th.Type == null)
            {
                return;
            }
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            await httpService.setToken();
            // The type's short Name and the id are escaped into the query. A null reply becomes an
            // empty list, so no rows means no definitions.
            var lookups = await _httpClient.GetFromJsonAsync<List<HierarchyCompanyLookup>>(
                "/GetHierarchyCompanyLookups?type=" + Uri.EscapeDataString(th.Type.Name) + "&id=" + Uri.EscapeDataString(Convert.ToString(th.ID)!), options)
                ?? new List<HierarchyCompanyLookup>();
            // Lookup rows without a definition id are skipped, and repeated ids are fetched only
            // once; for example, ids 3, null, 3, 5 fetch 3 and then 5. A definition that comes
            // back null is left out.
            foreach (var definitionID in lookups.Select(x => x.CompanyHierarchyDefinitionsID).Where(x => x != null).Distinct())
            {
                await httpService.setToken();
                var definition = await _httpClient.GetFromJsonAsync<HierarchyDefinitions>("/GetHierarchyDefinitionById?id=" + definitionID, options);
                if (definition != null)
                {
                    GridData.Add(definition);
                }
            }
        }

        private void exvisCheckChanged(ChangeEventArgs args)
        {
            // The change value is cast straight to bool. The new state then goes to
            // expanderChanged with this panel's GUID, and fieldUpdatedCasc is told true.
            isVisEx = (bool)args.Value!;
            expanderChanged?.Invoke(isVisEx, PanelGUID!);
            fieldUpdatedCasc?.Invoke(true);
        }
    }
}
