/*
 * Renders each tab and dialog page of a user's details through RenderTab, which supplies the
 * cascading values they read, over routes that each test registers on the shared fake API. Each
 * test then drives the markup, or calls the page's openDialog as a caller would, and submits or
 * clicks. It then checks the rendered text and the bodies or queries the page sent. Small helpers
 * cut repetition: Json turns raw text into a reply, ModuleStatuses switches on the module checks,
 * OpenAndSave covers dialog tabs that only open and save, and DetailsRoutes holds what the Details
 * tab loads and saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bunit;
using mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.ModelsParMain.ComplexTypes;
using Xunit;

namespace mibetix.Tests.UsersMods
{
    /// <summary>The tabs of a user's details.</summary>
    public class UsersTabsTests : UsersModsContext
    {
        /// <summary>
        /// Parses raw JSON into an element, so a route can return rows exactly as written instead
        /// of serialising a model.
        /// </summary>
        private static System.Text.Json.JsonElement Json(string json) => System.Text.Json.JsonDocument.Parse(json).RootElement;

        /// <summary>
        /// Registers true for eight module status routes, each named /Get plus the module plus
        /// Status, for example /GetAIStatus.
        /// </summary>
        private void ModuleStatuses()
        {
            foreach (var s in new[] { "Invoicing", "Estimates", "Projects", "Assets", "AI", "PS", "TS", "SO" })
                Api.On("/Get" + s + "Status", true);
        }

        [Fact]
        public void UsersPermissionsPage_saves_a_ticked_permission()
        {
            ModuleStatuses();
            // One user type, ID 0 Office, and user 7 with a fresh Permissions object; the save
            // route answers true.
            Api.On("/GetUserTypes", new List<PermissionsTemplates> { new PermissionsTemplates { ID = 0, Text = "Office" } })
               .On("/GetStages", new List<Stage>())
               .On("/GetUserByID", new ProfileData { ProfileDataID = 7, Firstname = "Ada", Permissions = new Permissions() })
               .On("/GetAllCompanyUsersMiniSimpleTask", new List<MiniUser>())
               .On("/UpdateUserAndPerms", true);
            // selContact picks user 7; ExpanderChangedd is passed as true and fieldUpdatedCasc as
            // a no-op.
            var cut = RenderTab<UsersPermissionsPage>(p => p
                .Add(c => c.selContact, 7).Add(c => c.ExpanderChangedd, true)
                .Add(c => c.fieldUpdatedCasc, (Action<bool>)(_ => { })));
            // Waits for the ViewJobs label before touching the form.
            cut.WaitForAssertion(() => Assert.Contains("ViewJobs", cut.Markup));

            // Finds the one label whose text is exactly ViewJobs and fires a change event with
            // true on its input.
            cut.FindAll("label").Single(l => l.TextContent.Trim() == "ViewJobs").QuerySelector("input").Change(true);
            // The submit runs the tab's save.
            cut.Find("form").Submit();

            // Exactly one save request follows the submit.
            cut.WaitForAssertion(() => Assert.Single(Api.Calls("/UpdateUserAndPerms")));
            var body = Api.Calls("/UpdateUserAndPerms").Single().Body;
            // The ticked flag and the selected user's id both travel in the saved body.
            Assert.Contains("\"ViewJobs\":true", body);
            Assert.Contains("\"ProfileDataID\":7", body);
        }

        [Fact]
        public void UsersPermissionsPage_saves_an_engineer_picked_as_office_user_as_not_one()
        {
            ModuleStatuses();
            // Two user types, and user 7 arrives with IsEngineer set.
            Api.On("/GetUserTypes", new List<PermissionsTemplates> { new PermissionsTemplates { ID = 0, Text = "Office" }, new PermissionsTemplates { ID = 1, Text = "Field" } })
               .On("/GetStages", new List<Stage>())
               .On("/GetUserByID", new ProfileData { ProfileDataID = 7, Firstname = "Ada", IsEngineer = true, Permissions = new Permissions() })
               .On("/GetAllCompanyUsersMiniSimpleTask", new List<MiniUser>())
               .On("/UpdateUserAndPerms", true);
            var cut = RenderTab<UsersPermissionsPage>(p => p
                .Add(c => c.selContact, 7).Add(c => c.ExpanderChangedd, true)
                .Add(c => c.fieldUpdatedCasc, (Action<bool>)(_ => { })));
            cut.WaitForAssertion(() => Assert.Contains("ViewJobs", cut.Markup));

            // The users list shows a user's type from IsEngineer.
            cut.Find("input[placeholder='User Type']").Click();
            // The dropdown's items render after the click, so the wait comes before picking
            // Office.
            cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("li"), li => li.TextContent.Trim() == "Office"));
            // First picks one item even if Office is listed more than once.
            cut.FindAll("li").First(li => li.TextContent.Trim() == "Office").Click();
            cut.Find("form").Submit();

            cut.WaitForAssertion(() => Assert.Single(Api.Calls("/UpdateUserAndPerms")));
            // Choosing Office turns IsEngineer off in the saved user.
            Assert.Contains("\"IsEngineer\":false", Api.Calls("/UpdateUserAndPerms").Single().Body);
        }

        [Fact]
        public void UsersSkillsPage_lists_the_users_skills()
        {
            // ProfileDataID 5 is the selected user, while ProfileID 50 is what the skills fetch
            // must send.
            Api.On("/GetUserByID", new ProfileData { ProfileDataID = 5, ProfileID = 50 })
               .On("/GetUserSkillsets", new List<Users_Skillsets_Mapping> { new Users_Skillsets_Mapping { Users_Skillsets_MappingID = 1, SkillsetID = 3, Pending = true, Skillset = new Users_Skillsets { SkillsetID = 3, Name = "Scaffolding" } } })
               .On("/GetSkillsets2", new List<Users_Skillsets> { new Users_Skillsets { SkillsetID = 3, Name = "Scaffolding" }, new Users_Skillsets { SkillsetID = 4, Name = "Welding" } });
            var cut = RenderTab<UsersSkillsPage>(p => p.Add(c => c.selContact, 5));
            // The mapping marked Pending shows that state as well as the skill name.
            cut.WaitForAssertion(() => Assert.Contains("Scaffolding", cut.Markup));
            Assert.Contains("Pending", cut.Markup);
            // The skills query takes the loaded user's ProfileID, not the selContact value.
            Assert.Contains("profileID=50", Api.Calls("/GetUserSkillsets").Single().PathAndQuery);
        }

        [Fact]
        public void UsersAddressPage_shows_the_users_address()
        {
            // Besides the user, the country and default position routes are given a Countries
            // record and an empty longLatRet.
            Api.On("/GetCompanyCountry", new Countries { CountryID = 4 })
               .On("/GetUserForDefaultPosition", new longLatRet())
               .On("/GetUserByID", new ProfileData { ProfileDataID = 9, Address1 = "12 Harbour Road", City = "Leith" });
            var cut = RenderTab<UsersAddressPage>(p => p.Add(c => c.selContact, 9).Add(c => c.ExpanderChangedd, true));
            cut.WaitForAssertion(() => Assert.Contains("12 Harbour Road", cut.Markup));
            // First, since the user may be fetched more than once; its query carries id=9.
            Assert.Contains("id=9", Api.Calls("/GetUserByID").First().PathAndQuery);
        }

        [Fact]
        public void UsersAddressPage_opens_the_lookup_again_after_it_was_cancelled()
        {
            Api.On("/GetCompanyCountry", new Countries { CountryID = 4 })
               .On("/GetUserForDefaultPosition", new longLatRet())
               .On("/GetUserByID", new ProfileData { ProfileDataID = 9, Address1 = "12 Harbour Road" });
            var cut = RenderTab<UsersAddressPage>(p => p.Add(c => c.selContact, 9).Add(c => c.ExpanderChangedd, true));
            cut.WaitForAssertion(() => Assert.Contains("12 Harbour Road", cut.Markup));
            // Two rounds: the second proves that Cancel leaves the lookup able to open again.
            for (var i = 0; i < 2; i++)
            {
                cut.FindAll("button").Single(b => b.TextContent.Trim() == "Lookup Address").Click();
                // Allows five seconds for the search dialog to render after Lookup Address.
                cut.WaitForAssertion(() => Assert.Contains("Address Search", cut.Markup), TimeSpan.FromSeconds(5));
                cut.FindAll("button").Single(b => b.TextContent.Trim() == "Cancel").Click();
                // Cancel removes the dialog's heading from the markup.
                cut.WaitForAssertion(() => Assert.DoesNotContain("Address Search", cut.Markup));
            }
        }

        [Fact]
        public void UsersTeamsDetailsPage_lists_the_teams_and_saves_the_user()
        {
            // One team, ID 2 Night shift, which matches the TeamID of the user opened below.
            Api.On("/GetUsersTeams", new List<Users_Teams> { new Users_Teams { TeamID = 2, TeamName = "Night shift" } })
               .On("/UpdateUser", true);
            var cut = RenderTab<UsersTeamsDetailsPage>(p => p
                .Add(c => c.additionalDetailsCreated, (Action<bool>)(_ => { })).Add(c => c.dialogClosed, (Action<bool>)(_ => { })));
            // The dialog tabs get their user through openDialog rather than through selContact.
            cut.InvokeAsync(() => cut.Instance.openDialog(new ProfileData { ProfileDataID = 3, TeamID = 2 }));
            cut.WaitForAssertion(() => Assert.Contains("Night shift", cut.Markup), TimeSpan.FromSeconds(5));

            // Saved unchanged; the body must still identify user 3.
            cut.Find("form").Submit();

            cut.WaitForAssertion(() => Assert.Single(Api.Calls("/UpdateUser")));
            Assert.Contains("\"ProfileDataID\":3", Api.Calls("/UpdateUser").Single().Body);
        }

        [Fact]
        public void UsersPasswordDetailsPage_resets_the_password()
        {
            // Only the teams list and the reset route are answered.
            Api.On("/GetUsersTeams", new List<Users_Teams>()).On("/ResetUserPassword", true);
            var cut = RenderTab<UsersPasswordDetailsPage>(p => p
                .Add(c => c.additionalDetailsCreated, (Action<bool>)(_ => { })).Add(c => c.dialogClosed, (Action<bool>)(_ => { })));
            // The reset is tied to the account's Username.
            cut.InvokeAsync(() => cut.Instance.openDialog(new Users { Username = "ada@example.com" }));
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("form")), TimeSpan.FromSeconds(5));
            // Change sets each field's value and raises its change event.
            cut.Find("input[placeholder='Existing Password']").Change("Old1pass");
            cut.Find("input[placeholder='New Password']").Change("Harbour7x");
            cut.Find("input[placeholder='Confirm New Password']").Change("Harbour7x");
            cut.Find("form").Submit();

            cut.WaitForAssertion(() => Assert.Single(Api.Calls("/ResetUserPassword")));
            var body = Api.Calls("/ResetUserPassword").Single().Body;
            // newPwd carries the new password, and profileUserName carries the Username passed to
            // openDialog.
            Assert.Contains("\"newPwd\":\"Harbour7x\"", body);
            Assert.Contains("\"profileUserName\":\"ada@example.com\"", body);
        }

        [Fact]
        public void UsersEmailDetailsPage_changes_the_email()
        {
            // Both /testUnique and /changeEmail answer true.
            Api.On("/GetUsersTeams", new List<Users_Teams>()).On("/testUnique", true).On("/changeEmail", true);
            var cut = RenderTab<UsersEmailDetailsPage>(p => p
                .Add(c => c.additionalDetailsCreated, (Action<bool>)(_ => { })).Add(c => c.dialogClosed, (Action<bool>)(_ => { })));
            // The old address comes from the Users record and the profile id from ProfileData.
            cut.InvokeAsync(() => cut.Instance.openDialog(new Users { Username = "ada", Email = "ada@oldmail.com" }, new ProfileData { ProfileDataID = 3 }));
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("form")), TimeSpan.FromSeconds(5));
            // Current Email is filled from Users.Email when the dialog opens.
            Assert.Equal("ada@oldmail.com", cut.Find("input[placeholder='Current Email']").GetAttribute("value"));
            cut.Find("input[placeholder='New Email']").Change("ada@newmail.com");
            cut.Find("input[placeholder='Confirm New Email']").Change("ada@newmail.com");
            cut.Find("form").Submit();

            cut.WaitForAssertion(() => Assert.Single(Api.Calls("/changeEmail")));
            var body = Api.Calls("/changeEmail").Single().Body;
            // The body pairs the new address with the old one.
            Assert.Contains("\"NewEmail\":\"ada@newmail.com\"", body);
            Assert.Contains("\"OldEmail\":\"ada@oldmail.com\"", body);
        }

        /// <summary>Opens a user's dialog tab, saves it unchanged and returns the body PUT to /UpdateUser.</summary>
        private string OpenAndSave<TPage>(Action<Bunit.ComponentParameterCollectionBuilder<TPage>, Action<bool>> wire, Action<TPage, ProfileData> open)
            where TPage : Microsoft.AspNetCore.Components.IComponent
        {
            // Sets every bool? charge visibility flag to true through reflection, as the other
            // charge tests do.
            var vis = new Companies_TimeChargeVis();
            foreach (var flag in typeof(Companies_TimeChargeVis).GetProperties().Where(f => f.PropertyType == typeof(bool?)))
                flag.SetValue(vis, true);
            // Only the save and charge visibility routes are answered for these tabs.
            Api.On("/UpdateUser", true).On("/GetTimeChargeVis", vis);
            // wire gets the builder and a no-op callback; each caller decides which of its page's
            // parameters receives it.
            var cut = RenderTab<TPage>(p => wire(p, _ => { }));
            // open calls the page's own openDialog with user 12, Ada Okafor.
            cut.InvokeAsync(() => open(cut.Instance, new ProfileData { ProfileDataID = 12, Firstname = "Ada", Surname = "Okafor" }));
            // Waits up to five seconds for the dialog form before submitting it unchanged.
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("form")), TimeSpan.FromSeconds(5));
            cut.Find("form").Submit();
            // Single also fails if the submit saved twice.
            cut.WaitForAssertion(() => Assert.Single(Api.Calls("/UpdateUser")));
            return Api.Calls("/UpdateUser").Single().Body;
        }

        [Fact]
        public void UsersChargeRatesDetailsPage_saves_the_users_rates()
        {
            // The charge rates page takes its callback as chargeDetailsCreated; the other dialog
            // tabs below use additionalDetailsCreated.
            Assert.Contains("\"ProfileDataID\":12", OpenAndSave<UsersChargeRatesDetailsPage>(
                (p, done) => p.Add(c => c.chargeDetailsCreated, done).Add(c => c.dialogClosed, _ => { }), (page, user) => page.openDialog(user)));
        }

        [Fact]
        public void UsersEmploymentPage_saves_the_users_employment()
        {
            Assert.Contains("\"ProfileDataID\":12", OpenAndSave<UsersEmploymentPage>(
                (p, done) => p.Add(c => c.additionalDetailsCreated, done).Add(c => c.dialogClosed, _ => { }), (page, user) => page.openDialog(user)));
        }

        [Fact]
        public void UsersOfflineMobilePage_saves_the_users_offline_settings()
        {
            Assert.Contains("\"ProfileDataID\":12", OpenAndSave<UsersOfflineMobilePage>(
                (p, done) => p.Add(c => c.additionalDetailsCreated, done).Add(c => c.dialogClosed, _ => { }), (page, user) => page.openDialog(user)));
        }

        [Fact]
        public void UsersWorkingHoursPage_saves_the_users_hours()
        {
            Assert.Contains("\"ProfileDataID\":12", OpenAndSave<UsersWorkingHoursPage>(
                (p, done) => p.Add(c => c.additionalDetailsCreated, done).Add(c => c.dialogClosed, _ => { }), (page, user) => page.openDialog(user)));
        }

        [Fact]
        public void UsersJobTypesPage_lists_the_users_job_types()
        {
            // User 6 with ProfileID 60, one mapping to job type 8, and the same type in the full
            // list.
            Api.On("/GetUserByID", new ProfileData { ProfileDataID = 6, ProfileID = 60 })
               .On("/GetUserJobTypes", new List<Users_Activities_Items_Types_Mapping> { new Users_Activities_Items_Types_Mapping { UsersActivityItemTypeID = 1, ActivityItemTypeID = 8, ActivityItemType = new Activities_Items_Types { ActivityItemTypeID = 8, Name = "Boiler service" } } })
               .On("/GetJobTypes", new List<Activities_Items_Types> { new Activities_Items_Types { ActivityItemTypeID = 8, Name = "Boiler service" } });
            var cut = RenderTab<UsersJobTypesPage>(p => p.Add(c => c.selContact, 6));
            cut.WaitForAssertion(() => Assert.Contains("Boiler service", cut.Markup), TimeSpan.FromSeconds(5));
            // The job types query carries the loaded ProfileID, 60.
            Assert.Contains("profileID=60", Api.Calls("/GetUserJobTypes").Single().PathAndQuery);
        }

        [Fact]
        public void UsersWHPage_lists_the_users_warehouses()
        {
            // Same pattern for warehouses: user 4, ProfileID 40, mapped to warehouse 2, Van 7.
            Api.On("/GetUserByID", new ProfileData { ProfileDataID = 4, ProfileID = 40 })
               .On("/GetUserWarehousesUs", new List<Users_Warehouses_Mapping> { new Users_Warehouses_Mapping { WarehouseMappingID = 1, WarehouseID = 2, Warehouse = new Warehouses { WarehouseID = 2, WarehouseName = "Van 7" } } })
               .On("/GetWarehousess", new List<Warehouses> { new Warehouses { WarehouseID = 2, WarehouseName = "Van 7" } });
            var cut = RenderTab<UsersWHPage>(p => p.Add(c => c.selContact, 4));
            cut.WaitForAssertion(() => Assert.Contains("Van 7", cut.Markup), TimeSpan.FromSeconds(5));
            // The warehouses query carries ProfileID 40, not selContact 4.
            Assert.Contains("profileID=40", Api.Calls("/GetUserWarehousesUs").Single().PathAndQuery);
        }

        [Fact]
        public void UsersFormsPage_lists_the_forms_given_to_the_user()
        {
            // A fresh GUID, so finding it in the request proves the fetch used this user's
            // Profile.UserID.
            var userId = Guid.NewGuid();
            Api.On("/GetUserByID", new ProfileData { ProfileDataID = 2, Profile = new Profiles { UserID = userId } })
               // As the back end writes it: the form's layout getters need a signed-in company, so the rows go as JSON.
               .On("/SearchAllAssociatedUserForms", Json("[{\"RelationshipID\":1,\"UserID\":\"" + userId + "\",\"Form\":{\"FormID\":\"" + Guid.NewGuid() + "\",\"TitleText\":\"Site induction\"}}]"))
               .On("/SelectAllAvailableUserFormsToAdd", new List<CustomFormDetails>());
            var cut = RenderTab<UsersFormsPage>(p => p.Add(c => c.selContact, 2));
            cut.WaitForAssertion(() => Assert.Contains("Site induction", cut.Markup), TimeSpan.FromSeconds(5));
            // The forms search posts the user's id in its body.
            Assert.Contains(userId.ToString(), Api.Calls("/SearchAllAssociatedUserForms").First().Body);

            // The search box's text goes with the fetch that its button makes.
            cut.Find("input[placeholder=Search]").Change("Gas");
            // The search button is the one that holds the fa-search icon.
            cut.FindAll("button").First(b => b.QuerySelector(".fa-search") != null).Click();
            // Last picks the fetch made by the button rather than the one made at load.
            cut.WaitForAssertion(() => Assert.Contains("searchText=Gas", Api.Calls("/SearchAllAssociatedUserForms").Last().PathAndQuery));
        }

        [Fact]
        public void UsersCompletedFormsPage_lists_the_forms_the_user_filled_in()
        {
            var userId = Guid.NewGuid();
            // Rows again go as raw JSON, each with a fresh FormID.
            Api.On("/GetUserByID", new ProfileData { ProfileDataID = 2, Profile = new Profiles { UserID = userId } })
               .On("/SearchAllGeneratedUserForms", Json("[{\"RelationshipID\":1,\"Form\":{\"FormID\":\"" + Guid.NewGuid() + "\",\"TitleText\":\"Gas safety record\"},\"AssetUserAssociation\":{\"UserName\":\"ada\"}}]"))
               .On("/SelectAllAvailableUserFormsToAdd", new List<MiniForm>());
            var cut = RenderTab<UsersCompletedFormsPage>(p => p.Add(c => c.selContact, 2));
            cut.WaitForAssertion(() => Assert.Contains("Gas safety record", cut.Markup), TimeSpan.FromSeconds(5));
            // The completed-forms fetch also posts the user's id.
            Assert.Contains(userId.ToString(), Api.Calls("/SearchAllGeneratedUserForms").First().Body);
        }

        [Fact]
        public void UsersCompletedFormsPage_search_sends_the_text_and_lists_what_the_back_end_finds()
        {
            var userId = Guid.NewGuid();
            // Builds the JSON for one row with the given title and a fresh FormID.
            string row(string title) => "{\"RelationshipID\":1,\"Form\":{\"FormID\":\"" + Guid.NewGuid() + "\",\"TitleText\":\"" + title + "\"},\"AssetUserAssociation\":{\"UserName\":\"ada\"}}";
            Api.On("/GetUserByID", new ProfileData { ProfileDataID = 2, Profile = new Profiles { UserID = userId } })
               .On("/SearchAllGeneratedUserForms", (r, _) => Json("[" + (r.RequestUri.Query.Contains("searchText=Gas") ? row("Gas safety record") : row("Gas safety record") + "," + row("Site induction")) + "]"))
               .On("/SelectAllAvailableUserFormsToAdd", new List<MiniForm>());
            var cut = RenderTab<UsersCompletedFormsPage>(p => p.Add(c => c.selContact, 2));
            // Site induction shows first, from the unfiltered load.
            cut.WaitForAssertion(() => Assert.Contains("Site induction", cut.Markup), TimeSpan.FromSeconds(5));
            cut.Find("input[placeholder=Search]").Change("Gas");
            cut.FindAll("button").First(b => b.QuerySelector(".fa-search") != null).Click();
            // Its disappearance shows the page replaced its list with the filtered reply.
            cut.WaitForAssertion(() => Assert.DoesNotContain("Site induction", cut.Markup), TimeSpan.FromSeconds(5));
            // The matching row remains.
            Assert.Contains("Gas safety record", cut.Markup);
        }

        [Fact]
        public void UsersCompletedFormsPage_shows_the_PDF_of_the_form_whose_View_is_clicked()
        {
            var userId = Guid.NewGuid();
            // Kept so that the download request can be checked for this form's id.
            var formId = Guid.NewGuid();
            Api.On("/GetUserByID", new ProfileData { ProfileDataID = 2, Profile = new Profiles { UserID = userId } })
               .On("/SearchAllGeneratedUserForms", Json("[{\"RelationshipID\":1,\"Form\":{\"FormID\":\"" + formId + "\",\"TitleText\":\"Gas safety record\"},\"AssetUserAssociation\":{\"UserName\":\"ada\"}}]"))
               .On("/SelectAllAvailableUserFormsToAdd", new List<MiniForm>())
               .On("/DownloadJobsheetUserEmail", new byte[] { 0x25, 0x50, 0x44, 0x46 });
            var cut = RenderTab<UsersCompletedFormsPage>(p => p.Add(c => c.selContact, 2));
            cut.WaitForAssertion(() => Assert.Contains("Gas safety record", cut.Markup), TimeSpan.FromSeconds(5));
            // The View button is driven with a mouseup event, not a click.
            cut.FindAll("button").First(b => b.TextContent.Trim() == "View").MouseUp();
            // The embed's src is a PDF data URL that holds the base64 of the four returned bytes.
            cut.WaitForAssertion(() => Assert.Equal("data:application/pdf;base64,JVBERg==", cut.Find("embed").GetAttribute("src")), TimeSpan.FromSeconds(5));
            // Assert.Single returns the one download call, whose body must name the form.
            Assert.Contains(formId.ToString(), Assert.Single(Api.Calls("/DownloadJobsheetUserEmail")).Body);
        }

        [Fact]
        public void UsersJobTypeChargeRatesDetailsPage_saves_the_job_type_rates()
        {
            // Same flag setup as in OpenAndSave.
            var vis = new Companies_TimeChargeVis();
            foreach (var flag in typeof(Companies_TimeChargeVis).GetProperties().Where(f => f.PropertyType == typeof(bool?)))
                flag.SetValue(vis, true);
            // Visibility flags are all on, and the job type charge save answers true.
            Api.On("/GetTimeChargeVis", vis).On("/UpdateUserJobTypeCharge", true);
            var cut = RenderTab<UsersJobTypeChargeRatesDetailsPage>(p => p.Add(c => c.dialogClosed, _ => { }));
            // Mapping 15 for job type 8, with a normal labour charge of 42.5.
            var rates = new Users_Activities_Items_Types_Mapping { UsersActivityItemTypeID = 15, ActivityItemTypeID = 8, NormalLabourCharge = 42.5m };
            cut.InvokeAsync(() => cut.Instance.openDialog(rates));
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("form")), TimeSpan.FromSeconds(5));

            cut.Find("form").Submit();

            cut.WaitForAssertion(() => Assert.Single(Api.Calls("/UpdateUserJobTypeCharge")));
            var body = Api.Calls("/UpdateUserJobTypeCharge").Single().Body;
            Assert.Contains("\"UsersActivityItemTypeID\":15", body);
            // Both the mapping id and the untouched rate come back in the save.
            Assert.Contains("\"NormalLabourCharge\":42.5", body);
        }

        /// <summary>What the Details tab loads and saves for user 21, Ada Okafor.</summary>
        private void DetailsRoutes()
        {
            // Not an enterprise, OM status on and no hierarchy; user 21 has a fresh UserID;
            // skills, teams, regions, departments and hierarchy come back as empty lists; every
            // save route answers true.
            Api.On("/GetIsEnterprise", false).On("/GetOMStatus", true).On("/GetIsHierarchy", false)
               .On("/GetUserByID", new ProfileData { ProfileDataID = 21, Firstname = "Ada", Surname = "Okafor", Profile = new Profiles { UserID = Guid.NewGuid() } })
               .On("/GetUserSkillsets", new List<Users_Skillsets_Mapping>())
               .On("/GetUsersTeams", new List<Users_Teams>()).On("/GetRegions", new List<Regions>()).On("/GetDepartments", new List<Departments>())
               .On("/GetHierarchyDefinitions", new List<HierarchyDefinitions>()).On("/GetHierarchyUser", new List<HierarchyDefinitions_UserAssociations>())
               .On("/CreateHierarchyUserDefinition", true).On("/UpdateUser", true).On("/DeleteAndAddSkillsets", true);
        }

        [Fact]
        public void UsersDetails_opens_the_user_and_hands_it_to_its_tabs()
        {
            DetailsRoutes();
            // Extra routes for the host page: AI and forms statuses, and an empty list of spare
            // dropdown values.
            Api.On("/GetAIStatus", true).On("/GetFormsStatus", true).On("/GetAllSpareDropDownItemsTask", new List<SpareDropdownValues>());
            var cut = RenderTab<mibetix.MelbeVik.Pages.UsersMods.UsersPages.UsersDetails>();
            // openDialog takes the user id and the name used in the header.
            cut.InvokeAsync(() => cut.Instance.openDialog(21, "Ada Okafor"));
            // The header reads "User - " followed by the name passed in.
            cut.WaitForAssertion(() => Assert.Contains("User - Ada Okafor", cut.Markup), TimeSpan.FromSeconds(5));
            // The host hands the chosen user to its tabs.
            Assert.Equal(21, cut.FindComponent<UsersDetailsPage>().Instance.selContact);
            // The Details tab's name is in the markup.
            Assert.Contains("Details", cut.Markup);
        }

        [Fact]
        public void UsersDetailsPage_shows_and_saves_the_user()
        {
            DetailsRoutes();
            // Rendered directly with user 21 and no-op callbacks for field updates and the
            // spinner.
            var cut = RenderTab<UsersDetailsPage>(p => p.Add(c => c.selContact, 21).Add(c => c.fieldUpdatedCasc, _ => { }).Add(c => c.startSpinner, _ => { }));
            // Waits until the surname input holds Okafor, so that the submit saves the loaded
            // user.
            cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("input"), i => i.GetAttribute("value") == "Okafor"), TimeSpan.FromSeconds(5));

            cut.Find("form").Submit();

            cut.WaitForAssertion(() => Assert.Single(Api.Calls("/UpdateUser")));
            // The saved body keeps the surname that was loaded.
            Assert.Contains("\"Surname\":\"Okafor\"", Api.Calls("/UpdateUser").Single().Body);
        }

        [Fact]
        public void UsersGPSPage_opened_for_another_user_shows_that_users_position()
        {
            // Last positions keyed by profile id text; user 23 has no entry.
            var last = new Dictionary<string, GPSTrackingData>
            {
                ["21"] = new GPSTrackingData { ProfileDataID = 21, Speed = 12, Altitude = 30, Direction = 90, BatteryPower = 81 },
                ["22"] = new GPSTrackingData { ProfileDataID = 22, Speed = 44, Altitude = 7, Direction = 180, BatteryPower = 55 },
            };
            Api.On("/GetCompanyCountry", new Countries { CountryID = 4 })
               .On("/GetLastUserGPSTrackingData", (r, _) => last.GetValueOrDefault(System.Web.HttpUtility.ParseQueryString(r.RequestUri.Query)["profileid"]));
            var cut = RenderTab<UsersGPSPage>(p => p
                .Add(c => c.additionalDetailsCreated, (Action<bool>)(_ => { })).Add(c => c.dialogClosed, (Action<bool>)(_ => { })));

            // Speed and battery come from the route, and the pin's latitude comes from the
            // ProfileData passed in.
            cut.InvokeAsync(() => cut.Instance.openDialog(new ProfileData { ProfileDataID = 21, Latitude = 59.9, Longitude = 10.7 }));
            // The labels are strings: 12 and 81 for user 21.
            cut.WaitForAssertion(() => Assert.Equal(("12", "81", 59.9), (cut.Instance.SpeedLabel, cut.Instance.BatteryLabel, cut.Instance.ThePin[0].Latitude)));

            // Reopening with user 22 must replace every value, giving 44, 55 and 60.4.
            cut.InvokeAsync(() => cut.Instance.openDialog(new ProfileData { ProfileDataID = 22, Latitude = 60.4, Longitude = 5.3 }));
            cut.WaitForAssertion(() => Assert.Equal(("44", "55", 60.4), (cut.Instance.SpeedLabel, cut.Instance.BatteryLabel, cut.Instance.ThePin[0].Latitude)));
            // The rendered input shows the new speed too, not only the component's fields.
            cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("input"), i => i.GetAttribute("value") == "44"), TimeSpan.FromSeconds(5));

            // A user with no position yet shows none, not the last user's.
            cut.InvokeAsync(() => cut.Instance.openDialog(new ProfileData { ProfileDataID = 23 }));
            // Both labels come back as empty strings rather than 44 and 55.
            cut.WaitForAssertion(() => Assert.Equal(("", ""), (cut.Instance.SpeedLabel, cut.Instance.BatteryLabel)));
            // The last position request asked for user 23.
            Assert.EndsWith("profileid=23", Api.Calls("/GetLastUserGPSTrackingData").Last().PathAndQuery);
        }

        [Fact]
        public void UsersDetailsPage_keeps_the_users_hierarchy_links_when_saved_untouched()
        {
            DetailsRoutes();
            // Registered after the empty list that DetailsRoutes gave the same route; this test
            // expects user 21 to have one link, to definition 5, North.
            Api.On("/GetHierarchyUser", new List<HierarchyDefinitions_UserAssociations> { new HierarchyDefinitions_UserAssociations { HierarchyDefinitionsID = 5 } })
               .On("/GetHierarchyDefinitionByIdNT", new HierarchyDefinitions { HierarchyDefinitionID = 5, Name = "North" });
            var cut = RenderTab<UsersDetailsPage>(p => p.Add(c => c.selContact, 21).Add(c => c.fieldUpdatedCasc, _ => { }).Add(c => c.startSpinner, _ => { }));
            cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("input"), i => i.GetAttribute("value") == "Okafor"), TimeSpan.FromSeconds(5));

            // Submitted without touching the hierarchy field.
            cut.Find("form").Submit();

            // The save sends exactly one hierarchy link request.
            cut.WaitForAssertion(() => Assert.Single(Api.Calls("/CreateHierarchyUserDefinition")));
            // The saved link still names definition 5.
            Assert.Contains("\"HierarchyDefinitionsID\":5", Api.Calls("/CreateHierarchyUserDefinition").Single().Body);
        }
    }
}
