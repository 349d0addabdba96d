/*
 * Declares disposal and the state fields for the jobs details page. Both disposal methods run the
 * same steps: they empty the drop-down item lists and the lookup collections for nominal codes,
 * tax codes, categories, regions, departments and contact methods, then dispose ObjectReference
 * when it is set. A second disposal finds the collections already empty. The other fields hold
 * toast texts, HTML attributes for inputs, a CSS selector string and a preset accordion row of
 * zero totals.
 */
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Popups;
using System.Globalization;
using Accelist.FluentValidation.Blazor;
using Syncfusion.Blazor.Grids;
using System.Runtime.InteropServices.ComTypes;
using Microsoft.AspNetCore.Http;
using Blazored.LocalStorage;
using mibetix.shared.ModelsEx;
using Action = System.Action;
using Timer = System.Timers.Timer;
using Tewr.Blazor.FileReader;
using Syncfusion.Blazor.Calendars;
using mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Security.Cryptography;
using System.Net.NetworkInformation;

namespace mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;

public partial class JobsDetailsPage : JobsBase , IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Clears every collection first, then releases ObjectReference; the null check skips the
    /// release when no reference was ever assigned.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        MoreItems.Clear();
        _nominalCodes.Clear();
        _taxCodesP.Clear();
        _taxCodes.Clear();
        _allTaxCodes.Clear();
        _cats.Clear();
        _regions.Clear();
        _departments.Clear();
        _defaultContactPhoneMethods.Clear();
        _defaultContactEmailMethods.Clear();
        ActionItems.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Runs the same steps as DisposeAsync, so either path leaves the page in the same emptied
    /// state.
    /// </summary>
    public async void Dispose()
    {
        MoreItems.Clear();
        _nominalCodes.Clear();
        _taxCodesP.Clear();
        _taxCodes.Clear();
        _allTaxCodes.Clear();
        _cats.Clear();
        _regions.Clear();
        _departments.Clear();
        _defaultContactPhoneMethods.Clear();
        _defaultContactEmailMethods.Clear();
        ActionItems.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Maps attribute names to values for an input element: autocorrect and spellcheck are switched
    /// off, and autocomplete is set to new-password, which browsers read as a request not to fill
    /// in saved credentials.
    /// </summary>
    Dictionary<string, object> HtmlAttribute = new Dictionary<string, object>()
    {
        {"class", "tooltip_style"},
        {"autocorrect", "off" },
        {"spellcheck", "false" },
        {"autocomplete", "new-password" }
    };

    /// <summary>
    /// Texts for toast notifications; the two error messages start out identical.
    /// </summary>
    string ToastContent { get; set; }="Succesfully Saved";
    string ToastContentE { get; set; } = "Error Saving";
    string ToastContentEA { get; set; } = "Error Saving";

    /// <summary>
    /// The ActionItems
    /// </summary>
   public List<DropDownMenuItem> ActionItems = new();
   public List<DropDownMenuItem> MoreItems = new();

    public Boolean Checked { get; set; } = true;

    /// <summary>
    /// CSS id selector string, where the leading # marks an element id.
    /// </summary>
    string target { get; set; } = "#containerSpin";
    
    public ObservableCollection<NominalCodes> _nominalCodes { get; set; } = new ObservableCollection<NominalCodes>();
    public ObservableCollection<MiniTaxCodes> _taxCodesP { get; set; } = new ObservableCollection<MiniTaxCodes>();
    public ObservableCollection<MiniTaxCodes> _taxCodes { get; set; } = new ObservableCollection<MiniTaxCodes>();
    public ObservableCollection<MiniTaxCodes> _allTaxCodes { get; set; } = new ObservableCollection<MiniTaxCodes>();
    public ObservableCollection<StockCategory> _cats { get; set; } = new ObservableCollection<StockCategory>();
    public ObservableCollection<Regions> _regions { get; set; } = new ObservableCollection<Regions>();
    public ObservableCollection<Departments> _departments { get; set; } = new ObservableCollection<Departments>();
    public ObservableCollection<DefaultContactsPhoneMethods> _defaultContactPhoneMethods { get; set; } =
        new ObservableCollection<DefaultContactsPhoneMethods>();
    public ObservableCollection<DefaultContactsEmailMethods> _defaultContactEmailMethods { get; set; } =
        new ObservableCollection<DefaultContactsEmailMethods>();
    public string defVal = "";
    public string nameOfString = "";
    public List<MiniCustomer> Manufacturers { get; set; } = new List<MiniCustomer>();
    public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();

    /// <summary>
    /// Pairs a nullable hierarchy definition id with its display name.
    /// </summary>
    public class HierarchySelectTemp
    {
        public int? HierarchyDefinitionID { get; set; }
        public string Name { get; set; }
    }

    public Customers selectedCont { get; set; } = new Customers();
    /// <summary>
    /// Both pairs start as empty strings even though their types allow null.
    /// </summary>
    string? invCVal = "";
    string? invClass = "";

    string? progClass = "";
    string? progCVal = "";

    /// <summary>
    /// Holds the totals as preformatted strings rather than numbers, so each value must be
    /// formatted before it is stored here.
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

    /// <summary>
    /// Starts with a single row, accId 1. Its money fields are zero formatted as currency with two
    /// decimals in the current culture, so under en-US each reads $0.00, while markup is the bare
    /// string 0.
    /// </summary>
    List<AccordionData> AccordionItems = new()
    {
        new (){ 
         accId =1,
         totalLabor = 0.ToString("C2", CultureInfo.CurrentCulture), 
         totalParts= 0.ToString("C2", CultureInfo.CurrentCulture), 
         markup = "0", 
         grossPrice= 0.ToString("C2", CultureInfo.CurrentCulture), 
         tax = 0.ToString("C2", CultureInfo.CurrentCulture), 
         netPrice = 0.ToString("C2",CultureInfo.CurrentCulture), 
         totalProfit = 0.ToString("C2",CultureInfo.CurrentCulture)}
    };
    /// <summary>
    /// Starts true, marking the page as not yet loaded.
    /// </summary>
    public Boolean notloaded { get; set; } = true;
}
