/*
 * Builds the markup for a modal GPS details dialog for one user profile, with an error toast, an
 * alert dialog and a loading spinner rendered beside it. The dialog body shows a skeleton while
 * notloaded is true. After that it shows an edit form bound to PageData with tracking start and
 * end times, a send interval, seven weekday checkboxes, a map pinned from ThePin, and read-only
 * labels for the last speed, altitude, time, direction and battery. Edits flow back into PageData
 * through two-way callbacks. Submitting goes to HandleValidSubmit or HandleInValidSubmit, and
 * Refresh Map calls updateMap. References captured here (ToastObjE, DialogObj, mainForm and
 * others) exist only once this tree has rendered, so the handlers that use them depend on that
 * render.
 */
namespace mibetix.MelbeVik.Pages.UsersMods.UsersPages.DetailsPages
{
        [Microsoft.AspNetCore.Components.Route(@"/Work/UsersPages/UsersGPSPage")]
        public partial class UsersGPSPage : Microsoft.AspNetCore.Components.ComponentBase, System.IDisposable, System.IAsyncDisposable
        {
            /// <summary>
            /// Rebuilds the whole tree on every render, and Blazor diffs it against the previous
            /// one. The integer given to each builder call is a sequence number the diff uses to
            /// match frames between renders. Each one keeps its fixed place in source order;
            /// reusing or reordering them makes the renderer pair the wrong frames. PageData,
            /// notloaded, _isEditing and the label strings are read fresh on each pass, so a change
            /// to them only shows after StateHasChanged or an event handler with this page as
            /// receiver triggers a render.
            /// </summary>
            protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
            {
                // Error toast. HandleValidSubmit calls ToastObjE.ShowAsync on it when the update
                // request answers false. It is a sibling of the dialog rather than part of the
                // dialog's content, so it can show after the dialog is hidden.
                __builder.OpenComponent<Syncfusion.Blazor.Notifications.SfToast>(0);
                // The title is the fixed word Info, while the colour and the content carry the
                // error meaning.
                __builder.AddAttribute(1, "Title", "Info");
                // ToastTopE is defined in the style block at the end of this method and gives the
                // toast an orangered background.
                __builder.AddAttribute(2, "CssClass", "ToastTopE");
                // Timeout is in milliseconds, so the toast closes itself after 1.5 seconds unless
                // the user closes it earlier with the close button enabled below. The progress bar
                // shows that countdown.
                __builder.AddAttribute(3, "Timeout", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(1500));
                __builder.AddAttribute(4, "ShowCloseButton", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                __builder.AddAttribute(5, "ShowProgressBar", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                __builder.AddAttribute(6, "Icon", "e-meeting");
                // Content is read from ToastContentE, which starts as the error text. The toast
                // shows whatever that property holds at render time.
                __builder.AddAttribute(7, "Content", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ToastContentE));
                // This child content holds only settings components (animation and position), not
                // visible markup.
                __builder.AddAttribute(8, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastAnimationSettings>(9);
                    __builder2.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastShowAnimationSettings>(11);
                        // Fades in on show and fades out on hide. Both effects sit inside the one
                        // ToastAnimationSettings wrapper.
                        __builder3.AddAttribute(12, "Effect", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Notifications.ToastEffect>(Syncfusion.Blazor.Notifications.ToastEffect.FadeIn));
                        __builder3.CloseComponent();
                        __builder3.AddMarkupContent(13, "\n        ");
                        __builder3.OpenComponent<Syncfusion.Blazor.Notifications.ToastHideAnimationSettings>(14);
                        __builder3.AddAttribute(15, "Effect", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Notifications.ToastEffect>(Syncfusion.Blazor.Notifications.ToastEffect.FadeOut));
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(16, "\n    ");
                    __builder2.OpenComponent<Syncfusion.Blazor.Notifications.ToastPosition>(17);
                    // Only the horizontal position is set, anchoring the toast to the right.
                    __builder2.AddAttribute(18, "X", "Right");
                    __builder2.CloseComponent();
                }
                ));
                // Stores the rendered toast in ToastObjE. Before the first render the field is
                // still null, so calling ShowAsync on it that early would throw.
                __builder.AddComponentReferenceCapture(19, (__value) => {
                    ToastObjE = (Syncfusion.Blazor.Notifications.SfToast)__value;
                }
                );
                __builder.CloseComponent();
                __builder.AddMarkupContent(20, "\n\n\n\n\n\n\n\n");
                // Shared alert dialog. When it reports closing, diagClosedAlert only re-renders
                // the page and ignores the bool it receives.
                __builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog>(21);
                // The cast to Action<bool> turns the method group diagClosedAlert into the
                // delegate type the parameter expects.
                __builder.AddAttribute(22, "dialogClosed", (System.Action<bool>)diagClosedAlert);
                // Keeps the rendered alert dialog in AlertDialogs. Like the other captured
                // references, it is null until this component has rendered once.
                __builder.AddComponentReferenceCapture(23, (__value) => {
                    AlertDialogs = (mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog)__value;
                }
                );
                __builder.CloseComponent();
                // Empty host element with id containerSpin. The code-behind's target property
                // holds the matching selector '#containerSpin'.
                __builder.AddMarkupContent(24, "\n\n\n<div id=\"containerSpin\"></div>\n");
                // Spinner of size 80 whose default look is replaced by a CubeLoader through
                // SpinnerTemplates.
                __builder.OpenComponent<Syncfusion.Blazor.Spinner.SfSpinner>(25);
                __builder.AddAttribute(26, "Size", "80");
                __builder.AddAttribute(27, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<Syncfusion.Blazor.Spinner.SpinnerTemplates>(28);
                    __builder2.AddAttribute(29, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(30);
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                }
                ));
                // Keeps the spinner in SpinnerObj, so code can reach the rendered instance after
                // the first render.
                __builder.AddComponentReferenceCapture(31, (__value) => {
                    SpinnerObj = (Syncfusion.Blazor.Spinner.SfSpinner)__value;
                }
                );
                __builder.CloseComponent();
                __builder.AddMarkupContent(32, "\n\n");
                // Wrapper div with id targetUsersGPSPage. Its only child is the dialog.
                __builder.OpenElement(33, "div");
                __builder.AddAttribute(34, "id", "targetUsersGPSPage");
                // The modal GPS dialog starts hidden because Visible is false. openDialog opens it
                // with DialogObj.ShowAsync. It is closed by HandleValidSubmit through HideAsync,
                // or by the user with the close icon.
                __builder.OpenComponent<Syncfusion.Blazor.Popups.SfDialog>(35);
                // A z-index of 999 stacks the dialog above page content that has a lower stacking
                // order.
                __builder.AddAttribute(36, "ZIndex", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<double>(999));
                // Fixed width of 800px, with the height taking the full height of its container.
                __builder.AddAttribute(37, "Width", "800px");
                __builder.AddAttribute(38, "Height", "100%");
                __builder.AddAttribute(39, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                // IsModal blocks interaction with the page behind the dialog. Dragging is off, and
                // a close icon is shown; closing through it raises the Closed event bound below.
                __builder.AddAttribute(40, "IsModal", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                __builder.AddAttribute(41, "AllowDragging", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                __builder.AddAttribute(42, "ShowCloseIcon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                __builder.AddAttribute(43, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogEvents>(44);
                    // Closed is wired to diaClose, which calls the dialogClosed parameter with
                    // true. The parent must supply dialogClosed, or closing the dialog throws a
                    // NullReferenceException inside that async void handler.
                    __builder2.AddAttribute(45, "Closed", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.Popups.CloseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.Popups.CloseEventArgs>(this, diaClose)));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(46, "\n        ");
                    __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogTemplates>(47);
                    __builder2.AddAttribute(48, "Header", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        // Static header text, left aligned at a light font weight.
                        __builder3.AddMarkupContent(49, "<div style=\"text-align: left;font-weight:350;\">GPS Details</div>");
                    }
                    ));
                    __builder2.AddAttribute(50, "Content", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        // While notloaded is true, which is its starting value, a Skeleton
                        // placeholder stands in for the form. OnAfterRenderAsync clears it 1500 ms
                        // after the first render and re-renders. Until then the form, its fields
                        // and the mainForm reference do not exist.
                        if (notloaded)
                        {
                            __builder3.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.Skeleton>(51);
                            __builder3.CloseComponent();
                        }
                        else
                        {
                        // The form's model is PageData. EditForm builds its EditContext from the
                        // model it receives, so when setDataSources replaces PageData with another
                        // object, the form gets a new EditContext and earlier validation messages
                        // do not carry over.
                        __builder3.OpenComponent<Microsoft.AspNetCore.Components.Forms.EditForm>(52);
                        __builder3.AddAttribute(53, "Model", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(PageData));
                        // A submit runs validation against the form's EditContext. If validation
                        // passes, HandleValidSubmit sends PageData to the server; otherwise
                        // HandleInValidSubmit only writes a line to the console.
                        __builder3.AddAttribute(54, "OnValidSubmit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.EditContext>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.EditContext>(this, HandleValidSubmit)));
                        __builder3.AddAttribute(55, "OnInvalidSubmit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.EditContext>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.EditContext>(this, HandleInValidSubmit)));
                        // Key presses anywhere inside the form reach keypressH, which sets
                        // avoidSaveOnEnter when the key is Enter.
                        __builder3.AddAttribute(56, "onkeypress", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(this, keypressH));
                        // The child content receives the form's EditContext as context. Each field
                        // below is given setMessageStore as blurredPassMS, and that method takes
                        // an EditContext and a field name.
                        __builder3.AddAttribute(57, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Forms.EditContext>)((context) => (__builder4) => {
                            // Placed first and given no parameters, so it works from the
                            // EditContext that EditForm cascades to its children.
                            __builder4.OpenComponent<Microsoft.AspNetCore.Components.Forms.FluentValidator>(58);
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(59, "\n\n\n\n                    ");
                            // Layout is one container-fluid holding two col-md columns. The first
                            // column holds the editable schedule: times, send interval and
                            // weekdays. The second holds the map, the read-only last-position
                            // labels and the Refresh Map button.
                            __builder4.OpenElement(60, "div");
                            __builder4.AddAttribute(61, "class", "container-fluid");
                            __builder4.OpenElement(62, "div");
                            __builder4.AddAttribute(63, "class", "col-md");
                            __builder4.OpenElement(64, "div");
                            __builder4.AddAttribute(65, "class", "row mt-3");
                            // Each field in this form renders only when _isEditing is false;
                            // OnParametersSetAsync copies _isEditing from the cascaded isEditing
                            // value. When it is true, the else branch adds nothing to this slot,
                            // so the row renders without this field.
                            if (!_isEditing)
                            {
                            // Time picker for the tracking start. entityType, regionalVocab and
                            // renameFields are passed the same way to every field below, and
                            // defaultNameOfString is the plain label text.
                            __builder4.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.TimePickerField>(66);
                            __builder4.AddAttribute(67, "entityType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Type>(PageData.GetType()));
                            __builder4.AddAttribute(68, "regionalVocab", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsAuthCore.RegionalVocab>>(regionalVocab));
                            __builder4.AddAttribute(69, "renameFields", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsCore.RenameField>>(renameFields));
                            // nameOfString is the name of the PageData property. That is the kind
                            // of name setMessageStore takes as fieldN to build a FieldIdentifier,
                            // so it must match the property exactly.
                            __builder4.AddAttribute(70, "nameOfString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("GPSTrackingStartTime".ToString()));
                            __builder4.AddAttribute(71, "defaultNameOfString", "Tracking Start Time");
                            __builder4.AddAttribute(72, "blurredPassMS", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, System.String>>(setMessageStore));
                            // Two-way binding. CustomTimeValue passes the current nullable start
                            // time down, and CustomTimeValueChanged writes the child's new value
                            // back into PageData.GPSTrackingStartTime through the lambda. The
                            // callback has this page as receiver, so the page re-renders after
                            // each change.
                            __builder4.AddAttribute(73, "CustomTimeValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.DateTime>>(PageData.GPSTrackingStartTime));
                            __builder4.AddAttribute(74, "CustomTimeValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.DateTime>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.GPSTrackingStartTime = __value, PageData.GPSTrackingStartTime)));
                            __builder4.CloseComponent();
                            }
                            else
                            {
                                if (permMethods.isAdmin())
                                {
                                }
                            }
                            if (!_isEditing)
                            {
                            // Same pattern as the start time, bound to
                            // PageData.GPSTrackingEndTime. This markup enforces no ordering
                            // between the start and end times.
                            __builder4.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.TimePickerField>(75);
                            __builder4.AddAttribute(76, "entityType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Type>(PageData.GetType()));
                            __builder4.AddAttribute(77, "regionalVocab", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsAuthCore.RegionalVocab>>(regionalVocab));
                            __builder4.AddAttribute(78, "renameFields", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsCore.RenameField>>(renameFields));
                            __builder4.AddAttribute(79, "nameOfString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>("GPSTrackingEndTime".ToString()));
                            __builder4.AddAttribute(80, "defaultNameOfString", "Tracking End Time");
                            __builder4.AddAttribute(81, "blurredPassMS", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, System.String>>(setMessageStore));
                            __builder4.AddAttribute(82, "CustomTimeValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.DateTime>>(PageData.GPSTrackingEndTime));
                            __builder4.AddAttribute(83, "CustomTimeValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.DateTime>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.GPSTrackingEndTime = __value, PageData.GPSTrackingEndTime)));
                            __builder4.CloseComponent();
                            }
                            else
                            {
                                if (permMethods.isAdmin())
                                {
                                }
                            }
                            // Closes the start and end time row.
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(84, "\n\n\n\n\n\n\n\n                            ");
                            // Row for the interval between location sends.
                            __builder4.OpenElement(85, "div");
                            __builder4.AddAttribute(86, "class", "row mt-3");
                            if (!_isEditing)
                            {
                            // Numeric field for PageData.GPSFrequency, a nullable double labelled
                            // as minutes between location sends; isReadOnly false keeps it
                            // editable. Unlike the time pickers, it is given no nameOfString.
                            __builder4.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.NumericFieldDouble>(87);
                            __builder4.AddAttribute(88, "entityType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Type>(PageData.GetType()));
                            __builder4.AddAttribute(89, "isReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                            __builder4.AddAttribute(90, "regionalVocab", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsAuthCore.RegionalVocab>>(regionalVocab));
                            __builder4.AddAttribute(91, "renameFields", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsCore.RenameField>>(renameFields));
                            __builder4.AddAttribute(92, "defaultNameOfString", "Minutes between location sends");
                            __builder4.AddAttribute(93, "blurredPassMS", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, System.String>>(setMessageStore));
                            __builder4.AddAttribute(94, "CustomNumericValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Double>>(PageData.GPSFrequency));
                            // Writes the edited interval back into PageData.GPSFrequency. A
                            // cleared field arrives here as null.
                            __builder4.AddAttribute(95, "CustomNumericValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Double>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.GPSFrequency = __value, PageData.GPSFrequency)));
                            __builder4.CloseComponent();
                            }
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(96, "\n\n                            ");
                            // Static caption in white text that introduces the weekday checkboxes
                            // below.
                            __builder4.AddMarkupContent(97, "<div class=\"row mt-3\"><span style=\"color:white\">The days of the week tracking is enabled for this user.</span></div>\n\n                            ");
                            // Weekday row with seven equal col divs, Mon through Sun. Each holds
                            // one CheckBoxField bound to the matching nullable bool on PageData,
                            // GpsMon to GpsSun. The mb-4 class adds bottom spacing after the row.
                            __builder4.OpenElement(98, "div");
                            __builder4.AddAttribute(99, "class", "row mt-3 mb-4");
                            __builder4.OpenElement(100, "div");
                            __builder4.AddAttribute(101, "class", "col");
                            // Monday checkbox. Disabled is false, so all seven days can be changed
                            // whenever the form is shown.
                            __builder4.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CheckBoxField>(102);
                            __builder4.AddAttribute(103, "entityType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Type>(PageData.GetType()));
                            __builder4.AddAttribute(104, "regionalVocab", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsAuthCore.RegionalVocab>>(regionalVocab));
                            __builder4.AddAttribute(105, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                            __builder4.AddAttribute(106, "renameFields", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsCore.RenameField>>(renameFields));
                            __builder4.AddAttribute(107, "blurredPassMS", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, System.String>>(setMessageStore));
                            __builder4.AddAttribute(108, "defaultNameOfString", "Mon");
                            __builder4.AddAttribute(109, "CustomCheckBoxValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.GpsMon));
                            // Writes the checkbox's new value into PageData.GpsMon. The other six
                            // days repeat this with their own property.
                            __builder4.AddAttribute(110, "CustomCheckBoxValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.GpsMon = __value, PageData.GpsMon)));
                            __builder4.CloseComponent();
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(111, "\n\n                                ");
                            __builder4.OpenElement(112, "div");
                            __builder4.AddAttribute(113, "class", "col");
                            // Tuesday, bound to PageData.GpsTue.
                            __builder4.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CheckBoxField>(114);
                            __builder4.AddAttribute(115, "entityType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Type>(PageData.GetType()));
                            __builder4.AddAttribute(116, "regionalVocab", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsAuthCore.RegionalVocab>>(regionalVocab));
                            __builder4.AddAttribute(117, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                            __builder4.AddAttribute(118, "renameFields", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsCore.RenameField>>(renameFields));
                            __builder4.AddAttribute(119, "blurredPassMS", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, System.String>>(setMessageStore));
                            __builder4.AddAttribute(120, "defaultNameOfString", "Tue");
                            __builder4.AddAttribute(121, "CustomCheckBoxValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.GpsTue));
                            __builder4.AddAttribute(122, "CustomCheckBoxValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.GpsTue = __value, PageData.GpsTue)));
                            __builder4.CloseComponent();
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(123, "\n\n                                ");
                            __builder4.OpenElement(124, "div");
                            __builder4.AddAttribute(125, "class", "col");
                            // Wednesday, bound to PageData.GpsWed.
                            __builder4.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CheckBoxField>(126);
                            __builder4.AddAttribute(127, "entityType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Type>(PageData.GetType()));
                            __builder4.AddAttribute(128, "regionalVocab", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsAuthCore.RegionalVocab>>(regionalVocab));
                            __builder4.AddAttribute(129, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                            __builder4.AddAttribute(130, "renameFields", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsCore.RenameField>>(renameFields));
                            __builder4.AddAttribute(131, "blurredPassMS", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, System.String>>(setMessageStore));
                            __builder4.AddAttribute(132, "defaultNameOfString", "Wed");
                            __builder4.AddAttribute(133, "CustomCheckBoxValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.GpsWed));
                            __builder4.AddAttribute(134, "CustomCheckBoxValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.GpsWed = __value, PageData.GpsWed)));
                            __builder4.CloseComponent();
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(135, "\n\n                                ");
                            __builder4.OpenElement(136, "div");
                            __builder4.AddAttribute(137, "class", "col");
                            // Thursday, bound to PageData.GpsThu.
                            __builder4.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CheckBoxField>(138);
                            __builder4.AddAttribute(139, "entityType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Type>(PageData.GetType()));
                            __builder4.AddAttribute(140, "regionalVocab", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsAuthCore.RegionalVocab>>(regionalVocab));
                            __builder4.AddAttribute(141, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                            __builder4.AddAttribute(142, "renameFields", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsCore.RenameField>>(renameFields));
                            __builder4.AddAttribute(143, "blurredPassMS", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, System.String>>(setMessageStore));
                            __builder4.AddAttribute(144, "defaultNameOfString", "Thu");
                            __builder4.AddAttribute(145, "CustomCheckBoxValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.GpsThu));
                            __builder4.AddAttribute(146, "CustomCheckBoxValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.GpsThu = __value, PageData.GpsThu)));
                            __builder4.CloseComponent();
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(147, "\n\n                                ");
                            __builder4.OpenElement(148, "div");
                            __builder4.AddAttribute(149, "class", "col");
                            // Friday, bound to PageData.GpsFri.
                            __builder4.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CheckBoxField>(150);
                            __builder4.AddAttribute(151, "entityType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Type>(PageData.GetType()));
                            __builder4.AddAttribute(152, "regionalVocab", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsAuthCore.RegionalVocab>>(regionalVocab));
                            __builder4.AddAttribute(153, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                            __builder4.AddAttribute(154, "renameFields", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsCore.RenameField>>(renameFields));
                            __builder4.AddAttribute(155, "blurredPassMS", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, System.String>>(setMessageStore));
                            __builder4.AddAttribute(156, "defaultNameOfString", "Fri");
                            __builder4.AddAttribute(157, "CustomCheckBoxValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.GpsFri));
                            __builder4.AddAttribute(158, "CustomCheckBoxValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.GpsFri = __value, PageData.GpsFri)));
                            __builder4.CloseComponent();
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(159, "\n\n                                ");
                            __builder4.OpenElement(160, "div");
                            __builder4.AddAttribute(161, "class", "col");
                            // Saturday, bound to PageData.GpsSat.
                            __builder4.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CheckBoxField>(162);
                            __builder4.AddAttribute(163, "entityType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Type>(PageData.GetType()));
                            __builder4.AddAttribute(164, "regionalVocab", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsAuthCore.RegionalVocab>>(regionalVocab));
                            __builder4.AddAttribute(165, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                            __builder4.AddAttribute(166, "renameFields", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsCore.RenameField>>(renameFields));
                            __builder4.AddAttribute(167, "blurredPassMS", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, System.String>>(setMessageStore));
                            __builder4.AddAttribute(168, "defaultNameOfString", "Sat");
                            __builder4.AddAttribute(169, "CustomCheckBoxValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.GpsSat));
                            __builder4.AddAttribute(170, "CustomCheckBoxValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.GpsSat = __value, PageData.GpsSat)));
                            __builder4.CloseComponent();
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(171, "\n\n                                ");
                            __builder4.OpenElement(172, "div");
                            __builder4.AddAttribute(173, "class", "col");
                            // Sunday, bound to PageData.GpsSun. The two CloseElement calls after
                            // it close the weekday row and then the first col-md column.
                            __builder4.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CheckBoxField>(174);
                            __builder4.AddAttribute(175, "entityType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Type>(PageData.GetType()));
                            __builder4.AddAttribute(176, "regionalVocab", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsAuthCore.RegionalVocab>>(regionalVocab));
                            __builder4.AddAttribute(177, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                            __builder4.AddAttribute(178, "renameFields", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsCore.RenameField>>(renameFields));
                            __builder4.AddAttribute(179, "blurredPassMS", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, System.String>>(setMessageStore));
                            __builder4.AddAttribute(180, "defaultNameOfString", "Sun");
                            __builder4.AddAttribute(181, "CustomCheckBoxValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Boolean>>(PageData.GpsSun));
                            __builder4.AddAttribute(182, "CustomCheckBoxValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Nullable<System.Boolean>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => PageData.GpsSun = __value, PageData.GpsSun)));
                            __builder4.CloseComponent();
                            __builder4.CloseElement();
                            __builder4.CloseElement();
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(183, "\n\n\n\n                        ");
                            // Second column. The map renders only when PageData has both Latitude
                            // and Longitude; otherwise the column starts directly with the speed
                            // and altitude row.
                            __builder4.OpenElement(184, "div");
                            __builder4.AddAttribute(185, "class", "col-md");
                            if (PageData.Latitude.HasValue)
                            {
                                if (PageData.Longitude.HasValue)
                                {
                            // Map at full width of the column. AllowImageExport enables image
                            // export of the map.
                            __builder4.OpenComponent<Syncfusion.Blazor.Maps.SfMaps>(186);
                            __builder4.AddAttribute(187, "Width", "100%");
                            __builder4.AddAttribute(188, "AllowImageExport", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                            __builder4.AddAttribute(189, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
                                __builder5.OpenComponent<Syncfusion.Blazor.Maps.MapsZoomSettings>(190);
                                __builder5.AddAttribute(191, "Enable", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                                // Zoom is enabled with an initial zoom factor of 10. The toolbar
                                // offers Zoom, ZoomIn, ZoomOut, Pan and Reset.
                                __builder5.AddAttribute(192, "ZoomFactor", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(10));
                                __builder5.AddAttribute(193, "Toolbars", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String[]>(new string[] { "Zoom", "ZoomIn", "ZoomOut", "Pan", "Reset" }));
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(194, "\n                                    ");
                                __builder5.OpenComponent<Syncfusion.Blazor.Maps.MapsCenterPosition>(195);
                                // The centre comes from PageData, while the marker comes from
                                // ThePin. The two only agree after updateMap or updateMaps has
                                // copied PageData's coordinates into ThePin[0].
                                __builder5.AddAttribute(196, "Latitude", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(PageData.Latitude.HasValue ? PageData.Latitude.Value : 29.394708));
                                __builder5.AddAttribute(197, "Longitude", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(PageData.Longitude.HasValue ? PageData.Longitude.Value : -94.954653));
                                __builder5.CloseComponent();
                                __builder5.AddMarkupContent(198, "\n                                    ");
                                __builder5.OpenComponent<Syncfusion.Blazor.Maps.MapsLayers>(199);
                                __builder5.AddAttribute(200, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
                                    __builder6.OpenComponent<Syncfusion.Blazor.Maps.MapsLayer<System.String>>(201);
                                    // A single layer of type Layer, with no shape data given; it
                                    // carries the marker settings.
                                    __builder6.AddAttribute(202, "LayerType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Maps.ShapeLayerType>(Syncfusion.Blazor.Maps.ShapeLayerType.Layer));
                                    __builder6.AddAttribute(203, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
                                        __builder7.OpenComponent<Syncfusion.Blazor.Maps.MapsMarkerSettings>(204);
                                        __builder7.AddAttribute(205, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
                                            // Marker typed on PinLocation that reads its records
                                            // from ThePin, a one-item list. ThePin starts with
                                            // null coordinates and the text 'unknown', so the
                                            // marker has no real position until ThePin[0] is
                                            // filled.
                                            __builder8.OpenComponent<Syncfusion.Blazor.Maps.MapsMarker<mibetix.shared.ModelsEx.BingGeocode.PinLocation>>(206);
                                            __builder8.AddAttribute(207, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                                            // The pin is 15 wide and 25 high with a black fill.
                                            // AnimationDuration 0 makes it appear without
                                            // animation.
                                            __builder8.AddAttribute(208, "Height", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(25));
                                            __builder8.AddAttribute(209, "Width", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(15));
                                            __builder8.AddAttribute(210, "Fill", "black");
                                            __builder8.AddAttribute(211, "AnimationDuration", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(0));
                                            // ThePin is handed over as IEnumerable<object>.
                                            // updateMap changes ThePin[0] in place instead of
                                            // replacing the list, then calls StateHasChanged so
                                            // this marker is rendered again from the same list.
                                            __builder8.AddAttribute(212, "DataSource", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<System.Object>>(ThePin));
                                            __builder8.AddAttribute(213, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) => {
                                                __builder9.OpenComponent<Syncfusion.Blazor.Maps.MapsMarkerBorder>(214);
                                                // A 2-pixel white border around the black pin.
                                                __builder9.AddAttribute(215, "Width", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(2));
                                                __builder9.AddAttribute(216, "Color", "white");
                                                __builder9.CloseComponent();
                                            }
                                            ));
                                            __builder8.CloseComponent();
                                        }
                                        ));
                                        __builder7.CloseComponent();
                                    }
                                    ));
                                    __builder6.CloseComponent();
                                }
                                ));
                                __builder5.CloseComponent();
                            }
                            ));
                            __builder4.CloseComponent();
                                }
                            }
                            // Row with the last known speed and altitude. These TextboxFields are
                            // read-only and disabled, and they show label strings filled by
                            // CreateUserPointOfInterestUsDet from the last GPS record.
                            __builder4.OpenElement(217, "div");
                            __builder4.AddAttribute(218, "class", "row mt-3");
                            if (!_isEditing)
                            {
                            __builder4.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.TextboxField>(219);
                            __builder4.AddAttribute(220, "entityType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Type>(PageData.GetType()));
                            __builder4.AddAttribute(221, "isReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                            __builder4.AddAttribute(222, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                            __builder4.AddAttribute(223, "regionalVocab", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsAuthCore.RegionalVocab>>(regionalVocab));
                            __builder4.AddAttribute(224, "renameFields", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsCore.RenameField>>(renameFields));
                            __builder4.AddAttribute(225, "defaultNameOfString", "Current Speed");
                            __builder4.AddAttribute(226, "blurredPassMS", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, System.String>>(setMessageStore));
                            // SpeedLabel holds the speed rounded to two places as text; for
                            // example, 12.3456 becomes 12.35. GetUserGeoInfo empties it when the
                            // server has no last record.
                            __builder4.AddAttribute(227, "CustomTextValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(SpeedLabel));
                            // The change callback still writes into SpeedLabel, although a
                            // disabled, read-only field gives the user no way to change it.
                            __builder4.AddAttribute(228, "CustomTextValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => SpeedLabel = __value, SpeedLabel)));
                            __builder4.CloseComponent();
                            }
                            else
                            {
                                if (permMethods.isAdmin())
                                {
                                }
                            }
                            if (!_isEditing)
                            {
                            // Altitude, rounded to two places in the same way as the speed.
                            __builder4.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.TextboxField>(229);
                            __builder4.AddAttribute(230, "entityType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Type>(PageData.GetType()));
                            __builder4.AddAttribute(231, "isReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                            __builder4.AddAttribute(232, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                            __builder4.AddAttribute(233, "regionalVocab", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsAuthCore.RegionalVocab>>(regionalVocab));
                            __builder4.AddAttribute(234, "renameFields", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsCore.RenameField>>(renameFields));
                            __builder4.AddAttribute(235, "defaultNameOfString", "Altitude");
                            __builder4.AddAttribute(236, "blurredPassMS", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, System.String>>(setMessageStore));
                            __builder4.AddAttribute(237, "CustomTextValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(AltitudeLabel));
                            __builder4.AddAttribute(238, "CustomTextValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => AltitudeLabel = __value, AltitudeLabel)));
                            __builder4.CloseComponent();
                            }
                            else
                            {
                                if (permMethods.isAdmin())
                                {
                                }
                            }
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(239, "\n\n\n                            ");
                            // Row with the time and direction of the last record.
                            __builder4.OpenElement(240, "div");
                            __builder4.AddAttribute(241, "class", "row mt-3");
                            if (!_isEditing)
                            {
                            __builder4.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.TextboxField>(242);
                            __builder4.AddAttribute(243, "entityType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Type>(PageData.GetType()));
                            __builder4.AddAttribute(244, "isReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                            __builder4.AddAttribute(245, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                            __builder4.AddAttribute(246, "regionalVocab", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsAuthCore.RegionalVocab>>(regionalVocab));
                            __builder4.AddAttribute(247, "renameFields", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsCore.RenameField>>(renameFields));
                            __builder4.AddAttribute(248, "defaultNameOfString", "Time");
                            __builder4.AddAttribute(249, "blurredPassMS", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, System.String>>(setMessageStore));
                            // TimeLabel is the last record's CurrentDateTime turned into text with
                            // ToString.
                            __builder4.AddAttribute(250, "CustomTextValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(TimeLabel));
                            __builder4.AddAttribute(251, "CustomTextValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => TimeLabel = __value, TimeLabel)));
                            __builder4.CloseComponent();
                            }
                            else
                            {
                                if (permMethods.isAdmin())
                                {
                                }
                            }
                            if (!_isEditing)
                            {
                            // Direction, rounded to two places like speed and altitude.
                            __builder4.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.TextboxField>(252);
                            __builder4.AddAttribute(253, "entityType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Type>(PageData.GetType()));
                            __builder4.AddAttribute(254, "isReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                            __builder4.AddAttribute(255, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                            __builder4.AddAttribute(256, "regionalVocab", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsAuthCore.RegionalVocab>>(regionalVocab));
                            __builder4.AddAttribute(257, "renameFields", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsCore.RenameField>>(renameFields));
                            __builder4.AddAttribute(258, "defaultNameOfString", "Direction");
                            __builder4.AddAttribute(259, "blurredPassMS", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, System.String>>(setMessageStore));
                            __builder4.AddAttribute(260, "CustomTextValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(DirectionLabel));
                            __builder4.AddAttribute(261, "CustomTextValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => DirectionLabel = __value, DirectionLabel)));
                            __builder4.CloseComponent();
                            }
                            else
                            {
                                if (permMethods.isAdmin())
                                {
                                }
                            }
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(262, "\n\n\n                            ");
                            // Battery row. This field is read-only, but unlike the four above it
                            // is not passed Disabled.
                            __builder4.OpenElement(263, "div");
                            __builder4.AddAttribute(264, "class", "row mt-3");
                            if (!_isEditing)
                            {
                            __builder4.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.TextboxField>(265);
                            __builder4.AddAttribute(266, "entityType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Type>(PageData.GetType()));
                            __builder4.AddAttribute(267, "isReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                            __builder4.AddAttribute(268, "regionalVocab", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsAuthCore.RegionalVocab>>(regionalVocab));
                            __builder4.AddAttribute(269, "renameFields", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<mibetix.shared.ModelsCore.RenameField>>(renameFields));
                            __builder4.AddAttribute(270, "defaultNameOfString", "Device Battery");
                            __builder4.AddAttribute(271, "blurredPassMS", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Action<Microsoft.AspNetCore.Components.Forms.EditContext, System.String>>(setMessageStore));
                            // BatteryLabel is BatteryPower.ToString() with no rounding. It is
                            // empty when no last record exists.
                            __builder4.AddAttribute(272, "CustomTextValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(BatteryLabel));
                            __builder4.AddAttribute(273, "CustomTextValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => BatteryLabel = __value, BatteryLabel)));
                            __builder4.CloseComponent();
                            }
                            else
                            {
                                if (permMethods.isAdmin())
                                {
                                }
                            }
                            __builder4.CloseElement();
                            __builder4.AddMarkupContent(274, "\n                             \n                            ");
                            // Row holding only the Refresh Map button.
                            __builder4.OpenElement(275, "div");
                            __builder4.AddAttribute(276, "class", "row mt-3");
                            // type="button" keeps a click from submitting the surrounding
                            // EditForm. The click calls updateMap, which fetches the last GPS
                            // record again, refreshes the labels and moves the pin.
                            __builder4.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(277);
                            __builder4.AddAttribute(278, "CssClass", "e-info");
                            __builder4.AddAttribute(279, "Content", "Refresh Map");
                            __builder4.AddAttribute(280, "type", "button");
                            // The cast to Action picks the EventCallback factory overload for a
                            // parameterless method. updateMap is async void, so the callback does
                            // not wait for its fetch to finish.
                            __builder4.AddAttribute(281, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, (System.Action)updateMap)));
                            __builder4.CloseComponent();
                            __builder4.CloseElement();
                            // Closes the second column, then the container-fluid.
                            __builder4.CloseElement();
                            __builder4.CloseElement();
                            // The validation summary and the Save button appear only outside edit
                            // mode, like the fields.
                            if (!_isEditing)
                            {
                            // Lists every message in the form's EditContext, including those
                            // refreshed through setMessageStore.
                            __builder4.OpenComponent<Microsoft.AspNetCore.Components.Forms.ValidationSummary>(282);
                            __builder4.CloseComponent();
                            // Plain markup button of type submit. Pressing it triggers EditForm's
                            // validation and then one of the two submit handlers.
                            __builder4.AddMarkupContent(283, "<button class=\"e-control e-btn e-lib e-success mt-3\" type=\"submit\">Save</button>");
                            }
                        }
                        ));
                        // Keeps the rendered EditForm in mainForm. It stays null until the
                        // skeleton has been replaced by the form.
                        __builder3.AddComponentReferenceCapture(284, (__value) => {
                            mainForm = (Microsoft.AspNetCore.Components.Forms.EditForm)__value;
                        }
                        );
                        __builder3.CloseComponent();
                        }
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(285, "\n        ");
                    // Centres the dialog horizontally and vertically.
                    __builder2.OpenComponent<Syncfusion.Blazor.Popups.DialogPositionData>(286);
                    __builder2.AddAttribute(287, "X", "center");
                    __builder2.AddAttribute(288, "Y", "center");
                    __builder2.CloseComponent();
                }
                ));
                // openDialog calls ShowAsync on DialogObj and HandleValidSubmit calls HideAsync on
                // it. If openDialog ran before the first render, it would find DialogObj null.
                __builder.AddComponentReferenceCapture(289, (__value) => {
                    DialogObj = (Syncfusion.Blazor.Popups.SfDialog)__value;
                }
                );
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.AddMarkupContent(290, "\n\n");
                // Style block that applies to the whole document while this page is mounted, not
                // just to the dialog. The html, body and #container rules hide overflow page-wide.
                // #container gets a height twice, and the later 365px rule wins because it comes
                // after. .ToastTopE gives the error toast above its orangered background. The
                // other rules set dialog content padding, table borders and cell padding.
                __builder.AddMarkupContent(291, @"<style>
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

    .DialogClassgpsAd {
        max-width: 800px;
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


    .ToastTop {
        background-color: forestgreen !important;
    }

    .ToastTopE {
        background-color: orangered !important;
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
        }
}
