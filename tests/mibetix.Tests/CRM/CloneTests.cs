using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Bunit;
using mibetix.MelbeVik.Pages.CRM.Contacts;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using mibetix.MelbeVik.Pages.CRM.SitePages;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components;
using Xunit;

namespace mibetix.Tests.CRM
{
    /// <summary>The clone dialogs, each cloning the rows selected in its list (cascaded as "selectedConts").</summary>
    public class CloneTests
    {
        internal static IRenderedComponent<CascadingValue<List<TRow>>> RenderWithSelection<TDialog, TRow, TClosed>(CrmTestContext ctx, List<TRow> rows, System.Action<TClosed> closed)
            where TDialog : IComponent =>
            ctx.Render<CascadingValue<List<TRow>>>((ComponentParameterCollectionBuilder<CascadingValue<List<TRow>>> p) => p
                .Add(x => x.Name, "selectedConts").Add(x => x.Value, rows)
                .AddChildContent(b =>
                {
                    b.OpenComponent<TDialog>(0);
                    b.AddAttribute(1, "dialogClosed", closed);
                    b.CloseComponent();
                }));

        [Fact]
        public void SitesCloneSendsEachSelectedSite()
        {
            using var ctx = new CrmTestContext();
            ctx.Api.On("/CloneCustSuppSite", new Customers { CustomerID = 30 });
            bool closed = false;
            var cut = RenderWithSelection<SitesClone, MiniCustomerSearch, bool>(ctx,
                new List<MiniCustomerSearch> { new() { CustomerID = 21, CustomerName = "Quay Street Unit 4" }, new() { CustomerID = 22, CustomerName = "Pier Kiosk" } }, r => closed = r);
            var dialog = cut.FindComponent<SitesClone>();
            cut.InvokeAsync(() => dialog.Instance.openDialog());
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Yes").Click();

            cut.WaitForAssertion(() => Assert.True(closed), CrmTestContext.Wait);
            var sent = ctx.Api.Calls("/CloneCustSuppSite").Select(c => c.Body).ToList();
            Assert.Equal(2, sent.Count);
            Assert.Contains(sent, b => b.Contains("Pier Kiosk"));
        }

        [Fact]
        public void SitesCloneOpenedWithoutAnIdClonesTheSelectionNotAnEarlierSite()
        {
            using var ctx = new CrmTestContext();
            ctx.Api.On("/GetCustomerById", new Customers { CustomerID = 5, CustomerName = "Old Mill" })
                   .On("/CloneCustSuppSite", new Customers { CustomerID = 30 });
            bool closed = false;
            var cut = RenderWithSelection<SitesClone, MiniCustomerSearch, bool>(ctx,
                new List<MiniCustomerSearch> { new() { CustomerID = 22, CustomerName = "Pier Kiosk" } }, r => closed = r);
            var dialog = cut.FindComponent<SitesClone>();
            cut.InvokeAsync(() => dialog.Instance.openDialog(5));
            cut.InvokeAsync(() => dialog.Instance.openDialog());
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Yes").Click();

            cut.WaitForAssertion(() => Assert.True(closed), CrmTestContext.Wait);
            Assert.Contains("Pier Kiosk", ctx.Api.Calls("/CloneCustSuppSite").Single().Body);
        }

        [Fact]
        public void ContactsCloneSendsEachSelectedContact()
        {
            using var ctx = new CrmTestContext();
            ctx.Api.On("/CloneContact", new Customers_Contacts { ContactID = 40 });
            bool closed = false;
            var cut = RenderWithSelection<ContactsClone, MiniCustomerContactSearch, bool>(ctx,
                new List<MiniCustomerContactSearch> { new() { ContactID = 11, Firstname = "Mary", Surname = "Dunmore" } }, r => closed = r);
            var dialog = cut.FindComponent<ContactsClone>();
            cut.InvokeAsync(() => dialog.Instance.openDialog());
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Yes").Click();

            cut.WaitForAssertion(() => Assert.True(closed), CrmTestContext.Wait);
            Assert.Contains("Dunmore", ctx.Api.Calls("/CloneContact").Single().Body);
        }

        [Fact]
        public void CustomersCloneLoadsAndSendsTheOneCustomerAsked()
        {
            using var ctx = new CrmTestContext();
            ctx.Api.On("/GetCustomerById", new Customers { CustomerID = 7, CustomerName = "Harbour Cafe" })
                   .On("/CloneCustSuppSite", new Customers { CustomerID = 31 });
            bool closed = false;
            var cut = RenderWithSelection<CustomersClone, MiniCustomerSearch, bool>(ctx, new List<MiniCustomerSearch>(), r => closed = r);
            var dialog = cut.FindComponent<CustomersClone>();
            cut.InvokeAsync(() => dialog.Instance.openDialog(7));
            cut.FindAll("button").First(b => b.TextContent.Trim() == "Yes").Click();

            cut.WaitForAssertion(() => Assert.True(closed), CrmTestContext.Wait);
            Assert.Contains("/GetCustomerById?id=7", ctx.Api.Requests.Select(r => r.PathAndQuery));
            Assert.Contains("Harbour Cafe", ctx.Api.Calls("/CloneCustSuppSite").Single().Body);
        }

        /// <summary>
        /// A dialog's position handler takes what a position radio sends, its text ("left top"), as the dialog's X and Y;
        /// it took a bool, whose text has no space (index 1 threw) and is no position.
        /// </summary>
        [Theory]
        [InlineData(typeof(SitesClone))]
        [InlineData(typeof(SitesSelectParent))]
        [InlineData(typeof(ContactsClone))]
        [InlineData(typeof(CustomersGroup))]
        [InlineData(typeof(SitesGroup))]
        public void Position_handler_takes_X_and_Y_from_the_picked_position(System.Type dialog)
        {
            using var ctx = new CrmTestContext().WithCompany();
            ctx.Api.On("/GetRenameFields", new List<RenameField>()).On("/SimpleSearchGroups", new List<Groups>());
            object instance = null;
            var cut = ctx.Render(b => { b.OpenComponent(0, dialog); b.AddComponentReferenceCapture(1, r => instance = r); b.CloseComponent(); });
            var handler = dialog.GetMethod("OnChangeHandler", BindingFlags.NonPublic | BindingFlags.Instance);
            cut.InvokeAsync(() => handler.Invoke(instance, new object[] { new Syncfusion.Blazor.Buttons.ChangeArgs<string> { Value = "left top" } }));
            Assert.Equal(("left", "top"), ((string)dialog.GetField("Xvalue").GetValue(instance), (string)dialog.GetField("Yvalue").GetValue(instance)));
        }
    }
}
