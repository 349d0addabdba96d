/*
 * Renders the company users page with a fake API that returns two users. It then checks the
 * listing, that View on the second row opens that user's details, and that the delete prompt is
 * not covered by the please-wait text. RenderTwoUsers registers every route the list reads and
 * returns only once the second user is drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bunit;
using mibetix.MelbeVik.Pages.UsersMods.UsersPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Xunit;
using RenameField = mibetix.shared.ModelsCore.RenameField;

namespace mibetix.Tests.UsersMods
{
    /// <summary>
    /// Api, Render and JSInterop come from the UsersModsContext base.
    /// </summary>
    public class UsersListTests : UsersModsContext
    {
        /// <summary>
        /// This helper prepares the list's window size, counts, column visibility and two users,
        /// then renders the list and waits for it to load.
        /// </summary>
        private IRenderedComponent<UsersList> RenderTwoUsers()
        {
            JSInterop.Setup<WindowDimensions>("getWindowSize").SetResult(new WindowDimensions { Width = 1400, Height = 900 });
            Api.On("/GetIsEnterprise", false).On("/GetAllCompanyDetails", new compDetailsData { SubscriptionStatus = 1, countryID = 4 })
               .On("/GetRegionalVocabsByID", new List<RegionalVocab>())
               .On("/GetLastUpdate", (DateTime?)null).On("/getInitialPermissions", new PermissionsMini())
               .On("/GetLayouts", new List<Companies_LayoutInfo>()).On("/GetProfileColumnsVisibilityUser", new ColumnsVisibility_UsersList { UserNameColumn = true, FullNameColumn = true })
               .On("/GetRenameFieldsForModule", new List<RenameField>()).On("/GetRenamedFieldsVisAPINA", new List<renameFieldsDataRet>())
               .On("/GetRenamedFieldsNA", new List<renameFieldsDatasRet>()).On("/getProfileData", new ProfileData { ProfileDataID = 1 })
               .On("/GetUSerTeamsList", new List<Users_Teams>()).On("/GetHierarchyDefs", new List<HierarchyDefinitions>())
               .On("/GetUsersCount", 2).On("/GetIsLockedOutUsersCount", 0).On("/GetSubUsersCount", 0).On("/GetAdminUsersCount", 1)
               .On("/GetAllCompanyUsersData", new getAllUsersRet
               {
                   pageN = 2,
                   compUserData = new List<CompanyUserData>
                   {
                       new CompanyUserData { ProfileDataID = 1, UserName = "ada@harbour.com", Firstname = "Ada", Surname = "Okafor" },
                       new CompanyUserData { ProfileDataID = 2, UserName = "tom@harbour.com", Firstname = "Tom", Surname = "Reyes" },
                   },
               });
            var cut = Render<UsersList>();
            // Waiting for the second user's email ensures both rows are drawn.
            cut.WaitForAssertion(() => Assert.Contains("tom@harbour.com", cut.Markup), TimeSpan.FromSeconds(5));
            return cut;
        }

        [Fact]
        public void UsersList_lists_the_companys_users()
        {
            var cut = RenderTwoUsers();
            Assert.Contains("ada@harbour.com", cut.Markup);

            // View opens the user's details dialog (rendered on first use).
            Api.On("/GetAIStatus", false).On("/GetFormsStatus", false).On("/GetOMStatus", false).On("/GetIsHierarchy", false).On("/GetAllSpareDropDownItemsTask", new List<SpareDropdownValues>())
               .On("/GetUserByID", new ProfileData { ProfileDataID = 2, UserName = "tom@harbour.com", Firstname = "Tom", Surname = "Reyes", Profile = new Profiles { ProfileID = 2 } })
               .On("/GetUserSkillsets", new List<Users_Skillsets_Mapping>()).On("/GetHierarchyDefinitions", new List<HierarchyDefinitions>())
               .On("/GetHierarchyUser", new List<HierarchyDefinitions_UserAssociations>())
               .On("/GetUsersTeams", new List<Users_Teams>()).On("/GetRegions", new List<Regions>()).On("/GetDepartments", new List<Departments>());
            // The second View button belongs to the second row, ProfileDataID 2, which
            // /GetUserByID answers. The button is fired with onmouseup and an empty
            // MouseEventArgs.
            cut.FindAll("button").Where(b => b.TextContent.Trim() == "View").ElementAt(1).TriggerEvent("onmouseup", new Microsoft.AspNetCore.Components.Web.MouseEventArgs());
            // The details dialog gets eight seconds because it loads many routes before drawing
            // its title.
            cut.WaitForAssertion(() => Assert.Contains("User - Tom Reyes", cut.Markup), TimeSpan.FromSeconds(8));
        }

        [Fact]
        public void UsersList_delete_confirmation_is_not_covered_by_please_wait()
        {
            var cut = RenderTwoUsers();
            // The second row's Delete is fired the same way, with mouse-up.
            cut.FindAll("button").Where(b => b.TextContent.Trim() == "Delete").ElementAt(1).TriggerEvent("onmouseup", new Microsoft.AspNetCore.Components.Web.MouseEventArgs());
            cut.WaitForAssertion(() => Assert.Contains("Are you sure you want to delete the selected Users?", cut.Markup), TimeSpan.FromSeconds(5));
            // The long-running please-wait text must be absent while the prompt is shown.
            Assert.DoesNotContain("Please wait this can take several minutes", cut.Markup);
        }
    }
}
