/*
 * Tests the supplier and purchase order dialogs, a supplier's linked sites and the routes of the
 * purchasing pages, mostly on PurchasingTestContext and its Api. Create, delete and clone dialogs
 * are opened through openDialog and confirmed by a click or by a direct diagClosedAlert call. Each
 * is then judged by the callback it raises and by the path, query or body of the recorded request.
 * The clone tests also check that reopening without an id works on the cascaded selection and does
 * not fetch again. The last test reads route attributes and a private field by reflection instead
 * of rendering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Bunit;
using Microsoft.AspNetCore.Components;
using mibetix.MelbeVik.Pages.Purchasing.PurchaseOrdersPages;
using mibetix.MelbeVik.Pages.Purchasing.SupplierPages;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Xunit;

namespace mibetix.Tests.Purchasing
{
    /// <summary>The supplier and purchase order lists' dialogs (part 019) and the supplier details' tabs.</summary>
    public class PurchasingDialogTests : PurchasingTestContext
    {
        [Fact]
        public void SuppliersCreate_stores_a_new_record_as_a_supplier()
        {
            // The quick-create reply with an empty name is what the dialog gets as it opens; the
            // saved record comes from the full create reply below.
            Api.On("/CreateCustomerQuick", new Customers { CustomerName = "" });
            Api.On("/CreateCustomer", (_, body) => new Customers { CustomerID = 9, CustomerName = "Acme Supplies" });
            Customers created = null;
            var cut = Render<SuppliersCreate>(p => p.Add(c => c.contactCreated, (Action<bool, Customers>)((_, c) => created = c)));
            cut.InvokeAsync(() => cut.Instance.openDialog());
            // Opening the dialog must call the quick-create route exactly once.
            cut.WaitForAssertion(() => Assert.Single(Api.Calls("/CreateCustomerQuick")));
            // Wrapped in WaitForAssertion so the change is retried until the form's first input
            // has rendered.
            cut.WaitForAssertion(() => cut.Find("input").Change("Acme Supplies"));
            cut.Find("form").Submit();
            cut.WaitForAssertion(() => Assert.NotNull(created));
            Assert.Equal(9, created.CustomerID);
            var body = Api.Calls("/CreateCustomer").Single().Body;
            Assert.Contains("\"CustomerName\":\"Acme Supplies\"", body);
            // A supplier is a Customers record sent with both IsCustomer and IsSite false.
            Assert.Contains("\"IsCustomer\":false", body);
            Assert.Contains("\"IsSite\":false", body);
        }

        [Fact]
        public void SuppliersDelete_deletes_the_supplier_it_was_opened_for()
        {
            Api.On("/DeleteSuppliers", true);
            List<MiniCustomerSearch> closed = null;
            var cut = Render<SuppliersDelete>(p => p.Add(c => c.dialogClosed, (Action<List<MiniCustomerSearch>>)(l => closed = l)));
            cut.InvokeAsync(() => cut.Instance.openDialog(5));
            ClickButton(cut, "Yes");
            cut.WaitForAssertion(() => Assert.NotNull(closed));
            // No selection is cascaded, so the callback's one-item list is built from the id given
            // to openDialog.
            Assert.Equal(5, closed.Single().CustomerID);
            Assert.Contains("\"CustomerID\":5", Api.Calls("/DeleteSuppliers").Single().Body);
        }

        [Fact]
        public void SuppliersClone_clones_the_supplier_it_was_opened_for()
        {
            Api.On("/GetCustomerById", new Customers { CustomerID = 3, CustomerName = "Bolt Ltd" });
            Api.On("/CloneCustSuppSite", (_, body) => new Customers { CustomerID = 4, CustomerName = "Bolt Ltd" });
            bool? closed = null;
            var cut = Render<SuppliersClone>(p => p.Add(c => c.dialogClosed, (Action<bool>)(b => closed = b)));
            cut.InvokeAsync(() => cut.Instance.openDialog(3));
            ClickButton(cut, "Yes");
            cut.WaitForAssertion(() => Assert.True(closed));
            // The supplier is fetched through an id query parameter before the clone is sent.
            Assert.Equal("/GetCustomerById?id=3", Api.Calls("/GetCustomerById").Single().PathAndQuery);
            Assert.Contains("\"CustomerName\":\"Bolt Ltd\"", Api.Calls("/CloneCustSuppSite").Single().Body);
        }

        [Fact]
        public void SuppliersClone_reopened_without_an_id_clones_the_selected_suppliers()
        {
            Api.On("/GetCustomerById", new Customers { CustomerID = 3, CustomerName = "Bolt Ltd" });
            Api.On("/CloneCustSuppSite", (_, body) => new Customers { CustomerID = 4 });
            var selected = new List<MiniCustomerSearch> { new MiniCustomerSearch { CustomerID = 7, CustomerName = "Nut Co" } };
            int closed = 0;
            var cut = Render<SuppliersClone>(p => p.Add(c => c.dialogClosed, (Action<bool>)(_ => closed++)).AddCascadingValue("selectedConts", selected));
            cut.InvokeAsync(() => cut.Instance.openDialog(3));
            ClickButton(cut, "Yes");
            cut.WaitForAssertion(() => Assert.Equal(1, closed));
            cut.InvokeAsync(() => cut.Instance.openDialog());
            ClickButton(cut, "Yes");
            cut.WaitForAssertion(() => Assert.Equal(2, closed));
            // Only the first open, the one with an id, fetched a supplier; the id-less open cloned
            // the cascaded selection without a fetch.
            Assert.Single(Api.Calls("/GetCustomerById"));
            // Last is the second clone, so its body holds the selected supplier's name.
            Assert.Contains("Nut Co", Api.Calls("/CloneCustSuppSite").Last().Body);
        }

        [Fact]
        public void PurchaseOrdersClone_reopened_without_an_id_clones_the_selected_orders()
        {
            Api.On("/GetSpecificPOrder", new PurchaseOrdersSimplified { PurchaseOrderID = 4 });
            Api.On("/clonePurchaseOrders", new List<PurchaseOrdersSimplified>());
            var selected = new List<PurchaseOrdersSimplified> { new PurchaseOrdersSimplified { PurchaseOrderID = 8, UserDefinedID = "PO-8" } };
            int closed = 0;
            var cut = Render<PurchaseOrdersClone>(p => p.Add(c => c.dialogClosed, (Action<bool>)(_ => closed++)).AddCascadingValue("selectedConts", selected));
            cut.InvokeAsync(() => cut.Instance.openDialog(4));
            // diagClosedAlert(true) is called directly as the confirmation's answer, in place of
            // clicking through the prompt.
            cut.InvokeAsync(() => cut.Instance.diagClosedAlert(true));
            cut.WaitForAssertion(() => Assert.Equal(1, closed));
            // openDialog(null) takes the id-less path, so the cascaded order is cloned.
            cut.InvokeAsync(() => cut.Instance.openDialog(null));
            cut.InvokeAsync(() => cut.Instance.diagClosedAlert(true));
            cut.WaitForAssertion(() => Assert.Equal(2, closed));
            Assert.Single(Api.Calls("/GetSpecificPOrder"));
            Assert.Contains("PO-8", Api.Calls("/clonePurchaseOrders").Last().Body);
        }

        [Fact]
        public void PurchaseOrdersDelete_deletes_the_order_it_was_opened_for()
        {
            Api.On("/DeletePurchaseOrders", true);
            List<PurchaseOrders> closed = null;
            var cut = Render<PurchaseOrdersDelete>(p => p.Add(c => c.dialogClosed, (Action<List<PurchaseOrders>>)(l => closed = l)));
            cut.InvokeAsync(() => cut.Instance.openDialog(12));
            ClickButton(cut, "Yes");
            cut.WaitForAssertion(() => Assert.NotNull(closed));
            Assert.Equal(12, closed.Single().PurchaseOrderID);
            Assert.Contains("\"PurchaseOrderID\":12", Api.Calls("/DeletePurchaseOrders").Single().Body);
        }

        [Fact]
        public void PurchaseOrdersClone_asks_to_confirm_before_cloning()
        {
            // No callbacks and no routes are set, because the test stops at the confirm prompt
            // before any request is needed.
            var cut = Render<PurchaseOrdersClone>();
            cut.InvokeAsync(() => cut.Instance.openDialog(4));
            cut.WaitForAssertion(() => Assert.Contains("Clone items", cut.Markup));
            ClickButton(cut, "Yes");
            cut.WaitForAssertion(() => Assert.Contains("Are you sure you want to clone selected Purchase Orders?", cut.Markup));
            // Yes alone must only show the prompt, and no clone request goes out until the prompt
            // is answered.
            Assert.Empty(Api.Calls("/clonePurchaseOrders"));
        }

        [Fact]
        public void A_site_listed_under_a_supplier_opens_in_its_details_dialog_and_saves()
        {
            using var ctx = new mibetix.Tests.CRM.CrmTestContext();
            var depot = new Customers { CustomerID = 3, CustomerName = "Acme Depot", CustomerNameFull = "Acme Depot", ParentSiteID = 2 };
            // Answers by the query: a request for customer 3 gets the depot, and every other
            // request gets the parent supplier 2, which the depot's ParentSiteID points to.
            ctx.Api.On("/GetAllCustomerData", (req, _) => req.RequestUri.Query.Contains("c=3") ? depot : new Customers { CustomerID = 2, CustomerName = "Acme Supplies" })
                   .On("/GetLayouts", new List<mibetix.shared.ModelsAuthCore.Companies_LayoutInfo>())
                   .On("/GetAssetsStatus", false)
                   .On("/GetCustSiteSuppSimpleModels", new setCustomerSearchDataRet { customers = new List<Customers> { depot }, pagen = 1 });
            // The page is opened for supplier 2.
            var cut = ctx.Render<mibetix.MelbeVik.Pages.Purchasing.SupplierPages.DetailsPages.SuppliersLinkedItemsPage>(p => p.Add(x => x.selContact, 2).Add(x => x.ExpanderChangedd, true));
            ctx.WaitForText(cut, "Sites");

            // Clicks the first element of the Syncfusion accordion whose markup holds Sites, which
            // opens that section so its rows load.
            cut.FindComponents<Syncfusion.Blazor.Navigations.SfAccordion>().First(a => a.Markup.Contains("Sites")).Find("*").Click();
            ctx.WaitForText(cut, "Acme Depot");
            var view = cut.FindAll("button").First(b => b.TextContent.Trim() == "View");
            // The view opens on a mouse-down followed by a mouse-up, not on a click.
            view.MouseDown();
            // The View button is found again for the mouse-up because the mouse-down can re-render
            // the list and leave the first element stale.
            cut.FindAll("button").First(b => b.TextContent.Trim() == "View").MouseUp();

            ctx.WaitForText(cut, "Customer - Acme Depot");
            // Saved from this dialog, which no list hands a field-update callback, the site is stored and the page goes on.
            ctx.Api.On("/UpdateCustomer", true);
            // The submit is retried inside WaitForAssertion until the dialog's form exists, up to
            // CrmTestContext.Wait.
            cut.WaitForAssertion(() => cut.Find("form").Submit(), mibetix.Tests.CRM.CrmTestContext.Wait);
            // The single update body must name the depot, the record opened in the dialog.
            cut.WaitForAssertion(() => Assert.Contains("Acme Depot", ctx.Api.Calls("/UpdateCustomer").Single().Body));
        }

        [Fact]
        public void Supplier_and_order_lists_and_the_details_dialog_answer_their_routes()
        {
            // Single fails the test if a page has no route attribute or more than one.
            string Route(Type t) => t.GetCustomAttributes<RouteAttribute>().Single().Template;
            Assert.Equal("/Purchasing/SupplierPages/SuppliersList", Route(typeof(SuppliersList)));
            Assert.Equal("/Purchasing/SupplierPages/SuppliersDetails", Route(typeof(SuppliersDetails)));
            Assert.Equal("/Purchasing/PurchaseOrdersPages/PurchaseOrdersList", Route(typeof(PurchaseOrdersList)));
            // The details dialog's details and address tabs are the CRM customer pages (a supplier is a Customers record).
            var field = typeof(SuppliersDetails).GetField("suppliersDetailsPage", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.Equal("CustomersDetailsPage", field.FieldType.Name);
        }
    }
}
