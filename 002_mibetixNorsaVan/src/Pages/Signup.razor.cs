using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using mibetix.auth;

namespace mibetix.NorsaVan.Pages
{
    /// <summary>
    /// The sign-up form Login shows: registers a new account with the back end.
    /// </summary>
    public partial class Signup
    {
        [Inject]
        IAuthenticationService AuthenticationService { get; set; }

        /// <summary>
        /// Called when the user leaves the form; true once an account was created.
        /// </summary>
        [Parameter]
        public Action<bool> backButton { get; set; }

        UserForRegistrationDto registration = new UserForRegistrationDto();

        public bool ShowRegistrationErrors { get; set; }
        public IEnumerable<string> Errors { get; set; } = Enumerable.Empty<string>();
        private bool registered;

        private async Task Register()
        {
            ShowRegistrationErrors = false;
            var result = await AuthenticationService.RegisterUser(registration);
            if (result == null || !result.IsSuccessfulRegistration)
            {
                Errors = result?.Errors ?? new[] { "Registration failed" };
                ShowRegistrationErrors = true;
                return;
            }
            registered = true;
        }

        private void goBack()
        {
            backButton?.Invoke(registered);
        }
    }
}
