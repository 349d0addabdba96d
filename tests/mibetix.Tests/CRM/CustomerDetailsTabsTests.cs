/*
 * Renders each tab or panel of a customer's details dialog against a fake back end answering with
 * one customer from a shared factory. It then waits for one of that customer's values to appear.
 * Tabs are given the customer id and load the record themselves. Panels are rendered bare and
 * handed the record through openDialog, so some need no replies at all. Some tabs also take
 * ExpanderChangedd set true and need extra lookup lists answered before they show data.
 */
using System.Collections.Generic;
using System.Linq;
using Bunit;
using mibetix.MelbeVik.Pages.CRM.CustomerPages.DetailsPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Navigations;
using Xunit;

namespace mibetix.Tests.CRM
{
    /// <summary>The tabs and panels of a customer's details dialog, each on a customer the fake back end holds.</summary>
    public class CustomerDetailsTabsTests
    {
        /// <summary>
        /// A fresh record on every call, so a test that changes it, such as setting a payment term,
        /// leaves the others untouched. Each field is one some test looks for: the id tabs load by,
        /// the billing city, the credit limit, the alert minutes, and the normal labour rate with
        /// its description.
        /// </summary>
        private static Customers Cafe() => new Customers
        {
            CustomerID = 7, CustomerName = "Harbour Cafe", Phone = "0161 555 0101", BillingCity = "Whitby", Account = true,
            CreditLimit = 2500m, BeforeDueMinsAlert = 45,
            CustomerChargeRate = new Customer_ChargeRates { NormalLabourCharge = 62.5m, NormalLabourChargeDescription = "Standard hour" },
        };

        [Fact]
        public void DetailsTabShowsTheCustomerAndSavesAnEdit()
        {
            using var ctx = new CrmTestContext();
            // The customer answers the load, and true answers the update as a successful save.
            ctx.Api.On("/GetAllCustomerData", Cafe()).On("/UpdateCustomer", true);
            var cut = ctx.Render<CustomersDetailsPage>(p => p.Add(x => x.selContact, 7));

            // The first input is the name box; seeing its value proves the record loaded before
            // the edit is made.
            cut.WaitForAssertion(() => Assert.Equal("Harbour Cafe", cut.Find("input").GetAttribute("value")), CrmTestContext.Wait);
            cut.Find("input").Change("Harbour Cafe Ltd");
            cut.Find("form").Submit();

            // Single: exactly one update request, and it carries the edited name.
            cut.WaitForAssertion(() => Assert.Contains("Harbour Cafe Ltd", ctx.Api.Calls("/UpdateCustomer").Single().Body));
        }

        [Fact]
        public void LocationTabShowsTheBillingAddress()
        {
            using var ctx = new CrmTestContext();
            ctx.Api.On("/GetAllCustomerData", Cafe());
            var cut = ctx.Render<CustomersAddressPage>(p => p.Add(x => x.selContact, 7));
            ctx.WaitForText(cut, "Whitby");
        }

        [Fact]
        public void SalesTabLoadsTheCustomersSalesFigures()
        {
            using var ctx = new CrmTestContext();
            ctx.Api.On("/GetStages", new List<Stage> { new Stage { StageID = 3, Name = "Proposal" } }).On("/GetAllCustomerData", Cafe());
            // The stages list is answered alongside the customer so the tab's lookups succeed.
            var cut = ctx.Render<CustomersSalesPage>(p => p.Add(x => x.selContact, 7).Add(x => x.ExpanderChangedd, true));
            // The credit limit 2500m shown with a thousands separator and two decimals gives
            // 2,500.00.
            ctx.WaitForText(cut, "2,500.00");
        }

        [Fact]
        public void ChargeRatesPanelShowsTheCustomersRates()
        {
            using var ctx = new CrmTestContext();
            // Every time-type visibility flag is on, so the rate type list is sure to offer Normal
            // Time.
            ctx.Api.On("/GetTimeChargeVis", new Companies_TimeChargeVis
            {
                NormalTimeVis = true, OvertimeVis = true, DoubleTimeVis = true, TravelTimeVis = true, BreakTimeVis = true, IdleTimeVis = true,
                Time125Vis = true, Time15Vis = true, Time2Vis = true, Time225Vis = true, time25Vis = true,
            });
            var cut = ctx.Render<CustomersChargeRatesDetailsPage>();
            cut.InvokeAsync(() => cut.Instance.openDialog(Cafe()));
            ctx.WaitForText(cut, "Set the cost and selling rates");

            // The rate type is picked from the drop-down by clicking its input and then the
            // matching list item.
            var type = cut.FindComponent<SfDropDownList<string, MiniTimesheetRef>>();
            type.Find("input").Click();
            type.WaitForAssertion(() => Assert.Contains(type.FindAll("li"), li => li.TextContent.Contains("Normal Time")));
            type.FindAll("li").First(li => li.TextContent.Contains("Normal Time")).Click();
            // The normal rate's description appears only once Normal Time is chosen.
            ctx.WaitForText(cut, "Standard hour");
        }

        [Fact]
        public void AlertsPanelShowsTheCustomersAlertTimes()
        {
            using var ctx = new CrmTestContext();
            // No replies are registered, so everything shown comes from the record passed to
            // openDialog.
            var cut = ctx.Render<CustomersAlertsDetailsPage>();
            cut.InvokeAsync(() => cut.Instance.openDialog(Cafe()));
            // BeforeDueMinsAlert 45 shown with two decimals gives 45.00.
            ctx.WaitForValue(cut, "45.00");
        }
    
        [Fact]
        public void FixedPricesPanelListsTheCustomersJobTypePrices()
        {
            using var ctx = new CrmTestContext();
            // One fixed-price mapping for customer 7 on job type 4, plus a type list naming type
            // 4.
            ctx.Api.On("/SearchCustomerJobTypes", new List<Customers_Activities_Items_Types_Mapping>
                {
                    new Customers_Activities_Items_Types_Mapping { CustomerActivityItemTypeID = 1, ActivityItemTypeID = 4, CustomerID = 7, FixedPrice = 180m, Description = "Boiler service" },
                })
                .On("/GetActivityItemTypes", new List<Activities_Items_Types> { new Activities_Items_Types { ActivityItemTypeID = 4, Name = "Service" } });
            var cut = ctx.Render<CustomersFixedPriceDetailsPage>();
            cut.InvokeAsync(() => cut.Instance.openDialog(Cafe()));
            ctx.WaitForText(cut, "Boiler service");
        }

        [Fact]
        public void PaymentPanelOffersTheCompanysPaymentTerms()
        {
            using var ctx = new CrmTestContext();
            ctx.Api.On("/GetPaymentTerms", new List<Payment_Terms> { new Payment_Terms { TermID = 2, TextValue = "30 days net" } })
                   .On("/GetPaymentTypes", new List<Payment_Types> { new Payment_Types { PaymentTypeID = 1, Name = "Bank transfer" } });
            var cafe = Cafe();
            // Term 2 matches the only term in the reply, so the drop-down shows that term's text.
            cafe.PaymentTermID = 2;
            var cut = ctx.Render<CustomersPaymentDetailsPage>();
            cut.InvokeAsync(() => cut.Instance.openDialog(cafe));
            ctx.WaitForValue(cut, "30 days net");
        }

        [Fact]
        public void PropertiesTabListsTheCustomersOtherAddresses()
        {
            using var ctx = new CrmTestContext();
            ctx.Api.On("/GetAllCustomerData", Cafe())
                   .On("/SearchCustomerOtherAddresses", new List<Customers_Addresses> { new Customers_Addresses { AddressID = 3, CustomerID = 7, Address1 = "4 Quay Street", City = "Whitby" } })
                   .On("/GetLayouts", new List<Companies_LayoutInfo>())
                   .On("/GetActivityItemTypes", new List<Activities_Items_Types>())
                   .On("/GetAssetsStatus", false);
            // Layouts, job types and asset status are answered empty or false, so the address list
            // is the only data the tab shows.
            var cut = ctx.Render<CustomersPropertiesDetailsPage>(p => p.Add(x => x.selContact, 7).Add(x => x.ExpanderChangedd, true));
            ctx.WaitForText(cut, "4 Quay Street");
        }

        [Fact]
        public void LinkedItemsTabListsTheCustomersContacts()
        {
            using var ctx = new CrmTestContext();
            ctx.Api.On("/GetAllCustomerData", Cafe())
                   .On("/GetLayouts", new List<Companies_LayoutInfo>())
                   .On("/GetAssetsStatus", false)
                   .On("/GetContactsAPIMini", new getContactsMiniModelRet
                   {
                       totalCount = 1,
                       contacts = new List<MiniCustomerContactSearch> { new MiniCustomerContactSearch { ContactID = 11, CustomerID = 7, Firstname = "Mary", Surname = "Dunmore" } },
                   });
            var cut = ctx.Render<CustomersLinkedItemsPage>(p => p.Add(x => x.selContact, 7).Add(x => x.ExpanderChangedd, true));
            ctx.WaitForText(cut, "Contacts");

            // The surname appears only after clicking the first element of the accordion whose
            // markup mentions Contacts.
            cut.FindComponents<SfAccordion>().First(a => a.Markup.Contains("Contacts")).Find("*").Click();
            ctx.WaitForText(cut, "Dunmore");
        }

        [Fact]
        public void PaymentPanelLetsAnEditorTickOnHold()
        {
            using var ctx = new CrmTestContext();
            ctx.Api.On("/GetPaymentTerms", new List<Payment_Terms> { new Payment_Terms { TermID = 2, TextValue = "30 days net" } })
                   .On("/GetPaymentTypes", new List<Payment_Types>());
            var cafe = Cafe();
            cafe.PaymentTermID = 2;
            var cut = ctx.Render<CustomersPaymentDetailsPage>();
            cut.InvokeAsync(() => cut.Instance.openDialog(cafe));
            // Waiting for the term shows the panel has finished loading before the check box's
            // state is read.
            ctx.WaitForValue(cut, "30 days net");
            // The panel's one check box is On Hold.
            Assert.DoesNotContain("e-disabled", cut.Find("label.e-checkbox-wrapper").ClassName);
        }

        [Fact]
        public void SpareFieldsTabShowsTheCustomersSpareValues()
        {
            using var ctx = new CrmTestContext();
            var cafe = Cafe();
            cafe.Spare1 = "Key safe by back door";
            // Spare drop-down values are answered empty, so the box can only show the record's own
            // Spare1 text.
            ctx.Api.On("/GetAllCustomerData", cafe).On("/GetAllSpareDropDownItemsTask", new List<SpareDropdownValues>());
            var cut = ctx.Render<CustomersSpareFieldsPage>(p => p.Add(x => x.selContact, 7).Add(x => x.ExpanderChangedd, true));
            ctx.WaitForValue(cut, "Key safe by back door");
        }
    }
}
