/*
 * A Blazor dialog component for building a quote request from a set of quick-estimate items for an
 * order. openDialog resets the shared page state (PageData, grids, file and email lists) and
 * either loads the request it is given or asks the server for a new one. It then fills SupsDefs
 * and Company and reports back through dialogFinishedOpen. Picked files go from SingleUpload into
 * loadedFiles, then UploadFile moves them into selectedFiletoUpload, and trackProgress counts
 * finished uploads so the email goes out after the last one. Deleting a request cancels and
 * deletes each recipient record in turn, and closes the dialog through dialogClosed after the
 * final one.
 */
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using MatBlazor;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Lists;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsEx;
using mibetix.MelbeVik.Pages.Admin.Emailers;
using mibetix.MelbeVik.Pages.CRM.SitePages.DetailsPages;
using Syncfusion.Blazor;
using mibetix.Global;
using mibetix.MelbeVik.Pages.CRM.SitePages;
using mibetix.MelbeVik.Pages.Purchasing.SupplierPages;
using mibetix.MelbeVik.Pages.CRM.Contacts;
using mibetix.TakeOffs;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsEx.Bing;
using Microsoft.JSInterop;
using System.Threading;
using Syncfusion.Blazor.Inputs;
using System.Xml.Linq;
using Microsoft.Extensions.Primitives;
using mibetix.UIComponents.Components.GenericControls.TextBox;

using BingGeocode = mibetix.shared.ModelsEx.BingGeocode;
namespace mibetix.MelbeVik.Pages.Requests.RequestsPages.DetailsPages
{
    [Route("/Requests/RequestsPages/EstimatesQuoteRequest")]
    public partial class EstimatesQuoteRequest : RequestsBase, IDisposable, IAsyncDisposable
    {
        [Inject]
        private HttpClient _httpClient { get; set; }
        [Inject]
        public sendMethod sendMeth { get; set; }
        [CascadingParameter(Name = "renameFields")] private List<RenameField> renameFields { get; set; }
        [CascadingParameter(Name = "regionalVocab")] private List<RegionalVocab> regionalVocab { get; set; }
        [Inject] public IConfiguration configuration { get; set; }
        [Parameter]
        public Action<bool, JobRequests> contactCreated { get; set; }
        [Parameter]
        public ProfileData profileData { get; set; }

        [Inject] private HttpService httpService { get; set; }
        [Inject] private GuideMethodsLogQR gm { get; set; }

        public List<Companies_LayoutInfo> currentSiteCompanyLayoutInfo { get; set; }
        public List<Companies_LayoutInfo> currentCustomerCompanyLayoutInfo { get; set; }
        public List<Companies_LayoutInfo> currentContactCompanyLayoutInfo { get; set; }

        private SitesPropertiesDetailsEditPage SitesPropertiesDetailsEditPageDialog { get; set; }

        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        [Inject] private GlobalVariable glob { get; set; }
        DotNetObjectReference<EstimatesQuoteRequest> ObjectReference;
        public InputFile inpFile;
        protected string lookupAddress { get; set; }
        public bool firstNameField { get; set; }
        [Inject]
        public BingGeocode.GeoCodeMethods gmm { get; set; }
      /// <summary>
      /// Invoked by removeInvit with a null request and the current QuoteItemsGridData once the
      /// last recipient record of the request has been deleted.
      /// </summary>
      [Parameter]
        public Action<JobRequests,
           ObservableCollection<QuickEstimateItemSelection>> dialogClosed { get; set; }

        /// <summary>
        /// Two nullable slots, both null until something assigns them.
        /// </summary>
        private int?[] selectFCVals = new int?[2];
        public SfTab QRtab;
        private SfListBox<string[], QuickEstimateItemSelection> EstPartsListbox;
        // The list of the request's existing order items (those with an OrderItemID), from which deleteItem removes them.
        private SfListBox<string[], QuickEstimateItemSelection> EstPartsListboxEx;
        private SfListBox<string[], JobRequest_Parts> EstJRPartsListbox;
        private SfDialog DialogObj;
        private EditForm mainForm;
        public bool discovery = false;
        private MatExpansionPanel scopeExp;
        private MatExpansionPanel invExp;
        private MatExpansionPanel itemExp;
        private MatExpansionPanel disExp;
        public bool canRenderDetails;
        public bool isUpdating;
        private SitesDetails SitesDetailsDialog;
        private SuppliersDetails CustomersDetailsDialog;
        private ContactsDetails ContactsDetailsDialog;
        public bool canRenderPlans = false;
        private ContactsCreate sitecontCreateDialog;
        private ContactsCreate contCreateDialog;
        private SuppliersCreate custCreateDialog;
        public Orders currentOrder { get; set; }
        private Type curType;
        /// <summary>
        /// Static, so one value is shared by every instance of this component in the process rather
        /// than held per dialog.
        /// </summary>
        private static bool projstatus = false;
        PlansPageSelectDialog<Orders> plansLarger;
        protected SfAutoComplete<string, AddressData> AutoCustomerAddress;
        private GuideNotificationLogQR guideNot1;
        private GuideNotificationLogQR guideNot2;
        private GuideNotificationLogQR guideNot3;
        private GuideNotificationLogQR guideNot4;
        private GuideNotificationLogQR guideNot5;
        private GuideNotificationLogQR guideNot6;
        private GuideNotificationLogQR guideNot7;
        private GuideNotificationLogQR guideNot8;
        private GuideNotificationLogQR guideNot9;
        private GuideNotificationLogQR guideNot10;
        private GuideNotificationLogQR guideNot11;
        private GuideNotificationLogQR guideNot12;
        private GuideNotificationLogQR guideNot13;
        public bool isUpdate { get; set; }
        [Inject] public IJSRuntime JsRuntime { get; set; }
        /// <summary>
        /// openDialog calls this with true after loading finishes, without a null check, so a
        /// parent that opens the dialog must supply it.
        /// </summary>
        [Parameter]
        public Action<bool> dialogFinishedOpen { get; set; }

        /// <summary>
        /// False while openDialog is loading, and set to true only after the groups and company
        /// data have arrived.
        /// </summary>
        public bool hasScope { get; set; } = false;

        /// <summary>
        /// async void, so callers cannot await it. The end of loading is signalled only through
        /// dialogFinishedOpen, and an exception thrown here is not returned to the caller.
        /// </summary>
        public async void openDialog(List<QuickEstimateItemSelection> args, Orders _currentOrder,JobRequests? jr = null,string _tradeName="")
        {
            // A fresh JobRequests is created first so that nothing from the previous opening
            // carries over if no existing request is passed in.
            PageData = new JobRequests();
            currentOrder = _currentOrder;
            tradeName = _tradeName;
            hasScope = false;
            if (SpinnerObj22 != null)
                await SpinnerObj22.ShowAsync();
            selectedPlans.Clear();


            OfficeEmailTE = "";
            OfficeContactTE = "";


            QuoteItemsGridData.Clear();
                
            CustomersSuppliers.Clear();
            EmailsData.Clear();
             ReqEmailsData.Clear();

            PageData.ScopeOfWorks = "";
            PageData.EmailBody = "";

            Contacts.Clear();
            
            selectedFiletoUpload.Clear();
            step1 = false;
            step2 = false;
            step3 = false;
            // The items are copied into a new collection, so QuoteItemsGridData no longer refers
            // to the args list passed in.
            QuoteItemsGridData = new ObservableCollection<QuickEstimateItemSelection>(args.ToList());
            // The dialog appears before the server calls below finish, and the spinner shown above
            // covers the loading time.
            await DialogObj.ShowAsync();
            lookupAddress = "";
            // In update mode pageDataEntity and PageData refer to the same JobRequests object.
            if (jr != null)
            {
                 
                isUpdate = true;

                pageDataEntity = jr;
                PageData = jr;
            }
            else
            {
                await httpService.setToken();
                // For a new request the server-created entity is stored only in pageDataEntity.
                // PageData stays the blank object created above, with just RequestedJobDate set to
                // now.
                pageDataEntity = await _httpClient.GetFromJsonAsync<JobRequests>("/CreateNewQuoteRequest", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
                PageData.RequestedJobDate = DateTime.Now;
            }
            

             

            // Drop-downs are filled from PageData before parentID is taken from its CustomerID.
            await setDropDowns(PageData);
            parentID = PageData.CustomerID;

           
             SupsDefs.Clear();


            lookupAddress = "";


            // Cleared again just before refilling, so SupsDefs ends up holding only the groups
            // from this fetch.
            SupsDefs.Clear();
            await httpService.setToken();
            List<miniGroup> Menus = await _httpClient.GetFromJsonAsync<List<miniGroup>>("/GetGroupsMini", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            foreach (miniGroup tList in Menus)
            {

                SupsDefs.Add(tList);

            }


            await httpService.setToken();
            Company = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 });
            // Trailing spaces are trimmed from the trade name, so "Plumbing  " gives "Plumbing
            // Request". The default empty trade name gives " Request".
            PageData.Details = this.tradeName.TrimEnd(' ') + " Request";
            hasScope = true;
            notloaded = false;
            dialogFinishedOpen(true); 
            if (SpinnerObj22 != null)
                await SpinnerObj22.HideAsync();
            StateHasChanged();
        }
        
        
        
        
        
        /// <summary>
        /// Sends the current order's name and the trade name to the server and replaces
        /// ScopeOfWorks with the suggested text. It depends on currentOrder having been set by
        /// openDialog.
        /// </summary>
        public async Task getAIScope()
        {

            if (SpinnerObj22 != null)
                await SpinnerObj22.ShowAsync();

            aiQRDescData descriptionRequest = new aiQRDescData();
             
            descriptionRequest.workText = currentOrder.OrderName;
         
            descriptionRequest.tradename = tradeName;
            
            await httpService.setToken();

            JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            aiQRDesc? d = await (await _httpClient.PostAsJsonAsync("/GetAISuggestedQRDescriptionPara", descriptionRequest, options)).Content.ReadFromJsonAsync<aiQRDesc>(options);

            

                 
                    PageData.ScopeOfWorks = d.desc;

            StateHasChanged();
            if (SpinnerObj22 != null)
                await SpinnerObj22.HideAsync();




        }



        private async Task ShowToast()
        {
        }



        /// <summary>
        /// Adds picked files to loadedFiles while their running total stays under 30 MB. For files
        /// of 20, 15 and 5 MB the total becomes 20 (added), then 35 (alert), then 40 (alert), so
        /// once the limit is crossed every later file is rejected, however small.
        /// </summary>
        private async Task SingleUpload(InputFileChangeEventArgs e)
        {
            selectedFiletoUpload.Clear();


             


            long size = 0;
            var ff = e.GetMultipleFiles(maxAllowedFiles);
            foreach (var file in ff)
            {



                size=size+file.Size;
                
                // The check is against the cumulative size, not the size of this one file.
                if (size < 30 * 1024 * 1024)
                {
                    loadedFiles.Add(file);

                }
                else
                {
                    AlertDialogs.openDialog("Files too large", "Files must be less the 30MB in size.");
                }
                
            }


            // isdisab follows whether anything is waiting in loadedFiles, including files left
            // over from earlier picks.
            if (loadedFiles.Count > 0)
                isdisab = false;
            else
                isdisab = true;


            StateHasChanged();
        }


        /// <summary>
        /// Always returns true once setDocs has finished.
        /// </summary>
        public async Task<bool> getDocuments()
        {
            await setDocs();
            



            return true;
        }

        public ObservableCollection<Documents> DocsGridData { get; set; }

        /// <summary>
        /// Loads the request's non-image documents by RequestID and replaces DocsGridData with the
        /// result.
        /// </summary>
        public async Task<bool> setDocs()
        {
            // PageData is used as is and then cast back to JobRequests.
            object cd = PageData;
            jobRequestDocsData args = new jobRequestDocsData();
            args.ParentID = ((JobRequests)cd).RequestID;
            args.isImage = false;
            // At most 1000 documents are requested.
            args.MaxResults = 1000;

            await httpService.setToken(); 
            JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var request = await (await _httpClient.PostAsJsonAsync("/SearchJobRequestDocuments", args, options)).Content.ReadFromJsonAsync<List<Documents>>(options);



            DocsGridData = new ObservableCollection<Documents>(request);


            StateHasChanged();

            return true;

        }
        private async void Remove(IBrowserFile data)
        {
            selectedFiletoUpload.Remove(data);
            StateHasChanged();

        }

        public async void ClearFiles(MouseEventArgs args)
        {

            await ClearClick();
        }

        /// <summary>
        /// Sets canRenderPlans and re-renders on the renderer's context before calling
        /// plansLarger.openDialog with the current order.
        /// </summary>
        public async void AttachTakeOffs(MouseEventArgs args)
        {

            canRenderPlans = true;

            await InvokeAsync(StateHasChanged);

            // On platforms other than Android and iOS there is a one-second wait before the plans
            // dialog is opened.
            if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
             {
                await Task.Delay(1000);

            }
            plansLarger.openDialog( currentOrder);
        }

        public async Task ClearClick()
        {
            // The list is replaced by a new empty one rather than cleared, and Remove and
            // UploadFile afterwards work on this new list.
            selectedFiletoUpload = new List<IBrowserFile>();
            fileName = "";
            StateHasChanged();
        }




        //[RENDERING [38] - Method for deleting a request, including all child items and invitations]
        private async Task deleteRequest(JobRequests jobreq)
        {

            // The loop runs over a snapshot of the records, so changes to JobRequests_Rec during
            // the awaited calls do not break the enumeration.
            foreach (var item in jobreq.JobRequests_Rec.ToList())
            {

                // Casting QRIdentifiter to Guid throws InvalidOperationException when it is null.
                await removeInvit((Guid)item.QRIdentifiter, item);



            }


            StateHasChanged();
        }
        /// <summary>
        /// Cancels the invitation for one recipient, identified by its guid. Only when the server
        /// returns an order does it go on to delete that recipient record.
        /// </summary>
        private async Task removeInvit(Guid currentQRguid, JobRequests_Rec jobrec)
        {
            setCancelOrderReqData reqd = new setCancelOrderReqData();
            reqd.foreigncompanyGuid = currentQRguid;
            reqd.request = PageData;
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
            var res = await _httpClient.PutAsJsonAsync("/SetCancelOrderCSNoFormsForRequest", reqd, options);
            if (await res.Content.ReadFromJsonAsync<Orders>(options) != null)
            {
                bool lastone = false;
                // The count is read before the delete call, so a single remaining record means
                // this call removes the final one, and the dialog must then close.
                if (PageData.JobRequests_Rec.Count == 1)
                { lastone = true; }
                deleteRequestNoformsData argsd = new deleteRequestNoformsData();

                argsd.lastone = lastone;
                argsd.requestRec = jobrec;
                argsd.requests = PageData;
                await httpService.setToken();
                options = new JsonSerializerOptions { PropertyNameCaseInsensitive = false, ReferenceHandler = ReferenceHandler.Preserve, MaxDepth = 128 };
                var response = await _httpClient.PostAsJsonAsync("/DeleteReqRecCSNoForms", argsd, options);

                // Nothing is closed unless the server confirms the delete with true.
                if (await response.Content.ReadFromJsonAsync<bool>(options))
                {
                    if (lastone)
                    {
                        await DialogObj.HideAsync();
                        dialogClosed(null, QuoteItemsGridData);
                    }
                }

            }


        }
        /// <summary>
        /// Moves each file from loadedFiles into selectedFiletoUpload, rejecting files of 30 MB or
        /// more and files whose name is already in the list. Unlike SingleUpload, the size limit
        /// here applies to each file on its own.
        /// </summary>
        public async void UploadFile(MouseEventArgs args)
        {
            foreach (Microsoft.AspNetCore.Components.Forms.IBrowserFile selectedFetoUpload in loadedFiles)
            {


                if (selectedFetoUpload != null)
                {

                    if (selectedFetoUpload.Size < 30 * 1024 * 1024)
                    {
                        // Duplicates are detected by file name only, so two different files with
                        // the same name count as the same file.
                        if (selectedFiletoUpload.Any(x => x.Name == selectedFetoUpload.Name))
                        {
                            AlertDialogs.openDialog("File already exists", "File is already in upload list.");
                        }
                        else
                        {
                            selectedFiletoUpload.Add(selectedFetoUpload);
                        }
                    }
                    else
                    {
                        AlertDialogs.openDialog("File too large", "File must be less the 30MB in size.");
                    }


                }
            }

            // loadedFiles is emptied whether each file was accepted or rejected, so rejected files
            // must be picked again.
            loadedFiles.Clear(); 
            // inputFileId gets a fresh Guid after each move into the upload list.
            inputFileId = Guid.NewGuid();

            
            StateHasChanged();
        }
        public int counti2 = 0;
        CancellationTokenSource source;
        /// <summary>
        /// Counts files that have reached 100 percent and sends the email when the last one does.
        /// With three files, the first two completions raise counti2 to 1 and then 2, and on the
        /// third, 2 + 1 equals 3, so sendEmailOut runs.
        /// </summary>
        public async void trackProgress(int percentageLoaded)
        {
            // pointerValue is updated only after a 100 ms delay.
            await Task.Delay(100);
            pointerValue = percentageLoaded;

            if (counti2 + 1 == selectedFiletoUpload.Count() && percentageLoaded == 100)
            {
                await sendEmailOut();

                // Resetting here leaves counti2 at 0 after a send, ready for the next batch.
                counti2 = 0;
            }
            else if (percentageLoaded == 100)
            {
                counti2 = counti2 + 1;


            }

            await InvokeAsync(StateHasChanged);
        }

        private FileLoadingDialog LoadingDialogs;
        /// <summary>
        /// Closes the loading dialog and cancels any upload running under source.
        /// </summary>
        public async void diagClosedLoad(bool args)
        {
            LoadingDialogs.closeDialog();

            if (source != null)
            {
                source.Cancel();
            }
        }



        public JobRequests pageDataEntity;

        public SfRichTextEditor scopeofworkInfo;
        public SfRichTextEditor invitiationMessage;

        private AlertDialog AlertDialogs;
      
        public Companies Company;


        public IBrowserFile selectedFetoUpload;

        private bool isOpening;

        public bool canRenderCustomerDetails = false;
        public bool canRenderSiteDetails = false;



        public bool canRenderContactsDetails = false;
        public bool canRenderContactsCustCreateDetails = false;
        public bool canRenderContactsSiteCreateDetails = false;
        public bool canRenderCustCreateDetails = false;
        public bool canshowsiteproperty = false;


        CancellationTokenSource prevcancellationTokenSource;
         
        public int counti=0;
        /// <summary>
        /// Starts at 0.
        /// </summary>
        private long countryID = new long();
        public bool emailSent = false;

        private SfListView<IBrowserFile> DocsListBoxObj;

        private SfListView<EmailData> EmailListBoxObj;

        public bool renderacttype;
        /// <summary>
        /// Twenty nullable slots, all null at first.
        /// </summary>
        private int?[] selectVals = new int?[20];

        /// <summary>
        /// openDialog sets all three steps back to false.
        /// </summary>
        private bool step1 = false;
        private bool step2 = false;
        private bool step3 = false;

        private longLatRet userLongLat = new longLatRet();
    }
}
