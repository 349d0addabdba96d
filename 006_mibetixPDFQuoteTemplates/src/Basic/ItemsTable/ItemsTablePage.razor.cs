/*
 * Renders the items table of a PDF quote template and passes order, invoice or job data down to
 * its child item, header, sub-header and change-order header components. Callers use setOrder or
 * setInvoice, which store the data on tps and the category lists on the page, re-render, then push
 * the same data to the children. In design or content mode only the three directly referenced
 * children are updated; otherwise every component held in the four dictionaries is updated, with
 * the groups running concurrently. setColorScheme applies font settings through JS interop, and
 * setColorSchemeSubs passes the color scheme on to the referenced children. Disposal clears the
 * dictionaries and disposes the object reference.
 */
namespace mibetix.PDFQuoteTemplates.Basic.ItemsTable;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.JSInterop;
using mibetix.shared.Extensions;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components;
using System.Collections.ObjectModel;

[Route("/PDFQuoteTemplates/ItemsTablePage")]
public partial class ItemsTablePage : PDFBase, IAsyncDisposable, IDisposable

{
    /// <summary>
    /// Created once on the first render so JavaScript can hold a handle to this page; it stays null
    /// until then.
    /// </summary>
    DotNetObjectReference<ItemsTablePage> ObjectReference;
    [Parameter]
    public string Logo { get; set; } = "Dear Jack";

    [Parameter]
    public bool? inDesign { get; set; } = false;

    [Parameter]
    public bool? inContent { get; set; } = false;

    [Parameter]
    public string Description { get; set; } = "Description text";



    /// <summary>
    /// Single child references used in design or content mode; each may be null, so every use
    /// checks it first.
    /// </summary>
    public ItemEstimateItem itemEstimateItem; public ItemSubHeader itemSubHeader;  public ItemHeader itemHeader;

    /// <summary>
    /// Child components keyed by long, updated in bulk by the do*Components methods when not in
    /// design or content mode.
    /// </summary>
    Dictionary<long, ItemEstimateItem> myItemsComponents = new Dictionary<long, ItemEstimateItem>();

    Dictionary<long, ItemSubHeader> myItemSubHeaderComponents = new Dictionary<long, ItemSubHeader>();

    Dictionary<long, ItemHeader> myItemHeaderComponents = new Dictionary<long, ItemHeader>();

    Dictionary<long, ItemChangeOrderHeader> itemChangeOrderHeaderComponents = new Dictionary<long, ItemChangeOrderHeader>();

    private TemplateJsInterop JS { get; set; }

    [Parameter]
    public Orders_Items_Cats cat { get; set; } = null;

    public IEnumerable<IGrouping<Orders_Items_Cats, Orders_Items>> groups;

    public List<Orders_Items_Cats> _ordercats { get; set; } = new List<Orders_Items_Cats>();

    public List<Invoices_Items_Cats> _invoicecats { get; set; } = new List<Invoices_Items_Cats>();

    public List<Change_Orders_Cats> _changecats { get; set; } = new List<Change_Orders_Cats>();


    [Parameter]
    public string titleTextCol { get; set; } = null;

    /// <summary>
    /// Holds the page's quick estimate selections.
    /// </summary>
    private ObservableCollection<QuickEstimateItemSelection> itms = new ObservableCollection<QuickEstimateItemSelection>();


    [Inject]
    private IJSRuntime JsRuntime { get; set; }
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Later renders skip this, so only one reference is created per page instance.
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);
        }
    }

    protected async override Task OnInitializedAsync()
    {

    }

    

    /// <summary>
    /// Iterates over a ToList snapshot, so each child can await without the loop enumerating the
    /// live dictionary. Invoice data is sent only when tps.invoice is non-null and tps.isInvoice is
    /// true; in every other case the order is sent, even if it is null.
    /// </summary>
    public async Task doComponents()
    {
        if(myItemsComponents != null)
        {
            foreach (var s in myItemsComponents.ToList())
            {
                if(tps.invoice != null && tps.isInvoice == true)
                {
                    await s.Value.setInvoice(tps.invoice);
                }
                else
                {
                    await s.Value.setOrder(tps.order);
                }


            }
        }
    }

    public async Task doSubHeadComponents()
    {
        if (myItemSubHeaderComponents != null)
        {
            foreach (var s in myItemSubHeaderComponents.ToList())
            {
                if (tps.invoice != null && tps.isInvoice == true)
                {
                    await s.Value.setInvoice(tps.invoice);
                }
                else
                {
                    await s.Value.setOrder(tps.order);
                }


            }
        }
    }

    /// <summary>
    /// Updates both header dictionaries one after the other, using the same invoice-or-order rule
    /// as doComponents.
    /// </summary>
    public async Task doHeadComponents()
    {
        if (myItemHeaderComponents != null)
        {
            foreach (var x in myItemHeaderComponents.ToList())
            {
                if (tps.invoice != null && tps.isInvoice == true)
                {
                    await x.Value.setInvoice(tps.invoice);
                }
                else
                {
                    await x.Value.setOrder(tps.order);
                }


            }
        }

        if (itemChangeOrderHeaderComponents != null)
        {
            foreach (var x in itemChangeOrderHeaderComponents.ToList())
            {
                if (tps.invoice != null && tps.isInvoice == true)
                {
                    await x.Value.setInvoice(tps.invoice);
                }
                else
                {
                    await x.Value.setOrder(tps.order);
                }


            }
        }

    }

    /// <summary>
    /// Always returns true. StateHasChanged runs before the children are updated, so the table
    /// re-renders with the new categories before the children receive the order.
    /// </summary>
    public async Task<Boolean> setOrder(MiniOrder oo, List<Orders_Items_Cats> cats)
    {
        this.tps.order = oo;

        _ordercats = cats;

        StateHasChanged();

        // The nullable flags count only when they are exactly true: for example, inDesign null
        // with inContent true takes the design branch, while null with false takes the dictionary
        // branch.
        if(inDesign == true || inContent == true)
        {
            if (itemEstimateItem != null)
            {
                await itemEstimateItem.setOrder(tps.order);
            }
            if(itemSubHeader != null)
            {
                await itemSubHeader.setOrder(tps.order);
            }

            if(itemHeader != null)
            {
                await itemHeader.setOrder(tps.order);
            }
        }
        else
        {
            // All three tasks start before any is awaited, so the three dictionary groups are
            // updated concurrently.
            var ee = doComponents();
            var xx = doSubHeadComponents();
            var gg = doHeadComponents();
            await Task.WhenAll(ee, xx, gg);

        }

        return true;
    }

    /// <summary>
    /// Follows the same steps as setOrder, and also stores the change-order categories.
    /// </summary>
    public async Task<Boolean> setInvoice(MiniInvoice oo, List<Invoices_Items_Cats> cats, List<Change_Orders_Cats> changecats)
    {
        this.tps.invoice = oo;

        _invoicecats = cats;
        _changecats = changecats;

        StateHasChanged();

       
        if (inDesign == true || inContent == true)
        {
            if (itemEstimateItem != null)
            {
                await itemEstimateItem.setInvoice(tps.invoice);
            }
            if (itemSubHeader != null)
            {
                await itemSubHeader.setInvoice(tps.invoice);
            }

            if (itemHeader != null)
            {
                await itemHeader.setInvoice(tps.invoice);
            }
        }
        else
        {
            var ee = doComponents();
            var xx = doSubHeadComponents();
            var gg = doHeadComponents();
            await Task.WhenAll(ee, xx, gg);

        }

        return true;
    }

    /// <summary>
    /// Only the estimate item child receives the job; the header children are not updated.
    /// </summary>
    public async Task<Boolean> setJob(Activities_Items jj)
    {
        this.tps.job = jj;

        if (this.itemEstimateItem != null)
        {
            await itemEstimateItem.setJob(tps.job);
        }

        return true;
    }

    protected override Task OnParametersSetAsync()
    {
        return base.OnParametersSetAsync();
    }

   

    /// <summary>
    /// A new interop wrapper is created on each call, replacing any earlier one. The font style is
    /// applied before the font size, both to the titleTextCol target.
    /// </summary>
    public async Task setColorScheme()
    {
        this.JS = new TemplateJsInterop(this.JsRuntime);

        await this.JS.changeFont(this.tps.fontStyle, this.titleTextCol);
        await this.JS.changeFontSize(tps.fontSize, titleTextCol);
    }

    /// <summary>
    /// Each referenced child that is set applies its own color scheme, one after another.
    /// </summary>
    public async Task setColorSchemeSubs()
    {
        if (itemEstimateItem != null)
        {
            await itemEstimateItem.setColorScheme();
        }

        if (itemSubHeader != null)
        {
            await itemSubHeader.setColorScheme();
        }

        if (itemHeader != null)
        {
            await itemHeader.setColorScheme();
        }
    }

    public async void DisposeOld()
    {
        if(ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Disposes the interop wrapper only if setColorScheme has created one, then clears all four
    /// dictionaries and disposes the object reference.
    /// </summary>
    public async ValueTask DisposeAsync()
    {

        if (JS != null)
        {
            await this.JS.DisposeAsync();
        }
        this.myItemsComponents.Clear();
        this.myItemHeaderComponents.Clear();
        this.itemChangeOrderHeaderComponents.Clear();
        this.myItemSubHeaderComponents.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Does the same cleanup as DisposeAsync, except for disposing the interop wrapper.
    /// </summary>
    public async void Dispose()
    {
        this.myItemsComponents.Clear();
        this.myItemHeaderComponents.Clear();
        this.myItemSubHeaderComponents.Clear();
        this.itemChangeOrderHeaderComponents.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
}
