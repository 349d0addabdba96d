/*
 * A Blazor dialog that lets the user pick groups in a grid and add them to a list of customers. On
 * first render it posts an unfiltered search, capped at 100 results, to /SimpleSearchGroups, fills
 * GridData and then sets CanRender. openDialog stores the customers and shows the dialog.
 * OnOKClick then, for each customer, fetches its current group links and posts
 * /CreateAndAddCustomerGroup for each selected grid row it lacks, before hiding the dialog and
 * calling dialogClosed(true). The dispose methods empty the held collections and release the
 * DotNetObjectReference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;

using Syncfusion.Blazor.Grids;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Accelist.FluentValidation.Blazor;


using System.Collections.ObjectModel;
using System.Net.Http;
using System.Text.Json;
using Syncfusion.Blazor.Data;
using System.Net.Http.Json;

using mibetix.UIComponents;

using Syncfusion.Blazor.Navigations;
using System.Text.Json.Serialization;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.DropDowns;

using Syncfusion.Blazor.Inputs;
using MatBlazor;
using Syncfusion.Blazor.Spinner;

using Blazored.LocalStorage;




namespace mibetix.MelbeVik.Pages.CRM.SitePages
{
    [Route("/CRM/SitesPages/SitesGroup")]
    public partial class SitesGroup : ComponentBase, IDisposable, IAsyncDisposable
    {
        [Inject]
        HttpService httpService { get; set; }
        [Inject]
        HttpClient _httpClient { get; set; }
        /// <summary>
        /// Created on first render and released by Dispose, DisposeAsync or DisposeOld; stays null
        /// if the component is disposed before its first render.
        /// </summary>
        private DotNetObjectReference<SitesGroup> ObjectReference;
        [CascadingParameter(Name = "selectedConts")] private List<Customers> selectedContacts { get; set; }
        /// <summary>
        /// Becomes true only after the group list has loaded in OnAfterRenderAsync.
        /// </summary>
        public bool CanRender { get; set; } = false;
        /// <summary>
        /// Null until the first render has fetched the groups, which is why the dispose methods
        /// check it before clearing.
        /// </summary>
        public ObservableCollection<Groups> GridData { get; set; }
        public List<string> toolBarForSpare = new List<string>();
        public DialogButton OkBtn = new DialogButton { Content = "Yes", IsPrimary = true };
        public DialogButton CancelBtn = new DialogButton { Content = "No" };
        public string errorText = "";
        [Parameter]
        public Action<bool> dialogClosed { get; set; }
        public bool Checked { get; set; } = true;
        private List<Customers> selCust;
        public string Xvalue = "center";
        public string Yvalue = "center";
        SfDialog DialogObj;
        private SfGrid<Groups> customergroupsDataGrid;
        /// <summary>
        /// OnOKClick iterates selCust, so this must run first. The list object itself is held, so
        /// the Clear calls in the dispose methods also empty the caller's list.
        /// </summary>
        public async void openDialog(List<Customers> _selCust)
        {
            selCust = _selCust;
            await DialogObj.ShowAsync();
        }


        private void OnChangeHandler(ChangeArgs<string> arg)
        {
            // The value is split on a space: "top left" gives Xvalue "top" and Yvalue "left",
            // while "center" gives Xvalue "center" and leaves Yvalue unchanged because
            // ElementAtOrDefault(1) returns null.
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ').ElementAtOrDefault(1) ?? Yvalue;
            StateHasChanged();
        }
        private async void OnOKClick()
        {
            // Each customer is handled on its own: its existing groups are fetched first so that
            // only missing links are created.
            foreach (Customers cc in selCust)
            {
                await httpService.setToken();
                CancellationToken cancellationToken = new CancellationToken();
                JsonSerializerOptions options = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                // The body is just the customer ID serialized as JSON; the reply lists that
                // customer's current group links.
                var result = await _httpClient.PostAsJsonAsync($"/GetGroupsForCustomer", cc.CustomerID, options, cancellationToken);
                List<Customers_Groups> custGroups = await result.Content.ReadFromJsonAsync<List<Customers_Groups>>(options);
                // The grid selection is read again for every customer, so all customers receive
                // the same selected groups.
                var selRecords = await customergroupsDataGrid.GetSelectedRecordsAsync();
                foreach (Groups g in selRecords)
                {
                    // A group already linked to this customer is skipped, so pressing OK twice
                    // creates no duplicate links.
                    if (custGroups.Count(x => x.GroupID == g.GroupID) == 0)
                    {
                        addCustGroupData dd = new addCustGroupData()
                        {
                            custId = cc.CustomerID,
                            g = g,
                        };
                        await httpService.setToken();
                        CancellationToken cancellationToken2 = new CancellationToken();
                        JsonSerializerOptions options2 = new JsonSerializerOptions()
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128
                        };
                        // The reply is read but not used further here.
                        var result2 = await _httpClient.PostAsJsonAsync($"/CreateAndAddCustomerGroup", dd, options2, cancellationToken2);
                        List<Customers_Groups> custGroup = await result2.Content.ReadFromJsonAsync<List<Customers_Groups>>(options2);

                    }

                }


            }
            // The dialog is hidden and the parent notified only after every customer has been
            // processed.
            await DialogObj.HideAsync();
            dialogClosed(true);

        }
        private void OnCancelClick()
        {
            // Cancel only hides the dialog; dialogClosed is not called, so the parent gets no
            // notification.
            DialogObj.HideAsync();
        }
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }
        protected override async Task OnInitializedAsync()
        {
           

        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The groups are fetched once, on the first render, not on later re-renders.
            if (firstRender)
            {
                // With gs, id and searchText all null, the search is limited only by MaxResults,
                // so at most 100 groups reach the grid.
                searchCustGroupData args = new searchCustGroupData()
                {
                    MaxResults = 100,
                    gs = null,
                    id = null,
                    searchText = null
                };
                await httpService.setToken();
                CancellationToken cancellationToken = new CancellationToken();
                JsonSerializerOptions options = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                var result3 = await _httpClient.PostAsJsonAsync($"/SimpleSearchGroups", args, options, cancellationToken);
                List<Groups> gr = await result3.Content.ReadFromJsonAsync<List<Groups>>(options);

                // The returned list is wrapped in an ObservableCollection so the grid can track
                // later changes to it.
                this.GridData = new ObservableCollection<Groups>(gr);




                ObjectReference = DotNetObjectReference.Create(this);
                this.CanRender = true;





            }

        }




        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }





        /// <summary>
        /// Performs the same steps as Dispose.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }

            // toolBarForSpare is initialised at declaration, so it needs no null check.
            toolBarForSpare.Clear();


            if (selCust != null)
            {
                selCust.Clear();
            }

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        public async void Dispose()
        {
            if (GridData != null)
            {
                GridData.Clear();
            }

            toolBarForSpare.Clear();



            if (selCust != null)
            {
                selCust.Clear();
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

    }
}
