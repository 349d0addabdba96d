/*
 * Holds the estimate designer page's state: lookup lists for statuses, bill types, users,
 * contracts, hierarchy, skill and fault definitions, plus default styling and layout values. Two
 * teardown paths release interop handles, empty the lists and signal the owner. DisposeAsync
 * awaits disposal of the three interop references and the four guide references, while Dispose
 * handles only the guide references synchronously. Both then clear the same lists, dispose
 * ObjectReference and invoke dialogDisposed with true.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.Metrics;
using System.Text.Json;
using System.Text.Json.Nodes;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.MiniEntities;
using mibetix.UIComponents.Components.GenericControls.TextBox;

namespace mibetix.DocDesigner.DocDesignerPages.DetailsPages
{
    public partial class EstimatesDesignPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region Done







        #region Vars For quotes
        public ObservableCollection<MiniOrderStatus> _Statuses { get; set; } = new ObservableCollection<MiniOrderStatus>();
        /// <summary>
        /// Success and error messages for save toasts, held as two separate strings.
        /// </summary>
        private string ToastContent { get; set; } = "Succesfully Saved";
        public ObservableCollection<TypeOfBillL> _billTypes { get; set; } = new ObservableCollection<TypeOfBillL>();
        private string ToastContentE { get; set; } = "Error Saving";
        public PageGen PageData { get; set; } = new PageGen();
        public List<MiniUser> UsersL { get; set; } = new List<MiniUser>();
        public List<MiniContract> ContractsL { get; set; } = new List<MiniContract>();
        /// <summary>
        /// Built as a plain list, not observable, and emptied in both disposal paths.
        /// </summary>
        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        public bool Checked { get; set; } = true;
        [Parameter]
        public double zindex { get; set; } = 1100;
        /// <summary>
        /// Pairs a nullable hierarchy definition ID with a display name.
        /// </summary>
        public class HierarchySelectTemp
        {
            public int? HierarchyDefinitionID { get; set; }
            public string Name { get; set; }
        }
        public List<MiniHierarchyDefinitions> HierarchyDefs { get; set; } = new List<MiniHierarchyDefinitions>();
        public System.Collections.Generic.List<Users_Skillsets> SkillDefs { get; set; } = new System.Collections.Generic.List<Users_Skillsets>();
        public System.Collections.Generic.List<FaultCodes> FaultsDefs { get; set; } = new System.Collections.Generic.List<FaultCodes>();

        #endregion
        #region Objects for Estimate Quotes
        /// <summary>
        /// A CSS id selector string, kept as text rather than an element reference.
        /// </summary>
        string target { get; set; } = "#containerSpin";
        public ObservableCollection<StockCategory> _cats { get; set; } = new ObservableCollection<StockCategory>();

        public string defVal = "";
        public string? nameOfString = "";





        /// <summary>
        /// Styling defaults: a grey hex colour, the Arial font and a pointer value of 1.
        /// </summary>
        private string colorValue { get; set; } = "#bdbdbd";
        private string fontValue { get; set; } = "Arial";
        /// <summary>
        /// Paper size as a plain string, starting at "letter".
        /// </summary>
        public string paperSize = "letter";
        private double pointerValue = 1;

        /// <summary>
        /// Starts as an empty contract so bindings never see null before one is chosen.
        /// </summary>
        public Customers_Contracts selectedContract { get; set; } = new Customers_Contracts();

        public bool? signEmail = false;
        /// <summary>
        /// Dialog width held as a CSS length string, so it includes its unit.
        /// </summary>
        public string? diWidth ="1600px";
        public bool isProp = true;

        /// <summary>
        /// Horizontal and vertical placement keywords, defaulting to centred at the top.
        /// </summary>
        private string Xvalue = "center";
        private string Yvalue = "top";
        #endregion

        /// <summary>
        /// Awaits each reference's own DisposeAsync in turn, skipping any that are null, so a
        /// reference that was never created is simply passed over.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JS != null)
            {
                await JS.DisposeAsync();
            }

            if (JSm != null)
            {
                await JSm.DisposeAsync();
            }

            if (JSscreen != null)
            {
                await JSscreen.DisposeAsync();
            }


            if (guideNot1 != null)
            {
                await guideNot1.DisposeAsync();
            }

            if (guideNot2 != null)
            {
                await guideNot2.DisposeAsync();
            }

            if (guideNot3 != null)
            {
                await guideNot3.DisposeAsync();
            }

            if (guideNot4 != null)
            {
                await guideNot4.DisposeAsync();
            }

            // Lists are emptied only after the interop references have been released.
            UsersL.Clear();
            ActionItems.Clear();
            _billTypes.Clear();
            // ObjectReference is disposed synchronously in both paths.
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
            // Reports true to the owner only when a callback has been attached.
            if (dialogDisposed != null)
            {
                dialogDisposed(true);
            }
        }


        /// <summary>
        /// Synchronous path: JS, JSm and JSscreen are left untouched here, and only the guide
        /// references are released.
        /// </summary>
        public async void Dispose()
        {
            UsersL.Clear();
            if (guideNot1 != null)
            {
                guideNot1.Dispose();
            }

            if (guideNot2 != null)
            {
                guideNot2.Dispose();
            }

            if (guideNot3 != null)
            {
                guideNot3.Dispose();
            }

            if (guideNot4 != null)
            {
                guideNot4.Dispose();
            }

            ActionItems.Clear();
            _billTypes.Clear();
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
            // The owner receives this same signal from both disposal paths.
            if (dialogDisposed != null)
            {
                dialogDisposed(true);
            }
        }

        #endregion
    }
}
