/*
 * Landing page at the root route. After its first render it sends the user on to their last
 * module, fetches the company record, sets the default culture from the company's country and then
 * shows account-status messages with upgrade or get-started buttons. Rendering is gated by two
 * flags: canRen turns true only once the fetch returns a record with a country, and canshowSub
 * adds the subscription dialog. The upgrade handlers show that dialog, wait so its reference is
 * captured in wrapSub, and then open it. Button rows are built by small helpers that each take a
 * run of consecutive sequence numbers starting at a base value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Popups;
using System.Security.Claims;
using mibetix.Administration.AdminPages;
using mibetix.shared.ModelsEx;
using mibetix.TakeOffs;
using System.Net.Http.Json;
using Microsoft.Maui.Graphics;
using Microsoft.JSInterop;
using System.Globalization;


namespace mibetix.NorsaVan.Pages
{
    [Route("/")]
    public class Index : ComponentBase, IAsyncDisposable
    {



        [Inject]
        private IJSRuntime JSRuntime { get; set; }


        /// <summary>
        /// Whole days between now and the trial end date, from TimeSpan.Days, which truncates
        /// toward zero: 3 days 5 hours ahead gives 3, and anything under a day either side gives 0.
        /// </summary>
        public int trialEx { get; set; }
        public int subStatus { get; set; }
        /// <summary>
        /// Null until the company record is loaded; the render tests it with != true, so null and
        /// false take the same branch.
        /// </summary>
        public bool? isSub { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }

        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private PermissionsMethodsClient permissionsMethods { get; set; }
        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject]
        private Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }




        TakeOffPage TakeOffPageDetailsPage;
        /// <summary>
        /// Stays false until OnAfterRenderAsync has stored the trial and subscription values; while
        /// it is false, the render emits at most the subscription dialog.
        /// </summary>
        public bool canRen;

        /// <summary>
        /// Captured by the render only while canshowSub is true, so it can be used only after a
        /// render with that flag set.
        /// </summary>
        WrapperSubscriptionDialog wrapSub;
        public bool canshowSub;
        private string _authMessage;
        private string _surnameMessage;
        private IEnumerable<Claim> _claims = Enumerable.Empty<Claim>();
        [Inject]
        private AuthenticationStateProvider AuthenticationStateProvider { get; set; }
        [Inject]
        private NavigationManager uriHelper2 { get; set; }

        [Inject] NavigationManager uriHelper { get; set; }

        /// <summary>
        /// Static HTML card listing paid-account features, inserted as raw markup in the
        /// free-account branches.
        /// </summary>
        private const string PaidAccountFeatures =
            "<div class=\"col-sm\" style=\"max-width: 350px;\"><div class=\"statbox float-e-margins\">" +
            "<div class=\"statbox-title\" style=\"background:#0a0a0a\"><h6 style=\"color:white\" class=\"mb-2\">Paid Account</h6></div>" +
            "<div class=\"statbox-content\" style=\"background:#282828\"><h6 style=\"color:white\">Customizable User Interface</h6></div>" +
            "<div class=\"statbox-content\" style=\"background:#282828\"><h6 style=\"color:white\">Logo Branding</h6></div>" +
            "<div class=\"statbox-content\" style=\"background:#282828\"><h6 style=\"color:white\">SMS and Email Alerts</h6></div>" +
            "<div class=\"statbox-content\" style=\"background:#282828\"><h6 style=\"color:white\">Import Your Data</h6></div>" +
            "<div class=\"statbox-content\" style=\"background:#282828\"><h6 style=\"color:white\">Import Pricelists</h6></div>" +
            "<div class=\"statbox-content\" style=\"background:#282828\"><h6 style=\"color:white\">Export to Excel</h6></div>" +
            "</div></div>";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The dialog is emitted before the canRen check, so it can appear even when the status
            // area is not rendered.
            if (canshowSub)
            {
                builder.OpenComponent<WrapperSubscriptionDialog>(0);
                builder.AddComponentParameter(1, "dialogClosed", new Action<bool>(wrapClose));
                builder.AddComponentReferenceCapture(2, value => wrapSub = (WrapperSubscriptionDialog)value);
                builder.CloseComponent();
            }

            if (!canRen)
            {
                return;
            }

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col");
            builder.AddAttribute(7, "style", "max-width:500px");

            // These three branches apply only when subStatus is 0 and split on trial days: exactly
            // 1, more than 1, or below 1, which includes 0. For example, trialEx 5 takes the
            // second branch and shows the feature card, while trialEx 0 takes the third, which
            // shows no card.
            if (trialEx == 1 && subStatus == 0)
            {
                if (isSub != true)
                {
                    AddHeading(builder, 8, "You are currently using a free account.");
                    AddButtonRow(builder, 9, "Upgrade Now", openSub);
                    // The jump from 9 to 14 covers the five numbers AddButtonRow uses: its div,
                    // its class and the button's three.
                    builder.AddMarkupContent(14, "<div class=\"row mt-3 ml-1\">" + PaidAccountFeatures + "</div>");
                }
                else
                {
                    // Uses seven numbers, 15 to 21, so the next branch starts at 22.
                    AddSubContractorNotice(builder, 15);
                }
            }
            else if (trialEx > 1 && subStatus == 0)
            {
                if (isSub != true)
                {
                    AddHeading(builder, 22, "You are currently using a free account.");
                    AddButtonRow(builder, 23, "Upgrade", openSub);
                    builder.AddMarkupContent(28, "<div class=\"row mt-3 \">" + PaidAccountFeatures + "</div>");
                }
                else
                {
                    AddSubContractorNotice(builder, 29);
                }
            }
            else if (trialEx < 1 && subStatus == 0)
            {
                if (isSub != true)
                {
                    AddHeading(builder, 36, "You require a subscription to continue.");
                    AddButtonRow(builder, 37, "Upgrade", openSub);
                }
                else
                {
                    AddSubContractorNotice(builder, 42);
                }
            }

            // Checked separately from the branches above; with subStatus 2, admins see only a
            // billing note and everyone else gets the Get started row.
            if (subStatus == 2)
            {
                if (permissionsMethods.isAdmin())
                {
                    AddHeading(builder, 49, "Your subscriptions is billed directly - contact support for assistance.");
                }
                else
                {
                    AddButtonRow(builder, 50, "Get started", openEst);
                }
            }

            // Admins get Upgrade and Get started side by side in one row; this Upgrade opens the
            // dialog with the account-management title instead of the create-subscription one.
            if (subStatus == 1)
            {
                if (permissionsMethods.isAdmin())
                {
                    builder.AddMarkupContent(55, "<div class=\"row mt-3 ml-1\"><h3 style=\"color:white\">You have a paid account</h3></div>");
                    AddHeading(builder, 56, "Manage your subscription below");
                    builder.OpenElement(57, "div");
                    builder.AddAttribute(58, "class", "row mt-3 ml-1");
                    AddButton(builder, 59, "Upgrade", openSubWithAc);
                    builder.AddMarkupContent(63, "<h5 class=\"ml-2 mr-2 mt-1\" style=\"color:white\">or</h5>");
                    AddButton(builder, 64, "Get started", openEst);
                    builder.CloseElement();
                }
                else
                {
                    AddButtonRow(builder, 67, "Get started", openEst);
                }
            }

            // Closes the col and row divs opened before the branches.
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The text goes into the markup string as is, so any HTML inside it is rendered as HTML.
        /// </summary>
        private void AddHeading(RenderTreeBuilder builder, int sequence, string text)
        {
            builder.AddMarkupContent(sequence, "<div class=\"row mt-3 ml-1\"><h5 style=\"color:white\">" + text + "</h5></div>");
        }

        /// <summary>
        /// Takes sequence through sequence + 6: two headings, then a button row starting at
        /// sequence + 2.
        /// </summary>
        private void AddSubContractorNotice(RenderTreeBuilder builder, int sequence)
        {
            AddHeading(builder, sequence, "You are currently have a sub-contractor account.");
            AddHeading(builder, sequence + 1, "If you wish to create your own estimates and quotes, you can upgrade below.");
            AddButtonRow(builder, sequence + 2, "Upgrade", openSubWithAc);
        }

        /// <summary>
        /// Takes sequence through sequence + 4: the div, its class, then three numbers for the
        /// button at sequence + 2.
        /// </summary>
        private void AddButtonRow(RenderTreeBuilder builder, int sequence, string content, Action onClick)
        {
            builder.OpenElement(sequence, "div");
            builder.AddAttribute(sequence + 1, "class", "row mt-3 ml-1");
            AddButton(builder, sequence + 2, content, onClick);
            builder.CloseElement();
        }

        /// <summary>
        /// Takes sequence through sequence + 2; the callback is created with this component as
        /// receiver, so the page re-renders after a click.
        /// </summary>
        private void AddButton(RenderTreeBuilder builder, int sequence, string content, Action onClick)
        {
            builder.OpenComponent<SfButton>(sequence);
            builder.AddComponentParameter(sequence + 1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddComponentParameter(sequence + 2, "Content", content);
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {


        }

        /// <summary>
        /// Called by the dialog when it closes; clearing canshowSub removes the dialog on the next
        /// render.
        /// </summary>
        private async void wrapClose(bool args)
        {
            canshowSub = false;
            StateHasChanged();

        }

        /// <summary>
        /// Navigates to the path stored under LastUserModule in local storage, or to the estimates
        /// list when that value is missing or empty; it is async void, so callers do not wait for
        /// it.
        /// </summary>
        public async void openEst()
        {

            var lastmodule = await localStorage.GetItemAsStringAsync("LastUserModule");


            if (lastmodule == null || lastmodule == "")
            {
                NavigationManager.NavigateTo("/Work/EstimatesPages/estimateslist", false, false);
            }
            else
            {
                NavigationManager.NavigateTo(lastmodule, false, false);
            }
        }
        /// <summary>
        /// The flag must render first so the dialog exists and wrapSub is captured; the one-second
        /// delay gives that render time to finish before openDialog is called on the reference.
        /// </summary>
        public async void openSub()
        {
            canshowSub = true;
            await InvokeAsync(() => StateHasChanged());
            await Task.Delay(1000);
            wrapSub.openDialog("Account Management - Create Subscription", true, false);
        }
        /// <summary>
        /// Same steps as openSub; only the dialog title differs.
        /// </summary>
        public async void openSubWithAc()
        {
            canshowSub = true;
            await InvokeAsync(() => StateHasChanged());
            await Task.Delay(1000);
            wrapSub.openDialog("Account Management", true, false);
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {

            if (firstRender == true)
            {
                // Not awaited, so the navigation runs while the token setup and company fetch
                // below continue.
                openEst();

                // Awaited before the GET so the token setup has finished first.
                await httpService.setToken();
                CancellationToken ct = new CancellationToken();
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false, // this is default but is added for good measure
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128, // for example setting max depth to 128 which is twice the default value of 64
                };

                // Fetches the company record whose trial date, subscription status, isSub flag and
                // country drive the rest of this method.
                var response = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.Companies>("/GetAllCompany", options, ct);


                // With no country, the culture falls back to en-GB and the method returns before
                // the status fields and canRen are set, so only the dialog can render.
                if (response.CompanyCountry == null)
                {
                    CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-GB");
                    CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("en-GB");
                    return;
                }
                else
                {
                    // Sets the default culture for threads that have not set their own; only four
                    // exact country names are matched, and any other name also falls back to
                    // en-GB.
                    switch (response.CompanyCountry.Name)
                    {
                        case "Australia":
                            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-AU");
                            CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("en-AU");
                            break;
                        case "Canada":
                            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-CA");
                            CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("en-CA");
                            break;

                        case "USA":
                            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-US");
                            CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("en-US");
                            break;
                        case "United Kingdom":
                            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-GB");
                            CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("en-GB");
                            break;
                        default:
                            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-GB");
                            CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("en-GB");
                            break;
                    }

                }

                // For example, a trial ending in 10 days 2 hours gives trialEx 10, which the
                // render treats as more than 1.
                trialEx = (response.TrialEndDate - DateTime.Now).Days;
                subStatus = response.SubscriptionStatus;
                isSub = response.isSub;

                // Set after all three fields so the first status render never sees their defaults.
                canRen = true;
                StateHasChanged();
            }



        }



        /// <summary>
        /// Only re-renders; the argument is not read.
        /// </summary>
        public async void takeOffsPageDialogClosedAlert(Nullable<long> args)
        {
            StateHasChanged();
        }

        public bool canRenderTakeOff;
        /// <summary>
        /// Sets canRenderTakeOff, re-renders through InvokeAsync and then waits one second.
        /// </summary>
        public async void listViewTakeOffClicked(MouseEventArgs args)
        {

            canRenderTakeOff = true;
            await InvokeAsync(() => StateHasChanged());
            await Task.Delay(1000);
        }


        public async ValueTask DisposeAsync()
        {


        }
    }
}
