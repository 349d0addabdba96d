/*
 * Renders the asset list, the contract list and the asset details page in a CrmTestContext with a
 * company set. Each test stubs the routes the page calls and checks that the stubbed records show
 * in the markup. RenderAssetDetails opens the details page on a fresh asset id and returns only
 * once the serial has shown, so both details tests start from a drawn page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bunit;
using mibetix.MelbeVik.Pages.Objects.AssetPages;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.Tests.CRM;
using Xunit;

namespace mibetix.Tests.Objects
{
    public class AssetListTests
    {
        [Fact]
        public void AssetsListShowsTheAssetsTheBackEndFinds()
        {
            using var ctx = new CrmTestContext().WithCompany();
            // Only the name and serial columns are switched on, and the count reports one asset,
            // matching the single asset /GetAssets returns.
            ctx.Api.On("/GetProfileColumnsVisibilityAsset", new ColumnsVisibility_AssetsList { NameColumn = true, SerialColumn = true })
                   .On("/GetAssetsCount", 1).On("/GetInactiveAssetsCount", 0).On("/GetAvailableAssetsCount", 0)
                   .On("/GetAssetTypes", new List<Assets_Types>()).On("/GetAssetSubTypes", new List<Assets_SubTypes>())
                   .On("/GetAssets", new getAssetsDataRet
                   {
                       pagen = 1,
                       asss = new List<Assets> { new Assets { AssetID = Guid.NewGuid(), Name = "Boiler Vaillant", SerialNumber = "SN-1001" } },
                   });
            var cut = ctx.Render<AssetsList>();
            // The serial is checked only after the name has shown.
            ctx.WaitForText(cut, "Boiler Vaillant");
            Assert.Contains("SN-1001", cut.Markup);
        }

        [Fact]
        public void ContractsListShowsTheContractsTheBackEndFinds()
        {
            using var ctx = new CrmTestContext().WithCompany();
            // The reference and description columns are on, and the contract holds the reference
            // and description the test looks for.
            ctx.Api.On("/GetProfileColumnsVisibilityContract", new ColumnsVisibility_ContractList { ReferenceColumn = true, DescriptionColumn = true })
                   .On("/GetContractsCount", 1).On("/GetInactiveContractsCount", 0).On("/SimpleSiteCustomerSuppliersSearchMini", new List<mibetix.shared.ModelsEx.MiniCustomer>())
                   .On("/setContractTypes", new List<Customers_Contracts_Types>()).On("/GetJobTypes", new List<Activities_Items_Types>())
                   .On("/GetContracts", new getContractsDataRet
                   {
                       pagen = 1,
                       contrs = new List<Customers_Contracts> { new Customers_Contracts { CustomerContractID = 1, UserDefinedReference = "CON-1", Decsription = "Boiler service plan" } },
                   });
            var cut = ctx.Render<mibetix.MelbeVik.Pages.Objects.ContractPages.ContractsList>();
            ctx.WaitForText(cut, "CON-1");
            Assert.Contains("Boiler service plan", cut.Markup);
        }

        /// <summary>An asset's details page, opened on a stored asset with the given name and serial, drawn.</summary>
        private static IRenderedComponent<mibetix.MelbeVik.Pages.Objects.AssetPages.DetailsPages.AssetsDetailsPage> RenderAssetDetails(CrmTestContext ctx, string name, string serial)
        {
            var id = Guid.NewGuid();
            // The stub returns an asset with the same id passed as selContact, so the page and the
            // stored record agree.
            ctx.Api.On("/GetAssetWithDetails", new Assets { AssetID = id, Name = name, SerialNumber = serial })
                   .On("/GetAssetTypes", new List<Assets_Types>()).On("/GetAssetSubTypes", new List<Assets_SubTypes>())
                   .On("/GetAllStatus", new mibetix.shared.ModelsEx.AllStatuses()).On("/SearchAssetJobsCount", 0);
            // startSpinner gets a callback that does nothing.
            var cut = ctx.Render<mibetix.MelbeVik.Pages.Objects.AssetPages.DetailsPages.AssetsDetailsPage>(p => p.Add(c => c.selContact, id).Add(c => c.startSpinner, (Action<bool>)(_ => { })));
            ctx.WaitForValue(cut, serial);
            return cut;
        }

        [Fact]
        public void AssetsDetailsPageShowsTheAssetsNameAndSerial()
        {
            using var ctx = new CrmTestContext().WithCompany();
            var cut = RenderAssetDetails(ctx, "Boiler Worcester", "SN-1002");
            // The name is in the value attribute of one of the inputs, not in plain text.
            Assert.Contains(cut.FindAll("input"), i => i.GetAttribute("value") == "Boiler Worcester");
        }

        [Fact]
        public void AssetsDetailsPageOwnerPickShowsThePickedCustomer()
        {
            using var ctx = new CrmTestContext().WithCompany();
            // Both the full and the mini customer routes answer with the same customer 1.
            ctx.Api.On("/GetCustomerById", new Customers { CustomerID = 1, CustomerName = "Acme Builders" })
                   .On("/GetCustomerByIdMini", new mibetix.shared.ModelsEx.MiniCustomer { CustomerID = 1, CustomerName = "Acme Builders" });
            var cut = RenderAssetDetails(ctx, "Boiler A1", "SN-A1");
            // The owner field is the one CustSupDropDownListField bound to BelongsToCref; Single
            // fails if there are none or several.
            var owner = cut.FindComponents<mibetix.UIComponents.Components.GenericControls.TextBox.CustSupDropDownListField>().Single(f => f.Instance.nameOfString == nameof(Assets.BelongsToCref));
            // pickedItem is called directly with customer 1, as a pick from the list would be.
            cut.InvokeAsync(() => owner.Instance.pickedItem(new mibetix.shared.ModelsEx.MiniCustomer { CustomerID = 1, CustomerName = "Acme Builders" }));
            // The Owner box reads the asset's BelongsToCrefNavigation, which the pick must set.
            cut.WaitForAssertion(() => Assert.Equal("Acme Builders", cut.Instance.PageData.BelongsToCrefNavigation?.CustomerName), CrmTestContext.Wait);
        }
    }
}
