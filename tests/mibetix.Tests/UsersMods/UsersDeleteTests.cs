/*
 * Opens the user delete dialog for one user and confirms it. It checks that the same user object
 * comes back through dialogClosed and that its user name is posted to /DeleteSelectedUser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bunit;
using mibetix.MelbeVik.Pages.UsersMods.UsersPages;
using mibetix.shared.ModelsAuthCore;
using Xunit;

namespace mibetix.Tests.UsersMods
{
    /// <summary>
    /// Api and Render come from the UsersModsContext base.
    /// </summary>
    public class UsersDeleteTests : UsersModsContext
    {
        [Fact]
        public void UsersDelete_deletes_the_user_by_name_and_hands_it_back()
        {
            // The user is not the current user. The delete returns 1 and the company look-up
            // returns an empty Companies.
            Api.On("/checkIfCurrentUser", false).On("/DeleteSelectedUser", 1).On("/GetAllCompany", new Companies());
            List<CompanyUserData> closed = null;
            var cut = Render<UsersDelete>(p => p
                .Add(c => c.dialogClosed, (Action<List<CompanyUserData>>)(l => closed = l))
                .Add(c => c.showSpinner, (Action<bool>)(_ => { })));
            var user = new CompanyUserData { UserName = "sam.hill@example.com", Firstname = "Sam" };
            cut.InvokeAsync(() => cut.Instance.openDialog(user));
            cut.WaitForAssertion(() => Assert.Contains("Are you sure you want to delete the selected Users?", cut.Markup));

            cut.FindAll("button").Single(b => b.TextContent.Trim() == "Yes").Click();

            cut.WaitForAssertion(() => Assert.NotNull(closed));
            // Assert.Same requires the very instance passed to openDialog, not an equal copy.
            Assert.Same(user, closed.Single());
            // The user is identified to the server by UserName.
            Assert.Contains("sam.hill@example.com", Api.Calls("/DeleteSelectedUser").Single().Body);
        }
    }
}
