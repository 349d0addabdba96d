/*
 * Blazor component at /PDFQuoteTemplates/ItemSummaryTotals that shows preformatted summary totals
 * for a quote PDF and applies font settings to title elements through JS interop. setOrder,
 * setInvoice and setJob store a record on the shared tps object, then call setColorScheme.
 * setColorScheme builds a TemplateJsInterop and sends tps.fontStyle and tps.fontSize for each of
 * eight title values. A DotNetObjectReference is created on first render, and the dispose methods
 * release it and the interop wrapper.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using System.Dynamic;
using System.Text.Json;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Activities_Items = mibetix.shared.ModelsCore.Activities_Items;

namespace mibetix.PDFQuoteTemplates.Basic.ItemsTable;

[Route("/PDFQuoteTemplates/ItemSummaryTotals")]
public partial class ItemSummaryTotals : PDFBase, IDisposable, IAsyncDisposable
{
    #region Paramters
   
    /// <summary>
    /// Only titleTextCol is a component parameter; titleTextCol2 through titleTextCol8 have no
    /// [Parameter] attribute, so only code can set them.
    /// </summary>
    [Parameter]
    public string titleTextCol { get; set; }
    public decimal markupvalue { get; set; }
    public string titleTextCol2 { get; set; }
    public string titleTextCol3 { get; set; }
    public string titleTextCol4 { get; set; }
    public string titleTextCol5 { get; set; }
    public string titleTextCol6 { get; set; }
    public string titleTextCol7 { get; set; }
    public string titleTextCol8 { get; set; }

    /// <summary>
    /// Totals are display strings, not numbers, and each stays "$0" until the parent passes a
    /// value.
    /// </summary>
    [Parameter] public string subTotal { get; set; } = "$0";

    [Parameter] public string paidTotal { get; set; } = "Needs Imp";

    [Parameter] public string Markup { get; set; } = "$0";

    [Parameter] public string Discount { get; set; } = "$0";

    [Parameter] public string Tax { get; set; } = "$0";
    
    [Parameter] public string totalinc { get; set; } = "$0";

    #endregion
    #region Services

    [Inject] IJSRuntime JsRuntime { get; set; }

    #endregion
    #region JsInterface

    /// <summary>
    /// Created once on the first render and released by Dispose or DisposeAsync.
    /// </summary>
    private DotNetObjectReference<ItemSummaryTotals> ObjectReference;
    private TemplateJsInterop JS { get; set; }

    #endregion
   
    #region Live updates
    /// <summary>
    /// Only the first render creates the reference, so later renders reuse it.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender == true)
        {
            ObjectReference = DotNetObjectReference.Create(this);
        }
    }

    #endregion
    #region Configuration Methods
  
    protected override async Task OnInitializedAsync()
    {
        
       
    }

    protected override  Task OnParametersSetAsync()
    {
     

        return base.OnParametersSetAsync();
    }
   
    #endregion
    #region Methods

    public async Task setColorScheme()
    {
        // The wrapper is rebuilt on each call and kept in JS so DisposeAsync can release it.
        JS = new TemplateJsInterop(JsRuntime);
        // Each title value is the target of one call, and all eight get the same tps.fontStyle.
        await JS.changeFont(tps.fontStyle, titleTextCol);
        await JS.changeFont(tps.fontStyle, titleTextCol2);
        await JS.changeFont(tps.fontStyle, titleTextCol3);
        await JS.changeFont(tps.fontStyle, titleTextCol4);
        await JS.changeFont(tps.fontStyle, titleTextCol5);
        await JS.changeFont(tps.fontStyle, titleTextCol6);
        await JS.changeFont(tps.fontStyle, titleTextCol7);
        await JS.changeFont(tps.fontStyle, titleTextCol8);
        await JS.changeFontSize(tps.fontSize, titleTextCol);
        await JS.changeFontSize(tps.fontSize, titleTextCol2);
        await JS.changeFontSize(tps.fontSize, titleTextCol3);
        await JS.changeFontSize(tps.fontSize, titleTextCol4);
        await JS.changeFontSize(tps.fontSize, titleTextCol5);
        await JS.changeFontSize(tps.fontSize, titleTextCol6);
        await JS.changeFontSize(tps.fontSize, titleTextCol7);
        // The eighth title gets the size plus 2, so a fontSize of 12 gives 14.
        await JS.changeFontSize(tps.fontSize + 2, titleTextCol8);
    }

    /// <summary>
    /// setOrder, setInvoice and setJob each store their record on tps before fonts are reapplied,
    /// and each returns true once the interop calls finish.
    /// </summary>
    public async Task<bool> setOrder(MiniOrder oo)
    {
        tps.order = oo;
        await setColorScheme();
        return true;
    }

    public async Task<bool> setInvoice(MiniInvoice oo)
    {
        tps.invoice = oo;
        await setColorScheme();
        return true;
    }

    public async Task<bool> setJob(Activities_Items jj)
    {
        tps.job = jj;
        await setColorScheme();
        return true;
    }

    

   
    #endregion

    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
        

    }

    /// <summary>
    /// The interop wrapper is released before the object reference. Either may be null if
    /// setColorScheme never ran or the component never rendered.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (JS != null)
        {
            await JS.DisposeAsync();
        }
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Releases only the object reference and leaves the interop wrapper to DisposeAsync.
    /// </summary>
    public async void Dispose()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
   
}
