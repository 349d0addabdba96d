/*
 * Loads estimate statistics from the server and feeds them to the charts on this Blazor page.
 * After the first render, OnAfterRenderAsync calls setDataForPage, which runs calculateTotals.
 * That method fetches totals, win rate, profit and request-expiry data in turn, and turns some of
 * them into FunnelChartPoints and StatisticsDetails. It also sets canchartRender, canchartRender2
 * and canchartRender3, so each chart group renders as soon as its data arrives. The fetched
 * payloads sit in static properties, shared by every instance of the component in the process;
 * PointRender recolours the "Rate" series from theme words in the current URI.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using mibetix.shared.ModelsCore;
using Microsoft.AspNetCore.Components.Web;
using Blazored.LocalStorage;
using System.Net.Http.Json;
using System.Text.Json;
using System;
using Syncfusion.Blazor.Spinner;
using static System.Net.WebRequestMethods;
using System.Collections.Specialized;
using System.Web;
using mibetix.shared.ModelsEx.BingGeocode;
using Microsoft.Extensions.Configuration;
using System.Net.Http.Headers;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Grids;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using static System.Collections.Specialized.BitVector32;
using Syncfusion.Blazor.Notifications;
using mibetix.shared.ModelsAuthCore;
using Microsoft.AspNetCore.Components.Rendering;
using System.Text.Json.Serialization;
using Syncfusion.Blazor.SplitButtons;


namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages.ChartsPages
{
    [Microsoft.AspNetCore.Components.Route("/Work/EstimatesPages/EstimatesChartsPage")]
    public partial class EstimatesChartsPage : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Created on the first render and released by Dispose, DisposeAsync and DisposeOld, each
        /// of which checks for null first.
        /// </summary>
        DotNetObjectReference<EstimatesChartsPage> ObjectReference;

        #region " PUBLIC "

        /// <summary>
        /// Stays null until the spinner component is bound, which is why calculateTotals checks it
        /// before showing or hiding.
        /// </summary>
        SfSpinner SpinnerObj;
        /// <summary>
        /// Filled from JS on the first render, after the chart data has loaded; until then both
        /// dimensions are 0.
        /// </summary>
        public int windowHeight;
        public int windowWidth;

        AlertDialog AlertDialogs;
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }
        [CascadingParameter(Name = "renameFields")]
        private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")]
        private List<RegionalVocab> regionalVocab { get; set; }

        Syncfusion.Blazor.Popups.SfDialog DialogObj;
        EditForm mainForm;
        Syncfusion.Blazor.Buttons.SfCheckBox<bool?> expanderCheckbox;
        public Orders pageDataEntity;
        public bool isLookingUp;
        public bool CanRenderDetails;
        private bool selDD;
        /// <summary>
        /// Each flag starts false and is set by calculateTotals once its data has arrived: this one
        /// after totals, the next after win rate and profit, the third after request expiry.
        /// </summary>
        private bool canchartRender;
        private bool canchartRender2;
        private bool canchartRender3;

        [Inject] public IConfiguration configuration { get; set; }
        Theme Theme { get; set; }
        //
        [CascadingParameter(Name = "configItems")]
        private controlsConfigTemp ccT { get; set; }

        public List<DropDownMenuItem> ActionItems = new List<DropDownMenuItem>();
        [CascadingParameter(Name = "layoutID")]
        private string layoutID { get; set; }
        [CascadingParameter(Name = "_isEditing")]
        private bool isEditing { get; set; }
        [Parameter]
        public Action<bool, string> expanderChanged { get; set; }
        [Parameter]
        public Action<bool> tabRefresh { get; set; }
        private bool _isEditing { get; set; } = false;
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        public bool Checked { get; set; } = true;
        [Inject] public IJSRuntime JsRuntime { get; set; }
        [Parameter]
        public Action<bool> contactCreated { get; set; }

        private ScreenSizeJSInterop JSscreen { get; set; }
        [Inject]
        public ILocalStorageService localStorage { get; set; }
        SfToast ToastObjE;


        private string ToastContent { get; set; } = "Succesfully Saved";
        private string ToastContentE { get; set; } = "Error Saving";

        #region Statistics
        public List<Statistics> StatisticsDetails { get; set; } = new List<Statistics>();
        #endregion Statistics

        #region Funnel
        /// <summary>
        /// Fixed sample list that no shown method reads or changes; the live funnel data is built
        /// in FunnelChartPoints.
        /// </summary>
        public List<FunnelData> FunnelChartPointstest { get; set; } = new List<FunnelData>
                {
                    new FunnelData() { Status = "China", Amount = 1409517397 },
                    new FunnelData() { Status = "India", Amount = 1339180127 },
                    new FunnelData() { Status = "United States", Amount = 324459463 }
                };
        #endregion Funnel

        #region " SAVE STATES "
        /// <summary>
        /// Set to true by keypressH when Enter is pressed.
        /// </summary>
        private bool avoidSaveOnEnter = false;
        #endregion
        protected string lookupAddress { get; set; }

        public bool firstNameField { get; set; } = false;
        public bool isVisEx { get; set; } = false;
        [Parameter]
        public string PanelGUID { get; set; }
        /// <summary>
        /// Ignores the checkbox value and only asks Blazor to re-render.
        /// </summary>
        void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
        {
            StateHasChanged();

        }

        [Parameter]
        public System.Action<bool> fieldUpdatedCasc { get; set; }
        /// <summary>
        /// Always forwards true to the parent callback, whatever arg is; if the parent supplied no
        /// fieldUpdatedCasc, the call throws NullReferenceException.
        /// </summary>
        public void fieldUpdated(bool arg)
        {
            fieldUpdatedCasc(true);
        }

        /// <summary>
        /// Returns an empty dictionary for users with EditQuotes permission and {"disabled": true}
        /// for everyone else, so the result can be splatted onto inputs as HTML attributes.
        /// </summary>
        Dictionary<string, object> DisableFormFunction()
        {
            Dictionary<string, object> attributesAccess = new Dictionary<string, object>();

            if (!permMethods.Permission.EditQuotes)
            {
                attributesAccess.Add("disabled", true);
            }
            return attributesAccess;
        }

        /// <summary>
        /// Chart point-render hook; all styling work is delegated to SetTheme.
        /// </summary>
        public void PointRender(Syncfusion.Blazor.Charts.PointRenderEventArgs args)
        {
            SetTheme(args);
        }

        /// <summary>
        /// Picks the fill for points of the series whose YName is "Rate" by searching the current
        /// URI for theme names. The order of the checks matters: "bootstrap5" and "bootstrap4" are
        /// tested before plain "bootstrap", which would otherwise match both. For example,
        /// ".../bootstrap5-dark" takes the bootstrap5 branch, finds "dark" and gets "#f9fafb",
        /// while ".../bootstrap5" gets "grey". Points of any other series are left untouched.
        /// </summary>
        private void SetTheme(Syncfusion.Blazor.Charts.PointRenderEventArgs args)
        {
            if (NavigationManager.Uri.IndexOf("material") > -1)
            {
                if (NavigationManager.Uri.IndexOf("dark") > -1)
                {
                    if (args.Series.YName == "Rate")
                    {
                        args.Fill = "#f9fafb";
                        return;
                    }
                }
                else
                {
                    if (args.Series.YName == "Rate")
                    {
                        args.Fill = "grey";
                        return;
                    }
                }
            }
            else if (NavigationManager.Uri.IndexOf("fabric") > -1)
            {
                if (NavigationManager.Uri.IndexOf("dark") > -1)
                {
                    if (args.Series.YName == "Rate")
                    {
                        args.Fill = "#f9fafb";
                        return;
                    }
                }
                else
                {
                    if (args.Series.YName == "Rate")
                    {
                        args.Fill = "grey";
                        return;
                    }
                }
            }
            else if (NavigationManager.Uri.IndexOf("bootstrap5") > -1)
            {
                if (NavigationManager.Uri.IndexOf("dark") > -1)
                {
                    if (args.Series.YName == "Rate")
                    {
                        args.Fill = "#f9fafb";
                        return;
                    }
                }
                else
                {
                    if (args.Series.YName == "Rate")
                    {
                        args.Fill = "grey";
                        return;
                    }
                }
            }
            else if (NavigationManager.Uri.IndexOf("fluent") > -1)
            {
                if (NavigationManager.Uri.IndexOf("dark") > -1)
                {
                    if (args.Series.YName == "Rate")
                    {
                        args.Fill = "#f9fafb";
                        return;
                    }
                }
                else
                {
                    if (args.Series.YName == "Rate")
                    {
                        args.Fill = "grey";
                        return;
                    }
                }
            }
            else if (NavigationManager.Uri.IndexOf("bootstrap4") > -1)
            {
                // The bootstrap4 branch never looks for "dark", so it always uses grey.
                if (args.Series.YName == "Rate")
                {
                    args.Fill = "grey";
                    return;
                }
            }
            else if (NavigationManager.Uri.IndexOf("bootstrap") > -1)
            {
                if (NavigationManager.Uri.IndexOf("dark") > -1)
                {
                    if (args.Series.YName == "Rate")
                    {
                        args.Fill = "#f9fafb";
                        return;
                    }
                }
                else
                {
                    if (args.Series.YName == "Rate")
                    {
                        args.Fill = "grey";
                        return;
                    }
                }
            }
            else if (NavigationManager.Uri.IndexOf("tailwind") > -1)
            {
                if (NavigationManager.Uri.IndexOf("dark") > -1)
                {
                    if (args.Series.YName == "Rate")
                    {
                        args.Fill = "#f9fafb";
                        return;
                    }
                }
                else
                {
                    if (args.Series.YName == "Rate")
                    {
                        args.Fill = "grey";
                        return;
                    }
                }
            }
            else if (NavigationManager.Uri.IndexOf("highcontrast") > -1)
            {
                // High contrast always gets the light fill, with or without "dark" in the URI.
                if (args.Series.YName == "Rate")
                {
                    args.Fill = "#f9fafb";
                    return;
                }
            }
            else
            {
                // Fallback for a URI with no known theme word.
                if (args.Series.YName == "Rate")
                {
                    args.Fill = "grey";
                }
            }
        }


        /// <summary>
        /// Tells the EditContext that the named property of PageData changed and asks it to re-run
        /// validation. A null field name is skipped, because FieldIdentifier rejects a null name.
        /// </summary>
        public void setMessageStore(Microsoft.AspNetCore.Components.Forms.EditContext args, string fieldN)
        {

            if (fieldN != null)
            {
                var fieldIdentifier = new Microsoft.AspNetCore.Components.Forms.FieldIdentifier(PageData, fieldN);
                if (fieldIdentifier.FieldName != null && fieldIdentifier.Model != null)
                {
                    args.NotifyFieldChanged(in fieldIdentifier);
                    args.NotifyValidationStateChanged();
                }
            }
        }
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }
        private async void HandleInValidSubmit()
        {
            Console.WriteLine("OnInvalidValidSubmit");
        }

        /// <summary>
        /// Only the Enter key changes state; no shown code sets the flag back to false.
        /// </summary>
        public async void keypressH(KeyboardEventArgs args)
        {
            if (args.Key == "Enter")
            {
                avoidSaveOnEnter = true;
            }
        }
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }
        [Parameter]
        public bool ExpanderChangedd { get; set; }

        /// <summary>
        /// Nothing loads here; all loading waits for the first OnAfterRenderAsync, when the JS
        /// runtime is available.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
        }

        #region " ACTIONS"
        /// <summary>
        /// Appends one menu item on each call; OnAfterRenderAsync calls it only on the first
        /// render, so the list holds one entry.
        /// </summary>
        async Task loadActionList()
        {


            ActionItems.Add(new DropDownMenuItem() { Text = "Copy Company Address", });


        }

        /// <summary>
        /// On Android or iOS the link always opens in the same window through JS, even when
        /// openInNewTab is true. Elsewhere a new tab goes through JS with "_blank", and same-tab
        /// navigation uses NavigationManager.
        /// </summary>
        public async Task NavigateToUrlAsync(string url, bool openInNewTab)
        {

            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_self");
            }
            else if (openInNewTab == true)
            {
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                await JSscreen.openLink(url, "_blank");
            }
            else
            {
                NavigationManager.NavigateTo(url);
            }
        }



        #endregion

        /// <summary>
        /// Empty tab hooks kept so callers can invoke them.
        /// </summary>
        public async void tabSelected()
        {
        }
        public async void tabSelectedReload()
        {
        }

        #region " Winrate "

        /// <summary>
        /// Static, so the last fetched win-rate data is shared by every instance of this page; it
        /// is null until getWinRate finishes.
        /// </summary>
        public static getOrderWinRateChartData winrate { get; set; }

        /// <summary>
        /// Refreshes the auth token on httpService before the GET, then stores the response in
        /// winrate. The totals, profit and expire loaders follow the same pattern.
        /// </summary>
        public async Task getWinRate(CancellationToken canToken)
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();

            // Property names must match case exactly, and Preserve makes the serializer read the
            // $id/$ref metadata written for shared or cyclic references.
            var serializerOptions = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            winrate = await _httpClient.GetFromJsonAsync<getOrderWinRateChartData>("/GetChartEstWinRate", serializerOptions, cancellationToken);
        }

        #endregion Winrate

        #region " Totals "
        /// <summary>
        /// Unlike winrate, profit and expire, this starts as an empty object instead of null.
        /// </summary>
        public static getOrderTotalsChartData totals { get; set; } = new getOrderTotalsChartData();
        public async Task getTotals(CancellationToken canToken)
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();

            var serializerOptions = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            totals = await _httpClient.GetFromJsonAsync<getOrderTotalsChartData>("/GetChartEstTotals", serializerOptions, cancellationToken);

        }
        #endregion Totals

        #region " Profit "

        /// <summary>
        /// Null until getProfit completes; calculateTotals reads profitable, nonprofitable and
        /// their amounts right after the fetch.
        /// </summary>
        public static getOrderProfitChartData profit { get; set; }

        public async Task getProfit(CancellationToken canToken)
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();

            var serializerOptions = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            profit = await _httpClient.GetFromJsonAsync<getOrderProfitChartData>("/GetChartEstProfitable", serializerOptions, cancellationToken);

        }
        #endregion Profit

        #region "Request Expires"

        /// <summary>
        /// Null until getExpire completes; no shown code turns it into a chart list.
        /// </summary>
        public static getReqExpireChartData expire { get; set; }

        public async Task getExpire(CancellationToken canToken)
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();

            var serializerOptions = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            expire = await _httpClient.GetFromJsonAsync<getReqExpireChartData>("/GetJobRequestsExpire", serializerOptions, cancellationToken);
        }
        #endregion</"Request Expires">

        public double totalGross { get; set; } = 0;
        public double totalProfit { get; set; } = 0;
        /// <summary>
        /// Loads the four data sets in order and lets the charts appear in stages: each
        /// StateHasChanged renders the charts whose flag has just been set. Points are appended,
        /// not replaced, so each further call adds another set of funnel and statistics entries.
        /// The spinner is hidden only if every fetch succeeds; an exception leaves it showing and
        /// passes to the caller.
        /// </summary>
        public async Task<bool> calculateTotals(long assID, CancellationToken canToken)
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }

            List<Task> validationCalls = new List<Task>();



            await getTotals(canToken);
            // The label joins status and count, e.g. estimatesWon = 12 gives "Approved-12".
            FunnelChartPoints.Add(new FunnelData() { Status = "Approved", Amount = totals.estimatesWon, Total = "Approved-" + totals.estimatesWon });
            FunnelChartPoints.Add(new FunnelData() { Status = "Pending", Amount = totals.estimatesPending, Total = "Pending-" + totals.estimatesPending });
            FunnelChartPoints.Add(new FunnelData() { Status = "Draft", Amount = totals.estimatesDraft, Total = "Draft-" + totals.estimatesDraft });
            canchartRender = true;
            StateHasChanged();

            await getWinRate(canToken);
            await getProfit(canToken);
            // Amounts are formatted as currency in the current culture, e.g. profitableA = 1234.5
            // under en-US gives "Profitable-$1,234.50".
            StatisticsDetails.Add(new Statistics() { Status = "Profitable", Amount = profit.profitable, Total = "Profitable-" + profit.profitableA.ToString("C2", System.Globalization.CultureInfo.CurrentCulture) });
            StatisticsDetails.Add(new Statistics() { Status = "Non Profitable", Amount = profit.nonprofitable, Total = "Non Profitable-" + profit.nonprofitableA.ToString("C2", System.Globalization.CultureInfo.CurrentCulture) });
            canchartRender2 = true;
            StateHasChanged();

            // Only the flag changes after this fetch; the expire data is not copied into a list.
            await getExpire(canToken);
            canchartRender3 = true;
            StateHasChanged();

            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }

            return true;
        }

        CancellationTokenSource source;
        /// <summary>
        /// Creates a fresh token source on each call and swallows only OperationCanceledException;
        /// other failures reach OnAfterRenderAsync. It always returns true when it returns.
        /// </summary>
        public async Task<bool> setDataForPage()
        {
            source = new CancellationTokenSource();
            try
            {
                // On the first render PageData is still the default Orders unless setDataSources
                // has already replaced it.
                await calculateTotals(PageData.OrderID, source.Token);
            }
            catch (OperationCanceledException) { }
            return true;
        }




        /// <summary>
        /// Copies the cascaded editing flag into the private copy every time parameters are set.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _isEditing = isEditing;

        }

        /// <summary>
        /// Fetches one order by id, placed in the query string, e.g. 42 gives
        /// "/GetSpecificOrder?orderID=42". It then replaces PageData and re-renders.
        /// </summary>
        public async Task<bool> setDataSources(long selectedContactsid)
        {
            await httpService.setToken();
            CancellationToken cancellationToken = new CancellationToken();

            var serializerOptions = new JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };

            Orders items = await _httpClient.GetFromJsonAsync<Orders>("/GetSpecificOrder?orderID=" + selectedContactsid, serializerOptions, cancellationToken);
            PageData = items;
            StateHasChanged();
            return true;
        }

        public async Task<bool> setDropdownSources()
        {

            return true;
        }
        /// <summary>
        /// Replaces PageData with a new Orders, so bound fields show its default values.
        /// </summary>
        public void clearDataSource()
        {
            Orders order = new Orders();
            PageData = order;
        }
        /// <summary>
        /// All setup runs once, on the first render. The chart data loads before the window size is
        /// read, so the charts start filling first.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {



            if (firstRender)
            {

                ObjectReference = DotNetObjectReference.Create(this);
                JSscreen = new ScreenSizeJSInterop(JsRuntime);
                CanRenderDetails = true;

                Console.WriteLine("initcontdetails");

                await setDataForPage();


                WindowDimensions windowDimensions = await JSscreen.getWindowSize();
                windowHeight = windowDimensions.Height;
                windowWidth = windowDimensions.Width;

                await loadActionList();

                // Keeps notloaded true for 1.5 seconds after loading before the final re-render.
                await Task.Delay(1500);
                notloaded = false;

                StateHasChanged();
            }

        }

        public string Width { get; set; } = "90%";
        protected Syncfusion.Blazor.DropDowns.SfAutoComplete<string, mibetix.shared.ModelsEx.Bing.AddressData> AutoCustomerAddress;


        #region " Address "
        #endregion "<\ Address />"

        public List<PinLocation> ThePin = new List<PinLocation>();
        public Orders PageData { get; set; } = new Orders();

        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        #region " Dispose "
        /// <summary>
        /// Disposes the JS interop helper, clears the grid and action lists, then releases the
        /// object reference. Dispose does the same except for the JS helper.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (JSscreen != null)
            {

                await JSscreen.DisposeAsync();

            }

            Activities_ItemsSuppliers.Clear();
            ActionItems.Clear();

            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Runs the same cleanup as DisposeAsync except the JS interop helper, which only
        /// DisposeAsync releases.
        /// </summary>
        public async void Dispose()
        {
            Activities_ItemsSuppliers.Clear();
            ActionItems.Clear();



            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        #endregion




        #region " GRIDS "
        // grid

        public List<MiniCustomer> Activities_ItemsSuppliers { get; set; } = new List<MiniCustomer>();
        #endregion " GRIDS "

        #region " PIN COUNTS "
        #endregion " PIN "

        #region " ATTRIBUTES "

        /// <summary>
        /// Starts true and is set false only at the end of the first-render setup.
        /// </summary>
        public bool notloaded { get; set; } = true;

        /// <summary>
        /// Attribute set that turns off autocorrect and spellcheck, and uses autocomplete
        /// "new-password", which browsers treat as a cue not to autofill.
        /// </summary>
        private Dictionary<string, object> HtmlAttribute = new Dictionary<string, object>()
        {
             { "class", "tooltip_style"},
            { "autocorrect", "off" },
            { "spellcheck", "false" },
            { "autocomplete", "new-password"}
        };

        #endregion


        #region " OTHER "


        public string defVal = "";

        public string nameOfString = "";

        /// <summary>
        /// Filled by calculateTotals with Approved, Pending and Draft entries.
        /// </summary>
        public List<FunnelData> FunnelChartPoints { get; set; } = new List<FunnelData>();

        /// <summary>
        /// Percentage strings whose numbers match the neck range values below (10 and 18).
        /// </summary>
        public string NeckWidth = "10%";
        public string NeckHeight = "18%";
        private int neckWidthRangeValue = 10;
        private int neckHeightRangeValue = 18;

        #endregion
        #region " PROPERTIES "

        #endregion
        #endregion
    }
}
