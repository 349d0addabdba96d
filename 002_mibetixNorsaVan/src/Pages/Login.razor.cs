/*
 * Runs the login page, which signs a user in by one of several routes and then navigates to the
 * root address. OnInitialized reads values from the query string and, when a user name and the
 * activation page's handed-over password are both present, arms an automatic login. On the first
 * render, OnAfterRender finishes any external (social) login carried in the address. It then
 * either runs the automatic login or restores remembered state from cookies, and marks the page
 * ready. Manual, biometric, automatic and Google routes all call the injected authentication
 * service and keep token, email and name in local storage under fixed keys. The nested Cookie
 * class reads and writes browser cookies through a JS interop helper, and the spinner and
 * progress-button references are shared by every route.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.Maui.Authentication;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.JSInterop;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using mibetix.auth;
using mibetix.Global;
using mibetix.MelbeVik.Pages.Admin;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.NorsaVan.Pages
{
    [Route("/login")]
    public partial class Login : IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Supplies ApiDomain, the base address that GoogleSignIn builds its sign-in address from.
        /// </summary>
        [Inject]
        private Global.GlobalVariable glob { get; set; }
        [Inject]
        IJSRuntime JsRuntime { get; set; }
        /// <summary>
        /// Holds authToken, authEmail and authName after any successful login, plus the
        /// authTokenBio, authEmailBio and authNameBio copies that the password-based routes write
        /// and GoogleSignIn removes.
        /// </summary>
        [Inject]
        private ILocalStorageService localStorage { get; set; }
        /// <summary>
        /// Used only to read the current address in OnInitialized; every navigation after a login
        /// goes through _navigationManager instead.
        /// </summary>
        [Inject] 
        private NavigationManager NavManager { get; set; }

        [Inject]
        NavigationManager _navigationManager { get; set; }
        /// <summary>
        /// Every server-side step goes through this service: existence checks, login, biometric
        /// login, social completion and the forgotten-password request.
        /// </summary>
        [Inject]
        IAuthenticationService AuthenticationService { get; set; }


        /// <summary>
        /// Shared by every login route; its email and password come from the query string, the
        /// form, or the Google sign-in properties.
        /// </summary>
        LoginModel user = new LoginModel();

        string message = string.Empty;

        /// <summary>
        /// Written to the remember-me cookie with ToString and read back with Convert.ToBoolean;
        /// only an exact true counts as remembering, so null behaves like false.
        /// </summary>
        bool? rembMe { get; set; } = true;
        String rembMeE { get; set; } = "";
        /// <summary>
        /// Cleared by showLogin and set again by hideLogin and whenever a remember-me cookie is
        /// found on the first render.
        /// </summary>
        public bool showWizard =true;

        /// <summary>
        /// Gets or sets a value indicating whether the password reset confirmation is shown
        /// </summary>
        public bool ShowAuthChangPS { get; set; }
        /// <summary>
        /// Gets or sets the value showAuthError
        /// </summary>
        public bool ShowAuthError { get; set; }
        /// <summary>
        /// Gets or sets the value Error
        /// </summary>
        public string Error { get; set; }
        /// <summary>
        /// Gets or sets the value userNameValid
        /// </summary>
        public bool userNameValid { get; set; }

        /// <summary>
        /// Gets or sets the value cssClass
        /// </summary>
        public string CssClass { get; set; } = "password";

      

        /// <summary>
        /// Gets or sets the value loginComplete
        /// </summary>
        [Parameter]
        public Action loginComplete { get; set; }

        /// <inheritdoc/>
        protected override async void OnAfterRender(bool firstRender)
        {
            // Cookie reads and the spinner need the rendered page, so all of this runs once, on
            // the first render. The method is async void, so the framework does not wait for it,
            // and each visible change needs its own StateHasChanged.
            if (firstRender)
            {
                // Reused by both the external-login branch and the cookie-restore branch below.
                Cookie c;

                // The comparison is exact and case-sensitive, so externalauth=True in the address
                // does not start this branch.
                if (externalauth == "true")
                {
                    loginReturnData ret = new loginReturnData();
                    ret.displayName = displayName;
                    ret.token2 = token2;
                    // Converted only when present; Convert.ToBoolean accepts true or false in any
                    // letter case and throws FormatException for other text.
                    if (subscriptionStatus != null && subscriptionStatus != "")
                    {
                        ret.subscriptionStatus = Convert.ToBoolean(subscriptionStatus);
                    }
                    // The token and name carried in the address are sent to the server, and local
                    // storage is written only if the server reports success.
                    if (await SocialPostLogin(socialEmail, ret))
                    {

                        // Uses the same keys as a manual login but writes no Bio copies, so a
                        // social login does not set up the stored biometric token.
                        await localStorage.SetItemAsStringAsync("authToken", ret.token2);
                        await localStorage.SetItemAsStringAsync("authEmail", socialEmail);
                        await localStorage.SetItemAsStringAsync("authName", ret.displayName);
                        bool f3 = false;


                        //Remember Me
                        c = new Cookie(JsRuntime);
                        // Stores "False", so the next visit restores rembMe as false.
                        await c.SetValue("rememberMes", f3.ToString());

                        //Remember Email
                        if (rembMe == true)
                        {
                            await c.SetValue("rememberMesEmail", "");
                        }
                        else
                        {
                            await c.SetValue("rememberMesEmail", "");
                        }



                        // The spinner reference can still be null here, so every use of it in this
                        // class is guarded.
                        if (SpinnerObj != null)
                        {
                            await SpinnerObj.HideAsync();
                        }


                        // Both branches wait 200 ms and go to the root; only a subscribed user
                        // triggers the loginComplete callback.
                        if (ret.subscriptionStatus)
                        {
                            if (loginComplete != null)
                            {
                                loginComplete.Invoke();
                            }

                            await Task.Delay(200);
                            _navigationManager.NavigateTo("/", forceLoad: false, replace: false);
                        }
                        else
                        {
                            await Task.Delay(200);
                            _navigationManager.NavigateTo("/", forceLoad: false, replace: false);
                        }
                    }

                }


                // isAutoLogin is set only by OnInitialized, when both a user name and a password
                // were handed over.
                if (isAutoLogin)
                {
                    await ExecuteLoginAuto();
                }
                else
                {
                    c = new Cookie(JsRuntime);
                    // GetValue returns an empty string when the cookie is missing, so the check
                    // below covers a first visit.
                    string f = await c.GetValue("rememberMes");
                    if (f != null && f != "")
                    {
                        // The cookie holds rembMe.ToString(), for example "True", which
                        // Convert.ToBoolean reads back.
                        rembMe = Convert.ToBoolean(f);
                        user.email = await c.GetValue("rememberMesEmail");
                        showWizard = true;
                        StateHasChanged();
                    }
                }

                // The external-login branch does not return early, so this line runs after every
                // first-render path.
                readyLogin = true;
                StateHasChanged();
            }
            base.OnAfterRender(firstRender);
        }

        /// <summary>
        /// Filled from the u query value and copied into user.email only when a handed-over
        /// password is also present.
        /// </summary>
        private string usernamePassed { get; set; }
        private string passwordPassed { get; set; }
        private string socialEmail { get; set; }


        /// <summary>
        /// Raw query text, compared later against the exact string "true".
        /// </summary>
        private string externalauth { get; set; }
        private string displayName { get; set; }
        private string token2 { get; set; }

        /// <summary>
        /// Kept as text and turned into a boolean only in OnAfterRender.
        /// </summary>
        private string subscriptionStatus { get; set; }

        /// <inheritdoc/>
        protected override async void OnInitialized()
        {
            //Read
            var urii = NavManager.ToAbsoluteUri(NavManager.Uri);
            if (QueryHelpers.ParseQuery(urii.Query).TryGetValue("u", out var r) && r != "")
            {
                this.usernamePassed = r;
            }

            // The activation page hands its new password over in memory, not in this page's address.
            if (usernamePassed != null && Activate.passwordPassed is string r2 && r2 != "")
            {
                this.passwordPassed = r2;
                // Cleared once read, so a later visit to /login with only u in the address does
                // not log in automatically again.
                Activate.passwordPassed = null;
            }

            // The remaining values make up the external-login hand-off that OnAfterRender
            // completes on the first render.
            if (QueryHelpers.ParseQuery(urii.Query).TryGetValue("externalauth", out var r3) && r3 != "")
            {
                this.externalauth = r3;
            }
            if (QueryHelpers.ParseQuery(urii.Query).TryGetValue("displayName", out var r4) && r4 != "")
            {
                this.displayName = r4;
            }
            if (QueryHelpers.ParseQuery(urii.Query).TryGetValue("token2", out var r5) && r5 != "")
            {
                this.token2 = r5;
            }
            if (QueryHelpers.ParseQuery(urii.Query).TryGetValue("subscriptionStatus", out var r6) && r6 != "")
            {
                this.subscriptionStatus = r6;
            }

            if (QueryHelpers.ParseQuery(urii.Query).TryGetValue("socialEmail", out var r7) && r7 != "")
            {
                this.socialEmail = r7;
            }

            // Both values are needed; with only u present, the user model stays empty and no
            // automatic login is armed.
            if (usernamePassed != null &&  passwordPassed != null)
            {
                user.email = usernamePassed;
                user.password = passwordPassed;
                isAutoLogin = true;
                // Marking the name as valid lets ExecuteLoginAuto call Login directly, without an
                // existence check.
                userNameValid = true;
            }

        }

        /// <summary>
        /// Gets or sets the NavigationManager.
        /// </summary>
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        
        /// <summary>
        /// The biometric prompt is offered only when the device supports fingerprints and the
        /// service reports a stored token. Otherwise this only switches the view.
        /// </summary>
        public async void showLogin()
        {
            showWizard = false;
            StateHasChanged();

            bool isAvailable = await CrossFingerprint.Current.IsAvailableAsync();
            bool appStore = await AuthenticationService.ExistsStorageToken();


            if (isAvailable && appStore)
            {//showBio
                AuthenticationRequestConfiguration config = new AuthenticationRequestConfiguration("Login using biometrics", "Confirm login with your biometrics");
                var authResult = await CrossFingerprint.Current.AuthenticateAsync(config);
                if (authResult.Authenticated)
                {
                    await ExecuteLoginBio();
                }
                else
                {
                    // Cancellation is recognised by the word cancel anywhere in the lower-cased
                    // error text; such a result shows no error.
                    if (!authResult.ErrorMessage.ToLower().Contains("cancel"))
                    {
                        ShowAuthError = true;
                        Error = "Not authenticated!, Access Denied";
                        StateHasChanged();
                    }

                }
            }//showBio




        }//Show Login



        /// <summary>
        /// Returns to the first view without changing any login state.
        /// </summary>
        public async void hideLogin()
        {
            showWizard = true;
            StateHasChanged();
        }

        /// <summary>
        /// Ends the progress-button animation that a login press starts.
        /// </summary>
        private async Task InvalidLogin()
        {

            await progB.EndProgressAsync();
        }

        /// <summary>
        /// Checks whether the given text is a valid email address
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        private bool IsValidEmail(string email)
        {
            // MailAddress throws on empty or malformed text, which is reported as false.
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Adds the show/hide password icon to the password box
        /// </summary>
        /// <returns></returns>
        public async Task onCreateIcon()
        {
            // Set the Font Awesome icon on Instance created event
            var passwordIconHandler = EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, iconClick);
            // Appends the eye icon to the password box and wires its click to iconClick through an
            // EventCallback tied to this component.
            await TextBoxObj.AddIconAsync("append", "fa fa-eye-slash", new Dictionary<string, object> { { "onclick", passwordIconHandler } });
        }
        /// <summary>
        /// Toggles the password box between hidden and visible text
        /// </summary>
        public void iconClick()
        {
            // The input type and CssClass are switched together, so the box's class always matches
            // whether the text is visible.
            if (this.TextBoxType == InputType.Password)
            {
                this.TextBoxType = InputType.Text;
                this.CssClass = "text";
            }
            else
            {
                this.TextBoxType = InputType.Password;
                this.CssClass = "password";
            }
        }

        /// <summary>
        /// Shows the sign up form
        /// </summary>
        /// <returns></returns>
        public async Task createAccount()
        {
            // Switches to the sign-up form; backBut switches back.
            showSignup = true;
            StateHasChanged();
        }


        /// <summary>
        /// Returns from the sign up form
        /// </summary>
        /// <param name="arg"></param>
        public async void backBut(bool arg)
        {
            // The argument is ignored; the sign-up form only needs the view switched back.
            showSignup = false;
            StateHasChanged();
        }





        /// <summary>
        /// Signs in with Google through the web authenticator
        /// </summary>
        private async void GoogleSignIn()
        {
            try
            {
                // Opens ApiDomain followed by GoogleSignInDroid in the system browser and waits
                // for the callback to the myapp scheme.
                var authResult = await Microsoft.Maui.Authentication.WebAuthenticator.AuthenticateAsync(
                      new Uri($"{glob.ApiDomain}GoogleSignInDroid"),
                      new Uri("myapp://"));

                // A missing property gives a default pair with a null value, and decoding null
                // gives null, so a missing email leaves user.email null.
                var email = WebUtility.UrlDecode(authResult?.Properties.FirstOrDefault(x => x.Key == "email").Value);
                var theName = WebUtility.UrlDecode(authResult?.Properties.FirstOrDefault(x => x.Key == "NameIdentifier").Value);

                user.email = email;
                // The NameIdentifier value is sent as the password to the same Login call that the
                // password form uses.
                user.password = theName;

                var ret = await AuthenticationService.Login(user);
                if (ret.success)
                {

                    // The token, email and name are stored, and the Bio copies are removed so a
                    // Google session leaves no stored biometric login behind.
                    await localStorage.SetItemAsStringAsync("authToken", ret.token2);
                    await localStorage.SetItemAsStringAsync("authEmail", user.email);
                    await localStorage.SetItemAsStringAsync("authName", ret.displayName);

                    //not bio
                    await localStorage.RemoveItemAsync("authTokenBio");
                    // The three removals mirror the three Bio keys written by ExecuteLogin and
                    // ExecuteLoginAuto.
                    await localStorage.RemoveItemAsync("authEmailBio");
                    await localStorage.RemoveItemAsync("authNameBio");
                }
                else
                {
                    ShowAuthError = true;
                    Error = ret.error;
                    StateHasChanged();
                }

            }
            catch (TaskCanceledException)
            {
                // Sign-in cancelled by the user
            }
        }

        /// <summary>
        /// Sends the forgotten password request
        /// </summary>
        /// <returns></returns>
        public async Task forgotPassword()
        {
            // The checks run in order: Google account first, then email format, then existence,
            // then the request. The first one that fails sets the error shown to the user.
            await SpinnerObj.ShowAsync();
            // Google accounts are turned away before the email is validated, because their
            // password is not managed here.
            if (!await AuthenticationService.CheckIfGoogle(user))
            {
                if (user.email != null && user.email != "" && IsValidEmail(user.email))
                {
                    if (!await AuthenticationService.CheckUserExists(user))
                    {
                        ShowAuthChangPS = false;
                        ShowAuthError = true;
                        Error = "We can't find anyone with " + user.email;
                    }
                    else
                    {


                        // A non-empty reply from the service counts as success; an empty string
                        // shows the contact message.
                        if (await AuthenticationService.forgotPassword(user.email) != "")
                        {
                            this.ShowAuthChangPS = true;
                            this.ShowAuthError = false;
                        }
                        else
                        {
                            this.ShowAuthChangPS = false;
                            Error = "Request failed please contact us directly";
                            this.ShowAuthError = true;
                        }
                    }
                }
                else
                {
                    this.ShowAuthChangPS = false;
                    this.ShowAuthError = true;
                    Error = "Please enter an Email (username)";
                }
            }
            else
            {
                this.ShowAuthChangPS = false;
                this.ShowAuthError = true;
                Error = "You have a Google login, please contact Google to update your password.";
            }
            // Hidden on every path, because each branch above only sets flags.
            await SpinnerObj.HideAsync();
        }//Forgotten password

        /// <inheritdoc/>
        public async ValueTask DisposeAsync()
        {
        }
        /// <inheritdoc/>
        public async void Dispose()
        {
        }

        /// <summary>
        /// Completes a social login on the server
        /// </summary>
        /// <param name="email"></param>
        /// <param name="rets"></param>
        /// <returns></returns>
        private async Task<bool> SocialPostLogin(string email, loginReturnData rets)
        {
            // Returns true only when the service returns a result and that result reports success;
            // a null result counts as a failure.
            var result = await AuthenticationService.SocialPostLogin(rets, email);
            if (result != null && result.success)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks the user name, then logs in with the entered password
        /// </summary>
        /// <returns></returns>
        private async Task ExecuteLogin()
        {
            // Works in two presses: while userNameValid is false, a press only checks that the
            // name exists, and a later press with a valid name logs in.
            try
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
                ShowAuthError = false;
                ShowAuthChangPS = false;

                // When the check below finds no such user, userNameValid becomes false, so the
                // second block in this method runs in the same call and checks again.
                if (userNameValid)
                {
                    bool exists = await AuthenticationService.CheckUserExists(user);
                    if (!exists)
                    {
                        ShowAuthError = true;
                        Error = "We can't find anyone with " + user.email;
                        userNameValid = exists;
                    }

                    // On success the token, email and name are written twice, once under the plain
                    // keys and once under the Bio keys used by the biometric route.
                    var loginResult = await AuthenticationService.Login(user);
                    if (loginResult.success)
                    {
                        await localStorage.SetItemAsStringAsync("authToken", loginResult.token2);
                        await localStorage.SetItemAsStringAsync("authEmail", user.email);
                        await localStorage.SetItemAsStringAsync("authName", loginResult.displayName);

                        //bio
                        await localStorage.SetItemAsStringAsync("authTokenBio", loginResult.token2);
                        await localStorage.SetItemAsStringAsync("authEmailBio", user.email);
                        await localStorage.SetItemAsStringAsync("authNameBio", loginResult.displayName);

                        //Remember Me
                        Cookie c = new Cookie(JsRuntime);
                        // A nullable bool prints "True" or "False", and prints an empty string
                        // when null, which OnAfterRender then treats as no cookie.
                        await c.SetValue("rememberMes", rembMe.ToString());

                        //Remember Email
                        if (rembMe == true)
                        {
                            // The email cookie is filled only when remember-me is on, so the next
                            // first render can prefill the name.
                            await c.SetValue("rememberMesEmail", user.email.ToString());
                        }
                        else
                        {
                            await c.SetValue("rememberMesEmail", "");
                        }

                        // Both branches hide the spinner, wait 200 ms and go to the root; only a
                        // subscribed user triggers loginComplete.
                        if (loginResult.subscriptionStatus)
                        {
                            if (loginComplete != null)
                            {
                                loginComplete.Invoke();
                            }

                            if (SpinnerObj != null)
                            {
                                await SpinnerObj.HideAsync();
                            }

                            await Task.Delay(200);
                            _navigationManager.NavigateTo("/", forceLoad: false, replace: false);
                        }
                        else
                        {
                            if (SpinnerObj != null)
                            {
                                await SpinnerObj.HideAsync();
                            }

                            await Task.Delay(200);
                            _navigationManager.NavigateTo("/", forceLoad: false, replace: false);
                        }
                    }
                    else
                    {
                        // The server's error text is shown as is, and StateHasChanged is needed
                        // because callers do not refresh the view.
                        ShowAuthError = true;
                        Error = loginResult.error;
                        if (SpinnerObj != null)
                        {
                            await SpinnerObj.HideAsync();
                        }
                        StateHasChanged();
                    }
                }

                if (!userNameValid)
                {
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }

                    bool exists = await AuthenticationService.CheckUserExists(user);
                    if (!exists)
                    {
                        ShowAuthError = true;
                        Error = "We can't find anyone with " + user.email;
                    }
                    userNameValid = exists;
                }

                // Runs after both blocks, so the progress button stops on every path that does not
                // throw.
                if (progB != null)
                {
                    await progB.EndProgressAsync();
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown by its message, and the spinner and progress button are
                // stopped here too.
                ShowAuthError = true;
                Error = ex.Message;
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
                if (progB != null)
                {
                    await progB.EndProgressAsync();
                }
                StateHasChanged();
            }
        }

        /// <summary>
        /// Logs in with the stored biometric token
        /// </summary>
        /// <returns></returns>
        private async Task<bool> ExecuteLoginBio()
        {
            // Runs only while ret is null. ret is assigned only by ExecuteLoginAuto, so once an
            // automatic login has been tried, this route does nothing.
            try
            {
                if (ret == null)
                {
                    ShowAuthError = false;
                    ShowAuthChangPS = false;
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }

                    // The service performs the biometric login itself; this method only reacts to
                    // its boolean result.
                    if (await AuthenticationService.LoginBio())
                    {
                        if (loginComplete != null)
                        {
                            loginComplete.Invoke();
                        }

                        // Clearing isAutoLogin keeps a later first render from starting the
                        // automatic route again.
                        isAutoLogin = false;
                        await Task.Delay(200);
                        _navigationManager.NavigateTo("/", forceLoad: false, replace: false);
                        return true;
                    }

                    ShowAuthError = true;
                    Error = "Failed to login using fingerprint";
                }
            }
            catch (Exception ex)
            {
                ShowAuthError = true;
                Error = ex.Message;
            }
            return true;
        }

        /// <summary>
        /// Logs in with the user name passed in the address and the password the activation page handed over
        /// </summary>
        /// <returns></returns>
        private async Task<bool> ExecuteLoginAuto()
        {
            // ret is set by the Login call whether or not it succeeds, so the guard makes this run
            // at most once per page instance.
            try
            {
                if (ret == null)
                {
                    ShowAuthError = false;
                    ShowAuthChangPS = false;
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }

                    // userNameValid was set by OnInitialized together with the handed-over
                    // credentials.
                    if (userNameValid)
                    {
                        ret = await AuthenticationService.Login(user);
                        if (ret.success)
                        {
                            // Here loginComplete fires before local storage is written, whereas
                            // ExecuteLogin writes storage first.
                            if (loginComplete != null)
                            {
                                loginComplete.Invoke();
                            }

                            await localStorage.SetItemAsStringAsync("authToken", ret.token2);
                            await localStorage.SetItemAsStringAsync("authEmail", user.email);
                            await localStorage.SetItemAsStringAsync("authName", ret.displayName);
                            // Writing the Bio keys means a later visit can offer the fingerprint
                            // login that showLogin starts.
                            await localStorage.SetItemAsStringAsync("authTokenBio", ret.token2);
                            await localStorage.SetItemAsStringAsync("authEmailBio", user.email);
                            await localStorage.SetItemAsStringAsync("authNameBio", ret.displayName);

                            isAutoLogin = false;
                            await Task.Delay(200);
                            _navigationManager.NavigateTo("/", forceLoad: false, replace: false);
                            return true;
                        }

                        // A failed automatic login leaves the error on screen; OnAfterRender
                        // refreshes the view afterwards.
                        ShowAuthError = true;
                        Error = ret.error;
                    }
                }
            }
            catch (Exception ex)
            {
                ShowAuthError = true;
                Error = ex.Message;
            }
            return true;
        }


        /// <summary>
        /// Gets or sets a value indicating whether IsAutoLogin
        /// </summary>
        private bool isAutoLogin;

        /// <summary>
        /// Gets or sets the result of the automatic login
        /// </summary>
        private loginReturnData ret;

        /// <summary>
        /// Gets or sets the Cookie
        /// </summary>
        public class Cookie : ICookie, IAsyncDisposable, IDisposable
        {
            /// <summary>
            /// Gets or sets JSRuntime
            /// </summary>
            private readonly IJSRuntime JSRuntime;

            /// <summary>
            /// Gets or sets value JSscreen
            /// </summary>
            public ScreenSizeJSInteropMain JSscreen
            {
                // Holds the most recent interop helper created by SetValue or GetValue;
                // DisposeAsync releases it.
                get; set;
            }
            /// <inheritdoc />
            public async ValueTask DisposeAsync()
            {

                // Guarded because the helper exists only after a cookie has been read or written.
                if (JSscreen!=null)
                    await JSscreen.DisposeAsync();

                
            }
            /// <inheritdoc />
            public async void Dispose()
            {
            }

            /// <summary>
            /// Gets or sets the expires
            /// </summary>
            private string expires = "";

            /// <summary>
            /// Initializes a new instance of the <see cref="Cookie"/> class.
            /// </summary>
            /// <param name="jsRuntime"></param>
            public Cookie(IJSRuntime jsRuntime)
            {
                this.JSRuntime = jsRuntime;
                // Fixes the default expiry at construction time, 300 days from the moment the
                // Cookie object is created.
                this.ExpireDays = 300;
            }

            /// <summary>
            /// Sets a cookie
            /// </summary>
            /// <param name="key"></param>
            /// <param name="value"></param>
            /// <param name="days"></param>
            /// <returns></returns>
            public async Task SetValue(string key, string value, int? days = null)
            {
                // Each call creates a fresh interop helper and keeps it in JSscreen.
                JSscreen= new ScreenSizeJSInteropMain(JSRuntime);

                // For example, SetValue(k, v) uses the 300-day default, SetValue(k, v, 7) expires
                // 7 days from now, and SetValue(k, v, 0) gets an empty expiry.
                string expires = days == null
                    ? this.expires // If the "days" is not specified, use the default "SetExpireDays" day
                    : days > 0
                        ? Cookie.DateToUTC((int)days) // If the "days" is greater than 0, set the expiration date to the specified UTC date
                        : ""; // If the user does not want to keep it for more than 0 days (that is, the current session is opened), then the expiration date field is empty

                // path=/ makes the cookie visible on every path of the site, so any page of the
                // app can read it.
                await JSscreen.setCookie($"{key}={value}; expires={expires}; path=/");
            }

            /// <summary>
            /// Gets a cookie
            /// </summary>
            /// <param name="key"></param>
            /// <param name="def"></param>
            /// <returns></returns>
            public async Task<string> GetValue(string key, string def = "")
            {
                // A missing or empty cookie yields def, which is an empty string unless the caller
                // passes another value.
                JSscreen = new ScreenSizeJSInteropMain(JSRuntime);

                string value = await JSscreen.getCookie(key);
                return string.IsNullOrEmpty(value) ? def : value;
            }

            /// <summary>
            /// Sets the default number of days before a cookie expires
            /// </summary>
            public int ExpireDays { set => expires = Cookie.DateToUTC(value); }

            /// <summary>
            /// Gets the UTC date the given number of days from now
            /// </summary>
            /// <param name="days"></param>
            /// <returns></returns>
            private static string DateToUTC(int days) => DateTime.Now.AddDays(days).ToUniversalTime().ToString("R");
        }

        /// <summary>
        /// Gets or sets the ICookie
        /// </summary>
        public interface ICookie
        {
            /// <summary>
            /// Gets or sets the SetValue
            /// </summary>
            /// <param name="key"></param>
            /// <param name="value"></param>
            /// <param name="days"></param>
            /// <returns></returns>
            Task SetValue(string key, string value, int? days = null);

            /// <summary>
            /// Gets or sets the GetValue
            /// </summary>
            /// <param name="key"></param>
            /// <param name="def"></param>
            /// <returns></returns>
            Task<string> GetValue(string key, string def = "");



        }//ICookie
        /// <summary>
        /// Gets or sets the boolean value isDisabled
        /// </summary>
        private bool isDisabled;


        /// <summary>
        /// Gets or sets the value for spinnerLG
        /// </summary>
        SfSpinner SpinnerObj;

        /// <summary>
        /// Gets or sets the boolean value readyLogin
        /// </summary>
        public bool readyLogin;

        /// <summary>
        /// Gets or sets the value for progB
        /// </summary>
        SfProgressButton progB;



        /// <summary>
        /// Gets or sets the boolean value showSignup
        /// </summary>
        public bool showSignup;

        /// <summary>
        /// Gets or sets the InputType TextBoxType
        /// </summary>
        private InputType TextBoxType = InputType.Password;

        /// <summary>
        /// Gets or sets the  for SfTextBox
        /// </summary>
        SfTextBox TextBoxObj;

        /// <summary>
        /// Gets or sets the for SignupModel
        /// </summary>
        private Signup signup;
    }
}
