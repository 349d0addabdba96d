/*
 * Holds the state and cleanup of an order-editing component: the edited Orders record, the
 * industry and unit-of-measure parameters, a MatBlazor theme and a Save button. DisposeAsync
 * awaits disposal of JSscreen and then disposes ObjectReference; Dispose releases only
 * ObjectReference.
 */
#pragma warning disable BL0005

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MatBlazor;
using System.Collections.ObjectModel;
using Syncfusion.Blazor.Calendars;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using Accelist.FluentValidation.Blazor;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsEx;
using Syncfusion.Blazor.Spinner;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    public partial class PartEditChangeOrder : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Starts as an empty Orders, so the value is non-null before any data is assigned.
        /// </summary>
        public Orders PageData { get; set; } = new Orders();
        [Parameter]
        public string industry { get; set; } = "";
        [Parameter]
        public ObservableCollection<MiniUOM> _Measures { get; set; } = new ObservableCollection<MiniUOM>();

        public MatTheme theme = new MatTheme()
        {
            Primary = "#03a9f4",
            Secondary = "#4caf50",
            OnSecondary = "#4caf50"
        };

        /// <summary>
        /// Setting Content and IsPrimary on a component instance outside rendering is what the
        /// BL0005 suppression at the top covers.
        /// </summary>
        public Syncfusion.Blazor.Buttons.SfButton OkBtn = new Syncfusion.Blazor.Buttons.SfButton()
        {
            Content = "Save",
            IsPrimary = true
        };

        private bool? prevreOrd = false;
        private bool? preisSelected = false;
        private string classODDEVEN = "";
        private string uniqueID = "";
        public bool Checked { get; set; } = true;

        public async ValueTask DisposeAsync()
        {
            // Each reference is null-checked, so disposing before either was assigned does
            // nothing.
            if (JSscreen != null)
            {
                await JSscreen.DisposeAsync();
            }

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Contains no await, so it runs synchronously; JSscreen is left to DisposeAsync.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}

#pragma warning restore BL0005
