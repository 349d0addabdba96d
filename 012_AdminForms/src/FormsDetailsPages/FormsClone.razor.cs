/*
 * Shows a modal Yes/No dialog and, on Yes, clones each selected form by fetching its field details
 * from the server and posting them to a clone endpoint. The forms come from a cascading list
 * supplied by an ancestor. The parent opens the dialog through openDialog and learns the outcome
 * through the dialogClosed callback. The dialog reference is captured during rendering, so nothing
 * can show or hide it before the first render. Disposal clears the cascaded list and releases the
 * .NET object reference created on the first render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Popups;
using System.Collections.ObjectModel;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.Helpers;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.MelbeVik.Pages.AdminForms.FormsDetailsPages;

[Route("/Admin/FormsDetailsPages/FormsClone")]
public class FormsClone : ComponentBase, IDisposable, IAsyncDisposable
{
    /// <summary>
    /// Created on the first render and released by DisposeOld, Dispose and DisposeAsync; it is null
    /// until then, which their null checks allow for.
    /// </summary>
    DotNetObjectReference<FormsClone> ObjectReference;
    [CascadingParameter]
    private Task<AuthenticationState> authenticationStateTask { get; set; }
    /// <summary>
    /// Matched by name, so an ancestor must cascade a value named selectedConts; because the list
    /// is shared by reference, clearing it on disposal also empties the ancestor's list.
    /// </summary>
    [CascadingParameter(Name = "selectedConts")]
    private List<MiniForm> selectedContacts { get; set; }

    /// <summary>
    /// Invoked after a Yes click once the dialog has hidden, with false if any step threw; the No
    /// button does not call it.
    /// </summary>
    [Parameter]
    public Action<bool> dialogClosed { get; set; }

    /// <summary>
    /// Set by the reference capture in BuildRenderTree, so openDialog, OnOKClick and OnCancelClick
    /// need the component to have rendered at least once.
    /// </summary>
    SfDialog? DialogObj;

    public DialogButton OkBtn = new DialogButton() { Content = "Yes", IsPrimary = true };
    public DialogButton CancelBtn = new DialogButton() { Content = "No" };

    [Inject]
    private HttpService httpService { get; set; }
    [Inject]
    private HttpClient _httpClient { get; set; }
    /// <summary>
    /// The dialog is built with Visible false, so this is how it appears; being async void, callers
    /// cannot await it.
    /// </summary>
    public async void openDialog()
    {
        await DialogObj.ShowAsync();
    }

    public bool Checked { get; set; } = true;
    public string Xvalue = "center";
    public string Yvalue = "center";
    /// <summary>
    /// Takes the first and second space-separated words of the value's text as the X and Y
    /// positions, then rerenders.
    /// </summary>
    private void OnChangeHandler(ChangeArgs<bool> arg)
    {
        Xvalue = arg.Value.ToString().Split(' ')[0];
        Yvalue = arg.Value.ToString().Split(' ')[1];
        StateHasChanged();
    }

    protected override async Task OnInitializedAsync()
    {
    }

    private async void OnOKClick()
    {
        var val = DateTimeProvider.Now;
        ObservableCollection<MiniForm> Mflist = new ObservableCollection<MiniForm>();
        // Stays true unless something throws; the first exception leaves the loop, so forms after
        // it are not cloned.
        bool succeeded = true;

        try
        {
        // Forms are handled one at a time in list order, with two round trips each: fetch details,
        // then clone.
        foreach (var form in selectedContacts)
        {
            // The token is set again before each of the two requests for every form.
            await httpService.setToken();
            // Preserve writes and reads $id/$ref metadata, so the server must use the same format;
            // MaxDepth 128 doubles the default depth limit of 64 for deeply nested details.
            var formOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // Only the FormID is sent as the body; the reply is read as that form's full details.
            var formResult = await _httpClient.PostAsJsonAsync("/GetCustomFormFieldsAsync", form.FormID, formOptions);

            var formList = await formResult.Content.ReadFromJsonAsync<CustomFormDetails>(formOptions);
            await httpService.setToken();
            var cloneOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // The fetched details are posted as they were received, with no changes.
            var cloneFormResult = await _httpClient.PostAsJsonAsync("/CloneCustomForm", formList, cloneOptions);
            // The clone result is read but never checked, so a false clone result still ends
            // with dialogClosed(true).
            var result = await cloneFormResult.Content.ReadFromJsonAsync<bool>(cloneOptions);
        }
        }
        catch (Exception)
        {
            // Failures from token setting, requests or deserialization all end here and are
            // reported as false.
            succeeded = false;
        }

        // Reached whether or not a request threw; the callback reports whether every form was processed.
        await DialogObj.HideAsync();
        dialogClosed.Invoke(succeeded);
    }

    /// <summary>
    /// Hides without awaiting and without invoking dialogClosed, so the parent gets no signal on
    /// cancel.
    /// </summary>
    private void OnCancelClick()
    {
        DialogObj.HideAsync();

    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {

        // Guarded so that later renders do not replace a reference that was never disposed.
        if (firstRender)
        {

            ObjectReference = DotNetObjectReference.Create(this);


        }
    }

    /// <summary>
    /// Releases the reference but, unlike the two dispose methods, leaves the cascaded list
    /// untouched.
    /// </summary>
    public async void DisposeOld()
    {

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }


    }

    /// <summary>
    /// Sequence numbers are fixed literals that Blazor's diffing relies on; keep them constant and
    /// unique when editing.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", "targetFormsClone");
        builder.OpenComponent<SfDialog>(2);
        builder.AddComponentParameter(3, "Width", "250px");
        builder.AddComponentParameter(4, "Visible", false);
        builder.AddComponentParameter(5, "IsModal", true);
        builder.AddComponentParameter(6, "ShowCloseIcon", true);
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(dialogBuilder =>
        {
            dialogBuilder.OpenComponent<DialogTemplates>(8);
            dialogBuilder.AddAttribute(9, "Header", (RenderFragment)(headerBuilder =>
                headerBuilder.AddMarkupContent(10, "<div style=\"text-align: left;font-weight:350;\">Clone Forms</div>")));
            dialogBuilder.AddAttribute(11, "Content", (RenderFragment)(contentBuilder =>
                contentBuilder.AddContent(12, "Are you sure you want to clone the selected Forms?")));
            dialogBuilder.CloseComponent();

            dialogBuilder.OpenComponent<DialogButtons>(14);
            dialogBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(buttonsBuilder =>
            {
                buttonsBuilder.OpenComponent<DialogButton>(16);
                buttonsBuilder.AddComponentParameter(17, "Content", "Yes");
                buttonsBuilder.AddComponentParameter(18, "IsPrimary", true);
                buttonsBuilder.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnOKClick));
                buttonsBuilder.CloseComponent();

                buttonsBuilder.OpenComponent<DialogButton>(21);
                buttonsBuilder.AddComponentParameter(22, "Content", "No");
                buttonsBuilder.AddComponentParameter(23, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCancelClick));
                buttonsBuilder.CloseComponent();
            }));
            dialogBuilder.CloseComponent();

            dialogBuilder.OpenComponent<DialogPositionData>(25);
            dialogBuilder.AddComponentParameter(26, "X", "center");
            dialogBuilder.AddComponentParameter(27, "Y", "center");
            dialogBuilder.CloseComponent();
        }));
        // Runs on each render, keeping DialogObj pointed at the live SfDialog instance.
        builder.AddComponentReferenceCapture(28, reference => DialogObj = (SfDialog)reference);
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(30, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassFormCl {\n        max-width: 450px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 450px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
    }

    public async ValueTask DisposeAsync()
    {
        selectedContacts?.Clear();

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }


    }

    public async void Dispose()
    {


        selectedContacts?.Clear();

        if (ObjectReference != null)
        {
            ObjectReference?.Dispose();
        }


    }

}
