/*
 * Holds the parameters, colour themes, Save button and flag fields of the PartEdit component, and
 * releases its guideNot fields, JSscreen and ObjectReference on teardown. DisposeAsync awaits each
 * non-null guideNot field in order, then JSscreen, then disposes ObjectReference. Dispose releases
 * the same guideNot fields and ObjectReference synchronously but leaves JSscreen alone.
 */
using System;
using MatBlazor;
using System.Text.Json;
using System.Threading.Tasks;
using Syncfusion.Blazor.Buttons;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Spinner;
using Microsoft.AspNetCore.Components.Web;
using mibetix.shared;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    public partial class PartEdit : Microsoft.AspNetCore.Components.ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Defaults to an empty string, so reading it is null-safe until the parent sets it.
        /// </summary>
        [Microsoft.AspNetCore.Components.Parameter]
        public string industry { get; set; } = "";
        [Microsoft.AspNetCore.Components.Parameter]
        public double zindex { get; set; } = 998;

        public string myTotalCost { get; set; } = "My Cost - ";

        /// <summary>
        /// Starts as an empty Orders, so members can be read before any data is assigned.
        /// </summary>
        public Orders PageData { get; set; } = new Orders();


        /// <summary>
        /// Defaults to an empty collection, so it can be enumerated even when the parent passes
        /// nothing.
        /// </summary>
        [Microsoft.AspNetCore.Components.Parameter]
        public System.Collections.ObjectModel.ObservableCollection<MiniUOM> _Measures { get; set; } = new System.Collections.ObjectModel.ObservableCollection<MiniUOM>();



        #region MaterialsEditcs
        /// <summary>
        /// The two themes differ only in colours: theme uses a blue primary with green secondary,
        /// and theme2 is green throughout.
        /// </summary>
        public MatTheme theme = new MatTheme()
        {
            Primary = "#03a9f4", Secondary = "#4caf50", OnSecondary = "#4caf50"


        };
        public MatTheme theme2 = new MatTheme()
        {

            Primary = "#2bd042", Secondary = "#2bd042", OnSecondary = "#2bd042"

        };


        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true, };


        public bool Checked { get; set; } = true;

        /// <summary>
        /// Nullable flags start as false rather than null.
        /// </summary>
        private bool? prevreOrd = false;
        private bool? preisSelected = false;
        private string classODDEVEN = "";
        private string uniqueID = "";


        public async ValueTask DisposeAsync()
        {
            // Each field is checked for null because it may never have been assigned; the awaits
            // run one after another, in this order.
            if (guideNot1 != null) await guideNot1.DisposeAsync();
            if (guideNot2 != null) await guideNot2.DisposeAsync();
            if (guideNot3 != null) await guideNot3.DisposeAsync();
            if (guideNot4 != null) await guideNot4.DisposeAsync();
            if (guideNot5 != null) await guideNot5.DisposeAsync();
            if (guideNot6 != null) await guideNot6.DisposeAsync();
            if (guideNot7 != null) await guideNot7.DisposeAsync();
            if (guideNot8 != null) await guideNot8.DisposeAsync();
            if (guideNot9 != null) await guideNot9.DisposeAsync();
            // JSscreen is released only on this asynchronous path.
            if (JSscreen != null) await JSscreen.DisposeAsync();
            // The null-conditional call skips disposal when ObjectReference is null.
            ObjectReference?.Dispose();
        }
        //https://learn.microsoft.com/en-us/aspnet/core/blazor/components/lifecycle?view=aspnetcore-6.0#component-disposal-with-idisposable
        public async void Dispose()
        {
            if (guideNot1 != null) guideNot1.Dispose();
            if (guideNot2 != null) guideNot2.Dispose();
            if (guideNot3 != null) guideNot3.Dispose();
            if (guideNot4 != null) guideNot4.Dispose();
            if (guideNot5 != null) guideNot5.Dispose();
            if (guideNot6 != null) guideNot6.Dispose();
            if (guideNot7 != null) guideNot7.Dispose();
            if (guideNot8 != null) guideNot8.Dispose();
            if (guideNot9 != null) guideNot9.Dispose();
            ObjectReference?.Dispose();

        }



        #endregion
    }
}
