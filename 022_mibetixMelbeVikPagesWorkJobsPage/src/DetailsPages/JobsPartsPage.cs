/*
 * Routes edits from the rows of a jobs parts list into the row's item and the owning page. Class
 * aez holds one quote item in quoteitemdata and a page reference; each method either writes one
 * incoming value into one property of that item or calls a page method with the value and the
 * item. Several methods write the same property or make the same page call, so a change to how a
 * property is handled has to be repeated in each of them. Class afa wraps row content in two
 * nested cascading values taken from the page. The missing-XML-comment warning is off for the
 * whole file and restored at its end.
 */
#pragma warning disable 1591

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages
{
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Components;
    using global::Microsoft.AspNetCore.Components.Web;
    #line default

#nullable restore
    /// <summary>
    /// Razor component
    /// </summary>
    public partial class JobsPartsPage : global::Microsoft.AspNetCore.Components.ComponentBase, global::System.IDisposable, global::System.IAsyncDisposable
    {
        private sealed partial class aez
        {
            /// <summary>
            /// Passes a ReturnNewItem to page.createCalledMan together with this row's
            /// quoteitemdata, so the page knows which item the new entry belongs to. hmw, hnf, hnq,
            /// hnz, hoh, hot, hph and hpt make the same call.
            /// </summary>
            internal void hmr(global::mibetix.shared.ModelsEx.ReturnNewItem args)
            {
                page.createCalledMan(args, quoteitemdata);
            }
            /// <summary>
            /// Hands the chosen stock id and its MiniBrowseStock to the page with the item. The id
            /// is nullable, so a cleared choice arrives as null. QuoteItemID is read from the item
            /// at the moment of the call and is not kept here. hmx, hng, hnr, hoa, hoi, hou, hpi
            /// and hpu make the identical call.
            /// </summary>
            internal void hms(global::System.Nullable<long> args, global::mibetix.shared.ModelsEx.MiniBrowseStock ministock)
            {
                page.onRowFilterInvChange(quoteitemdata, args, ministock, quoteitemdata.QuoteItemID);
            }
            /// <summary>
            /// Value-changed callback that stores the edited text in StockName as given, with no
            /// trimming or checks, so an empty or null string is kept.
            /// </summary>
            internal void hmt(global::System.String 
#nullable restore
            __value)
#line default
            {
                // quoteitemdata is the same object that these methods pass to the page, so this
                // write is visible to createCalledMan, taxChanged and the other page methods on
                // their next call.
                quoteitemdata.StockName = __value;
            }

            /// <summary>
            /// Stores the new total price. Because the parameter is nullable, clearing the input
            /// sets totalPrice to null. Nothing in this setter recalculates other amounts.
            /// </summary>
            internal void hmu(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.totalPrice = __value;
            }

            /// <summary>
            /// Only sets StockID. Unlike hms, it does not call onRowFilterInvChange, so the page is
            /// not told about the change through this method.
            /// </summary>
            internal void hmv(global::System.Nullable<global::System.Int64> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.StockID = __value;
            }

            internal void hmw(global::mibetix.shared.ModelsEx.ReturnNewItem args)
            {
                page.createCalledMan(args, quoteitemdata);
            }
            internal void hmx(global::System.Nullable<long> args, global::mibetix.shared.ModelsEx.MiniBrowseStock ministock)
            {
                page.onRowFilterInvChange(quoteitemdata, args, ministock, quoteitemdata.QuoteItemID);
            }
            internal void hmy(global::System.String 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.StockName = __value;
            }

            internal void hmz(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.totalPrice = __value;
            }

            internal void hna(global::System.Nullable<global::System.Int64> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.StockID = __value;
            }

            /// <summary>
            /// Reports a tax code change to page.taxChanged, passing the new id and the item. A
            /// cleared selection arrives as null. hnm, hnv, hop, hpd, hpp and hqc make the same
            /// call.
            /// </summary>
            internal void hnb(global::System.Nullable<global::System.Int32> args)
            {
                page.taxChanged(args, quoteitemdata);
            }
            /// <summary>
            /// Stores the tax code id. This setter and hnb are separate methods, so taxChanged gets
            /// the new id through its args and does not need TaxCodeID to be written first.
            /// </summary>
            internal void hnc(global::System.Nullable<global::System.Int32> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.TaxCodeID = __value;
            }

            /// <summary>
            /// Reports a unit of measure change to page.unitChanged with the item. A null args
            /// means the selection was cleared. hno, hnx, hor, hpf, hpr and hqe make the same call.
            /// </summary>
            internal void hnd(global::System.Nullable<global::System.Int32> args)
            {
                page.unitChanged(args, quoteitemdata);
            }
            /// <summary>
            /// Stores the unit of measure id, which may be null.
            /// </summary>
            internal void hne(global::System.Nullable<global::System.Int32> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.UnitofMeasureID = __value;
            }

            internal void hnf(global::mibetix.shared.ModelsEx.ReturnNewItem args)
            {
                page.createCalledMan(args, quoteitemdata);
            }
            internal void hng(global::System.Nullable<long> args, global::mibetix.shared.ModelsEx.MiniBrowseStock ministock)
            {
                page.onRowFilterInvChange(quoteitemdata, args, ministock, quoteitemdata.QuoteItemID);
            }
            internal void hnh(global::System.String 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.StockName = __value;
            }

            internal void hni(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.totalPrice = __value;
            }

            internal void hnj(global::System.Nullable<global::System.Int64> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.StockID = __value;
            }

            /// <summary>
            /// Forwards a traceable item choice to page.onRowFilterTraceChange with the item and
            /// its current QuoteItemID. Here args is a plain long, not a nullable one, so this path
            /// cannot carry an empty selection the way the stock callbacks can. hpb makes the same
            /// call.
            /// </summary>
            internal void hnk(long args)
            {
                page.onRowFilterTraceChange(quoteitemdata, args, quoteitemdata.QuoteItemID);
            }
            /// <summary>
            /// WhBinTraceableItemId takes a non-nullable long, so a binding through this setter can
            /// never clear it to null.
            /// </summary>
            internal void hnl(long 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.WhBinTraceableItemId = __value;
            }

            internal void hnm(global::System.Nullable<int> args)
            {
                page.taxChanged(args, quoteitemdata);
            }
            internal void hnn(global::System.Nullable<global::System.Int32> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.TaxCodeID = __value;
            }

            internal void hno(global::System.Nullable<int> args)
            {
                page.unitChanged(args, quoteitemdata);
            }
            internal void hnp(global::System.Nullable<global::System.Int32> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.UnitofMeasureID = __value;
            }

            internal void hnq(global::mibetix.shared.ModelsEx.ReturnNewItem args)
            {
                page.createCalledMan(args, quoteitemdata);
            }
            internal void hnr(global::System.Nullable<long> args, global::mibetix.shared.ModelsEx.MiniBrowseStock ministock)
            {
                page.onRowFilterInvChange(quoteitemdata, args, ministock, quoteitemdata.QuoteItemID);
            }
            internal void hns(global::System.String 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.StockName = __value;
            }

            internal void hnt(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.totalPrice = __value;
            }

            internal void hnu(global::System.Nullable<global::System.Int64> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.StockID = __value;
            }

            internal void hnv(global::System.Nullable<int> args)
            {
                page.taxChanged(args, quoteitemdata);
            }
            internal void hnw(global::System.Nullable<global::System.Int32> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.TaxCodeID = __value;
            }

            internal void hnx(global::System.Nullable<int> args)
            {
                page.unitChanged(args, quoteitemdata);
            }
            internal void hny(global::System.Nullable<global::System.Int32> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.UnitofMeasureID = __value;
            }

            internal void hnz(global::mibetix.shared.ModelsEx.ReturnNewItem args)
            {
                page.createCalledMan(args, quoteitemdata);
            }
            internal void hoa(global::System.Nullable<long> args, global::mibetix.shared.ModelsEx.MiniBrowseStock ministock)
            {
                page.onRowFilterInvChange(quoteitemdata, args, ministock, quoteitemdata.QuoteItemID);
            }
            internal void hob(global::System.String 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.StockName = __value;
            }

            internal void hoc(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.totalPrice = __value;
            }

            /// <summary>
            /// The groups from hnz onward also write totalCost, TotalAmountLeftRec and
            /// GoodsFullyReceived. None of the earlier groups write these three properties.
            /// </summary>
            internal void hod(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.totalCost = __value;
            }

            internal void hoe(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                // Stores the remaining amount as given. A null clears it, and nothing here checks
                // the value against totalPrice or totalCost.
                quoteitemdata.TotalAmountLeftRec = __value;
            }

            /// <summary>
            /// GoodsFullyReceived is a nullable bool, so it holds three states: true, false, or
            /// null when unset.
            /// </summary>
            internal void hof(global::System.Nullable<global::System.Boolean> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.GoodsFullyReceived = __value;
            }

            internal void hog(global::System.Nullable<global::System.Int64> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.StockID = __value;
            }

            internal void hoh(global::mibetix.shared.ModelsEx.ReturnNewItem args)
            {
                page.createCalledMan(args, quoteitemdata);
            }
            internal void hoi(global::System.Nullable<long> args, global::mibetix.shared.ModelsEx.MiniBrowseStock ministock)
            {
                page.onRowFilterInvChange(quoteitemdata, args, ministock, quoteitemdata.QuoteItemID);
            }
            internal void hoj(global::System.String 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.StockName = __value;
            }

            internal void hok(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.totalPrice = __value;
            }

            internal void hol(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.totalCost = __value;
            }

            internal void hom(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.TotalAmountLeftRec = __value;
            }

            internal void hon(global::System.Nullable<global::System.Boolean> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.GoodsFullyReceived = __value;
            }

            internal void hoo(global::System.Nullable<global::System.Int64> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.StockID = __value;
            }

            /// <summary>
            /// Same pattern as hnb: the new tax id and the item go to taxChanged, and the matching
            /// setter hoq writes TaxCodeID separately.
            /// </summary>
            internal void hop(global::System.Nullable<int> args)
            {
                page.taxChanged(args, quoteitemdata);
            }
            internal void hoq(global::System.Nullable<global::System.Int32> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.TaxCodeID = __value;
            }

            internal void hor(global::System.Nullable<int> args)
            {
                page.unitChanged(args, quoteitemdata);
            }
            internal void hos(global::System.Nullable<global::System.Int32> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.UnitofMeasureID = __value;
            }

            internal void hot(global::mibetix.shared.ModelsEx.ReturnNewItem args)
            {
                page.createCalledMan(args, quoteitemdata);
            }
            internal void hou(global::System.Nullable<long> args, global::mibetix.shared.ModelsEx.MiniBrowseStock ministock)
            {
                page.onRowFilterInvChange(quoteitemdata, args, ministock, quoteitemdata.QuoteItemID);
            }
            internal void hov(global::System.String 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.StockName = __value;
            }

            internal void how(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.totalPrice = __value;
            }

            internal void hox(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.totalCost = __value;
            }

            internal void hoy(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.TotalAmountLeftRec = __value;
            }

            internal void hoz(global::System.Nullable<global::System.Boolean> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.GoodsFullyReceived = __value;
            }

            internal void hpa(global::System.Nullable<global::System.Int64> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.StockID = __value;
            }

            /// <summary>
            /// Same trace call as hnk, with a non-nullable long, so a selection cannot be empty on
            /// this path.
            /// </summary>
            internal void hpb(long args)
            {
                page.onRowFilterTraceChange(quoteitemdata, args, quoteitemdata.QuoteItemID);
            }
            internal void hpc(long 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.WhBinTraceableItemId = __value;
            }

            internal void hpd(global::System.Nullable<int> args)
            {
                page.taxChanged(args, quoteitemdata);
            }
            internal void hpe(global::System.Nullable<global::System.Int32> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.TaxCodeID = __value;
            }

            internal void hpf(global::System.Nullable<int> args)
            {
                page.unitChanged(args, quoteitemdata);
            }
            internal void hpg(global::System.Nullable<global::System.Int32> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.UnitofMeasureID = __value;
            }

            internal void hph(global::mibetix.shared.ModelsEx.ReturnNewItem args)
            {
                page.createCalledMan(args, quoteitemdata);
            }
            internal void hpi(global::System.Nullable<long> args, global::mibetix.shared.ModelsEx.MiniBrowseStock ministock)
            {
                page.onRowFilterInvChange(quoteitemdata, args, ministock, quoteitemdata.QuoteItemID);
            }
            internal void hpj(global::System.String 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.StockName = __value;
            }

            internal void hpk(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.totalPrice = __value;
            }

            internal void hpl(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.totalCost = __value;
            }

            internal void hpm(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.TotalAmountLeftRec = __value;
            }

            internal void hpn(global::System.Nullable<global::System.Boolean> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.GoodsFullyReceived = __value;
            }

            internal void hpo(global::System.Nullable<global::System.Int64> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.StockID = __value;
            }

            internal void hpp(global::System.Nullable<int> args)
            {
                page.taxChanged(args, quoteitemdata);
            }
            internal void hpq(global::System.Nullable<global::System.Int32> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.TaxCodeID = __value;
            }

            internal void hpr(global::System.Nullable<int> args)
            {
                page.unitChanged(args, quoteitemdata);
            }
            internal void hps(global::System.Nullable<global::System.Int32> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.UnitofMeasureID = __value;
            }

            internal void hpt(global::mibetix.shared.ModelsEx.ReturnNewItem args)
            {
                page.createCalledMan(args, quoteitemdata);
            }
            internal void hpu(global::System.Nullable<long> args, global::mibetix.shared.ModelsEx.MiniBrowseStock ministock)
            {
                page.onRowFilterInvChange(quoteitemdata, args, ministock, quoteitemdata.QuoteItemID);
            }
            internal void hpv(global::System.String 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.StockName = __value;
            }

            /// <summary>
            /// hpw is the only method in this class that writes Description. It stores the text
            /// unchanged, including null or empty strings.
            /// </summary>
            internal void hpw(global::System.String 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.Description = __value;
            }

            internal void hpx(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.totalPrice = __value;
            }

            internal void hpy(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.totalCost = __value;
            }

            internal void hpz(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.TotalAmountLeftRec = __value;
            }

            internal void hqa(global::System.Nullable<global::System.Boolean> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.GoodsFullyReceived = __value;
            }

            internal void hqb(global::System.Nullable<global::System.Int64> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.StockID = __value;
            }

            internal void hqc(global::System.Nullable<int> args)
            {
                page.taxChanged(args, quoteitemdata);
            }
            internal void hqd(global::System.Nullable<global::System.Int32> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.TaxCodeID = __value;
            }

            internal void hqe(global::System.Nullable<int> args)
            {
                page.unitChanged(args, quoteitemdata);
            }
            internal void hqf(global::System.Nullable<global::System.Int32> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.UnitofMeasureID = __value;
            }

            /// <summary>
            /// Quantity takes a non-nullable decimal, unlike the price and cost setters, so a
            /// binding through this setter cannot clear it. It always receives a number. hqh, hqi
            /// and hqj are identical.
            /// </summary>
            internal void hqg(global::System.Decimal 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.Quantity = __value;
            }

            internal void hqh(global::System.Decimal 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.Quantity = __value;
            }

            internal void hqi(global::System.Decimal 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.Quantity = __value;
            }

            internal void hqj(global::System.Decimal 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.Quantity = __value;
            }

            /// <summary>
            /// Calls page.discasmin with only the item and no event data, so the page has to work
            /// from the item's current values, such as Discount. hqm makes the same call.
            /// </summary>
            internal void hqk()
            {
                page.discasmin(quoteitemdata);
            }
            /// <summary>
            /// Stores the discount. A nullable decimal, so clearing the input sets Discount to
            /// null.
            /// </summary>
            internal void hql(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.Discount = __value;
            }

            internal void hqm()
            {
                page.discasmin(quoteitemdata);
            }
            internal void hqn(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.Discount = __value;
            }

            /// <summary>
            /// Stores the unit price, which may be null. hqp is identical.
            /// </summary>
            internal void hqo(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.Price = __value;
            }

            internal void hqp(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.Price = __value;
            }

            /// <summary>
            /// Stores the unit cost, which may be null. hqr is identical.
            /// </summary>
            internal void hqq(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.Cost = __value;
            }

            internal void hqr(global::System.Nullable<global::System.Decimal> 
#nullable restore
            __value)
#line default
            {
                quoteitemdata.Cost = __value;
            }

        }
        private sealed partial class afa
        {
            public global::mibetix.shared.ModelsCore.QuickStockSelection currentData;
            /// <summary>
            /// Link to the per-item closure. Its page gives access to the page-level renameFields
            /// and regionalVocab values cascaded below.
            /// </summary>
            public mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages.JobsPartsPage.aez hqs;
            /// <summary>
            /// These Func fields hold mouse handlers that return a Task, so the event system can
            /// await them. hqx and hqy below take the same MouseEventArgs but return nothing.
            /// </summary>
            public global::System.Func<Microsoft.AspNetCore.Components.Web.MouseEventArgs, System.Threading.Tasks.Task> hqt;
            public global::System.Func<Microsoft.AspNetCore.Components.Web.MouseEventArgs, System.Threading.Tasks.Task> hqu;
            /// <summary>
            /// A RenderFragment is a delegate that writes content into a RenderTreeBuilder when
            /// invoked. It adds nothing to the page until something renders it.
            /// </summary>
            public global::Microsoft.AspNetCore.Components.RenderFragment hqv;
            public global::Microsoft.AspNetCore.Components.RenderFragment hqw;
            public global::System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs> hqx;
            public global::System.Action<Microsoft.AspNetCore.Components.Web.MouseEventArgs> hqy;
            public global::Microsoft.AspNetCore.Components.RenderFragment hqz;
            /// <summary>
            /// Parameterless Action fields, for callbacks that need no event data.
            /// </summary>
            public global::System.Action hra;
            public global::System.Action hrb;
            public global::System.Action hrc;

            /// <summary>
            /// Opens a cascading value named renameFields that carries hqs.page.renameFields, and
            /// renders hre as its child content. Everything hre emits, including the regionalVocab
            /// cascade, can receive renameFields. The value is read afresh each time hrd runs.
            /// Blazor diffs frames by the sequence numbers 211 to 214, so these numbers must stay
            /// fixed for this call site.
            /// </summary>
            internal void hrd(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder4)
            {
                __Blazor.mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages.JobsPartsPage.TypeInference.CreateCascadingValue_11(__builder4, 211, 212, 
#nullable restore
hqs.page.renameFields

#line default
#line hidden
#nullable disable
                , 213, "renameFields", 214, (global::Microsoft.AspNetCore.Components.RenderFragment)(
#nullable restore
hre

#line default
#line hidden
#nullable disable
                ));
            }

            /// <summary>
            /// Runs inside hrd's cascade, so renameFields is the outer value and regionalVocab the
            /// inner one. hrf is rendered as child content and sees both. Its sequence numbers, 215
            /// to 218, follow on from hrd's 211 to 214.
            /// </summary>
            internal void hre(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder5)
            {
                __Blazor.mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages.JobsPartsPage.TypeInference.CreateCascadingValue_12(__builder5, 215, 216, 
#nullable restore
hqs.page.regionalVocab

#line default
#line hidden
#nullable disable
                , 217, "regionalVocab", 218, (global::Microsoft.AspNetCore.Components.RenderFragment)(
#nullable restore
hrf

#line default
#line hidden
#nullable disable
                ));
            }

        }
    }
}
#pragma warning restore 1591
