/*
 * Connects the parts list's row template to its page, which owns the data sources and handlers.
 * QuickStockItemTemplate holds the page and the row being drawn, and forwards markup changes to
 * the page. QuickStockItemFragments writes the row's name and description column directly into the
 * render tree. It reads the page's lists to fill its pickers and writes each edit straight back
 * onto the row object. Its button fragments and price and image handlers hand the current row to
 * the matching page method.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;

// The links of the parts list's row template (JobsPartsPage.RowTemplate): the page and the row it draws, and the row's fragments,
// which are the page's row buttons (JobsPartsPage.RowButtons, whose sequence numbers follow the template's) and its handlers.
public partial class JobsPartsPage
{
    private sealed partial class QuickStockItemTemplate
    {
        /// <summary>
        /// The page whose methods and lists the row uses; it is set together with quoteitemdata
        /// when the template is made for one row.
        /// </summary>
        public JobsPartsPage page;
        /// <summary>
        /// The row this template draws; handlers pass this same object to the page, so edits made
        /// there change the list's own row.
        /// </summary>
        public QuickStockSelection quoteitemdata;

        /// <summary>A changed markup recomputes the row's price from its original price.</summary>
        private void OnDiscountChange() => page.discasmin(quoteitemdata);
        /// <summary>
        /// The mobile markup input goes through the same page method as OnDiscountChange, so both
        /// inputs reach one result.
        /// </summary>
        private void OnMobileDiscountChange() => page.discasmin(quoteitemdata);
    }

    private sealed partial class QuickStockItemFragments
    {
        /// <summary>
        /// The row's name and description, under the page's renameFields and regionalVocab cascades.
        /// </summary>
        public void EntityFields(RenderTreeBuilder b)
        {
            // Two nested cascades, renameFields outside and regionalVocab inside, wrap both
            // columns so components below can take either list by its Name. Each number from 211
            // to 271 marks one fixed spot in this fragment and must stay unique and unchanged
            // between renders.
            b.OpenComponent<CascadingValue<List<RenameField>>>(211);
            b.AddComponentParameter(212, "Value", template.page.renameFields);
            b.AddComponentParameter(213, "Name", "renameFields");
            b.AddComponentParameter(214, "ChildContent", (RenderFragment)(r =>
            {
                r.OpenComponent<CascadingValue<List<RegionalVocab>>>(215);
                r.AddComponentParameter(216, "Value", template.page.regionalVocab);
                r.AddComponentParameter(217, "Name", "regionalVocab");
                r.AddComponentParameter(218, "ChildContent", (RenderFragment)(v =>
                {
                    v.OpenElement(219, "div");
                    v.AddAttribute(220, "class", "col");
                    // Only one of three drawings is made: full pickers while the row is in edit, a
                    // name with a trace picker for a trace parent, else the name as text. A null
                    // TraceParent counts as false here.
                    if (currentData.isEdit)
                    {
                        // The row's stock picker, with the handlers the page's lost markup bound (JobsPartsPage.cs, aez).
                        var row = currentData;
                        v.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.StockDropDownListField>(225);
                        // The picked stock id and its mini record go to the page with this row and
                        // the row's QuoteItemID.
                        v.AddComponentParameter(226, "CValueChanged", (Action<long?, mibetix.shared.ModelsEx.MiniBrowseStock>)((id, mini) => template.page.onRowFilterInvChange(row, id, mini, row.QuoteItemID)));
                        v.AddComponentParameter(227, "createPressed", (Action<mibetix.shared.ModelsEx.ReturnNewItem>)(n => template.page.createCalledMan(n, row)));
                        v.AddComponentParameter(228, "pageData", template.page.PageData);
                        v.AddComponentParameter(234, "openBrowses", (System.Action)template.page.openBrowse);
                        v.AddComponentParameter(229, "defaultNameOfString", "");
                        v.AddComponentParameter(230, "BrowseDescription", row.StockName);
                        // This value and its Changed callback form a two-way pair, so the picker's
                        // text ends up in row.StockName. The page is the callback's receiver, so
                        // the event runs through the page.
                        v.AddComponentParameter(231, "BrowseDescriptionChanged", EventCallback.Factory.Create<string>(template.page, x => row.StockName = x));
                        // This pair does the same for the stock key, writing row.StockID.
                        v.AddComponentParameter(232, "CustomStockDropValue", row.StockID);
                        v.AddComponentParameter(233, "CustomStockDropValueChanged", EventCallback.Factory.Create<long?>(template.page, x => row.StockID = x));
                        v.AddComponentParameter(235, "popupLinkClick", (Action<long>)template.page.EditStockClicked);
                        v.CloseComponent();
                        // The row's unit and tax code (the page's invUnits and TaxCodeDD).
                        v.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<mibetix.shared.ModelsEx.MiniUOM>>(236);
                        // A picked unit runs the page's unitChanged for this row, and the Changed
                        // callback at 244 separately stores the id on row.UnitofMeasureID.
                        v.AddComponentParameter(237, "CValueChanged", (Action<int?>)(id => template.page.unitChanged(id, row)));
                        v.AddComponentParameter(238, "editCalled", (Action<string>)template.page.editStatus);
                        v.AddComponentParameter(239, "DataSource", template.page._Measures);
                        // These item member names are given as text, unlike nameOfString, which
                        // nameof keeps in step with the row model.
                        v.AddComponentParameter(240, "itemText", "Name");
                        v.AddComponentParameter(241, "itemValue", "MeasureID");
                        v.AddComponentParameter(242, "defaultNameOfString", "Units");
                        v.AddComponentParameter(264, "nameOfString", nameof(row.UnitofMeasureID));
                        v.AddComponentParameter(265, "entityType", typeof(QuickStockSelection));
                        v.AddComponentParameter(266, "renameFields", template.page.renameFields);
                        v.AddComponentParameter(267, "regionalVocab", template.page.regionalVocab);
                        v.AddComponentParameter(243, "CustomDropDownValue", row.UnitofMeasureID);
                        v.AddComponentParameter(244, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(template.page, x => row.UnitofMeasureID = x));
                        // The page keeps a single reference to the unit dropdown, so every row
                        // drawn in edit writes to this same field.
                        v.AddComponentReferenceCapture(245, c => template.page.invUnits = (mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<mibetix.shared.ModelsEx.MiniUOM>)c);
                        v.CloseComponent();
                        v.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<mibetix.shared.ModelsEx.MiniTaxCodes>>(246);
                        // A picked tax code goes to the page's taxChanged with this row, and the
                        // pair at 252–253 keeps row.TaxCodeID in step.
                        v.AddComponentParameter(247, "CValueChanged", (Action<int?>)(id => template.page.taxChanged(id, row)));
                        v.AddComponentParameter(248, "DataSource", template.page._taxCodes);
                        v.AddComponentParameter(249, "itemText", "FormatTaxCodeValueOneLine");
                        v.AddComponentParameter(250, "itemValue", "TaxCodeID");
                        v.AddComponentParameter(251, "defaultNameOfString", "Tax Code");
                        v.AddComponentParameter(268, "nameOfString", nameof(row.TaxCodeID));
                        v.AddComponentParameter(269, "entityType", typeof(QuickStockSelection));
                        v.AddComponentParameter(270, "renameFields", template.page.renameFields);
                        v.AddComponentParameter(271, "regionalVocab", template.page.regionalVocab);
                        v.AddComponentParameter(252, "CustomDropDownValue", row.TaxCodeID);
                        v.AddComponentParameter(253, "CustomDropDownValueChanged", EventCallback.Factory.Create<int?>(template.page, x => row.TaxCodeID = x));
                        // As with invUnits, the page holds one TaxCodeDD, and each capture
                        // replaces it.
                        v.AddComponentReferenceCapture(254, c => template.page.TaxCodeDD = (mibetix.UIComponents.Components.GenericControls.TextBox.DropDownListField<mibetix.shared.ModelsEx.MiniTaxCodes>)c);
                        v.CloseComponent();
                    }
                    else if (currentData.TraceParent == true)
                    {
                        // A traceable part's unit: picking one adds it as a line under this row.
                        var row = currentData;
                        // The part's name comes first, followed by the picker for one traceable
                        // unit of it.
                        v.AddContent(255, currentData.StockName);
                        v.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.StockAssetTraceDropDownListField>(256);
                        v.AddComponentParameter(257, "JobItemsGridData", template.page.QuoteItemsGridData);
                        // The trace picker can only be changed while the page's isEditingItem is
                        // set.
                        v.AddComponentParameter(258, "Disabled", !template.page.isEditingItem);
                        // The chosen traceable unit's id goes to the page with this row and its
                        // QuoteItemID.
                        v.AddComponentParameter(259, "CValueChanged", (Action<long>)(id => template.page.onRowFilterTraceChange(row, id, row.QuoteItemID)));
                        v.AddComponentParameter(260, "pageData", template.page.PageData);
                        v.AddComponentParameter(261, "defaultNameOfString", "");
                        v.AddComponentParameter(262, "CustomStockDropValue", row.WhBinTraceableItemId);
                        // This writes the chosen unit back onto row.WhBinTraceableItemId, so the
                        // next render shows it as selected.
                        v.AddComponentParameter(263, "CustomStockDropValueChanged", EventCallback.Factory.Create<long>(template.page, x => row.WhBinTraceableItemId = x));
                        v.CloseComponent();
                    }
                    else { v.AddContent(221, currentData.StockName); }
                    v.CloseElement();
                    // The description column is drawn in all three cases, after the name column
                    // closes.
                    v.OpenElement(222, "div");
                    v.AddAttribute(223, "class", "col");
                    v.AddContent(224, currentData.Description);
                    v.CloseElement();
                }));
                r.CloseComponent();
            }));
            b.CloseComponent();
        }

        /// <summary>
        /// Each of these asks the page for a button fragment for currentData and runs it at once on
        /// the same builder, so the button's frames become part of this row's tree. The fragment
        /// names do not match the page builder each one calls, so check the page method, not the
        /// name, when you change a button.
        /// </summary>
        public void EditActions(RenderTreeBuilder b) => template.page.InfoButton(currentData)(b);
        public void RowActions(RenderTreeBuilder b) => template.page.EditButton(currentData)(b);
        public void MoreActions(RenderTreeBuilder b) => template.page.DeleteButton(currentData)(b);
        public void BundleActions(RenderTreeBuilder b) => template.page.GuardedDeleteButton(currentData)(b);
        public void TraceActions(RenderTreeBuilder b) => template.page.GuardedDeleteButtonSecondary(currentData)(b);

        /// <summary>Pressing the row's picture shows it larger.</summary>
        public void OnImageMouseDown() => template.page.largerImage(currentData);

        /// <summary>A typed price recomputes the row from it.</summary>
        public void OnPriceChange() => template.page.onPriceKey(currentData);
        /// <summary>
        /// The mobile price input runs the same page recompute as OnPriceChange.
        /// </summary>
        public void OnMobilePriceChange() => template.page.onPriceKey(currentData);
    }

    /// <summary>One row of the parts list, drawn by the row template.</summary>
    private RenderFragment PartRow(QuickStockSelection row) => new QuickStockItemTemplate { page = this, quoteitemdata = row }.RenderItem;
}
