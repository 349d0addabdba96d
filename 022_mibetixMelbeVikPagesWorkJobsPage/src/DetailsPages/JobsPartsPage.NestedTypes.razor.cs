using System.Net.Http.Json;
using System.Text.Json;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using mibetix.Administration;
using mibetix.shared;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.MelbeVik.Pages.Inventory.InventoryPages;



namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;

public partial class JobsPartsPage
{
    // The fields below repeat the declarations of JobsPartsPage.razor.cs/.SaveAndLoad/.TotalsAndNewLines; they are built there, once.
#if false
    [Parameter] public ProfileData? profileData { get; set; }

    [CascadingParameter] private List<RegionalVocab>? regionalVocab { get; set; }

    [Parameter] public Action<bool>? additionalDetailsCreated { get; set; }

    /// <summary>
    /// Defaults to an empty list, so it is null only when a parent explicitly binds null.
    /// </summary>
    [Parameter] public List<Companies_LayoutInfo>? currentStockCompanyLayoutInfo { get; set; } = [];

    /// <summary>
    /// The null! only silences the nullable warning. The field stays null until it is assigned, so
    /// nothing may use it before then. The same holds for the other null! fields here.
    /// </summary>
    private StockDropDownListField stockDropDownListField { get; set; } = null!;

    [Parameter] public Action<bool>? contactCreated { get; set; }

    [Parameter] public Action<bool>? dialogClosed { get; set; }

    [Parameter] public Activities_Items? PageData { get; set; }

    private StockAssetTraceDropDownListField stockAssetTraceDropDownListField { get; set; } = null!;
    /// <summary>
    /// The selling, tax and cost totals are kept as strings, so they hold display text rather than
    /// numbers. Any arithmetic on them needs parsing first.
    /// </summary>
    public string? SellingTotal { get; set; }
    public string? TaxTotal { get; set; }
    public string? CostTotal { get; set; }

    public ConfirmItmDelDialog? ConfirmDialogsItm;
    private InventoryCreate? invCreateDialog;

    private DropDownListField<MiniTaxCodes>? TaxCodeDD;
    private InventoryDetails? InvDetailsDialog;

    [Parameter]
    public Stock? selectedCont { get; set; }
#endif


    public class State
    {
        public string? StateName { get; set; }

        public string? CountryId { get; set; }

        public string? StateId { get; set; }
    }

    public class Countries
    {
        public string? CountryName { get; set; }

        public string? CountryId { get; set; }
    }

    public class HierarchySelectTemp
    {
        public int? HierarchyDefinitionID { get; set; }

        /// <summary>
        /// The null! here means a new instance starts with a null Name despite the non-nullable
        /// type.
        /// </summary>
        public string Name { get; set; } = null!;
    }

#if false
    /// <summary>
    /// This holds QuickStockSelection as both the item type and the value type, so the selected
    /// values are the items themselves.
    /// </summary>
    private SfListBox<QuickStockSelection, QuickStockSelection> QuoteItemsGrid = null!;

    private ViewImageDialog? imageLarger;

    private JobPartsDetailsPage? jobPartsDetailsPage;
    private JobInstallPartDetailsPage? jobInstallPartDetailsPage;

    private DropDownListField<MiniUOM>? invUnits;

    UnitsDDDialog<UnitOfMeasure> unitsDDDialog = null!;

    private SfSpinner SpinnerObj = null!;
#endif
}
