/*
 * Builds the Contacts page by hand. A toast, an alert dialog and a spinner always render. Once
 * GridData is loaded, the page adds the flag-gated details, create, delete and clone dialogs, a
 * header row with New, quick view and pager, and the results as a grid or a card list. A
 * non-mobile runtime wider than 767px gets the toolbar grid and two full pagers; anything else
 * gets a list, a compact search box and a short pager. Children report back through delegates and
 * event callbacks into ContactsList handlers, and ContactsList owns every field read here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Dynamic;
using System.Linq;
using System.Net.Http;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.DropDowns;
using Syncfusion.Blazor.Grids;
using Syncfusion.Blazor.Inputs;
using Syncfusion.Blazor.Navigations;
using mibetix.Administration.AdminPages;
using mibetix.Global;
using mibetix.UIComponents.Components.GenericControls.Dialogs;
using mibetix.shared.ModelsAuthCore;
using FluentValidation.Validators;
using MatBlazor;
using Microsoft.AspNetCore.Components.Authorization;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Notifications;
using Syncfusion.Blazor.Popups;
using Syncfusion.Blazor.Spinner;
using Syncfusion.Blazor.SplitButtons;
using Syncfusion.Blazor.Data;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using TextAlign = Syncfusion.Blazor.Grids.TextAlign;
using ChangeEventArgs = Syncfusion.Blazor.DropDowns.ChangeEventArgs<string, mibetix.MelbeVik.Pages.CRM.Contacts.ContactsList.Filter>;
using FilterType = Syncfusion.Blazor.Grids.FilterType;
using ActionEventArgs = Syncfusion.Blazor.Grids.ActionEventArgs<mibetix.shared.ModelsEx.MiniCustomerContactSearch>;
using MouseEventArgs = Microsoft.AspNetCore.Components.Web.MouseEventArgs;
using MenuEventArgs = Syncfusion.Blazor.SplitButtons.MenuEventArgs;
using BeforeOpenCloseMenuEventArgs = Syncfusion.Blazor.SplitButtons.BeforeOpenCloseMenuEventArgs;
using ItemType = Syncfusion.Blazor.Navigations.ItemType;
using ClickEventArgs = Syncfusion.Blazor.Navigations.ClickEventArgs;
using ChangedEventArgs = Syncfusion.Blazor.Inputs.ChangedEventArgs;
using InputEventArgs = Syncfusion.Blazor.Inputs.InputEventArgs;
using SortOrder = Syncfusion.Blazor.DropDowns.SortOrder;
using ColumnType = Syncfusion.Blazor.Grids.ColumnType;
using SelectionType = Syncfusion.Blazor.Grids.SelectionType;
using Operator = Syncfusion.Blazor.Operator;
using PrintMode = Syncfusion.Blazor.Grids.PrintMode;
using GridLine = Syncfusion.Blazor.Grids.GridLine;
using CubeLoader = mibetix.UIComponents.Components.GenericControls.TextBox.CubeLoader;
using AlertDialog = mibetix.UIComponents.Components.GenericControls.Dialogs.AlertDialog;
using WrapperSubscriptionDialog = mibetix.Administration.AdminPages.WrapperSubscriptionDialog;
using ToolbarItem = Syncfusion.Blazor.Navigations.ToolbarItem;

namespace mibetix.MelbeVik.Pages.CRM.Contacts
{
    public partial class ContactsList
    {
        /// <summary>
        /// Hand-written render tree. Every sequence number is a fixed, unique position that Blazor
        /// uses to diff one render against the next. Append new numbers rather than renumbering or
        /// reusing them across branches, or components can be matched to the wrong earlier frame
        /// and lose state or references.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // This reflects the OS the .NET runtime itself runs on, not the device the browser
            // reports, so a phone browser still counts as desktop here and the narrow-window
            // layout depends on windowWidth alone.
            bool isMobile = OperatingSystem.IsAndroid() || OperatingSystem.IsIOS();

            // The subscription wrapper is created only while canshowSub is true. wrapSub is stale
            // after it closes.
            if (canshowSub)
            {
                // The wrapper owns sequence 0. Turning canshowSub off and on again disposes it and
                // creates a new one, so any state inside the wrapper starts fresh each time it
                // appears.
                builder.OpenComponent<WrapperSubscriptionDialog>(0);
                // dialogClosed is a plain Action, not an EventCallback, so the wrapper invoking it
                // does not re-render this page by itself. wrapClose has to request a render if the
                // page must change. The same holds for every Action parameter handed to the
                // dialogs further down.
                builder.AddComponentParameter(1, "dialogClosed", new Action<bool>(wrapClose));
                // The capture runs only after the component is created. wrapSub is therefore still
                // unset during the render that first turns canshowSub on, and can be used only
                // from later events or after-render code.
                builder.AddComponentReferenceCapture(2, value => wrapSub = (WrapperSubscriptionDialog)value);
                builder.CloseComponent();
            }

            // A single toast instance is reused through ToastObj2. Its content comes from
            // ToastContent2, and it times out after 5000 ms.
            builder.OpenComponent<SfToast>(3);
            builder.AddComponentParameter(4, "Title", "Info");
            builder.AddComponentParameter(5, "Timeout", 5000);
            builder.AddComponentParameter(6, "Icon", "e-error");
            // Content is read from ToastContent2 when this method runs. New text must be assigned,
            // and the page re-rendered, before the toast is shown, because the parameter only
            // changes on a render of this page.
            builder.AddComponentParameter(7, "Content", ToastContent2);
            // The child content holds only settings components, the show and hide animations and
            // the position. They configure the toast rather than draw anything inside it.
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(b2 =>
            {
                b2.OpenComponent<ToastAnimationSettings>(9);
                b2.AddAttribute(10, "ChildContent", (RenderFragment)(b3 =>
                {
                    b3.OpenComponent<ToastShowAnimationSettings>(11);
                    b3.AddComponentParameter(12, "Effect", ToastEffect.FadeIn);
                    b3.CloseComponent();
                    // Whitespace frames like this one have their own sequence numbers. Dropping
                    // one changes nothing visible, but its number should not be given to another
                    // frame afterwards.
                    b3.AddMarkupContent(13, "\n        ");
                    b3.OpenComponent<ToastHideAnimationSettings>(14);
                    b3.AddComponentParameter(15, "Effect", ToastEffect.FadeOut);
                    b3.CloseComponent();
                }));
                b2.CloseComponent();
                b2.AddMarkupContent(16, "\n    ");
                b2.OpenComponent<ToastPosition>(17);
                // Only the horizontal position is set, so the vertical position is whatever
                // SfToast uses by default.
                b2.AddComponentParameter(18, "X", "Right");
                b2.CloseComponent();
            }));
            // ToastObj2 is captured outside every condition. Once the first render completes, it
            // stays valid for the life of the page, in the loading and loaded states alike.
            builder.AddComponentReferenceCapture(19, value => ToastObj2 = (SfToast)value);
            builder.CloseComponent();
            builder.AddMarkupContent(20, "\n\n");

            // Unlike the subscription wrapper, the alert dialog renders unconditionally, so
            // AlertDialogs can be used before GridData loads. diagClosedAlert receives the
            // dialog's bool result through a plain Action.
            builder.OpenComponent<AlertDialog>(21);
            builder.AddComponentParameter(22, "dialogClosed", new Action<bool>(diagClosedAlert));
            builder.AddComponentReferenceCapture(23, value => AlertDialogs = (AlertDialog)value);
            builder.CloseComponent();
            builder.AddMarkupContent(24, "\n\n");

            builder.OpenElement(25, "div");
            builder.AddMarkupContent(26, "<div id=\"containerT\"></div>\n    ");
            // The spinner overlay uses z-index 6000 so it sits above the grid and toolbar while
            // busy.
            builder.OpenComponent<SfSpinner>(27);
            builder.AddComponentParameter(28, "Size", "80");
            builder.AddComponentParameter(29, "ZIndex", "6000");
            builder.AddComponentParameter(30, "CssClass", "e-spin-overlay overlaybg");
            builder.AddAttribute(31, "ChildContent", (RenderFragment)(b2 =>
            {
                // The template replaces the spinner's default graphic with the same CubeLoader the
                // page shows while GridData is null, so the initial load and later busy states
                // look alike.
                b2.OpenComponent<SpinnerTemplates>(32);
                b2.AddAttribute(33, "Template", (RenderFragment)(b3 =>
                {
                    b3.OpenComponent<CubeLoader>(34);
                    b3.CloseComponent();
                }));
                b2.CloseComponent();
            }));
            // SpinnerObj sits outside the GridData check, so handlers can show and hide the
            // overlay during the first load as well as after it.
            builder.AddComponentReferenceCapture(35, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();
            builder.CloseElement();

            // GridData being null means the data has not loaded yet. The heading shows only after
            // load, and the loader below replaces the whole body until then.
            if (GridData != null)
            {
                if (!isMobile)
                {
                    // The desktop heading is a dark h2. A mobile runtime gets a smaller white h3,
                    // which matches the white text used by the narrow pager and the compact search
                    // row.
                    builder.AddMarkupContent(36, "<h2 style=\"color: #212529;font-weight: 400;\">Contacts</h2>");
                }
                else
                {
                    builder.AddMarkupContent(37, "<h3 style=\"color: #ffffff;font-weight: 400;\">Contacts</h3>");
                }
            }

            // While loading, only the loader renders. No pager, toolbar or dialogs exist yet, so
            // their references are unset.
            if (GridData == null)
            {
                builder.OpenComponent<CubeLoader>(38);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(39, "div");
                // The outer box is one full viewport tall. The screenwidth class on the next div
                // takes its height from the two media queries in the style block at the end, which
                // leaves room for the header and pager rows.
                builder.AddAttribute(40, "style", "height:100vh;width:100%;");
                builder.OpenElement(41, "div");
                builder.AddAttribute(42, "class", "control-section screenwidth");
                builder.OpenElement(43, "div");
                builder.AddAttribute(44, "style", "height:100%;");
                builder.AddAttribute(45, "class", "content-wrapper");
                builder.OpenElement(46, "div");
                builder.AddAttribute(47, "style", "height:100%;");

                // Each dialog exists only while its flag is set. Its captured reference, such as
                // DetailsDialog, is stale once the flag clears and the component is disposed.
                if (CanRenderDetails)
                {
                    // Children look up cascading values by Name as well as type, so the names here
                    // must match the receiving parameters exactly.
                    builder.OpenComponent<CascadingValue<List<RenameField>>>(48);
                    // renameFields and regionalVocab are the same list objects the grid columns
                    // pass to GetRenamedField. The details dialog and the grid headers therefore
                    // work from one set of rename settings and one vocabulary.
                    builder.AddComponentParameter(49, "Value", renameFields);
                    builder.AddComponentParameter(50, "Name", "renameFields");
                    builder.AddComponentParameter(51, "ChildContent", (RenderFragment)(b2 =>
                    {
                        b2.OpenComponent<CascadingValue<List<RegionalVocab>>>(52);
                        b2.AddComponentParameter(53, "Value", regionalVocab);
                        b2.AddComponentParameter(54, "Name", "regionalVocab");
                        b2.AddComponentParameter(55, "ChildContent", (RenderFragment)(b3 =>
                        {
                            b3.OpenComponent<CascadingValue<int>>(56);
                            // selectedCont is a single int cascaded under the name selectedcont.
                            // It is a separate value from the selectedConts list that the delete
                            // and clone dialogs receive.
                            b3.AddComponentParameter(57, "Value", selectedCont);
                            b3.AddComponentParameter(58, "Name", "selectedcont");
                            b3.AddComponentParameter(59, "ChildContent", (RenderFragment)(b4 =>
                            {
                                b4.OpenComponent<CascadingValue<List<Companies_LayoutInfo>>>(60);
                                // The layout info is cascaded only to the details dialog. The
                                // create dialog below gets renameFields and regionalVocab but not
                                // this value or selectedcont.
                                b4.AddComponentParameter(61, "Value", currentCompanyLayoutInfo);
                                b4.AddComponentParameter(62, "Name", "currentCompanyLayoutInfo");
                                b4.AddComponentParameter(63, "ChildContent", (RenderFragment)(b5 =>
                                {
                                    // ContactsDetails sits four CascadingValues deep. The nesting
                                    // order does not matter for lookup, because each value is
                                    // found by its own name and type.
                                    b5.OpenComponent<ContactsDetails>(64);
                                    // The details dialog answers through five delegates: clone and
                                    // delete requests that carry a bool and an optional id, a
                                    // rename-fields notice for the list, and separate close and
                                    // dispose notices. None of them re-renders this page on its
                                    // own.
                                    b5.AddComponentParameter(65, "callClones", new Action<bool, int?>(callClone));
                                    b5.AddComponentParameter(66, "callDeletes", new Action<bool, int?>(callDelete));
                                    b5.AddComponentParameter(67, "fieldUpdatedCascToList", new Action<bool>(ListRenameFieldsUpdate));
                                    b5.AddComponentParameter(68, "dialogClosed", new Action<int, bool>(detailsDialogClosed));
                                    b5.AddComponentParameter(69, "dialogDisposed", new Action<bool>(canReopen));
                                    // A capture is not undone when the component is removed. A
                                    // null check on DetailsDialog cannot tell an open dialog from
                                    // a disposed one, so test CanRenderDetails instead.
                                    b5.AddComponentReferenceCapture(70, value => DetailsDialog = (ContactsDetails)value);
                                    b5.CloseComponent();
                                }));
                                b4.CloseComponent();
                            }));
                            b3.CloseComponent();
                        }));
                        b2.CloseComponent();
                    }));
                    builder.CloseComponent();
                }

                // The create dialog receives the two rename cascades and takes profileData as an
                // ordinary parameter. Unlike the details dialog, it gets no selectedcont and no
                // layout info.
                if (CanRenderCreate)
                {
                    builder.OpenComponent<CascadingValue<List<RenameField>>>(71);
                    builder.AddComponentParameter(72, "Value", renameFields);
                    builder.AddComponentParameter(73, "Name", "renameFields");
                    builder.AddComponentParameter(74, "ChildContent", (RenderFragment)(b2 =>
                    {
                        b2.OpenComponent<CascadingValue<List<RegionalVocab>>>(75);
                        b2.AddComponentParameter(76, "Value", regionalVocab);
                        b2.AddComponentParameter(77, "Name", "regionalVocab");
                        b2.AddComponentParameter(78, "ChildContent", (RenderFragment)(b3 =>
                        {
                            b3.OpenComponent<ContactsCreate>(79);
                            b3.AddComponentParameter(80, "profileData", profileData);
                            // contactCreated hands back a bool together with the created
                            // Customers_Contacts record. detailsCreateDialogClosed and
                            // canReopenCreate form the same close and dispose pair that the
                            // details dialog uses.
                            b3.AddComponentParameter(81, "contactCreated", new Action<bool, Customers_Contacts>(contactCreated));
                            b3.AddComponentParameter(82, "dialogClosed", new Action<bool>(detailsCreateDialogClosed));
                            b3.AddComponentParameter(83, "dialogDisposed", new Action<bool>(canReopenCreate));
                            b3.AddComponentReferenceCapture(84, value => CreateDialog = (ContactsCreate)value);
                            b3.CloseComponent();
                        }));
                        b2.CloseComponent();
                    }));
                    builder.CloseComponent();
                }

                if (CanRenderDelete)
                {
                    // Delete and clone both receive the same selectedConts list under one
                    // cascading name. A change to the list reaches whichever of them is open.
                    builder.OpenComponent<CascadingValue<List<MiniCustomerContactSearch>>>(85);
                    // The cascaded list is the same object the page holds. ContactsDelete reads it
                    // only when OK is clicked, so rows the page adds to or removes from this list
                    // before then are part of the delete.
                    builder.AddComponentParameter(86, "Value", selectedConts);
                    builder.AddComponentParameter(87, "Name", "selectedConts");
                    builder.AddComponentParameter(88, "ChildContent", (RenderFragment)(b2 =>
                    {
                        b2.OpenComponent<ContactsDelete>(89);
                        // deleteDialogClosed receives the list that was sent. For a multi-row
                        // delete that is this same selectedConts object, so clearing it in the
                        // handler also empties what the dialog still references.
                        b2.AddComponentParameter(90, "dialogClosed", new Action<List<MiniCustomerContactSearch>>(deleteDialogClosed));
                        b2.AddComponentReferenceCapture(91, value => DeleteDialog = (ContactsDelete)value);
                        b2.CloseComponent();
                    }));
                    builder.CloseComponent();
                }

                if (CanRenderClone)
                {
                    builder.OpenComponent<CascadingValue<List<MiniCustomerContactSearch>>>(92);
                    builder.AddComponentParameter(93, "Value", selectedConts);
                    builder.AddComponentParameter(94, "Name", "selectedConts");
                    builder.AddComponentParameter(95, "ChildContent", (RenderFragment)(b2 =>
                    {
                        b2.OpenComponent<ContactsClone>(96);
                        // cloneDialogClosed gets only a bool, not the list, unlike the delete
                        // dialog's callback.
                        b2.AddComponentParameter(97, "dialogClosed", new Action<bool>(cloneDialogClosed));
                        b2.AddComponentReferenceCapture(98, value => CloneDialog = (ContactsClone)value);
                        b2.CloseComponent();
                    }));
                    builder.CloseComponent();
                }

                builder.OpenElement(99, "div");
                // The only difference between platforms is the bottom margin: 0px on a mobile
                // runtime, 20px otherwise.
                builder.AddAttribute(100, "style", (isMobile ? "margin-bottom: 0px;width: 98vw;margin-left: -9px;" : "margin-bottom: 20px;width: 98vw;margin-left: -9px;") + " ");
                builder.AddAttribute(101, "class", "row");
                builder.OpenElement(102, "div");
                builder.AddAttribute(103, "class", "col-1");
                // Both header columns keep a minimum width of 300px. In a narrow window the row
                // wraps onto two lines instead of squeezing the New button and the quick view
                // together.
                builder.AddAttribute(104, "style", "min-width:300px");
                // The New button renders only with the contact-create permission. newButton stays
                // unset when it is absent, unless the empty template sets it.
                if (permissionsMethods.GetContactNewP())
                {
                    builder.OpenComponent<SfButton>(105);
                    // EventCallback.Factory.Create with this as receiver re-renders the page after
                    // newEntity finishes, unlike the Action delegates handed to the dialogs.
                    builder.AddComponentParameter(106, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, newEntity));
                    // newDisabled is read at each render. The create prompts in both empty
                    // templates bind the same flag, so one assignment disables every New entry
                    // point at once.
                    builder.AddComponentParameter(107, "Disabled", newDisabled);
                    builder.AddComponentParameter(108, "Content", "New");
                    builder.AddComponentParameter(109, "CssClass", "e-success e-large mr-2");
                    builder.AddComponentParameter(110, "IsPrimary", true);
                    builder.AddComponentReferenceCapture(111, value => newButton = (SfButton)value);
                    builder.CloseComponent();
                }
                // The quick view dropdown is shown only when CCg is non-zero. When CCg is 0, the
                // empty templates offer the create-contact prompt instead.
                if (CCg != 0)
                {
                    builder.OpenComponent<SfDropDownList<string, ContactsList.Filter>>(112);
                    // Virtualization is off, so every quick view option is built in the popup at
                    // once.
                    builder.AddComponentParameter(113, "EnableVirtualization", false);
                    // The ID depends on the platform so the style block can target it: #QuickView
                    // is white text, while #QuickView2 is dark text on the desktop header.
                    builder.AddComponentParameter(114, "ID", isMobile ? "QuickView" : "QuickView2");
                    builder.AddComponentParameter(115, "Width", "150px");
                    builder.AddComponentParameter(116, "Placeholder", "Quick View");
                    builder.AddComponentParameter(117, "DataSource", quickViewData);
                    builder.AddComponentParameter(118, "Value", QuickViewVal);
                    // Value, ValueChanged and ValueExpression together are what @bind-Value
                    // expands to. The lambda stores the pick in QuickViewVal, and its receiver
                    // then re-renders the page, which refreshes the empty templates that test
                    // QuickViewVal.
                    builder.AddComponentParameter(119, "ValueChanged", EventCallback.Factory.Create<string>(this, value => QuickViewVal = value));
                    builder.AddComponentParameter(120, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => QuickViewVal));
                    builder.AddAttribute(121, "ChildContent", (RenderFragment)(b2 =>
                    {
                        b2.OpenComponent<DropDownListEvents<string, ContactsList.Filter>>(122);
                        // quickViewChange receives the dropdown's own change event, carrying the
                        // chosen Filter item. This is separate from the plain value binding above,
                        // which only stores the string.
                        b2.AddComponentParameter(123, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs>(this, quickViewChange));
                        b2.CloseComponent();
                        b2.AddMarkupContent(124, "\n                                    ");
                        b2.OpenComponent<DropDownListFieldSettings>(125);
                        // Options bind by Filter.ID and display Filter.Text, so QuickViewVal holds
                        // an ID string. The empty templates treat the ID "0" as the only view that
                        // may show the create prompt.
                        b2.AddComponentParameter(126, "Value", "ID");
                        b2.AddComponentParameter(127, "Text", "Text");
                        b2.CloseComponent();
                    }));
                    // QuickViewDD is captured only while CCg is non-zero; with CCg at 0 no
                    // dropdown exists to capture.
                    builder.AddComponentReferenceCapture(128, value => QuickViewDD = (SfDropDownList<string, ContactsList.Filter>)value);
                    builder.CloseComponent();
                }
                builder.CloseElement();

                // The wide layout needs a non-mobile runtime and a window over 767px, which
                // matches the 767/768px breakpoints in the style block below. Change both
                // together.
                if (!isMobile && windowWidth > 767)
                {
                    builder.OpenElement(129, "div");
                    // menuState picks the pager's gap class. The grid wrapper further down reads
                    // the same flag for its width class, so both shift together when the menu
                    // opens or closes.
                    builder.AddAttribute(130, "class", "col text-right " + (menuState ? "pageGapOpen" : "pageGapClosed"));
                    builder.AddAttribute(131, "style", "min-width:300px;");
                    // The pager appears only when there is more than one page. On the first or
                    // last page the buttons at that edge still render, but without a click
                    // handler, so the pager width stays the same from page to page.
                    if (noPages > 1)
                    {
                        // The top pager starts at sequence 132 and the bottom pager at 876. They
                        // never share frames, even though they draw the same controls from the
                        // same fields.
                        builder.OpenElement(132, "div");
                        builder.AddAttribute(133, "class", "pager-display mb-2");
                        if (currentPage == 1)
                        {
                            builder.OpenComponent<SfButton>(134);
                            // butdis disables every pager button at once, including the edge
                            // buttons that have no click handler.
                            builder.AddComponentParameter(135, "Disabled", butdis);
                            builder.AddComponentParameter(136, "CssClass", "e-round e-flat");
                            builder.AddComponentParameter(137, "IconCss", "fas fa-chevron-double-left custIconSize");
                            builder.CloseComponent();
                            builder.OpenComponent<SfButton>(138);
                            builder.AddComponentParameter(139, "Disabled", butdis);
                            builder.AddComponentParameter(140, "CssClass", "e-round e-flat");
                            builder.AddComponentParameter(141, "IconCss", "fas fa-chevron-left custIconSize");
                            builder.CloseComponent();
                        }
                        else
                        {
                            // The live First and Back buttons use sequences 142 and 148, distinct
                            // from the inert pair at 134 and 138. Moving off page 1 replaces those
                            // buttons with new components rather than updating them in place.
                            builder.OpenComponent<SfButton>(142);
                            builder.AddComponentParameter(143, "Disabled", butdis);
                            builder.AddComponentParameter(144, "IsPrimary", true);
                            builder.AddComponentParameter(145, "CssClass", "e-round e-flat");
                            builder.AddComponentParameter(146, "IconCss", "fas fa-chevron-double-left custIconSize");
                            // MoveFirst and MoveBack are wired only when currentPage is above 1,
                            // so neither can fire while page 1 is shown.
                            builder.AddComponentParameter(147, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, MoveFirst));
                            builder.CloseComponent();
                            builder.OpenComponent<SfButton>(148);
                            builder.AddComponentParameter(149, "Disabled", butdis);
                            builder.AddComponentParameter(150, "IsPrimary", true);
                            builder.AddComponentParameter(151, "CssClass", "e-round e-outline");
                            builder.AddComponentParameter(152, "IconCss", "fas fa-chevron-left custIconSize");
                            builder.AddComponentParameter(153, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, MoveBack));
                            builder.CloseComponent();
                        }
                        builder.OpenElement(154, "span");
                        builder.AddAttribute(155, "class", "ml-2 mr-2");
                        builder.AddAttribute(156, "style", "color:black");
                        // With currentPage 3 and noPages 7 this reads "3 of 7". The three
                        // AddContent calls produce separate text frames rather than one formatted
                        // string.
                        builder.AddContent(157, currentPage);
                        builder.AddContent(158, " of ");
                        builder.AddContent(159, noPages);
                        builder.CloseElement();
                        // With noPages 7 the forward pair is live on pages 1 to 6. On page 7 the
                        // else branch draws inert copies under sequences 172 and 176.
                        if (currentPage < noPages)
                        {
                            builder.OpenComponent<SfButton>(160);
                            builder.AddComponentParameter(161, "Disabled", butdis);
                            builder.AddComponentParameter(162, "IsPrimary", true);
                            builder.AddComponentParameter(163, "CssClass", "e-round e-outline");
                            builder.AddComponentParameter(164, "IconCss", "fas fa-chevron-right custIconSize");
                            builder.AddComponentParameter(165, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, MoveNext));
                            builder.CloseComponent();
                            builder.OpenComponent<SfButton>(166);
                            builder.AddComponentParameter(167, "Disabled", butdis);
                            builder.AddComponentParameter(168, "IsPrimary", true);
                            builder.AddComponentParameter(169, "CssClass", "e-round e-flat");
                            builder.AddComponentParameter(170, "IconCss", "fas fa-chevron-double-right custIconSize");
                            builder.AddComponentParameter(171, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, MoveLast));
                            builder.CloseComponent();
                        }
                        else
                        {
                            builder.OpenComponent<SfButton>(172);
                            builder.AddComponentParameter(173, "Disabled", butdis);
                            builder.AddComponentParameter(174, "CssClass", "e-round e-outline");
                            builder.AddComponentParameter(175, "IconCss", "fas fa-chevron-right custIconSize");
                            builder.CloseComponent();
                            builder.OpenComponent<SfButton>(176);
                            builder.AddComponentParameter(177, "Disabled", butdis);
                            builder.AddComponentParameter(178, "CssClass", "e-round e-flat");
                            builder.AddComponentParameter(179, "IconCss", "fas fa-chevron-double-right custIconSize");
                            builder.CloseComponent();
                        }
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                else
                {
                    // The narrow header column is left-aligned with a 15px left margin. It stacks
                    // the compact search row and the short pager inside one nested row.
                    builder.OpenElement(180, "div");
                    builder.AddAttribute(181, "class", "col text-left");
                    builder.AddAttribute(182, "style", "min-width:300px; margin-right:0px;margin-left: 15px;");
                    builder.OpenElement(183, "div");
                    builder.AddAttribute(184, "class", "row");
                    // The compact search hides on the same CCg test as the quick view, so when CCg
                    // is 0 no search box appears in either layout.
                    if (CCg != 0)
                    {
                        builder.OpenElement(185, "div");
                        builder.AddAttribute(186, "class", "col");
                        builder.AddAttribute(187, "style", "justify-content:right; text-align:right");
                        builder.OpenElement(188, "div");
                        builder.AddAttribute(189, "class", "row");
                        builder.AddAttribute(190, "style", "color:white");
                        builder.OpenElement(191, "div");
                        // The narrow search box binds the same searchName and searchBox as the
                        // toolbar search. Only one of the two branches renders at a time, so the
                        // shared reference always points at the visible box.
                        builder.OpenComponent<SfTextBox>(192);
                        builder.AddComponentParameter(193, "Width", "116px");
                        builder.AddComponentParameter(194, "Placeholder", "");
                        // searchChanged fires when a value is committed, and Input fires on each
                        // keystroke. The toolbar search box uses both handlers as well.
                        builder.AddComponentParameter(195, "ValueChange", EventCallback.Factory.Create<ChangedEventArgs>(this, searchChanged));
                        // Crossing the 767px width swaps this box for the toolbar one, because the
                        // branches use different components. searchBoxCreated therefore runs again
                        // for each newly created box.
                        builder.AddComponentParameter(196, "Created", EventCallback.Factory.Create<object>(this, searchBoxCreated));
                        builder.AddComponentParameter(197, "CssClass", "SearchOperationsDDDCsm");
                        builder.AddComponentParameter(198, "ShowClearButton", true);
                        builder.AddComponentParameter(199, "Input", EventCallback.Factory.Create<InputEventArgs>(this, Input));
                        // The value comes from searchName, so text typed in one box reappears in
                        // the other when the layout swaps.
                        builder.AddComponentParameter(200, "Value", searchName);
                        builder.AddComponentParameter(201, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchName = value));
                        builder.AddComponentParameter(202, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => searchName));
                        builder.AddComponentReferenceCapture(203, value => searchBox = (SfTextBox)value);
                        builder.CloseComponent();
                        builder.CloseElement();
                        builder.AddMarkupContent(204, "\n                                                ");
                        builder.OpenElement(205, "div");
                        builder.AddAttribute(206, "title", "Search using entered text");
                        builder.OpenComponent<SfButton>(207);
                        // The magnifier button runs searchEntity. Its tooltip comes from the title
                        // on the wrapping div, not from the button.
                        builder.AddComponentParameter(208, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, searchEntity));
                        builder.AddComponentParameter(209, "CssClass", "mb-1 mt-1 e-flat");
                        builder.AddComponentParameter(210, "IsPrimary", true);
                        builder.AddAttribute(211, "ChildContent", (RenderFragment)(b2 =>
                        {
                            b2.AddMarkupContent(212, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>");
                        }));
                        builder.CloseComponent();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    // The narrow layout shows only single-step back and next buttons, with
                    // "current / total" between them.
                    if (noPages > 1)
                    {
                        builder.OpenElement(213, "div");
                        builder.AddAttribute(214, "class", "pager-display mb-2");
                        if (currentPage == 1)
                        {
                            // On page 1 only the inert Back button renders, under sequence 215.
                            // The live one at 219 appears from page 2 on.
                            builder.OpenComponent<SfButton>(215);
                            builder.AddComponentParameter(216, "Disabled", butdis);
                            builder.AddComponentParameter(217, "CssClass", "e-round e-flat");
                            builder.AddComponentParameter(218, "IconCss", "fas fa-chevron-left custIconSize");
                            builder.CloseComponent();
                        }
                        else
                        {
                            builder.OpenComponent<SfButton>(219);
                            builder.AddComponentParameter(220, "Disabled", butdis);
                            builder.AddComponentParameter(221, "IsPrimary", true);
                            builder.AddComponentParameter(222, "CssClass", "e-round e-outline");
                            builder.AddComponentParameter(223, "IconCss", "fas fa-chevron-left custIconSize");
                            builder.AddComponentParameter(224, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, MoveBack));
                            builder.CloseComponent();
                        }
                        builder.OpenElement(225, "span");
                        builder.AddAttribute(226, "class", "ml-2 mr-2");
                        builder.AddAttribute(227, "style", "color:white");
                        // White text here matches the dark mobile header. The wide pager uses
                        // black text with " of ".
                        builder.AddContent(228, currentPage);
                        // With currentPage 2 and noPages 5 this reads "2 / 5".
                        builder.AddContent(229, " / ");
                        builder.AddContent(230, noPages);
                        builder.CloseElement();
                        // The narrow pager has no First or Last buttons, so MoveFirst and MoveLast
                        // can be reached only in the wide layout.
                        if (currentPage < noPages)
                        {
                            builder.OpenComponent<SfButton>(231);
                            builder.AddComponentParameter(232, "Disabled", butdis);
                            builder.AddComponentParameter(233, "IsPrimary", true);
                            builder.AddComponentParameter(234, "CssClass", "e-round e-outline");
                            builder.AddComponentParameter(235, "IconCss", "fas fa-chevron-right custIconSize");
                            builder.AddComponentParameter(236, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, MoveNext));
                            builder.CloseComponent();
                        }
                        else
                        {
                            builder.OpenComponent<SfButton>(237);
                            builder.AddComponentParameter(238, "Disabled", butdis);
                            builder.AddComponentParameter(239, "CssClass", "e-round e-outline");
                            builder.AddComponentParameter(240, "IconCss", "fas fa-chevron-right custIconSize");
                            builder.CloseComponent();
                        }
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }
                // This closes the header row that holds the New button, the quick view and one of
                // the two pager or search columns.
                builder.CloseElement();
                builder.AddMarkupContent(241, "\n\n\n                    ");

                builder.OpenElement(242, "div");
                // The reduced-width class, which leaves room for an open menu, applies only in the
                // wide layout. Every other case takes full width.
                builder.AddAttribute(243, "class", menuState && !isMobile && windowWidth > 767 ? "gridWidthDynamicMenu" : "gridWidthDynamicFull");
                builder.AddAttribute(244, "style", "height:100%; min-height:100px");
                // When CanRender is false the wrapper div renders empty. mainDataGrid or gridList
                // keep whichever component was last captured, since removing a component does not
                // clear its capture.
                if (CanRender)
                {
                    if (!isMobile && windowWidth > 767)
                    {
                        // The grid and list branches use different sequence numbers, so switching
                        // layout disposes one component and creates the other. State held inside
                        // the grid, such as a dragged column order or a resized width, goes with
                        // it.
                        builder.OpenComponent<SfGrid<MiniCustomerContactSearch>>(245);
                        builder.AddComponentParameter(246, "ID", "AppDGContacts");
                        // Export is enabled on the grid itself, but the toolbar items that trigger
                        // it exist only when the user has the export permission.
                        builder.AddComponentParameter(247, "AllowExcelExport", true);
                        builder.AddComponentParameter(248, "AllowPdfExport", true);
                        // AllPages prints every row the grid holds. Since the grid is unpaged,
                        // that is the whole GridData, not the full result set.
                        builder.AddComponentParameter(249, "PrintMode", PrintMode.AllPages);
                        builder.AddComponentParameter(250, "GridLines", GridLine.Both);
                        builder.AddComponentParameter(251, "AllowResizing", true);
                        // The grid's own paging is off because paging is done by this page's
                        // currentPage/noPages pager. GridData is expected to hold just the current
                        // page.
                        builder.AddComponentParameter(252, "AllowPaging", false);
                        builder.AddComponentParameter(253, "DataSource", GridData);
                        builder.AddComponentParameter(254, "Height", "100%");
                        // ShowColumnChooser enables the grid's built-in column chooser. The CC
                        // toolbar item below is wired to columnSelection.
                        builder.AddComponentParameter(255, "ShowColumnChooser", true);
                        builder.AddComponentParameter(256, "AllowGrouping", false);
                        // Grid-level filtering, sorting and grouping are all off. Filters are
                        // chosen in the toolbar dropdown instead and applied through applyFilters.
                        builder.AddComponentParameter(257, "AllowFiltering", false);
                        builder.AddComponentParameter(258, "AllowSorting", false);
                        builder.AddComponentParameter(259, "EnableVirtualization", false);
                        builder.AddComponentParameter(260, "AllowMultiSorting", false);
                        builder.AddComponentParameter(261, "AllowTextWrap", false);
                        // Reordering is on, so the user can drag columns. setColumnOrder is hooked
                        // to OnLoad in the events below.
                        builder.AddComponentParameter(262, "AllowReordering", true);
                        builder.AddComponentParameter(263, "AllowSelection", true);
                        builder.AddAttribute(264, "ChildContent", (RenderFragment)(b2 =>
                        {
                            b2.OpenComponent<GridTemplates>(265);
                            // The grid invokes this fragment whenever it draws its empty state.
                            // QuickViewVal, hasRendered, GridData and CCg are read at that moment,
                            // which can be during the grid's own re-render rather than during this
                            // method.
                            b2.AddAttribute(266, "EmptyRecordTemplate", (RenderFragment<EmptyRecordTemplateContext>)(context => b3 =>
                            {
                                // Nothing renders here until QuickViewVal is set and hasRendered
                                // is true, so the empty message does not flash before the first
                                // load. A non-"0" quick view always shows plain "No records
                                // returned". With "0", the create-contact prompt shows only when
                                // GridData is loaded and CCg is 0; otherwise the plain message
                                // shows.
                                if (QuickViewVal != null && hasRendered)
                                {
                                    if (QuickViewVal != "0")
                                    {
                                        b3.AddMarkupContent(267, "<div id=\"nodata\" style=\"text-align: left; font-size: medium;\" class=\"mb-3\">No records returned</div>");
                                        return;
                                    }
                                    // Example: QuickViewVal "2" always shows the plain message.
                                    // "0" with CCg 0 shows the prompt. "0" with CCg 5 falls
                                    // through to the plain message at the end.
                                    if (GridData != null && CCg == 0)
                                    {
                                        b3.OpenElement(268, "div");
                                        b3.AddAttribute(269, "class", "mt-4");
                                        b3.AddAttribute<MouseEventArgs>(270, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, newEntity));
                                        b3.AddAttribute(271, "style", "text-align:center");
                                        b3.AddMarkupContent(272, "<i class=\"fa-regular fa-comment-arrow-up mb-2\" style=\"font-size: xxx-large; color: white;\"></i>\n\n                                                            ");
                                        b3.AddMarkupContent(273, "<div id=\"nodata\"><h2 style=\"color:white;text-align: center;font-weight: 400;\">Keep in contact!</h2></div>\n                                                            ");
                                        b3.AddMarkupContent(274, "<div id=\"nodata\" style=\"text-align: center; font-size: medium;\" class=\"mb-3\">Create and manage all your contacts.</div>\n                                                            ");
                                        // The prompt button's ID, NewEstLi, is the same as the
                                        // list layout's prompt button. Only one layout exists at a
                                        // time, so the page never holds both.
                                        b3.OpenComponent<SfButton>(275);
                                        b3.AddComponentParameter(276, "ID", "NewEstLi");
                                        b3.AddComponentParameter(277, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, newEntity));
                                        b3.AddComponentParameter(278, "Disabled", newDisabled);
                                        b3.AddComponentParameter(279, "Content", "Create Contact");
                                        b3.AddComponentParameter(280, "CssClass", "e-success e-large mr-2");
                                        b3.AddComponentParameter(281, "IsPrimary", true);
                                        // This reference capture writes the same newButton field
                                        // as the toolbar New button. Whichever button rendered
                                        // last owns the reference.
                                        b3.AddComponentReferenceCapture(282, value => newButton = (SfButton)value);
                                        b3.CloseComponent();
                                        b3.CloseElement();
                                        return;
                                    }
                                    b3.AddMarkupContent(283, "<div id=\"nodata\" style=\"text-align: left; font-size: medium;\" class=\"mb-3\">No records returned</div>");
                                }
                            }));
                            b2.CloseComponent();
                            b2.AddMarkupContent(284, "\n\n                            ");

                            b2.OpenComponent<GridColumnChooserSettings>(285);
                            // Operator.Contains lets the chooser's search match anywhere in a
                            // header. Typing Phone lists both the Phone and Mobile Phone columns,
                            // by their current, possibly renamed, headers.
                            b2.AddComponentParameter(286, "Operator", Operator.Contains);
                            b2.CloseComponent();
                            b2.AddMarkupContent(287, "\n                            ");

                            b2.OpenComponent<GridEvents<MiniCustomerContactSearch>>(288);
                            // onComplete runs after a grid action finishes, such as a column
                            // reorder, and receives the action details in ActionEventArgs.
                            b2.AddComponentParameter(289, "OnActionComplete", EventCallback.Factory.Create<ActionEventArgs>(this, onComplete));
                            // RowSelecting is raised before a row becomes selected, so
                            // TriggerOpenB runs ahead of RowSel. Its event argument allows the
                            // selection to be cancelled.
                            b2.AddComponentParameter(290, "RowSelecting", EventCallback.Factory.Create<RowSelectingEventArgs<MiniCustomerContactSearch>>(this, TriggerOpenB));
                            // DataBound fires after every bind of GridData, not just the first.
                            // Created fires once, when the grid component is created.
                            b2.AddComponentParameter(291, "DataBound", EventCallback.Factory.Create<object>(this, DataBoundHandler));
                            b2.AddComponentParameter(292, "Created", EventCallback.Factory.Create<object>(this, Created));
                            // setColumnOrder runs on OnLoad, which the grid raises before it
                            // renders and before Created.
                            b2.AddComponentParameter(293, "OnLoad", EventCallback.Factory.Create<object>(this, setColumnOrder));
                            b2.AddComponentParameter(294, "RowSelected", EventCallback.Factory.Create<RowSelectEventArgs<MiniCustomerContactSearch>>(this, RowSel));
                            b2.AddComponentParameter(295, "RowDeselected", EventCallback.Factory.Create<RowDeselectEventArgs<MiniCustomerContactSearch>>(this, RowDeSel));
                            b2.CloseComponent();
                            b2.AddMarkupContent(296, "\n                            ");

                            b2.OpenComponent<GridFilterSettings>(297);
                            b2.AddComponentParameter(298, "Type", FilterType.Menu);
                            b2.CloseComponent();
                            b2.AddMarkupContent(299, "\n                            ");

                            // PersistSelection keeps checked rows across data refreshes, which
                            // needs the primary-key column declared below. CheckboxOnly means a
                            // row click alone does not select the row.
                            b2.OpenComponent<GridSelectionSettings>(300);
                            b2.AddComponentParameter(301, "CheckboxOnly", true);
                            b2.AddComponentParameter(302, "CheckboxMode", CheckboxSelectionType.ResetOnRowClick);
                            // Multiple allows any number of rows to be checked at the same time.
                            b2.AddComponentParameter(303, "Type", SelectionType.Multiple);
                            b2.AddComponentParameter(304, "PersistSelection", true);
                            b2.CloseComponent();
                            b2.AddMarkupContent(305, "\n\n\n                            ");

                            // The toolbar sits in the grid's child content as its own SfToolbar.
                            // Whether each of its items exists, and whether it is visible, is
                            // decided directly in this method.
                            b2.OpenComponent<SfToolbar>(306);
                            b2.AddAttribute(307, "ChildContent", (RenderFragment)(b3 =>
                            {
                                b3.OpenComponent<ToolbarItems>(308);
                                b3.AddAttribute(309, "ChildContent", (RenderFragment)(b4 =>
                                {
                                    b4.OpenComponent<ToolbarItem>(310);
                                    // This Button-type item replaces the default button with its
                                    // Template: a dropdown button whose popup holds the whole
                                    // filter form.
                                    b4.AddComponentParameter(311, "Type", ItemType.Button);
                                    b4.AddComponentParameter(312, "TooltipText", "Filter the current grid");
                                    b4.AddAttribute(313, "Template", (RenderFragment)(b5 =>
                                    {
                                        b5.OpenElement(314, "div");
                                        b5.AddAttribute(315, "id", "menuF");
                                        b5.OpenComponent<SfDropDownButton>(316);
                                        b5.AddComponentParameter(317, "TooltipText", "Filter the current grid");
                                        b5.AddComponentParameter(318, "CssClass", "e-caret-hide");
                                        // The icon class switches to e-Filter_B_on while filters
                                        // are active, and the style block colours that class gold.
                                        b5.AddComponentParameter(319, "IconCss", arefiltersOn ? "e-Filter_B_on fas fa-filter" : "e-Filter_B fas fa-filter");
                                        b5.AddComponentParameter(320, "IconPosition", SplitButtonIconPosition.Left);
                                        b5.AddAttribute(321, "PopupContent", (RenderFragment)(b6 =>
                                        {
                                            // The popup content is built only once
                                            // canRenderDropdowns is set, so rowFilterDD and
                                            // hierarchyFilterDD are unset until then.
                                            if (canRenderDropdowns)
                                            {
                                                b6.OpenElement(322, "div");
                                                b6.AddAttribute(323, "id", "dropDownFilter");

                                                b6.OpenComponent<SfDropDownList<string, ContactsList.Filter>>(324);
                                                b6.AddComponentParameter(325, "EnableVirtualization", false);
                                                // The row filter shows "Page Size" as its
                                                // placeholder. Its options come from rowFilterData,
                                                // and the pick is stored in rowVal as soon as it is
                                                // made, before Apply is pressed.
                                                b6.AddComponentParameter(326, "Placeholder", "Page Size");
                                                b6.AddComponentParameter(327, "DataSource", rowFilterData);
                                                b6.AddComponentParameter(328, "Value", rowVal);
                                                b6.AddComponentParameter(329, "ValueChanged", EventCallback.Factory.Create<string>(this, value => rowVal = value));
                                                b6.AddComponentParameter(330, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => rowVal));
                                                b6.AddAttribute(331, "ChildContent", (RenderFragment)(b7 =>
                                                {
                                                    b7.OpenComponent<DropDownListEvents<string, ContactsList.Filter>>(332);
                                                    // onRowFilterChange handles the value change and
                                                    // rowsSelect handles the user's pick of an item.
                                                    // Both fire on a selection, independent of Apply.
                                                    b7.AddComponentParameter(333, "ValueChange", EventCallback.Factory.Create<ChangeEventArgs>(this, onRowFilterChange));
                                                    b7.AddComponentParameter(334, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<ContactsList.Filter>>(this, rowsSelect));
                                                    b7.CloseComponent();
                                                    b7.AddMarkupContent(335, "\n                                                                    ");
                                                    b7.OpenComponent<DropDownListFieldSettings>(336);
                                                    b7.AddComponentParameter(337, "Value", "ID");
                                                    b7.AddComponentParameter(338, "Text", "Text");
                                                    b7.CloseComponent();
                                                }));
                                                b6.AddComponentReferenceCapture(339, value => rowFilterDD = (SfDropDownList<string, ContactsList.Filter>)value);
                                                b6.CloseComponent();

                                                // The hierarchy filter appears only when both
                                                // _isEnterprise and _isHierarchy are true. The clear
                                                // button lets HierarchyVal go back to null.
                                                if (_isEnterprise && _isHierarchy)
                                                {
                                                    // The values are int?, so clearing the dropdown sets
                                                    // HierarchyVal to null rather than to 0.
                                                    b6.OpenComponent<SfDropDownList<int?, HierarchyDefinitions>>(340);
                                                    b6.AddComponentParameter(341, "EnableVirtualization", false);
                                                    b6.AddComponentParameter(342, "ShowClearButton", true);
                                                    b6.AddComponentParameter(343, "Placeholder", "Hierarchy");
                                                    b6.AddComponentParameter(344, "DataSource", _hierarchyDefs);
                                                    b6.AddComponentParameter(345, "Value", HierarchyVal);
                                                    b6.AddComponentParameter(346, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => HierarchyVal = value));
                                                    b6.AddComponentParameter(347, "ValueExpression", (System.Linq.Expressions.Expression<Func<int?>>)(() => HierarchyVal));
                                                    b6.AddAttribute(348, "ChildContent", (RenderFragment)(b7 =>
                                                    {
                                                        b7.OpenComponent<DropDownListTemplates<HierarchyDefinitions>>(349);
                                                        b7.AddAttribute(350, "NoRecordsTemplate", (RenderFragment)(b8 =>
                                                        {
                                                            // Shown in the popup when _hierarchyDefs has no
                                                            // items.
                                                            b8.AddMarkupContent(351, "<span class='norecord'>No Records Returned</span>");
                                                        }));
                                                        b7.CloseComponent();
                                                        b7.AddMarkupContent(352, "\n                                                                        ");
                                                        b7.OpenComponent<DropDownListEvents<int?, HierarchyDefinitions>>(353);
                                                        b7.AddComponentParameter(354, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.ChangeEventArgs<int?, HierarchyDefinitions>>(this, onRowFilterHierarchyChange));
                                                        b7.AddComponentParameter(355, "OnValueSelect", EventCallback.Factory.Create<Syncfusion.Blazor.DropDowns.SelectEventArgs<HierarchyDefinitions>>(this, rowsSelectH));
                                                        b7.CloseComponent();
                                                        b7.AddMarkupContent(356, "\n                                                                        ");
                                                        b7.OpenComponent<DropDownListFieldSettings>(357);
                                                        // Each option's value is its HierarchyDefinitionID
                                                        // and its label is its Name.
                                                        b7.AddComponentParameter(358, "Value", "HierarchyDefinitionID");
                                                        b7.AddComponentParameter(359, "Text", "Name");
                                                        b7.CloseComponent();
                                                    }));
                                                    b6.AddComponentReferenceCapture(360, value => hierarchyFilterDD = (SfDropDownList<int?, HierarchyDefinitions>)value);
                                                    b6.CloseComponent();
                                                }

                                                // Apply is always offered once the popup is built.
                                                // rowVal and HierarchyVal are bound as the user
                                                // picks, so both already hold the chosen values when
                                                // applyFilters runs.
                                                b6.OpenComponent<SfButton>(361);
                                                b6.AddComponentParameter(362, "Content", "Apply");
                                                b6.AddComponentParameter(363, "CssClass", "e-success");
                                                b6.AddComponentParameter(364, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, applyFilters));
                                                b6.CloseComponent();
                                                // Clear is offered only while filters are active.
                                                if (arefiltersOn)
                                                {
                                                    // Clear has its own sequence number inside the if.
                                                    // It can appear and disappear without disturbing the
                                                    // Close button that follows.
                                                    b6.OpenComponent<SfButton>(365);
                                                    b6.AddComponentParameter(366, "Content", "Clear");
                                                    b6.AddComponentParameter(367, "CssClass", "e-warning e-outline ml-2");
                                                    b6.AddComponentParameter(368, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, clearFilters));
                                                    b6.CloseComponent();
                                                }
                                                // Close calls closeFilters. Opening and closing of
                                                // the popup itself are reported through
                                                // OnDropDownButtonOpen and OnDropDownButtonClose
                                                // below.
                                                b6.OpenComponent<SfButton>(369);
                                                b6.AddComponentParameter(370, "Content", "Close");
                                                b6.AddComponentParameter(371, "CssClass", "e-flat ml-2");
                                                b6.AddComponentParameter(372, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, closeFilters));
                                                b6.CloseComponent();
                                                b6.CloseElement();
                                            }
                                        }));
                                        b5.AddAttribute(373, "ChildContent", (RenderFragment)(b6 =>
                                        {
                                            b6.OpenComponent<DropDownButtonEvents>(374);
                                            // These run as the popup opens and as it closes.
                                            b6.AddComponentParameter(375, "OnOpen", EventCallback.Factory.Create<BeforeOpenCloseMenuEventArgs>(this, OnDropDownButtonOpen));
                                            b6.AddComponentParameter(376, "OnClose", EventCallback.Factory.Create<BeforeOpenCloseMenuEventArgs>(this, OnDropDownButtonClose));
                                            b6.CloseComponent();
                                        }));
                                        // DDfilter is the filter dropdown button, captured inside
                                        // the toolbar template, so it exists only while the wide
                                        // grid renders.
                                        b5.AddComponentReferenceCapture(377, value => DDfilter = (SfDropDownButton)value);
                                        b5.CloseComponent();
                                        b5.CloseElement();
                                    }));
                                    b4.CloseComponent();
                                    b4.AddMarkupContent(378, "\n\n\n\n\n\n                                            ");

                                    // The column chooser item renders unconditionally, with Id CC
                                    // and empty text, so only its icon shows.
                                    b4.OpenComponent<ToolbarItem>(379);
                                    b4.AddComponentParameter(380, "TooltipText", "Select the columns to view");
                                    b4.AddComponentParameter(381, "Type", ItemType.Button);
                                    b4.AddComponentParameter(382, "Id", "CC");
                                    b4.AddComponentParameter(383, "OnClick", EventCallback.Factory.Create<ClickEventArgs>(this, columnSelection));
                                    b4.AddComponentParameter(384, "PrefixIcon", "e-Column_chooser fas fa-columns e-fontover");
                                    b4.AddComponentParameter(385, "Text", "");
                                    b4.AddComponentReferenceCapture(386, value => columnChooser = (ToolbarItem)value);
                                    b4.CloseComponent();

                                    // Export and print exist only with the export permission.
                                    // Without it, ExcelExport and PrintExport are never captured.
                                    if (permissionsMethods.GetExportContacts())
                                    {
                                        b4.OpenComponent<ToolbarItem>(387);
                                        // The permission decides whether the item exists at all.
                                        // IsExcelVisible then shows or hides an item that already
                                        // exists.
                                        b4.AddComponentParameter(388, "Visible", IsExcelVisible);
                                        b4.AddComponentParameter(389, "TooltipText", "Export current view to Excel");
                                        b4.AddComponentParameter(390, "Type", ItemType.Button);
                                        b4.AddComponentParameter(391, "Id", "ExcelExport");
                                        // The grid allows both Excel and PDF export, but only
                                        // Excel export and print have toolbar items.
                                        b4.AddComponentParameter(392, "OnClick", EventCallback.Factory.Create<ClickEventArgs>(this, excelEx));
                                        b4.AddComponentParameter(393, "PrefixIcon", "e-Excel_Export fas fa-file-export e-fontover");
                                        b4.AddComponentParameter(394, "Text", "");
                                        b4.AddComponentReferenceCapture(395, value => ExcelExport = (ToolbarItem)value);
                                        b4.CloseComponent();

                                        b4.OpenComponent<ToolbarItem>(396);
                                        // IsPrintVisible works the same way for the print item,
                                        // within the same permission check.
                                        b4.AddComponentParameter(397, "Visible", IsPrintVisible);
                                        b4.AddComponentParameter(398, "TooltipText", "Print current view");
                                        b4.AddComponentParameter(399, "Type", ItemType.Button);
                                        b4.AddComponentParameter(400, "Id", "PrintButton");
                                        b4.AddComponentParameter(401, "OnClick", EventCallback.Factory.Create<ClickEventArgs>(this, printEx));
                                        b4.AddComponentParameter(402, "PrefixIcon", "e-printer-01 fas fa-print e-fontover");
                                        b4.AddComponentParameter(403, "Text", "");
                                        b4.AddComponentReferenceCapture(404, value => PrintExport = (ToolbarItem)value);
                                        b4.CloseComponent();
                                    }

                                    b4.OpenComponent<ToolbarItem>(405);
                                    b4.AddComponentParameter(406, "Type", ItemType.Button);
                                    // The batch menu stays in the tree and is only hidden, so
                                    // BatchOperations is always captured in the wide layout.
                                    b4.AddComponentParameter(407, "Visible", IsBatchVisible);
                                    b4.AddAttribute(408, "Template", (RenderFragment)(b5 =>
                                    {
                                        b5.OpenComponent<SfDropDownButton>(409);
                                        // The batch dropdown lists batchItems. A pick calls
                                        // batchClick with the chosen menu item, and batchCreated
                                        // runs once the button is created.
                                        b5.AddComponentParameter(410, "ID", "BatchOperationsDDD");
                                        b5.AddComponentParameter(411, "Content", "Batch");
                                        b5.AddComponentParameter(412, "CssClass", "BatchOperationsDDDC");
                                        b5.AddComponentParameter(413, "Items", batchItems);
                                        b5.AddAttribute(414, "ChildContent", (RenderFragment)(b6 =>
                                        {
                                            b6.OpenComponent<DropDownButtonEvents>(415);
                                            b6.AddComponentParameter(416, "ItemSelected", EventCallback.Factory.Create<MenuEventArgs>(this, batchClick));
                                            b6.AddComponentParameter(417, "Created", EventCallback.Factory.Create<object>(this, batchCreated));
                                            b6.CloseComponent();
                                        }));
                                        b5.AddComponentReferenceCapture(418, value => BatchOperationsDD = (SfDropDownButton)value);
                                        b5.CloseComponent();
                                    }));
                                    // BatchOperations is the toolbar item and BatchOperationsDD is
                                    // the dropdown inside its template. Both are captured whenever
                                    // the wide grid renders.
                                    b4.AddComponentReferenceCapture(419, value => BatchOperations = (ToolbarItem)value);
                                    b4.CloseComponent();

                                    // Toolbar search uses the same CCg gate as the quick view and
                                    // the narrow-layout search.
                                    if (CCg != 0)
                                    {
                                        b4.OpenComponent<ToolbarItem>(420);
                                        // The search item is an Input-type toolbar item 120 wide.
                                        // Its template holds both the search box and its button.
                                        b4.AddComponentParameter(421, "Width", "120");
                                        b4.AddComponentParameter(422, "Type", ItemType.Input);
                                        b4.AddComponentParameter(423, "TooltipText", "Search using entered text");
                                        b4.AddAttribute(424, "Template", (RenderFragment)(b5 =>
                                        {
                                            // This box uses sequences 425 to 442, separate from
                                            // the compact box's 192 to 212, so the two are never
                                            // diffed against each other.
                                            b5.OpenComponent<SfTextBox>(425);
                                            b5.AddComponentParameter(426, "Placeholder", "Search");
                                            b5.AddComponentParameter(427, "ValueChange", EventCallback.Factory.Create<ChangedEventArgs>(this, searchChanged));
                                            b5.AddComponentParameter(428, "Created", EventCallback.Factory.Create<object>(this, searchBoxCreated));
                                            b5.AddComponentParameter(429, "CssClass", "SearchOperationsDDDC");
                                            b5.AddComponentParameter(430, "ShowClearButton", true);
                                            b5.AddComponentParameter(431, "Input", EventCallback.Factory.Create<InputEventArgs>(this, Input));
                                            b5.AddComponentParameter(432, "Value", searchName);
                                            b5.AddComponentParameter(433, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchName = value));
                                            b5.AddComponentParameter(434, "ValueExpression", (System.Linq.Expressions.Expression<Func<string>>)(() => searchName));
                                            b5.AddComponentReferenceCapture(435, value => searchBox = (SfTextBox)value);
                                            b5.CloseComponent();
                                            b5.AddMarkupContent(436, "\n                                                        ");
                                            b5.OpenComponent<SfButton>(437);
                                            // Both search buttons call searchEntity, so a search
                                            // runs the same way in either layout.
                                            b5.AddComponentParameter(438, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, searchEntity));
                                            b5.AddComponentParameter(439, "CssClass", "mb-1 mt-1 e-flat");
                                            b5.AddComponentParameter(440, "IsPrimary", true);
                                            b5.AddAttribute(441, "ChildContent", (RenderFragment)(b6 =>
                                            {
                                                b6.AddMarkupContent(442, "<i class=\"fa fa-search fa-sm\" aria-hidden=\"true\"></i>");
                                            }));
                                            b5.CloseComponent();
                                        }));
                                        b4.CloseComponent();
                                    }
                                }));
                                b3.CloseComponent();
                            }));
                            b2.CloseComponent();
                            b2.AddMarkupContent(443, "\n\n\n\n\n                            ");

                            // Columns are declared here in their default left-to-right order.
                            b2.OpenComponent<GridColumns>(444);
                            b2.AddAttribute(445, "ChildContent", (RenderFragment)(b3 =>
                            {
                                // This hidden column is the grid's primary key. Persisted
                                // selection and row identity depend on it, so keep it even though
                                // it is never shown.
                                b3.OpenComponent<GridColumn>(446);
                                b3.AddComponentParameter(447, "Field", "ContactID");
                                b3.AddComponentParameter(448, "IsPrimaryKey", true);
                                b3.AddComponentParameter(449, "AutoFit", true);
                                b3.AddComponentParameter(450, "HeaderText", "ID");
                                b3.AddComponentParameter(451, "Visible", false);
                                b3.AddComponentParameter(452, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(453, "\n                                ");

                                b3.OpenComponent<GridColumn>(454);
                                // The checkbox column is fixed at 50px and cannot be resized. With
                                // CheckboxOnly set, it is the only place a click selects a row.
                                b3.AddComponentParameter(455, "Type", ColumnType.CheckBox);
                                b3.AddComponentParameter(456, "TextAlign", TextAlign.Center);
                                b3.AddComponentParameter(457, "AutoFit", false);
                                b3.AddComponentParameter(458, "AllowResizing", false);
                                b3.AddComponentParameter(459, "MinWidth", "50");
                                b3.AddComponentParameter(460, "Width", "50");
                                b3.CloseComponent();
                                b3.AddMarkupContent(461, "\n\n                                ");

                                // This column has no Field. Its template draws one View button per
                                // row, and the button opens that row.
                                b3.OpenComponent<GridColumn>(462);
                                b3.AddComponentParameter(463, "Type", ColumnType.String);
                                b3.AddComponentParameter(464, "AutoFit", true);
                                b3.AddComponentParameter(465, "HeaderText", "Edit Contact");
                                b3.AddComponentParameter(466, "Width", "100");
                                b3.AddComponentParameter(467, "MinWidth", "100");
                                b3.AddAttribute(468, "Template", (RenderFragment<object>)(context => b4 =>
                                {
                                    b4.OpenElement(469, "div");
                                    b4.OpenComponent<SfButton>(470);
                                    b4.AddComponentParameter(471, "CssClass", "e-link");
                                    // isDisQB disables every row's View button at once.
                                    b4.AddComponentParameter(472, "Disabled", isDisQB);
                                    b4.AddComponentParameter(473, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, Down));
                                    // A View click is split across two events: mousedown runs
                                    // Down, and mouseup opens the row through EditClicked. Keep
                                    // both handlers together when changing either one.
                                    b4.AddComponentParameter(474, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => { EditClicked(context as MiniCustomerContactSearch); }));
                                    b4.AddAttribute(475, "ChildContent", (RenderFragment)(b5 =>
                                    {
                                        b5.AddContent(476, "View");
                                    }));
                                    b4.CloseComponent();
                                    b4.CloseElement();
                                }));
                                b3.CloseComponent();
                                b3.AddMarkupContent(477, "\n\n\n\n                                        ");

                                b3.OpenComponent<GridColumn>(478);
                                // Name and Address take their visibility straight from NameColumn
                                // and AddressColumn, without GetRenamedFieldVis. Rename settings
                                // therefore cannot hide them, and their headers stay fixed.
                                b3.AddComponentParameter(479, "Field", "Fullname");
                                b3.AddComponentParameter(480, "AutoFit", true);
                                b3.AddComponentParameter(481, "HeaderText", "Name");
                                b3.AddComponentParameter(482, "Type", ColumnType.String);
                                // Each Uid is its field name plus Column and matches the name of
                                // the page's visibility field. The Phone, Mobile Phone and Email
                                // columns follow the same naming.
                                b3.AddComponentParameter(483, "Uid", "NameColumn");
                                b3.AddComponentParameter(484, "Visible", NameColumn);
                                b3.AddComponentParameter(485, "Width", "300");
                                b3.CloseComponent();
                                b3.AddMarkupContent(486, "\n                                ");

                                b3.OpenComponent<GridColumn>(487);
                                // Address has no AutoFit, so it keeps its 400px width until the
                                // user resizes it.
                                b3.AddComponentParameter(488, "Field", "FullAddress");
                                b3.AddComponentParameter(489, "HeaderText", "Address");
                                b3.AddComponentParameter(490, "Type", ColumnType.String);
                                b3.AddComponentParameter(491, "Uid", "AddressColumn");
                                b3.AddComponentParameter(492, "Visible", AddressColumn);
                                b3.AddComponentParameter(493, "Width", "400");
                                b3.CloseComponent();
                                b3.AddMarkupContent(494, "\n\n\n\n                                ");

                                // This column has no Field, so the grid holds no bound value for
                                // it. The template reads WorkPhone from the row.
                                b3.OpenComponent<GridColumn>(495);
                                // The header text and visibility come from the rename settings
                                // keyed by the field name "WorkPhone". The first argument is the
                                // default label.
                                b3.AddComponentParameter(496, "HeaderText", GetRenamedField("Phone", null, regionalVocab, renameFields, "WorkPhone"));
                                b3.AddComponentParameter(497, "Type", ColumnType.String);
                                b3.AddComponentParameter(498, "Uid", "PhoneColumn");
                                // Visibility combines the page's own PhoneColumn toggle with the
                                // rename settings for the same key.
                                b3.AddComponentParameter(499, "Visible", GetRenamedFieldVis(PhoneColumn, null, renameFields, "WorkPhone"));
                                b3.AddComponentParameter(500, "Width", "95");
                                b3.AddAttribute(501, "Template", (RenderFragment<object>)(context => b4 =>
                                {
                                    MiniCustomerContactSearch contact = context as MiniCustomerContactSearch;
                                    b4.OpenElement(502, "div");
                                    b4.OpenElement(503, "a");
                                    b4.AddAttribute(504, "style", "color: #37b8eb;");
                                    // Example: a WorkPhone of 555 0100 gives the href tel:555 0100
                                    // with that text. A null WorkPhone gives the bare href tel:
                                    // and an empty link.
                                    b4.AddAttribute(505, "href", "tel:" + contact.WorkPhone);
                                    b4.AddContent(506, contact.WorkPhone);
                                    b4.CloseElement();
                                    b4.CloseElement();
                                }));
                                b3.CloseComponent();
                                b3.AddMarkupContent(507, "\n\n\n\n\n\n\n                                ");

                                b3.OpenComponent<GridColumn>(508);
                                // Mobile Phone follows the Phone column: no Field, a template
                                // link, and the rename key MobilePhone.
                                b3.AddComponentParameter(509, "HeaderText", GetRenamedField("Mobile Phone", null, regionalVocab, renameFields, "MobilePhone"));
                                b3.AddComponentParameter(510, "Type", ColumnType.String);
                                b3.AddComponentParameter(511, "Uid", "MobilePhoneColumn");
                                b3.AddComponentParameter(512, "Visible", GetRenamedFieldVis(MobilePhoneColumn, null, renameFields, "MobilePhone"));
                                b3.AddComponentParameter(513, "Width", "95");
                                b3.AddAttribute(514, "Template", (RenderFragment<object>)(context => b4 =>
                                {
                                    MiniCustomerContactSearch contact = context as MiniCustomerContactSearch;
                                    b4.OpenElement(515, "div");
                                    b4.OpenElement(516, "a");
                                    b4.AddAttribute(517, "style", "color: #37b8eb;");
                                    b4.AddAttribute(518, "href", "tel:" + contact.MobilePhone);
                                    b4.AddContent(519, contact.MobilePhone);
                                    b4.CloseElement();
                                    b4.CloseElement();
                                }));
                                b3.CloseComponent();
                                b3.AddMarkupContent(520, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(521);
                                // Email has no Field either. The template builds a mailto link
                                // from WorkEmail, so a null email gives mailto: with empty text.
                                b3.AddComponentParameter(522, "HeaderText", GetRenamedField("Email", null, regionalVocab, renameFields, "WorkEmail"));
                                b3.AddComponentParameter(523, "Type", ColumnType.String);
                                b3.AddComponentParameter(524, "Uid", "EmailColumn");
                                b3.AddComponentParameter(525, "Visible", GetRenamedFieldVis(EmailColumn, null, renameFields, "WorkEmail"));
                                b3.AddComponentParameter(526, "Width", "150");
                                b3.AddAttribute(527, "Template", (RenderFragment<object>)(context => b4 =>
                                {
                                    MiniCustomerContactSearch contact = context as MiniCustomerContactSearch;
                                    b4.OpenElement(528, "div");
                                    b4.OpenElement(529, "a");
                                    b4.AddAttribute(530, "style", "color: #37b8eb;");
                                    b4.AddAttribute(531, "href", "mailto:" + contact.WorkEmail);
                                    b4.AddContent(532, contact.WorkEmail);
                                    b4.CloseElement();
                                    b4.CloseElement();
                                }));
                                b3.CloseComponent();
                                b3.AddMarkupContent(533, "\n\n\n\n\n\n\n\n\n                                ");

                                b3.OpenComponent<GridColumn>(534);
                                // DateAdded is bound by Field and typed DateTime, so the grid
                                // formats the value itself. Its toggle is DateAddedColumn and its
                                // rename key is DateAdded.
                                b3.AddComponentParameter(535, "Field", "DateAdded");
                                b3.AddComponentParameter(536, "AutoFit", true);
                                b3.AddComponentParameter(537, "Type", ColumnType.DateTime);
                                b3.AddComponentParameter(538, "Uid", "DateAddedColumn");
                                b3.AddComponentParameter(539, "Visible", GetRenamedFieldVis(DateAddedColumn, null, renameFields, "DateAdded"));
                                b3.AddComponentParameter(540, "HeaderText", GetRenamedField("Date Created", null, regionalVocab, renameFields, "DateAdded"));
                                b3.AddComponentParameter(541, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(542, "\n\n\n                                ");

                                b3.OpenComponent<GridColumn>(543);
                                // From here on, each column binds a Field and passes the same name
                                // as its rename key. The Uid and the visibility field are that
                                // name plus Column.
                                b3.AddComponentParameter(544, "Field", "City");
                                b3.AddComponentParameter(545, "Type", ColumnType.String);
                                b3.AddComponentParameter(546, "Uid", "CityColumn");
                                b3.AddComponentParameter(547, "Visible", GetRenamedFieldVis(CityColumn, null, renameFields, "City"));
                                b3.AddComponentParameter(548, "HeaderText", GetRenamedField("City", null, regionalVocab, renameFields, "City"));
                                b3.AddComponentParameter(549, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(550, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(551);
                                b3.AddComponentParameter(552, "Field", "State");
                                b3.AddComponentParameter(553, "Type", ColumnType.String);
                                b3.AddComponentParameter(554, "Uid", "StateColumn");
                                b3.AddComponentParameter(555, "Visible", GetRenamedFieldVis(StateColumn, null, renameFields, "State"));
                                // The braced label is passed to GetRenamedField unchanged,
                                // together with regionalVocab.
                                b3.AddComponentParameter(556, "HeaderText", GetRenamedField("{County}", null, regionalVocab, renameFields, "State"));
                                b3.AddComponentParameter(557, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(558, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(559);
                                b3.AddComponentParameter(560, "Field", "ZipCode");
                                b3.AddComponentParameter(561, "AutoFit", true);
                                b3.AddComponentParameter(562, "Type", ColumnType.String);
                                b3.AddComponentParameter(563, "Uid", "ZipCodeColumn");
                                b3.AddComponentParameter(564, "Visible", GetRenamedFieldVis(ZipCodeColumn, null, renameFields, "ZipCode"));
                                // {PostCode} is passed as the default label in the same way as
                                // {County}. The rename key is ZipCode.
                                b3.AddComponentParameter(565, "HeaderText", GetRenamedField("{PostCode}", null, regionalVocab, renameFields, "ZipCode"));
                                b3.AddComponentParameter(566, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(567, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(568);
                                b3.AddComponentParameter(569, "Field", "Country");
                                b3.AddComponentParameter(570, "Type", ColumnType.String);
                                b3.AddComponentParameter(571, "Uid", "CountryColumn");
                                b3.AddComponentParameter(572, "Visible", GetRenamedFieldVis(CountryColumn, null, renameFields, "Country"));
                                b3.AddComponentParameter(573, "HeaderText", GetRenamedField("Country", null, regionalVocab, renameFields, "Country"));
                                b3.AddComponentParameter(574, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(575, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(576);
                                b3.AddComponentParameter(577, "Field", "WorkFax");
                                b3.AddComponentParameter(578, "Type", ColumnType.String);
                                b3.AddComponentParameter(579, "Uid", "WorkFaxColumn");
                                b3.AddComponentParameter(580, "Visible", GetRenamedFieldVis(WorkFaxColumn, null, renameFields, "WorkFax"));
                                b3.AddComponentParameter(581, "HeaderText", GetRenamedField("Work Fax", null, regionalVocab, renameFields, "WorkFax"));
                                b3.AddComponentParameter(582, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(583, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(584);
                                // Spare1 to Spare6 are plain string fields. Their default labels,
                                // Spare 1 to Spare 6, show unless the rename settings supply
                                // another header for the key.
                                b3.AddComponentParameter(585, "Field", "Spare1");
                                b3.AddComponentParameter(586, "Type", ColumnType.String);
                                b3.AddComponentParameter(587, "Uid", "Spare1Column");
                                b3.AddComponentParameter(588, "Visible", GetRenamedFieldVis(Spare1Column, null, renameFields, "Spare1"));
                                b3.AddComponentParameter(589, "HeaderText", GetRenamedField("Spare 1", null, regionalVocab, renameFields, "Spare1"));
                                b3.AddComponentParameter(590, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(591, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(592);
                                b3.AddComponentParameter(593, "Field", "Spare2");
                                b3.AddComponentParameter(594, "Type", ColumnType.String);
                                b3.AddComponentParameter(595, "Uid", "Spare2Column");
                                b3.AddComponentParameter(596, "Visible", GetRenamedFieldVis(Spare2Column, null, renameFields, "Spare2"));
                                b3.AddComponentParameter(597, "HeaderText", GetRenamedField("Spare 2", null, regionalVocab, renameFields, "Spare2"));
                                b3.AddComponentParameter(598, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(599, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(600);
                                b3.AddComponentParameter(601, "Field", "Spare3");
                                b3.AddComponentParameter(602, "Type", ColumnType.String);
                                b3.AddComponentParameter(603, "Uid", "Spare3Column");
                                b3.AddComponentParameter(604, "Visible", GetRenamedFieldVis(Spare3Column, null, renameFields, "Spare3"));
                                b3.AddComponentParameter(605, "HeaderText", GetRenamedField("Spare 3", null, regionalVocab, renameFields, "Spare3"));
                                b3.AddComponentParameter(606, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(607, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(608);
                                b3.AddComponentParameter(609, "Field", "Spare4");
                                b3.AddComponentParameter(610, "Type", ColumnType.String);
                                b3.AddComponentParameter(611, "Uid", "Spare4Column");
                                b3.AddComponentParameter(612, "Visible", GetRenamedFieldVis(Spare4Column, null, renameFields, "Spare4"));
                                b3.AddComponentParameter(613, "HeaderText", GetRenamedField("Spare 4", null, regionalVocab, renameFields, "Spare4"));
                                b3.AddComponentParameter(614, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(615, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(616);
                                b3.AddComponentParameter(617, "Field", "Spare5");
                                b3.AddComponentParameter(618, "Type", ColumnType.String);
                                b3.AddComponentParameter(619, "Uid", "Spare5Column");
                                b3.AddComponentParameter(620, "Visible", GetRenamedFieldVis(Spare5Column, null, renameFields, "Spare5"));
                                b3.AddComponentParameter(621, "HeaderText", GetRenamedField("Spare 5", null, regionalVocab, renameFields, "Spare5"));
                                b3.AddComponentParameter(622, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(623, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(624);
                                b3.AddComponentParameter(625, "Field", "Spare6");
                                b3.AddComponentParameter(626, "Type", ColumnType.String);
                                b3.AddComponentParameter(627, "Uid", "Spare6Column");
                                b3.AddComponentParameter(628, "Visible", GetRenamedFieldVis(Spare6Column, null, renameFields, "Spare6"));
                                b3.AddComponentParameter(629, "HeaderText", GetRenamedField("Spare 6", null, regionalVocab, renameFields, "Spare6"));
                                b3.AddComponentParameter(630, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(631, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(632);
                                // LastupdatedBy keeps the field's own casing in Field, Uid,
                                // visibility field and rename key alike.
                                b3.AddComponentParameter(633, "Field", "LastupdatedBy");
                                b3.AddComponentParameter(634, "Type", ColumnType.String);
                                b3.AddComponentParameter(635, "Uid", "LastupdatedByColumn");
                                b3.AddComponentParameter(636, "Visible", GetRenamedFieldVis(LastupdatedByColumn, null, renameFields, "LastupdatedBy"));
                                b3.AddComponentParameter(637, "HeaderText", GetRenamedField("Last Updated By", null, regionalVocab, renameFields, "LastupdatedBy"));
                                b3.AddComponentParameter(638, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(639, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(640);
                                b3.AddComponentParameter(641, "Field", "CreatedBy");
                                b3.AddComponentParameter(642, "Type", ColumnType.String);
                                b3.AddComponentParameter(643, "Uid", "CreatedByColumn");
                                b3.AddComponentParameter(644, "Visible", GetRenamedFieldVis(CreatedByColumn, null, renameFields, "CreatedBy"));
                                b3.AddComponentParameter(645, "HeaderText", GetRenamedField("Created By", null, regionalVocab, renameFields, "CreatedBy"));
                                b3.AddComponentParameter(646, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(647, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(648);
                                b3.AddComponentParameter(649, "Field", "LastUpdated");
                                // LastUpdated is typed DateTime, unlike the SpareDate columns
                                // below, which are typed Date.
                                b3.AddComponentParameter(650, "Type", ColumnType.DateTime);
                                b3.AddComponentParameter(651, "Uid", "LastUpdatedColumn");
                                b3.AddComponentParameter(652, "Visible", GetRenamedFieldVis(LastUpdatedColumn, null, renameFields, "LastUpdated"));
                                b3.AddComponentParameter(653, "HeaderText", GetRenamedField("Last Updated", null, regionalVocab, renameFields, "LastUpdated"));
                                b3.AddComponentParameter(654, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(655, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(656);
                                b3.AddComponentParameter(657, "Field", "SpareDate1");
                                // SpareDate1 and SpareDate2 are typed Date, so the grid treats
                                // their values as calendar dates.
                                b3.AddComponentParameter(658, "Type", ColumnType.Date);
                                b3.AddComponentParameter(659, "Uid", "SpareDate1Column");
                                b3.AddComponentParameter(660, "Visible", GetRenamedFieldVis(SpareDate1Column, null, renameFields, "SpareDate1"));
                                b3.AddComponentParameter(661, "HeaderText", GetRenamedField("Spare Date1", null, regionalVocab, renameFields, "SpareDate1"));
                                b3.AddComponentParameter(662, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(663, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(664);
                                b3.AddComponentParameter(665, "Field", "SpareDate2");
                                b3.AddComponentParameter(666, "Type", ColumnType.Date);
                                b3.AddComponentParameter(667, "Uid", "SpareDate2Column");
                                b3.AddComponentParameter(668, "Visible", GetRenamedFieldVis(SpareDate2Column, null, renameFields, "SpareDate2"));
                                b3.AddComponentParameter(669, "HeaderText", GetRenamedField("Spare Date2", null, regionalVocab, renameFields, "SpareDate2"));
                                b3.AddComponentParameter(670, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(671, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(672);
                                b3.AddComponentParameter(673, "Field", "SpareDatetime1");
                                // The SpareDatetime columns are declared with ColumnType.Date,
                                // while the SpareTime columns below use ColumnType.DateTime.
                                b3.AddComponentParameter(674, "Type", ColumnType.Date);
                                b3.AddComponentParameter(675, "Uid", "SpareDatetime1Column");
                                b3.AddComponentParameter(676, "Visible", GetRenamedFieldVis(SpareDatetime1Column, null, renameFields, "SpareDatetime1"));
                                b3.AddComponentParameter(677, "HeaderText", GetRenamedField("Spare Datetime1", null, regionalVocab, renameFields, "SpareDatetime1"));
                                b3.AddComponentParameter(678, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(679, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(680);
                                b3.AddComponentParameter(681, "Field", "SpareDatetime2");
                                b3.AddComponentParameter(682, "Type", ColumnType.Date);
                                b3.AddComponentParameter(683, "Uid", "SpareDatetime2Column");
                                b3.AddComponentParameter(684, "Visible", GetRenamedFieldVis(SpareDatetime2Column, null, renameFields, "SpareDatetime2"));
                                b3.AddComponentParameter(685, "HeaderText", GetRenamedField("Spare Datetime2", null, regionalVocab, renameFields, "SpareDatetime2"));
                                b3.AddComponentParameter(686, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(687, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(688);
                                b3.AddComponentParameter(689, "Field", "SpareTime1");
                                b3.AddComponentParameter(690, "Type", ColumnType.DateTime);
                                b3.AddComponentParameter(691, "Uid", "SpareTime1Column");
                                b3.AddComponentParameter(692, "Visible", GetRenamedFieldVis(SpareTime1Column, null, renameFields, "SpareTime1"));
                                b3.AddComponentParameter(693, "HeaderText", GetRenamedField("Spare Time1", null, regionalVocab, renameFields, "SpareTime1"));
                                b3.AddComponentParameter(694, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(695, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(696);
                                b3.AddComponentParameter(697, "Field", "SpareTime2");
                                b3.AddComponentParameter(698, "Type", ColumnType.DateTime);
                                b3.AddComponentParameter(699, "Uid", "SpareTime2Column");
                                b3.AddComponentParameter(700, "Visible", GetRenamedFieldVis(SpareTime2Column, null, renameFields, "SpareTime2"));
                                b3.AddComponentParameter(701, "HeaderText", GetRenamedField("Spare Time2", null, regionalVocab, renameFields, "SpareTime2"));
                                b3.AddComponentParameter(702, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(703, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(704);
                                b3.AddComponentParameter(705, "Field", "SpareNum1");
                                b3.AddComponentParameter(706, "Type", ColumnType.Number);
                                b3.AddComponentParameter(707, "Uid", "SpareNum1Column");
                                b3.AddComponentParameter(708, "Visible", GetRenamedFieldVis(SpareNum1Column, null, renameFields, "SpareNum1"));
                                b3.AddComponentParameter(709, "HeaderText", GetRenamedField("Spare Num1", null, regionalVocab, renameFields, "SpareNum1"));
                                b3.AddComponentParameter(710, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(711, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(712);
                                b3.AddComponentParameter(713, "Field", "SpareNum2");
                                b3.AddComponentParameter(714, "Type", ColumnType.Number);
                                b3.AddComponentParameter(715, "Uid", "SpareNum2Column");
                                b3.AddComponentParameter(716, "Visible", GetRenamedFieldVis(SpareNum2Column, null, renameFields, "SpareNum2"));
                                b3.AddComponentParameter(717, "HeaderText", GetRenamedField("Spare Num2", null, regionalVocab, renameFields, "SpareNum2"));
                                b3.AddComponentParameter(718, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(719, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(720);
                                b3.AddComponentParameter(721, "Field", "SpareNum3");
                                b3.AddComponentParameter(722, "Type", ColumnType.Number);
                                b3.AddComponentParameter(723, "Uid", "SpareNum3Column");
                                b3.AddComponentParameter(724, "Visible", GetRenamedFieldVis(SpareNum3Column, null, renameFields, "SpareNum3"));
                                b3.AddComponentParameter(725, "HeaderText", GetRenamedField("Spare Num3", null, regionalVocab, renameFields, "SpareNum3"));
                                b3.AddComponentParameter(726, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(727, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(728);
                                b3.AddComponentParameter(729, "Field", "SpareNum4");
                                b3.AddComponentParameter(730, "Type", ColumnType.Number);
                                b3.AddComponentParameter(731, "Uid", "SpareNum4Column");
                                b3.AddComponentParameter(732, "Visible", GetRenamedFieldVis(SpareNum4Column, null, renameFields, "SpareNum4"));
                                b3.AddComponentParameter(733, "HeaderText", GetRenamedField("Spare Num4", null, regionalVocab, renameFields, "SpareNum4"));
                                b3.AddComponentParameter(734, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(735, "\n\n\n                                ");

                                b3.OpenComponent<GridColumn>(736);
                                b3.AddComponentParameter(737, "Field", "SpareBool1");
                                b3.AddComponentParameter(738, "Type", ColumnType.Boolean);
                                b3.AddComponentParameter(739, "Uid", "SpareBool1Column");
                                b3.AddComponentParameter(740, "Visible", GetRenamedFieldVis(SpareBool1Column, null, renameFields, "SpareBool1"));
                                b3.AddComponentParameter(741, "HeaderText", GetRenamedField("Spare Bool1", null, regionalVocab, renameFields, "SpareBool1"));
                                b3.AddComponentParameter(742, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(743, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(744);
                                b3.AddComponentParameter(745, "Field", "SpareBool2");
                                b3.AddComponentParameter(746, "Type", ColumnType.Boolean);
                                b3.AddComponentParameter(747, "Uid", "SpareBool2Column");
                                b3.AddComponentParameter(748, "Visible", GetRenamedFieldVis(SpareBool2Column, null, renameFields, "SpareBool2"));
                                b3.AddComponentParameter(749, "HeaderText", GetRenamedField("Spare Bool2", null, regionalVocab, renameFields, "SpareBool2"));
                                b3.AddComponentParameter(750, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(751, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(752);
                                b3.AddComponentParameter(753, "Field", "SpareBool3");
                                b3.AddComponentParameter(754, "Type", ColumnType.Boolean);
                                b3.AddComponentParameter(755, "Uid", "SpareBool3Column");
                                b3.AddComponentParameter(756, "Visible", GetRenamedFieldVis(SpareBool3Column, null, renameFields, "SpareBool3"));
                                b3.AddComponentParameter(757, "HeaderText", GetRenamedField("Spare Bool3", null, regionalVocab, renameFields, "SpareBool3"));
                                b3.AddComponentParameter(758, "Width", "95");
                                b3.CloseComponent();
                                b3.AddMarkupContent(759, "\n\n                                ");

                                b3.OpenComponent<GridColumn>(760);
                                b3.AddComponentParameter(761, "Field", "SpareBool4");
                                b3.AddComponentParameter(762, "Type", ColumnType.Boolean);
                                b3.AddComponentParameter(763, "Uid", "SpareBool4Column");
                                b3.AddComponentParameter(764, "Visible", GetRenamedFieldVis(SpareBool4Column, null, renameFields, "SpareBool4"));
                                b3.AddComponentParameter(765, "HeaderText", GetRenamedField("Spare Bool4", null, regionalVocab, renameFields, "SpareBool4"));
                                b3.AddComponentParameter(766, "Width", "95");
                                b3.CloseComponent();

                                // Inside the wide branch isMobile is already false, so these four
                                // dropdown columns always render with the grid.
                                if (!isMobile)
                                {
                                    b3.OpenComponent<GridColumn>(767);
                                    // The column is bound to SpareDropDown1 while the cell shows
                                    // SpareDropDown1v. Anything that reads the bound field rather
                                    // than the template sees the stored value, not the displayed
                                    // text.
                                    b3.AddComponentParameter(768, "Field", "SpareDropDown1");
                                    b3.AddComponentParameter(769, "Type", ColumnType.String);
                                    b3.AddComponentParameter(770, "Uid", "SpareDropDown1Column");
                                    b3.AddComponentParameter(771, "Visible", GetRenamedFieldVis(SpareDropDown1Column, null, renameFields, "SpareDropDown1"));
                                    b3.AddComponentParameter(772, "HeaderText", GetRenamedField("Spare DropDown1", null, regionalVocab, renameFields, "SpareDropDown1"));
                                    b3.AddComponentParameter(773, "Width", "95");
                                    b3.AddAttribute(774, "Template", (RenderFragment<object>)(context => b4 =>
                                    {
                                        MiniCustomerContactSearch contact = context as MiniCustomerContactSearch;
                                        b4.OpenElement(775, "div");
                                        // The displayed text falls back to an empty string, so a
                                        // missing value renders as a blank cell.
                                        b4.AddContent(776, contact.SpareDropDown1v != null ? contact.SpareDropDown1v : "");
                                        b4.CloseElement();
                                    }));
                                    b3.CloseComponent();

                                    b3.OpenComponent<GridColumn>(777);
                                    b3.AddComponentParameter(778, "Field", "SpareDropDown2");
                                    b3.AddComponentParameter(779, "Type", ColumnType.String);
                                    b3.AddComponentParameter(780, "Uid", "SpareDropDown2Column");
                                    b3.AddComponentParameter(781, "Visible", GetRenamedFieldVis(SpareDropDown2Column, null, renameFields, "SpareDropDown2"));
                                    b3.AddComponentParameter(782, "HeaderText", GetRenamedField("Spare DropDown2", null, regionalVocab, renameFields, "SpareDropDown2"));
                                    b3.AddComponentParameter(783, "Width", "95");
                                    b3.AddAttribute(784, "Template", (RenderFragment<object>)(context => b4 =>
                                    {
                                        MiniCustomerContactSearch contact = context as MiniCustomerContactSearch;
                                        b4.OpenElement(785, "div");
                                        b4.AddContent(786, contact.SpareDropDown2v != null ? contact.SpareDropDown2v : "");
                                        b4.CloseElement();
                                    }));
                                    b3.CloseComponent();

                                    b3.OpenComponent<GridColumn>(787);
                                    b3.AddComponentParameter(788, "Field", "SpareDropDown3");
                                    b3.AddComponentParameter(789, "Type", ColumnType.String);
                                    b3.AddComponentParameter(790, "Uid", "SpareDropDown3Column");
                                    b3.AddComponentParameter(791, "Visible", GetRenamedFieldVis(SpareDropDown3Column, null, renameFields, "SpareDropDown3"));
                                    b3.AddComponentParameter(792, "HeaderText", GetRenamedField("Spare DropDown3", null, regionalVocab, renameFields, "SpareDropDown3"));
                                    b3.AddComponentParameter(793, "Width", "95");
                                    b3.AddAttribute(794, "Template", (RenderFragment<object>)(context => b4 =>
                                    {
                                        MiniCustomerContactSearch contact = context as MiniCustomerContactSearch;
                                        b4.OpenElement(795, "div");
                                        b4.AddContent(796, contact.SpareDropDown3v != null ? contact.SpareDropDown3v : "");
                                        b4.CloseElement();
                                    }));
                                    b3.CloseComponent();

                                    b3.OpenComponent<GridColumn>(797);
                                    b3.AddComponentParameter(798, "Field", "SpareDropDown4");
                                    b3.AddComponentParameter(799, "Type", ColumnType.String);
                                    b3.AddComponentParameter(800, "Uid", "SpareDropDown4Column");
                                    b3.AddComponentParameter(801, "Visible", GetRenamedFieldVis(SpareDropDown4Column, null, renameFields, "SpareDropDown4"));
                                    b3.AddComponentParameter(802, "HeaderText", GetRenamedField("Spare DropDown4", null, regionalVocab, renameFields, "SpareDropDown4"));
                                    b3.AddComponentParameter(803, "Width", "95");
                                    b3.AddAttribute(804, "Template", (RenderFragment<object>)(context => b4 =>
                                    {
                                        MiniCustomerContactSearch contact = context as MiniCustomerContactSearch;
                                        b4.OpenElement(805, "div");
                                        b4.AddContent(806, contact.SpareDropDown4v != null ? contact.SpareDropDown4v : "");
                                        b4.CloseElement();
                                    }));
                                    b3.CloseComponent();
                                }
                            }));
                            b2.CloseComponent();
                        }));
                        // mainDataGrid is captured only in the wide layout. In the list layout it
                        // is not assigned, and gridList is used instead.
                        builder.AddComponentReferenceCapture(807, value => mainDataGrid = (SfGrid<MiniCustomerContactSearch>)value);
                        builder.CloseComponent();
                    }
                    else
                    {
                        // The list box is used on a mobile runtime or a window of 767px or less,
                        // and shows a compact card per contact.
                        builder.OpenComponent<SfListBox<string[], MiniCustomerContactSearch>>(808);
                        builder.AddComponentParameter(809, "AllowDragAndDrop", false);
                        // The list shows the same GridData the grid would, one card per contact.
                        builder.AddComponentParameter(810, "DataSource", GridData);
                        // Filtering, sorting and drag-and-drop are all off, so items appear in
                        // GridData order.
                        builder.AddComponentParameter(811, "AllowFiltering", false);
                        builder.AddComponentParameter(812, "CssClass", "e-list-template");
                        builder.AddComponentParameter(813, "SortOrder", SortOrder.None);
                        builder.AddComponentParameter(814, "Height", "100%");
                        builder.AddAttribute(815, "ChildContent", (RenderFragment)(b2 =>
                        {
                            b2.OpenComponent<ListBoxEvents<string[], MiniCustomerContactSearch>>(816);
                            // Both list handlers ignore their event arguments.
                            b2.AddComponentParameter(817, "Created", EventCallback.Factory.Create<object>(this, () => { listBoxCreated(); }));
                            b2.AddComponentParameter(818, "OnItemRender", EventCallback.Factory.Create<BeforeItemRenderEventArgs<MiniCustomerContactSearch>>(this, () => { listBoxRender(); }));
                            b2.CloseComponent();
                            b2.AddMarkupContent(819, "\n                                            ");
                            b2.OpenComponent<ListBoxFieldSettings>(820);
                            // Text and Value are both ContactID because the item template draws
                            // all visible content itself.
                            b2.AddComponentParameter(821, "Text", "ContactID");
                            b2.AddComponentParameter(822, "Value", "ContactID");
                            b2.CloseComponent();
                            b2.AddMarkupContent(823, "\n                                            ");
                            b2.OpenComponent<ListBoxTemplates<MiniCustomerContactSearch>>(824);
                            b2.AddAttribute(825, "NoRecordsTemplate", (RenderFragment)(b3 =>
                            {
                                // Same three-way rule as the grid's empty template, except this
                                // one does not wait for hasRendered.
                                if (QuickViewVal != null)
                                {
                                    if (QuickViewVal != "0")
                                    {
                                        // The list's plain message is centred with a top margin.
                                        // The fallthrough message at the end stays left-aligned,
                                        // like the grid's.
                                        b3.AddMarkupContent(826, "<div id=\"nodata\" style=\"text-align: center; font-size: medium;\" class=\"mb-3 mt-4\">No records returned</div>");
                                        return;
                                    }
                                    if (GridData != null && CCg == 0)
                                    {
                                        b3.OpenElement(827, "div");
                                        b3.AddAttribute(828, "class", "mt-4");
                                        b3.AddAttribute<MouseEventArgs>(829, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, newEntity));
                                        b3.AddAttribute(830, "style", "text-align:center");
                                        b3.AddMarkupContent(831, "<i class=\"fa-regular fa-comment-arrow-up mb-2\" style=\"font-size: xxx-large; color: white;\"></i>\n                                                            ");
                                        // The list prompt uses an h1 where the grid prompt uses an
                                        // h2, and it colours its caption white.
                                        b3.AddMarkupContent(832, "<div id=\"nodata\"><h1 style=\"color:white;text-align: center;\">Keep in contact!</h1></div>\n                                                            ");
                                        b3.AddMarkupContent(833, "<div id=\"nodata\" style=\"color:white;text-align: center;font-size: medium;\" class=\"mb-3\">Create and manage all your contacts.</div>\n                                                            ");
                                        b3.OpenComponent<SfButton>(834);
                                        b3.AddComponentParameter(835, "ID", "NewEstLi");
                                        b3.AddComponentParameter(836, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, newEntity));
                                        b3.AddComponentParameter(837, "Disabled", newDisabled);
                                        b3.AddComponentParameter(838, "Content", "Create Contact");
                                        b3.AddComponentParameter(839, "CssClass", "e-success e-large mr-2");
                                        b3.AddComponentParameter(840, "IsPrimary", true);
                                        // This is the same NewEstLi button and the same newButton
                                        // capture as the grid prompt. Only one layout exists at a
                                        // time.
                                        b3.AddComponentReferenceCapture(841, value => newButton = (SfButton)value);
                                        b3.CloseComponent();
                                        b3.CloseElement();
                                        return;
                                    }
                                    b3.AddMarkupContent(842, "<div id=\"nodata\" style=\"text-align: left; font-size: medium;\" class=\"mb-3\">No records returned</div>");
                                }
                            }));
                            // The item template receives each contact as quotedata and draws a
                            // card: a name heading, then the phone and email links.
                            b2.AddAttribute(843, "ItemTemplate", (RenderFragment<MiniCustomerContactSearch>)(quotedata => b3 =>
                            {
                                b3.OpenElement(844, "div");
                                b3.AddAttribute(845, "class", "e-list-wrapper e-list-multi-line");
                                // DownL is the list's own mousedown handler, separate from the
                                // grid's Down.
                                b3.AddAttribute<MouseEventArgs>(846, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, DownL));
                                // The list uses the same split as the grid's View button, with
                                // DownL on mousedown and EditClicked on mouseup, so that logic
                                // runs before the item opens.
                                b3.AddAttribute<MouseEventArgs>(847, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, () => { EditClicked(quotedata); }));
                                b3.OpenElement(848, "div");
                                b3.AddAttribute(849, "class", "row");
                                b3.OpenElement(850, "div");
                                b3.AddAttribute(851, "class", "col");
                                b3.OpenElement(852, "span");
                                b3.AddAttribute(853, "class", "e-list-item-header");
                                // A null Fullname shows the fixed placeholder heading instead of
                                // an empty heading.
                                if (quotedata.Fullname != null)
                                {
                                    b3.OpenElement(854, "h5");
                                    b3.AddAttribute(855, "style", "color: #37b8eb");
                                    b3.AddContent(856, quotedata.Fullname.ToString());
                                    b3.CloseElement();
                                }
                                else
                                {
                                    b3.AddMarkupContent(857, "<h5 style=\"color: #37b8eb\">No contact selected</h5>");
                                }
                                b3.CloseElement();
                                // The phone and email links render only when their value is
                                // non-null. The line break is always emitted, so card height stays
                                // the same.
                                if (quotedata.DefPhone != null)
                                {
                                    b3.OpenElement(858, "span");
                                    b3.OpenElement(859, "a");
                                    b3.AddAttribute(860, "style", "color: white;");
                                    // The card uses DefPhone, while the grid shows WorkPhone and
                                    // MobilePhone as separate columns.
                                    b3.AddAttribute(861, "href", "tel:" + quotedata.DefPhone);
                                    b3.AddContent(862, quotedata.DefPhone);
                                    b3.CloseElement();
                                    b3.CloseElement();
                                }
                                b3.AddMarkupContent(863, "<br>");
                                if (quotedata.WorkEmail != null)
                                {
                                    b3.OpenElement(864, "span");
                                    b3.OpenElement(865, "a");
                                    b3.AddAttribute(866, "style", "color: white;");
                                    b3.AddAttribute(867, "href", "mailto:" + quotedata.WorkEmail);
                                    b3.AddContent(868, quotedata.WorkEmail);
                                    b3.CloseElement();
                                    b3.CloseElement();
                                }
                                b3.CloseElement();
                                b3.CloseElement();
                                b3.CloseElement();
                            }));
                            b2.CloseComponent();
                        }));
                        // gridList is captured only in the list layout, and mainDataGrid only in
                        // the grid layout. Code that uses either one must know which layout is
                        // current.
                        builder.AddComponentReferenceCapture(869, value => gridList = (SfListBox<string[], MiniCustomerContactSearch>)value);
                        builder.CloseComponent();
                    }
                }
                builder.CloseElement();

                // Bottom pager for the wide layout. It mirrors the top pager, so a change to one
                // should be repeated in the other.
                if (!isMobile && windowWidth > 767)
                {
                    // The bottom pager uses sequences 870 to 927 and adds whitespace frames
                    // between its buttons. Its visible controls and handlers match the top
                    // pager's.
                    builder.OpenElement(870, "div");
                    builder.AddAttribute(871, "style", "margin-top: 10px; width: 98vw;");
                    builder.AddAttribute(872, "class", "row");
                    builder.OpenElement(873, "div");
                    builder.AddAttribute(874, "class", "col text-right " + (menuState ? "pageGapOpen" : "pageGapClosed"));
                    builder.AddAttribute(875, "style", "min-width:300px;");
                    if (noPages > 1)
                    {
                        builder.OpenElement(876, "div");
                        builder.AddAttribute(877, "class", "pager-display mb-2");
                        if (currentPage == 1)
                        {
                            builder.OpenComponent<SfButton>(878);
                            builder.AddComponentParameter(879, "Disabled", butdis);
                            builder.AddComponentParameter(880, "CssClass", "e-round e-flat");
                            builder.AddComponentParameter(881, "IconCss", "fas fa-chevron-double-left custIconSize");
                            builder.CloseComponent();
                            builder.AddMarkupContent(882, "\n                                            ");
                            builder.OpenComponent<SfButton>(883);
                            builder.AddComponentParameter(884, "Disabled", butdis);
                            builder.AddComponentParameter(885, "CssClass", "e-round e-flat");
                            builder.AddComponentParameter(886, "IconCss", "fas fa-chevron-left custIconSize");
                            builder.CloseComponent();
                        }
                        else
                        {
                            builder.OpenComponent<SfButton>(887);
                            builder.AddComponentParameter(888, "Disabled", butdis);
                            builder.AddComponentParameter(889, "IsPrimary", true);
                            builder.AddComponentParameter(890, "CssClass", "e-round e-flat");
                            builder.AddComponentParameter(891, "IconCss", "fas fa-chevron-double-left custIconSize");
                            builder.AddComponentParameter(892, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, MoveFirst));
                            builder.CloseComponent();
                            builder.AddMarkupContent(893, "\n                                            ");
                            builder.OpenComponent<SfButton>(894);
                            builder.AddComponentParameter(895, "Disabled", butdis);
                            builder.AddComponentParameter(896, "IsPrimary", true);
                            builder.AddComponentParameter(897, "CssClass", "e-round e-outline");
                            builder.AddComponentParameter(898, "IconCss", "fas fa-chevron-left custIconSize");
                            builder.AddComponentParameter(899, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, MoveBack));
                            builder.CloseComponent();
                        }
                        // The style attribute comes before class here, the reverse of the top
                        // pager. Attribute order does not change the output.
                        builder.OpenElement(900, "span");
                        builder.AddAttribute(901, "style", "color:black");
                        builder.AddAttribute(902, "class", "ml-2 mr-2");
                        builder.AddContent(903, currentPage);
                        builder.AddContent(904, " of ");
                        builder.AddContent(905, noPages);
                        builder.CloseElement();
                        if (currentPage < noPages)
                        {
                            builder.OpenComponent<SfButton>(906);
                            builder.AddComponentParameter(907, "Disabled", butdis);
                            builder.AddComponentParameter(908, "IsPrimary", true);
                            builder.AddComponentParameter(909, "CssClass", "e-round e-outline");
                            builder.AddComponentParameter(910, "IconCss", "fas fa-chevron-right custIconSize");
                            builder.AddComponentParameter(911, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, MoveNext));
                            builder.CloseComponent();
                            builder.AddMarkupContent(912, "\n                                            ");
                            builder.OpenComponent<SfButton>(913);
                            builder.AddComponentParameter(914, "Disabled", butdis);
                            builder.AddComponentParameter(915, "IsPrimary", true);
                            builder.AddComponentParameter(916, "CssClass", "e-round e-flat");
                            builder.AddComponentParameter(917, "IconCss", "fas fa-chevron-double-right custIconSize");
                            builder.AddComponentParameter(918, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, MoveLast));
                            builder.CloseComponent();
                        }
                        else
                        {
                            builder.OpenComponent<SfButton>(919);
                            builder.AddComponentParameter(920, "Disabled", butdis);
                            builder.AddComponentParameter(921, "CssClass", "e-round e-outline");
                            builder.AddComponentParameter(922, "IconCss", "fas fa-chevron-right custIconSize");
                            builder.CloseComponent();
                            builder.AddMarkupContent(923, "\n                                            ");
                            builder.OpenComponent<SfButton>(924);
                            builder.AddComponentParameter(925, "Disabled", butdis);
                            builder.AddComponentParameter(926, "CssClass", "e-round e-flat");
                            builder.AddComponentParameter(927, "IconCss", "fas fa-chevron-double-right custIconSize");
                            builder.CloseComponent();
                        }
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }
                // These four closes pair with the wrapper divs opened at the start of the loaded
                // branch: the 100vh box, screenwidth, content-wrapper and the inner full-height
                // div.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // The page-wide style block sets body overflow-y to hidden, so scrolling happens
            // inside the grid or list, whose height is calc(100% - 220px) above 767px and
            // calc(100% - 190px) at 767px or below.
            builder.AddMarkupContent(928, "<style>\n\n        .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-label {\n            color: white !important;\n        }\n\n        .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-material {\n            color: white !important;\n        }\n\n            .e-spinner-pane.e-customClass .e-spinner-inner .e-spin-material .e-spin-label {\n                color: white !important;\n            }\n\n    #QuickView2 {\n        color: #212529 !important;\n    }\n\n    #QuickView {\n        color: white !important;\n    }\n\n        #menuF > .e-dropdown-btn.e-btn {\n            background: transparent;\n        }\n\n        body {\n            overflow-y: hidden;\n        }\n\n        .col-md {\n            padding-left: 2px;\n            padding-left: 17px;\n        }\n\n\n    .e-fontover {\n        font-family: 'Font Awesome 6 Pro' !important;\n    }\n\n        @media only screen and (min-width: 768px) {\n\n            .screenwidth {\n                height: calc(100% - 220px);\n                width: 100%;\n                width: 98vw;\n            }\n        }\n\n\n        @media only screen and (max-width: 767px) {\n\n            .screenwidth {\n                height: calc(100% - 190px);\n                width: 100%;\n            }\n        }\n\n    @media only screen and (max-width: 767px) {\n        .custIconSize {\n            line-height: 0em !important;\n        }\n    }\n\n        .SearchOperationsDDDCsm {\n             /*color:black !important;*/\n            /*margin-left: -10px;*/\n        color: white !important;\n        background: transparent !important;\n        margin-top: 4px;\n        border-color: white !important;\n        }\n\n        .e-large {\n            font-size: 18px;\n            line-height: 1.8em;\n            padding: 2px 12px 1px;\n        }\n\n        .e-small {\n            font-size: 12px;\n            line-height: 1.2em;\n            padding: 2px 8px 1px;\n        }\n\n\n         .e-listbox-wrapper .e-list-group-item, .e-listbox-container .e-list-group-item {\n            background-color:#FAFFAFA;\n        }\n\n\n        .e-grid .e-rowcell {\n            border-style: none !important;\n        }\n\n        .BatchOperationsDDDC {\n            /*margin-left: -65px;*/\n        }\n\n        .SearchOperationsDDDC {\n            /*margin-left: -10px;*/\n        }\n\n\n        .e-Circle_Help::before {\n            content: '\\e73d';\n        }\n\n        .e-Excel_Export:before {\n            font-size: 20px;\n             \n        }\n\n\n        .e-printer-01:before {\n            font-size: 20px;\n             \n        }\n\n\n        .e-Column_chooser fas fa-columns:before {\n            font-size: 20px;\n             \n        }\n\n        .e-Filter_B::before {\n            font-size: 20px;\n            \n        }\n\n\n        .e-clear-icon{\n             color: #37B8EB !important;\n        }\n        \n        .e-input-group-icon{\n                color: #37B8EB !important;\n        }\n\n        .e-Filter_B_on::before {\n            font-size: 20px;\n            \n            color: gold;\n        }\n\n\n        .e-dropdown-btn.e-custom {\n            width: 30px;\n        }\n\n            .e-dropdown-btn.e-custom .e-Filter_B::before {\n                font-size: 20px;\n            }\n\n        .e-listview .e-text-content.e-checkbox .e-list-text {\n            width: 100%;\n        }\n\n\n        .e-down::before {\n            content: '\\e969';\n        }\n\n        .e-checkbox-wrapper {\n            margin: 5px 0 5px 0;\n            display: block;\n        }\n\n        #dropDownFilter {\n            margin: 10px;\n            min-width: 300px;\n        }\n    </style>");
        }
    }


}
