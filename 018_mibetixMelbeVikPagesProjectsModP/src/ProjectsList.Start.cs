using System;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.SplitButtons;
using mibetix.Administration.AdminPages;

namespace mibetix.MelbeVik.Pages.ProjectsMod.ProjectPages
{
    public partial class ProjectsList
    {
        /// <summary>
        /// The page's start, as the other list pages start theirs: the window size, the renamed labels, the
        /// filter lists (hierarchy only for enterprise companies), the batch menu, then the stored quick view (active when none
        /// is stored) is searched, which fills GridData and replaces the loader with the grid.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (!firstRender) return;
            JSscreen = new ScreenSizeJSInterop(JsRuntime);
            var d = await JSscreen.getWindowSize();
            windowHeight = d.Height;
            windowWidth = d.Width;
            ObjectReference = DotNetObjectReference.Create(this);
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            await httpService.setToken();
            _isEnterprise = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", options);
            await getFieldRN();
            await setUsers();
            await setProjectStatus();
            await setProjectPriorities();
            if (_isEnterprise)
            {
                await setHierarchy();
            }
            // The batch menu offers what batchClick handles: Delete, and UnDelete for admins.
            batchItems.Add(new DropDownMenuItem() { Text = "Delete" });
            if (permissionsMethods.isAdmin())
            {
                batchItems.Add(new DropDownMenuItem() { Text = "UnDelete" });
            }
            QuickViewVal = await localStorage.GetItemAsync<string>("QuickViewProject") ?? "0";
            rowVal = maxResults.ToString();
            canRenderDropdowns = true;
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            StateHasChanged();
        }
    }
}
