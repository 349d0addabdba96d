/*
 * Stores one document template's layout settings as a flat record. The settings cover logo, cover
 * and style references, fonts and print margins, section texts with their font size and alignment,
 * item column options, the footer, visibility of whole sections, and email options. Every member
 * except TemplateID is nullable or a string, and the class supplies no defaults, so rendering code
 * must decide what null means for each. Logo, cover, style and image references are bare long ids
 * with no navigation properties, so loading a template brings none of those rows with it. No
 * member here computes anything; the class only carries values.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace mibetix.shared.ModelsCore
{
    public partial class PageGen
    {

        public long TemplateID { get; set; }

        /// <summary>
        /// An int code. No mapping of its values appears in this class.
        /// </summary>
        public Nullable<int> TemplateType { get; set; }

        public string TemplateName { get; set; }

        public Nullable<bool> TemplateBasicPage { get; set; }

        /// <summary>
        /// Logo group: an id, a visibility flag, and size and placement as int codes.
        /// </summary>
        public Nullable<long> LogoRef { get; set; }

        public Nullable<bool> LogoVis { get; set; }

        public Nullable<int> LogoSize { get; set; }

        public Nullable<int> LogoPlacement { get; set; }

        public Nullable<long> CoverPageRef { get; set; }

        /// <summary>
        /// A plain id like LogoRef, with no related entity exposed here.
        /// </summary>
        public Nullable<long> StyleRef { get; set; }

        public string HeaderColorStyle { get; set; }

        public Nullable<int> FontType { get; set; }

        public Nullable<int> FontSize { get; set; }

        /// <summary>
        /// Four margins held as ints. This class states no unit.
        /// </summary>
        public Nullable<int> PrintMarginsTop { get; set; }

        public Nullable<int> PrintMarginsLeft { get; set; }

        public Nullable<int> PrintMarginsRight { get; set; }

        public Nullable<int> PrintMarginsBottom { get; set; }

        public Nullable<bool> UseLetterHead { get; set; }

        public Nullable<bool> ShowReference { get; set; }

        public Nullable<bool> ShowDescription { get; set; }

        /// <summary>
        /// A string, unlike the nullable bool flags around it.
        /// </summary>
        public string ShowDescriptionCov { get; set; }

        public Nullable<int> ShowDescriptionFontSize { get; set; }

        public Nullable<int> ShowDescriptionAlign { get; set; }

        public Nullable<bool> ShowTerms { get; set; }

        public Nullable<bool> ShowExpirationDate { get; set; }

        public Nullable<bool> ShowAddress { get; set; }

        public string AddressText { get; set; }

        public Nullable<bool> AutoAddressFromLocation { get; set; }

        public Nullable<bool> ShowWebsite { get; set; }

        public string WebsiteText { get; set; }

        public Nullable<bool> ShowTel { get; set; }

        public string TelText { get; set; }

        public string DescriptionLetter { get; set; }

        public Nullable<bool> ShowDescriptionLetter { get; set; }

        public Nullable<int> ShowDescriptionLetterFontSize { get; set; }
        /// <summary>
        /// Font size and alignment pairs like this one recur for the description, letter, items,
        /// summary, summary footer and terms texts. Alignment is an int code in each pair.
        /// </summary>
        public Nullable<int> ShowDescriptionLetterAlign { get; set; }

        public string DescriptionItems { get; set; }

        public Nullable<bool> ShowDescriptionItems { get; set; }

        public Nullable<int> ShowDescriptionItemsFontSize { get; set; }

        public Nullable<int> ShowDescriptionItemsAlign { get; set; }

        public Nullable<bool> IsPCS { get; set; }

        public Nullable<bool> ShowCatTotals { get; set; }

        public Nullable<bool> IncludeTaxOnTotals { get; set; }

        public Nullable<bool> ShowItems { get; set; }

        public Nullable<bool> IncludebundlleItems { get; set; }

        /// <summary>
        /// Item column options follow a pattern of flag, label text and int index for reference,
        /// stock code, quantities, rate, units and items total. The description column places its
        /// index after ShowInvDesciptionAsSub.
        /// </summary>
        public Nullable<bool> ShowRef { get; set; }

        public string ShowRefText { get; set; }

        public Nullable<int> ShowRefIndex { get; set; }

        public Nullable<bool> ShowStockCode { get; set; }

        public string ShowStockCodeText { get; set; }

        public Nullable<int> ShowStockCodeIndex { get; set; }

        public Nullable<bool> ShowDescriptionLine { get; set; }

        public string ShowDescriptionLineText { get; set; }

        public Nullable<bool> ShowInvDesciptionAsSub { get; set; }

        public Nullable<int> ShowDescriptionIndex { get; set; }

        public Nullable<bool> ShowQuantities { get; set; }

        public string ShowQuantitiesText { get; set; }

        public Nullable<int> ShowQuantitiesIndex { get; set; }

        public Nullable<bool> ShowRate { get; set; }

        public string ShowRateText { get; set; }

        public Nullable<int> ShowRateIndex { get; set; }

        public Nullable<bool> ShowUnits { get; set; }

        public string ShowUnitsText { get; set; }

        public Nullable<int> ShowUnitsIndex { get; set; }

        public Nullable<bool> ShowItemsTotal { get; set; }

        public string ShowItemsTotalText { get; set; }

        public Nullable<int> ShowItemsTotalIndex { get; set; }

        public Nullable<bool> ShowFreeItems { get; set; }

        /// <summary>
        /// A nullable long rather than a flag, though it sits among the bool options.
        /// </summary>
        public Nullable<long> GroupByActivityType { get; set; }

        public Nullable<bool> SubtotalGroups { get; set; }

        public Nullable<bool> ShowBillableTime { get; set; }

        public Nullable<bool> IncludeEmployeeName { get; set; }

        public Nullable<bool> IncludeHoursRate { get; set; }

        public string DescriptionSummary { get; set; }

        public Nullable<bool> ShowDescriptionSummary { get; set; }

        public Nullable<int> DescriptionSummaryFontSize { get; set; }

        public Nullable<int> DescriptionSummaryAlign { get; set; }

        public string DescriptionSummaryFooter { get; set; }

        public Nullable<bool> ShowDescriptionFooterSummary { get; set; }

        public Nullable<int> DescriptionSummaryFooterFontSize { get; set; }

        public Nullable<int> DescriptionSummaryFooterAlign { get; set; }

        public Nullable<bool> ShowMarkupTotal { get; set; }

        public Nullable<bool> ShowDiscountTotal { get; set; }

        public Nullable<bool> ShowCategories { get; set; }

        public Nullable<bool> ShowCategoriesTotals { get; set; }

        public Nullable<bool> ShowPaymentScheduleTotal { get; set; }

        public Nullable<bool> ShowAccountSummary { get; set; }

        public string DescriptionTerms { get; set; }

        public Nullable<bool> ShowDescriptionTerms { get; set; }

        public Nullable<int> DescriptionTermsFontSize { get; set; }

        public Nullable<int> DescriptionTermsAlign { get; set; }

        public string ValidText { get; set; }

        public Nullable<bool> ValidTextShow { get; set; }

        public string FooterText { get; set; }

        public Nullable<bool> FooterTextShow { get; set; }

        /// <summary>
        /// The footer logo group mirrors the header logo: id, visibility, size and placement.
        /// </summary>
        public Nullable<long> LogoFooterRef { get; set; }

        public Nullable<bool> LogoFooterVis { get; set; }

        public Nullable<int> LogoFooterSize { get; set; }

        public Nullable<int> LogoFooterPlacement { get; set; }

        public Nullable<long> FooterImageRef { get; set; }

        public Nullable<bool> ShowObnoRaLogo { get; set; }

        public Nullable<bool> ShowObnoRaText { get; set; }

        public Nullable<bool> useDefaultLogo { get; set; }

        /// <summary>
        /// Update time and user text. Nothing in this class fills them.
        /// </summary>
        public Nullable<System.DateTime> updated { get; set; }

        public string updatedby { get; set; }

        public Nullable<int> LogoSizeFooter { get; set; }

        public Nullable<bool> ShowCompanyName { get; set; }

        public Nullable<bool> ShowCreatedBy { get; set; }



        /// <summary>
        /// Six flags that switch whole sections: cover, letter, quote items, summary, terms and
        /// footer.
        /// </summary>
        public Nullable<bool> CoverVisible { get; set; }

        public Nullable<bool> LetterVisible { get; set; }

        public Nullable<bool> QuoteItemsVisible { get; set; }

        public Nullable<bool> SummaryVisible { get; set; }

        public Nullable<bool> TermsVisible { get; set; }

        public Nullable<bool> FooterVisible { get; set; }

        public Nullable<bool> ShowPaymentTerms { get; set; }
        
        public string CreatedByText { get; set; }

        public string ShowReferenceText { get; set; }

        public string AddressCityText { get; set; }

        public string AddressStateText { get; set; }

        public string AddressZipText { get; set; }
  
        /// <summary>
        /// Text and index with no matching Show flag, unlike the column groups above.
        /// </summary>
        public string ShowAllowanceText { get; set; }

        public Nullable<int> ShowAllowanceIndex { get; set; }

        /// <summary>
        /// Four section title strings. A single TitleAlign follows them, with no alignment per
        /// title.
        /// </summary>
        public string introdutionTitle { get; set; }

        public string quoteitemsTitle { get; set; }

        public string summaryTitle { get; set; }

        public string termsTitle { get; set; }

        public Nullable<int> TitleAlign { get; set; }

        /// <summary>
        /// Email options start here: a text with its showEmail flag, followed by the send settings.
        /// </summary>
        public string EmailText { get; set; }

        public Nullable<bool> showEmail { get; set; }


        public Nullable<bool> EmailFull { get; set; }

        public Nullable<bool> AttachPDF { get; set; }

        public string EmailSubject { get; set; }

        public string EmailMessage { get; set; }

        public Nullable<bool> EmailUseGreeting { get; set; }

        /// <summary>
        /// The greeting prefix and suffix are int codes, not text.
        /// </summary>
        public Nullable<int> EmailGreetingPrefix { get; set; }

        public Nullable<int> EmailGreetingSuffix { get; set; }

        /// <summary>
        /// Two letter signature flags close the record.
        /// </summary>
        public Nullable<bool> Signature1Letter { get; set; }

        public Nullable<bool> Signature2Letter { get; set; }

    }
}
