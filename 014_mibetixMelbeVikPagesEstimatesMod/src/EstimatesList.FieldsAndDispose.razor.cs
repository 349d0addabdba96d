/*
 * Holds the page state for the estimates list component and its two teardown paths. The state
 * covers lookup collections (regions, types, stages, lead sources and statuses, potential
 * statuses, hierarchy definitions, users), menu item lists, paging and search settings, and a date
 * range. DisposeAsync and Dispose clear the same collections and release ObjectReference last.
 * Only the async path disposes JSscreen, and it awaits guideNot.DisposeAsync where Dispose calls
 * guideNot.Dispose synchronously.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using mibetix.Global;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.TakeOffs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Path = System.IO.Path;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Notifications;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages;

public partial class EstimatesList : ComponentBase, IDisposable, IAsyncDisposable
{
    private string modName = "Orders";
    private string ToastContent { get; set; } = "Succesfully restored selected items";
    private string ToastContent2 { get; set; } = "Failed to restore selected items";
    public string totTool { get; set; } = "Shows the totals column data - slower to run";
    /// <summary>
    /// ObservableCollection raises a CollectionChanged Reset event when Clear runs, so clearing
    /// these during disposal notifies any handler still attached.
    /// </summary>
    public ObservableCollection<MiniRegion> _regions { get; set; } = new ObservableCollection<MiniRegion>();
    public ObservableCollection<QType> _types { get; set; } = new ObservableCollection<QType>();
    public ObservableCollection<MiniStage> _stages { get; set; } = new ObservableCollection<MiniStage>();
    public ObservableCollection<LeadSource> _leadsources { get; set; } = new ObservableCollection<LeadSource>();
    public ObservableCollection<LeadStatus> _leadstatuses { get; set; } = new ObservableCollection<LeadStatus>();

    public ObservableCollection<PotentialStatus> _potentialstatuses { get; set; } = new ObservableCollection<PotentialStatus>();
    public List<DropDownMenuItem> exportItems = new List<DropDownMenuItem>();
    public ObservableCollection<HierarchyDefinitions> _hierarchyDefs { get; set; } = new ObservableCollection<HierarchyDefinitions>();
    public ObservableCollection<MiniUser> UsersL { get; set; } = new ObservableCollection<MiniUser>();
    /// <summary>
    /// Both defaults are computed once when the component is constructed, not on each read.
    /// StartValue is one year before that moment and EndValue one day after it, giving a span of a
    /// year and a day that includes items dated on the construction day.
    /// </summary>
    public DateTime? StartValue { get; set; } = DateTime.Now.AddYears(-1);
    public DateTime? EndValue { get; set; } = DateTime.Now.AddDays(1);
    private int maxResults = 10;
    private string searchText = "";
    /// <summary>
    /// The parent can override this through the parameter; 997 is only the default.
    /// </summary>
    [Parameter] public double zindex { get; set; } = 997;
    private string target { get; set; } = "#container";
    public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();

    
    public List<DropDownMenuItem> batchItems = new List<DropDownMenuItem>();
    /// <summary>
    /// Five fixed row-count choices, each with ID equal to Text and stored as strings, so ID "15"
    /// is text rather than the number 15.
    /// </summary>
    private List<Filter> rowFilterData = new List<Filter>
    {
        new Filter { ID = "10", Text = "10" },
        new Filter { ID = "15", Text = "15" },
        new Filter { ID = "20", Text = "20" },
        new Filter { ID = "30", Text = "30" },
        new Filter { ID = "40", Text = "40" },
    };
    public List<Filter> quickViewData = new List<Filter> { };
    /// <summary>
    /// The Id values data1 to data4 also appear in DataColumn, so an Id is unique only within its
    /// own list.
    /// </summary>
    public List<ListData> Data = new List<ListData>
    {
        new ListData { Class = "data", Text = "Print", Id = "data1" },
        new ListData { Class = "data", Text = "Save As", Id = "data2" },
        new ListData { Class = "data", Text = "Update Folder", Id = "data3" },
        new ListData { Class = "data", Text = "Reply", Id = "data4" }
    };

    public List<ListData> DataColumn = new List<ListData>
    {
        new ListData { Class = "data", Text = "Column1", Id = "data1" },
        new ListData { Class = "data", Text = "Column2", Id = "data2" },
        new ListData { Class = "data", Text = "Column3", Id = "data3" },
        new ListData { Class = "data", Text = "Column4", Id = "data4" }
    };
    private string[] search = { "PostalName" };
    public List<renameFieldsDatasRet> allRenameFields = new List<renameFieldsDatasRet>();
    public List<renameFieldsDataRet> allRenameFieldsVis = new List<renameFieldsDataRet>();
    private bool shouldClose = true;
    /// <summary>
    /// Paging starts at 1, not 0.
    /// </summary>
    private int currentPage = 1;
    public List<int> pages = new List<int>();
    private bool butdis = true;
    
    public bool InitialRender = true;
    public bool IsExcelVisible { get; set; } = true;
    public bool IsPrintVisible { get; set; } = true;

    /// <summary>
    /// The method contains no await, so it finishes synchronously and only returns InitialRender to
    /// its starting value of true.
    /// </summary>
    public async void ResetInitialRender()
    {
        try
        {
            InitialRender = true;
        }
        catch
        {
        }
    }

    /// <summary>
    /// Unlike Filter, whose ID is a string, QType keys on an int.
    /// </summary>
    public class QType
    {
        public int ID { get; set; }
        public string Text { get; set; }
    }

    public class Filter
    {
        public string ID { get; set; }
        public string Text { get; set; }
    }

    public class ListData
    {
        public string Text { get; set; }
        public string Id { get; set; }
        public string Class { get; set; }
    }
    /// <summary>
    /// JSscreen is released first, then the collections are cleared, then guideNot is awaited.
    /// ObjectReference is disposed last. Every member is null-checked, so disposal still completes
    /// when initialisation never assigned some of them.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (JSscreen != null)
        {
            await JSscreen.DisposeAsync();
        }

        // The null-conditional makes each Clear a no-op for a null collection instead of a
        // NullReferenceException.
        GridData?.Clear();
        _hierarchyDefs?.Clear();
        selectedConts?.Clear();
        if (guideNot != null)
        {
            await guideNot.DisposeAsync();
        }

        currentCompanyLayoutInfo?.Clear();
        entityData?.Clear();
        quickViewData?.Clear();
        _regions?.Clear();
        _types?.Clear();
        _stages?.Clear();
        _leadsources?.Clear();
        _leadstatuses?.Clear();
        _potentialstatuses?.Clear();
        UsersL?.Clear();
        renameFields?.Clear();
        rowFilterData?.Clear();
        Data?.Clear();
        DataColumn?.Clear();
        regionalVocab?.Clear();
        batchItems?.Clear();
        ActionItems?.Clear();
        
        // ObjectReference is disposed only after all other cleanup has run.
        ObjectReference?.Dispose();
    }



    /// <summary>
    /// This path mirrors DisposeAsync but leaves JSscreen undisposed and disposes guideNot
    /// synchronously. With no await inside, the async void body runs to completion before
    /// returning.
    /// </summary>
    public async void Dispose()
    {
        GridData?.Clear();
        _hierarchyDefs?.Clear();
        selectedConts?.Clear();
        if (guideNot != null)
        {
            guideNot.Dispose();
        }

        currentCompanyLayoutInfo?.Clear();
        entityData?.Clear();
        quickViewData?.Clear();
        _regions?.Clear();
        _types?.Clear();
        _stages?.Clear();
        _leadsources?.Clear();
        _leadstatuses?.Clear();
        _potentialstatuses?.Clear();
        UsersL?.Clear();
        renameFields?.Clear();
        rowFilterData?.Clear();
        Data?.Clear();
        DataColumn?.Clear();
        regionalVocab?.Clear();
        batchItems?.Clear();
        ActionItems?.Clear();
        ObjectReference?.Dispose();
    }
}
