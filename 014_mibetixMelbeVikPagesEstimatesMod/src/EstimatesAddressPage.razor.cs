/*
 * Fetches one order after the component's first render and keeps it in PageData, which the form
 * edits; saveSubmit sends it back and tells the parent through fieldUpdatedCasc only when the
 * server answers true. notloaded stays true until the first fetch completes. The visibility
 * checkbox copies its value into isVisEx and reports it to the parent with PanelGUID. Every
 * request calls httpService.setToken first and uses the shared options.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages
{
    /// <summary>
    /// The Address tab of an estimate: loads estimate selContact through /GetSpecificOrder, shows its site address and
    /// saves it through /UpdateOrderNoFormsNoCats (the routes the spare fields tab uses). setDataForPage reloads it,
    /// e.g. after the address was changed elsewhere on the page.
    /// </summary>
    public partial class EstimatesAddressPage : ComponentBase
    {
        public Orders PageData { get; set; } = new Orders();
        /// <summary>
        /// Cleared only once setDataForPage has a result, so it marks the period before the first
        /// load finishes.
        /// </summary>
        private bool notloaded = true;
        private bool saveFailed;
        public bool isVisEx { get; set; }

        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }

        [CascadingParameter(Name = "_isEditing")] private bool _isEditing { get; set; }

        [Parameter] public long selContact { get; set; }
        [Parameter] public string PanelGUID { get; set; }
        [Parameter] public bool isVisExp { get; set; }
        [Parameter] public bool ExpanderChangedd { get; set; }
        [Parameter] public Action<bool> fieldUpdatedCasc { get; set; }
        [Parameter] public Action<bool, string> expanderChanged { get; set; }
        [Parameter] public Action<bool> tabRefresh { get; set; }

        /// <summary>
        /// Preserve reads and writes $id/$ref metadata, so cyclic order graphs round-trip; property
        /// names must match exactly because case-insensitive matching is off.
        /// </summary>
        private readonly JsonSerializerOptions options = new JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128,
        };

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Later changes to selContact do not reload here; setDataForPage must be called for
            // that.
            if (firstRender)
            {
                isVisEx = isVisExp;
                await setDataForPage(selContact);
            }
        }

        /// <summary>Loads estimate orderID into the form.</summary>
        public async Task<bool> setDataForPage(long orderID)
        {
            selContact = orderID;
            await httpService.setToken();
            // A null body becomes an empty Orders, so the form never binds to null.
            PageData = await _httpClient.GetFromJsonAsync<Orders>("/GetSpecificOrder?orderID=" + orderID.ToString(), options) ?? new Orders();
            notloaded = false;
            StateHasChanged();
            return true;
        }

        private async Task saveSubmit()
        {
            PageData.UpdateCustSiteMailPhone();
            await httpService.setToken();
            var response = await _httpClient.PutAsJsonAsync("/UpdateOrderNoFormsNoCats", PageData, options);
            // A false answer sets saveFailed and skips the parent notification.
            saveFailed = !await response.Content.ReadFromJsonAsync<bool>(options);
            if (!saveFailed)
            {
                fieldUpdatedCasc?.Invoke(true);
            }
        }

        private void exvisCheckChanged(ChangeEventArgs args)
        {
            // The cast expects a checkbox change, whose Value is a bool.
            isVisEx = (bool)args.Value;
            expanderChanged?.Invoke(isVisEx, PanelGUID);
            fieldUpdatedCasc?.Invoke(true);
        }
    }
}
