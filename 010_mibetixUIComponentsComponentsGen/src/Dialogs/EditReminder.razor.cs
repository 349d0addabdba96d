/*
 * A modal dialog for editing one reminder, built in code as a render tree rather than markup. A
 * caller passes a ReminderTemp to openDialog, which fetches the signed-in profile in two requests,
 * sets showSMS and showEmail from it, copies the priority and then shows the dialog. Every form
 * field writes its edits straight into that same selectedContacts instance, so Save only has to
 * PUT the object and, on a true reply, hide the dialog and call dialogClosed(true). The form body
 * shows a skeleton until 1.5 seconds after the first render. Disposal empties the static
 * inventoryCharges list and releases the .NET object reference.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Popups;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Syncfusion.Blazor.Buttons;
using System.Collections.Generic;
using System.Security;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs;

/// <summary>
/// Besides being embedded by a parent, the component can be reached as a page at this route.
/// </summary>
[Route("/Admin/AdminPages/EditReminder")]
public class EditReminder : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// setToken is awaited before each request made through _httpClient in this class.
    /// </summary>
    [Inject] private mibetix.shared.ModelsEx.HttpService httpService { get; set; }
    [Inject] private HttpClient _httpClient { get; set; }
    /// <summary>
    /// OnSaveClick calls this after a successful save without a null check, so the parent must
    /// supply it; cancelling never calls it.
    /// </summary>
    [Parameter]
    public Action<bool> dialogClosed { get; set; }

    /// <summary>
    /// Cascaded under "selectedConts", but openDialog overwrites it with its argument, and every
    /// bound field reads and writes this one instance.
    /// </summary>
    [CascadingParameter(Name = "selectedConts")]
    private ReminderTemp selectedContacts { get; set; } = new ReminderTemp();

    /// <summary>
    /// Each ID equals its Text, so the string the dropdown stores in Priority is the same as the
    /// label the user sees.
    /// </summary>
    private List<PriorityL> _priorities = new List<PriorityL>
    {
        new PriorityL { ID="Urgent", Text= "Urgent" },
        new PriorityL { ID="Very High", Text= "Very High" },
        new PriorityL { ID="High", Text= "High" },
        new PriorityL { ID="Medium", Text= "Medium" },
        new PriorityL { ID="Low", Text= "Low" },
    };


    /// <summary>
    /// Created on the first render and released by Dispose, DisposeAsync or DisposeOld.
    /// </summary>
    private DotNetObjectReference<EditReminder> ObjectReference;
    private SfDropDownList<string, PriorityL> PriorityDD;

    public DialogButton saveBtn = new DialogButton() { Content = "Save", IsPrimary = true };
    public DialogButton updateBtn = new DialogButton() { Content = "No", IsPrimary = false };
    public DialogButton CancelBtn = new DialogButton() { Content = "No" };

    public string Xvalue = "center";
    public string Yvalue = "center";

    /// <summary>
    /// Mirrors selectedContacts.Priority; openDialog and priorityChange set it.
    /// </summary>
    public string PriorityVal;

    public bool Checked { get; set; } = true;

    private int? days = 0;
    private int? hours = 0;
    private int? seconds = 0;
    private int? minutes = 0;

    private DurationField durfield;

    private SfColorPicker colorpick;
    private SfDialog DialogObj;

    public List<MiniForm> FormDefs { get; set; } = new List<MiniForm>();
    /// <summary>
    /// While true, the dialog content renders a Skeleton instead of the form fields.
    /// </summary>
    public bool notloaded { get; set; } = true;
    /// <summary>
    /// These flags are only ever set to true, in openDialog, when the profile has a work mobile or
    /// an email.
    /// </summary>
    public bool showEmail = false;
    public bool showSMS = false;

    private AlertDialog AlertDialogs;
    private Guid?[] selectVals;

    /// <summary>
    /// async void, so callers cannot await it, and an exception thrown after the first await does
    /// not reach them. The argument must be non-null, because selectedContacts.Priority is read
    /// further down.
    /// </summary>
    public async void openDialog(ReminderTemp _selectedContacts = null)
    {
        selectedContacts = _selectedContacts;
        await httpService.setToken();

        // The options read $id/$ref reference metadata and keep property names case-sensitive.
        // This first reply is used only for its ProfileDataID.
        var _profileData = await _httpClient.GetFromJsonAsync<ProfileData>("/getProfileData", new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128 // Set the desired maximum depth
        });

        await httpService.setToken();

        // Posts that ID as the request body and reads the full ProfileData, including
        // Profile.User, from the reply.
        var profileData = await (await _httpClient
        .PostAsJsonAsync("/GetProfileDataByIdAsync", _profileData.ProfileDataID, new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128 // Set the desired maximum depth
        })).Content.ReadFromJsonAsync<ProfileData>(new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128 // Set the desired maximum depth
        });
        if(profileData!= null)
        {

        // Only null and "" hide SMS; a mobile of " " still counts as present and sets showSMS.
        if (profileData.WorkMobile != "" && profileData.WorkMobile != null)
        {
            showSMS = true;
        }
        if (profileData.Profile.User.Email != "" && profileData.Profile.User.Email != null)
        {
            showEmail = true;
        }
        }
        PriorityVal = selectedContacts.Priority;


        // Re-renders with the new reminder, then waits 200 ms before ShowAsync, so the dialog
        // opens on the updated content.
        StateHasChanged();

        await Task.Delay(200);
        await DialogObj.ShowAsync();
    }

    protected override async Task OnInitializedAsync()
    {
    }
    /// <summary>
    /// Runs its body on the first render only: it creates the object reference, waits 1500 ms,
    /// clears notloaded and re-renders, which swaps the skeleton for the fields.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            ObjectReference = DotNetObjectReference.Create(this);

            await Task.Delay(1500);
            notloaded = false;
            StateHasChanged();
        }
    }
    /// <summary>
    /// Releases the object reference early; Dispose and DisposeAsync do the same check again later.
    /// </summary>
    public async void DisposeOld()
    {
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();

        }
    }


    /// <summary>
    /// Passed to the nested AlertDialog as its close callback; the argument is ignored, and the
    /// method only re-renders.
    /// </summary>
    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }

    /// <summary>
    /// Given to the date picker as blurredPassMS; its body is empty, so it does nothing with the
    /// EditContext or field name it receives.
    /// </summary>
    public void setMessageStore(EditContext args, string fieldN)
    {
    }


    /// <summary>
    /// The value's string is split on spaces: the first word goes to Xvalue and the second to
    /// Yvalue.
    /// </summary>
    private void OnChangeHandler(Syncfusion.Blazor.Buttons.ChangeArgs<bool> arg)
    {
        Xvalue = arg.Value.ToString().Split(' ')[0];
        Yvalue = arg.Value.ToString().Split(' ')[1];
        StateHasChanged();
    }


    /// <summary>
    /// Keeps Priority and PriorityVal equal to the chosen ID, then re-renders.
    /// </summary>
    private async void priorityChange(Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, PriorityL> args)
    {
        selectedContacts.Priority = args.Value;;
        PriorityVal = args.Value;;
        StateHasChanged();
    }

    /// <summary>
    /// Wired as the date picker's ValueChanged. Comparison is against local DateTime.Now, time
    /// included: at 10:00, choosing 09:00 today opens the warning and clears DueDate. A null value
    /// passes.
    /// </summary>
    private async Task onDueValueChange(DateTime? args)
    {
        if (args.HasValue && args.Value < DateTime.Now)
        {
            AlertDialogs.openDialog("Warning", "Due date should be greater today's date.");
            selectedContacts.DueDate = null;
        }
    }

    /// <summary>
    /// Static, so every EditReminder instance shares it, and disposing any one instance empties it
    /// for all of them.
    /// </summary>
    public static List<MiniInventoryForDropDown> inventoryCharges = new List<MiniInventoryForDropDown>();





    /// <summary>
    /// The whole selectedContacts object is sent as it stands, with every edit already applied
    /// through the bindings. Hiding and the callback run only after the response body is read. If
    /// the update is not accepted, a warning is shown and the dialog stays open.
    /// </summary>
    private async void OnSaveClick()
    {
        var now = DateTimeProvider.Now;

        bool response;
        try
        {
            await httpService.setToken();
            var httpResponse = await _httpClient
                .PutAsJsonAsync($"/UpdateReminderBasedOnOtherTemp", selectedContacts, new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128 // Set the desired maximum depth
                });
            // The && short-circuits, so a non-success status skips reading the body. A success
            // reply whose body is false also counts as failure; any exception, network or JSON,
            // lands in the catch below.
            response = httpResponse.IsSuccessStatusCode && await httpResponse.Content.ReadFromJsonAsync<bool>(new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128 // Set the desired maximum depth
                });
        }
        catch (Exception)
        {
            response = false;
        }

        if (!response)
        {
            // Null-conditional because AlertDialogs is set only once the nested alert component
            // has rendered and been captured.
            AlertDialogs?.openDialog("Warning", "The reminder could not be updated.");
            return;
        }

        // The hide is awaited before the parent is told, so the parent's callback runs with the
        // dialog already closed.
        await DialogObj.HideAsync();
        dialogClosed(true);

    }

    /// <summary>
    /// Hides without awaiting and without calling dialogClosed. Edits already pushed into
    /// selectedContacts by the bindings stay on that object.
    /// </summary>
    private void OnCancelClick()
    {
        DialogObj.HideAsync();
    }

    /// <summary>
    /// Sequence numbers are constant literals that Blazor's diffing uses to match elements between
    /// renders, so they must stay fixed and unique within this method.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", "targetEditJobStatus");

        builder.OpenComponent<SfDialog>(2);
        builder.AddAttribute(3, "Width", "600px");
        builder.AddAttribute(4, "ZIndex", 1111d);
        // Starts hidden; only openDialog's ShowAsync makes it visible.
        builder.AddAttribute(5, "Visible", false);
        builder.AddAttribute(6, "IsModal", true);
        builder.AddAttribute(7, "ShowCloseIcon", true);
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(dialogBuilder =>
        {
            dialogBuilder.OpenComponent<AlertDialog>(9);
            dialogBuilder.AddAttribute(10, "dialogClosed", new Action<bool>(diagClosedAlert));
            // The captured AlertDialog is the one onDueValueChange and OnSaveClick use for
            // warnings.
            dialogBuilder.AddComponentReferenceCapture(11, value => AlertDialogs = (AlertDialog)value);
            dialogBuilder.CloseComponent();

            dialogBuilder.OpenComponent<DialogTemplates>(12);
            dialogBuilder.AddAttribute(13, "Header", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.AddMarkupContent(14, "<div style=\"text-align: left;font-weight:350;\">Edit Reminder</div>");
            }));
            dialogBuilder.AddAttribute(15, "Content", (RenderFragment)(contentBuilder =>
            {
                if (notloaded)
                {
                    contentBuilder.OpenComponent<Skeleton>(16);
                    contentBuilder.CloseComponent();
                }
                else
                {
                    contentBuilder.OpenComponent<SfDropDownList<string, PriorityL>>(17);
                    contentBuilder.AddAttribute(18, "EnableVirtualization", false);
                    contentBuilder.AddAttribute(19, "FloatLabelType", FloatLabelType.Auto);
                    contentBuilder.AddAttribute(20, "Placeholder", "Priority");
                    contentBuilder.AddAttribute(21, "DataSource", _priorities);
                    // Value, ValueChanged and ValueExpression together form a two-way binding. A
                    // pick writes selectedContacts.Priority directly and does not go through
                    // priorityChange.
                    contentBuilder.AddAttribute(22, "Value", selectedContacts.Priority);
                    contentBuilder.AddAttribute(23, "ValueChanged", EventCallback.Factory.Create<string>(this, value => selectedContacts.Priority = value));
                    contentBuilder.AddAttribute(24, "ValueExpression", (Expression<Func<string>>)(() => selectedContacts.Priority));
                    contentBuilder.AddAttribute(25, "ChildContent", (RenderFragment)(dropDownBuilder =>
                    {
                        // The events block is added with no handlers attached.
                        dropDownBuilder.OpenComponent<DropDownListEvents<string, PriorityL>>(26);
                        dropDownBuilder.CloseComponent();
                        // Maps the dropdown's stored value to PriorityL.ID and its shown label to
                        // PriorityL.Text.
                        dropDownBuilder.OpenComponent<DropDownListFieldSettings>(27);
                        dropDownBuilder.AddAttribute(28, "Value", "ID");
                        dropDownBuilder.AddAttribute(29, "Text", "Text");
                        dropDownBuilder.CloseComponent();
                    }));
                    contentBuilder.AddComponentReferenceCapture(30, value => PriorityDD = (SfDropDownList<string, PriorityL>)value);
                    contentBuilder.CloseComponent();

                    contentBuilder.OpenComponent<SfTextBox>(31);
                    contentBuilder.AddAttribute(32, "Placeholder", "Subject");
                    contentBuilder.AddAttribute(33, "FloatLabelType", FloatLabelType.Auto);
                    contentBuilder.AddAttribute(34, "Value", selectedContacts.Subject);
                    contentBuilder.AddAttribute(35, "ValueChanged", EventCallback.Factory.Create<string>(this, value => selectedContacts.Subject = value));
                    contentBuilder.AddAttribute(36, "ValueExpression", (Expression<Func<string>>)(() => selectedContacts.Subject));
                    contentBuilder.CloseComponent();

                    // Two callbacks are passed: ValueChanged runs the past-date check, and
                    // CustomDateTimeValueChanged stores the picked value in DueDate.
                    contentBuilder.OpenComponent<DateTimePickerField>(37);
                    contentBuilder.AddAttribute(38, "entityType", typeof(Reminders));
                    contentBuilder.AddAttribute(39, "canGoBeforeToday", (bool?)false);
                    contentBuilder.AddAttribute(40, "nameOfString", "DueDate");
                    contentBuilder.AddAttribute(41, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, onDueValueChange));
                    contentBuilder.AddAttribute(42, "blurredPassMS", new Action<EditContext, string>(setMessageStore));
                    contentBuilder.AddAttribute(43, "defaultNameOfString", "Reminder Date");
                    contentBuilder.AddAttribute(44, "CustomDateTimeValue", selectedContacts.DueDate);
                    contentBuilder.AddAttribute(45, "CustomDateTimeValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => selectedContacts.DueDate = value));
                    contentBuilder.CloseComponent();

                    // Nullable bool checkboxes, so a reminder whose flag is null binds without
                    // conversion; each change is written straight back to the reminder.
                    contentBuilder.OpenComponent<SfCheckBox<bool?>>(46);
                    contentBuilder.AddAttribute(47, "LabelPosition", LabelPosition.Before);
                    contentBuilder.AddAttribute(48, "Label", "Email Notification");
                    contentBuilder.AddAttribute(49, "Checked", selectedContacts.EmailNotification);
                    contentBuilder.AddAttribute(50, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => selectedContacts.EmailNotification = value));
                    contentBuilder.AddAttribute(51, "CheckedExpression", (Expression<Func<bool?>>)(() => selectedContacts.EmailNotification));
                    contentBuilder.CloseComponent();

                    contentBuilder.OpenComponent<SfCheckBox<bool?>>(52);
                    contentBuilder.AddAttribute(53, "LabelPosition", LabelPosition.Before);
                    contentBuilder.AddAttribute(54, "Label", "SMS Notification");
                    contentBuilder.AddAttribute(55, "Checked", selectedContacts.SMSNotification);
                    contentBuilder.AddAttribute(56, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => selectedContacts.SMSNotification = value));
                    contentBuilder.AddAttribute(57, "CheckedExpression", (Expression<Func<bool?>>)(() => selectedContacts.SMSNotification));
                    contentBuilder.CloseComponent();

                    contentBuilder.OpenComponent<SfCheckBox<bool?>>(58);
                    contentBuilder.AddAttribute(59, "LabelPosition", LabelPosition.Before);
                    contentBuilder.AddAttribute(60, "Label", "Complete");
                    contentBuilder.AddAttribute(61, "Checked", selectedContacts.IsCompleted);
                    contentBuilder.AddAttribute(62, "CheckedChanged", EventCallback.Factory.Create<bool?>(this, value => selectedContacts.IsCompleted = value));
                    contentBuilder.AddAttribute(63, "CheckedExpression", (Expression<Func<bool?>>)(() => selectedContacts.IsCompleted));
                    contentBuilder.CloseComponent();
                }
            }));
            dialogBuilder.CloseComponent();

            // These buttons are built here, wired to OnSaveClick and OnCancelClick.
            dialogBuilder.OpenComponent<DialogButtons>(64);
            dialogBuilder.AddAttribute(65, "ChildContent", (RenderFragment)(buttonsBuilder =>
            {
                buttonsBuilder.OpenComponent<DialogButton>(66);
                buttonsBuilder.AddAttribute(67, "Content", "Save");
                buttonsBuilder.AddAttribute(68, "IsPrimary", true);
                buttonsBuilder.AddAttribute(69, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSaveClick));
                buttonsBuilder.CloseComponent();

                buttonsBuilder.OpenComponent<DialogButton>(70);
                buttonsBuilder.AddAttribute(71, "Content", "No");
                buttonsBuilder.AddAttribute(72, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancelClick));
                buttonsBuilder.CloseComponent();
            }));
            dialogBuilder.CloseComponent();

            // The position is fixed at the center whatever Xvalue and Yvalue hold.
            dialogBuilder.OpenComponent<DialogPositionData>(73);
            dialogBuilder.AddAttribute(74, "X", "center");
            dialogBuilder.AddAttribute(75, "Y", "center");
            dialogBuilder.CloseComponent();
        }));
        // DialogObj is assigned here; openDialog, OnSaveClick and OnCancelClick all call it
        // without a null check, so they need the component to have rendered first.
        builder.AddComponentReferenceCapture(76, value => DialogObj = (SfDialog)value);
        builder.CloseComponent();

        builder.CloseElement();

        // The style element is emitted after the dialog on every render, and its html, body and
        // #container rules apply to the whole document while this component is present.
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

    .DialogClassJobStat {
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
    /// Clears the shared static list and releases the object reference, the same steps as Dispose.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        inventoryCharges.Clear();
        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
    /// <summary>
    /// async void with no awaits, so it runs its body synchronously.
    /// </summary>
    public async void Dispose()
    {
        inventoryCharges.Clear();

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }
    }
}
