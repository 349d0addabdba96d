/*
 * Handles the part editor's QR-link, discount, price and cost key events: each handler sets
 * wasActionPrev, then passes the same arguments to its worker method. DisposeOld releases the held
 * object reference.
 */
using Microsoft.AspNetCore.Components.Forms;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Png;
using SixLabors.ImageSharp.Processing;
using System;
using System.ComponentModel.Design;
using System.Threading.Tasks;
using mibetix.shared;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.ProgressBar;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace mibetix.UIComponents.Components.GenericControls.TextBox
{
    public partial class PartEdit : ComponentBase, IDisposable, IAsyncDisposable
    {
        // Cat QR Coder
        private async void qrpopupLinkClicked(long args, Orders_Items_Cats cat)
        {
            // The flag is set before delegating, so it is already true when qrpopupLinkClickedP
            // runs.
            wasActionPrev = true;
            qrpopupLinkClickedP(args, cat);
        }

        public async void discasmin(QuickEstimateItemSelection s)
        {
            wasActionPrev = true;
            // The same order applies to the discount, price and cost handlers: flag first, then
            // the worker.
            discKey(s);
        }
        public async void onPriceKey(QuickEstimateItemSelection s)
        {
            wasActionPrev = true;
            priceKey(s);
        }
        public async void onCostKey(QuickEstimateItemSelection s)
        {
            wasActionPrev = true;
            costKey(s);
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            var sdfsdfsdfsdf = firstRender;
            var sdfsdfsdf = quoteitemdataValue.isEdit;
        }

        public async void DisposeOld()
        {
            // When no reference is held, nothing is disposed.
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }
}
