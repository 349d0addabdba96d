/*
 * Holds part of the estimate-creation page's state and its teardown: text and HTML attribute
 * settings, address fields filled from a picked address, two AI material lists, a timer and a
 * cancellation source. showAddBing takes a chosen AddressData, copies its parts into PageData and
 * re-renders. DisposeAsync and Dispose run the same steps in the same order. They clear the two
 * material lists, close and dispose the timer, and release each guideNot object that is set and
 * the DotNetObjectReference. They then invoke dialogDisposed with true when a handler is assigned.
 * DisposeAsync awaits the asynchronous disposals and also releases JSscreen.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Timers;
using Blazored.LocalStorage;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.RichTextEditor;
using mibetix.Administration;
using mibetix.DocDesigner;
using mibetix.EmailTemplatesMethods;
using mibetix.Global;
using mibetix.shared.ModelsCore;
using static mibetix.shared.ModelsCore.AIDataObjects;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsEx.Bing;
using mibetix.TakeOffs;
using mibetix.UIComponents.Components;
using mibetix.MelbeVik.Pages.Work;
using Syncfusion.Blazor.Charts;
using System.Threading;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages
{
    public partial class EstimatesCreate: EstimatesBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// A new value is made for each component instance, so two instances of the page never
        /// share it.
        /// </summary>
        private Guid inputFileId = Guid.NewGuid();
        
        /// <summary>
        /// Defaults to 998 when the parent passes no value.
        /// </summary>
        [Parameter]
        public double zindex { get; set; } = 998;

        /// <summary>
        /// Turns off autocorrect and spell checking and uses the autocomplete value new-password.
        /// Its name differs from htmlAttribute below only in the case of its first letter.
        /// </summary>
        private Dictionary<string, object> HtmlAttribute = new Dictionary<string, object>() { { "class", "tooltip_style" }, { "autocorrect", "off" }, { "spellcheck", "false" }, { "autocomplete", "new-password" } };
        /// <summary>
        /// Limits a bound text area to 2000 characters and four visible rows.
        /// </summary>
        private Dictionary<string, object> htmlAttribute { get; set; } = new Dictionary<string, object>() { { "maxlength", "2000" }, { "rows", "4" } };
        /// <summary>
        /// Horizontal and vertical placement, both centred by default.
        /// </summary>
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;
        /// <summary>
        /// ToastContentE and ToastContentEA start with the same error text, and ToastContent holds
        /// the success text.
        /// </summary>
        private string ToastContentE { get; set; } = "Error Saving";
        private string ToastContentEA { get; set; } = "Error Saving";
        private string ToastContent { get; set; } = "Succesfully Saved";
        public List<FaultCodes> FaultsDefs { get; set; } = new List<FaultCodes>();

        private bool diloaded = true;
        private bool isdisab = true;
        /// <summary>
        /// Awaits each asynchronous release in turn, and calls dialogDisposed only after every
        /// resource the page holds has been released.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            // Emptying the material lists drops the items they reference once the page is gone.
            matest.Clear();
            macoretest.Clear();
            // _timer is created with the instance, so this check only matters if it was later set
            // to null.
            if (_timer != null)
            {
                _timer.Close();
                _timer.Dispose();
            }
            if (guideNot2 is not null)
            {
                await guideNot2.DisposeAsync();
            }
            if (guideNot3 is not null)
            {
                await guideNot3.DisposeAsync();
            }
            if (guideNot4 is not null)
            {
                await guideNot4.DisposeAsync();
            }
            if (guideNot5 is not null)
            {
                await guideNot5.DisposeAsync();
            }
            if (guideNot6 is not null)
            {
                await guideNot6.DisposeAsync();
            }
            if (guideNot8 is not null)
            {
                await guideNot8.DisposeAsync();
            }
            
            // JSscreen is released only on this path.
            if (JSscreen is not null)
            {
                await JSscreen.DisposeAsync();
            }
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
            // Called with true once teardown is done, and skipped when no handler was assigned.
            if (dialogDisposed is not null)
            {
                dialogDisposed(true);
            }
        }

        /// <summary>
        /// Synchronous counterpart of DisposeAsync: the same steps in the same order, calling each
        /// object's Dispose instead of DisposeAsync.
        /// </summary>
        public async void Dispose()
        {

            matest.Clear();
            macoretest.Clear();
            if (_timer != null)
            {
                _timer.Close();
                _timer.Dispose();
            }
            if (guideNot2 is not null)
            {
                guideNot2.Dispose();
            }
            if (guideNot3 is not null)
            {
                guideNot3.Dispose();
            }
            if (guideNot4 is not null)
            {
                guideNot4.Dispose();
            }
            if (guideNot5 is not null)
            {
                guideNot5.Dispose();
            }
            if (guideNot6 is not null)
            {
                guideNot6.Dispose();
            }
            if (guideNot8 is not null)
            {
                guideNot8.Dispose();
            }
            if (ObjectReference is not null)
            {
                ObjectReference?.Dispose();
            }
            if (dialogDisposed is not null)
            {
                dialogDisposed(true);
            }
        }


        public string fileName = "";

        private double pointerValue = 1;

        public bool startedDict = true;
        public bool showMaterials = true;
        public bool useAI = true;
        public bool useDoc = true;
        public bool singleTrade = true;

        public string projectName = "";


        private string ailoadttext { get; set; } = "ObnoRa AI - Thinking...";

        public string _lookupText = "";
        public string _lookupImageText = "";
        public string _tradeName = "";
        public string _tradeNameT = "";

        public string tradePHtext = "";
        public string tradeMatPHtext = "";
        public string _materialsText = "";

        public Customers selectedCont { get; set; } = new Customers();
        public string imagButtonText = "";

        
        /// <summary>
        /// Handles a picked address by hiding the address picker and copying the address parts into
        /// PageData.
        /// </summary>
        public async void showAddBing(AddressData args)
        {

            // Cleared before anything else, so the picker is hidden even when args is null.
            showAddress = false;
            try
            {
                if (args != null)
                {
                    var addressD = args;

                    // PostalName is overwritten only by a non-empty business name. An address
                    // whose businessName is null or "" therefore keeps the name already entered.
                    if (addressD != null && addressD.businessName != null && addressD.businessName != "")
                    {
                        PageData.PostalName = addressD.businessName;
                    }

                    if (addressD != null)
                    {

                        // Every address part is copied as given, so a null part replaces the
                        // earlier value in PageData with null.
                        PageData.Address1 = addressD.addressLine;
                        PageData.Address2 = addressD.Neighborhood;
                        PageData.City = addressD.locality;
                        PageData.State = addressD.adminDistrict;
                        PageData.Country = addressD.countryRegion;
                        PageData.ZipCode = addressD.PostalCode;

                    }
                }

            }
            catch (Exception)
            {
            }


            // Runs after the try block, so the page re-renders when args is null as well.
            StateHasChanged();



        }
        private List<preMaterialsAI> matest = new List<preMaterialsAI>();
        private List<coreMaterialsAI> macoretest = new List<coreMaterialsAI>();
        /// <summary>
        /// Created with the instance, and both dispose paths close and dispose it.
        /// </summary>
        private System.Timers.Timer _timer = new System.Timers.Timer();
        public string companyNameTemp { get; set; } = "";
        public string companyAddress1Temp { get; set; } = "";
        public string companyCityTemp { get; set; } = "";
        public string companyStateTemp { get; set; } = "";
        public string companyZipTemp { get; set; } = "";

        List<AddressData> addressLists = new List<AddressData>();
        
        CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// Pairs an ID with display Text.
        /// </summary>
        public class AddressSearchData
        {
            public string ID { get; set; }
            public string Text { get; set; }
        }

    }
}
