/*
 * Checks the custom form admin pages with bUnit: cloning forms, creating a form, and the fields
 * the new form dialog shows. Each test stubs the fake API's routes, signs in a company and renders
 * a page. Where a callback ends the flow, the test waits on a TaskCompletionSource that the
 * callback completes. Results are read from the paths and bodies of the recorded requests and from
 * the markup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bunit;
using mibetix.MelbeVik.Pages.AdminForms;
using mibetix.MelbeVik.Pages.AdminForms.FormsDetailsPages;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Xunit;

namespace mibetix.Tests.AdminForms
{
    public class FormsTests
    {
        [Fact]
        public void CloningPostsEachSelectedFormsDefinitionBack()
        {
            using var ctx = new BunitContext();
            var (api, _) = ctx.AddPageServices();
            // The company sign-in comes before Render so the state it sets is in place when the
            // page initialises.
            PageTestHost.SignInCompany();
            // Two forms with fresh GUIDs are cascaded as selectedConts, the value the clone dialog
            // takes as its selection.
            var forms = new List<MiniForm> { new MiniForm { FormID = Guid.NewGuid(), FormName = "Site check" }, new MiniForm { FormID = Guid.NewGuid(), FormName = "Handover" } };
            // Every fields request gets the same reply, so only the request bodies tell the two
            // forms apart.
            api.Routes["/GetCustomFormFieldsAsync"] = _ => new Dictionary<string, object> { ["TitleText"] = "Site check" };
            api.Routes["/CloneCustomForm"] = _ => true;
            // The dialogClosed value lands in this source so the test can block on it; SetResult
            // throws if the callback fires a second time.
            var closed = new System.Threading.Tasks.TaskCompletionSource<bool>();
            var cut = ctx.Render<FormsClone>(p => p
                .AddCascadingValue("selectedConts", forms)
                .Add(d => d.dialogClosed, done => closed.SetResult(done)));

            cut.InvokeAsync(() => cut.Instance.openDialog());
            cut.WaitForAssertion(() => Assert.Contains("Are you sure you want to clone the selected Forms?", cut.Markup));
            // The confirmation's Yes button starts the clone of every selected form.
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Yes").Click();

            // Wait(5000) blocks for up to five seconds; the dialog must close with true, not just
            // close.
            Assert.True(closed.Task.Wait(5000) && closed.Task.Result);
            // One clone request is expected per selected form.
            Assert.Equal(2, api.Requests.Count(r => r.Path == "/CloneCustomForm"));
            // The last fields request names the second form, so the forms were handled in list
            // order.
            Assert.Contains(forms[1].FormID.ToString(), api.Requests.Where(r => r.Path == "/GetCustomFormFieldsAsync").Last().Body);
        }
    
        [Fact]
        public void CreatingPostsTheNewFormAndHandsBackTheSavedOne()
        {
            using var ctx = new BunitContext();
            var (api, _) = ctx.AddPageServices();
            PageTestHost.SignInCompany();
            api.Routes["/getProfileData"] = _ => new mibetix.shared.ModelsAuthCore.ProfileData();
            api.Routes["/GetFormsStatus"] = _ => true;
            // CreateNewCustomForm and CreateForm both answer with a form titled Site check, so the
            // title checked below holds whichever reply the page hands on.
            api.Routes["/CreateNewCustomForm"] = _ => new CustomFormDetails { TitleText = "Site check" };
            api.Routes["/CreateForm"] = _ => new CustomFormDetails { TitleText = "Site check" };
            var created = new System.Threading.Tasks.TaskCompletionSource<CustomFormDetails>();
            // contactCreated passes a flag and the saved form; only the form is kept.
            var cut = ctx.Render<FormsCreate>(p => p.Add(d => d.contactCreated, (ok, form) => created.SetResult(form)));

            cut.InvokeAsync(() => cut.Instance.openDialog());
            cut.WaitForAssertion(() => cut.Find("form"));
            // The form is submitted as loaded, without typing, so the Site check text in the
            // CreateForm body below can only come from a stubbed reply.
            cut.Find("form").Submit();

            Assert.True(created.Task.Wait(5000));
            Assert.Equal("Site check", created.Task.Result.TitleText);
            Assert.Contains("Site check", api.Requests.Single(r => r.Path == "/CreateForm").Body);
        }

        [Fact]
        public void TheFormsListNamesCreateFormsTitleAndPageNumberBoxes()
        {
            using var ctx = new BunitContext();
            var (api, _) = ctx.AddPageServices();
            PageTestHost.SignInCompany();
            // ProfileDataID is stored in AppContext3.Current as the UTF-8 bytes of "1" before the
            // page renders.
            mibetix.shared.Helpers.AppContext3.Current["ProfileDataID"] = System.Text.Encoding.UTF8.GetBytes("1");
            api.Routes["/GetCustomFormsMini"] = _ => new List<MiniForm>();
            api.Routes["/GetRenameFieldsForModule"] = _ => new List<RenameField>();
            api.Routes["/GetAllCompanyDetails"] = _ => new mibetix.shared.ModelsAuthCore.compDetailsData { countryID = 4 };
            api.Routes["/GetRegionalVocabsByID"] = _ => new List<mibetix.shared.ModelsAuthCore.RegionalVocab>();
            api.Routes["/getProfileData"] = _ => new mibetix.shared.ModelsAuthCore.ProfileData();
            api.Routes["/GetFormsStatus"] = _ => true;
            api.Routes["/CreateNewCustomForm"] = _ => new CustomFormDetails();
            var cut = ctx.Render<FormsList>();

            // WaitForElement blocks until #formsList is in the markup, that is, until the page has
            // rendered its list.
            cut.WaitForElement("#formsList");
            cut.FindAll("button").First(b => b.TextContent.Trim() == "New Form").Click();

            // Labels are read from the floating text of the form's fields; the type selector's
            // label is dropped, and the rest must be exactly Title then Page Number, in that
            // order.
            cut.WaitForAssertion(() => Assert.Equal(new[] { "Title", "Page Number" }, cut.FindAll("form .e-float-text").Select(l => l.TextContent.Trim()).Where(t => t != "Type of custom form to create")));
        }
    }
}
