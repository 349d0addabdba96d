/*
 * Holds the state for this part of the estimates design pane component, and tears it down when the
 * component is disposed. The fields cover lookup lists for dropdowns, and the file name, enabled
 * flag, upload id and print width for each image slot (logo, cover, back and two description
 * images). They also hold a colour-picker palette, font and paper defaults, and a set of static
 * status flags. Static members belong to the type, so every instance of the pane reads and writes
 * the same copy. Both disposal paths empty UsersL, ActionItems and _billTypes and dispose
 * ObjectReference. Only the async path also disposes JS.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.SplitButtons;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using mibetix.Global;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.MiniEntities;
using mibetix.UIComponents.Components;

namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages
{
    public partial class EstimatesDesignPane : ComponentBase, IAsyncDisposable, IDisposable
    {
        public bool desSelected { get; set; } = true;

        /// <summary>
        /// ObservableCollection raises change notifications when items are added or removed, so
        /// bound controls can update without a separate list reset.
        /// </summary>
        public ObservableCollection<MiniOrderStatus> _Statuses { get; set; } = new ObservableCollection<MiniOrderStatus>();
        private string ToastContent { get; set; } = "Succesfully Saved";
        public ObservableCollection<TypeOfBillL> _billTypes { get; set; } = new ObservableCollection<TypeOfBillL>();
        private string ToastContentE { get; set; } = "Error Saving";
        /// <summary>
        /// JS is disposed first and awaited before the collections are cleared and ObjectReference
        /// is disposed.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JS != null)
            {
                // Explicitly cleanup JS interop resources
                await JS.DisposeAsync();
            }

            // Clear collections and resources

            UsersL.Clear();
            ActionItems.Clear();
            _billTypes.Clear();

            // Dispose of the reference object to avoid memory leaks
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// This does the same clearing and ObjectReference disposal as DisposeAsync but leaves JS
        /// alone, and it awaits nothing.
        /// </summary>
        public async void Dispose()
        {

            // Clear collections and resources
            UsersL.Clear();
            ActionItems.Clear();
            _billTypes.Clear();

            // Dispose of the reference object to avoid memory leaks
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        public PageGen PageData { get; set; } = new PageGen();


        public List<MiniUser> UsersL { get; set; } = new List<MiniUser>();
        public List<MiniContract> ContractsL { get; set; } = new List<MiniContract>();

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        /// <summary>
        /// Each component instance gets five fresh random Guids when it is constructed, so no two
        /// instances share these ids.
        /// </summary>
        private System.Guid inputFileId = System.Guid.NewGuid();
        private System.Guid inputFileId2 = System.Guid.NewGuid();
        private System.Guid inputFileId3 = System.Guid.NewGuid();
        private System.Guid inputFileId4 = System.Guid.NewGuid();
        private System.Guid inputFileId5 = System.Guid.NewGuid();
        public bool Checked { get; set; } = true;
        private string target { get; set; } = "#containerSpin";
        public ObservableCollection<shared.ModelsCore.StockCategory> _cats { get; set; } = new ObservableCollection<shared.ModelsCore.StockCategory>();
        public string defVal = "";
        public string nameOfString = "";
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new();


        /// <summary>
        /// All five flags start true, and their suffixes match the five fileName fields below
        /// (none, Cov, Back, Desc, Desc2).
        /// </summary>
        private bool isdisab = true;
        private bool isdisabCov = true;
        private bool isdisabBack = true;
        private bool isdisabDesc = true;
        private bool isdisabDesc2 = true;
        public  string fileName = "";
        public  string fileNameCov = "";
        public  string fileNameBack = "";
        public  string fileNameDesc = "";
        public  string fileNameDesc2 = "";

        private double pointerValue = 1;
        private string colorValue { get; set; } = "#bdbdbd";
        private string fontValue { get; set; } = "Arial";
        /// <summary>
        /// The palette has a single "Custom" entry holding 18 hex colours, and colorValue's default
        /// "#bdbdbd" is the first of them.
        /// </summary>
        private Dictionary<string, string[]> circlePaletteColors = new Dictionary<string, string[]>{
        {"Custom",new string[]{  "#bdbdbd", "#636363", "#000000", "#a6bddb", "#7889a1", "#48565f", "#79BD58","#0e909a", "#202e5a", "#96bc2d", "#2a651d","#004254", "#ff8c00", "#82001d", "#6b1438","#f4749b","#950069", "#542852" } }
        };

        public string LogoImage = "";
        public string CoverImage = "";
        public string BackImage = "";
        public string DescImage = "";
        public string DescImage2 = "";
        public string paperSize = "letter";

        public Customers_Contracts selectedContract { get; set; } = new Customers_Contracts();

        public List<Users_Skillsets> SkillDefs { get; set; } = new();
        public List<FaultCodes> FaultsDefs { get; set; } = new();

        /// <summary>
        /// These flags are static, so a value set by one pane instance is visible to every other
        /// instance in the same process; all start false.
        /// </summary>
        static bool invstatus = false;
        static bool eststatus = false;
        static bool projstatus = false;
        static bool assstatus = false;
        static bool aistatus = false;
        static bool formsstatus = false;
        static bool psstatus = false;
        static bool tsstatus = false;
        static bool repstatus = false;
        static bool cpstatus = false;
        static bool omstatus = false;
        static bool sostatus = false;
        static bool contstatus = false;

        /// <summary>
        /// Both rate types are static and nullable, and stay null until some code assigns them.
        /// </summary>
        static int? charRateType = null;
        static int? costRateType = null;

        /// <summary>
        /// The widths are public static, so any code can change them for all instances; the logo
        /// defaults to 450 and every page variant to 910.
        /// </summary>
        public static long pagePrintWidth = 910;
        public static long pageLogoWidth = 450;
        public static long pagePrintWidthCover = 910;
        public static long pagePrintWidthBack = 910;
        public static long pagePrintWidthDesc = 910;
        public static long pagePrintWidthDesc2 = 910;

        /// <summary>
        /// Pairs a nullable hierarchy definition id with a display name, so an entry can carry a
        /// name without an id.
        /// </summary>
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }
    }
}
