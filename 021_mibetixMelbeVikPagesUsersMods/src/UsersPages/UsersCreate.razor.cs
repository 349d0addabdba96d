/*
 * Code-behind for a Blazor user-creation page. `setDropDowns` fetches spare dropdown items from
 * the server and sorts them by parent ID into four observable lists. The `editSpare*Item` methods
 * hand each list to the spare dialog. `setMessageStore` tells an `EditContext` that a `PageData`
 * field changed. After the first render, the page creates a .NET object reference, waits, clears
 * `notloaded` and re-renders. `changeCompleted` reports a failed change by asking the server to
 * delete the user by user name and showing the error text in the alert dialog.
 */
using System.Collections.Generic;
using System;
using System.Threading;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Threading.Tasks;
using System.Text.Json;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using mibetix.shared.ModelsAuthCore;
using Microsoft.AspNetCore.Components.Authorization;
using Syncfusion.Blazor.Data;
using Microsoft.AspNetCore.Components.Forms;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Http;
using System.Net.Http.Json;
using Microsoft.Extensions.Configuration;
using mibetix.shared;
using Microsoft.Extensions.FileProviders;
using System.Net.Mail;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Charts;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.RenderTree;
using Syncfusion.Blazor.Buttons;
using SortDirection = Syncfusion.Blazor.Grids.SortDirection;
using System.Text.Json.Serialization;
using mibetix.Administration;
using mibetix.Global;
using FluentValidation.Results;
using Microsoft.AspNetCore.Identity;



#nullable enable
namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages
{
    public partial class UsersCreate : ComponentBase,IDisposable,IAsyncDisposable
    {
        #region diag closed
        public async void diagClosedAlert(bool args)
        {
            this.StateHasChanged();
        }

        /// <summary>
        /// Returns true whether or not `HasError` is set. Only on error does it refresh the token,
        /// post the user name and show the alert. The int read from the delete response is
        /// discarded, so the alert opens whatever that call returns.
        /// </summary>
        private async Task<bool> changeCompleted(ProfileData user, bool HasError, string error = null)
        {
            if (HasError)
            {
                await httpService.setToken();

                // The same options are used to write the request body and to read the response, so
                // property matching is case-sensitive and reference metadata is handled the same
                // way in both directions.
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };

                await (await _httpClient.PostAsJsonAsync<string>("/DeleteSelectedUser", user.UserName, options, CancellationToken.None)).Content.ReadFromJsonAsync<int>(options);

                AlertDialogs.openDialog("Error", error);
            }

            return true;
        }
        #endregion

        #region invalid

        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }
        #endregion

        #region TaskUser
        [CascadingParameter] Task<AuthenticationState>? authenticationStateTask { get; set; }


        protected override async Task OnInitializedAsync()
        {
        }





        /// <summary>
        /// Does work only on the first render; later renders pass through. The 1.5-second delay
        /// holds `notloaded` true, and `StateHasChanged` is needed to re-render with the new flag
        /// value.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
               

                await Task.Delay(1500);
                notloaded = false;

                StateHasChanged();
            }

        }
        #endregion

        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems1 { get; set; }

        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems2{ get; set; }

        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems3{ get; set; }

        public ObservableCollection<SpareDropdownValues> SpareDropdownListItems4{ get; set; }


        /// <summary>
        /// Awaits `setUserTypesMethods`, then refreshes the token, then fetches. If the fetch
        /// yields null, the four lists keep their previous values. Each list is rebuilt as a new
        /// collection, so anything holding an older instance won't see the new items.
        /// </summary>
        public async Task setDropDowns(ProfileData d)
        {
            await setUserTypesMethods();

            await httpService.setToken();

            var jsonOption = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            _spareDropDownValues = await _httpClient.GetFromJsonAsync<List<SpareDropdownValues>>("/GetAllSpareDropDownItemsTask", jsonOption, CancellationToken.None);

            if (_spareDropDownValues != null)
            {
                // Items are split by exact parent ID. An item with `ParentID` 58 lands only in
                // list 2, and an item whose `ParentID` is outside 57–60 appears in none of the
                // lists.
                SpareDropdownListItems1 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == 57).ToList());
                SpareDropdownListItems2 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == 58).ToList());
                SpareDropdownListItems3 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == 59).ToList());
                SpareDropdownListItems4 = new ObservableCollection<SpareDropdownValues>(_spareDropDownValues.Where(x => x.ParentID == 60).ToList());
            }
        }



        #region Methods

      

        /// <summary>
        /// A null field name does nothing. Otherwise it names a property of `PageData`, not of the
        /// form's own model, and raises field-changed before validation-state-changed, so handlers
        /// for the field run before the form re-reads validation messages.
        /// </summary>
        public void setMessageStore(EditContext args, string fieldN)
        {
            if (fieldN != null)
            {
                var field = new FieldIdentifier(PageData, fieldN);

                if (field.FieldName != null && field.Model != null)
                {
                    args.NotifyFieldChanged(field);

                    args.NotifyValidationStateChanged();
                }
            }

        }


        public async void setFocused(bool args)
        {

        }


        /// <summary>
        /// Ignores `args`. Each edit method pairs a number with a list: 21 with list 1, up to 24
        /// with list 4. Keep these pairs aligned when changing lists.
        /// </summary>
        public void editSpare1Item(string args)
        {
            SpareDDDialogs.openDialog(21, SpareDropdownListItems1);
        }

        public void editSpare2Item(string args)
        {
            SpareDDDialogs.openDialog(22, SpareDropdownListItems2);

        }

        public void editSpare3Item(string args)
        {
            SpareDDDialogs.openDialog(23, SpareDropdownListItems3);

        }

        public void editSpare4Item(string args)
        {
            SpareDDDialogs.openDialog(24, SpareDropdownListItems4);

        }


        /// <summary>
        /// Forwards any dialog close to `dialogClosed` as true, whatever `args` contains; nothing
        /// happens if no handler is set.
        /// </summary>
        public async void diaClosed(CloseEventArgs args)
        {


            if (dialogClosed != null)
            {
                dialogClosed(true);
            }

        }



        /// <summary>
        /// Disposes the object reference created on first render, if there is one.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {

                ObjectReference?.Dispose();
            }

        }

        #endregion



    }
}
