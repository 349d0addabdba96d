/*
 * Tests the lookup dialogs that fields open, with CrmTestContext's Api playing the back end. The
 * constructor registers a reply for each path before any render. Each test then reads Api.Calls
 * for a path to see what the dialog sent, alongside what it rendered.
 */
using System;
using System.Linq;
using Bunit;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using System.Collections.ObjectModel;
using mibetix.Tests.CRM;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using Xunit;

namespace mibetix.Tests.UIComponents
{
    /// <summary>The dialogs that fields open to look up a record or a suggestion, with the back end played by the test's routes.</summary>
    public class LookupDialogTests : CrmTestContext
    {
        public LookupDialogTests()
        {
            // The routes are set once for all three tests. The suggestion path answers with an
            // empty desc, so the description test gets nothing to apply.
            Api.On("/GetAISuggestedWorkDescriptionPara", new { desc = "" })
               .On("/GetCompanyCountry", new { })
               .On("/GetIsEnterprise", false)
               .On("/GetCatalog", "c1")
               .On("/SimpleCustomerSearchMini", new[] { new { CustomerID = 3, CustomerName = "Acme Heating", Phone = "01234 333444" } })
               .On("/GetCustomFormsMini", Array.Empty<object>())
               .On("/AddAssetSubTypeAndFormsToGCM", true)
               .On("/GetAssetSubTypes", new[] { new { AssetSubTypeID = 1, Name = "Worcester" } });
        }

        /// <summary>The estimate's work description dialog (AlertDialogEx) asking the AI to extend the text.</summary>
        [Fact]
        public void An_empty_suggestion_keeps_the_typed_description()
        {
            string returned = null;
            var cut = Render<AlertDialogEx>(p => p.Add(c => c.dialogClosed, (Action<bool, string>)((ok, text) => returned = text)));
            // The third argument is the typed description, which the suggestion request must
            // carry.
            cut.InvokeAsync(() => cut.Instance.openDialog("", "", "Replace the kitchen tap"));
            cut.WaitForAssertion(() => Assert.Contains("Extend Text Automatically", cut.Markup));
            cut.FindAll("button").First(b => b.TextContent.Contains("Extend Text Automatically")).Click();
            cut.WaitForAssertion(() => Assert.Contains(Api.Calls("/GetAISuggestedWorkDescriptionPara"), c => c.Body.Contains("Replace the kitchen tap")));

            // With an empty suggestion, Continue must hand back the original text unchanged, and
            // no Reset is offered.
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Continue").Click();
            cut.WaitForAssertion(() => Assert.Equal("Replace the kitchen tap", returned));
            Assert.DoesNotContain(cut.FindAll("button"), b => b.TextContent.Trim() == "Reset");
        }

        /// <summary>The customer picker's search dialog (CustomerSearchDialog), as the customer field opens it.</summary>
        [Fact]
        public void The_typed_text_is_searched_and_the_picked_customer_handed_back()
        {
            MiniCustomer picked = null;
            var cut = Render<CustomerSearchDialog>(p => p
                .Add(c => c.pickCust, (Action<MiniCustomer>)(c => picked = c))
                .Add(c => c.dialogClosed, (Action<bool>)(b => { })));
            // The search text goes into openDialog, but the search itself only runs once its icon
            // button is clicked.
            cut.InvokeAsync(() => cut.Instance.openDialog("acme"));
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll(".fa-search")));
            cut.Find(".fa-search").ParentElement.Click();

            cut.WaitForAssertion(() => Assert.Contains("Acme Heating", cut.Markup));
            // Single also proves the search ran exactly once, with the given text in its
            // searchText field.
            Assert.Contains("\"searchText\":\"acme\"", Api.Calls("/SimpleCustomerSearchMini").Single().Body);
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Select").Click();
            // The null-conditional avoids a NullReferenceException while no customer has been
            // picked yet.
            cut.WaitForAssertion(() => Assert.Equal(3, picked?.CustomerID));
        }

        /// <summary>The asset subtypes editor (AssetSubTypeDDDialog): a subtype added through its New lists what the back end then holds.</summary>
        [Fact]
        public void A_new_subtype_is_listed_once_its_editor_closes()
        {
            var cut = Render<AssetSubTypeDDDialog<Assets_SubTypes>>(p => p.Add(c => c.dialogClosed, (Action<bool>)(b => { })));
            // The dialog starts from an empty collection. The row checked at the end comes from
            // /GetAssetSubTypes, which always answers with the one named subtype.
            cut.InvokeAsync(() => cut.Instance.openDialog(1, new ObservableCollection<Assets_SubTypes>()));
            cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("button"), b => b.TextContent.Trim() == "New"));
            cut.FindAll("button").First(b => b.TextContent.Trim() == "New").Click();
            // The editor gets five seconds to open.
            cut.WaitForAssertion(() => Assert.NotEmpty(cut.FindAll("input[placeholder=Name]")), TimeSpan.FromSeconds(5));
            cut.Find("input[placeholder=Name]").Change("Worcester");
            // Last is used because more than one Save button is rendered.
            cut.FindAll("button").Last(b => b.TextContent.Trim() == "Save").Click();

            cut.WaitForAssertion(() => Assert.Contains(Api.Calls("/AddAssetSubTypeAndFormsToGCM"), c => c.Body.Contains("Worcester")));
            // The row only shows once the list is reloaded, and the reload route answers with the
            // Worcester row.
            cut.WaitForAssertion(() => Assert.Contains(cut.FindAll("td"), td => td.TextContent.Contains("Worcester")));
        }
    }
}
