/*
 * Blazor page for an items table that passes an order, a job and font settings down to child item,
 * subheader and header components. setOrder stores the order and category list in tps and
 * re-renders. When inDesign or inContent is true, it then pushes tps.order to the three single
 * child fields. Otherwise it pushes tps.order concurrently to every component held in the three
 * keyed dictionaries. setColorScheme applies tps font style and size through a JS interop wrapper,
 * setColorSchemeSubs asks each child to do the same, and disposal clears the dictionaries and
 * releases the object reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using ItemEstimateItem = mibetix.PDFQuoteTemplates.Basic.ItemsTable.ItemEstimateItem;
using ItemHeader = mibetix.PDFQuoteTemplates.Basic.ItemsTable.ItemHeader;

namespace mibetix.PDFTemplates.Basic.ItemsTable;

[Route("/PDFTemplates/ItemsTablePage")]
public partial class ItemsTablePage : PDFBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Created once on the first render; both Dispose and DisposeAsync release it when set.
    /// </summary>
    private DotNetObjectReference<ItemsTablePage> ObjectReference;
    private TemplateJsInterop JS { get; set; }


    /// <summary>
    /// Single child references used by setOrder only in design or content mode; setJob and
    /// setColorSchemeSubs call them whenever they are non-null.
    /// </summary>
    public ItemEstimateItem itemEstimateItem;
    public ItemSubHeader itemSubHeader;
    public ItemHeader itemHeader;


    [Parameter] public string Logo { get; set; } = "Dear Sam";
    [Parameter] public bool? inDesign { get; set; } = false;
    [Parameter] public bool? inContent { get; set; } = false;

    [Parameter] public string Description { get; set; } = "Description text";

    [Parameter]
    public mibetix.shared.ModelsCore.Orders_Items_Cats cat { get; set; }

    [Parameter]
    public string titleTextCol { get; set; }

    [Inject] private IJSRuntime JsRuntime { get; set; }


    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);
        }
    }

    /// <summary>
    /// Keyed child components updated by setOrder outside design and content mode; all three
    /// dictionaries are cleared on disposal.
    /// </summary>
    private Dictionary<long, ItemEstimateItem> myItemsComponents = new();
    private Dictionary<long, ItemSubHeader> myItemSubHeaderComponents = new();
    private Dictionary<long, ItemHeader> myItemHeaderComponents = new();


    public IEnumerable<IGrouping<Orders_Items_Cats, Orders_Items>> groups;
    public List<Orders_Items_Cats> _ordercats { get; set; } = new();

    protected override async Task OnInitializedAsync()
    {
    }

    /// <summary>
    /// Awaits each item's setOrder in turn, so updates within this dictionary are sequential while
    /// it runs alongside the two sibling methods.
    /// </summary>
    public async Task doComponents()
    {
        if (myItemsComponents != null)
            foreach (var s in myItemsComponents)
            {
                await s.Value.setOrder(tps.order);
            }
    }

    public async Task doSubHeadComponents()
    {
        if (myItemSubHeaderComponents != null)
            foreach (var s in myItemSubHeaderComponents)
            {
                await s.Value.setOrder(tps.order);
            }
    }

    public async Task doHeadComponents()
    {
        if (myItemHeaderComponents != null)
            foreach (var s in myItemHeaderComponents)
            {
                await s.Value.setOrder(tps.order);
            }
    }

    public async Task<bool> setOrder(MiniOrder oo, List<Orders_Items_Cats> cats)

    {
        // The order is stored before StateHasChanged so the re-render and the child calls below
        // read the same tps.order.
        tps.order = oo;
        _ordercats = cats;
        StateHasChanged();

        // The flags are nullable, so only an explicit true selects this branch; null or false
        // takes the dictionary path.
        if (inDesign == true || inContent == true)
        {

            if (itemEstimateItem != null)
                await itemEstimateItem.setOrder(tps.order);
            if (itemSubHeader != null)
                await itemSubHeader.setOrder(tps.order);
            if (itemHeader != null)
                await itemHeader.setOrder(tps.order);
        }
        else
        {
            // Started without awaiting so the three dictionaries are walked together; WhenAll
            // waits for all three, and an exception from any surfaces here.
            Task ee = doComponents();
            Task ff = doSubHeadComponents();
            Task gg = doHeadComponents();

            await Task.WhenAll(ee, ff, gg);
        }

        // Returns true once the children are updated; failures propagate as exceptions instead of
        // false.
        return true;
    }


    public async Task<bool> setJob(Activities_Items jj)

    {
        // Only the estimate item child receives the job; the subheader and header children do not.
        tps.job = jj;
        if (itemEstimateItem != null)
            await itemEstimateItem.setJob(tps.job);
        return true;
    }

    protected override Task OnParametersSetAsync()
    {
        return base.OnParametersSetAsync();
    }



    public async Task setColorScheme()
    {
        // A new interop wrapper is built on every call; DisposeAsync disposes whichever one JS
        // holds at that time.
        JS = new TemplateJsInterop(JsRuntime);

        await JS.changeFont(tps.fontStyle, titleTextCol);

        await JS.changeFontSize(tps.fontSize, titleTextCol);
    }


    public async Task setColorSchemeSubs()
    {
        if (itemEstimateItem != null)
            await itemEstimateItem.setColorScheme();
        if (itemSubHeader != null)
            await itemSubHeader.setColorScheme();
        if (itemHeader != null)
            await itemHeader.setColorScheme();
    }

    public async void DisposeOld()
    {
        if (ObjectReference != null)
            ObjectReference?.Dispose();
    }

    public async ValueTask DisposeAsync()
    {
        // need to clean up the cache
        if (JS != null)
            await JS.DisposeAsync();

        // Runs after the interop wrapper is disposed, dropping the page's references to its child
        // components.
        myItemsComponents.Clear();
        myItemHeaderComponents.Clear();
        myItemSubHeaderComponents.Clear();

        if (ObjectReference != null)
            ObjectReference?.Dispose();
    }
    public async void Dispose()
    {
        // need to clean up the cache
        myItemsComponents.Clear();
        myItemHeaderComponents.Clear();
        myItemSubHeaderComponents.Clear();


        if (ObjectReference != null)
            ObjectReference?.Dispose();
    }
}
