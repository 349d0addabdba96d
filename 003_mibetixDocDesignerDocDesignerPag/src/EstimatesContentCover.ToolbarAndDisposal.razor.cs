/*
 * Holds the state a partial Blazor estimates cover component keeps for its rich text editor
 * toolbar, drop-down data, toast messages, color palette and selections, and releases part of it
 * on teardown. Lists and collections are created empty at construction, so markup and loaders can
 * bind to them without null checks. DisposeAsync releases the JavaScript references when they are
 * set and then clears the same collections that Dispose clears, so either path leaves those lists
 * empty. Dispose performs no JavaScript cleanup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.MiniEntities;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.SplitButtons;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;


namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages;


public partial class EstimatesContentCover : ComponentBase, IDisposable, IAsyncDisposable
{


    #region Properties
    #region Lists
    /// <summary>
    /// Toolbar layout for a Syncfusion rich text editor. The Separator entries split the commands
    /// into formatting, font, list, table and history groups. The final entry has no Command but a
    /// Name, which makes it a custom button identified as CBData.
    /// </summary>
    public List<ToolbarItemModel> Toolsb = new List<ToolbarItemModel>
{
    new ToolbarItemModel() { Command = ToolbarCommand.Bold },
    new ToolbarItemModel() { Command = ToolbarCommand.Italic },
    new ToolbarItemModel() { Command = ToolbarCommand.Underline },
    new ToolbarItemModel() { Command = ToolbarCommand.Separator },
    new ToolbarItemModel() { Command = ToolbarCommand.FontName },
    new ToolbarItemModel() { Command = ToolbarCommand.FontSize },
    new ToolbarItemModel() { Command = ToolbarCommand.Separator },
    new ToolbarItemModel() { Command = ToolbarCommand.OrderedList },
    new ToolbarItemModel() { Command = ToolbarCommand.UnorderedList},
    new ToolbarItemModel() { Command = ToolbarCommand.Separator },
    new ToolbarItemModel() { Command = ToolbarCommand.CreateTable },
    new ToolbarItemModel() { Command = ToolbarCommand.Separator },
    new ToolbarItemModel() { Command = ToolbarCommand.Undo },
    new ToolbarItemModel() { Command = ToolbarCommand.Redo },
    new ToolbarItemModel() { Name = "CBData", TooltipText = "Insert Data Merge" },
};
    public bool conSelected { get; set; } = true;
    public ObservableCollection<MiniOrderStatus> _Statuses { get; set; } = new ObservableCollection<MiniOrderStatus>();
    private string ToastContent { get; set; } = "Succesfully Saved";
    private string ToastContentC { get; set; } = "Copied to your clipboard";
    public ObservableCollection<TypeOfBillL> _billTypes { get; set; } = new ObservableCollection<TypeOfBillL>();
    private string ToastContentE { get; set; } = "Error Saving";
    public PageGen PageData { get; set; } = new PageGen();

    public List<MiniUser> UsersL { get; set; } = new List<MiniUser>();

    public List<MiniContract> ContractsL { get; set; } = new List<MiniContract>();
    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

    public bool Checked { get; set; } = true;
    private string target { get; set; } = "#containerSpin";

    public ObservableCollection<StockCategory> _cats { get; set; } = new ObservableCollection<StockCategory>();
    public string defVal = "";
    public string nameOfString = "";
    public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();
    public string AIsummary = "Auto Generate (AI)";
    public string AIdescription = "Auto Generate (AI)";
    #endregion
    #region Objects
    /// <summary>
    /// The default color is the first entry of the Custom palette below, so the picker opens on a
    /// color that the palette also shows.
    /// </summary>
    private string colorValue { get; set; } = "#bdbdbd";
    private string fontValue { get; set; } = "Arial";
    /// <summary>
    /// A single palette named Custom with eighteen hex colors; the dictionary key is the palette
    /// name.
    /// </summary>
    private Dictionary<string, string[]> circlePaletteColors = new Dictionary<string, string[]>
{
{ "Custom", new string[] { "#bdbdbd", "#636363", "#000000", "#a6bddb", "#7889a1","#48565f","#79BD58", "#0e909a", "#202e5a", "#96bc2d", "#2a651d", "#004254", "#ff8c00", "#82001d", "#6b1438", "#f4749b", "#950069", "#542852" } }
};
    public string paperSize = "letter";
    public Customers_Contracts selectedContract { get; set; } = new Customers_Contracts();

    public List<Users_Skillsets> SkillDefs { get; set; } = new List<Users_Skillsets>();
    public List<FaultCodes> FaultsDefs { get; set; } = new List<FaultCodes>();



    #endregion
    #region Animals
    public class HierarchySelectTemp
    {
        /// <summary>
        /// Nullable, so a temporary selection can exist without a hierarchy definition assigned.
        /// </summary>
        public int? HierarchyDefinitionID { get; set; }
        public string Name { get; set; }
    }

    #endregion

    #endregion

    /// <summary>
    /// Awaits disposal of each JavaScript reference only when it is non-null. It then clears the
    /// user, action and bill-type collections and disposes ObjectReference if present. Clearing
    /// lists that are already empty does no harm if Dispose also runs.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (JSscreen != null)
        {
            await JSscreen.DisposeAsync();
        }
        if (JS != null)
        {

            if (JS != null)
            {
                await JS.DisposeAsync();
            }
        }
        UsersL.Clear();
        ActionItems.Clear();
        _billTypes.Clear();
        ObjectReference?.Dispose();
    }

    /// <summary>
    /// Synchronous path that clears the same three collections and disposes ObjectReference. It
    /// leaves the JavaScript references untouched, so those are released only through DisposeAsync.
    /// </summary>
    public void Dispose()
    {
        UsersL.Clear();
        ActionItems.Clear();
        _billTypes.Clear();
        ObjectReference?.Dispose();
    }
}
