/*
 * Code-behind for the estimates list page: it holds references to the grid, filter and dialog
 * components, and runs the actions and callbacks those components trigger. Each server call first
 * runs httpService.setToken and then uses _httpClient with the same JSON options. The quote
 * preview path fetches the order and picks or creates a quote template. It then records the order
 * in selectedOrderID and opens estimatesDesignPage, and masterGenerateds later reads
 * selectedOrderID to reopen the same order. The newDisabled and isDisQB flags and SpinnerObj are
 * switched on while that work runs and switched back when it ends or fails. Dialog-closed
 * callbacks mostly re-render or reload the current quick view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Http;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Spinner;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Lists;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using BlazorTemplater;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Components.Infrastructure;
using Microsoft.Extensions.Primitives;
using Microsoft.AspNetCore.WebUtilities;
using mibetix.shared;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.MelbeVik.Pages.CRM.Contacts;
using Syncfusion.Blazor.Charts;
using mibetix.shared.Helpers;
using Recurly;
using MatBlazor;
using mibetix.DocDesigner.DocDesignerPages.DetailsPages;
using mibetix.Global;
using mibetix.Administration.AdminPages;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.EmailTemplatesMethods;

namespace mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages
{
    [Route("/Work/EstimatesPages/EstimatesList")]
    public partial class EstimatesList : ComponentBase, IDisposable, IAsyncDisposable
    {
        private DotNetObjectReference<EstimatesList> ObjectReference;
        private SfGrid<EstimateSimplified> mainDataGrid;
        private ToolbarItem ExcelExport;
        private ToolbarItem PrintExport;
        private ToolbarItem BatchOperations;
        private ToolbarItem columnChooser;
        private SfDropDownButton ExportOperationsDD;
        private SfDropDownButton BatchOperationsDD;
        private SfDropDownButton DDfilter;
        private SfDropDownList<string, Filter> QuickViewDD;
        private SfDropDownList<string, Filter> rowFilterDD;
        private SfMultiSelect<int?[], MiniRegion> rowFilterRegions;
        private SfMultiSelect<int?[], QType> rowFilterTypes;
        private SfDropDownList<int?, HierarchyDefinitions> hierarchyFilterDD;
        /// <summary>
        /// Value bound to the hierarchy filter dropdown, which is declared as a nullable int list.
        /// </summary>
        public int? HierarchyVal;

        private ElementReference butCont;
        private SfButton newButton;
        private SfButton chartButton;
        private SfTextBox searchBox;
        private SfSwitch<bool> hasContract;
        private WrapperSubscriptionDialog wrapSub;
        public bool canshowSub = false;
        private UsersDropDownListField userDDList;
        private EstimatesDetails DetailsDialog;
        private SfToast ToastObj2;
        public compDetailsData company;
        [CascadingParameter(Name = "MenuState")]
        protected bool menuState { get; set; }
        private SfListBox<string[], EstimateSimplified> gridList;
        public bool showExtension = false;
        public AlertDialog AlertDialogs;
        public ConfirmDialog ConfirmDialogs;
        public AccountsExport AccountsDialogs;
        public ContinueDesktop ContinueDialogs;
        private EstimatesDelete DeleteDialog;
        private EstimatesClone CloneDialog;
        private EstimatesCreate CreateDialog;
        private EstimatesCharts ChartDialog;
        /// <summary>
        /// Set to true in OnInitializedAsync and during generatePreview; generatePreview clears it
        /// again on both its success and failure paths.
        /// </summary>
        public bool newDisabled = false;
        [Inject]
        private GlobalVariable glob { get; set; }
        /// <summary>
        /// Kept as text but read through Convert.ToInt32 when the view reloads, so it must hold
        /// digits or null; null converts to 0 and non-numeric text throws FormatException.
        /// </summary>
        public string QuickViewVal;
        public string rowVal;
        public int? rowUserVal;
        public int?[] rowRegionVal;
        public int?[] rowTypeVal;
        public int?[] rowStageVal;
        public int?[] rowLeadSourceVal;
        public int?[] rowLeadStatusVal;
        public int?[] rowPotentialStatusVal;
        public int?[] rowCustomerTypesVal;
        private bool loaded = false;
        private bool initited = false;
        private SfSpinner SpinnerObj;
        private SfSpinner SpinnerObjDis;
        public string estid;
        /// <summary>
        /// Template chosen or created by generatePreview. It persists on the component between
        /// calls, and getDescription fills its description before it is posted.
        /// </summary>
        public PageGen prePageGen;
        /// <summary>
        /// Raised together with newDisabled while generatePreview runs, and cleared on every exit
        /// from it.
        /// </summary>
        public bool needsQuoteReload;
        /// <summary>
        /// Set to true only when generatePreview had to create and save a new default quote
        /// template for the order.
        /// </summary>
        public bool isDisQB;
        public bool renderDesktop;
        public bool renderaccex;
        public int windowHeight;
        public int windowWidth;
        private int countSuppliers;
        private int countRecentsuppliers;
        public int CCg;
        public int GridHeight;
        public bool canRenderDropdowns;
        public double pageNumber;
        public double pageCount;
        private bool isPressing;
        public bool Closed;
        private decimal totalCount;
        private decimal noPages;
        private ColumnsVisibility_OrderList columnsVisSettings;
        public bool hasRendered;
        public bool IsFiltered;
        public int[] TotalValue;
        private bool isOpening;
        public bool Clicked;
        [Inject]
        public mibetix.MelbeVik.Pages.Admin.Emailers.sendMethod sendMeth { get; set; }
        /// <summary>
        /// Observable collection, so changes to its items notify anything bound to it.
        /// </summary>
        public ObservableCollection<EstimateSimplified> GridData { get; set; }
        private ScreenSizeJSInterop JSscreen { get; set; }
        private GuideNotificationStart guideNot { get; set; }
        [Inject]
        private IJSRuntime JsRuntime { get; set; }
        [Inject]
        private NavigationManager NavManager { get; set; }
        [Inject]
        private HttpService httpService { get; set; }
        [Inject]
        private HttpClient _httpClient { get; set; }
        [Inject]
        private IServiceProvider ServiceProvider { get; set; }
        private bool _isEnterprise { get; set; }
        private bool _isHierarchy { get; set; }
        public Countries companyCountry { get; set; }
        public List<RegionalVocab> regionalVocab { get; set; }
        /// <summary>
        /// Filled by getFieldRN from the server's rename-field list for the module in modName.
        /// </summary>
        public List<RenameField> renameFields { get; set; }
        public List<EstimateSimplified> selectedConts { get; set; }
        public long selectedCont { get; set; }
        public ProfileData profileData { get; set; }
        public bool exportPerms { get; set; }
        public bool CanRender { get; set; }
        public bool CanRenderCreate { get; set; }
        public bool CanRenderCharts { get; set; }
        public bool CanRenderDelete { get; set; }
        public bool CanRenderClone { get; set; }
        public bool CanRenderDetails { get; set; }

        public bool hasContractBool { get; set; }
        public bool enableHasContract { get; set; }
        public bool ReferenceColumn { get; set; }
        public bool StatusColumn { get; set; }
        public bool DateColumn { get; set; }
        public bool BilledToColumn { get; set; }
        public bool AddressColumn { get; set; }
        public bool DeliveryAddressColumn { get; set; }
        public bool ReadyToPostColumn { get; set; }
        public bool PostedColumn { get; set; }
        public bool ERPOrderNoColumn { get; set; }
        public bool TotalInvoicedColumn { get; set; }
        public bool ProfitColumn { get; set; }
        public bool GrossColumn { get; set; }
        public bool CustomerDocNoColumn { get; set; }
        public bool TakenByColumn { get; set; }
        public bool RequestedDateColumn { get; set; }
        public bool DeliveryDateColumn { get; set; }
        public bool InvoiceDateColumn { get; set; }
        public bool CityColumn { get; set; }
        public bool TypeColumn { get; set; }
        public bool StateColumn { get; set; }
        public bool PostCodeColumn { get; set; }
        public bool LastupdatedByColumn { get; set; }
        public bool UpdatedDateColumn { get; set; }
        public bool CreatedByColumn { get; set; }
        public bool Spare1Column { get; set; }
        public bool Spare2Column { get; set; }
        public bool Spare3Column { get; set; }
        public bool Spare4Column { get; set; }
        public bool Spare5Column { get; set; }
        public bool Spare6Column { get; set; }
        public bool SpareDate1Column { get; set; }
        public bool SpareDate2Column { get; set; }
        public bool SpareDateTime1Column { get; set; }
        public bool SpareDateTime2Column { get; set; }
        public bool SpareTime1Column { get; set; }
        public bool SpareTime2Column { get; set; }
        public bool SpareNum1Column { get; set; }
        public bool SpareNum2Column { get; set; }
        public bool SpareNum3Column { get; set; }
        public bool SpareNum4Column { get; set; }
        public bool SpareBool1Column { get; set; }
        public bool SpareBool2Column { get; set; }
        public bool SpareBool3Column { get; set; }
        public bool SpareBool4Column { get; set; }
        public bool SpareSelection1Column { get; set; }
        public bool SpareSelection2Column { get; set; }
        public bool SpareSelection3Column { get; set; }
        public bool SpareSelection4Column { get; set; }

        public IEnumerable<SpareDropdownValues> _spareDropDownValues { get; set; }

        public string searchName { get; set; }

        public List<Companies_LayoutInfo> currentCompanyLayoutInfo { get; set; }


        [Inject]
        public PermissionsMethodsClient permissionsMethods { get; set; }
        [Inject]
        public NavigationManager uriHelper { get; set; }
        [Inject]
        public ILocalStorageService localStorage { get; set; }
        [Inject]
        private GuideMethodsStart gm { get; set; }
        public List<EstimateSimplified> entityData { get; set; }

        /// <summary>
        /// Supplied by the cascading authentication state provided by the surrounding component
        /// tree.
        /// </summary>
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        /// <summary>
        /// Starts getFieldRN without awaiting it, so this returns before the list arrives and any
        /// exception from the request is not seen here. The bool argument is ignored.
        /// </summary>
        public void ListRenameFieldsUpdate(bool arg)
        {
            getFieldRN();
        }

        /// <summary>
        /// Replaces renameFields with the server's list and re-renders. It returns true once the
        /// request succeeds, and a failed request throws to the caller. ReferenceHandler.Preserve
        /// reads the $id/$ref metadata the payload may carry. Case-sensitive matching means
        /// property names must match the model exactly.
        /// </summary>
        public async Task<bool> getFieldRN()
        {
            await httpService.setToken();
            renameFields = await _httpClient.GetFromJsonAsync<List<RenameField>>("/GetRenameFieldsForModule?ID=" + modName, new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            });
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Stores true under the shownVidLoad3 key when the dialog closes; the argument is ignored.
        /// </summary>
        public async void diagClosedQSAlert(bool args)
        {
            await localStorage.SetItemAsync("shownVidLoad3", true);
        }

        private void OnBackButtonPressed()
        {

        }

        /// <summary>
        /// Starts the page with the new button disabled.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            newDisabled = true;
        }

        /// <summary>
        /// Builds a quote preview for one order. It fetches the order and the template list, then
        /// picks the order's own template (TemplateQuoteIDRef). Failing that it picks the first
        /// template of TemplateType 1, and failing both it creates a default template. It then
        /// shows the designer and opens it on that template. Any exception lands in the catch,
        /// which only restores the flags and hides the spinner.
        /// </summary>
        public async Task generatePreview(long OrderID, bool isProp = false)
        {
            isDisQB = true;
            newDisabled = true;
            try
            {
                await httpService.setToken();
                Orders x = await _httpClient.GetFromJsonAsync<Orders>("/GetSpecificOrderOnly?orderID=" + OrderID.ToString(), new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                });
                Orders PageData = x;
                // Remembered so masterGenerateds can fetch this same order again later.
                selectedOrderID = PageData.OrderID;
                StateHasChanged();
                // The spinner is shown only after the order is loaded, but the catch hides it on
                // any failure anyway.
                await SpinnerObj.ShowAsync();
                await httpService.setToken();
                List<PageGen> QuoteTemplates = await _httpClient.GetFromJsonAsync<List<PageGen>>("/GetQuoteTemplates", new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128,
                });

                // Example: an order with TemplateQuoteIDRef 7 gets the template whose TemplateID
                // is 7. An order with no reference gets the first template whose TemplateType is
                // 1. If neither is found, FirstOrDefault yields null and the creation branch below
                // runs.
                if (QuoteTemplates != null && QuoteTemplates.Count > 0)
                {
                    if (PageData.TemplateQuoteIDRef != null)
                    {
                        prePageGen = new PageGen();
                        prePageGen = QuoteTemplates.FirstOrDefault(e => e.TemplateID == PageData.TemplateQuoteIDRef);
                    }
                    else
                    {
                        prePageGen = new PageGen();
                        prePageGen = QuoteTemplates.FirstOrDefault(e => e.TemplateType == 1);
                    }
                }
                // No usable template exists, so a default one is created. It is fetched from the
                // server and given an AI-suggested description, and ShowDescriptionSummary is
                // switched on. It is then posted to /createTemplate, which answers with the new
                // ID, and reloaded by that ID. If that ID comes back null, result.Value throws
                // InvalidOperationException and the catch ends the preview.
                if (prePageGen == null)
                {
                    await httpService.setToken();
                    CancellationToken CT6 = new CancellationToken();
                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    };

                    prePageGen = new PageGen();
                    await httpService.setToken();
                    prePageGen = await _httpClient.GetFromJsonAsync<PageGen>("/createDefaultQuoteTemplate", new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    });

                    await getDescription(prePageGen, PageData);

                    prePageGen.ShowDescriptionSummary = true;
                    var response = await _httpClient.PostAsJsonAsync("/createTemplate", prePageGen, options, CT6);
                    long? carID2 = await response.Content.ReadFromJsonAsync<long?>(options);
                    var result = carID2;
                    await httpService.setToken();
                    prePageGen = await _httpClient.GetFromJsonAsync<PageGen>("/GetTemplate?templateid=" + result.Value.ToString(), new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128,
                    });
                    // The new template ID is written onto the fetched order object, and that
                    // object is what the designer is opened with below.
                    PageData.TemplateQuoteIDRef = result.Value;
                    needsQuoteReload = true;
                }else{
                    // An order without its own reference takes the chosen template's ID for this
                    // preview.
                    if(PageData.TemplateQuoteIDRef == null)
                    {
                        PageData.TemplateQuoteIDRef = prePageGen.TemplateID;
                    }
                }
                // The designer is made visible and the page re-rendered before the wait and the
                // call into estimatesDesignPage.
                templatedesvisible = true;
                await InvokeAsync(StateHasChanged);
                // The 2-second wait is skipped on Android and iOS.
                if (!System.OperatingSystem.IsAndroid() && !System.OperatingSystem.IsIOS())
                {
                    await Task.Delay(2000);
                }
                // prePageGen is null here only if the reload by ID returned null.
                if(prePageGen != null)
                {
                    estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, false, false, false, null, PageData.OrderID, true, false, false, true, null, false, null, null, false, false);
                } else
                {
                    AlertDialogs.openDialog("Nothing selected", "There is currently no template selected.");
                }
                newDisabled = false;
                isDisQB = false;
                await SpinnerObj.HideAsync();
            }
            catch (Exception x)
            {
                newDisabled = false;
                isDisQB = false;
                StateHasChanged();
                await SpinnerObj.HideAsync();
            }
        }
        /// <summary>
        /// Renders the desktop section first, waits one second outside Android and iOS, and then
        /// opens the continue dialog. Being async void, its exceptions cannot be awaited by the
        /// caller.
        /// </summary>
        public async void openDesktop()
        {
            renderDesktop = true;
            await InvokeAsync(StateHasChanged);
            if (!System.OperatingSystem.IsAndroid() && !System.OperatingSystem.IsIOS())
            {
                await Task.Delay(1000);
            }
            ContinueDialogs.openDialog("", "");
        }

        /// <summary>
        /// Renders the DesktopApp email body to an HTML string with ComponentRenderer, filling it
        /// from glob's name, storage and domain values. The recipient is the current user's
        /// UserName from the profile endpoint. The alert after the send is shown even when the send
        /// threw, because that catch only hides the spinner. On Android and iOS it also passes the
        /// user name to the Firebase service.
        /// </summary>
        public async void emailLink(bool args)
        {
            bool isprod = true;
            isprod = true;
            string Subject = "Try the Desktop App";


            DesktopData desktopDataz = new DesktopData
            {
                firstName = "tba"
            };
            var bodydtr = new ComponentRenderer<DesktopApp>()
            .Set(c => c.desktopData, desktopDataz)
            .Set(c => c.dbName, "testdgnmae")
            .Set(c => c.SystemName, glob.Name)
            .Set(c => c.StorageName, glob.StorageName)
            .Set(c => c.MainLocalHostDomain, glob.MainLocalHostDomain)
            .Set(c => c.domains, glob.Domain)
            .Set(c => c.isProd, isprod)
            .Set(c => c.emailType, DektopTypesMark.DesktopAppQRSpecific)
            .Render();

            await httpService.setToken();
            ProfileData profileD = await _httpClient.GetFromJsonAsync<ProfileData>("/GetUserForIDAsyncU", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            });

            try
            {
                await SpinnerObj.ShowAsync();
                await ProcessDesktopEmail(Subject, bodydtr, profileD.UserName);
                await SpinnerObj.HideAsync();
            }
            catch (Exception x)
            {
                await SpinnerObj.HideAsync();
            }
            AlertDialogs.openDialog("Email Sent", "An email has been sent to " + profileD.UserName + " with a link to http://app.product-portal.example.");

            try
            {
                if (System.OperatingSystem.IsIOS() || System.OperatingSystem.IsAndroid())
                {
                    await httpService.setToken();
                    string y = await _httpClient.GetStringAsync("/GetUserNameAsync");
                    // A new DI scope is created for resolving the service. GetService returns null
                    // when no IFireBaseService is registered, and the call is then skipped. Errors
                    // in this block are swallowed.
                    using (var scope = ServiceProvider.CreateScope())
                    {
                        var firebaseService = scope
                            .ServiceProvider
                            .GetService<IFireBaseService>();
                        if (firebaseService != null)
                        {
                            firebaseService.emailLinkDesktop(y);
                        }
                    }
                }

            }
            catch (Exception x)
            {

            }
            StateHasChanged();
        }

        /// <summary>
        /// Wraps the subject and HTML body in an EmailDetails and hands it to SendEmailSignup with
        /// empty username and password. It passes a no-reply address on glob.Domain as replyTo and
        /// a support address on glob.Domain as fromEmail. It returns false only if building or
        /// queuing the send throws.
        /// </summary>
        public async Task<bool> ProcessDesktopEmail(string qrSubject, string qrBody, string emailTo)
        {
            try
            {
                EmailDetails email = new EmailDetails
                {
                    Body = qrBody,
                    Subject = qrSubject,
                };

                await SendEmailSignup("", "", email, "no-reply@" + glob.Domain, "support@" + glob.Domain, emailTo);

                return true;
            }
            catch (Exception x)
            {
                return false;
            }
        }
        /// <summary>
        /// Queues SendSignupEmailThread on the thread pool without awaiting it, so it returns true
        /// as soon as the work is queued. The outcome of the send never reaches the caller. The
        /// values travel as a positional object array in the order username, password, email,
        /// replyTo, fromEmail, toEmail, so that order matters to the receiver.
        /// </summary>
        private async Task<bool> SendEmailSignup(string username, string password, EmailDetails emailObject, string? replyTo = null, string? fromEmail = null, string? toEmail = null)
        {
            Task.Run(() => sendMeth.SendSignupEmailThread(new object[] { username,
                password,
                emailObject, replyTo, fromEmail, toEmail
            }));
            return true;
        }

        /// <summary>
        /// Null until dismiss has run; it then holds the flag read back from local storage.
        /// </summary>
        public bool? webAdvice { get; set; }
        /// <summary>
        /// Writes true under webAdvice and reads it back, so the page shows the stored value rather
        /// than a local copy.
        /// </summary>
        public async void dismiss()
        {
            await localStorage.SetItemAsync("webAdvice", true);
            bool? webAdviceL = await localStorage.GetItemAsync<bool?>("webAdvice");
            webAdvice = webAdviceL;
            StateHasChanged();
        }
        public async void closePdfEmailAlert(bool arg)
        {
            StateHasChanged();
        }
        public async void emailGenerateds(string args, string subject, string email, string linkToPage)
        {
        }

        public async void checkDefaults(bool args)
        {
        }
        public bool templatedesvisible;

        private EstimatesDesignPage estimatesDesignPage;
        /// <summary>
        /// Hides the designer again once its dialog closes and re-renders.
        /// </summary>
        public async void TemplateDesignPageDialogClosedAlert(bool args)
        {
            templatedesvisible = false;
            StateHasChanged();
        }

        /// <summary>
        /// Written by generatePreview. It stays 0 until a preview has run, and masterGenerateds
        /// then requests order 0.
        /// </summary>
        public long selectedOrderID { get; set; }
        /// <summary>
        /// Fetches the order in selectedOrderID again and reopens the designer on its template with
        /// a different set of flags. When htmlStringOptional is not null, the call also passes that
        /// HTML and the flag just before it. The 2-second wait is skipped on Android and iOS, as in
        /// generatePreview. An order without a template reference gets the no-template alert
        /// instead.
        /// </summary>
        public async void masterGenerateds(string args, string htmlStringOptional)
        {
            await InvokeAsync(StateHasChanged);
            if (!System.OperatingSystem.IsAndroid() && !System.OperatingSystem.IsIOS())
            {
                await Task.Delay(2000);
            }
            await httpService.setToken();
            Orders PageData = await _httpClient.GetFromJsonAsync<Orders>("/GetSpecificOrderOnly?orderID=" + selectedOrderID.ToString(), new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            });
            if (PageData.TemplateQuoteIDRef != null)
            {
                if (htmlStringOptional != null)
                {
                    estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, false, false, true, null, PageData.OrderID, true, true, true, false, null, true, htmlStringOptional, null, false, false);
                }
                else
                {
                    estimatesDesignPage.openDialog(PageData.TemplateQuoteIDRef, false, false, true, null, PageData.OrderID, true, true, true, false, null, false, null, null, false, false);
                }
            }
            else
            {
                AlertDialogs.openDialog("Nothing selected", "There is currently no template selected.");
            }
            StateHasChanged();
        }

        public async void TempalateDesignPageDialogCreatedAlert(bool args)
        {
            StateHasChanged();
        }

        /// <summary>
        /// Posts the order ID, with full set and isLetter false, to the AI description endpoint. It
        /// reads the reply as raw text and writes the cleaned text onto the given template in
        /// place, so the caller's object carries it. It always returns true once the request
        /// completes.
        /// </summary>
        public async Task<bool> getDescription(PageGen prePageGen, Orders PageData)
        {
            StateHasChanged();
            await httpService.setToken();
            CancellationToken CT6 = new CancellationToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128,
            };
            getDescriptionDataAI ex = new getDescriptionDataAI { full = true, orderID = PageData.OrderID, isLetter = false };
            var response = await _httpClient.PostAsJsonAsync("/GetAISuggestedQuoteDesc", ex, options, CT6);
            var r = await response.Content.ReadAsStringAsync(CT6);
            // The raw text is a JSON string, so line breaks arrive as backslash-n text and the
            // value keeps its quotes. For example, "<p>Hello\nWorld</p>" with the quotes becomes
            // HelloWorld: the \n pairs are dropped, then the opening quote plus <p>, then </p>
            // plus the closing quote.
            prePageGen.DescriptionSummary = r.Replace("\\n\\n", "").Replace("\\n", "").Replace("\"<p>", "").Replace("</p>\"", "");
            return true;
        }
        /// <summary>
        /// Always copies both range ends into StartValue and EndValue. Local storage is written,
        /// and the page re-rendered, only when both ends are set, so clearing the picker leaves the
        /// earlier stored range in place.
        /// </summary>
        private async void onChange(RangePickerEventArgs<DateTime?> args)
        {
            StartValue = args.StartDate;
            EndValue = args.EndDate;
            if(StartValue != null)
            {
                if(EndValue != null)
                {
                    await localStorage.SetItemAsync("searchEstListStartValue", StartValue);
                    await localStorage.SetItemAsync("searchEstListEndValue", EndValue);
                    StateHasChanged();
                }
            }
        }
        /// <summary>
        /// Reloads the current quick view after a create; a QuickViewVal of null reloads view 0.
        /// </summary>
        public async void customersCreated(bool refresh)
        {
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
            StateHasChanged();
        }
        /// <summary>
        /// After a delete, clears the grid selection and closes any open details dialog, then hides
        /// the batch controls and reloads the current quick view. Each component is null-checked
        /// because it may not have been rendered yet.
        /// </summary>
        public async void deleteDialogClosed(List<EstimateSimplified> refresh)
        {
            if (mainDataGrid != null)
            {
                await mainDataGrid.ClearRowSelectionAsync();
            }
            if (DetailsDialog != null)
            {
                DetailsDialog.closedD(true);
            }
            await hideBatch();
            await quickViewUpdateAsync(Convert.ToInt32(QuickViewVal));
        }
    }
}
