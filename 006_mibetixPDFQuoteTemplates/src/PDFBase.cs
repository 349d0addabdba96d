/*
 * Base component for the templates: it holds the shared TemplateParams, and setPageGenData stores
 * page data on it and triggers a re-render.
 */
using Microsoft.AspNetCore.Components;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFQuoteTemplates
{
    public class PDFBase : ComponentBase
    {

        [Parameter]
        public TemplateParams tps { get; set; } = new ();
        public async Task<bool> setPageGenData(PageGen page)
        {
            tps.thePage = page;
            StateHasChanged();
            return true;
        }
    }
}
