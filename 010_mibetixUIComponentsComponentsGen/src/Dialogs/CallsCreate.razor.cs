/*
 * Renders a modal "Make Call" dialog holding a Call button and an HTML rich text editor, kept
 * hidden until a caller opens it through openDialog. Until the first render plus a 1.5 second
 * delay has passed, notloaded is true and only a skeleton placeholder shows. After that a
 * re-render builds the button and editor, and docCont gets captured for the refresh on the Opened
 * event. openDialog fills the shared fields PageData, isEdit, pObj, RTEValue and phoneValue and
 * then shows the dialog captured in DialogObjNote, so it has to run after the first render. The
 * Call button passes phoneValue to makePhoneCall, which sets a token before sending a GET and
 * stores any error message in errorText.
 */
using System;

using System.Net.Http;

using System.Net.Http.Json;

using System.Threading;

using System.Threading.Tasks;

using Microsoft.AspNetCore.Components;

using Microsoft.AspNetCore.Components.Rendering;

using Microsoft.AspNetCore.Components.Web;

using Syncfusion.Blazor.RichTextEditor;

using Syncfusion.Blazor.Popups;

using mibetix.shared.ModelsCore;

using Syncfusion.Blazor.Inputs;

using Microsoft.JSInterop;

using Syncfusion.Blazor.Buttons;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// Routable at /Calls/CallsCreate and also usable as a child component; its markup is written
    /// by hand in BuildRenderTree rather than in a template.
    /// </summary>
    [Microsoft.AspNetCore.Components.Route("/Calls/CallsCreate")]
    public class CallsCreate<TItem> : ComponentBase, IDisposable, IAsyncDisposable
    {
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };

        public string Xvalue = "center";
        public string Yvalue = "center";


        #region OnChange Handler

        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }

        #endregion OnChange Handler

        #region Properties

        [Microsoft.AspNetCore.Components.Parameter]
        public Action<bool> noteCreated { get; set; }
        [Microsoft.AspNetCore.Components.Parameter]
        public string selectedVals { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        public mibetix.shared.ModelsEx.PermissionsMethodsClient permMethods { get; set; }
        /// <summary>
        /// Used by makePhoneCall to set a token before each request, so setToken must finish before
        /// the HttpClient call goes out.
        /// </summary>
        [Microsoft.AspNetCore.Components.Inject]
        private mibetix.shared.ModelsEx.HttpService httpService { get; set; }
        /// <summary>
        /// The request path used with this client is relative, so it resolves against the client's
        /// BaseAddress.
        /// </summary>
        [Microsoft.AspNetCore.Components.Inject]
        private HttpClient _httpClient { get; set; }

        public bool Checked { get; set; } = true;

        #endregion Properties

        #region Create Document

        /// <summary>
        /// Created on the first render and released by each of the three cleanup methods; it stays
        /// null if the component is disposed before rendering.
        /// </summary>
        DotNetObjectReference<CallsCreate<TItem>> ObjectReference;

        //NoteDialog
        private SfRichTextEditor? docCont;
        /// <summary>
        /// Assigned by the reference capture at sequence 68 while rendering. Before the first
        /// render it is null, and openDialog's null-forgiving operator only silences the compiler,
        /// so an early call throws NullReferenceException.
        /// </summary>
        private SfDialog DialogObjNote;
        private SfTextBox phoneTextBox;
        private SfDialog DialogErrorMessageDD;


        private string phoneValue { get; set; }
        /// <summary>
        /// Kept in sync with the editor through Value and ValueChanged, so it always holds the
        /// editor's latest HTML; phoneValue is read by the Call button.
        /// </summary>
        private string RTEValue { get; set; }

        /// <summary>
        /// Holds a fresh HistoryNotes when a note is being created and the caller's instance when
        /// one is being edited; isEdit records which case applies.
        /// </summary>
        HistoryNotes PageData;
        bool isEdit;
        object pObj;
        public bool CanRender { get; set; }
        /// <summary>
        /// async void, so it returns to its caller at the await on ShowAsync and cannot be awaited.
        /// For example, openDialog(entity, null, null, "5551234") sets isEdit false, creates a new
        /// PageData, leaves RTEValue "" and sets phoneValue to "5551234" before showing the dialog.
        /// </summary>
        public async void openDialog<T>(T en, string htmlContent, mibetix.shared.ModelsCore.HistoryNotes historyNote, string _PhonetoCall)
        {
            pObj = en;
            if (historyNote == null)
            {
                isEdit = false;
                PageData = new HistoryNotes();
            }
            else
            {
                isEdit = true;
                PageData = historyNote;

            }
            // Both values are reset first so that text from an earlier opening never carries into
            // this one.
            RTEValue = "";
            phoneValue = "";
            // A null htmlContent becomes "", so the editor is never bound to null.
            if (htmlContent != null)
            {
                RTEValue = htmlContent;
            }
            else
            {
                RTEValue = "";
            }
            // A null phone number likewise becomes "", so makePhoneCall never receives null from
            // the button.
            if (_PhonetoCall != null)
                phoneValue = _PhonetoCall;
            else
                phoneValue = "";

            await DialogObjNote!.ShowAsync();
        }

        #endregion Create Document

        #region Public Property

        public string errorText = "";

        public bool notloaded { get; set; } = true;

        #endregion Public Property

        #region Event Handlers
        /// <summary>
        /// A parameterless wrapper, so it can serve as a MouseEventArgs click callback.
        /// makePhoneCall is async void and not awaited, so the click returns before the request
        /// finishes.
        /// </summary>
        private async void makePhoneCallB()
        {
            makePhoneCall(phoneValue);
        }

        private async void OnClicked()
        {

        }
        private void OnBtnClicked()
        {
            // HideAsync is not awaited, so the handler returns before the dialog has finished
            // closing.
            DialogObjNote.HideAsync();
        }

        #endregion Event Handlers

        #region Lifecycle Events

        protected override async Task OnInitializedAsync()
        {

        }
        private void Refresh()
        {
            // Runs on the dialog's Opened event. docCont is only assigned once the editor has
            // rendered, that is after notloaded turns false. If the dialog opens during the first
            // 1.5 seconds, docCont is still null and the refresh is skipped.
            docCont?.RefreshUI();
        }
        /// <summary>
        /// Only the first render does anything. It creates ObjectReference, then waits 1.5 seconds,
        /// then clears notloaded and calls StateHasChanged. That second render replaces the
        /// skeleton with the Call button and editor.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                ObjectReference = DotNetObjectReference.Create(this);
                CanRender = true;
                await Task.Delay(1500);
                notloaded = false;
                StateHasChanged();
            }
        }
        #endregion Lifecycle Events

        #region Layout

        /// <summary>
        /// Sequence numbers are fixed literals so the diffing algorithm can match frames between
        /// renders. The two notloaded branches use disjoint numbers (20–22 for the skeleton, 23–50
        /// for the controls), so a switch between them replaces one set of frames with the other.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetCalls");
            builder.AddMarkupContent(2, "\n    ");
            builder.OpenComponent<SfDialog>(3);
            builder.AddAttribute(4, "ZIndex", 1022d);
            builder.AddAttribute(5, "Width", (object)"600px");
            builder.AddAttribute(6, "Visible", (object)false);
            builder.AddAttribute(7, "IsModal", (object)true);
            builder.AddAttribute(8, "ShowCloseIcon", (object)true);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(dialogBuilder =>
            {
                dialogBuilder.AddMarkupContent(10, "\n        ");
                dialogBuilder.OpenComponent<DialogEvents>(11);
                // Ties the dialog's Opened event to Refresh, which redraws the editor once the
                // dialog is visible.
                dialogBuilder.AddAttribute(12, "Opened", EventCallback.Factory.Create<OpenEventArgs>(this, Refresh));
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(13, "\n        ");
                dialogBuilder.OpenComponent<DialogTemplates>(14);
                dialogBuilder.AddAttribute(15, "Header", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.AddContent(16, " ");
                    headerBuilder.AddMarkupContent(17, "<div style=\"text-align: left;font-weight:350;\">Make Call</div> ");
                }));
                dialogBuilder.AddAttribute(18, "Content", (RenderFragment)(contentBuilder =>
                {
                    contentBuilder.AddMarkupContent(19, "\n");
                    // True during the first 1.5 seconds after the first render, when only the
                    // skeleton is built and docCont stays null.
                    if (notloaded)
                    {
                        contentBuilder.AddContent(20, "     ");
                        contentBuilder.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.Skeleton>(21);
                        contentBuilder.CloseComponent();
                        contentBuilder.AddMarkupContent(22, "\n");
                    }
                    else
                    {
                        contentBuilder.AddContent(23, "                ");
                        contentBuilder.OpenComponent<SfButton>(24);
                        contentBuilder.AddAttribute(25, "CssClass", (object)"e-primary e-flat");
                        contentBuilder.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, makePhoneCallB));
                        contentBuilder.AddAttribute(27, "ChildContent", (RenderFragment)(callBuilder =>
                        {
                            callBuilder.AddMarkupContent(28, "<span class='e-btn-icon e-icons e-ok-icon e-icon-left'></span>Call");
                        }));
                        contentBuilder.CloseComponent();
                        contentBuilder.AddMarkupContent(29, "\n");
                        contentBuilder.AddContent(30, "                ");
                        contentBuilder.OpenElement(31, "div");
                        contentBuilder.AddAttribute(32, "class", "row");
                        contentBuilder.AddMarkupContent(33, "\n                    ");
                        contentBuilder.OpenComponent<SfRichTextEditor>(34);
                        contentBuilder.AddAttribute(35, "EditorMode", EditorMode.HTML);
                        contentBuilder.AddAttribute(36, "Value", (object)RTEValue);
                        // Each edit writes back to RTEValue; with ValueExpression this forms the
                        // same two-way binding that @bind-Value would produce.
                        contentBuilder.AddAttribute(37, "ValueChanged", EventCallback.Factory.Create<string>(this, value => RTEValue = value));
                        contentBuilder.AddAttribute(38, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => RTEValue));
                        contentBuilder.AddAttribute(39, "ChildContent", (RenderFragment)(editorBuilder =>
                        {
                            editorBuilder.AddMarkupContent(40, "\n                        ");
                            editorBuilder.OpenComponent<RichTextEditorQuickToolbarSettings>(41);
                            editorBuilder.AddAttribute(42, "Enable", (object)true);
                            editorBuilder.CloseComponent();
                            editorBuilder.AddMarkupContent(43, "\n                        ");
                            editorBuilder.OpenComponent<RichTextEditorImageSettings>(44);
                            editorBuilder.AddAttribute(45, "Display", ImageDisplay.Inline);
                            editorBuilder.AddAttribute(46, "SaveFormat", SaveFormat.Blob);
                            editorBuilder.CloseComponent();
                            editorBuilder.AddMarkupContent(47, "\n                    ");
                        }));
                        // The editor reference exists only in the loaded branch, so docCont is
                        // assigned during the re-render that follows the delay.
                        contentBuilder.AddComponentReferenceCapture(48, value => docCont = (SfRichTextEditor)value);
                        contentBuilder.CloseComponent();
                        contentBuilder.AddMarkupContent(49, "\n                ");
                        contentBuilder.CloseElement();
                        contentBuilder.AddMarkupContent(50, "\n");
                    }
                    contentBuilder.AddMarkupContent(51, "\n\n\n            ");
                }));
                dialogBuilder.AddAttribute(52, "FooterTemplate", (RenderFragment)(footerBuilder =>
                {
                    footerBuilder.OpenComponent<SfButton>(53);
                    footerBuilder.AddAttribute(54, "CssClass", (object)"e-primary e-flat");
                    footerBuilder.AddAttribute(55, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClicked));
                    footerBuilder.AddAttribute(56, "ChildContent", (RenderFragment)(saveBuilder =>
                    {
                        saveBuilder.AddMarkupContent(57, "<span class='e-btn-icon e-icons e-ok-icon e-icon-left'></span>Save");
                    }));
                    footerBuilder.CloseComponent();
                    footerBuilder.OpenComponent<SfButton>(58);
                    footerBuilder.AddAttribute(59, "CssClass", (object)"e-flat");
                    footerBuilder.AddAttribute(60, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnBtnClicked));
                    footerBuilder.AddAttribute(61, "ChildContent", (RenderFragment)(cancelBuilder =>
                    {
                        cancelBuilder.AddMarkupContent(62, "<span class='e-btn-icon e-icons e-close-icon e-icon-left'></span>Cancel");
                    }));
                    footerBuilder.CloseComponent();
                }));
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(63, "\n        ");
                dialogBuilder.OpenComponent<DialogPositionData>(64);
                // Position is given as literals, which centres the dialog on both axes.
                dialogBuilder.AddAttribute(65, "X", (object)"center");
                dialogBuilder.AddAttribute(66, "Y", (object)"center");
                dialogBuilder.CloseComponent();
                dialogBuilder.AddMarkupContent(67, "\n    ");
            }));
            // Captures the dialog instance that openDialog and OnBtnClicked call ShowAsync and
            // HideAsync on.
            builder.AddComponentReferenceCapture(68, value => DialogObjNote = (SfDialog)value);
            builder.CloseComponent();
            builder.AddMarkupContent(69, "\n");
            builder.CloseElement();
            builder.AddMarkupContent(70, "\n\n");
            // The style element is part of the component's output, so its rules apply to the whole
            // page, including html and body, for as long as this component is rendered.
            builder.AddMarkupContent(71, "<style>\n    html,\n    body,\n    #container {\n        height: 100%;\n        overflow: hidden;\n        width: 100%;\n    }\n\n\n    a, a:hover, .highcontrast #dialog a, .highcontrast #dialog a:hover {\n        color: inherit;\n        text-decoration: none;\n    }\n\n    .e-btn-icon.e-icons.e-ok-icon.e-icon-left:before {\n        content: '\\e7ff';\n    }\n\n    .e-btn-icon.e-icons.e-close-icon.e-icon-left:before {\n        content: '\\e825';\n    }\n\n\n    tempInvis {\n        visibility: hidden;\n    }\n\n    .DialogClassNote {\n        max-width: 600px;\n    }\n\n    #defaultDialog table,\n    #defaultDialog th,\n    #defaultDialog td {\n        border: 1px solid #D8D8D8;\n        border-collapse: collapse;\n    }\n\n    #container {\n        height: 365px;\n    }\n\n    #defaultDialog .e-dialog .e-footer-content {\n        padding: 0px 10px 10px;\n    }\n\n    #target {\n        min-height: 600px;\n        height: 100%;\n    }\n\n    .e-dialog .e-dlgcontent {\n        padding: 10px 16px 10px;\n    }\n\n    .e-radio + label .e-label {\n        line-height: 18px;\n    }\n\n    td {\n        padding: 4px;\n    }\n</style>");
        }

        #endregion Layout

        #region TwilioDetails

        /// <summary>
        /// async void, so failures cannot reach the caller. The try block catches any exception
        /// from setToken, the request or deserialization, puts its message in errorText and
        /// triggers a re-render.
        /// </summary>
        private async void makePhoneCall(string destnumber)
        {
            try
            {
            await httpService.setToken();
            // A default-constructed token can never be cancelled, so the request runs until it
            // completes or the client's own timeout fires.
            var cancellationToken = new CancellationToken();
            // Property names must match exactly because case-insensitive matching is off. Preserve
            // reads $id and $ref metadata in the JSON back into shared object references. MaxDepth
            // caps nesting at 128 levels.
            var options = new System.Text.Json.JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = System.Text.Json.Serialization.ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // Sends a GET to the relative path and deserializes the body into Companies with the
            // options above; a non-success status code throws and ends up in the catch block.
            var resp = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.Companies>("/GetAllCompany", options, cancellationToken);
            }
            catch (Exception ex)
            {
                errorText = ex.Message;
                StateHasChanged();
            }


        }

        #endregion TwilioDetails
        public void OnCreated(object args)
        {

        }
        #region Cleanup 
        /// <summary>
        /// All three cleanup methods release the same ObjectReference, and the null check covers
        /// disposal before the first render has created it.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        /// <summary>
        /// Declared async void but contains no await, so it runs to completion synchronously like
        /// an ordinary Dispose.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        #endregion Cleanup
    }
}
