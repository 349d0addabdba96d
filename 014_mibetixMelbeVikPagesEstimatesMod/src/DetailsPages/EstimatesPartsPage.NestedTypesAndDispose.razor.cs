/*
 * Holds small nested data types for the estimates parts page and the page's teardown logic. The
 * nested classes carry no behaviour: location lookups, order and category id pairs, accordion
 * entries with a flag, email recipient details, browser size and hierarchy options. DisposeAsync
 * and Dispose run nearly the same sequence: empty the page's working lists, clear both company
 * layout collections if present, release guideNot2 through guideNot8 if set, clear ActionItems,
 * then dispose ObjectReference. DisposeAsync also releases JSscreen and awaits each guide's async
 * disposal; Dispose calls the synchronous Dispose instead.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Primitives;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.MelbeVik.Pages.CRM.Contacts;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    partial class EstimatesPartsPage
    {

        /// <summary>
        /// Carries CountryId, the same key that Countries holds, so a state can be matched to its
        /// country by comparing the two strings.
        /// </summary>
        public class State
        {
            public string StateName { get; set; }
            public string CountryId { get; set; }
            public string StateId { get; set; }
        }
        public class Countries
        {
            public string CountryName { get; set; }
            public string CountryId { get; set; }
        }

        /// <summary>
        /// Pairs an order id with a category id, both held as long.
        /// </summary>
        public class trackExp
        {
            public long orderID { get; set; }
            public long catID { get; set; }

        }
        /// <summary>
        /// Wraps a Syncfusion AccordionItem together with a separate bool flag, isEx, kept beside
        /// it.
        /// </summary>
        public class accordItems
        {
            public AccordionItem accorIt { get; set; }
            public bool isEx { get; set; }
        }

        /// <summary>
        /// These status flags are static, so one value is shared by every instance of the page in
        /// the process rather than per component.
        /// </summary>
        private static bool aistatus = false;

        private static bool assstatus = false;

        private static bool jobstatus = false;

        /// <summary>
        /// Static as well, so the list outlives a single page instance, and neither dispose method
        /// clears it.
        /// </summary>
        private static List<MiniAllStock> _stocksTrace = new List<MiniAllStock>();

        /// <summary>
        /// CustomerID and ContactID are nullable, so an entry can exist with neither id set.
        /// </summary>
        public class EmailData
        {

            public string Text { get; set; }

            public string Id { get; set; }

            public long RecID { get; set; }

            public string EmailTo { get; set; }

            public int? CustomerID { get; set; }

            public int? ContactID { get; set; }

            public string FullName { get; set; }

            public string phoneN { get; set; }

            public string EmailToSub { get; set; }

            public string CompanyNameSub { get; set; }
        }

        /// <summary>
        /// Releases JSscreen first, then empties the lists, then disposes the guide objects in
        /// numeric order, awaiting each before the next.
        /// </summary>
        public async ValueTask DisposeAsync()
        {

            if (JSscreen != null)
            {
                await JSscreen.DisposeAsync();
            }

            // These lists are cleared without a null check, so each must be non-null by teardown,
            // or a NullReferenceException stops the remaining steps.
            MoreItems.Clear();
            InvoicingItems.Clear();
            QLQuoteData.Clear();
            QLData.Clear();
            _ordercats.Clear();
            _Measures.Clear();

            // Both layout info collections are null-checked, so teardown still works when either
            // was never assigned.
            if (currentStockCompanyLayoutInfo != null)
            {
                currentStockCompanyLayoutInfo.Clear();
            }

            if (currentInvoiceCompanyLayoutInfo != null)
            {
                currentInvoiceCompanyLayoutInfo.Clear();
            }

            // Each guide object is awaited and disposed only when set.
            if (guideNot2 != null)
            {
                await guideNot2.DisposeAsync();
            }

            if (guideNot3 != null)
            {
                await guideNot3.DisposeAsync();
            }

            if (guideNot4 != null)
            {
                await guideNot4.DisposeAsync();
            }

            if (guideNot5 != null)
            {
                await guideNot5.DisposeAsync();
            }

            if (guideNot6 != null)
            {
                await guideNot6.DisposeAsync();
            }

            if (guideNot7 != null)
            {
                await guideNot7.DisposeAsync();
            }

            if (guideNot8 != null)
            {
                await guideNot8.DisposeAsync();
            }

            if (JSscreen != null)
            {
                await JSscreen.DisposeAsync();
            }

            // ActionItems, like the lists above, is cleared with no null check.
            ActionItems.Clear();

            if (ObjectReference != null) { ObjectReference?.Dispose(); }
        }
        /// <summary>
        /// Follows the DisposeAsync sequence but calls synchronous Dispose on each guide and leaves
        /// JSscreen untouched.
        /// </summary>
        public async void Dispose()
        {

            MoreItems.Clear();
            QLQuoteData.Clear();
            QLData.Clear();
            InvoicingItems.Clear();
            _ordercats.Clear();
            _Measures.Clear();

            if (currentStockCompanyLayoutInfo != null)
            {
                currentStockCompanyLayoutInfo.Clear();
            }

            if (currentInvoiceCompanyLayoutInfo != null)
            {
                currentInvoiceCompanyLayoutInfo.Clear();
            }

            if (guideNot2 != null)
            {
                guideNot2.Dispose();
            }

            if (guideNot3 != null)
            {
                guideNot3.Dispose();
            }

            if (guideNot4 != null)
            {
                guideNot4.Dispose();
            }

            if (guideNot5 != null)
            {
                guideNot5.Dispose();
            }

            if (guideNot6 != null)
            {
                guideNot6.Dispose();
            }

            if (guideNot7 != null)
            {
                guideNot7.Dispose();
            }

            if (guideNot8 != null)
            {
                guideNot8.Dispose();
            }

            ActionItems.Clear();

            if (ObjectReference != null) { ObjectReference?.Dispose(); }
        }

        /// <summary>
        /// Holds a width and a height as whole-number ints.
        /// </summary>
        public class BrowserDimension
        {
            public int Width { get; set; }

            public int Height { get; set; }
        }

        /// <summary>
        /// Both members are nullable, so an entry may carry neither an id nor a name.
        /// </summary>
        public class HierarchySelectTemp
        {

            public int? HierarchyDefinitionID { get; set; }
            public string? Name { get; set; }
        }
    }

}
