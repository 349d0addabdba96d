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
    public class UsersCreateTests : UsersModsContext
    {
        [Fact]
        public void UsersCreate_sets_up_the_new_user_of_a_company_in_its_trial()
        {
            Api.On("/CreateNewTempUser", new ProfileData { ProfileDataID = 0, Permissions = new Permissions() })
               .On("/GetUserTypes", new List<PermissionsTemplates> { new PermissionsTemplates { ID = 0, Text = "Office" } })
               .On("/GetAllSpareDropDownItemsTask", new List<SpareDropdownValues>())
               .On("/testUniqueProfileD", true).On("/GetAllCompany", new Companies { SubscriptionStatus = 0, TrialEndDate = DateTime.Now })
               .On("/GetSubscriptionForCompany", (object)null)
               .On("/SetupNewUser", true)
               .On("/GetUsersCount", 3);
            ProfileData created = null;
            var cut = Render<UsersCreate>(p => p
                .AddCascadingValue("renameFields", new List<RenameField>()).AddCascadingValue("regionalVocab", new List<RegionalVocab>())
                .Add(c => c.profileData, new ProfileData { ProfileDataID = 1 })
                .Add(c => c.contactCreated, (Action<ProfileData>)(u => created = u))
                .Add(c => c.dialogClosed, _ => { }).Add(c => c.dialogDisposed, _ => { }));
            cut.InvokeAsync(() => cut.Instance.openDialog());
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("form input")), TimeSpan.FromSeconds(5));
            var names = cut.FindAll("form input[type=text]");
            names[0].Change("New");
            names[1].Change("Hire");
            names[2].Change("new.hire@harbour.com");
            cut.Find("input[placeholder='Password']").Change("Harbour7x");
            cut.Find("input[placeholder='Confirm Password']").Change("Harbour7x");
            cut.Find("form").Submit();

            cut.WaitForAssertion(() => Assert.NotNull(created), TimeSpan.FromSeconds(5));
            Assert.Equal(("New", "Hire", "new.hire@harbour.com"), (created.Firstname, created.Surname, created.UserName));
            Assert.Contains("new.hire@harbour.com", Api.Calls("/SetupNewUser").Single().Body);
        }

        [Fact]
        public void UsersCreate_on_a_paid_company_without_a_billing_account_changes_no_plan()
        {
            Api.On("/CreateNewTempUser", new ProfileData { ProfileDataID = 0, Permissions = new Permissions() })
               .On("/GetUserTypes", new List<PermissionsTemplates> { new PermissionsTemplates { ID = 0, Text = "Office" } })
               .On("/GetAllSpareDropDownItemsTask", new List<SpareDropdownValues>())
               .On("/testUniqueProfileD", true).On("/GetAllCompany", new Companies { SubscriptionStatus = 1, TrialEndDate = DateTime.Now.AddDays(-30) })
               .On("/GetSubscriptionForCompanyNoInv", new MYSSubscription { AccountInfo = new AccountInfo { AccountCode = "No Account Found" } })
               .On("/GetSubscriptionForCompany", new MYSSubscription { AccountInfo = new AccountInfo { AccountCode = "No Account Found" }, Plan = new MYSPlan() })
               .On("/SetupNewUser", true)
               .On("/GetUsersCount", 3);
            ProfileData created = null;
            var cut = Render<UsersCreate>(p => p
                .AddCascadingValue("renameFields", new List<RenameField>()).AddCascadingValue("regionalVocab", new List<RegionalVocab>())
                .Add(c => c.profileData, new ProfileData { ProfileDataID = 1 })
                .Add(c => c.contactCreated, (Action<ProfileData>)(u => created = u))
                .Add(c => c.dialogClosed, _ => { }).Add(c => c.dialogDisposed, _ => { }));
            cut.InvokeAsync(() => cut.Instance.openDialog());
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("form input")), TimeSpan.FromSeconds(5));
            var names = cut.FindAll("form input[type=text]");
            names[0].Change("Paid");
            names[1].Change("Hire");
            names[2].Change("paid.hire@harbour.com");
            cut.Find("input[placeholder='Password']").Change("Harbour7x");
            cut.Find("input[placeholder='Confirm Password']").Change("Harbour7x");
            cut.Find("form").Submit();

            cut.WaitForAssertion(() => Assert.NotNull(created), TimeSpan.FromSeconds(5));
            Assert.Contains("paid.hire@harbour.com", Api.Calls("/SetupNewUser").Single().Body);
            Assert.Empty(Api.Calls("/ChangePlanForCompany"));
        }
    }
}
