/*
 * Releases the stock drop-down field's resources when the component is torn down, and declares the
 * state the rest of the partial class works on. DisposeAsync and Dispose follow the same order:
 * drop the MiniStock source, release the six guideNot handles, empty the five lookup collections,
 * then release ObjectReference. Only the async path first awaits JSscreen's disposal. Each step is
 * null-guarded, so teardown still completes when a handle was never created.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Syncfusion.Blazor.Navigations;
using Microsoft.JSInterop;
using System.Net.Http.Json;
using Blazored.LocalStorage;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.SplitButtons;
using mibetix.shared.ModelsEx;
using Accelist.FluentValidation.Blazor;
using Syncfusion.Blazor.RichTextEditor;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Grids;
using FileInfo = Syncfusion.Blazor.Inputs.FileInfo;
using System.Collections.ObjectModel;
using System.Text.Encodings.Web;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Data;
using Action = System.Action;
using Microsoft.AspNetCore.Http.Metadata;


namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    using RenameField = mibetix.shared.ModelsCore.RenameField;
    public partial class StockDropDownListField : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Defaults to true, so the field starts disabled unless the parent passes false.
        /// </summary>
        [Parameter] public bool Disabled { get; set; } = true;
        public bool canRenderBrowse { get; set; } = true;

        /// <summary>
        /// Awaits each handle's DisposeAsync in turn, so a handle is released only after the
        /// previous one has finished; an exception from any of them stops the remaining steps.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JSscreen != null) await JSscreen.DisposeAsync();

            // After this the property is null rather than empty, so code that reads DataSourceObs
            // after teardown must check for null.
            DataSourceObs = null;
            if (guideNot1 != null) await guideNot1.DisposeAsync();
            if (guideNot2 != null) await guideNot2.DisposeAsync();
            if (guideNot8 != null) await guideNot8.DisposeAsync();
            if (guideNotInv1 != null) await guideNotInv1.DisposeAsync();
            if (guideNotInv2 != null) await guideNotInv2.DisposeAsync();
            if (guideNotInv8 != null) await guideNotInv8.DisposeAsync();

            // Clearing keeps the collection objects but empties them, so anything still holding a
            // reference sees no items instead of a null.
            if (_Categories != null)
                _Categories.Clear();
            if (_StockListCategory != null)
                _StockListCategory.Clear();
            if (_StockListSubCategory != null)
                _StockListSubCategory.Clear();
            if (_StockPriceLists != null)
                _StockPriceLists.Clear();
            if (_stockSupPriceList != null)
                _stockSupPriceList.Clear();
            if (ObjectReference != null) ObjectReference?.Dispose();
        }

        /// <summary>
        /// Mirrors DisposeAsync with synchronous Dispose calls, in the same order, but leaves
        /// JSscreen untouched.
        /// </summary>
        public async void Dispose()
        {
            DataSourceObs = null;
            if (guideNot1 != null) guideNot1.Dispose();
            if (guideNot2 != null) guideNot2.Dispose();
            if (guideNot8 != null) guideNot8.Dispose();
            if (guideNotInv1 != null) guideNotInv1.Dispose();
            if (guideNotInv2 != null) guideNotInv2.Dispose();
            if (guideNotInv8 != null) guideNotInv8.Dispose();

            if (_Categories != null)
                _Categories.Clear();
            if (_StockListCategory != null)
                _StockListCategory.Clear();
            if (_StockListSubCategory != null)
                _StockListSubCategory.Clear();
            if (_StockPriceLists != null)
                _StockPriceLists.Clear();
            if (_stockSupPriceList != null)
                _stockSupPriceList.Clear();
            if (ObjectReference != null) ObjectReference?.Dispose();
        }

        public double zindex { get; set; } = 998;
        public bool allowFilt { get; set; } = true;

        /// <summary>
        /// Created empty by the initializer, so it is non-null from construction until disposal
        /// sets it to null.
        /// </summary>
        public ObservableCollection<MiniStock> DataSourceObs { get; set; } =
            new ObservableCollection<MiniStock>();

        /// <summary>
        /// These text fields all start as empty strings rather than null, so they can be read
        /// before anything assigns them.
        /// </summary>
        public string TTStockName = "";
        public string TTSupplierName = "";
        public string TTBilled = "";
        public string TTtotrem = "";
        public string TTtotcost = "";
        public string TTseltot = "";
        public string TTtotStockAv = "";
        public string TTtotStockOnOrd = "";
        public string TTaltstock1 = "";
        public string TTaltstock2 = "";
        public string TTaltstock3 = "";

        [Parameter] public bool canEdit { get; set; } = true;
        [Parameter] public string genericPickerVal { get; set; } = "Inventory";

        [Parameter] public bool IsBrowse { get; set; } = true;

        public List<RenameField> renameFieldsPrev { get; set; } = new List<RenameField>();

        private bool shouldRender = true;

        [Parameter] public string TTContent { get; set; } = "";

        /// <summary>
        /// Each lookup collection starts empty and is cleared on disposal rather than replaced.
        /// </summary>
        public ObservableCollection<StockCategory> _Categories { get; set; } =
            new ObservableCollection<StockCategory>();

        public ObservableCollection<StockListCategory> _StockListCategory { get; set; } =
            new ObservableCollection<StockListCategory>();

        public ObservableCollection<StockListSubCategory> _StockListSubCategory { get; set; } =
            new ObservableCollection<StockListSubCategory>();

        public ObservableCollection<StockPriceList> _StockPriceLists { get; set; } =
            new ObservableCollection<StockPriceList>();

        public ObservableCollection<MiniCustomer> _stockSupPriceList { get; set; } =
            new ObservableCollection<MiniCustomer>();

        /// <summary>
        /// Holds the Type of MiniCustomer, the same element type that _stockSupPriceList stores.
        /// </summary>
        private Type models = typeof(MiniCustomer);

        private bool shouldClose = true;
        public string SKU = "";
        public string Store = "";

        public bool startedDict = true;
        /// <summary>
        /// A single Random instance per component, created at construction and never reassigned.
        /// </summary>
        private readonly Random _random = new();
    }
}
