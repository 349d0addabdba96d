/*
 * Renders and drives an account activation page that is reached by a link whose query string
 * carries the signup details: phone, first name, email, a GUID used as the company id, business
 * name, industry and an optional ready-made password. OnInitialized copies those query values into
 * fields. After the first render, OnAfterRenderAsync asks the server whether the email is already
 * in use and picks a default country from the phone's region. It then sets finRen so the form body
 * appears. On a valid submit, HandleValidSubmit takes one of two paths. If requCatalog is set, it
 * changes the password of an existing user. Otherwise it creates the company, its folders,
 * staging, tax codes and units of measure through a chain of JSON HTTP calls. Both paths end by
 * storing the password in passwordPassed and navigating to the login page, and every failure shows
 * an AlertDialog and re-enables the submit button.
 */
#pragma warning disable 1591

namespace mibetix.MelbeVik.Pages.Admin
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Net.Http;
    using System.Text.Json;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Components.Authorization;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Web.Virtualization;
    using Microsoft.AspNetCore.WebUtilities;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.JSInterop;
    using PhoneNumbers;
    using global::Syncfusion.Blazor;
    using global::Syncfusion.Blazor.Buttons;
    using global::Syncfusion.Blazor.Charts;
    using global::Syncfusion.Blazor.DropDowns;
    using global::Syncfusion.Blazor.Grids;
    using global::Syncfusion.Blazor.Inputs;
    using global::Syncfusion.Blazor.Kanban;
    using global::Syncfusion.Blazor.Navigations;
    using global::Syncfusion.Blazor.Notifications;
    using global::Syncfusion.Blazor.Popups;
    using global::Syncfusion.Blazor.SplitButtons;
    #line 1 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
    using Microsoft.AspNetCore.Components;

#line default
#line hidden
#nullable disable
    #nullable restore
    #line 2 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
     using System.Text.Json;

#line default
#line hidden
#nullable disable
    #nullable restore
    #line 3 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
     using System.Net.Http.Json;

#line default
#line hidden
#nullable disable
    #nullable restore
    #line 4 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
 
    using System.Text.Json.Serialization;
    using PhoneNumbers;
    using Microsoft.AspNetCore.Components.Forms;
    using SendGrid.Helpers.Mail;
    using Syncfusion.Blazor.Inputs;
    using Syncfusion.Blazor.DropDowns;
    using Microsoft.Extensions.Logging;
    using Microsoft.AspNetCore.WebUtilities;
    using MatBlazor;
    using Syncfusion.Blazor.Grids;
    using global::mibetix.shared.ModelsAuthCore;
    using global::mibetix.shared.ModelsCore;
    using global::mibetix.shared.ModelsEx;
    using global::mibetix.shared;
    using global::mibetix.Global;

#line default
#line hidden
#nullable disable

    /// <summary>
    /// The page opens without signing in at /Admin/activate, and everything it needs comes from the
    /// query string that OnInitialized reads.
    /// </summary>
    [Microsoft.AspNetCore.Authorization.AllowAnonymous]
    [Microsoft.AspNetCore.Components.RouteAttribute("/Admin/activate")]
    public class Activate : Microsoft.AspNetCore.Components.ComponentBase, System.IDisposable, System.IAsyncDisposable
    {
        #pragma warning disable 1998
        /// <summary>
        /// Builds the markup on every render. The integer passed to each builder call is the
        /// sequence number Blazor diffs on, so it must stay fixed for its call site, and Open/Close
        /// calls must pair up exactly or the tree is malformed.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The shared alert dialog is used for every error message in HandleValidSubmit. Its
            // dialogClosed callback goes to diagClosedAlert, which re-renders the page.
            __builder.OpenComponent<mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog>(0);
            __builder.AddComponentParameter(1, "dialogClosed", (object)new System.Action<System.Boolean>(diagClosedAlert));
            // Captures the dialog instance into AlertDialogs. It is only set after the first
            // render, so openDialog must not be called before then.
            __builder.AddComponentReferenceCapture(2, (__value) => {
#line 347 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
 AlertDialogs = (mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog)__value;

#line default
#line hidden
#nullable disable
                }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(3, "\n");
            // A full-page spinner labelled "Please Wait" whose visual is replaced by the
            // CubeLoader template. HandleValidSubmit shows it through spinnerObj and hides it on
            // each exit path.
            __builder.OpenComponent<Syncfusion.Blazor.Spinner.SfSpinner>(4);
            __builder.AddComponentParameter(5, "Label", "Please Wait");
            __builder.AddComponentParameter(6, "Size", "60");
            __builder.AddAttribute(7, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.OpenComponent<Syncfusion.Blazor.Spinner.SpinnerTemplates>(8);
                __builder2.AddAttribute(9, "Template", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader>(10);
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.AddComponentReferenceCapture(11, (__value) => {
#line 355 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                   spinnerObj = (Syncfusion.Blazor.Spinner.SfSpinner)__value;

#line default
#line hidden
#nullable disable
                }
            );
            __builder.CloseComponent();
            __builder.AddMarkupContent(12, "\n");
            __builder.OpenElement(13, "div");
            __builder.AddAttribute(14, "class", "row");
            __builder.AddAttribute(15, "style", "display:flex; justify-content:center; margin-left: 20px;margin-right: 20px; overflow-y: auto; border-radius: 20px");
            __builder.OpenElement(16, "div");
            __builder.AddAttribute(17, "id", "main");
            __builder.AddAttribute(18, "role", "main");
            __builder.AddAttribute(19, "style", "background: #080808; padding: 5px;    width: 400px;border-radius: 20px;");
            __builder.OpenElement(20, "div");
            __builder.AddAttribute(21, "class", "container");
            __builder.OpenElement(22, "div");
            __builder.AddAttribute(23, "class", "row");
            __builder.OpenElement(24, "div");
            __builder.AddAttribute(25, "class", "col");
            __builder.OpenElement(26, "div");
            __builder.AddAttribute(27, "class", "std-box well");
            __builder.AddAttribute(28, "style", "min-height: 500px;margin-top: 20px !important;");
            // The whole form is one EditForm over iS. A submit raises HandleValidSubmit or
            // HandleInValidSubmit depending on whether validation passed.
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.EditForm>(29);
            __builder.AddComponentParameter(30, "autocomplete", "off");
            // The model is iS, so the DataAnnotationsValidator below checks infoSelected's
            // properties, not the page's own fields such as phoneT or c.
            __builder.AddComponentParameter(31, "Model", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Object>(iS));
            __builder.AddComponentParameter(32, "OnValidSubmit", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.EditContext>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.EditContext>(this, HandleValidSubmit)));
            __builder.AddComponentParameter(33, "OnInvalidSubmit", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.EditContext>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.EditContext>(this, HandleInValidSubmit)));
            __builder.AddAttribute(34, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Forms.EditContext>)((context) =>
#line 368 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                     (__builder2) => {
                        // Attaches data-annotation validation to the EditForm's model. Submit
                        // routes to OnValidSubmit only when that validation passes.
                        __builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.DataAnnotationsValidator>(35);
                        __builder2.CloseComponent();
#line 370 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                         // Until OnAfterRenderAsync has finished its server checks and set finRen,
                         // only the validator is rendered, so the user never sees the form with an
                         // unset country or registration state.
                         if(finRen) {

#line default
#line hidden
#nullable disable
                            __builder2.OpenElement(36, "div");
                            __builder2.AddAttribute(37, "class", "container-fluid");
#line 372 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                               // When the email is already registered (and not reported by
                               // IsSubTempemail), a login button is shown instead of the
                               // activation fields.
                               if(alreadyRegistered) {

#line default
#line hidden
#nullable disable
                                __builder2.OpenElement(38, "div");
                                __builder2.AddAttribute(39, "class", "row mt-4 ml-1");
                                __builder2.OpenElement(40, "div");
                                __builder2.AddAttribute(41, "class", "col-md");
                                __builder2.AddMarkupContent(42, @"<h5 style=""color:white"" class=""mt-1 mb-2"" id=""signup3"">Account already active</h5>
                                                ");
                                // Sends the user to the site root after a one-second delay through
                                // gotoLogin.
                                __builder2.OpenComponent<Syncfusion.Blazor.Buttons.SfButton>(43);
                                __builder2.AddComponentParameter(44, "Content", "Web Login");
                                __builder2.AddComponentParameter(45, "CssClass", "e-success e-outline");
                                // Cancels the default action of key presses on the button, so
                                // pressing a key while it has focus does not trigger it.
                                __builder2.AddEventPreventDefaultAttribute(46, "onkeypress", true);
                                __builder2.AddComponentParameter(47, "type", "button");
                                __builder2.AddComponentParameter(48, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#line 376 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                                                                                                                                                                                                                                          () => gotoLogin()

#line default
#line hidden
#nullable disable
                                ))
                                );
                                __builder2.CloseComponent();
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                // Static app-store badge link shown under the login button in the
                                // already-registered view.
                                __builder2.AddMarkupContent(49, "<div class=\"row mt-4 ml-2\"><div><a href=\"https://play.google.com/store/apps/details?id=com.example.app&pcampaignid=pcampaignidMKT-Other-global-all-co-prtnr-py-PartBadge-Mar2515-1\"><img src=\"../images/google-play-badge.png\" style=\"width:200px\"></a></div></div>");
#line 379 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                   } else {

#line default
#line hidden
#nullable disable
                                __builder2.OpenElement(50, "div");
                                __builder2.AddAttribute(51, "class", "row mt-4 ml-1");
                                __builder2.OpenElement(52, "div");
                                __builder2.AddAttribute(53, "class", "row");
                                __builder2.AddAttribute(54, "style", "align-items: top;text-align: left;justify-content: left;margin-right: 5px;");
                                __builder2.OpenElement(55, "i");
                                // The back arrow calls closePopup, which waits half a second and
                                // then navigates to /login without a full reload.
                                __builder2.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(56, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, 
#line 383 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                                                                closePopup

#line default
#line hidden
#nullable disable
                                ));
                                __builder2.AddAttribute(57, "style", "color:white;font-size: x-large;");
                                __builder2.AddAttribute(58, "class", "fa fa-arrow-left ml-3 mt-1 mb-2");
                                __builder2.AddAttribute(59, "aria-hidden", "true");
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                                __builder2.AddMarkupContent(60, "\n\n\n                                ");
                                __builder2.AddMarkupContent(61, "<div class=\"col\"><h5 style=\"color:white; font-weight:300\" class=\"mt-1 mb-1 mt-1\" id=\"signup3\">Almost done</h5></div>v\n                            ");
                                __builder2.CloseElement();
                                __builder2.OpenElement(62, "div");
                                __builder2.AddAttribute(63, "class", "mt-2");
                                __builder2.OpenElement(64, "div");
                                __builder2.AddAttribute(65, "class", "col-md-12");
                                __builder2.AddAttribute(66, "style", "margin-left: -14px;");
                                // Country picker bound to c.CountryID. Its list holds only the
                                // rows in rowCountryData, and virtualization and filtering are
                                // switched off because the list is short.
                                __builder2.OpenComponent<Syncfusion.Blazor.DropDowns.SfDropDownList<System.Int64, Activate.CountryListItem>>(67);
                                __builder2.AddComponentParameter(68, "EnableVirtualization", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                __builder2.AddComponentParameter(69, "CssClass", "e-multi-column");
                                __builder2.AddComponentParameter(70, "ShowClearButton", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
                                __builder2.AddComponentParameter(71, "FloatLabelType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Inputs.FloatLabelType>(global::Syncfusion.Blazor.Inputs.FloatLabelType.Auto));
                                __builder2.AddComponentParameter(72, "Placeholder", "Select your Country");
                                __builder2.AddComponentParameter(73, "AllowFiltering", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
                                // DataSource is rowCountryData. Clearing that list in Dispose or
                                // DisposeAsync empties the picker.
                                __builder2.AddComponentParameter(74, "DataSource", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<Activate.CountryListItem>>(
#line 397 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                                                      rowCountryData

#line default
#line hidden
#nullable disable
                                ));
                                // Two-way binding of the selected ID to c.CountryID, using the ID
                                // field chosen in the field settings below.
                                __builder2.AddComponentParameter(75, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int64>(
#line 398 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                                                       c.CountryID

#line default
#line hidden
#nullable disable
                                ));
                                __builder2.AddComponentParameter(76, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Int64>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int64>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => c.CountryID = __value, 
#line 398 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                                                                                                                                 c.CountryID

#line default
#line hidden
#nullable disable
                                ))));
                                __builder2.AddComponentParameter(77, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.Int64>>>(() => 
#line 398 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                                                                   c.CountryID

#line default
#line hidden
#nullable disable
                                ));
                                __builder2.AddAttribute(78, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                    __builder3.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListTemplates<Activate.CountryListItem>>(79);
                                    // Shown when the data source has no rows, for example after
                                    // the list has been cleared.
                                    __builder3.AddAttribute(80, "NoRecordsTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                        __builder4.AddMarkupContent(81, "<span class=\'norecord\'>SELECT A COUNTRY</span>");
                                    }
                                    ));
                                    __builder3.CloseComponent();
                                    __builder3.AddMarkupContent(82, "\n                                    ");
                                    // Maps CountryListItem.Text to the displayed label and
                                    // CountryListItem.ID to the bound value.
                                    __builder3.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListFieldSettings>(83);
                                    __builder3.AddComponentParameter(84, "Text", "Text");
                                    __builder3.AddComponentParameter(85, "Value", "ID");
                                    __builder3.CloseComponent();
                                    __builder3.AddMarkupContent(86, "\n                                    ");
                                    // countryValChange runs on each selection and sets the
                                    // currency character alongside the ID.
                                    __builder3.OpenComponent<Syncfusion.Blazor.DropDowns.DropDownListEvents<System.Int64, Activate.CountryListItem>>(87);
                                    __builder3.AddComponentParameter(88, "ValueChange", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Int64, Activate.CountryListItem>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<System.Int64, Activate.CountryListItem>>(this, 
#line 406 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                                             countryValChange

#line default
#line hidden
#nullable disable
                                    )));
                                    __builder3.CloseComponent();
                                }
                                ));
                                __builder2.AddComponentReferenceCapture(89, (__value) => {
#line 391 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                   countryPicker = (Syncfusion.Blazor.DropDowns.SfDropDownList<System.Int64, Activate.CountryListItem>)__value;

#line default
#line hidden
#nullable disable
                                    }
                                );
                                __builder2.CloseComponent();
                                __builder2.CloseElement();
                                __builder2.CloseElement();
#line 408 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                  // The password box appears only when no password arrived in the
                                  // w query parameter. When one did, it is used as is and
                                  // PasswordAuth is skipped.
                                  if(this.password == "") {

#line default
#line hidden
#nullable disable
                                    __builder2.OpenElement(90, "div");
                                    __builder2.AddAttribute(91, "class", "row mt-2");
                                    __builder2.OpenElement(92, "div");
                                    __builder2.AddAttribute(93, "class", "col-md-12");
                                    // Password entry whose Type and CssClass are swapped by
                                    // iconClick. The eye icon is added from onCreateIcon once the
                                    // box exists.
                                    __builder2.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(94);
                                    // TextBoxType switches between Password and Text. The
                                    // re-render after the icon click applies the new value.
                                    __builder2.AddComponentParameter(95, "Type", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Inputs.InputType>(
#line 417 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                                     TextBoxType

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder2.AddComponentParameter(96, "Autocomplete", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Inputs.AutoComplete>(global::Syncfusion.Blazor.Inputs.AutoComplete.On));
                                    __builder2.AddComponentParameter(97, "CssClass", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#line 418 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                                     CssClass

#line default
#line hidden
#nullable disable
                                    ));
                                    // Created fires after the textbox has rendered, which is when
                                    // TextBoxObj is available for AddIconAsync.
                                    __builder2.AddComponentParameter(98, "Created", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Object>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Object>(this, 
#line 420 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                    onCreateIcon

#line default
#line hidden
#nullable disable
                                    )));
                                    __builder2.AddComponentParameter(99, "Placeholder", "Enter Desired Password");
                                    __builder2.AddComponentParameter(100, "FloatLabelType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Inputs.FloatLabelType>(global::Syncfusion.Blazor.Inputs.FloatLabelType.Auto));
                                    // Binds directly to iS.Password, which HandleValidSubmit
                                    // reads. It may later be overwritten by the query password.
                                    __builder2.AddComponentParameter(101, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#line 422 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                                  iS.Password

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder2.AddComponentParameter(102, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => iS.Password = __value, 
#line 422 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                                                                                                                   iS.Password

#line default
#line hidden
#nullable disable
                                    ))));
                                    __builder2.AddComponentParameter(103, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => 
#line 422 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                                                                                 iS.Password

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder2.AddComponentReferenceCapture(104, (__value) => {
#line 415 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                   TextBoxObj = (Syncfusion.Blazor.Inputs.SfTextBox)__value;

#line default
#line hidden
#nullable disable
                                        }
                                    );
                                    __builder2.CloseComponent();
                                    __builder2.CloseElement();
                                    __builder2.CloseElement();
#line 424 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                       }

#line default
#line hidden
#nullable disable
#line 426 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                        // The manual phone box is shown only when phone equals
                                        // this fixed value. The same comparison in
                                        // HandleValidSubmit makes phoneT the number that is
                                        // validated and stored.
                                        if(phone == "0009997771123432") {

#line default
#line hidden
#nullable disable
                                    __builder2.OpenElement(105, "div");
                                    __builder2.AddAttribute(106, "class", "row mt-2");
                                    __builder2.OpenElement(107, "div");
                                    __builder2.AddAttribute(108, "class", "col-md-12");
                                    __builder2.OpenComponent<Syncfusion.Blazor.Inputs.SfTextBox>(109);
                                    __builder2.AddComponentParameter(110, "Placeholder", "Phone No. (for passwords & security)");
                                    __builder2.AddComponentParameter(111, "Autocomplete", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Inputs.AutoComplete>(global::Syncfusion.Blazor.Inputs.AutoComplete.Off));
                                    __builder2.AddComponentParameter(112, "FloatLabelType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.Inputs.FloatLabelType>(global::Syncfusion.Blazor.Inputs.FloatLabelType.Auto));
                                    // Bound to phoneT, not phone, so the value from the query
                                    // string is left unchanged.
                                    __builder2.AddComponentParameter(113, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(
#line 433 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                                                 phoneT

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder2.AddComponentParameter(114, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => phoneT = __value, 
#line 433 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                                                                                                                 phoneT

#line default
#line hidden
#nullable disable
                                    ))));
                                    __builder2.AddComponentParameter(115, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => 
#line 433 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                                                                                phoneT

#line default
#line hidden
#nullable disable
                                    ));
                                    __builder2.CloseComponent();
                                    __builder2.CloseElement();
                                    __builder2.CloseElement();
#line 435 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                       }

#line default
#line hidden
#nullable disable
                                    __builder2.OpenElement(116, "div");
                                    __builder2.AddAttribute(117, "class", "mt-4");
                                    // The submit button for the form. isprogdis disables it while
                                    // HandleValidSubmit is running.
                                    __builder2.OpenComponent<Syncfusion.Blazor.SplitButtons.SfProgressButton>(118);
                                    __builder2.AddComponentParameter(119, "Content", "PROCEED TO APP");
                                    // isprogdis is set true at the start of HandleValidSubmit and
                                    // back to false on each failure path. On success it stays true
                                    // while the page navigates away.
                                    __builder2.AddComponentParameter(120, "Disabled", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(
#line 438 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                isprogdis

#line default
#line hidden
#nullable disable
                                    ));
                                    // Submitting through the button runs EditForm validation
                                    // first, which is what routes to HandleValidSubmit.
                                    __builder2.AddComponentParameter(121, "type", "submit");
                                    __builder2.AddEventPreventDefaultAttribute(122, "onkeypress", true);
                                    __builder2.AddComponentParameter(123, "CSSClass", "watch e-success");
                                    __builder2.AddAttribute(124, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                                        __builder3.OpenComponent<Syncfusion.Blazor.SplitButtons.ProgressButtonSpinSettings>(125);
                                        __builder3.AddComponentParameter(126, "Position", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Syncfusion.Blazor.SplitButtons.SpinPosition>(global::Syncfusion.Blazor.SplitButtons.SpinPosition.Center));
                                        __builder3.AddComponentParameter(127, "Width", "20");
                                        // The spin template draws the .template element defined in
                                        // the style block below, a dotted circle rotated by the
                                        // custom-rolling keyframes.
                                        __builder3.AddAttribute(128, "SpinTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                                            __builder4.AddMarkupContent(129, "<div class=\"template\"></div>");
                                        }
                                        ));
                                        __builder3.CloseComponent();
                                    }
                                    ));
                                    __builder2.AddComponentReferenceCapture(130, (__value) => {
#line 439 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                                                                                             progB = (Syncfusion.Blazor.SplitButtons.SfProgressButton)__value;

#line default
#line hidden
#nullable disable
                                        }
                                    );
                                    __builder2.CloseComponent();
                                    __builder2.CloseElement();
#line 445 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                         }

#line default
#line hidden
#nullable disable
                            __builder2.CloseElement();
#line 450 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                        }

#line default
#line hidden
#nullable disable
                    }
#line default
#line hidden
#nullable disable
            ));
            // Captures the EditForm into mainForm.
            __builder.AddComponentReferenceCapture(131, (__value) => {
#line 360 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
                          mainForm = (Microsoft.AspNetCore.Components.Forms.EditForm)__value;

#line default
#line hidden
#nullable disable
                }
            );
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(132, "\n        <div class=\"div-spacer20\"></div>");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(133, "\n\n\n");
            __builder.OpenElement(134, "Contactfooter");
            __builder.CloseElement();
            __builder.AddMarkupContent(135, "\n\n");
            // The .text and .password rules give the same fa-eye-slash icon a different glyph, so
            // toggling CssClass in iconClick changes the eye symbol without touching the icon
            // itself.
            __builder.AddMarkupContent(136, @"<style>

    .textinputs {
        font-size: larger !important;
    }

    .saveb {
        font-size: larger !important;
        height: 50px;
    }


    .text .e-input-group-icon.fa-eye-slash:before {
        content: ""\f06e"";
        width: 40px;
    }



    .password .e-input-group-icon.fa-eye-slash:before {
        content: ""\f070"";
        width: 40px;
    }
    

    .watch {
        width: 310px;
        height: 50px;
        font-size: 16px;
        border-color: white !important;
        border-width: 1.5px !important;
    }


     @keyframes custom-rolling {
        0% {
            -webkit-transform: rotate(0deg);
            transform: rotate(0deg);
        }

        100% {
            -webkit-transform: rotate(360deg);
            transform: rotate(360deg);
        }
    }

    .template {
        border: 2px solid white;
        border-style: dotted;
        border-radius: 50%;
        border-top-color: transparent;
        border-bottom-color: transparent;
        height: 18px;
        width: 18px;
    }

    .template {
        -webkit-animation: custom-rolling 1.3s linear infinite;
        animation: custom-rolling 1.3s linear infinite;
    }

</style>");
        }
        #pragma warning restore 1998

        /// <summary>
        /// Used to open a service scope whenever IFireBaseService is needed on iOS or Android.
        /// </summary>
        [global::Microsoft.AspNetCore.Components.InjectAttribute] private IServiceProvider ServiceProvider { get; set; }

    /// <summary>
    /// Set by the component reference capture during rendering, which is why HandleValidSubmit
    /// null-checks it before ShowAsync and HideAsync.
    /// </summary>
    private Syncfusion.Blazor.Spinner.SfSpinner spinnerObj;
    private mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog AlertDialogs;
    private SfDropDownList<long, CountryListItem> countryPicker;
    /// <summary>
    /// Comes from the p query value. It is compared to a fixed value to decide whether the user
    /// types the phone into phoneT, and it is the source for getRegionFromPhone.
    /// </summary>
    public string phone;
    public string firstName;
    /// <summary>
    /// Comes from the u query value. It is used for the server uniqueness checks, as the admin
    /// email and in the login address. Uri.EscapeDataString throws on null, so it must be present.
    /// </summary>
    public string signupEmail;
    /// <summary>
    /// Comes from the t query value. HandleValidSubmit passes it to the Guid constructor, so a
    /// value that is not a GUID throws a FormatException into the create path's catch.
    /// </summary>
    public string dbName;
    public string busName;
    /// <summary>
    /// Comes from the r query value. Any non-empty value sends submit down the password-change path
    /// instead of company creation.
    /// </summary>
    public string requCatalog;
    /// <summary>
    /// Comes from the i query value. It is stored on the company, and on success it is lower-cased
    /// and matched against renovator, builder and trade, so it must not be null when creation
    /// succeeds.
    /// </summary>
    public string industry;
    private EditForm mainForm;
    private SfProgressButton progB;
    private SfTextBox TextBoxObj;
    /// <summary>
    /// Drives the Disabled state of the submit button.
    /// </summary>
    public bool isprogdis;
    /// <summary>
    /// Set in OnAfterRenderAsync: true when BeUniqueEmail returns false, then forced back to false
    /// if IsSubTempemail returns true.
    /// </summary>
    private bool alreadyRegistered;
    /// <summary>
    /// Gates the form body. It becomes true only at the end of the first-render checks.
    /// </summary>
    private bool finRen;

        /// <summary>
        /// Reads each query value into its field. A missing key leaves that field unchanged: null
        /// for most, and "" for password.
        /// </summary>
        protected override async void OnInitialized()
        {
#line 552 "C:\code\work\WEBAPP\Pages\Admin\Activate.razor"
               
        // Resolves the current address so its Query part can be parsed. The query string is parsed
        // again for every key below.
        Uri inu = NavManager.ToAbsoluteUri(NavManager.Uri);

        if (QueryHelpers.ParseQuery(inu.Query).TryGetValue("p", out var pn))
        {
            this.phone = pn;
        }

        if (QueryHelpers.ParseQuery(inu.Query).TryGetValue("f", out var fn))
        {
            this.firstName = fn;
        }

        if (QueryHelpers.ParseQuery(inu.Query).TryGetValue("u", out var sm))
        {
            this.signupEmail = sm;
        }

        if (QueryHelpers.ParseQuery(inu.Query).TryGetValue("t", out var dn))
        {
            this.dbName = dn;
        }

        if (QueryHelpers.ParseQuery(inu.Query).TryGetValue("b", out var nb))
        {
            this.busName = nb;
        }

        if (QueryHelpers.ParseQuery(inu.Query).TryGetValue("r", out var catName))
        {
            this.requCatalog = catName;
        }

        if (QueryHelpers.ParseQuery(inu.Query).TryGetValue("i", out var indName))
        {
            this.industry = indName;
        }
        // A w value pre-fills the password. This hides the password box and makes
        // HandleValidSubmit skip the strength check.
        if (QueryHelpers.ParseQuery(inu.Query).TryGetValue("w", out var pass))
        {
            this.password = pass;
        }
        
#line default
#line hidden
#nullable disable
    }


    /// <summary>
    /// Sets the currency symbol for the chosen country ID, then stores the ID. ID 4 gets "£" and
    /// IDs 1 to 3 get "$". Any other value, including the 0 of a cleared picker, leaves the symbol
    /// as it was but still stores the ID, which HandleValidSubmit rejects when it is 0.
    /// </summary>
    public async void countryValChange(ChangeEventArgs<long, CountryListItem> args)
    {

        if (args.Value == 4)
        {
            c.CountryCurrencyCharacter = "£";
        }
        if (args.Value == 1)
        {
            c.CountryCurrencyCharacter = "$";
        }
        if (args.Value == 2)
        {
            c.CountryCurrencyCharacter = "$";
        }
        if (args.Value == 3)
        {
            c.CountryCurrencyCharacter = "$";
        }

        c.CountryID = args.Value;
    }

    /// <summary>
    /// CSS class of the password box. Its "password" or "text" value selects which eye glyph the
    /// style block shows.
    /// </summary>
    public string CssClass { get; set; } = "password";
    /// <summary>
    /// Starts as Password so the entry is masked. iconClick flips it.
    /// </summary>
    private InputType TextBoxType = InputType.Password;
    /// <summary>
    /// Appends an eye icon to the password box and wires its click to iconClick.
    /// </summary>
    public async Task onCreateIcon()
    {
        // Creating the callback with this as receiver makes Blazor re-render the page after the
        // click, which is what applies the new Type and CssClass.
        EventCallback<MouseEventArgs> argx = EventCallback.Factory.Create<MouseEventArgs>(this, () =>
        {
            iconClick();
        });
        // "append" places the icon after the input. The dictionary passes the click handler as an
        // HTML attribute of the icon.
        await TextBoxObj.AddIconAsync("append", "fa fa-eye-slash", new Dictionary<string, object>()
                    {
                       { "onclick", argx }
                    });
    }
    /// <summary>
    /// Toggles between masked and plain entry and keeps CssClass in step, so the visible glyph
    /// always matches the mode. Example: Password/"password" becomes Text/"text", and a second
    /// click restores the original pair.
    /// </summary>
    public void iconClick()
    {
        if (TextBoxType == InputType.Password)
        {
            TextBoxType = InputType.Text;
            CssClass = "text";
        }
        else
        {
            TextBoxType = InputType.Password;
            CssClass = "password";
        }
    }
    


    /// <summary>
    /// Empty unless the w query value supplied one. The markup compares it to "" to decide whether
    /// to show the password box.
    /// </summary>
    public string password = "";
    /// <summary>The new password the login page signs in with once activation is done: handed over in memory (a
    /// static, as the web view's full reload starts a new scope), not in the login page's address.</summary>
    public static string passwordPassed;
    /// <summary>
    /// Typed phone number, used only when phone equals the fixed value checked in the markup and in
    /// HandleValidSubmit.
    /// </summary>
    public string phoneT = "";
    public MatTheme theme = new MatTheme()
    {

        Primary = "#ffffff",
        Secondary = "#ffffff",
        OnSecondary = "#ffffff"
    };

    /// <summary>
    /// Picker rows. The ID values match CountryID as used elsewhere: 1 is Australia, 2 is Canada
    /// and 3 is USA.
    /// </summary>
    private List<CountryListItem> rowCountryData = new List<CountryListItem>()
    {
        new CountryListItem() { ID = 3, Text = "USA" },
        new CountryListItem() { ID = 1, Text = "Australia" },
        new CountryListItem() { ID = 2, Text = "Canada" }
    };
    /// <summary>
    /// Form model. Only Password is read or written by this page.
    /// </summary>
    private infoSelected iS = new infoSelected();
    /// <summary>
    /// Holds the selected CountryID and its currency character. It is set first by
    /// OnAfterRenderAsync and then by the picker.
    /// </summary>
    public Countries c = new Countries();


    /// <summary>
    /// Returns true when the check is skipped, or when the password has at least 6 characters and
    /// one uppercase letter. "Secret1" passes, "secret1" fails for lack of an uppercase letter, and
    /// "Abc" fails on length. A null newPass would throw, so callers test for null first.
    /// </summary>
    private bool PasswordAuth(string newPass, bool skipPassCheck)
    {
        if(skipPassCheck == true)
        {
            return true;
        }
        if (newPass.Length >= 6)
        {
            if (newPass.Any(char.IsUpper))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Waits half a second, then navigates to /login without forcing a reload and without replacing
    /// the history entry.
    /// </summary>
    public async void closePopup()
    {
        await Task.Delay(500);
        NavigationManager.NavigateTo("/login", false, false);
    }

    /// <summary>
    /// Empties the picker's data list when the component is torn down asynchronously.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        rowCountryData.Clear();

    }
    /// <summary>
    /// Same clearing as DisposeAsync, for synchronous disposal.
    /// </summary>
    public async void Dispose()
    {
        rowCountryData.Clear();
    }

    /// <summary>
    /// Asks the server about the email and returns its bool answer. A true result makes
    /// OnAfterRenderAsync treat the user as not yet registered even when BeUniqueEmail reported the
    /// email as taken.
    /// </summary>
    public async Task<bool> IsSubTempemail(string email)
    {
         var options = new JsonSerializerOptions
         {
             PropertyNameCaseInsensitive = false,
             ReferenceHandler = ReferenceHandler.Preserve,
             MaxDepth = 128
         };
         // The email is escaped so characters such as + or & reach the server intact. A non-bool
         // response body makes the JSON read throw.
         return await _httpClient.GetFromJsonAsync<bool>("/IsSubTempemail?email=" + Uri.EscapeDataString(email), options);

    }
    /// <summary>
    /// Asks the server whether the email is unused and returns its answer. It is used before
    /// company creation and for the initial alreadyRegistered check.
    /// </summary>
    public async Task<bool> BeUniqueEmail(string email)
    {
        var options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        return await _httpClient.GetFromJsonAsync<bool>("/testUniqueProfileD?email=" + Uri.EscapeDataString(email), options);
    }
   

    /// <summary>
    /// Runs after EditForm validation passes. It checks the phone and country, then either changes
    /// an existing user's password (requCatalog set) or creates a new company. Each outcome ends by
    /// navigating to login or by showing an alert and re-enabling the button.
    /// </summary>
    private async void HandleValidSubmit()
    {
        // Disables the submit button for the duration of the work.
        isprogdis = true;
        bool tphone = true;
        // The typed phone is validated only on the manual-entry path. Otherwise tphone stays true
        // and the query phone is accepted.
        if(phone == "0009997771123432")
        {
            try
            {
                tphone = await validatePhone(phoneT);
            }
            catch(Exception ieu) { }
        }
        // An invalid phone stops here, before the spinner is shown.
        if(tphone == false)
        {
            AlertDialogs.openDialog("Invalid Phone Number", "We require a valid phone as we use this for security and password validation.");
            isprogdis = false;
            if (progB != null)
            {
                await progB.EndProgressAsync();
            }
        }
        else
        {
            // From here on, the spinner is visible. Every path either hides it itself or reaches
            // the HideAsync at the end of this block.
            if (spinnerObj != null)
            {
                await spinnerObj.ShowAsync();


            }

            // A CountryID of 0 means no country is chosen. This exit hides the spinner itself
            // because the return skips the final HideAsync.
            if (c.CountryID == 0)
            {
                AlertDialogs.openDialog("Select a Country", "Select a country to continue.");
                isprogdis = false;
                await progB.EndProgressAsync();

                if (spinnerObj != null)
                {
                    await spinnerObj.HideAsync();
                }
                return;

            }



            // A non-empty requCatalog means the user already exists, so only the password is set
            // through /changePassword.
            if (requCatalog != null && requCatalog != "")
            {
                bool skpass = false;
                // A password from the query string takes precedence over the typed one and
                // bypasses the strength rule.
                if (password != null && password != "")
                {
                    iS.Password = password;
                    skpass = true;
                }

                // Both the null test and the strength rule must pass. Otherwise the user sees the
                // password-rules alert.
                if (iS.Password != null && PasswordAuth(iS.Password, skpass))
                {

                    // The request body pairs the new password with signupEmail as the username.
                    changePass cp = new changePass()
                    {
                        password = iS.Password,
                        username = signupEmail
                    };

                    var options = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    bool apiResponse = false;
                    try
                    {
                        // Any exception from the POST or from reading the reply leaves apiResponse
                        // false, which leads to the "Unable to change password" alert.
                        var result = await _httpClient.PostAsJsonAsync<changePass>("/changePassword", cp, options);
                        apiResponse = await result.Content.ReadFromJsonAsync<bool>(options);
                    }
                    catch (Exception) { }
                    if (apiResponse == true)
                    {
                        try
                        {

                            // The activation event is reported through IFireBaseService only on
                            // iOS or Android. A scope is created so the service is resolved and
                            // released within this block, and any exception is swallowed so it
                            // cannot block the navigation below.
                            if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                            {
                                using (var scope = ServiceProvider.CreateScope())
                                {
                                    //Then, to fetch services from Service Provider;
                                    var _fireBaseService = scope.ServiceProvider.GetService<IFireBaseService>();
                                    _fireBaseService.callActivate(signupEmail);
                                }

                            }

                        }
                        catch (Exception ex) { }

                        await Task.Delay(1200);
                        // Stored before navigating so the login page can read it.
                        passwordPassed = iS.Password;
                        // On iOS or Android the navigation stays in-app. Elsewhere forceLoad
                        // reloads the page fully at the login address.
                        if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                        {
                            NavigationManager.NavigateTo("/Login?u=" + signupEmail, false, false);
                        }
                        else
                        {
                            NavigationManager.NavigateTo("/Login?u=" + signupEmail, true);
                        }
                    }
                    else
                    {
                        // Reached when the server answered false or the call failed.
                        AlertDialogs.openDialog("Unable to change password", "Unable to change password, please contact us for assistence.");
                        isprogdis = false;
                        if (progB != null)
                        {
                            await progB.EndProgressAsync();
                        }
                    }
                }
                else
                {
                    AlertDialogs.openDialog("Do not match", "Passwords must be more than 6 characters and contain at least one uppercase character.");
                    isprogdis = false;
                    if (progB != null)
                    {
                        await progB.EndProgressAsync();
                    }
                }

            }
            else
            {

                try
                {

                    // Creation goes ahead only if the email is still unused. Otherwise the user is
                    // told the account exists.
                    if (await BeUniqueEmail(signupEmail))
                    {
                        bool skpass = false;
                        if (password != null && password != "")
                        {
                            iS.Password = password;
                            skpass = true;
                        }

                        if (iS.Password != null && PasswordAuth(iS.Password, skpass))
                        {

                            // The company id without hyphens is the form sent to the
                            // folder-creation call.
                            string dbNameProc = dbName.Replace("-", "");
                            ProfileData af = new ProfileData();

                            // Parsing as a Guid both validates dbName and gives the id used in the
                            // createComp body and, as a string, in every follow-up call.
                            Guid dnManeGuid = new Guid(dbName);
                            createComp cc;
                            // Both branches build the same createComp body except WorkPhone and
                            // SDataURL: the manual-entry branch stores phoneT and a fixed
                            // SDataURL, while the other stores the query phone and an empty
                            // SDataURL. Both set TrialEndDate to trialInfoData.trialLengthDays
                            // days after the current UTC time and CountryID to the picker's value
                            // as an int.
                            if(phone == "0009997771123432")
                            {
                                cc = new createComp()
                                {
                                    companyID = dnManeGuid,
                                    CompanyName = busName,
                                    A1 = "",
                                    A2 = "",
                                    A3 = "",
                                    A4 = "",
                                    City = "",
                                    State = "",
                                    Country = "",
                                    Postcode = "",
                                    WorkPhone = phoneT,
                                    Fax = "",
                                    Logo = null,
                                    UsesSage = false,
                                    VatNo = "",
                                    Industry = industry,
                                    NumEmployees = 1,
                                    SDataURL = "Google",
                                    SDataUN = "",
                                    SDataPW = "",
                                    AdminEmail = signupEmail,
                                    AdminFirst = firstName,
                                    AdminLast = "",
                                    AdminPassword = iS.Password,
                                    ResellerID = null,
                                    ResellerName = "Direct",
                                    subscriptionStatus = 0,
                                    TrialEndDate = DateTime.UtcNow.AddDays(trialInfoData.trialLengthDays),
                                    CountryID = Convert.ToInt32(c.CountryID),
                                    isSub = false
                                };
                            }
                            else
                            {
                                cc = new createComp()
                                {
                                    companyID = dnManeGuid,
                                    CompanyName = busName,
                                    A1 = "",
                                    A2 = "",
                                    A3 = "",
                                    A4 = "",
                                    City = "",
                                    State = "",
                                    Country = "",
                                    Postcode = "",
                                    WorkPhone = phone,
                                    Fax = "",
                                    Logo = null,
                                    UsesSage = false,
                                    VatNo = "",
                                    Industry = industry,
                                    NumEmployees = 1,
                                    SDataURL = "",
                                    SDataUN = "",
                                    SDataPW = "",
                                    AdminEmail = signupEmail,
                                    AdminFirst = firstName,
                                    AdminLast = "",
                                    AdminPassword = iS.Password,
                                    ResellerID = null,
                                    ResellerName = "Direct",
                                    subscriptionStatus = 0,
                                    TrialEndDate = DateTime.UtcNow.AddDays(trialInfoData.trialLengthDays),
                                    CountryID = Convert.ToInt32(c.CountryID),
                                    isSub = false
                                };
                            }
                            // The three setup calls run in sequence and each reply is read as a
                            // bool. All three replies are checked together afterwards, so a false
                            // from the first call does not stop the second and third from running.
                            var options = new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = ReferenceHandler.Preserve,
                                MaxDepth = 128
                            };
                            // Creates the company record from cc.
                            var result = await _httpClient.PostAsJsonAsync<createComp>("/CreateCompany", cc, options);
                            var apiResponse = await result.Content.ReadFromJsonAsync<bool>(options);

                            var options2 = new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = ReferenceHandler.Preserve,
                                MaxDepth = 128
                            };
                            // Creates the account folders, keyed by the hyphen-free id.
                            var result2 = await _httpClient.PostAsJsonAsync<string>("/createNewAccountfoldersComp", dbNameProc.ToString(), options2);
                            var apiResponse2 = await result2.Content.ReadFromJsonAsync<bool>(options2);

                            var jsonOptions = new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = ReferenceHandler.Preserve,
                                MaxDepth = 128
                            };
                            // Sets staging using dbName in its original form, hyphens included.
                            var result3 = await _httpClient.PutAsJsonAsync<string>("/setStaging", dbName, jsonOptions);
                            var apiResponse3 = await result3.Content.ReadFromJsonAsync<bool>(jsonOptions);
                            // Only when all three replies are true does setup continue. Any false
                            // falls through to the "Unable to create" alert below.
                            if (apiResponse)
                            {
                                if (apiResponse2)
                                {
                                    if (apiResponse3)
                                    {
                                        // Each country gets an income and an expense tax code at
                                        // the standard rate and at 0 percent. The first argument
                                        // is 2 for income codes and 1 for expense codes. The rates
                                        // are 20 for CountryID 4, 10 for 1 and 15 for 2.
                                        if (c.CountryID == 4)
                                        {
                                            //UK
                                            await CreateTaxCode(2, "Income VAT", 20, "VAT on Income", dnManeGuid.ToString());
                                            await CreateTaxCode(2, "Income Free VAT", 0, "VAT Free Income", dnManeGuid.ToString());

                                            await CreateTaxCode(1, "Expense VAT", 20, "VAT on Expenses", dnManeGuid.ToString());
                                            await CreateTaxCode(1, "Expense Free VAT", 0, "VAT Free Expenses", dnManeGuid.ToString());

                                            await AddYardsAll(dnManeGuid.ToString());

                                        }

                                        if (c.CountryID == 1)
                                        {
                                            //Australia
                                            await CreateTaxCode(2, "Income GST", 10, "GST on Income", dnManeGuid.ToString());
                                            await CreateTaxCode(2, "Income Free GST", 0, "GST Free Income", dnManeGuid.ToString());

                                            await CreateTaxCode(1, "Expense GST", 10, "GST on Expenses", dnManeGuid.ToString());
                                            await CreateTaxCode(1, "Expense Free GST", 0, "GST Free Expenses", dnManeGuid.ToString());

                                            await AddYardsAll(dnManeGuid.ToString());
                                        }

                                        if (c.CountryID == 2)
                                        {
                                            //CAN
                                            await CreateTaxCode(2, "Income GST", 15, "GST on Income", dnManeGuid.ToString());
                                            await CreateTaxCode(2, "Income Free GST", 0, "GST Free Income", dnManeGuid.ToString());

                                            await CreateTaxCode(1, "Expense GST", 15, "GST on Expenses", dnManeGuid.ToString());
                                            await CreateTaxCode(1, "Expense Free GST", 0, "GST Free Expenses", dnManeGuid.ToString());

                                            await AddYardsAll(dnManeGuid.ToString());
                                        }

                                        // CountryID 3 gets three income and three expense codes
                                        // (5, 0 and 0 percent) and uses ChangeUnitUSA instead of
                                        // AddYardsAll.
                                        if (c.CountryID == 3)
                                        {
                                            //USA
                                            await CreateTaxCode(2, "SST-Inc", 5, "SST on Income", dnManeGuid.ToString());
                                            await CreateTaxCode(2, "LST-Inc", 0, "LST on Income", dnManeGuid.ToString());
                                            await CreateTaxCode(2, "TAX-IncFree", 0, "Tax Free Income", dnManeGuid.ToString());

                                            await CreateTaxCode(1, "SST-Exc", 5, "GST on Expenses", dnManeGuid.ToString());
                                            await CreateTaxCode(1, "LST-Exc", 0, "LST on Expenses", dnManeGuid.ToString());
                                            await CreateTaxCode(1, "TAX-ExcFree", 0, "Tax Free Expenses", dnManeGuid.ToString());
                                            await ChangeUnitUSA(dnManeGuid.ToString());
                                        }


                                        // Runs for every country after the country-specific setup.
                                        // Its bool result is not checked.
                                        await clearTemplateStockTaxcodes(dnManeGuid.ToString());
                                        await Task.Delay(1000);

                                        if (progB != null)
                                        {
                                            await progB.EndProgressAsync();
                                        }
                                        isprogdis = false;

                                        // The industry value is compared lower-cased, so "Builder"
                                        // and "BUILDER" both match. The matching signup event is
                                        // sent only on iOS or Android.
                                        if (industry.ToLower() == "renovator")
                                        {
                                            if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                                            {
                                                using (var scope = ServiceProvider.CreateScope())
                                                {
                                                    //Then, to fetch services from Service Provider;
                                                    var _fireBaseService = scope.ServiceProvider.GetService<IFireBaseService>();
                                                    _fireBaseService.callsign_up_Renovator(signupEmail);
                                                }
                                            }
                                        }
                                        else if (industry.ToLower() == "builder")
                                        {
                                            if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                                            {
                                                using (var scope = ServiceProvider.CreateScope())
                                                {
                                                    //Then, to fetch services from Service Provider;
                                                    var _fireBaseService = scope.ServiceProvider.GetService<IFireBaseService>();
                                                    _fireBaseService.callsign_up_Builder(signupEmail);
                                                }
                                            }
                                        }
                                        else if (industry.ToLower() == "trade")
                                        {
                                            if (OperatingSystem.IsIOS() || OperatingSystem.IsAndroid())
                                            {
                                                using (var scope = ServiceProvider.CreateScope())
                                                {
                                                    //Then, to fetch services from Service Provider;
                                                    var _fireBaseService = scope.ServiceProvider.GetService<IFireBaseService>();
                                                    _fireBaseService.callsign_up_Trade(signupEmail);
                                                }
                                            }
                                        }


                                        // Stored before navigating so the login page can read it.
                                        // Unlike the password-change path, this navigation never
                                        // forces a reload.
                                        passwordPassed = iS.Password;
                                        NavigationManager.NavigateTo("/Login?u=" + signupEmail, false, false);

                                        if (spinnerObj != null)
                                        {
                                            await spinnerObj.HideAsync();
                                        }

                                        // Returns before the shared HideAsync at the end, which is
                                        // why the spinner is hidden just above.
                                        return;
                                    }
                                }

                            }

                            // Reached when any of the three setup replies was false.
                            AlertDialogs.openDialog("Unable to create", "Unable to activate account, please contact us for assistence.");
                            isprogdis = false;
                            await progB.EndProgressAsync();
                           

                        }
                        else
                        {
                            AlertDialogs.openDialog("Please check password", "Passwords must be more than 6 characters and contain at least one uppercase character.");
                            isprogdis = false;
                            await progB.EndProgressAsync();
                           

                        }
                    }
                    else
                    {
                        // Reached when BeUniqueEmail reports that the email is already in use.
                        AlertDialogs.openDialog("Account Already Exists", "Account already exists, please continue to login.");

                        isprogdis = false;
                        if (progB != null)
                        {                           
                             await progB.EndProgressAsync();
                        }
                    }

                    



                }
                catch (Exception er)
                {

                    // Catches failures anywhere in the create path, such as a bad GUID, an HTTP or
                    // JSON error, or a failing setup call, and shows the exception message to the
                    // user.
                    if (progB != null)
                    {
                        await progB.EndProgressAsync();
                    }
                    isprogdis = false;
                    AlertDialogs.openDialog("Account Create Failed", er.Message);

                }
            }
            // Hides the spinner for every path that did not return early.
            if (spinnerObj != null)
            {
                await spinnerObj.HideAsync();
            }

        }
    }

    

    /// <summary>
    /// Posts one tax code for the company and returns the server's bool answer. The company id has
    /// braces and hyphens removed, so "12345678-9abc-def0-1234-56789abcdef0" is sent as
    /// "123456789abcdef0123456789abcdef0".
    /// </summary>
    public async Task<bool> CreateTaxCode(int? purch = null, string refs = "", int? value = 0, string valtext = "", string dnManeGuid = "")
    {
        var jsonOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        // purch, refs, value and valtext are sent unchanged. Callers pass 2 or 1 for purch, a
        // short code name, a percent rate and a description.
        createTaxCodesDataRet ctx = new createTaxCodesDataRet()
        {
            purch = purch,
            refs = refs,
            valtext = valtext,
            value = value,
            compID= dnManeGuid.Replace("{", "").Replace("}", "").Replace("-", "")
        };
        var result = await _httpClient.PostAsJsonAsync<createTaxCodesDataRet>("/CreateTaxCodeInit", ctx, jsonOptions);
        var apiResponse = await result.Content.ReadFromJsonAsync<bool>(jsonOptions);
        return apiResponse;
    }

    /// <summary>
    /// Returns true if the number is valid in at least one of US, GB, AU and CA, tried in that
    /// order. A number that throws NumberParseException for one region is simply tried with the
    /// next.
    /// </summary>
    public async Task<bool> validatePhone(string telephoneNumber)
    {
        PhoneNumberUtil phoneUtil = PhoneNumberUtil.GetInstance();
        List<string> isoCode = new List<string>();
        isoCode.Add("US");
        isoCode.Add("GB");
        isoCode.Add("AU");
        isoCode.Add("CA");

        // The region list is the default region used for parsing. A number written with a leading
        // + and country code parses the same way whatever the default, so the region check below
        // decides which region matches.
        foreach (var cc in isoCode)
        {
            try
            {
                // Parse uses cc as the default region for numbers without an international prefix.
                PhoneNumber aNumber = phoneUtil.Parse(telephoneNumber, cc);
                bool isValid = phoneUtil.IsValidNumber(aNumber);

                // Both checks must pass: a number valid overall but belonging to another region
                // moves on to the next cc.
                bool isValidRegion = phoneUtil.IsValidNumberForRegion(aNumber, cc);


                if (isValidRegion == true && isValid == true)
                {
                    return true;
                }

            }
            catch (NumberParseException)
            {
            }


            // Leaves the loop after CA, the last region in the list.
            if (isoCode.LastOrDefault() == cc)
            {
                break;
            }

        }
        return false;
        
    }

    /// <summary>
    /// Same region-by-region search as validatePhone, but returns the region code of the first
    /// match, or "" when none of the four regions accepts the number.
    /// </summary>
    public async Task<string> getRegionFromPhone(string telephoneNumber)
    {
        PhoneNumberUtil phoneUtil = PhoneNumberUtil.GetInstance();
        List<string> isoCode = new List<string>();
        isoCode.Add("US");
        isoCode.Add("GB");
        isoCode.Add("AU");
        isoCode.Add("CA");

        foreach (var cc in isoCode)
        {
            try
            {
                PhoneNumber aNumber = phoneUtil.Parse(telephoneNumber, cc);
                bool isValid = phoneUtil.IsValidNumber(aNumber);

                bool isValidRegion = phoneUtil.IsValidNumberForRegion(aNumber, cc);
                // For a number valid in cc, this returns the region code that OnAfterRenderAsync
                // maps to a CountryID.
                var regcodeNumber = phoneUtil.GetRegionCodeForNumber(aNumber);


                if (isValidRegion == true && isValid == true)
                {
                    return regcodeNumber;
                }

            }
            catch (NumberParseException)
            {
            }


            if (isoCode.LastOrDefault() == cc)
            {
                break;
            }

        }
        // "" makes OnAfterRenderAsync fall back to USA.
        return "";

    }

    /// <summary>
    /// Asks the server to apply the US units of measure to the company, whose id has braces and
    /// hyphens removed. It returns true whatever the server replies, though an unreadable reply
    /// still throws.
    /// </summary>
    public async Task<bool> ChangeUnitUSA(string dnManeGuid = "")
    {
        var jsonOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        string didit = dnManeGuid.Replace("{", "").Replace("}", "").Replace("-", "");
        var result = await _httpClient.PostAsJsonAsync<string>("/USADefaultUnitsOfMeasure", didit, jsonOptions);
        var apiResponse = await result.Content.ReadFromJsonAsync<bool>(jsonOptions);
        return true;

    }
    /// <summary>
    /// Asks the server to add the default units of measure to the company. It is called for
    /// CountryIDs 4, 1 and 2, and returns true regardless of the reply.
    /// </summary>
    public async Task<bool> AddYardsAll(string dnManeGuid = "")
    {
        var jsonOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        string didit = dnManeGuid.Replace("{", "").Replace("}", "").Replace("-", "");
        var result = await _httpClient.PostAsJsonAsync<string>("/AllAddDefaultUnitsOfMeasure", didit, jsonOptions);
        var apiResponse = await result.Content.ReadFromJsonAsync<bool>(jsonOptions);
        return true;
    }

    /// <summary>
    /// Posts the hyphen-free company id to the clearTemplateStockTaxcodes endpoint and returns the
    /// server's bool reply.
    /// </summary>
    public async Task<bool> clearTemplateStockTaxcodes(string dnManeGuid = "")
    {
        var jsonOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        string dp = dnManeGuid.Replace("{", "").Replace("}", "").Replace("-", "");
        var result = await _httpClient.PostAsJsonAsync<string>("/clearTemplateStockTaxcodes", dp, jsonOptions);
        var apiResponse = await result.Content.ReadFromJsonAsync<bool>(jsonOptions);
        return apiResponse;
    }

    /// <summary>
    /// Counterpart to clearTemplateStockTaxcodes that posts the same id form to the set endpoint
    /// and returns the reply.
    /// </summary>
    public async Task<bool> setTemplateStockTaxcodes(string dnManeGuid = "")
    {
        var jsonOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = false,
            ReferenceHandler = ReferenceHandler.Preserve,
            MaxDepth = 128
        };
        string dp = dnManeGuid.Replace("{", "").Replace("}", "").Replace("-", "");
        var result = await _httpClient.PostAsJsonAsync<string>("/setTemplateStockTaxcodes", dp, jsonOptions);
        var apiResponse = await result.Content.ReadFromJsonAsync<bool>(jsonOptions);
        return apiResponse;
    }

    /// <summary>
    /// Stores the current password for the login page, then after one second reloads the page fully
    /// at the login address with the email.
    /// </summary>
    public async Task<bool> testQuickLogin()
    {
        await Task.Delay(1000);
        passwordPassed = iS.Password;
        NavigationManager.NavigateTo("/Login?u=" + signupEmail, true);

        return true;
    }

    /// <summary>
    /// Re-renders when the alert closes, so flags changed during the submit handler, such as
    /// isprogdis, appear on screen.
    /// </summary>
    public async void diagClosedAlert(bool args)
    {
        StateHasChanged();
    }

    /// <summary>
    /// Only logs. The failed fields are left for the validator to display.
    /// </summary>
    private async void HandleInValidSubmit()
    {
        Console.WriteLine("OnInvalidValidSubmit");
    }

    /// <summary>
    /// Goes to the site root with a full reload, not to the login page.
    /// </summary>
    private async void gotoLogin()
    {
        await Task.Delay(1000);
        NavigationManager.NavigateTo("/", true);
    }

    /// <summary>
    /// Runs the server checks only once, after the first render, because signupEmail and phone come
    /// from OnInitialized. It then shows the form body by setting finRen and calling
    /// StateHasChanged.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // A taken email marks the user as already registered.
            if (!await BeUniqueEmail(signupEmail))
            {
                alreadyRegistered = true;
            }
            // This check runs second so its true answer can override the one above.
            if (await IsSubTempemail(signupEmail))
            {
                alreadyRegistered = false;
            }
            try
            {
                // Maps the phone's region to a CountryID and currency character: US to 3 "$", AU
                // to 1 "$", GB to 4 "£" and CA to 2 "$". An empty result, an unknown region or any
                // exception defaults to USA.
                string region = await getRegionFromPhone(phone);
                if (region == "US")
                {
                    c.CountryID = 3;
                    c.CountryCurrencyCharacter = "$";
                }
                else if (region == "AU")
                {
                    c.CountryID = 1;
                    c.CountryCurrencyCharacter = "$";
                }
                else if (region == "GB")
                {
                    c.CountryID = 4;
                    c.CountryCurrencyCharacter = "£";
                }
                else if (region == "CA")
                {
                    c.CountryID = 2;
                    c.CountryCurrencyCharacter = "$";
                }
                else
                {
                    c.CountryID = 3;
                    c.CountryCurrencyCharacter = "$";
                }
            }
            catch (Exception)
            {
                c.CountryID = 3;
                c.CountryCurrencyCharacter = "$";
            }
            // Only now does the form body render, with the country already preselected.
            finRen = true;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Injected services. NavigationManager and NavManager resolve the same service type;
    /// NavManager is used for reading the address and NavigationManager for moving away.
    /// </summary>
    [global::Microsoft.AspNetCore.Components.InjectAttribute] private mibetix.Global.GlobalVariable glob { get; set; }
    [global::Microsoft.AspNetCore.Components.InjectAttribute] private HttpClient _httpClient { get; set; }
    [global::Microsoft.AspNetCore.Components.InjectAttribute] private HttpService httpService { get; set; }
    [global::Microsoft.AspNetCore.Components.InjectAttribute] private NavigationManager NavigationManager { get; set; }
    [global::Microsoft.AspNetCore.Components.InjectAttribute] private IServiceScopeFactory ScopeFactory { get; set; }
    [global::Microsoft.AspNetCore.Components.InjectAttribute] private NavigationManager NavManager { get; set; }

    /// <summary>
    /// Row type for the country picker. ID is the bound value and Text is the shown label.
    /// </summary>
    public class CountryListItem
    {
        public long ID { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// Form model for the EditForm. The defaults on Length, Type and Users apply when an instance
    /// is created.
    /// </summary>
    public class infoSelected
    {
        public string partnerCode { get; set; }
        /// <summary>
        /// Bound to the password box and read by HandleValidSubmit. It may be replaced by the query
        /// password before use.
        /// </summary>
        public string Password { get; set; }
        public string ConfPassword { get; set; }
        public string Length { get; set; } = "Monthly";
        public string Type { get; set; } = "0";
        public int Users { get; set; } = 1;
        public List<MYSPlan> ResultPlansList { get; set; } = new List<MYSPlan>();
    }
    }
}
#pragma warning restore 1591
