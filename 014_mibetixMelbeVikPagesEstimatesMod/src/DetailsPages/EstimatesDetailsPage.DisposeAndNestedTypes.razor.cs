/*
 * Releases the estimate details page's resources and holds its display fields and small nested
 * data types. DisposeAsync awaits disposal of the JS interop object and the four guideNot helpers,
 * empties the lookup and menu collections, and disposes the .NET object reference. Dispose does
 * the same clearing but calls the guideNot helpers' synchronous Dispose and leaves JSscreen
 * untouched. The lookup collections are ObservableCollections, so clearing them raises change
 * notifications to anything still bound to them. AccordionItems seeds a single totals row with
 * zeroed, pre-formatted values, so the summary has something to show before any figures are
 * computed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using mibetix.UIComponents;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.DetailsPages
{
    public partial class EstimatesDetailsPage : EstimatesBase, IDisposable, IAsyncDisposable
    {

        #region
        /// <summary>
        /// Awaits each JS-backed object in turn; the null checks cover a page torn down before
        /// those objects were created. The lists are emptied in place rather than replaced, so any
        /// other holder of the same instances also sees them empty.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JSscreen != null)
            {
                await JSscreen.DisposeAsync();
            }

            MoreItems.Clear();
            _nominalCodes.Clear();
            _taxCodesP.Clear();
            _taxCodes.Clear();
            _allTaxCodes.Clear();
            QLQuoteData.Clear();
            QLData.Clear();

            _cats.Clear();
            _regions.Clear();
            _departments.Clear();
            InvoicingItems.Clear();
            _defaultContactPhoneMethods.Clear();
            _defaultContactEmailMethods.Clear();
            ActionItems.Clear();

            if (guideNot1 != null)
            {
                await guideNot1.DisposeAsync();
            }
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




            if (JSscreen != null)
            {
                await JSscreen.DisposeAsync();
            }

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }

        /// <summary>
        /// Synchronous counterpart for the IDisposable path: the same collection clearing, but the
        /// guideNot helpers get their synchronous Dispose, and ActionItems is cleared only after
        /// them.
        /// </summary>
        public async void Dispose()
        {

            MoreItems.Clear();
            _nominalCodes.Clear();
            _taxCodesP.Clear();
            _taxCodes.Clear();
            _allTaxCodes.Clear();
            QLQuoteData.Clear();
            QLData.Clear();

            _cats.Clear();
            _regions.Clear();
            _departments.Clear();
            InvoicingItems.Clear();
            _defaultContactPhoneMethods.Clear();
            _defaultContactEmailMethods.Clear();

            if (guideNot1 != null)
            {
                guideNot1.Dispose();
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

            ActionItems.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }

        }
        #endregion
        /// <summary>
        /// Extra HTML attributes for input fields: the tooltip_style class, autocorrect and
        /// spellcheck turned off, and autocomplete set to new-password, a value browsers commonly
        /// treat as a hint not to autofill saved credentials.
        /// </summary>
        private Dictionary<string, object> HtmlAttribute = new Dictionary<string, object>()
            {
            { "class", "tooltip_style"},
            {"autocorrect","off" },
            {"spellcheck","false" },
            {"autocomplete","new-password" }
            };
        private string ToastContent { get; set; } = "Succesfully Sent Email";
        private string ToastContentE { get; set; } = "Error Saving";
        private string ToastContentEA { get; set; } = "Error Saving";

        /// <summary>
        /// Defaults to 1600 when the parent supplies no value.
        /// </summary>
        [Parameter]
        public double zindex { get; set; } = 1600;
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

        private string stringChecked = "quote";
        private string invClass = "";
        public List<DropDownMenuItem> MoreItems = new List<DropDownMenuItem>();
        public List<DropDownMenuItem> TemplateItems = new List<DropDownMenuItem>();

        public List<QLListData> QLData = new List<QLListData>();
        public List<QLListData> QLQuoteData = new List<QLListData>();

        public bool Checked { get; set; } = true;
        private string target { get; set; } = "#containerSpin";
        /// <summary>
        /// Both dispose methods empty every ObservableCollection from here down to the email
        /// methods; Manufacturers, HierarchyDefs and TemplateItems are not cleared.
        /// </summary>
        public ObservableCollection<NominalCodes> _nominalCodes { get; set; } = new ObservableCollection<NominalCodes>();

        public ObservableCollection<MiniTaxCodes> _taxCodesP { get; set; } = new ObservableCollection<MiniTaxCodes>();
        public ObservableCollection<MiniTaxCodes> _taxCodes { get; set; } = new ObservableCollection<MiniTaxCodes>();
        public ObservableCollection<MiniTaxCodes> _allTaxCodes { get; set; } = new ObservableCollection<MiniTaxCodes>();
        public ObservableCollection<StockCategory> _cats { get; set; } = new ObservableCollection<StockCategory>();
        public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();
        public ObservableCollection<Departments> _departments { get; set; } = new ObservableCollection<Departments>();
        public ObservableCollection<DefaultContactsPhoneMethods> _defaultContactPhoneMethods { get; set; } = new ObservableCollection<DefaultContactsPhoneMethods>();
        public ObservableCollection<DefaultContactsEmailMethods> _defaultContactEmailMethods { get; set; } = new ObservableCollection<DefaultContactsEmailMethods>();
        public string defVal = "";
        public string nameOfString = "";
        public List<MiniCustomer> Manufacturers { get; set; } = new List<MiniCustomer>();
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

        /// <summary>
        /// Starts as an empty Customers instance rather than null, so code reading its members
        /// before a contact is chosen gets default values.
        /// </summary>
        public Customers selectedCont { get; set; } = new Customers();

        private string invCVal = "";
        private string progClass = "";
        private string progCVal = "";
        public string emailToSend = "";
        public List<DropDownMenuItem> InvoicingItems = new List<DropDownMenuItem>();

        public string PDFattachmentdata = "";
        /// <summary>
        /// One zeroed summary row with accId 1. Money fields use the C2 currency format in the
        /// current culture, so under en-US each reads "$0.00"; markup uses plain ToString and reads
        /// "0".
        /// </summary>
        private List<AccordionData> AccordionItems = new List<AccordionData>()
        {
              new AccordionData()
                                        {
                                            accId = 1, 
                                           totalLabor = (0).ToString("C2", System.Globalization.CultureInfo.CurrentCulture),
                                            totalParts =  (0).ToString("C2", System.Globalization.CultureInfo.CurrentCulture),
                                            markup = (0).ToString(), 
                                            grossPrice = (0).ToString("C2", System.Globalization.CultureInfo.CurrentCulture),
                                            tax =  (0).ToString("C2", System.Globalization.CultureInfo.CurrentCulture), 
                                            netPrice = (0).ToString("C2", System.Globalization.CultureInfo.CurrentCulture), 
                                            totalProfit =  (0).ToString("C2", System.Globalization.CultureInfo.CurrentCulture),
            }, 

        };
        /// <summary>
        /// Holds a nullable hierarchy definition id together with a display name.
        /// </summary>
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }

        }
        public bool notloaded { get; set; } = true;

        /// <summary>
        /// Row shape for the totals accordion: every amount is stored as a display string, so any
        /// arithmetic must happen before values are put here.
        /// </summary>
        public class AccordionData
        {
            public int accId { get; set; }
            public string? totalLabor { get; set; }
            public string? totalParts { get; set; }
            public string? markup { get; set; }
            public string? grossPrice { get; set; }
            public string? tax { get; set; }
            public string? netPrice { get; set; }
            public string? totalProfit { get; set; }
        }
    }
}
