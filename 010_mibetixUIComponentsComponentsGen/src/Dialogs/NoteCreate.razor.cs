/*
 * A modal dialog component, built in code rather than markup, that lets the user write a note with
 * a subject and an HTML body, then either creates it or updates it on the server. A caller opens
 * it through openDialog, passing the parent entity (cast to GenericPass on save), the initial text
 * and, for edits, an existing HistoryNotes; those values are held in fields that the render
 * methods bind to. The Save button runs OnClicked, which checks the subject, fetches the user's
 * profile, and picks the request from the parent's Type. A new note is POSTed as
 * historyNotesPostData, while an existing one is PUT as the edited HistoryNotes. When the server's
 * boolean reply is true, OnClicked invokes noteCreated and hides the dialog. Until 1.5 seconds
 * after the first render, the body shows a skeleton in place of the inputs.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.RichTextEditor;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Calendars;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor;
using Action = System.Action;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Data;
using Newtonsoft.Json;
using Syncfusion.Blazor.Notifications;
using System.Collections.Generic;
using JsonConvert = Newtonsoft.Json.JsonConvert;
using HttpService = mibetix.shared.ModelsEx.HttpService;
using System.Net.Http.Json;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using mibetix.shared.Helpers;

namespace mibetix.UIComponents.Components.GenericControls.Dialogs
{
    /// <summary>
    /// The component's whole UI comes from BuildRenderTree and its three fragment methods. State is
    /// set by openDialog, the user's edits flow back through two-way bindings, and saving goes
    /// through OnClicked.
    /// </summary>
    [Route("/Note/NoteCreate")]
    public class NoteCreate<TItem> : ComponentBase, IDisposable, IAsyncDisposable
    {
        #region Init Instance of a Button
        public SfButton OkBtn = new SfButton() { Content = "Save", IsPrimary = true };
        public SfButton CancelBtn = new SfButton() { Content = "Cancel" };
        #endregion

        #region Init Dependency Injection
        /// <summary>
        /// Created on the first render and released by each of the dispose methods; it stays null
        /// if the component is disposed before its first render.
        /// </summary>
        private DotNetObjectReference<NoteCreate<TItem>> ObjectReference;
        /// <summary>
        /// Filled by the reference capture in RenderEditor; it is null whenever the skeleton is
        /// shown in place of the editor, which is why Refresh checks it.
        /// </summary>
        private SfRichTextEditor docCont;
        /// <summary>
        /// Captured in BuildRenderTree; openDialog, OnClicked and OnBtnClicked all depend on it, so
        /// none of them can run before the first render.
        /// </summary>
        private SfDialog DialogObjNote;
        private SfTextBox subjectTextBox;
        /// <summary>
        /// Captured in BuildRenderTree and used by OnClicked to show the missing-subject and
        /// failed-save messages.
        /// </summary>
        private AlertDialog AlertDialogs;
        private SfDialog DialogErrorMessageDD;
        /// <summary>
        /// setToken is awaited before every HTTP call in OnClicked, including the profile fetch.
        /// </summary>
        [Inject]
        private HttpService httpService { get; set; } = default!;

        /// <summary>
        /// Every request in this component uses a relative path, so the injected client must carry
        /// the base address.
        /// </summary>
        [Inject]
        private HttpClient _httpClient { get; set; } = default!;
        [Parameter]
        public string selectedVals {get; set;}
        [Inject]
        public PermissionsMethodsClient permMethods { get; set; }
        #endregion

        #region Init Variables and instance of class just so you dont have to nullcheck var on start
        /// <summary>
        /// On edit this is the same object the caller passed in, so the Subject and Description
        /// assignments in OnClicked also change the caller's copy, whether or not the server
        /// accepts the update.
        /// </summary>
        private HistoryNotes PageData;
        /// <summary>
        /// Chooses between POST (false) and PUT (true) in OnClicked. It is set from whether a
        /// HistoryNotes was passed, not from the create flag, which only sets the header text.
        /// </summary>
        private bool isEdit = false;
        /// <summary>
        /// Stores the entity passed to openDialog. OnClicked reads it as GenericPass to get the
        /// parent's ID and Type.
        /// </summary>
        private object pObj = null;
        public bool create = false;
        /// <summary>
        /// Bound two-way to the subject text box in RenderContent, so it always holds what the user
        /// last typed.
        /// </summary>
        private string subjectValue {get; set;}
        /// <summary>
        /// Bound two-way to the rich text editor, so it holds the editor's current HTML, and that
        /// HTML is what gets saved.
        /// </summary>
        private string RTEValue { get; set; }
        /// <summary>
        /// Set to true on the first render.
        /// </summary>
        public bool CanRender {get; set;} = false;
        #endregion

        #region Events method that allows you to have a callback
        [Parameter]
        public Action<bool> noteCreated { get; set; }
        #endregion

        #region Shows a Dialog
        /// <summary>
        /// async void, so callers cannot await it and the dialog opens after the method returns.
        /// For example, openDialog(gp, null, null, null, true) gives the header "Create Note", sets
        /// isEdit to false with a fresh HistoryNotes, and leaves both fields empty, so Save will
        /// POST a new note.
        /// </summary>
        public async void openDialog<T>(T en, string htmlContent, HistoryNotes historyNote, string _Subject,bool _create = false)
        {
            create = _create;
            if(create)
            {
                headerText = "Create Note";
            }
            else
            {
                headerText = "Edit Note";
            }
            pObj = en;
            

            // A null historyNote means a new note; any other value is edited in place and later
            // sent back whole through /updateNote.
            if(historyNote == null)
            {
                isEdit = false;
                PageData = new HistoryNotes();
            }
            else
            {
                isEdit = true;
                PageData = historyNote;
            }
       
            RTEValue = "";
            subjectValue = "";

            // Null content or subject becomes an empty string, so the editor gets a string and the
            // subject check in OnClicked sees "" rather than null.
            if(htmlContent != null)
            {
                RTEValue = htmlContent;
            }
            else
            {
                RTEValue = "";
            }

            if(_Subject != null)
            {
                subjectValue = _Subject;
            }
            else
            {
                subjectValue = "";
            }

            // All fields are set before the dialog is shown, so its first render after opening
            // already has the right header and values; the dialog's Opened event then runs
            // Refresh.
            await DialogObjNote.ShowAsync();
        }
        #endregion
        
        #region Action delegate method
        /// <summary>
        /// The dialog's DialogPositionData is rendered with the literal "center", not with these
        /// fields.
        /// </summary>
        public string Xvalue = "center";
        public string Yvalue = "center";
        public bool Checked { get; set; } = true;

        /// <summary>
        /// Splits the string form of arg.Value at spaces, stores the first word in Xvalue and the
        /// second in Yvalue, and then re-renders.
        /// </summary>
        private void OnChangeHandler(ChangeArgs<bool> arg)
        {
            Xvalue = arg.Value.ToString().Split(' ')[0];
            Yvalue = arg.Value.ToString().Split(' ')[1];
            StateHasChanged();
        }
        /// <summary>
        /// Wired to the AlertDialog's dialogClosed parameter. It ignores the argument and only
        /// re-renders.
        /// </summary>
        public async void diagClosedAlert(bool args)
        {
            StateHasChanged();
        }
        #endregion

        #region Create and Edit Button Method
        /// <summary>
        /// Validates the input, resolves the author and the parent type, sends one create or update
        /// request, and then either reports success to the parent or shows a failure alert.
        /// </summary>
        private async void OnClicked()
        {
            // Only null and "" are rejected; a subject of only spaces, such as "  ", passes and is
            // saved as is.
            if(subjectValue == null || subjectValue == "")
            {
                this.AlertDialogs.openDialog("Field Missing","Subject field is missing and requires a value");
                return;
            }

            // Takes the editor's HTML as it stands at the moment of the click; edits made during
            // the awaits below are not included.
            var result = RTEValue;

            await httpService.setToken();

            // The profile's Fullname becomes addedBy on a new note. Updates send PageData as it
            // is, so its author is left unchanged.
            var profileData = await _httpClient.GetFromJsonAsync<ProfileData>("/getProfileData",GetOptions());

            // Each branch below compares gp.Type exactly, so a derived type matches none of them.
            // When nothing matches, nothing is posted and the save is reported as not done.
            GenericPass gp = pObj as GenericPass;

            // Stays null for edits, which send PageData instead.
            historyNotesPostData hnd = null;
            // Remains false unless one of the type branches runs and the server replies true.
            bool saved = false;

                // Every branch repeats the same two paths: a create POSTs historyNotesPostData to
                // /AddCCXNoteHistory and an edit PUTs PageData to /updateNote, with only
                // parentType differing between branches. A new parent type needs both paths.
                if(gp.Type == typeof(Customers_Contacts))
                    {
                        if(!isEdit)
                        {
                            // parentID is the string form of the parent's ID, and isNote is always
                            // true for notes made here.
                            hnd = new historyNotesPostData() 
                                    {
                                        parentID = gp.ID.ToString(),
                                        parentType = "Customers_Contacts",
                                        description = result,
                                        addedBy = profileData.Fullname,
                                        isNote = true,
                                        subject = subjectValue
                                    };
                            // The token is set again right before each request, not only once at
                            // the start of the method.
                            await httpService.setToken();
                            var request = await _httpClient.PostAsJsonAsync("/AddCCXNoteHistory",hnd,GetOptions());

                            // The boolean reply decides whether the save is reported as done.
                            var text = await request.Content.ReadFromJsonAsync<bool>(GetOptions());
                            saved = text;
                        }
                        else
                        {
                            // The edits are written into the caller's HistoryNotes before the
                            // request, so they stay on that object even if the update is rejected.
                            PageData.Subject = subjectValue;
                            PageData.Description = result;
                            await httpService.setToken();
                            var request = await _httpClient.PutAsJsonAsync<HistoryNotes>("/updateNote",PageData, GetOptions());
                            var text = await request.Content.ReadFromJsonAsync<bool>(GetOptions());                           
                            saved = text;
                        }
                    }
                else
                if(gp.Type == typeof(Stock))
                    {
                        if(!isEdit)
                        {
                        // The parentType here is "Stock", the same as the type name.
                        hnd = new historyNotesPostData() 
                                {
                                    parentID = gp.ID.ToString(),
                                    parentType = "Stock",
                                    description = result,
                                    addedBy = profileData.Fullname,
                                    isNote = true,
                                     subject = subjectValue
                                };
                        await httpService.setToken();
                        var request = await _httpClient.PostAsJsonAsync("/AddCCXNoteHistory",hnd,GetOptions());

                        var text = await request.Content.ReadFromJsonAsync<bool>(GetOptions());
                        saved = text;
                        }
                        else
                        {
                            PageData.Subject = subjectValue;
                            PageData.Description = result;
                            await httpService.setToken();
                            var request = await _httpClient.PutAsJsonAsync<HistoryNotes>("/updateNote",PageData, GetOptions());
                            var text = await request.Content.ReadFromJsonAsync<bool>(GetOptions());                           
                            saved = text;
                        }
                    }
                else
                if(gp.Type == typeof(Customers))
                    {
                        if(!isEdit)
                        {
                        hnd = new historyNotesPostData() 
                                {
                                    parentID = gp.ID.ToString(),
                                    parentType = "Customers",
                                    description = result,
                                    addedBy = profileData.Fullname,
                                    isNote = true,
                                     subject = subjectValue
                                };
                        await httpService.setToken();
                        var request = await _httpClient.PostAsJsonAsync("/AddCCXNoteHistory",hnd,GetOptions());

                        var text = await request.Content.ReadFromJsonAsync<bool>(GetOptions());
                        saved = text;
                        }
                        else
                        {
                            PageData.Subject = subjectValue;
                            PageData.Description = result;
                            await httpService.setToken();
                            var request = await _httpClient.PutAsJsonAsync<HistoryNotes>("/updateNote",PageData, GetOptions());
                            var text = await request.Content.ReadFromJsonAsync<bool>(GetOptions());                           
                            saved = text;
                        }
                    }
                    else
                if(gp.Type == typeof(Assets))
                    {
                        if(!isEdit)
                        {
                        hnd = new historyNotesPostData() 
                                {
                                    parentID = gp.ID.ToString(),
                                    parentType = "Assets",
                                    description = result,
                                    addedBy = profileData.Fullname,
                                    isNote = true,
                                     subject = subjectValue
                                };
                        await httpService.setToken();
                        var request = await _httpClient.PostAsJsonAsync("/AddCCXNoteHistory",hnd,GetOptions());

                        var text = await request.Content.ReadFromJsonAsync<bool>(GetOptions());
                        saved = text;
                        }
                        else
                        {
                            PageData.Subject = subjectValue;
                            PageData.Description = result;
                            await httpService.setToken();
                            var request = await _httpClient.PutAsJsonAsync<HistoryNotes>("/updateNote",PageData, GetOptions());
                            var text = await request.Content.ReadFromJsonAsync<bool>(GetOptions());                           
                            saved = text;
                        }
                    }
                    else
                if(gp.Type == typeof(Activities_Items))
                    {
                        if(!isEdit)
                        {
                        // Activities_Items parents are sent with parentType "Jobs", not with their
                        // type name.
                        hnd = new historyNotesPostData() 
                                {
                                    parentID = gp.ID.ToString(),
                                    parentType = "Jobs",
                                    description = result,
                                    addedBy = profileData.Fullname,
                                    isNote = true,
                                    subject = subjectValue
                                };
                        await httpService.setToken();
                        var request = await _httpClient.PostAsJsonAsync("/AddCCXNoteHistory",hnd,GetOptions());

                        var text = await request.Content.ReadFromJsonAsync<bool>(GetOptions());
                        saved = text;
                        }
                        else
                        {
                            PageData.Subject = subjectValue;
                            PageData.Description = result;
                            await httpService.setToken();
                            var request = await _httpClient.PutAsJsonAsync<HistoryNotes>("/updateNote",PageData, GetOptions());
                            var text = await request.Content.ReadFromJsonAsync<bool>(GetOptions());                           
                            saved = text;
                        }
                    }
                    else
                if(gp.Type == typeof(Orders))
                    {
                        if(!isEdit)
                        {
                        // Orders parents are sent with the singular parentType "Order".
                        hnd = new historyNotesPostData() 
                                {
                                    parentID = gp.ID.ToString(),
                                    parentType = "Order",
                                    description = result,
                                    addedBy = profileData.Fullname,
                                    isNote = true,
                                     subject = subjectValue
                                };
                        await httpService.setToken();
                        var request = await _httpClient.PostAsJsonAsync("/AddCCXNoteHistory",hnd,GetOptions());

                        var text = await request.Content.ReadFromJsonAsync<bool>(GetOptions());
                        saved = text;
                        }
                        else
                        {
                            PageData.Subject = subjectValue;
                            PageData.Description = result;
                            await httpService.setToken();
                            var request = await _httpClient.PutAsJsonAsync<HistoryNotes>("/updateNote",PageData, GetOptions());
                            var text = await request.Content.ReadFromJsonAsync<bool>(GetOptions());                           
                            saved = text;
                        }
                    }
                    else
                if(gp.Type == typeof(Sales_Invoices))
                    {
                        if(!isEdit)
                        {
                        // The parentType here is "Sales_Invoices", the same as the type name.
                        hnd = new historyNotesPostData() 
                                {
                                    parentID = gp.ID.ToString(),
                                    parentType = "Sales_Invoices",
                                    description = result,
                                    addedBy = profileData.Fullname,
                                    isNote = true,
                                     subject = subjectValue
                                };
                        await httpService.setToken();
                        var request = await _httpClient.PostAsJsonAsync("/AddCCXNoteHistory",hnd,GetOptions());

                        var text = await request.Content.ReadFromJsonAsync<bool>(GetOptions());
                        saved = text;
                        }
                        else
                        {
                            PageData.Subject = subjectValue;
                            PageData.Description = result;
                            await httpService.setToken();
                            var request = await _httpClient.PutAsJsonAsync<HistoryNotes>("/updateNote",PageData, GetOptions());
                            var text = await request.Content.ReadFromJsonAsync<bool>(GetOptions());                           
                            saved = text;
                        }
                    }

            // Listeners get true only when the server confirmed the save.
            // The parent is told before the dialog hides.
            if(!saved)
            {
                // The dialog stays open with the subject and body intact, so the user can try
                // again, and noteCreated is not called.
                this.AlertDialogs.openDialog("Save Failed","The note could not be saved");
                return;
            }
            noteCreated(true);
            // Hiding comes after the callback; the field values stay in place until the next
            // openDialog resets them.
            await DialogObjNote.HideAsync();
        }

        /// <summary>
        /// A new options object is built on each call. With Preserve, objects are written and read
        /// with $id/$ref metadata, and property names are matched case-sensitively, so both sides
        /// of each request must use that form.
        /// </summary>
        private static JsonSerializerOptions GetOptions()
        {
            return new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
        }
        #endregion

        #region Cancels the creation of a new Note  
        /// <summary>
        /// Hides without saving and without calling noteCreated. The HideAsync task is not awaited.
        /// </summary>
        private void OnBtnClicked()
        {
            DialogObjNote.HideAsync();
        }
        #endregion

        #region Loads UI on first render
        protected override async Task OnInitializedAsync()
        {
        }
        #endregion

        #region Error Rendering Method
        /// <summary>
        /// Runs from the dialog's Opened event so the editor can lay itself out once the dialog is
        /// visible; docCont is null while the skeleton is showing, and then nothing happens.
        /// </summary>
        private void Refresh()
        {
            if(docCont != null)
            {
                docCont.RefreshUI();
            }
        }
        #endregion

        #region Default Dropdown =List
        /// <summary>
        /// Toolbar for the wider 450px editor used when the runtime is neither Android nor iOS.
        /// </summary>
        public List<ToolbarItemModel> Toolsb = new List<ToolbarItemModel>()
            {
                new ToolbarItemModel() { Command = ToolbarCommand.Bold },
                new ToolbarItemModel() { Command = ToolbarCommand.Italic },
                new ToolbarItemModel() { Command = ToolbarCommand.Underline },
                new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                new ToolbarItemModel() { Command = ToolbarCommand.Formats },
                new ToolbarItemModel() { Command = ToolbarCommand.Blockquote },  
                new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                new ToolbarItemModel() { Command = ToolbarCommand.OrderedList },
                new ToolbarItemModel() { Command = ToolbarCommand.UnorderedList },
                new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                new ToolbarItemModel() { Command = ToolbarCommand.CreateTable},
                new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                new ToolbarItemModel() { Command = ToolbarCommand.Undo },
                new ToolbarItemModel() { Command = ToolbarCommand.Redo }
            };
        #endregion

        #region Default Dropdown =List
        /// <summary>
        /// Toolbar for the 390px mobile editor: the same items as Toolsb but without UnorderedList.
        /// </summary>
        public List<ToolbarItemModel> ToolsbM = new List<ToolbarItemModel>()
            {
                new ToolbarItemModel() { Command = ToolbarCommand.Bold },
                new ToolbarItemModel() { Command = ToolbarCommand.Italic },
                new ToolbarItemModel() { Command = ToolbarCommand.Underline },
                new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                new ToolbarItemModel() { Command = ToolbarCommand.Formats },
                new ToolbarItemModel() { Command = ToolbarCommand.Blockquote },  
                new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                new ToolbarItemModel() { Command = ToolbarCommand.OrderedList },
                new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                new ToolbarItemModel() { Command = ToolbarCommand.CreateTable},
                new ToolbarItemModel() { Command = ToolbarCommand.Separator },
                new ToolbarItemModel() { Command = ToolbarCommand.Undo },
                new ToolbarItemModel() { Command = ToolbarCommand.Redo }
            };
        #endregion
        
        /// <summary>
        /// Set by openDialog to "Create Note" or "Edit Note" and rendered by RenderHeader.
        /// </summary>
        public string headerText = "";
        public string errorText = "";
        /// <summary>
        /// RenderContent shows a skeleton while this is true; OnAfterRenderAsync clears it 1500 ms
        /// after the first render.
        /// </summary>
        public bool notloaded { get; set; } = true;

        #region After Render



        /// <summary>
        /// Only the first render does anything here. If the dialog is opened within the first 1.5
        /// seconds it shows the skeleton; then notloaded flips, StateHasChanged re-renders, and the
        /// inputs appear with the values already set by openDialog.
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
        public void OnCreated(object args)
        {
        }
        #region Dispose
        /// <summary>
        /// Releases the object reference in the same way as Dispose and DisposeAsync.
        /// </summary>
        public async void DisposeOld()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }


        #endregion
        #endregion

        #region Layout
        /// <summary>
        /// Renders a wrapper div holding the alert component and the hidden modal dialog, followed
        /// by the style block. Sequence numbers are fixed literals, and each render method uses its
        /// own range, so new entries need new unique constants.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", "targetNote");

            builder.OpenComponent<AlertDialog>(2);
            builder.AddAttribute(3, "dialogClosed", new Action<bool>(diagClosedAlert));
            // AlertDialogs is only assigned here, so the alerts in OnClicked need this component
            // to have rendered at least once.
            builder.AddComponentReferenceCapture(4, reference => AlertDialogs = (AlertDialog)reference);
            builder.CloseComponent();

            builder.OpenComponent<SfDialog>(5);
            builder.AddAttribute(6, "ZIndex", 1022d);
            builder.AddAttribute(7, "Width", "500px");
            // The dialog starts hidden; openDialog shows it with ShowAsync, and OnClicked and
            // OnBtnClicked hide it with HideAsync.
            builder.AddAttribute(8, "Visible", false);
            builder.AddAttribute(9, "IsModal", true);
            builder.AddAttribute(10, "ShowCloseIcon", true);
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(dialog =>
            {
                dialog.OpenComponent<DialogEvents>(12);
                // Refresh runs each time the dialog finishes opening.
                dialog.AddAttribute(13, "Opened", EventCallback.Factory.Create<Syncfusion.Blazor.Popups.OpenEventArgs>(this, Refresh));
                dialog.CloseComponent();

                // The header, body and footer each come from a separate method, and those methods
                // read the current field values each time the dialog renders.
                dialog.OpenComponent<DialogTemplates>(14);
                dialog.AddAttribute(15, "Header", (RenderFragment)RenderHeader);
                dialog.AddAttribute(16, "Content", (RenderFragment)RenderContent);
                dialog.AddAttribute(17, "FooterTemplate", (RenderFragment)RenderFooter);
                dialog.CloseComponent();

                dialog.OpenComponent<DialogPositionData>(18);
                dialog.AddAttribute(19, "X", "center");
                dialog.AddAttribute(20, "Y", "center");
                dialog.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(21, reference => DialogObjNote = (SfDialog)reference);
            builder.CloseComponent();

            builder.CloseElement();

            // The style block sits outside the wrapper div; its rules for html, body and other
            // bare selectors apply to the whole page, not just this dialog.
            builder.AddMarkupContent(22, NoteStyles);
        }

        /// <summary>
        /// Shows headerText left-aligned in the dialog's title area.
        /// </summary>
        private void RenderHeader(RenderTreeBuilder header)
        {
            header.OpenElement(30, "div");
            header.AddAttribute(31, "style", "text-align: left;font-weight:350;");
            header.AddContent(32, headerText);
            header.CloseElement();
        }

        /// <summary>
        /// Returns only the skeleton while notloaded is true. After that it renders the subject box
        /// and then one editor, with the editor's layout chosen by the runtime's operating system.
        /// </summary>
        private void RenderContent(RenderTreeBuilder content)
        {
            if (notloaded)
            {
                content.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.Skeleton>(40);
                content.CloseComponent();
                return;
            }

            content.OpenElement(41, "div");
            content.AddAttribute(42, "class", "row ml-1 mr-3");
            content.OpenComponent<SfTextBox>(43);
            content.AddAttribute(44, "FloatLabelType", Syncfusion.Blazor.Inputs.FloatLabelType.Auto);
            content.AddAttribute(45, "Placeholder", "Subject");
            content.AddAttribute(46, "Value", subjectValue);
            // ValueChanged together with ValueExpression does what @bind-Value does in markup:
            // each change is written back to subjectValue, and the expression tells the component
            // which field it is bound to.
            content.AddAttribute(47, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => subjectValue = value));
            content.AddAttribute(48, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => subjectValue));
            content.AddComponentReferenceCapture(49, reference => subjectTextBox = (SfTextBox)reference);
            content.CloseComponent();
            content.CloseElement();

            // These checks test the operating system the .NET runtime runs on, not the browser's
            // user agent. On Android or iOS the editor is narrower and uses the shorter ToolsbM
            // toolbar.
            if (OperatingSystem.IsAndroid() || OperatingSystem.IsIOS())
            {
                RenderEditor(content, "row ml-2", "margin-left:6px !important;margin-right: 0px !important;", "390px", ToolsbM);
            }
            else
            {
                RenderEditor(content, "row", "margin-left:0px !important;margin-right: 0px !important;", "450px", Toolsb);
            }
        }

        /// <summary>
        /// Builds one rich text editor wrapped in a row div. Only the row styling, width and
        /// toolbar differ between the two calls in RenderContent, so both use the same sequence
        /// numbers.
        /// </summary>
        private void RenderEditor(RenderTreeBuilder content, string rowClass, string rowStyle, string width, List<ToolbarItemModel> items)
        {
            content.OpenElement(50, "div");
            content.AddAttribute(51, "class", rowClass);
            content.AddAttribute(52, "style", rowStyle);
            content.OpenComponent<SfRichTextEditor>(53);
            content.AddAttribute(54, "Width", width);
            content.AddAttribute(55, "EditorMode", Syncfusion.Blazor.RichTextEditor.EditorMode.HTML);
            content.AddAttribute(56, "Value", RTEValue);
            // Keeps RTEValue in step with the editor, so OnClicked reads the latest HTML without
            // querying the component.
            content.AddAttribute(57, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => RTEValue = value));
            content.AddAttribute(58, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => RTEValue));
            content.AddAttribute(59, "ChildContent", (RenderFragment)(editor =>
            {
                editor.OpenComponent<RichTextEditorQuickToolbarSettings>(60);
                editor.AddAttribute(61, "Enable", true);
                editor.CloseComponent();

                editor.OpenComponent<RichTextEditorToolbarSettings>(62);
                editor.AddAttribute(63, "Enable", true);
                editor.AddAttribute(64, "Items", items);
                editor.CloseComponent();

                // Images inserted into the editor are shown inline and stored using the Blob save
                // format.
                editor.OpenComponent<RichTextEditorImageSettings>(65);
                editor.AddAttribute(66, "Display", Syncfusion.Blazor.RichTextEditor.ImageDisplay.Inline);
                editor.AddAttribute(67, "SaveFormat", Syncfusion.Blazor.RichTextEditor.SaveFormat.Blob);
                editor.CloseComponent();
            }));
            // Captured so that Refresh can reach the live editor instance.
            content.AddComponentReferenceCapture(68, reference => docCont = (SfRichTextEditor)reference);
            content.CloseComponent();
            content.CloseElement();
        }

        /// <summary>
        /// The Save button runs OnClicked and the Cancel button runs OnBtnClicked; both buttons are
        /// built here, separately from the OkBtn and CancelBtn fields.
        /// </summary>
        private void RenderFooter(RenderTreeBuilder footer)
        {
            footer.OpenComponent<SfButton>(70);
            footer.AddAttribute(71, "CssClass", "e-primary e-flat");
            footer.AddAttribute(72, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnClicked));
            footer.AddAttribute(73, "ChildContent", (RenderFragment)(button =>
                button.AddMarkupContent(74, "<span class='e-btn-icon e-icons e-ok-icon e-icon-left'></span>Save")));
            footer.CloseComponent();

            footer.OpenComponent<SfButton>(75);
            footer.AddAttribute(76, "CssClass", "e-flat");
            footer.AddAttribute(77, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OnBtnClicked));
            footer.AddAttribute(78, "ChildContent", (RenderFragment)(button =>
                button.AddMarkupContent(79, "<span class='e-btn-icon e-icons e-close-icon e-icon-left'></span>Cancel")));
            footer.CloseComponent();
        }

        /// <summary>
        /// The Save and Cancel icon spans in RenderFooter take their glyphs from the content values
        /// in the e-ok-icon and e-close-icon rules below.
        /// </summary>
        private const string NoteStyles = """
            <style>
                html,
                body,
                #container {
                    height: 100%;
                    overflow: hidden;
                    width: 100%;
                }


                a, a:hover, .highcontrast #dialog a, .highcontrast #dialog a:hover {
                    color: inherit;
                    text-decoration: none;
                }

                .e-btn-icon.e-icons.e-ok-icon.e-icon-left:before {
                    content: '\e7ff';
                }

                .e-btn-icon.e-icons.e-close-icon.e-icon-left:before {
                    content: '\e825';
                }


                tempInvis {
                    visibility: hidden;
                }

                .DialogClassNote {
                    max-width: 600px;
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
                    min-height: 600px;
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
            </style>
            """;
        #endregion

        #region Async Dispose
        /// <summary>
        /// Releases the reference created on the first render; the null check covers disposal
        /// before that render finished.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
        #endregion
        #region Sync Dispose
        /// <summary>
        /// Does the same release as DisposeAsync, for callers that dispose synchronously.
        /// </summary>
        public async void Dispose()
        {
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        #endregion

    }
}
