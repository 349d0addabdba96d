/*
 * Fills in and submits the user create dialog for companies in different subscription states. It
 * checks the user handed back through contactCreated and the body posted to /SetupNewUser.
 * AnswerCreate registers the routes the dialog calls. Each test then sets the subscription replies
 * that fit its case. CreateUser does the typing and submit, then waits for the created user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bunit;
using mibetix.MelbeVik.Pages.UsersMods.UsersPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.ModelsParMain.ComplexTypes;
using Xunit;
using RenameField = mibetix.shared.ModelsCore.RenameField;

namespace mibetix.Tests.UsersMods
{
    /// <summary>
    /// Api and Render come from the UsersModsContext base.
    /// </summary>
    public class UsersCreateTests : UsersModsContext
    {
        [Fact]
        public void UsersCreate_sets_up_the_new_user_of_a_company_in_its_trial()
        {
            // The company's trial end is set to now.
            AnswerCreate(new Companies { SubscriptionStatus = 0, TrialEndDate = DateTime.Now });
            // A trial company's subscription look-up answers null.
            Api.On("/GetSubscriptionForCompany", (object)null);

            var created = CreateUser("New", "new.hire@harbour.com");
            // The surname always comes from CreateUser, which types Hire, and the user name is the
            // email entered.
            Assert.Equal(("New", "Hire", "new.hire@harbour.com"), (created.Firstname, created.Surname, created.UserName));
            Assert.Contains("new.hire@harbour.com", Api.Calls("/SetupNewUser").Single().Body);
        }

        [Fact]
        public void UsersCreate_on_a_paid_company_without_a_billing_account_changes_no_plan()
        {
            // The trial ended thirty days ago.
            AnswerCreate(new Companies { SubscriptionStatus = 1, TrialEndDate = DateTime.Now.AddDays(-30) });
            // Both subscription routes report the same AccountCode, with the second adding an
            // empty plan.
            Api.On("/GetSubscriptionForCompanyNoInv", new MYSSubscription { AccountInfo = new AccountInfo { AccountCode = "No Account Found" } })
               .On("/GetSubscriptionForCompany", new MYSSubscription { AccountInfo = new AccountInfo { AccountCode = "No Account Found" }, Plan = new MYSPlan() });

            CreateUser("Paid", "paid.hire@harbour.com");
            Assert.Contains("paid.hire@harbour.com", Api.Calls("/SetupNewUser").Single().Body);
            // The user is set up, but /ChangePlanForCompany is never called.
            Assert.Empty(Api.Calls("/ChangePlanForCompany"));
        }

        [Fact]
        public void UsersCreate_saves_a_picked_field_user_as_an_engineer()
        {
            AnswerCreate(new Companies { SubscriptionStatus = 0, TrialEndDate = DateTime.Now });
            Api.On("/GetSubscriptionForCompany", (object)null);

            // The users list shows a user's type from IsEngineer, so a field user must be sent as one.
            var created = CreateUser("Field", "field.hire@harbour.com", "Field");
            // The Field type chosen in the list must come back as IsEngineer true.
            Assert.True(created.IsEngineer);
            Assert.Contains("\"IsEngineer\":true", Api.Calls("/SetupNewUser").Single().Body);
        }

        [Fact]
        public void UsersCreate_hands_back_no_user_when_a_paid_company_has_no_subscription()
        {
            AnswerCreate(new Companies { SubscriptionStatus = 1, TrialEndDate = DateTime.Now.AddDays(-30) });
            // No subscription is found, so creation must stop before any user is handed back.
            Api.On("/GetSubscriptionForCompanyNoInv", (object)null);

            // handed flips only if contactCreated fires.
            var handed = false;
            var cut = Render<UsersCreate>(p => p
                .AddCascadingValue("renameFields", new List<RenameField>()).AddCascadingValue("regionalVocab", new List<RegionalVocab>())
                .Add(c => c.profileData, new ProfileData { ProfileDataID = 1 })
                .Add(c => c.contactCreated, (Action<ProfileData>)(_ => handed = true))
                .Add(c => c.dialogClosed, _ => { }).Add(c => c.dialogDisposed, _ => { }));
            cut.InvokeAsync(() => cut.Instance.openDialog());
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("form input")), TimeSpan.FromSeconds(5));
            // The first three text inputs are the first name, surname and email, in that order.
            var names = cut.FindAll("form input[type=text]");
            names[0].Change("Paid");
            names[1].Change("Hire");
            names[2].Change("paid.hire@harbour.com");
            // Both password fields hold the same value so the form's match check passes.
            cut.Find("input[placeholder='Password']").Change("Harbour7x");
            cut.Find("input[placeholder='Confirm Password']").Change("Harbour7x");
            cut.Find("form").Submit();

            // Up to five seconds are allowed for the failure message to appear.
            cut.WaitForAssertion(() => Assert.Contains("The user could not be created", cut.Markup), TimeSpan.FromSeconds(5));
            Assert.False(handed);
        }

        /// <summary>The routes the create dialog calls for a company in the given state.</summary>
        private void AnswerCreate(Companies company)
        {
            // The temp user starts with ProfileDataID 0 and an empty Permissions. There are two
            // user types, Office with id 0 and Field with id 1. The uniqueness check passes,
            // set-up succeeds and the company already has 3 users.
            Api.On("/CreateNewTempUser", new ProfileData { ProfileDataID = 0, Permissions = new Permissions() })
               .On("/GetUserTypes", new List<PermissionsTemplates> { new PermissionsTemplates { ID = 0, Text = "Office" }, new PermissionsTemplates { ID = 1, Text = "Field" } })
               .On("/GetAllSpareDropDownItemsTask", new List<SpareDropdownValues>())
               .On("/testUniqueProfileD", true).On("/GetAllCompany", company)
               .On("/SetupNewUser", true)
               .On("/GetUsersCount", 3);
        }

        /// <summary>Fills the create dialog with a user named first Hire, signing in as email (of the user type picked, if any), submits it and answers the user it hands back.</summary>
        private ProfileData CreateUser(string first, string email, string userType = null)
        {
            // created stays null until the dialog hands a user back through contactCreated.
            ProfileData created = null;
            var cut = Render<UsersCreate>(p => p
                .AddCascadingValue("renameFields", new List<RenameField>()).AddCascadingValue("regionalVocab", new List<RegionalVocab>())
                .Add(c => c.profileData, new ProfileData { ProfileDataID = 1 })
                .Add(c => c.contactCreated, (Action<ProfileData>)(u => created = u))
                .Add(c => c.dialogClosed, _ => { }).Add(c => c.dialogDisposed, _ => { }));
            // The dialog is opened on the renderer's dispatcher. Its form inputs are then awaited,
            // since they appear only after the dialog's routes answer.
            cut.InvokeAsync(() => cut.Instance.openDialog());
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("form input")), TimeSpan.FromSeconds(5));
            var names = cut.FindAll("form input[type=text]");
            names[0].Change(first);
            names[1].Change("Hire");
            names[2].Change(email);
            // With no userType, the dialog's default type is kept.
            if (userType != null)
            {
                // Clicking the User Type field opens its list. The wait ensures the wanted item is
                // drawn before it is clicked.
                cut.Find("input[placeholder='User Type']").Click();
                cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("li"), li => li.TextContent.Trim() == userType));
                cut.FindAll("li").First(li => li.TextContent.Trim() == userType).Click();
            }
            cut.Find("input[placeholder='Password']").Change("Harbour7x");
            cut.Find("input[placeholder='Confirm Password']").Change("Harbour7x");
            cut.Find("form").Submit();

            // If no user arrives within five seconds the test fails here. Otherwise the
            // handed-back user is returned for checking.
            cut.WaitForAssertion(() => Assert.NotNull(created), TimeSpan.FromSeconds(5));
            return created;
        }
    }
}
