/*
 * A modal Blazor dialog for editing one SMS template, with its markup built in BuildRenderTree. A
 * caller passes openDialog the current text, an smsType and a property name. The dialog's
 * VisibleChanged callback then runs loadDataForMerge, which fills a grouped list of merge fields
 * chosen by smsType and fetches regional labels for the county and postcode entries over HTTP.
 * Picking a list entry looks up its placeholder, copies it to the clipboard through JS interop and
 * shows a toast; the user then pastes it into a 255-character text box bound to _editSMSTemplate.
 * Ok passes the edited text and the property name back through dialogClosed before hiding, while
 * Close only hides. The company country used by the regional lookups is fetched on first render
 * into a static field shared by every instance.
 */
using Microsoft.JSInterop;
using Syncfusion.Blazor.Notifications;
using System.Collections.ObjectModel;
using mibetix.shared.ModelsEx;
using mibetix.shared.ModelsCore;
using Syncfusion.Blazor.DropDowns;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Net.Http.Json;
using Syncfusion.Blazor.Popups;
using Microsoft.AspNetCore.Components.Web;
using System.ComponentModel;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Buttons;
using System.Collections;
using System.Linq.Expressions;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.ModelsAuthCore;
namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// Besides being opened from a parent through openDialog, this route also makes the component
    /// reachable as a page at this path.
    /// </summary>
    [Route("/GenericDialogs/SMSTemplateDialog")]
    public class SMSTemplateDialog : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Text of the toast shown after each copy; BuildRenderTree passes it as the toast's
        /// Content.
        /// </summary>
        private string ToastContent { get; set; } = "Copied to your clipboard";
        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        /// <summary>
        /// Created once, on the first render, and released by both Dispose and DisposeAsync.
        /// </summary>
        private DotNetObjectReference<SMSTemplateDialog> ObjectReference;
        [Inject]
        private HttpService httpService { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }
        /// <summary>
        /// Data source of the merge-field list box. loadDataForMerge replaces the whole collection
        /// rather than editing it, so the list box gets a new instance on each load.
        /// </summary>
        public ObservableCollection<MergeFieldData> MergeData = new ObservableCollection<MergeFieldData>();
        public List<string> toolBarForSpare = new List<string>();
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
        /// <summary>
        /// Passed to the text box as raw HTML attributes, so the browser's maxlength caps the SMS
        /// text at 255 characters.
        /// </summary>
        private Dictionary<string, Object> htmlAttribute { get; set; } = new Dictionary<string, Object>()
        {
          { "maxlength", "255"}
        };
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;

        public string titleHeader = "Alert";
        public string contentText = "";
        /// <summary>
        /// The template text being edited: set by openDialog, updated on every text box change, and
        /// handed back to the caller by CloseAlert.
        /// </summary>
        private string _editSMSTemplate = "";
        /// <summary>
        /// Supplied by openDialog and returned unchanged through dialogClosed when Ok is pressed.
        /// </summary>
        private string _propName = "";

        public bool CanRender { get; set; }
        private int ddParentID { get; set; }

        /// <summary>
        /// One list box entry. Text is the label shown and Type is the heading the entry is grouped
        /// under. Id is the value the list box reports on selection and the key passed to
        /// GetEMailTemplatePlaceholder. Ids are unique across all groups in loadDataForMerge, so a
        /// selection maps to exactly one entry.
        /// </summary>
        public class MergeFieldData
        {
            public string Text { get; set; }
            public string Id { get; set; }
            public string Type { get; set; }
        }

        /// <summary>
        /// Called only from CloseAlert, with true, the edited text and the property name from
        /// openDialog. The parent must set it, because CloseAlert invokes it without a null check
        /// and would throw before hiding the dialog.
        /// </summary>
        [Parameter]
        public Action<bool, string, string> dialogClosed { get; set; }



        /// <summary>
        /// The sfToast reference of controller.
        /// </summary>
        SfToast ToastObj;

        /// <summary>
        /// The sfDialog reference of controller.
        /// </summary>
        SfDialog DialogObjLoad;
        /// <summary>
        /// Starts out null; in this component only the dispose methods touch it.
        /// </summary>
        public List<SpareDropdownValues> entityData { get; set; }
        public ObservableCollection<SpareDropdownValues> GridData { get; set; }
        /// <summary>
        /// Selects which merge-field groups loadDataForMerge offers. openDialog sets it, and
        /// visChangedCustomer reads it each time the dialog becomes visible.
        /// </summary>
        public int smsType = 0;
        /// <summary>
        /// Stores the caller's values and re-renders first, so the text box already holds
        /// editSMSTemplate when the dialog appears. DialogObjLoad is captured during the first
        /// render, so this must not be called before the component has rendered once. The merge
        /// list is not built here; visChangedCustomer rebuilds it from smsType when the dialog
        /// reports becoming visible.
        /// </summary>
        public async System.Threading.Tasks.Task openDialog(string editSMSTemplate, int _smsType, string propName)
        {
            smsType = _smsType;

            _propName = propName;
            _editSMSTemplate = editSMSTemplate;
            StateHasChanged();
            await DialogObjLoad.ShowAsync();
        }

        /// <summary>
        /// The sfGrid2 is the reference of GridComponent.
        /// </summary>
        private SfGrid<SpareDropdownValues> spareDataGrid;


        /// <summary>
        /// Copies the placeholder of the selected merge field to the clipboard.
        /// </summary>
        /// <param name="args">Contains the collection of event arguments.</param>
        public async void mergeItemSelected2(ListBoxChangeEventArgs<string[], MergeFieldData> args)
        {
            // args.Value holds the selected Id strings, because the field settings map Value to
            // Id. An empty selection does nothing, and only the first selected Id is used.
            if (args.Value.Count() > 0)
            {
                var enTplace = EmailTemplatePlaceholders.GetEMailTemplatePlaceholder(args.Value[0]);
                // Removes every \n and \r so the copied placeholder is a single line; for example
                // "A\r\nB" becomes "AB".
                enTplace = enTplace.Replace("\n", "").Replace("\r", "");
                await this.CopyTextToClipboard(enTplace);
                // Shown only after the copy call returns, with the fixed ToastContent text and the
                // 1500 ms timeout set in BuildRenderTree.
                await this.ToastObj.ShowAsync();
            }
        }

        public Syncfusion.Blazor.Inputs.SfTextBox smsTextInfo;
        /// <summary>
        /// Holds the interop wrapper created by the most recent copy.
        /// </summary>
        public ScreenSizeJSInterop JSscreen { get; set; }
        /// <summary>
        /// Builds a new ScreenSizeJSInterop around the injected runtime on each call and stores it
        /// in JSscreen. It always returns true once the copy call completes; a failed copy surfaces
        /// as an exception from the await rather than as false.
        /// </summary>
        private async Task<bool> CopyTextToClipboard(string Text)
        {
            JSscreen = new ScreenSizeJSInterop(JSRuntime);
            await JSscreen.copyToClipboard(Text);
            return true;
        }

        /// <summary>
        /// Builds the list box entries for one smsType by appending groups in a fixed order; within
        /// a group, entries follow the code, not Id order. Groups per type: customers for 0, 2, 3
        /// and 4; sites for 0, 2 and 4; jobs for 0 and 4; estimate for 3; assets for 4; company and
        /// user for 0 to 4; inventory for 1; contract for 2 and 4. Any other value gives an empty
        /// list. For example, 3 yields 13 customer, 13 estimate, 16 company and 1 user entry, 43 in
        /// all.
        /// </summary>
        public async Task<bool> loadDataForMerge(int smsType)
        {
            List<MergeFieldData> MergeDataL = new List<MergeFieldData>();

            if (smsType == 0 || smsType == 2 || smsType == 3 || smsType == 4)
            {
                MergeDataL.Add(new MergeFieldData() { Text = "Customer Name", Id = "0", Type = "customers" });
                MergeDataL.Add(new MergeFieldData() { Text = "Customer Postal Name", Id = "1", Type = "customers" });
                MergeDataL.Add(new MergeFieldData() { Text = "Customer Address 1", Id = "2", Type = "customers" });
                MergeDataL.Add(new MergeFieldData() { Text = "Customer Address 2", Id = "3", Type = "customers" });
                MergeDataL.Add(new MergeFieldData() { Text = "Customer Address 3", Id = "4", Type = "customers" });
                MergeDataL.Add(new MergeFieldData() { Text = "Customer Address 4", Id = "5", Type = "customers" });
                MergeDataL.Add(new MergeFieldData() { Text = "Customer City", Id = "6", Type = "customers" });
                // Each getRegionalRename call makes two POST requests and is awaited in turn, so
                // the lookups run one after another. smsType 4 makes eight such calls, 16
                // requests, before the list is assigned.
                MergeDataL.Add(new MergeFieldData() { Text = await getRegionalRename("Customer {County}"), Id = "7", Type = "customers" });
                MergeDataL.Add(new MergeFieldData() { Text = await getRegionalRename("Customer {Postcode}"), Id = "8", Type = "customers" });
                MergeDataL.Add(new MergeFieldData() { Text = "Customer Country", Id = "9", Type = "customers" });
                MergeDataL.Add(new MergeFieldData() { Text = "Customer Contact Name", Id = "10", Type = "customers" });
                MergeDataL.Add(new MergeFieldData() { Text = "Customer Contact Phone", Id = "11", Type = "customers" });
                MergeDataL.Add(new MergeFieldData() { Text = "Customer Contact Email", Id = "12", Type = "customers" });
            }
            if (smsType == 0 || smsType == 2 || smsType == 4)
            {
                MergeDataL.Add(new MergeFieldData() { Text = "Site Name", Id = "20", Type = "sites" });
                MergeDataL.Add(new MergeFieldData() { Text = "Site Postal Name", Id = "21", Type = "sites" });
                MergeDataL.Add(new MergeFieldData() { Text = "Site Address 1", Id = "22", Type = "sites" });
                MergeDataL.Add(new MergeFieldData() { Text = "Site Address 2", Id = "23", Type = "sites" });
                MergeDataL.Add(new MergeFieldData() { Text = "Site Address 3", Id = "24", Type = "sites" });
                MergeDataL.Add(new MergeFieldData() { Text = "Site Address 4", Id = "25", Type = "sites" });
                MergeDataL.Add(new MergeFieldData() { Text = "Site City", Id = "26", Type = "sites" });
                MergeDataL.Add(new MergeFieldData() { Text = await getRegionalRename("Site {County}"), Id = "27", Type = "sites" });
                MergeDataL.Add(new MergeFieldData() { Text = await getRegionalRename("Site {Postcode}"), Id = "28", Type = "sites" });
                MergeDataL.Add(new MergeFieldData() { Text = "Site Country", Id = "29", Type = "sites" });
                MergeDataL.Add(new MergeFieldData() { Text = "Site Contact Name", Id = "30", Type = "sites" });
                MergeDataL.Add(new MergeFieldData() { Text = "Site Contact Phone", Id = "31", Type = "sites" });
                MergeDataL.Add(new MergeFieldData() { Text = "Site Contact Email", Id = "32", Type = "sites" });
            }
            if (smsType == 0 || smsType == 4)
            {
                // Ids here are not in list order (44 and 45 come before 40). Each entry's Id, not
                // its position, decides which placeholder is copied.
                MergeDataL.Add(new MergeFieldData() { Text = "Job ID", Id = "44", Type = "jobs" });
                MergeDataL.Add(new MergeFieldData() { Text = "Project ID", Id = "45", Type = "jobs" });
                MergeDataL.Add(new MergeFieldData() { Text = "Work to be done", Id = "40", Type = "jobs" });
                MergeDataL.Add(new MergeFieldData() { Text = "Work done", Id = "41", Type = "jobs" });
                MergeDataL.Add(new MergeFieldData() { Text = "Job Type", Id = "42", Type = "jobs" });
                MergeDataL.Add(new MergeFieldData() { Text = "Job Status", Id = "43", Type = "jobs" });
                MergeDataL.Add(new MergeFieldData() { Text = "Spare 1", Id = "50", Type = "jobs" });
                MergeDataL.Add(new MergeFieldData() { Text = "Spare 2", Id = "51", Type = "jobs" });
                MergeDataL.Add(new MergeFieldData() { Text = "Spare 3", Id = "52", Type = "jobs" });
                MergeDataL.Add(new MergeFieldData() { Text = "Spare 4", Id = "53", Type = "jobs" });
                MergeDataL.Add(new MergeFieldData() { Text = "Estimated Job Date", Id = "55", Type = "jobs" });
                MergeDataL.Add(new MergeFieldData() { Text = "Visit Date", Id = "162", Type = "jobs" });
                MergeDataL.Add(new MergeFieldData() { Text = "Job complete", Id = "57", Type = "jobs" });
                MergeDataL.Add(new MergeFieldData() { Text = "Job cancelled", Id = "58", Type = "jobs" });
            }
            if (smsType == 3)
            {
                MergeDataL.Add(new MergeFieldData() { Text = "Estimate ID", Id = "300", Type = "estimate" });
                MergeDataL.Add(new MergeFieldData() { Text = "Estimate Date", Id = "301", Type = "estimate" });
                MergeDataL.Add(new MergeFieldData() { Text = "Reference", Id = "302", Type = "estimate" });
                MergeDataL.Add(new MergeFieldData() { Text = "Net", Id = "303", Type = "estimate" });
                MergeDataL.Add(new MergeFieldData() { Text = "Gross", Id = "304", Type = "estimate" });
                MergeDataL.Add(new MergeFieldData() { Text = "Note", Id = "305", Type = "estimate" });
                MergeDataL.Add(new MergeFieldData() { Text = "Spare 1", Id = "306", Type = "estimate" });
                MergeDataL.Add(new MergeFieldData() { Text = "Spare 2", Id = "307", Type = "estimate" });
                MergeDataL.Add(new MergeFieldData() { Text = "Spare 3", Id = "308", Type = "estimate" });
                MergeDataL.Add(new MergeFieldData() { Text = "Spare 4", Id = "309", Type = "estimate" });
                MergeDataL.Add(new MergeFieldData() { Text = "Spare 5", Id = "310", Type = "estimate" });
                MergeDataL.Add(new MergeFieldData() { Text = "Order Taken By", Id = "311", Type = "estimate" });
                MergeDataL.Add(new MergeFieldData() { Text = "Requested Date", Id = "312", Type = "estimate" });
            }
            if (smsType == 4)
            {
                MergeDataL.Add(new MergeFieldData() { Text = "Asset ID", Id = "136", Type = "assets" });
                MergeDataL.Add(new MergeFieldData() { Text = "Asset Address 1", Id = "137", Type = "assets" });
                MergeDataL.Add(new MergeFieldData() { Text = "Asset Address 2", Id = "138", Type = "assets" });
                MergeDataL.Add(new MergeFieldData() { Text = "Asset Address 3", Id = "139", Type = "assets" });
                MergeDataL.Add(new MergeFieldData() { Text = "Asset Address 4", Id = "140", Type = "assets" });
                MergeDataL.Add(new MergeFieldData() { Text = "Asset City", Id = "141", Type = "assets" });
                MergeDataL.Add(new MergeFieldData() { Text = await getRegionalRename("Asset {County}"), Id = "142", Type = "assets" });
                MergeDataL.Add(new MergeFieldData() { Text = await getRegionalRename("Asset {Postcode}"), Id = "143", Type = "assets" });
                MergeDataL.Add(new MergeFieldData() { Text = "Asset Country", Id = "144", Type = "assets" });
                MergeDataL.Add(new MergeFieldData() { Text = "Asset Name", Id = "145", Type = "assets" });
                MergeDataL.Add(new MergeFieldData() { Text = "Asset Serial Number", Id = "146", Type = "assets" });
                MergeDataL.Add(new MergeFieldData() { Text = "Asset Details", Id = "147", Type = "assets" });
                MergeDataL.Add(new MergeFieldData() { Text = "Asset Warranty Start", Id = "148", Type = "assets" });
                MergeDataL.Add(new MergeFieldData() { Text = "Asset Warranty End", Id = "149", Type = "assets" });
                MergeDataL.Add(new MergeFieldData() { Text = "Asset Warranty Start Other", Id = "150", Type = "assets" });
                MergeDataL.Add(new MergeFieldData() { Text = "Asset Warranty End Other", Id = "151", Type = "assets" });
                MergeDataL.Add(new MergeFieldData() { Text = "Asset Type", Id = "152", Type = "assets" });
                MergeDataL.Add(new MergeFieldData() { Text = "Asset Sub Type", Id = "153", Type = "assets" });
            }
            // Covers every smsType from 0 to 4, so the company fields and Assigned User appear for
            // every recognised type. The user entry carries its own Type, so it forms a separate
            // group.
            if (smsType == 0 || smsType == 1 || smsType == 2 || smsType == 3 || smsType == 4)
            {
                MergeDataL.Add(new MergeFieldData() { Text = "Company Name", Id = "80", Type = "company" });
                MergeDataL.Add(new MergeFieldData() { Text = "Company Logo", Id = "81", Type = "company" });
                MergeDataL.Add(new MergeFieldData() { Text = "Company Address 1", Id = "82", Type = "company" });
                MergeDataL.Add(new MergeFieldData() { Text = "Company Address 2", Id = "83", Type = "company" });
                MergeDataL.Add(new MergeFieldData() { Text = "Company Address 3", Id = "84", Type = "company" });
                MergeDataL.Add(new MergeFieldData() { Text = "Company Address 4", Id = "85", Type = "company" });
                MergeDataL.Add(new MergeFieldData() { Text = "Company City", Id = "86", Type = "company" });
                MergeDataL.Add(new MergeFieldData() { Text = await getRegionalRename("Company {County}"), Id = "87", Type = "company" });
                MergeDataL.Add(new MergeFieldData() { Text = await getRegionalRename("Company {Postcode}"), Id = "88", Type = "company" });
                MergeDataL.Add(new MergeFieldData() { Text = "Company Country", Id = "89", Type = "company" });
                MergeDataL.Add(new MergeFieldData() { Text = "Company Email", Id = "90", Type = "company" });
                MergeDataL.Add(new MergeFieldData() { Text = "Company Phone", Id = "91", Type = "company" });
                MergeDataL.Add(new MergeFieldData() { Text = "Company Fax", Id = "92", Type = "company" });
                MergeDataL.Add(new MergeFieldData() { Text = "Company Website", Id = "93", Type = "company" });
                MergeDataL.Add(new MergeFieldData() { Text = "Company Contact", Id = "94", Type = "company" });
                MergeDataL.Add(new MergeFieldData() { Text = "Company VAT No", Id = "95", Type = "company" });
                MergeDataL.Add(new MergeFieldData() { Text = "Assigned User", Id = "100", Type = "user" });
            }
            if (smsType == 1)
            {
                MergeDataL.Add(new MergeFieldData() { Text = "Minimum Level", Id = "109", Type = "inventory" });
                MergeDataL.Add(new MergeFieldData() { Text = "Reorder Level", Id = "110", Type = "inventory" });
                MergeDataL.Add(new MergeFieldData() { Text = "Current Quantity", Id = "111", Type = "inventory" });
                MergeDataL.Add(new MergeFieldData() { Text = "Stock ID", Id = "112", Type = "inventory" });
                MergeDataL.Add(new MergeFieldData() { Text = "Stock Code", Id = "113", Type = "inventory" });
                MergeDataL.Add(new MergeFieldData() { Text = "Stock Description", Id = "114", Type = "inventory" });
                MergeDataL.Add(new MergeFieldData() { Text = "Stock Name", Id = "115", Type = "inventory" });
            }
            if (smsType == 2 || smsType == 4)
            {
                MergeDataL.Add(new MergeFieldData() { Text = "Contract ID", Id = "116", Type = "contract" });
                MergeDataL.Add(new MergeFieldData() { Text = "Start Date", Id = "117", Type = "contract" });
                MergeDataL.Add(new MergeFieldData() { Text = "End Date", Id = "118", Type = "contract" });
                MergeDataL.Add(new MergeFieldData() { Text = "Description", Id = "119", Type = "contract" });
                MergeDataL.Add(new MergeFieldData() { Text = "Contract Value", Id = "120", Type = "contract" });
                MergeDataL.Add(new MergeFieldData() { Text = "Next Billing Date", Id = "121", Type = "contract" });
                MergeDataL.Add(new MergeFieldData() { Text = "Last Billing Date", Id = "122", Type = "contract" });
                MergeDataL.Add(new MergeFieldData() { Text = "Billing Period", Id = "123", Type = "contract" });
                MergeDataL.Add(new MergeFieldData() { Text = "Billing Unit", Id = "124", Type = "contract" });
                MergeDataL.Add(new MergeFieldData() { Text = "Contract Type", Id = "125", Type = "contract" });
                MergeDataL.Add(new MergeFieldData() { Text = "ContractSpare1", Id = "126", Type = "contract" });
                MergeDataL.Add(new MergeFieldData() { Text = "ContractSpare2", Id = "127", Type = "contract" });
                MergeDataL.Add(new MergeFieldData() { Text = "ContractSpare3", Id = "128", Type = "contract" });
                MergeDataL.Add(new MergeFieldData() { Text = "ContractSpare4", Id = "129", Type = "contract" });
                MergeDataL.Add(new MergeFieldData() { Text = "ContractSpare5", Id = "130", Type = "contract" });
                MergeDataL.Add(new MergeFieldData() { Text = "Stock Discount Percent", Id = "131", Type = "contract" });
                MergeDataL.Add(new MergeFieldData() { Text = "NonStock Discount Percent", Id = "132", Type = "contract" });
                MergeDataL.Add(new MergeFieldData() { Text = "Freetext Discount Percent", Id = "133", Type = "contract" });
                MergeDataL.Add(new MergeFieldData() { Text = "Initial FreeHours", Id = "134", Type = "contract" });
                MergeDataL.Add(new MergeFieldData() { Text = "FreeHours Taken", Id = "135", Type = "contract" });
            }

            // Replaces the collection and re-renders so the list box picks up the new DataSource;
            // the method always returns true.
            MergeData = new ObservableCollection<MergeFieldData>(MergeDataL);
            StateHasChanged();
            return true;
        }

        /// <summary>
        /// Hides the dialog without invoking dialogClosed, the same as the Close button.
        /// </summary>
        public async void closeDialog()
        {
            await this.DialogObjLoad.HideAsync();
        }

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        /// <summary>
        /// Static, so one value is shared by every instance of this component. Each instance
        /// overwrites it on its first render. getRegionalRename posts whatever it holds at call
        /// time, which is the default-constructed Countries if no fetch has finished yet.
        /// </summary>
        public static Countries companyCountry = new Countries();
        /// <summary>
        /// Ok button handler. It reports the edit before hiding, so the parent receives
        /// _editSMSTemplate as last set by the text box's ValueChanged.
        /// </summary>
        public async void CloseAlert(MouseEventArgs args)
        {

            this.dialogClosed.Invoke(true, _editSMSTemplate, _propName);
            await this.DialogObjLoad.HideAsync();


        }
        /// <summary>
        /// Close button handler. It hides without calling dialogClosed, so text box edits are not
        /// reported; _editSMSTemplate keeps them until the next openDialog overwrites it.
        /// </summary>
        public async void CloseCancelAlert(MouseEventArgs args)
        {
            await this.DialogObjLoad.HideAsync();
        }
        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// Bound to the dialog's VisibleChanged. Only a change to visible reloads the merge list,
        /// using the smsType stored by openDialog. Hiding does nothing, so the previous list stays
        /// in MergeData until the next show.
        /// </summary>
        public async void visChangedCustomer(bool args)
        {
            if (args)
            {
                await this.loadDataForMerge(smsType);
            }
        }
        /// <summary>
        /// Like visChangedCustomer, but it always loads the smsType 1 set (company, user and
        /// inventory fields) and ignores the stored smsType.
        /// </summary>
        public async void visChangedInventory(bool args)
        {
            if (args)
            {
                await this.loadDataForMerge(1);
            }
        }
        public async void mergeItemSelected(DropEventArgs<MergeFieldData> args)
        {
            var jh = EmailTemplatePlaceholders.GetEMailTemplatePlaceholder(args.Items.FirstOrDefault().Id);
        }

        /// <summary>
        /// Runs its setup once, on the first render, after the toast and dialog references have
        /// been captured. The fetched country replaces the static companyCountry used by every
        /// later getRegionalRename call.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Created here rather than at construction, so both dispose methods find null if
                // the component is removed before its first render reaches this point.
                this.ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;

                await httpService.setToken();
                // Property names are case-sensitive, and the Preserve handler writes and reads
                // $id/$ref metadata, so the server's JSON must match on both counts.
                // getRegionalRename builds identical options.
                var options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                companyCountry = await _httpClient.GetFromJsonAsync<Countries>("/GetCompanyCountry", options);

            }
        }

        /// <summary>
        /// Resolves one label through two requests. The first posts companyCountry to
        /// /GetRegionalVocabs and reads back a list of RegionalVocab. The second posts the input
        /// string together with that list to /GetRegionalVocab and returns the value field of the
        /// reply. The input is sent unchanged, braces included, e.g. "Customer {Postcode}". The
        /// vocab list is fetched again on every call.
        /// </summary>
        public async Task<string> getRegionalRename(string value)
        {
            await httpService.setToken();
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response1 = await _httpClient.PostAsJsonAsync<Countries>("/GetRegionalVocabs", companyCountry, options);
            var responseRegionalVocabs = await response1.Content.ReadFromJsonAsync<List<RegionalVocab>>(options);
            // The token is set again before the second request, as before every request in this
            // component.
            await httpService.setToken();
            regionalVocabData rData = new regionalVocabData() { value = value, regionalV = responseRegionalVocabs };
            var response2 = await _httpClient.PostAsJsonAsync<regionalVocabData>("/GetRegionalVocab", rData, options);
            var responseRet = await response2.Content.ReadFromJsonAsync<regionalVocabRetData>(options);

            return responseRet.value;

        }

        public async void DisposeOld()
        {
            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }

        /// <summary>
        /// Builds the toast, then the dialog inside a div with id targetSMSTemplateDialog, then a
        /// style block. Sequence numbers are fixed literals that Blazor's diff uses to match frames
        /// between renders, so any new frame needs a number not already used in this method.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SfToast>(0);
            builder.AddAttribute(1, "Title", "Copy to clipboard");
            builder.AddAttribute(2, "Timeout", 1500);
            builder.AddAttribute(3, "Icon", "e-meeting");
            builder.AddAttribute(4, "Content", ToastContent);
            // The toast's child content sets fade-in and fade-out animations and places the toast
            // at the right edge.
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(toastBuilder =>
            {
                toastBuilder.OpenComponent<ToastAnimationSettings>(6);
                toastBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(animationBuilder =>
                {
                    animationBuilder.OpenComponent<ToastShowAnimationSettings>(8);
                    animationBuilder.AddAttribute(9, "Effect", ToastEffect.FadeIn);
                    animationBuilder.CloseComponent();
                    animationBuilder.OpenComponent<ToastHideAnimationSettings>(10);
                    animationBuilder.AddAttribute(11, "Effect", ToastEffect.FadeOut);
                    animationBuilder.CloseComponent();
                }));
                toastBuilder.CloseComponent();
                toastBuilder.OpenComponent<ToastPosition>(12);
                toastBuilder.AddAttribute(13, "X", "Right");
                toastBuilder.CloseComponent();
            }));
            // Reference captures come after every attribute of their component, because Blazor
            // accepts attributes only directly after the open frame.
            builder.AddComponentReferenceCapture(14, value => ToastObj = (SfToast)value);
            builder.CloseComponent();

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "id", "targetSMSTemplateDialog");
            builder.OpenComponent<SfDialog>(17);
            builder.AddAttribute(18, "ZIndex", 1200d);
            builder.AddAttribute(19, "Height", "100%");
            // Starts hidden. openDialog shows it through the captured reference, and each
            // visibility change goes to visChangedCustomer.
            builder.AddAttribute(20, "Visible", false);
            builder.AddAttribute(21, "VisibleChanged", EventCallback.Factory.Create<bool>(this, visChangedCustomer));
            builder.AddAttribute(22, "Width", "750px");
            builder.AddAttribute(23, "IsModal", true);
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                // DialogTemplates supplies the fixed header text and the content: the merge list,
                // the text box, and the Ok and Close buttons.
                dialogBuilder.OpenComponent<DialogTemplates>(25);
                dialogBuilder.AddAttribute(26, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddMarkupContent(27, "<div style=\"text-align: left;font-weight:350;\">SMS Template Edit</div>");
                }));
                dialogBuilder.AddAttribute(28, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.OpenElement(29, "div");
                    contentBuilder.AddMarkupContent(30, "<div class=\"mb-4\">Create SMS message below. Click items to copy to your clipboard then paste into the textbox.</div>");

                    contentBuilder.OpenElement(31, "div");
                    contentBuilder.AddAttribute(32, "class", "row");

                    contentBuilder.OpenElement(33, "div");
                    contentBuilder.AddAttribute(34, "class", "col-xs-44 col-sm-4 col-lg-4 col-md-4 pl-0 mb-2");
                    contentBuilder.OpenComponent<SfListBox<string[], MergeFieldData>>(35);
                    // The list box takes MergeData as it stands at render time, which is why
                    // loadDataForMerge re-renders after replacing it.
                    contentBuilder.AddAttribute(36, "DataSource", MergeData);
                    contentBuilder.AddAttribute(37, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
                    contentBuilder.AddAttribute(38, "AllowDragAndDrop", false);
                    contentBuilder.AddAttribute(39, "AllowFiltering", false);
                    contentBuilder.AddAttribute(40, "FilterBarPlaceholder", "search");
                    contentBuilder.AddAttribute(41, "Height", "600px");
                    contentBuilder.AddAttribute(42, "ChildContent", (RenderFragment)(listBuilder =>
                    {
                        listBuilder.OpenComponent<ListBoxEvents<string[], MergeFieldData>>(43);
                        listBuilder.AddAttribute(44, "ValueChange", EventCallback.Factory.Create<ListBoxChangeEventArgs<string[], MergeFieldData>>(this, mergeItemSelected2));
                        listBuilder.CloseComponent();
                        listBuilder.OpenComponent<ListBoxFieldSettings>(45);
                        // Groups entries under their Type string, shows Text, and reports Id as
                        // the selected value that mergeItemSelected2 reads.
                        listBuilder.AddAttribute(46, "GroupBy", "Type");
                        listBuilder.AddAttribute(47, "Text", "Text");
                        listBuilder.AddAttribute(48, "Value", "Id");
                        listBuilder.CloseComponent();
                    }));
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();

                    contentBuilder.OpenElement(49, "div");
                    contentBuilder.AddAttribute(50, "class", "col-xs-2 col-sm-2 col-lg-2 col-md-2 pl-0 mb-2");
                    contentBuilder.AddMarkupContent(51, "<div class=\"mb-4\">Enter SMS text</div>");
                    contentBuilder.OpenComponent<SfTextBox>(52);
                    contentBuilder.AddAttribute(53, "HtmlAttributes", htmlAttribute);
                    contentBuilder.AddAttribute(54, "Multiline", true);
                    contentBuilder.AddAttribute(55, "Width", "400px");
                    // Value, ValueChanged and ValueExpression together give two-way binding to
                    // _editSMSTemplate. The callback's receiver is this component, so each change
                    // also re-renders it.
                    contentBuilder.AddAttribute(56, "Value", _editSMSTemplate);
                    contentBuilder.AddAttribute(57, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { _editSMSTemplate = value; }));
                    contentBuilder.AddAttribute(58, "ValueExpression", (Expression<Func<string>>)(() => _editSMSTemplate));
                    contentBuilder.AddComponentReferenceCapture(59, value => smsTextInfo = (SfTextBox)value);
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();

                    contentBuilder.CloseElement();

                    contentBuilder.OpenElement(60, "div");
                    contentBuilder.AddAttribute(61, "style", "margin-top: 50px !important");
                    contentBuilder.AddAttribute(62, "class", "ml-2");
                    contentBuilder.OpenComponent<SfButton>(63);
                    // Ok goes through CloseAlert and reports the edit; Close goes through
                    // CloseCancelAlert and only hides.
                    contentBuilder.AddAttribute(64, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseAlert));
                    contentBuilder.AddAttribute(65, "CssClass", "e-success");
                    contentBuilder.AddAttribute(66, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(67, "Ok")));
                    contentBuilder.CloseComponent();
                    contentBuilder.OpenComponent<SfButton>(68);
                    contentBuilder.AddAttribute(69, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseCancelAlert));
                    contentBuilder.AddAttribute(70, "CssClass", "e-warning e-outline");
                    contentBuilder.AddAttribute(71, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(72, "Close")));
                    contentBuilder.CloseComponent();
                    contentBuilder.CloseElement();

                    contentBuilder.CloseElement();
                }));
                dialogBuilder.CloseComponent();
                // The dialog is placed horizontally centred at the top of its target.
                dialogBuilder.OpenComponent<DialogPositionData>(73);
                dialogBuilder.AddAttribute(74, "X", "center");
                dialogBuilder.AddAttribute(75, "Y", "top");
                dialogBuilder.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(76, value => DialogObjLoad = (SfDialog)value);
            builder.CloseComponent();
            builder.CloseElement();

            // Global styles rendered with the component. Unscoped selectors such as html, body and
            // td apply to the whole page while it is mounted, including overflow hidden on html
            // and body.
            builder.AddMarkupContent(77, @"<style>
    html,
    body,
    #container {
        height: 100%;
        overflow: hidden;
        width: 100%;
    }


    tempInvis {
        visibility: hidden;
    }

    .DialogClass {
        max-width: 450px;
    }

    #defaultDialog table,
    #defaultDialog th,
    #defaultDialog td {
        border: 1px solid #D8D8D8;
        border-collapse: collapse;
    }

    #container {
        height: 365px;
    }

    #defaultDialog .e-dialog .e-footer-content {
        padding: 0px 10px 10px;
    }

    #target {
        min-height: 450px;
        height: 100%;
    }

    .e-dialog .e-dlgcontent {
        padding: 10px 16px 10px;
    }

    .e-radio + label .e-label {
        line-height: 18px;
    }

    td {
        padding: 4px;
    }
</style>");
        }

        /// <summary>
        /// Clears GridData and entityData only when they are non-null, since neither has an
        /// initializer. toolBarForSpare is created with the object, so it needs no check. Finally
        /// it releases the JS object reference; every step runs synchronously.
        /// </summary>
        public async ValueTask DisposeAsync()
        {

            if (this.GridData != null)
            {
                this.GridData.Clear();
            }
            if (entityData != null)
                entityData.Clear();
            toolBarForSpare.Clear();


            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }
        /// <summary>
        /// Runs the same steps as DisposeAsync, so either path leaves the lists cleared and the JS
        /// reference released.
        /// </summary>
        public async void Dispose()
        {
            if (this.GridData != null)
            {
                this.GridData.Clear();
            }
            if (entityData != null)
                entityData.Clear();
            toolBarForSpare.Clear();


            if (ObjectReference != null)
                ObjectReference?.Dispose();
        }
    }
}
