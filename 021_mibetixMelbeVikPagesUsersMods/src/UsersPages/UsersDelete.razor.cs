using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared;

namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages
{
    [Route("/Work/UserPages/UsersDelete")]
    public partial class UsersDelete : ComponentBase, IDisposable, IAsyncDisposable
    {
        [CascadingParameter(Name = "selectedConts")]
        List<CompanyUserData>? selectedContacts { get; set; }

        [CascadingParameter]
        Task<AuthenticationState> authenticationStateTask { get; set; }

        [Inject]
        private mibetix.shared.ModelsEx.HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }

        private DotNetObjectReference<UsersDelete>? ObjectReference;
        private SfSpinner SpinnerObj;
        private SfDialog DialogObj;
        public AlertDialog AlertDialogs;

        public long? OrderID;
        public int? UserID;

        public CompanyUserData customer { get; set; }

        [Parameter] public Action<List<CompanyUserData>> dialogClosed { get; set; }
        [Parameter] public Action<bool> showSpinner { get; set; }

        protected override async Task OnInitializedAsync()
        {
        }

        public async void openDialog(long? orderID = null)
        {
            if (orderID.HasValue)
            {
                OrderID = orderID;
            }

            await DialogObj.ShowAsync();
        }

        public async void openDialog(CompanyUserData? _customer, int? userID = null)
        {
            if (userID.HasValue)
            {
                UserID = userID;
            }

            if (_customer != null)
            {
                customer = _customer;
            }

            await DialogObj.ShowAsync();
        }

        private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            // Expects the bool's text to contain a space; a plain "True" or "False" has none, so
            // index 1 needs at least two parts.
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];

            StateHasChanged();
        }

        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Hides the dialog before any server call so the spinner is shown on its own; the flow
        /// then runs in the order load user, refuse self, delete, refresh subscription, report.
        /// </summary>
        private async void OnOKClick()
        {
            await DialogObj.HideAsync();
            showSpinner(true);
            bool isMe = false;

            // A user passed to openDialog takes precedence; the id is only used to fetch one when
            // no user object was supplied.
            if (customer == null)
            {
                if (this.UserID != null)
                {
                    // deleting one user
                    await this.httpService.setToken();
                    var userOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                    // Profile and Profile.User are dereferenced below without checks, so the
                    // response must include both for the copy to succeed.
                    var companyUsers = await _httpClient.GetFromJsonAsync<ProfileData>("/GetUserByID?id=" + this.UserID, userOptions);
                    customer = new CompanyUserData()
                    {
                        ProfileDataID = companyUsers.ProfileDataID,
                        UserName = companyUsers.UserName,
                        Firstname = companyUsers.Firstname,
                        Surname = companyUsers.Surname,
                        Address1 = companyUsers.Address1,
                        Address2 = companyUsers.Address2,
                        Address3 = companyUsers.Address3,
                        Address4 = companyUsers.Address4,
                        City = companyUsers.City,
                        State = companyUsers.State,
                        ZipCode = companyUsers.ZipCode,
                        Country = companyUsers.Country,
                        WorkPhone = companyUsers.WorkPhone,
                        WorkMobile = companyUsers.WorkMobile,
                        isCompanyAdmin = companyUsers.isCompanyAdmin,
                        IsEngineer = companyUsers.IsEngineer,
                        UserID = companyUsers.Profile.UserID,
                        TeamID = companyUsers.TeamID,
                        IsTeamLeader = companyUsers.IsTeamLeader,
                        IsLockedOut = companyUsers.Profile.User.IsLockedOut,
                        IsApproved = companyUsers.Profile.User.IsApproved,
                        CreatedDate = companyUsers.Profile.User.CreationDate,
                        ModifiedDate = companyUsers.LastModifiedDate,
                    };
                }
            }

            // Still null here means neither a user nor an id was given; that case falls to the
            // "Last User" alert.
            if (customer != null)
            {
                await this.httpService.setToken();

                var checkOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                // The server decides whether this user name is the signed-in one; a true reply
                // stops the delete entirely.
                HttpResponseMessage response = await _httpClient.PutAsJsonAsync<string>("/checkIfCurrentUser", customer.UserName, checkOptions);

                if (await response.Content.ReadFromJsonAsync<bool>(checkOptions))
                {
                    isMe = true;
                    AlertDialogs.openDialog("Attempt to delete yourself", "You cannot delete yourself from the system.");
                }

                if (!isMe)
                {
                    string failedDels = "";
                    await this.httpService.setToken();
                    var deleteOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                    // The reply is read as a count of deleted users; zero marks this user as
                    // failed.
                    response = await _httpClient.PostAsJsonAsync<string>("/DeleteSelectedUser", customer.UserName, deleteOptions);

                    var cnt = await response.Content.ReadFromJsonAsync<int>(deleteOptions);
                    if (cnt == 0)
                    {
                        failedDels += customer.UserName + @", ";
                    }
                    else
                    {
                        // get company data for subscription
                        await this.httpService.setToken();
                        var companyOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                        // The result of this call is discarded; only the request itself is made.
                        await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", companyOptions);

                        // Now call to find the number of subscriptions for this company.
                        try
                        {
                            await this.httpService.setToken();
                            var subOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                            // Any exception from here is caught so a subscription lookup failure
                            // still lets the dialog report back through dialogClosed.
                            MYSSubscription? sub = await _httpClient.GetFromJsonAsync<MYSSubscription>("/GetSubscriptionForCompanyNoInv", subOptions);
                            if (sub != null)
                            {
                                // Runs only after a non-zero delete count and a non-null
                                // subscription.
                                await cnuw_ClosedDelete(sub, customer);
                            }
                        }
                        catch (Exception)
                        {
                            await SpinnerObj.HideAsync();
                        }
                    }

                    // failedDels is either empty or a name followed by ", ", so any length above
                    // one means a failure was recorded.
                    if (failedDels.ToCharArray().Count() > 1)
                    {
                        AlertDialogs.openDialog("Cannot Delete", "Cannot delete the folowing users: " + failedDels);
                    }
                }
            }
            else
            {
                AlertDialogs.openDialog("Last User", "You cannot delete all users from the company.");
            }

            // The cascaded selection, when present, is reported back instead of the single user,
            // even if the delete was refused or failed.
            if (selectedContacts != null)
            {
                dialogClosed(selectedContacts);
            }
            else
            {
                List<CompanyUserData> targetColl = new List<CompanyUserData>();
                // customer may still be null here when no user and no id were given, so the list
                // can hold a null entry.
                targetColl.Add(customer);
                dialogClosed(targetColl);
            }
        }

        /// <summary>
        /// Closing by any route reports null so the caller can tell a dismissal from a completed
        /// delete.
        /// </summary>
        public async void diaClosed(CloseEventArgs args)
        {
            dialogClosed(null);
            await DialogObj.HideAsync();
        }

        private async void OnCancelClick()
        {
            dialogClosed(null);
            await DialogObj.HideAsync();
        }
    }
}
