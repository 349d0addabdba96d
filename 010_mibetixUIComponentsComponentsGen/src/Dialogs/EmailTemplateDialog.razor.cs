/*
 * A routable Blazor component that hosts a modal dialog for editing an email template's subject
 * and HTML body next to a grouped list of merge fields. A caller passes the current values and a
 * type code to openDialog, which stores them and shows the dialog. When the dialog reports it has
 * become visible, visChangedCustomer rebuilds the merge-field list for that type code, asking the
 * server for regional wording of some labels. Clicking a list item copies its placeholder text to
 * the clipboard through JS interop and shows a toast. Ok hands the edited values back through
 * dialogClosed and Close only hides. The render tree is built by hand, and a skeleton shows until
 * the first render's country fetch and delay finish.
 */
namespace mibetix.UIComponents.Components.GenericControls.Dialogs;

using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsEx;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Lists;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.RichTextEditor;
using Syncfusion.Blazor.Spinner;
using System.Collections.ObjectModel;
using System.Net.Http.Json;

/// <summary>
/// Makes the component reachable as a page at this path, as well as usable as an embedded child
/// with a captured reference.
/// </summary>
[Route("/GenericDialogs/EmailTemplateDialog")]
public class EmailTemplateDialog : ComponentBase, IAsyncDisposable, IDisposable
{
    /// <summary>
    /// setToken is awaited before every HTTP request in this component, including both requests
    /// inside getRegionalRename.
    /// </summary>
    [Inject]
    private HttpService httpService { get; set; }

    [Inject]
    private HttpClient _httpClient { get; set; }

    /// <summary>
    /// Passed as the Content attribute of the clipboard toast, so this text is what appears after
    /// each copy.
    /// </summary>
    string ToastContent { get; set; } = "Copied to your clipboard";

    [Inject] IJSRuntime JSRuntime { get; set; }

    /// <summary>
    /// Created on first render and disposed by Dispose, DisposeAsync and DisposeOld; the null
    /// checks there cover disposal before the first render has run.
    /// </summary>
    private DotNetObjectReference<EmailTemplateDialog> ObjectReference;

    /// <summary>
    /// Set by openDialog and read by visChangedCustomer, so the merge list always follows the type
    /// code of the most recent openDialog call.
    /// </summary>
    public int smsType;

    /// <summary>
    /// Invoked only by the Ok handler, with true followed by the body HTML, propName, subName and
    /// subject, in that order.
    /// </summary>
    [Parameter]
    public Action<bool, string,string,string, string> dialogClosed { get; set; }
    /// <summary>
    /// The fields are written before StateHasChanged so the queued re-render passes the new subject
    /// and body into the editors' Value attributes. DialogObjLoad is set only by the reference
    /// capture in BuildRenderTree, so the component must have rendered at least once before this is
    /// called. Showing the dialog then triggers visChangedCustomer, which loads the merge list.
    /// </summary>
    public async Task openDialog(
        string editEmailTemplate
        , int _smsType
        , string propName
        , string subName
        , string subject)
    {
        smsType = _smsType;
        _propName = propName;
        _subName = subName;
        _editEmailTemplate= editEmailTemplate;
        _editsubject=subject;

        StateHasChanged();

        await this.DialogObjLoad.ShowAsync();
    }



    /// <summary>
    /// Both references are filled by AddComponentReferenceCapture during rendering and stay null
    /// until the toast and dialog have rendered.
    /// </summary>
    SfToast ToastObj;
    SfDialog DialogObjLoad;

    /// <summary>
    /// Each copy creates a new instance here, and DisposeAsync disposes whichever instance is held
    /// at that moment.
    /// </summary>
    public ScreenSizeJSInterop JSscreen { get; set; }

    /// <summary>
    /// Returns true once the interop copy completes; an exception thrown by the JS call propagates
    /// to the caller instead.
    /// </summary>
    async Task<bool> CopyTextToClipboard(string Text)
    {
        JSscreen = new(JSRuntime);
        await JSscreen.copyToClipboard(Text);

        return true;
    }

    public List<mibetix.shared.ModelsCore.SpareDropdownValues> entityData { get; set; }
    public ObservableCollection<mibetix.shared.ModelsCore.SpareDropdownValues> GridData { get; set; }
    Syncfusion.Blazor.Grids.SfGrid<mibetix.shared.ModelsCore.SpareDropdownValues> spareDataGrid;
    public SfRichTextEditor emailTextInfo;
    public SfTextBox emailSubject;

    /// <summary>
    /// Passed as HtmlAttributes to the subject text box, so the rendered input carries maxlength
    /// 200 and the browser stops typing past 200 characters.
    /// </summary>
    private Dictionary<string, object> htmlAttribute { get; set; } = new Dictionary<string, object>
	{
        {"maxlength", "200"}
	};
    public bool CanRender { get; set; } = false;

    /// <summary>
    /// Main rich text editor toolbar, shown in this list order; each Separator entry draws a
    /// divider between button groups. Cleared on disposal.
    /// </summary>
    public List<ToolbarItemModel> Tools = new List<ToolbarItemModel>()
    {
        new ToolbarItemModel() { Command = ToolbarCommand.Bold },
        new ToolbarItemModel() { Command = ToolbarCommand.Italic },
        new ToolbarItemModel() { Command = ToolbarCommand.Underline },
        new ToolbarItemModel() { Command = ToolbarCommand.Separator },
        new ToolbarItemModel() { Command = ToolbarCommand.OrderedList },
        new ToolbarItemModel() { Command = ToolbarCommand.UnorderedList },
        new ToolbarItemModel() { Command = ToolbarCommand.Separator },
        new ToolbarItemModel() { Command = ToolbarCommand.Indent },
        new ToolbarItemModel() { Command = ToolbarCommand.Outdent},
        new ToolbarItemModel() { Command = ToolbarCommand.Separator },
        new ToolbarItemModel() { Command = ToolbarCommand.LowerCase },
        new ToolbarItemModel() { Command = ToolbarCommand.Separator },
        new ToolbarItemModel() { Command = ToolbarCommand.SourceCode },
        new ToolbarItemModel() { Command = ToolbarCommand.FullScreen }
    };
    /// <summary>
    /// Quick toolbar commands the editor shows when an image inside the body is selected.
    /// </summary>
    public List<ImageToolbarItemModel> Image = new List<ImageToolbarItemModel>()
    {
        new ImageToolbarItemModel() { Command = ImageToolbarCommand.Replace },
        new ImageToolbarItemModel() { Command = ImageToolbarCommand.Align },
        new ImageToolbarItemModel() { Command = ImageToolbarCommand.Caption },
        new ImageToolbarItemModel() { Command = ImageToolbarCommand.Remove },
        new ImageToolbarItemModel() { Command = ImageToolbarCommand.InsertLink },
        new ImageToolbarItemModel() { Command = ImageToolbarCommand.Display },
        new ImageToolbarItemModel() { Command = ImageToolbarCommand.Separator },
        new ImageToolbarItemModel() { Command = ImageToolbarCommand.AltText },
        new ImageToolbarItemModel() { Command = ImageToolbarCommand.Dimension },
        new ImageToolbarItemModel() { Command = ImageToolbarCommand.Positions },
        new ImageToolbarItemModel() { Command = ImageToolbarCommand.Styles },
        new ImageToolbarItemModel() { Command = ImageToolbarCommand.Back }
    };
    /// <summary>
    /// Quick toolbar commands the editor shows when a link inside the body is selected.
    /// </summary>
    public List<LinkToolbarItemModel> Link = new List<LinkToolbarItemModel>()
    {
        new LinkToolbarItemModel() { Command = LinkToolbarCommand.Open },
        new LinkToolbarItemModel() { Command = LinkToolbarCommand.Edit },
        new LinkToolbarItemModel() { Command = LinkToolbarCommand.UnLink }
    };

    public List<string> toolBarForSpare = new List<string>();

    /// <summary>
    /// DataSource of the merge-field list box. loadDataForMerge replaces the whole collection
    /// rather than editing it, and its StateHasChanged call carries the new instance to the list
    /// box.
    /// </summary>
    public ObservableCollection<MergeFieldData> MergeData = new ObservableCollection<MergeFieldData>();

	/// <summary>
	/// Nothing happens here; the server calls and loading state are handled in OnAfterRenderAsync
	/// after the first render.
	/// </summary>
	protected override async Task OnInitializedAsync()
	{
    }
    /// <summary>
    /// One entry in the merge list. Text is the displayed label, Id is the list box value and the
    /// key passed to GetEMailTemplatePlaceholder, and Type is the GroupBy field, so it becomes the
    /// group heading.
    /// </summary>
    public class MergeFieldData
		{

        public string Text { get; set; }
        public string Id { get; set; }
        public string Type { get; set; }
        }

    /// <summary>
    /// Builds the list from independent if blocks, each appending one group when emailType is in
    /// that block's set. For example, 2 yields invoices, customers, sites, company plus the user
    /// entry, then contract; 1 yields company, user and inventory; a value outside 0 to 4 yields an
    /// empty list. Each regional label costs two requests, so type 4, which includes customer,
    /// asset, site and company labels, makes 16 posts. Always returns true.
    /// </summary>
    public async Task<bool> loadDataForMerge(int emailType)
    {
        // Entries are collected in a plain list and wrapped once at the end, so the list box
        // receives a single replacement instead of many change notifications.
        List<MergeFieldData> MergeDataL = new List<MergeFieldData>();
        //main merges
        if (emailType == 2)
        {
            //invoice
            MergeDataL.Add(new MergeFieldData() { Text = "Reference", Id = "154",Type="invoices" });
            MergeDataL.Add(new MergeFieldData() { Text = "Invoice Customer Name", Id = "155",Type="invoices" });
            MergeDataL.Add(new MergeFieldData() { Text = "Invoice Complete", Id = "156", Type = "invoices" });
            MergeDataL.Add(new MergeFieldData() { Text = "Tax Number", Id = "157", Type = "invoices" });
            MergeDataL.Add(new MergeFieldData() { Text = "Customer Doc Number", Id = "158", Type = "invoices" });
            MergeDataL.Add(new MergeFieldData() { Text = "Taken By", Id = "159", Type = "invoices" });
            MergeDataL.Add(new MergeFieldData() { Text = "Invoice Date", Id = "160", Type = "invoices" });

            MergeDataL.Add(new MergeFieldData() { Text = "Requested Date", Id = "161", Type = "invoices" });
        }
        // Customer fields are offered for types 0, 2, 3 and 4, which is every type except
        // inventory.
        if (emailType == 0 || emailType == 2 || emailType == 3 || emailType == 4)
        {
            //customer
            MergeDataL.Add(new MergeFieldData() { Text = "Customer Name", Id = "0", Type = "customers" });
            MergeDataL.Add(new MergeFieldData() { Text = "Customer Postal Name", Id = "1", Type = "customers" });
            MergeDataL.Add(new MergeFieldData() { Text = "Customer Address 1", Id = "2", Type = "customers" });
            MergeDataL.Add(new MergeFieldData() { Text = "Customer Address 2", Id = "3", Type = "customers" });
            MergeDataL.Add(new MergeFieldData() { Text = "Customer Address 3", Id = "4", Type = "customers" });
            MergeDataL.Add(new MergeFieldData() { Text = "Customer Address 4", Id = "5", Type = "customers" });
            MergeDataL.Add(new MergeFieldData() { Text = "Customer City", Id = "6", Type = "customers" });
            // The County and Postcode labels are not fixed text. The braced template goes to
            // getRegionalRename and the server's answer becomes Text, while the Id stays fixed
            // whatever wording comes back. The same pattern repeats for assets, sites and company.
            var regnam = await getRegionalRename("Customer {County}");
            var _regnam = await getRegionalRename("Customer {Postcode}");
            MergeDataL.Add(new MergeFieldData() { Text = regnam, Id = "7", Type = "customers"});
            MergeDataL.Add(new MergeFieldData() { Text = _regnam, Id = "8", Type = "customers" });
            MergeDataL.Add(new MergeFieldData() { Text = "Customer Country", Id = "9", Type = "customers" });
            MergeDataL.Add(new MergeFieldData() { Text = "Customer Contact Name", Id = "10", Type = "customers" });
            MergeDataL.Add(new MergeFieldData() { Text = "Customer Contact Phone", Id = "11", Type = "customers" });
            MergeDataL.Add(new MergeFieldData() { Text = "Customer Contact Email", Id = "12", Type = "customers" });
        }

        // Asset fields are offered only for type 4.
        if (emailType == 4)
        {
            //asset

            MergeDataL.Add(new MergeFieldData() { Text = "Asset ID", Id = "136", Type = "assets" });
            MergeDataL.Add(new MergeFieldData() { Text = "Asset Address 1", Id = "137", Type = "assets" });
            MergeDataL.Add(new MergeFieldData() { Text = "Asset Address 2", Id = "138", Type = "assets" });
            MergeDataL.Add(new MergeFieldData() { Text = "Asset Address 3", Id = "139", Type = "assets" });
            MergeDataL.Add(new MergeFieldData() { Text = "Asset Address 4", Id = "140", Type = "assets" });
            MergeDataL.Add(new MergeFieldData() { Text = "Asset City", Id = "141", Type = "assets" });
            var regnam = await getRegionalRename("Asset {County}");
            var _regnam = await getRegionalRename("Asset {Postcode}");
            MergeDataL.Add(new MergeFieldData() { Text = regnam, Id = "142", Type = "assets" });
            MergeDataL.Add(new MergeFieldData() { Text = _regnam, Id = "143", Type = "assets" });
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

        // Site fields are offered for types 0, 2 and 4.
        if (emailType == 0 || emailType == 2 || emailType == 4)
        {

            //site
            MergeDataL.Add(new MergeFieldData() { Text = "Site Name", Id = "20", Type = "sites" });
            MergeDataL.Add(new MergeFieldData() { Text = "Site Postal Name", Id = "21", Type = "sites" });
            MergeDataL.Add(new MergeFieldData() { Text = "Site Address 1", Id = "22", Type = "sites" });
            MergeDataL.Add(new MergeFieldData() { Text = "Site Address 2", Id = "23", Type = "sites" });
            MergeDataL.Add(new MergeFieldData() { Text = "Site Address 3", Id = "24", Type = "sites" });
            MergeDataL.Add(new MergeFieldData() { Text = "Site Address 4", Id = "25", Type = "sites" });
            MergeDataL.Add(new MergeFieldData() { Text = "Site City", Id = "26", Type = "sites" });
            var regnam = await getRegionalRename("Site {County}");
            var _regnam = await getRegionalRename("Site {Postcode}");
            MergeDataL.Add(new MergeFieldData() { Text = regnam, Id = "27", Type = "sites" });
            MergeDataL.Add(new MergeFieldData() { Text = _regnam, Id = "28", Type = "sites" });
            MergeDataL.Add(new MergeFieldData() { Text = "Site Country", Id = "29", Type = "sites" });
            MergeDataL.Add(new MergeFieldData() { Text = "Site Contact Name", Id = "30", Type = "sites" });
            MergeDataL.Add(new MergeFieldData() { Text = "Site Contact Phone", Id = "31", Type = "sites" });
            MergeDataL.Add(new MergeFieldData() { Text = "Site Contact Email", Id = "32", Type = "sites" });
        }
        // Job fields are offered for types 0 and 4.
        if (emailType == 0 || emailType == 4)
        {
            //job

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
            // This Id comes after the invoice range rather than inside the job range. Ids are
            // looked up directly, so their order does not matter, only their uniqueness.
            MergeDataL.Add(new MergeFieldData() { Text = "Visit Date", Id = "162", Type = "jobs" });
            MergeDataL.Add(new MergeFieldData() { Text = "Job complete", Id = "57", Type = "jobs" });
            MergeDataL.Add(new MergeFieldData() { Text = "Job cancelled", Id = "58", Type = "jobs" });
        }
        // Estimate fields are offered only for type 3.
        if(emailType == 3)
        {
            //estimate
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


        // This condition covers every type from 0 to 4, so company fields appear whenever any
        // group appears.
        if (emailType == 0 || emailType == 1 || emailType == 2 || emailType == 3 || emailType == 4)
        {

        //company

            MergeDataL.Add(new MergeFieldData() { Text = "Company Name", Id = "80", Type = "company" });
            MergeDataL.Add(new MergeFieldData() { Text = "Company Logo", Id = "81", Type = "company" });
            MergeDataL.Add(new MergeFieldData() { Text = "Company Address 1", Id = "82", Type = "company" });
            MergeDataL.Add(new MergeFieldData() { Text = "Company Address 2", Id = "83", Type = "company" });
            MergeDataL.Add(new MergeFieldData() { Text = "Company Address 3", Id = "84", Type = "company" });
            MergeDataL.Add(new MergeFieldData() { Text = "Company Address 4", Id = "85", Type = "company" });
            MergeDataL.Add(new MergeFieldData() { Text = "Company City", Id = "86", Type = "company" });
            var regnam = await getRegionalRename("Company {County}");
            var _regnam = await getRegionalRename("Company {Postcode}");
            MergeDataL.Add(new MergeFieldData() { Text = regnam, Id = "87", Type = "company" });
            MergeDataL.Add(new MergeFieldData() { Text = _regnam, Id = "88", Type = "company" });
            MergeDataL.Add(new MergeFieldData() { Text = "Company Country", Id = "89", Type = "company" });
            MergeDataL.Add(new MergeFieldData() { Text = "Company Email", Id = "90", Type = "company" });
            MergeDataL.Add(new MergeFieldData() { Text = "Company Phone", Id = "91", Type = "company" });
            MergeDataL.Add(new MergeFieldData() { Text = "Company Fax", Id = "92", Type = "company" });
            MergeDataL.Add(new MergeFieldData() { Text = "Company Website", Id = "93", Type = "company" });
            MergeDataL.Add(new MergeFieldData() { Text = "Company Contact", Id = "94", Type = "company" });
            MergeDataL.Add(new MergeFieldData() { Text = "Company VAT No", Id = "95", Type = "company" });
            // Its Type is user rather than company, so the list box shows it under a separate
            // heading of its own.
            MergeDataL.Add(new MergeFieldData() { Text = "Assigned User", Id = "100", Type = "user" });
        }
        // Inventory fields are offered only for type 1.
        if (emailType == 1)
        {
            MergeDataL.Add(new MergeFieldData() { Text = "Minimum Level", Id = "109", Type = "inventory" });
            MergeDataL.Add(new MergeFieldData() { Text = "Reorder Level", Id = "110", Type = "inventory" });
            MergeDataL.Add(new MergeFieldData() { Text = "Current Quantity", Id = "111", Type = "inventory" });
            MergeDataL.Add(new MergeFieldData() { Text = "Stock ID", Id = "112", Type = "inventory" });
            MergeDataL.Add(new MergeFieldData() { Text = "Stock Code", Id = "113", Type = "inventory" });
            MergeDataL.Add(new MergeFieldData() { Text = "Stock Description", Id = "114", Type = "inventory" });
            MergeDataL.Add(new MergeFieldData() { Text = "Stock Name", Id = "115", Type = "inventory" });
        }
        // Contract fields are offered for types 2 and 4.
        if (emailType == 2 || emailType == 4)
        {
            //contract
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

        MergeData = new ObservableCollection<EmailTemplateDialog.MergeFieldData>(MergeDataL);
        StateHasChanged();

        return true;
    }
    public bool Checked { get; set; } = true;

    /// <summary>
    /// Hides the dialog without calling dialogClosed, so the caller receives nothing.
    /// </summary>
    public async void closeDialog()
    {
        await this.DialogObjLoad.HideAsync();
    }

    public string Xvalue = "center";
    public string Yvalue = "center";

    public Syncfusion.Blazor.Buttons.SfButton OkBtn = new Syncfusion.Blazor.Buttons.SfButton { Content = "Save", IsPrimary = true };
    public Syncfusion.Blazor.Buttons.SfButton CancelBtn = new Syncfusion.Blazor.Buttons.SfButton { Content = "Cancel" };
    /// <summary>
    /// Wired to the dialog's Opened event so the editor recomputes its layout once the dialog is on
    /// screen. It relies on emailTextInfo, which exists only after the editor has rendered, and the
    /// editor renders only once notloaded is false.
    /// </summary>
    private void Refresh()
    {
        emailTextInfo.RefreshUI();
    }
    public string titleHeader = "Alert";
    public string contentText = "";
	/// <summary>
	/// These four values are held from openDialog until Ok. The editors' ValueChanged handlers
	/// overwrite the body and subject, while propName and subName pass back unchanged.
	/// </summary>
	private string  _editEmailTemplate { get; set; } = "";
    private string  _propName { get; set; } = "";
    private string  _subName { get; set; } = "";
    private string _editsubject { get; set; } = "";
    void OnChangeHandler(ChangeArgs<bool> arg)
    {
        Xvalue = arg.Value.ToString().Split(' ')[0];
        Yvalue = arg.Value.ToString().Split(' ')[1];
        StateHasChanged();
    }

    /// <summary>
    /// The callback runs before the hide, and it receives whatever the two-way bindings last wrote
    /// into the fields.
    /// </summary>
    public async void CloseAlert(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {
        dialogClosed(true, _editEmailTemplate, _propName,_subName,_editsubject);
        await this.DialogObjLoad.HideAsync();
    }

    /// <summary>
    /// Edits stay in the fields after cancelling and are only replaced by the next openDialog call.
    /// </summary>
    public async void CloseCancelAlert(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
    {

        await this.DialogObjLoad.HideAsync();
    }

    /// <summary>
    /// Controls the dialog content: a skeleton is rendered while this is true, and the subject and
    /// body editors render after first-render setup sets it to false.
    /// </summary>
    public bool notloaded { get; set; } = true;
	/// <summary>
	/// Runs its work only on the first render. It fetches the company country, waits 1.5 seconds,
	/// then clears notloaded and re-renders to swap the skeleton for the editors. If the fetch
	/// throws, the later steps are skipped and notloaded stays true.
	/// </summary>
	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		if (firstRender)
		{
			ObjectReference = DotNetObjectReference.Create(this);


			CanRender = true;
            await this.httpService.setToken();
            // ReferenceHandler.Preserve makes the deserializer read $id and $ref metadata in the
            // response, and MaxDepth 128 raises the nesting limit. The same options are used for
            // every request in this component.
            companyCountry = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.Countries>("/GetCompanyCountry", new System.Text.Json.JsonSerializerOptions()
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            }, default);
            // Keeps the skeleton visible for 1.5 seconds after the country has arrived.
            await Task.Delay(1500);
			notloaded = false;
			StateHasChanged();
		}
	}
    /// <summary>
    /// Static, so all instances of this component share one value. Each instance's first render
    /// overwrites it, and getRegionalRename sends whichever value was stored last.
    /// </summary>
    public static Countries companyCountry = new();
    /// <summary>
    /// Reloads the merge list only when the dialog becomes visible, not when it hides. Rebuilding
    /// on each open makes the list follow the type code passed to the latest openDialog.
    /// </summary>
    public async void visChangedCustomer(bool args)
    {
        if(args)
        {

            await this.loadDataForMerge(smsType);
           
         
        }
                
    }
    int ddParentID { get; set; } = 0;

    /// <summary>
    /// Makes two server calls. The first posts companyCountry and receives the list of regional
    /// vocabulary entries. The second posts that list together with the label template and returns
    /// the value field of the reply. This is why each regional label in loadDataForMerge needs two
    /// round trips.
    /// </summary>
    public async Task<string> getRegionalRename(string value)
    {
        await httpService.setToken();
        var regionalVocab = await (await _httpClient.PostAsJsonAsync("/GetRegionalVocabs", companyCountry, new System.Text.Json.JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        })).Content.ReadFromJsonAsync<List<RegionalVocab>>(new System.Text.Json.JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        });
        // The token is set again before the second post, as it is before every request here.
        await httpService.setToken();
        // The second request carries both the raw template and the full vocabulary list from the
        // first response.
        regionalVocabData q = new regionalVocabData { value = value, regionalV = regionalVocab };
        return (await (await _httpClient.PostAsJsonAsync("/GetRegionalVocab", q, new System.Text.Json.JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        })).Content.ReadFromJsonAsync<regionalVocabRetData>(new System.Text.Json.JsonSerializerOptions()
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
            MaxDepth = 128
        })).value;
    }
    /// <summary>
    /// Handles the list box ValueChange event. The value is an array of selected Ids, and only the
    /// first is used. For "Customer City", Id "6" goes to GetEMailTemplatePlaceholder. Carriage
    /// returns and line feeds are removed so the placeholder pastes as a single line, and then the
    /// toast confirms the copy. An empty selection does nothing.
    /// </summary>
    public async void mergeItemSelected2(ListBoxChangeEventArgs<string[], MergeFieldData> args)
    {
        if (args.Value.Count() > 0)
        {
            string _Value = EmailTemplatePlaceholders.GetEMailTemplatePlaceholder(args.Value[0]);
            await CopyTextToClipboard(_Value.Replace("\n", "").Replace("\r", ""));
            await ToastObj.ShowAsync();
        }
    }
    public async void mergeItemSelected(DropEventArgs<MergeFieldData> args)
    {
        string Value =
            EmailTemplatePlaceholders.GetEMailTemplatePlaceholder(args.Items.FirstOrDefault().Id);

    }

    /// <summary>
    /// The render tree is written by hand, so each sequence number must stay a literal that is
    /// unique and fixed to its position. Blazor's diffing matches nodes by these numbers, so
    /// reusing or computing them breaks updates.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // clipboard toast
        builder.OpenComponent<SfToast>(0);
        builder.AddAttribute(1, "Title", "Copy to clipboard");
        // The toast stays visible for 1500 milliseconds.
        builder.AddAttribute(2, "Timeout", 1500);
        builder.AddAttribute(3, "Icon", "e-meeting");
        builder.AddAttribute(4, "Content", ToastContent);
        // Nested content sets fade in and fade out animations and puts the toast on the right
        // side.
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(toastContent =>
        {
            toastContent.OpenComponent<ToastAnimationSettings>(6);
            toastContent.AddAttribute(7, "ChildContent", (RenderFragment)(animation =>
            {
                animation.OpenComponent<ToastShowAnimationSettings>(8);
                animation.AddAttribute(9, "Effect", ToastEffect.FadeIn);
                animation.CloseComponent();
                animation.OpenComponent<ToastHideAnimationSettings>(10);
                animation.AddAttribute(11, "Effect", ToastEffect.FadeOut);
                animation.CloseComponent();
            }));
            toastContent.CloseComponent();
            toastContent.OpenComponent<ToastPosition>(12);
            toastContent.AddAttribute(13, "X", "Right");
            toastContent.CloseComponent();
        }));
        // mergeItemSelected2 shows the toast through this reference.
        builder.AddComponentReferenceCapture(14, value => ToastObj = (SfToast)value);
        builder.CloseComponent();

        // template dialog
        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "id", "targetEmailTemplateDialog");
        builder.OpenComponent<SfDialog>(17);
        // The z-index puts the dialog above other layers of the page.
        builder.AddAttribute(18, "ZIndex", 1200d);
        builder.AddAttribute(19, "Height", "100%");
        // The dialog starts hidden. Afterwards it is shown and hidden through ShowAsync and
        // HideAsync on the captured reference.
        builder.AddAttribute(20, "Visible", false);
        // Connects visibility changes to visChangedCustomer, which is what loads the merge list on
        // each open.
        builder.AddAttribute(21, "VisibleChanged", EventCallback.Factory.Create<bool>(this, visChangedCustomer));
        builder.AddAttribute(22, "Width", "1400px");
        builder.AddAttribute(23, "IsModal", true);
        builder.AddAttribute(24, "ChildContent", (RenderFragment)(dialogContent =>
        {
            dialogContent.OpenComponent<DialogEvents>(25);
            // Runs Refresh after the dialog has opened, so the editor lays itself out at its
            // visible size.
            dialogContent.AddAttribute(26, "Opened", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.OpenEventArgs>(this, Refresh));
            dialogContent.CloseComponent();

            dialogContent.OpenComponent<DialogTemplates>(27);
            dialogContent.AddAttribute(28, "Header", (RenderFragment)(header =>
            {
                header.AddMarkupContent(29, "<div style=\"text-align: left;font-weight:350;\">Email Template Edit</div>");
            }));
            dialogContent.AddAttribute(30, "Content", (RenderFragment)(content =>
            {
                // While notloaded is true, only the skeleton renders here, so neither the editor
                // nor its captured reference exist yet.
                if (notloaded)
                {
                    content.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.Skeleton>(31);
                    content.CloseComponent();
                }
                else
                {
                    content.OpenElement(32, "div");
                    content.AddMarkupContent(33, "<div class=\"mb-4\">Create Email message below. Click items to copy to your clipboard then paste into the textbox.</div>");

                    content.OpenElement(34, "div");
                    content.AddAttribute(35, "class", "row");

                    // merge field list
                    content.OpenElement(36, "div");
                    content.AddAttribute(37, "class", "col-xs-44 col-sm-4 col-lg-4 col-md-4 pl-0 mb-2");
                    // The list is bound to MergeData and rebinds whenever loadDataForMerge
                    // replaces that collection.
                    content.OpenComponent<SfListBox<string[], MergeFieldData>>(38);
                    content.AddAttribute(39, "DataSource", MergeData);
                    content.AddAttribute(40, "FilterType", Syncfusion.Blazor.DropDowns.FilterType.Contains);
                    content.AddAttribute(41, "AllowDragAndDrop", false);
                    content.AddAttribute(42, "AllowFiltering", false);
                    content.AddAttribute(43, "FilterBarPlaceholder", "search");
                    content.AddAttribute(44, "Height", "600px");
                    content.AddAttribute(45, "ChildContent", (RenderFragment)(listContent =>
                    {
                        listContent.OpenComponent<ListBoxEvents<string[], MergeFieldData>>(46);
                        // The selection event drives the clipboard copy; no other list event is
                        // handled.
                        listContent.AddAttribute(47, "ValueChange", EventCallback.Factory.Create<ListBoxChangeEventArgs<string[], MergeFieldData>>(this, mergeItemSelected2));
                        listContent.CloseComponent();
                        listContent.OpenComponent<ListBoxFieldSettings>(48);
                        // Items are grouped by Type, show Text, and use Id as the selected value
                        // that reaches mergeItemSelected2.
                        listContent.AddAttribute(49, "GroupBy", "Type");
                        listContent.AddAttribute(50, "Text", "Text");
                        listContent.AddAttribute(51, "Value", "Id");
                        listContent.CloseComponent();
                    }));
                    content.CloseComponent();
                    content.CloseElement();

                    // subject and body editors
                    content.OpenElement(52, "div");
                    content.AddAttribute(53, "class", "col-xs-2 col-sm-2 col-lg-2 col-md-2 pl-0 mb-2");
                    content.AddMarkupContent(54, "<div class=\"mb-4\">Enter Subject</div>");
                    content.OpenComponent<SfTextBox>(55);
                    content.AddAttribute(56, "HtmlAttributes", htmlAttribute);
                    content.AddAttribute(57, "Multiline", false);
                    content.AddAttribute(58, "Width", "800px");
                    // Value, ValueChanged and ValueExpression together form a two-way binding, so
                    // each change is written straight into _editsubject.
                    content.AddAttribute(59, "Value", _editsubject);
                    content.AddAttribute(60, "ValueChanged", EventCallback.Factory.Create<string>(this, newValue => { _editsubject = newValue; }));
                    content.AddAttribute(61, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => _editsubject));
                    content.AddComponentReferenceCapture(62, value => emailSubject = (SfTextBox)value);
                    content.CloseComponent();

                    // The body is edited as HTML and bound two-way to _editEmailTemplate, the
                    // value that Ok returns.
                    content.OpenComponent<SfRichTextEditor>(63);
                    content.AddAttribute(64, "EditorMode", EditorMode.HTML);
                    content.AddAttribute(65, "Width", "800px");
                    content.AddAttribute(66, "Height", "600px");
                    content.AddAttribute(67, "Value", _editEmailTemplate);
                    content.AddAttribute(68, "ValueChanged", EventCallback.Factory.Create<string>(this, newValue => { _editEmailTemplate = newValue; }));
                    content.AddAttribute(69, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => _editEmailTemplate));
                    content.AddAttribute(70, "ChildContent", (RenderFragment)(editorContent =>
                    {
                        // Attaches the image and link quick toolbars and the main toolbar, all
                        // built from the lists declared above.
                        editorContent.OpenComponent<RichTextEditorQuickToolbarSettings>(71);
                        editorContent.AddAttribute(72, "Image", Image);
                        editorContent.AddAttribute(73, "Link", Link);
                        editorContent.CloseComponent();
                        editorContent.OpenComponent<RichTextEditorToolbarSettings>(74);
                        editorContent.AddAttribute(75, "Items", Tools);
                        editorContent.CloseComponent();
                    }));
                    content.AddComponentReferenceCapture(76, value => emailTextInfo = (SfRichTextEditor)value);
                    content.CloseComponent();
                    content.CloseElement();

                    content.CloseElement();

                    // buttons
                    content.OpenElement(77, "div");
                    content.AddAttribute(78, "style", "margin-top: 50px !important");
                    content.AddAttribute(79, "class", "ml-2");
                    content.OpenComponent<SfButton>(80);
                    // Ok returns the edited values through CloseAlert. Close only hides the dialog
                    // through CloseCancelAlert.
                    content.AddAttribute(81, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CloseAlert));
                    content.AddAttribute(82, "CssClass", "e-success");
                    content.AddAttribute(83, "ChildContent", (RenderFragment)(buttonContent => buttonContent.AddContent(84, "Ok")));
                    content.CloseComponent();
                    content.AddMarkupContent(85, "\n");
                    content.OpenComponent<SfButton>(86);
                    content.AddAttribute(87, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CloseCancelAlert));
                    content.AddAttribute(88, "CssClass", "e-warning e-outline");
                    content.AddAttribute(89, "ChildContent", (RenderFragment)(buttonContent => buttonContent.AddContent(90, "Close")));
                    content.CloseComponent();
                    content.CloseElement();

                    content.CloseElement();
                }
            }));
            dialogContent.CloseComponent();

            // Places the dialog centered horizontally at the top of its target.
            dialogContent.OpenComponent<DialogPositionData>(91);
            dialogContent.AddAttribute(92, "X", "center");
            dialogContent.AddAttribute(93, "Y", "top");
            dialogContent.CloseComponent();
        }));
        // openDialog and the close handlers use this reference to show and hide the dialog.
        builder.AddComponentReferenceCapture(94, value => DialogObjLoad = (SfDialog)value);
        builder.CloseComponent();
        builder.CloseElement();

        // A style element in the page applies its rules to the whole document while this component
        // is rendered. This includes full height and hidden overflow on html and body.
        builder.AddMarkupContent(95, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClass {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
    }

    /// <summary>
    /// Performs the same cleanup as DisposeAsync except JSscreen, which only DisposeAsync disposes.
    /// The collections are cleared only when they are not null.
    /// </summary>
    public async void Dispose()
    {
        if (GridData != null)
        {
            GridData.Clear();
        }
        if (this.entityData != null)
        {
            this.entityData.Clear();
        }
        this.toolBarForSpare.Clear();
        this.Tools.Clear();
        this.Image.Clear();
        this.Link.Clear();
        this.MergeData.Clear();

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
    /// <summary>
    /// Disposes the interop helper first, then clears the collections and disposes the object
    /// reference.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (JSscreen != null)
        {
            await JSscreen.DisposeAsync();
        }
        if (GridData != null)
        {
            GridData.Clear();
        }
        if (this.entityData != null)
        {
            this.entityData.Clear();
        }
        this.toolBarForSpare.Clear();
        this.Tools.Clear();
        this.Image.Clear();
        this.Link.Clear();
        this.MergeData.Clear();

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }

    /// <summary>
    /// Disposes only the object reference and leaves the collections untouched.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
}
