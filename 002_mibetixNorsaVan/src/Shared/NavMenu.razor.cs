/*
 * Renders the fixed top bar, the slide-out side menu and several wrapper dialogs, and loads the
 * account state they depend on. On first render OnAfterRender shows the spinner and loads company
 * details. It then refreshes the locally cached permissions when the server's update stamp
 * differs, runs setSubs to decide access, and fills the cog and list dropdowns from module flags
 * and permissions. The side menu's Created event hides entries and fills todisable2, which Opened
 * applies again each time the menu opens. Dialogs open by setting a flag, rerendering, waiting a
 * second for the reference capture, then calling openDialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Components.Authorization;
using System.Security.Claims;
using Syncfusion.Blazor.Navigations;
using Syncfusion.Blazor.Buttons;
using mibetix.shared;
using Microsoft.JSInterop;
using System.Text.Json.Serialization;
using Microsoft.Maui.Devices;
using Microsoft.Extensions.DependencyInjection;
using Plugin.Fingerprint.Abstractions;
using Plugin.Fingerprint;
using Syncfusion.Blazor.DropDowns;
using Newtonsoft.Json;
using Syncfusion.Blazor.SplitButtons;
using SplitButtons = Syncfusion.Blazor.SplitButtons;
using mibetix.shared.ModelsAuthCore;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;
using mibetix.shared.Helpers;
using MYSPlanStatus = mibetix.shared.ModelsEx.MYSPlanStatus;
using Syncfusion.Blazor.Spinner;
using mibetix.Administration.AdminPages;
using mibetix.MelbeVik.Pages.Admin;
using mibetix.UIComponents.Components.GenericControls.TextBox;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using mibetix.UIComponents.Components.GenericControls.Other;

namespace mibetix.NorsaVan.Shared
{
    /// <summary>
    /// Both dispose methods run the same cleanup, so whichever one the renderer calls clears the
    /// menu lists, stops the mobile foreground service and releases ObjectReference.
    /// </summary>
    public class NavMenu : ComponentBase, IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Used for in-app navigation from the dropdown handlers and for the logout route; calls
        /// that pass forceLoad false keep navigation inside the running app.
        /// </summary>
        [Inject]
        public NavigationManager uriHelper { get; set; }

        DotNetObjectReference<NavMenu> ObjectReference;

        /// <summary>
        /// Most server calls below await setToken on this service immediately before using
        /// _httpClient, so each request is preceded by its own setToken call rather than one call
        /// at startup.
        /// </summary>
        [Inject] private HttpService httpService { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        /// <summary>
        /// Holds the current user's Permission object, which setInitialPermissions fills.
        /// loadListsList reads its flags directly and Created reads them by reflection, so it must
        /// be filled before either runs.
        /// </summary>
        [Inject] public PermissionsMethodsClient permissionsMethodsClient { get; set; }
        /// <summary>
        /// Two keys are used here: perms caches the PermissionsMini fetched from the server
        /// together with its LastUpdated stamp, and isConfig keeps the configuration switch state
        /// between sessions.
        /// </summary>
        [Inject] public Blazored.LocalStorage.ILocalStorageService localStorage { get; set; }

        /// <summary>
        /// Captured reference to the configuration switch; onCreated writes its Checked value
        /// directly when restoring the stored state.
        /// </summary>
        public SfSwitch<bool> isConf;

        /// <summary>
        /// True while the sidebar is treated as open. It picks which hamburger variant renders,
        /// gives the main content its left margin on desktop, and is passed to the parent through
        /// stateChange.
        /// </summary>
        private bool sbState { get; set; }

        /// <summary>
        /// Set in setSubs when SubscriptionStatus is 0 and isSub is true. It swaps the side menu to
        /// mainReqMenuItems and hides the lists dropdown. On first render setSubs runs before
        /// loadActionList, so it also keeps Settings, Alerts and Import Data out of the cog menu.
        /// </summary>
        public bool issubtrial { get; set; }
        /// <summary>
        /// Gates rendering of the SfSidebar. setSubs sets it only in the branches that grant
        /// access, so the closed-account and blocked-trial branches leave the page without a side
        /// menu.
        /// </summary>
        public bool CanRender { get; set; }
        /// <summary>
        /// Guards menuCreated so the sidebar state is reported to the parent only on the first
        /// Created event that finds the sidebar captured.
        /// </summary>
        public bool loaded { get; set; } = false;
        public bool isConfig { get; set; }
        /// <summary>
        /// Called with the switch value whenever the configuration mode changes or is restored from
        /// storage; the parent must supply it because it is invoked directly.
        /// </summary>
        [Parameter]
        public Action<bool> configChanged { get; set; }
        /// <summary>
        /// Receives sbState whenever the sidebar opens, changes state or is first created; like
        /// configChanged it is invoked directly, so the parent must set it.
        /// </summary>
        [Parameter]
        public Action<bool> stateChange { get; set; }
        /// <summary>
        /// Invoked with true when the Time Clock side menu entry is chosen; that entry has no Url,
        /// so this callback is its only effect.
        /// </summary>
        [Parameter]
        public Action<bool> tsOpen { get; set; }

        /// <summary>
        /// Backing value for the switch's two-way Checked binding. onCreated loads it from local
        /// storage, and chbValChanged forces it back to false when the company's subscription
        /// status is 0.
        /// </summary>
        private bool iCch { get; set; } = false;
        /// <summary>
        /// Captured lists dropdown. Created and Opened remove entries from its Items by Text when a
        /// module is switched off; it stays null until the dropdown renders, so both check it
        /// first.
        /// </summary>
        public SfDropDownButton ListsDDB;
        public SfDropDownButton ListsREM;

        /// <summary>
        /// When true the render tree holds only the spinner, any flagged dialogs and a Logout
        /// button. setSubs sets it when under a day of trial remains (or the trial has passed) and
        /// the company has status 0 and no isSub.
        /// </summary>
        public bool noAccess;

        /// <summary>
        /// Module status flags. Being static, they are shared by every NavMenu instance in the
        /// process and keep their values when the component is re-created. loadActionList and
        /// loadListsList set them from the startup status endpoints, and Created reloads most of
        /// them from /GetAllStatus only at its end, so Created's first phase sees the earlier
        /// values.
        /// </summary>
        private static bool invstatus;
        private static bool eststatus;
        private static bool projstatus;
        private static bool assstatus;
        private static bool jobstatus;
        private static bool aistatus;
        /// <summary>
        /// Set only by loadActionList; it decides whether Forms appears in the cog menu.
        /// </summary>
        private static bool formsstatus;
        private static bool psstatus;
        private static bool tsstatus;
        private static bool repstatus;
        private static bool cpstatus;
        private static bool omstatus;
        private static bool sostatus;
        private static bool contstatus;

        /// <summary>
        /// Company details from /GetAllCompanyDetailsNav, loaded in OnAfterRender and reloaded in
        /// setSubs. Click handlers read SubscriptionStatus, isSub, Email and similar fields from
        /// it, and it is null until the first-render load completes.
        /// </summary>
        public compDetailsDataNsv companyP;

        /// <summary>
        /// Disabled state of the configuration switch. It starts true, and OnAfterRender clears it
        /// only when the user has the EditLayouts permission and the company's isSub is not true.
        /// </summary>
        public bool configDis { get; set; } = true;
        /// <summary>
        /// Catalog name read from /GetCatalog as plain text; loadActionList compares it with a
        /// fixed value to decide on the Internal Admin entry.
        /// </summary>
        public string compname = "";
        /// <summary>
        /// Together with arefiltersOn it gates the reminder list inside the desktop bell popup.
        /// </summary>
        public bool canRenderReminders = true;

        /// <summary>
        /// True when the overdue reminder count is non-zero. It chooses the highlighted bell icon
        /// class and lets the desktop popup render the list. It is refreshed on first render, on
        /// each bell open and after each dismissal.
        /// </summary>
        private bool arefiltersOn { get; set; }

        /// <summary>
        /// Builds the tree by hand. Each sequence number is a constant tied to one source position,
        /// and Blazor's diff matches frames between renders by these numbers, so new frames need
        /// unused numbers and no number may appear at two positions. Order: flagged dialogs, the
        /// spinner, then either the full header with sidebar or, under noAccess, only a Logout
        /// button, and finally the style block.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Each wrapper dialog exists in the tree only while its flag is true. The reference
            // capture assigns wrapSub only once the render that adds it has been applied, so
            // openers set the flag, rerender, wait, and only then call openDialog. Closing clears
            // the flag and removes the component, so the next open gets a fresh instance.
            if (canshowSub)
            {
                builder.OpenComponent<WrapperSubscriptionDialog>(0);
                // The dialog's close event runs wrapClose, which clears canshowSub; the other
                // wrappers follow the same pattern with their own flags and close handlers.
                builder.AddAttribute(1, "dialogClosed", wrapClose);
                builder.AddComponentReferenceCapture(2, value => wrapSub = (WrapperSubscriptionDialog)value);
                builder.CloseComponent();
            }
            if (canShowAdmin)
            {
                builder.OpenComponent<WrapperAdminDialog>(3);
                builder.AddAttribute(4, "dialogClosed", wrapAdClose);
                builder.AddComponentReferenceCapture(5, value => wrapAdmin = (WrapperAdminDialog)value);
                builder.CloseComponent();
            }
            if (canShowCompAdmin)
            {
                builder.OpenComponent<WrapperCompanyDialog>(6);
                builder.AddAttribute(7, "dialogClosed", wrapCmpClose);
                builder.AddComponentReferenceCapture(8, value => wrapCompanyAdmin = (WrapperCompanyDialog)value);
                builder.CloseComponent();
            }
            if (canShowAlertsAdmin)
            {
                builder.OpenComponent<WrapperAlertsDialog>(9);
                builder.AddAttribute(10, "dialogClosed", wrapAlertsClose);
                builder.AddComponentReferenceCapture(11, value => wrapAlertsAdmin = (WrapperAlertsDialog)value);
                builder.CloseComponent();
            }
            if (canShowImportersAdmin)
            {
                builder.OpenComponent<WrapperImportersDialog>(12);
                builder.AddAttribute(13, "dialogClosed", wrapImportersClose);
                builder.AddComponentReferenceCapture(14, value => wrapImportersAdmin = (WrapperImportersDialog)value);
                builder.CloseComponent();
            }
            // Second ToolRems instance, used on Android and iOS: openRemsSelect sets showRemDocs
            // and then calls openD on the captured toolRems. The desktop popup builds its own
            // instance without a reference capture.
            if (showRemDocs)
            {
                builder.OpenComponent<ToolRems>(15);
                builder.AddAttribute(16, "upcomingReminders", upcomingReminders);
                builder.AddAttribute(17, "comnm", comnm);
                builder.AddAttribute(18, "disnm", disnm);
                builder.AddComponentReferenceCapture(19, value => toolRems = (ToolRems)value);
                builder.CloseComponent();
            }

            // The spinner sits outside the noAccess branch, so it renders on every pass and
            // SpinnerObj is already captured when OnAfterRender's first pass calls ShowAsync.
            builder.OpenComponent<SfSpinner>(20);
            builder.AddAttribute(21, "Size", "80");
            builder.AddAttribute(22, "ZIndex", "6000");
            builder.AddAttribute(23, "CssClass", "e-spin-overlay overlaybg");
            // Replaces the default spinner graphic: ChildContent holds a SpinnerTemplates whose
            // Template renders a CubeLoader.
            builder.AddAttribute(24, "ChildContent", (RenderFragment)(spinner =>
            {
                spinner.OpenComponent<SpinnerTemplates>(25);
                spinner.AddAttribute(26, "Template", (RenderFragment)(template =>
                {
                    template.OpenComponent<CubeLoader>(27);
                    template.CloseComponent();
                }));
                spinner.CloseComponent();
            }));
            builder.AddComponentReferenceCapture(28, value => SpinnerObj = (SfSpinner)value);
            builder.CloseComponent();

            // The header, bell, cog, lists dropdown and sidebar render only while the account has
            // access.
            if (!noAccess)
            {
                builder.OpenElement(29, "div");
                builder.AddAttribute(30, "class", "header-section dock-menu");
                builder.AddAttribute(31, "id", "header");
                builder.OpenElement(32, "ul");
                builder.AddAttribute(33, "class", "header-list");
                // openmenu becomes true only at the end of Created, so the hamburger and bell stay
                // out of the header until the side menu has applied its hiding rules.
                if (openmenu)
                {
                    // Two variants of the same hamburger, chosen by sbState: at the left edge
                    // while closed, shifted 108px and hidden while open. Both run Toggle.
                    if (!sbState)
                    {
                        builder.OpenElement(34, "li");
                        builder.AddAttribute(35, "id", "hamburger");
                        builder.AddEventPreventDefaultAttribute(36, "onkeypress", true);
                        builder.AddAttribute(37, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Toggle));
                        builder.AddAttribute(38, "class", "fas fa-bars");
                        builder.AddAttribute(39, "style", "font-size: 28px; margin-left: -5px; float: left; margin-top: -10px; line-height: 50px; z-index: 997; color: white;");
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(40, "li");
                        builder.AddAttribute(41, "id", "hamburger");
                        builder.AddEventPreventDefaultAttribute(42, "onkeypress", true);
                        builder.AddAttribute(43, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Toggle));
                        builder.AddAttribute(44, "class", "fas fa-bars");
                        builder.AddAttribute(45, "style", "font-size: 28px; margin-left: 108px; float: left; margin-top: -10px; line-height: 50px; z-index: 997; color: white; visibility:hidden");
                        builder.CloseElement();
                    }
                }

                builder.OpenElement(46, "li");
                builder.AddAttribute(47, "class", "left-header list");
                if (openmenu)
                {
                    builder.OpenElement(48, "div");
                    builder.AddAttribute(49, "class", "col");
                    builder.OpenElement(50, "div");
                    builder.AddAttribute(51, "id", "menuR");
                    builder.AddAttribute(52, "style", "width: 38px; margin-top:-3px");
                    // Desktop gets a dropdown whose popup lists reminders inline; Android and iOS
                    // get a plain button that opens the ToolRems dialog through openRemsSelect.
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS())
                    {
                        builder.OpenComponent<SfDropDownButton>(53);
                        builder.AddAttribute(54, "IconCss", arefiltersOn ? "bellIconOn" : "bellIcon");
                        builder.AddAttribute(55, "CssClass", "e-caret-hide");
                        builder.AddAttribute(56, "EnableRtl", false);
                        builder.AddAttribute(57, "PopupContent", (RenderFragment)(popup =>
                        {
                            // The popup shows reminders only when the count is non-zero.
                            // upcomingReminders is filled by getRems during OnDropDownButtonOpen,
                            // before this fragment rerenders.
                            if (canRenderReminders && arefiltersOn)
                            {
                                popup.OpenComponent<ToolRems>(58);
                                popup.AddAttribute(59, "upcomingReminders", upcomingReminders);
                                popup.AddAttribute(60, "comnm", comnm);
                                popup.AddAttribute(61, "disnm", disnm);
                                popup.CloseComponent();
                            }
                        }));
                        // OnOpen runs OnDropDownButtonOpen, which reloads both the count and the
                        // list before the popup appears.
                        builder.AddAttribute(62, "ChildContent", (RenderFragment)(events =>
                        {
                            events.OpenComponent<DropDownButtonEvents>(63);
                            events.AddAttribute(64, "ItemSelected", EventCallback.Factory.Create<SplitButtons.MenuEventArgs>(this, RemsClick));
                            events.AddAttribute(65, "OnOpen", EventCallback.Factory.Create<SplitButtons.BeforeOpenCloseMenuEventArgs>(this, OnDropDownButtonOpen));
                            events.AddAttribute(66, "OnClose", EventCallback.Factory.Create<SplitButtons.BeforeOpenCloseMenuEventArgs>(this, OnDropDownButtonClose));
                            events.CloseComponent();
                        }));
                        builder.AddComponentReferenceCapture(67, value => ListsREM = (SfDropDownButton)value);
                        builder.CloseComponent();
                    }
                    else
                    {
                        builder.OpenComponent<SfButton>(68);
                        builder.AddAttribute(69, "IconCss", arefiltersOn ? "bellIconOn" : "bellIcon");
                        builder.AddAttribute(70, "CssClass", "e-caret-hide e-flat pl-0 mt-1 butbacknon");
                        builder.AddAttribute(71, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, openRemsSelect));
                        builder.CloseComponent();
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();

                builder.OpenElement(72, "li");
                builder.AddAttribute(73, "class", "right-header list");
                builder.OpenElement(74, "div");
                builder.AddAttribute(75, "class", "horizontal-menu");
                // AuthorizeView uses the cascading authentication state: signed-in users get the
                // switch and dropdowns, and everyone else gets the Account menu with Register and
                // Login links.
                builder.OpenComponent<AuthorizeView>(76);
                builder.AddAttribute(77, "Authorized", (RenderFragment<AuthenticationState>)(context => row =>
                {
                    row.OpenElement(78, "div");
                    row.AddAttribute(79, "class", "row");
                    // The configuration switch renders only on desktop and only for enterprise
                    // accounts; _isEnterprise comes from /GetIsEnterprise during first-render
                    // loading.
                    if (!OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() && _isEnterprise)
                    {
                        row.OpenElement(80, "div");
                        row.AddAttribute(81, "class", "mr-3");
                        row.AddAttribute(82, "style", "margin-top: 2px; width: 35px;");
                        row.OpenComponent<SfSwitch<bool>>(83);
                        row.AddAttribute(84, "Disabled", configDis);
                        row.AddAttribute(85, "CssClass", "mt-2");
                        // Created runs onCreated, which restores the stored isConfig value once
                        // the switch exists.
                        row.AddAttribute(86, "Created", EventCallback.Factory.Create<object>(this, onCreated));
                        row.AddAttribute(87, "OffLabel", "conf");
                        row.AddAttribute(88, "OnLabel", "conf");
                        // ValueChange stores and forwards the new value. The Checked,
                        // CheckedChanged and CheckedExpression attributes that follow form the
                        // two-way binding of Checked to iCch.
                        row.AddAttribute(89, "ValueChange", EventCallback.Factory.Create<Syncfusion.Blazor.Buttons.ChangeEventArgs<bool>>(this, chbValChanged));
                        row.AddAttribute(90, "Checked", iCch);
                        row.AddAttribute(91, "CheckedChanged", EventCallback.Factory.Create<bool>(this, (value => { iCch = value; })));
                        row.AddAttribute(92, "CheckedExpression", (System.Linq.Expressions.Expression<Func<bool>>)(() => iCch));
                        row.AddComponentReferenceCapture(93, value => isConf = (SfSwitch<bool>)value);
                        row.CloseComponent();
                        row.CloseElement();
                    }
                    // The lists dropdown is left out for subscription-trial accounts and until
                    // Created has finished.
                    if (!issubtrial && openmenu)
                    {
                        row.OpenElement(94, "div");
                        row.AddAttribute(95, "id", "menuC");
                        row.AddAttribute(96, "style", "width: 38px;margin-top: -3px;");
                        row.OpenComponent<SfDropDownButton>(97);
                        row.AddAttribute(98, "IconCss", "fas fa-list fa-2x  cogscol cosLeft1");
                        row.AddAttribute(99, "CssClass", "e-caret-hide");
                        // Passes the ListsItems list itself, so entries appended by loadListsList
                        // appear once the component rerenders.
                        row.AddAttribute(100, "Items", ListsItems);
                        row.AddAttribute(101, "ChildContent", (RenderFragment)(events =>
                        {
                            events.OpenComponent<DropDownButtonEvents>(102);
                            events.AddAttribute(103, "ItemSelected", EventCallback.Factory.Create<SplitButtons.MenuEventArgs>(this, ListsClick));
                            events.CloseComponent();
                        }));
                        row.AddComponentReferenceCapture(104, value => ListsDDB = (SfDropDownButton)value);
                        row.CloseComponent();
                        row.CloseElement();
                    }
                    if (openmenu)
                    {
                        row.OpenElement(105, "div");
                        row.AddAttribute(106, "id", "menuB");
                        row.AddAttribute(107, "style", "width: 38px;margin-top: -3px;");
                        row.AddAttribute(108, "class", "mr-4");
                        row.OpenComponent<SfDropDownButton>(109);
                        // Cog dropdown fed by ActionItems. MoreClick dispatches on the chosen
                        // item's Text, so the texts built in loadActionList must match the ones
                        // MoreClick tests.
                        row.AddAttribute(110, "IconCss", "fas fa-cog fa-2x cogscol cosLeft0");
                        row.AddAttribute(111, "CssClass", "e-caret-hide");
                        row.AddAttribute(112, "Items", ActionItems);
                        row.AddAttribute(113, "ChildContent", (RenderFragment)(events =>
                        {
                            events.OpenComponent<DropDownButtonEvents>(114);
                            events.AddAttribute(115, "ItemSelected", EventCallback.Factory.Create<SplitButtons.MenuEventArgs>(this, MoreClick));
                            events.CloseComponent();
                        }));
                        row.CloseComponent();
                        row.CloseElement();
                    }
                    row.CloseElement();
                }));
                // Signed-out view: a horizontal Account menu built from UAAccountMenuItems and
                // opened with a 400 ms fade.
                builder.AddAttribute(116, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => menu =>
                {
                    menu.OpenComponent<SfMenu<Syncfusion.Blazor.Navigations.MenuItem>>(117);
                    menu.AddAttribute(118, "CssClass", "dock-menu");
                    menu.AddAttribute(119, "Items", UAAccountMenuItems);
                    menu.AddAttribute(120, "Orientation", orientation);
                    menu.AddAttribute(121, "ChildContent", (RenderFragment)(animation =>
                    {
                        animation.OpenComponent<MenuAnimationSettings>(122);
                        animation.AddAttribute(123, "Effect", MenuEffect.FadeIn);
                        animation.AddAttribute(124, "Duration", 400d);
                        animation.CloseComponent();
                    }));
                    menu.CloseComponent();
                }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                // The sidebar exists only after setSubs grants access. The SfMenu inside it raises
                // the Created event that later reveals the header menus.
                if (CanRender)
                {
                    builder.OpenComponent<SfSidebar>(125);
                    builder.AddAttribute(126, "EnableGestures", true);
                    // The sidebar's Created reports the initial state once, OnOpen marks it open,
                    // and IsOpenChanged recomputes sbState whenever the open state changes.
                    builder.AddAttribute(127, "Created", EventCallback.Factory.Create<object>(this, menuCreated));
                    builder.AddAttribute(128, "ZIndex", 997);
                    builder.AddAttribute(129, "OnOpen", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.EventArgs>(this, onOP));
                    builder.AddAttribute(130, "CloseOnDocumentClick", true);
                    // sbChanged ignores the event value and derives sbState from the captured
                    // sidebar's IsOpen.
                    builder.AddAttribute(131, "IsOpenChanged", EventCallback.Factory.Create<bool>(this, sbChanged));
                    // 153px matches the mainMarginMenu left margin in the style block, so on
                    // desktop the content shifts by exactly the sidebar width while it is open.
                    builder.AddAttribute(132, "Width", "153px");
                    builder.AddAttribute(133, "DockSize", "0px");
                    builder.AddAttribute(134, "EnableDock", false);
                    builder.AddAttribute(135, "ChildContent", (RenderFragment)(side =>
                    {
                        side.OpenComponent<AuthorizeView>(136);
                        side.AddAttribute(137, "Authorized", (RenderFragment<AuthenticationState>)(context => content =>
                        {
                            content.OpenElement(138, "div");
                            content.AddAttribute(139, "class", "main-menu");
                            // Full menu for normal accounts, the single Requests entry for
                            // subscription-trial accounts. Both go through BuildSideMenu, whose
                            // region keeps their sequence numbers apart.
                            if (!issubtrial)
                            {
                                content.OpenElement(140, "div");
                                BuildSideMenu(content, 141, mainMenuItems);
                                content.CloseElement();
                            }
                            else
                            {
                                content.OpenElement(142, "div");
                                BuildSideMenu(content, 143, mainReqMenuItems);
                                content.CloseElement();
                            }
                            content.CloseElement();
                        }));
                        side.CloseComponent();
                    }));
                    builder.AddComponentReferenceCapture(144, value => sidebar = (SfSidebar)value);
                    builder.CloseComponent();
                }

                // Empty spacer whose class applies the sidebar margin only on desktop while the
                // sidebar is open.
                builder.OpenElement(145, "div");
                builder.AddAttribute(146, "id", "main-content ");
                builder.AddAttribute(147, "class", sbState && !OperatingSystem.IsAndroid() && !OperatingSystem.IsIOS() ? "mainMarginMenu" : "mainMarginMenuClosed");
                builder.CloseElement();
            }
            else
            {
                // Blocked accounts see only this Logout button, which navigates to /logout.
                builder.OpenElement(148, "div");
                builder.AddAttribute(149, "id", "menuB");
                builder.AddAttribute(150, "style", "width: 38px;margin-top: -3px;");
                builder.AddAttribute(151, "class", "mr-4");
                builder.OpenComponent<SfButton>(152);
                builder.AddAttribute(153, "CssClass", "e-link e-info");
                builder.AddAttribute(154, "Content", "Logout");
                builder.AddAttribute(155, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, logOu));
                builder.CloseComponent();
                builder.CloseElement();
            }

            // Styles emitted on every render. They define classes referenced above, such as the
            // two bell icon classes, the cosLeft widths, mainMarginMenu and its closed variant,
            // and the hiddenmenu and visiblemenu classes that rendermenu switches between.
            // Renaming a class here needs the same change where it is assigned.
            builder.AddMarkupContent(156, """
            <style>
                .cosLeft0 {
                    width: 0px !important;
                }

                .butbacknon {
                    background: #00000000 !important;
                }

                .cosLeft1 {
                    width: 1px !important;
                }

                .mainMarginMenu {
                    margin-left: 153px !important;
                }

                .mainMarginMenuClosed {
                    margin-left: 0px !important;
                }

                .custmar {
                    margin-left: -100px;
                }

                .e-listview.e-list-template .e-list-wrapper.e-list-multi-line .e-list-item-header {
                    color: #cac3c3;
                }

                .e-listview.e-list-template .e-list-wrapper.e-list-multi-line .e-list-content {
                    color: rgb(223 223 223 / 54%);
                }

                .e-dropdown-popup ul .e-item {
                    line-height: 38px !important;
                }

                .e-dropdown-popup ul .e-item .e-menu-icon {
                    line-height: 38px !important;
                }

                .e-dialog .e-btn .e-btn-icon.e-icon-dlg-close {
                    margin-top: -8px;
                    margin-left: -2px;
                }

                /*Set list colouring*/

                .e-listview .e-list-item {
                    background: #424242 !important;
                }

                .e-list-item:nth-child(odd) {
                    background: #424242e3 !important;
                }

                .e-list-item:nth-child(even) {
                    background: #424242 !important;
                }

                .e-listview .e-list-item, .e-listview .e-list-item.e-hover {
                    background: #424242;
                }

                .e-list-item:nth-child(odd), .e-list-item:nth-child(odd).e-hover {
                    background: #555555;
                }

                .bellIcon::before {
                    content: "\f0f3";
                    font-family: 'Font Awesome 6 Pro';
                    font-size: large;
                    color: dimgrey;
                }

                .bellIconOn::before {
                    content: "\f0f3";
                    font-family: 'Font Awesome 6 Pro';
                    font-size: large;
                    font-weight: bold;
                    color: #97e297;
                }

                .e-M_Properties::before {
                    content: '\e679';
                }

                .e-btn-icon.fas.fa-cog.fa-2x {
                    font-size: 22px !important;
                }

                .e-btn-icon.fas.fa-list.fa-2x {
                    font-size: 22px !important;
                }

                .e-btn-icon.fas.fa-bell.fa-2x {
                    font-size: 22px !important;
                }

                .e-menu-icon.fas.fa-home.fa-2x {
                    font-size: 22px !important;
                }

                .e-menu-icon.fas.fa-tachometer-alt.fa-2x {
                    font-size: 22px !important;
                    margin-right: 11px !important;
                }

                .e-menu-icon.fas.fa-house.fa-2x {
                    font-size: 22px !important;
                    margin-right: 11px !important;
                }

                .e-menu-icon.fas.fa-pencil-ruler.fa-2x {
                    font-size: 22px !important;
                    margin-right: 12px !important;
                }

                .e-menu-icon.fas.fa-clock.fa-2x {
                    font-size: 22px !important;
                }

                .e-menu-icon.far.fa-calendar-alt.fa-2x {
                    font-size: 22px !important;
                }

                .e-menu-icon.far.fa-user-hard-hat.fa-2x {
                    font-size: 22px !important;
                }

                .e-menu-icon.fas.fa-user-hard-hat.fa-2x {
                    font-size: 22px !important;
                    margin-right: 14px !important;
                }

                .e-menu-icon.fas.fa-briefcase.fa-2x {
                    font-size: 22px !important;
                    margin-right: 14px !important;
                }

                .e-menu-icon.fas.fa-search-dollar.fa-2x {
                    font-size: 22px !important;
                }

                .e-menu-icon.far.fa-chart-bar.fa-2x {
                    font-size: 22px !important;
                }

                .e-menu-icon.fas.fa-clipboard.fa-2x {
                    font-size: 22px !important;
                }

                .e-menu-icon.fas.fa-project-diagram.fa-2x {
                    font-size: 22px !important;
                }

                .e-menu-icon.fas.fa-file-invoice-dollar.fa-2x {
                    font-size: 22px !important;
                    margin-right: 18px !important;
                }

                .e-menu-icon.fas.fa-user-friends.fa-2x {
                    font-size: 22px !important;
                }

                .e-menu-icon.fas.fa-file-signature.fa-2x {
                    font-size: 22px !important;
                }

                .e-menu-icon.fas.fa-building.fa-2x {
                    font-size: 22px !important;
                }

                .e-menu-icon.fas.fa-male.fa-2x {
                    font-size: 22px !important;
                }

                .e-menu-icon.fas.fa-undo.fa-2x {
                    font-size: 22px !important;
                }

                .e-menu-icon.fas.fa-people-carry.fa-2x {
                    font-size: 22px !important;
                    margin-right: 8px !important;
                }

                .e-menu-icon.fas.fa-chart-bar.fa-2x {
                    font-size: 22px !important;
                }

                .e-menu-icon.far.fa-clock.fa-2x {
                    font-size: 22px !important;
                    margin-right: 13px !important;
                }

                .mobStyle {
                    margin-right: 22px !important;
                }

                .e-menu-icon.fas.fa-boxes.fa-2x {
                    font-size: 22px !important;
                }

                .e-menu-icon.fas.fa-signature.fa-2x {
                    font-size: 22px !important;
                }

                #menuB > .e-dropdown-btn.e-btn {
                    background: transparent;
                }

                #menuC > .e-dropdown-btn.e-btn {
                    background: transparent;
                }

                #menuR > .e-dropdown-btn.e-btn {
                    background: transparent;
                }

                .e-sidebar {
                    margin-top: 40px;
                    background: #212121 !important;
                }

                .e-sidebar li {
                    list-style-type: none;
                    cursor: pointer;
                }

                .hiddenmenu {
                    visibility: hidden;
                }

                .visiblemenu {
                    visibility: visible;
                }

                .e-menu-wrapper.dock-menu-open .e-menu {
                    width: 220px;
                }

                .e-menu-wrapper.dock-menu-closed .e-menu {
                    width: 30px;
                }

                .e-menu-wrapper.e-hamburger ul.e-menu .e-menu-item, .e-menu-container.e-hamburger ul.e-menu .e-menu-item {
                    text-indent: 5px !important;
                }

                #header.header-section,
                #header .search-icon {
                    height: 40px;
                    background: #424242;
                }

                .e-icons.e-tooltip-close {
                    visibility: collapse;
                }

                #header {
                    overflow: hidden;
                    background-color: #333;
                    position: fixed; /* Set the navbar to fixed position */
                    top: 0; /* Position the navbar at the top of the page */
                    width: 100%; /* Full width */
                }

                #header .left-header {
                    height: 35px;
                    padding: 0px;
                    float: left;
                }

                #header .right-header {
                    height: 35px;
                    padding: 0px;
                    float: right;
                }

                #header .list {
                    list-style: none;
                    cursor: pointer;
                    font-size: 14px;
                    line-height: 35px;
                }

                #header .header-list {
                    padding-left: 15px;
                    margin: 0;
                }

                /* text input styles */
                #header .search-icon {
                    float: left;
                    padding-left: 15px;
                    border: 0px solid #33383e !important;
                    background-color: #33383e;
                    cursor: text;
                    width: 10em;
                }

                #header .search-icon:focus {
                    outline: none;
                    cursor: default;
                }

                /* horizontal-menu styles */
                #header .header-list .horizontal-menu .e-menu-item {
                    height: 35px;
                    vertical-align: middle;
                    font-size: 16px;
                    line-height: 35px;
                }

                #header .e-menu-item .e-caret {
                    line-height: 35px;
                }
            </style>
            """);
        }

        /// <summary>
        /// OpenRegion starts a fresh sequence space, so the inner numbers begin at 0 without
        /// clashing with the caller's; the two call sites differ only in the items list. Both
        /// capture into mainmenubar, which therefore refers to whichever menu is rendered, and
        /// Created and Opened work on it.
        /// </summary>
        private void BuildSideMenu(RenderTreeBuilder content, int sequence, List<Syncfusion.Blazor.Navigations.MenuItem> items)
        {
            content.OpenRegion(sequence);
            content.OpenComponent<SfMenu<Syncfusion.Blazor.Navigations.MenuItem>>(0);
            content.AddAttribute(1, "EnableScrolling", true);
            content.AddAttribute(2, "ShowItemOnClick", true);
            // Starts as hiddenmenu, so the menu stays invisible until Created has hidden
            // disallowed items and switched this to visiblemenu.
            content.AddAttribute(3, "CssClass", rendermenu);
            content.AddAttribute(4, "Items", items);
            content.AddAttribute(5, "Orientation", verorientation);
            content.AddAttribute(6, "ChildContent", (RenderFragment)(events =>
            {
                events.OpenComponent<MenuEvents<Syncfusion.Blazor.Navigations.MenuItem>>(7);
                events.AddAttribute(8, "OnOpen", EventCallback.Factory.Create<Syncfusion.Blazor.Navigations.BeforeOpenCloseMenuEventArgs<Syncfusion.Blazor.Navigations.MenuItem>>(this, Opened));
                events.AddAttribute(9, "ItemSelected", EventCallback.Factory.Create<MenuEventArgs<Syncfusion.Blazor.Navigations.MenuItem>>(this, itemSel));
                events.AddAttribute(10, "Created", EventCallback.Factory.Create<object>(this, Created));
                events.CloseComponent();
            }));
            content.AddComponentReferenceCapture(11, value => mainmenubar = (SfMenu<Syncfusion.Blazor.Navigations.MenuItem>)value);
            content.CloseComponent();
            content.CloseRegion();
        }

        /// <summary>
        /// Sidebar OnOpen marks it open and tells the parent.
        /// </summary>
        public void onOP(Syncfusion.Blazor.Navigations.EventArgs args)
        {
            sbState = true;
            stateChange(sbState);
        }
        /// <summary>
        /// Recomputes sbState from the sidebar itself rather than from the event argument, reports
        /// it to the parent, and rerenders so the hamburger and content margin follow.
        /// </summary>
        public void sbChanged(bool args)
        {
            sbState = !sidebar.IsOpen;
            stateChange(sbState);
            StateHasChanged();
        }
        /// <summary>
        /// Reports the initial sbState once when the sidebar is created. A null sidebar reference
        /// skips the report without setting loaded, so a later Created can still report.
        /// </summary>
        public void menuCreated()
        {
            if (sidebar != null)
            {
                if (!loaded)
                {
                    stateChange(sbState);
                    loaded = true;
                    StateHasChanged();
                }
            }

        }

        public void clc(Microsoft.AspNetCore.Components.Web.MouseEventArgs args)
        {
            uriHelper.NavigateTo("/", true);
        }

        /// <summary>
        /// Forwards the Time Clock choice to the parent's tsOpen callback.
        /// </summary>
        public void timeClockPressed()
        {
            tsOpen(true);
        }

        private SfMenu<Syncfusion.Blazor.Navigations.MenuItem> mainmenubar;

        private string[] DashboardItems = { "Dashboard" };
        private string[] ApplicationsItems = { "PreLodgement", "PendingApprovals", "Approved" };
        private string[] QuotesItems = { "List", "New" };
        /// <summary>
        /// Cog dropdown entries, appended by loadActionList and cleared on dispose; MoreClick
        /// dispatches on their Text.
        /// </summary>
        public List<SplitButtons.DropDownMenuItem> ActionItems = new List<SplitButtons.DropDownMenuItem>();
        /// <summary>
        /// Lists dropdown entries, appended by loadListsList from status flags and view
        /// permissions; ListsClick dispatches on their Text.
        /// </summary>
        public List<SplitButtons.DropDownMenuItem> ListsItems = new List<SplitButtons.DropDownMenuItem>();
        /// <summary>
        /// Captured sidebar. Toggle flips its IsOpen directly, and sbChanged reads it.
        /// </summary>
        SfSidebar sidebar;
        private string loginN = "";

        /// <summary>
        /// Horizontal layout for the signed-out Account menu; the side menu uses verorientation.
        /// </summary>
        public Syncfusion.Blazor.Navigations.Orientation orientation = Syncfusion.Blazor.Navigations.Orientation.Horizontal;
        public Syncfusion.Blazor.Navigations.Orientation verorientation = Syncfusion.Blazor.Navigations.Orientation.Vertical;

        /// <summary>
        /// False until Created finishes; until then it keeps the hamburger, bell and both dropdowns
        /// out of the header.
        /// </summary>
        public bool openmenu = false;
        /// <summary>
        /// Makes Toggle report its own state change only on the first click; after that the
        /// sidebar's IsOpenChanged and OnOpen events report through sbChanged and onOP.
        /// </summary>
        private bool hasChanged = false;

        private Syncfusion.Blazor.DropDowns.SfListBox<string[], Reminders> RemsListbox;

        /// <summary>
        /// Menu for signed-out users; the Url values are relative routes into the identity area.
        /// </summary>
        public List<Syncfusion.Blazor.Navigations.MenuItem> UAAccountMenuItems = new List<Syncfusion.Blazor.Navigations.MenuItem>()
        {
            new Syncfusion.Blazor.Navigations.MenuItem() { Text = "Account", Items = new List<Syncfusion.Blazor.Navigations.MenuItem>() {
                new Syncfusion.Blazor.Navigations.MenuItem() {Text = "Register", Url = "Identity/Account/Register" },
                new Syncfusion.Blazor.Navigations.MenuItem() { Text = "Login", Url = "Identity/Account/Login" }
            }}
        };
        public List<Syncfusion.Blazor.Navigations.MenuItem> AccountMenuItems = new List<Syncfusion.Blazor.Navigations.MenuItem>()
        {
            new Syncfusion.Blazor.Navigations.MenuItem() { Text = "", Items = new List<Syncfusion.Blazor.Navigations.MenuItem>() {
                new Syncfusion.Blazor.Navigations.MenuItem() {Text = "Sign out", Url = "logout" }
                
            }}
        };

        public string rendermenu = "hiddenmenu";
        /// <summary>
        /// Side menu entries. Their Text values are the keys that Created and Opened match against
        /// module names and fixed strings such as Work, Jobs and Time Clock, so renaming an entry
        /// here stops it from being hidden. Setting Hidden on these objects is how entries leave
        /// the view.
        /// </summary>
        public List<Syncfusion.Blazor.Navigations.MenuItem> mainMenuItems = new List<Syncfusion.Blazor.Navigations.MenuItem>()
        {
            new Syncfusion.Blazor.Navigations.MenuItem()
                {
                    // Group entry; Created's first phase hides the whole group when jobs are
                    // switched off, and its children are hidden one by one by name.
                    Text = "Work",
                    IconCss = "fas fa-briefcase fa-2x",
                    Items = new List<Syncfusion.Blazor.Navigations.MenuItem>()
                    {
                         new Syncfusion.Blazor.Navigations.MenuItem()
                         {
                             // Child entries are matched by Text just like top-level ones; Created
                             // and Opened search every group's Items for names to hide.
                             IconCss = "fas fa-user-hard-hat fa-2x",
                             Text = "Jobs",
                             Url = "Work/JobsPages/jobslist"
                         },
                        new Syncfusion.Blazor.Navigations.MenuItem()
                        {
                            IconCss = "far fa-calendar-alt fa-2x",
                            Text = "Scheduling" ,
                            Url = "Scheduling/Scheduling/schedulinglist"
                        },
                        new Syncfusion.Blazor.Navigations.MenuItem()
                        {
                            IconCss = "fas fa-file-invoice-dollar fa-2x",
                            Text = "Expenses",
                            Url = "Work/ExpensesPages/expenseslist"
                         },
                        new Syncfusion.Blazor.Navigations.MenuItem()
                        {
                            Text = "My Work" ,
                            IconCss = "fas fa-home fa-2x",
                            Url = "/MyWork/"
                        },
                    }
                },
                new Syncfusion.Blazor.Navigations.MenuItem()
                {
                    Text = "Estimates",
                    IconCss = "fas fa-pencil-ruler fa-2x",
                    Url = "Work/EstimatesPages/estimateslist"
                },
                new Syncfusion.Blazor.Navigations.MenuItem()
                {
                    IconCss = "fas fa-project-diagram fa-2x",
                    Text = "Projects" ,
                    Url = "Work/ProjectPages/projectslist"
                 },
                new Syncfusion.Blazor.Navigations.MenuItem()
                {
                    Text = "Invoices",
                    IconCss = "fas fa-file-invoice-dollar fa-2x",
                    Url = "Billing/InvoicesPages/invoiceslist"

                },
                new Syncfusion.Blazor.Navigations.MenuItem()
                {
                    Text = "Purchase Orders",
                    IconCss = "fas fa-people-carry fa-2x",
                    Url = "Purchasing/PurchaseOrdersPages/PurchaseOrdersList",
                },

                new Syncfusion.Blazor.Navigations.MenuItem()
                {
                    Text = "Intelligence",
                    IconCss = "far fa-chart-bar fa-2x",
                    Url = "Intelligence/Intelligence/bilist"
                },
                 new Syncfusion.Blazor.Navigations.MenuItem()
                {
                    Text = "Time Clock",
                    IconCss = "far fa-clock fa-2x",
                },
        };

        /// <summary>
        /// Single-entry menu for subscription-trial accounts; it reuses the estimates list route
        /// under the Requests label.
        /// </summary>
        public List<Syncfusion.Blazor.Navigations.MenuItem> mainReqMenuItems = new List<Syncfusion.Blazor.Navigations.MenuItem>()
        {
            new Syncfusion.Blazor.Navigations.MenuItem()
                {
                    Text = "Requests",
                    IconCss = "fas fa-pencil-ruler fa-2x",
                    Url = "Work/EstimatesPages/estimateslist"
                },
        };

        /// <summary>
        /// Used only to create a scope for resolving the mobile foreground service on start and
        /// dispose.
        /// </summary>
        [Inject] private IServiceProvider ServiceProvider { get; set; }

        public bool createdmenu { get; set; }

        /// <summary>
        /// Awaited by getAuthState; it comes from a cascading authentication state provided above
        /// this component.
        /// </summary>
        [CascadingParameter]
        private Task<AuthenticationState> authenticationStateTask { get; set; }

        protected override async Task OnInitializedAsync()
        {

        }

        /// <summary>
        /// Fetches the module list stored in visibleModules. Each entry's Name is matched against
        /// menu texts, and its VisibilityBinding names a permission property.
        /// ReferenceHandler.Preserve reads the payload in the $id/$ref format, property names must
        /// match case exactly, and nesting beyond 128 levels throws.
        /// </summary>
        private async Task<List<Modules>> disableModules()
        {
            await httpService.setToken();
            return await _httpClient.GetFromJsonAsync<List<Modules>>("/getDisabledMods", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
        }

        /// <summary>
        /// Captured spinner; every ShowAsync or HideAsync call checks it for null first, because it
        /// is assigned only after the first render.
        /// </summary>
        SfSpinner SpinnerObj;


        /// <summary>
        /// Flips the sidebar directly. On the first call it also copies the new state into sbState
        /// and notifies the parent; later calls rely on the sidebar's own events for that. Example:
        /// a first click on a closed sidebar sets IsOpen true, sbState true and hasChanged true.
        /// </summary>
        public async void Toggle()
        {
            if (sidebar != null)
            {
                sidebar.IsOpen = !sidebar.IsOpen;
                if (!hasChanged)
                {
                    sbState = sidebar.IsOpen;

                    stateChange(sbState);
                    hasChanged = true;
                }
                StateHasChanged();
            }
        }

        /// <summary>
        /// Names that Opened hides each time the side menu opens. It is filled in Created's second
        /// phase and never cleared, so repeated Created events add duplicates, which Opened simply
        /// hides or removes again.
        /// </summary>
        public List<string> todisable2 = new List<string>();

        /// <summary>
        /// Modules from /getDisabledMods. Created hides and re-shows entries by these names, and it
        /// skips its first phase when the list is empty.
        /// </summary>
        public List<Modules> visibleModules = new List<Modules>();

        /// <summary>
        /// Result of /GetIsEnterprise; when true, the configuration switch shows on desktop.
        /// </summary>
        private bool _isEnterprise { get; set; }

        /// <summary>
        /// Decides access from the plan status and the company record. It posts the catalog and
        /// email to /GetSubscriptionStatus and reloads companyP. For the listed expiration reasons,
        /// a company with a non-zero status is saved with status 0 and a trial end two days back. A
        /// closed account then gets the Account Closed dialog; otherwise access depends on the days
        /// left. Returns true on every path that completes.
        /// </summary>
        public async Task<bool> setSubs()
        {
            await httpService.setToken();
            // The catalog and email identify the account; addOnCode is sent as null.
            GetSubscriptionStatusData data = new GetSubscriptionStatusData
            {
                accountCode = companyP.CompanyCatalog,
                addOnCode = null,
                email = companyP.Email,
            };
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            var response = await _httpClient.PostAsJsonAsync("/GetSubscriptionStatus", data, options);

            MYSPlanStatus ss = await response.Content.ReadFromJsonAsync<MYSPlanStatus>(options);

            await httpService.setToken();
            // companyP is reloaded after the status call, so the checks below use the server's
            // current TrialEndDate and SubscriptionStatus rather than the first-render copy.
            companyP = await _httpClient.GetFromJsonAsync<compDetailsDataNsv>("/GetAllCompanyDetailsNav", new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            // The reasons are compared exactly as written, spaces inside the middle value
            // included.
            if (ss.ExpirationReason == "canceled"
    || ss.ExpirationReason == "non - payment"
    || ss.ExpirationReason == "account_closed")
            {
                // Only a company that still shows a non-zero status is rewritten, so once it is at
                // 0 later calls do not save it again.
                if (companyP.SubscriptionStatus != 0)
                {
                    await httpService.setToken();
                    Companies modifiedcompany = await _httpClient.GetFromJsonAsync<Companies>("/GetAllCompany", new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    // Two days back keeps any later days-left check on this record below one. Even
                    // with a 14-hour local offset the difference is about -34 hours, a Days value
                    // of -1.
                    modifiedcompany.SubscriptionStatus = 0;
                    modifiedcompany.TrialEndDate = DateTime.UtcNow.AddDays(-2);
                    await httpService.setToken();
                    JsonSerializerOptions saveOptions = new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    };
                    // The boolean reply is read but not used; the flow continues the same way
                    // whatever it says.
                    await (await _httpClient.PostAsJsonAsync("/SaveCompany", modifiedcompany, saveOptions)).Content.ReadFromJsonAsync<bool>(saveOptions);
                }
            }
            // A closed account gets only the dialog. noAccess and CanRender stay false and
            // visibleModules is not loaded, so the header renders without a sidebar or menus.
            if (ss.ExpirationReason == "account_closed")

            {
                canshowSub = true;

                // Rerender on the dispatcher so the newly flagged dialog is added, then wait a
                // second so the reference capture has set wrapSub before openDialog is called on
                // it.
                await this.InvokeAsync(async () => StateHasChanged());

                await Task.Delay(1000);

                wrapSub.openDialog("Account Closed", false, true);

            }
            else
            {
                // TimeSpan.Days truncates toward zero. With 30 hours left it gives 1 and keeps
                // access; with 20 hours left, or 12 hours past the end, it gives 0, so both of
                // those fall into the check below.
                var timeDif = companyP.TrialEndDate - DateTime.Now;


                if (timeDif.Days < 1)
                {
                    // Under a day left, access is denied only when the status is 0 and isSub is
                    // not true (false or null). A company with a status, or a subscription-trial
                    // company, continues to the modules load.
                    if (companyP.SubscriptionStatus == 0 && companyP.isSub != true)
                    {


                        // Blocks the header: the next render shows only the Logout button and, for
                        // canceled plans, the subscription dialog.
                        noAccess = true;

                        canshowSub = true;

                        await this.InvokeAsync(async () => StateHasChanged());

                        await Task.Delay(1000);
                        // Only a canceled plan opens the dialog; other blocked cases just get the
                        // Logout view.
                        if (ss.ExpirationReason == "canceled")
                        {

                            wrapSub.openDialog("Subscription Required", false, false);

                        }
                        StateHasChanged();



                    }
                    else
                    {
                        // Access granted: load the module list and allow the sidebar. hasLoaded
                        // records that setSubs has granted access.
                        visibleModules = await disableModules();
                        CanRender = true;
                        hasLoaded = true;

                    }
                }
                else
                {
                    // More than a day left takes the same access path as a company with a
                    // subscription.
                    visibleModules = await disableModules();
                    CanRender = true;
                    hasLoaded = true;
                }
            }

            // A company with status 0 but isSub true is a subscription trial: the side menu
            // switches to Requests, and the dropdowns built afterwards leave out the entries
            // barred to trials.
            if (companyP.SubscriptionStatus == 0 && companyP.isSub == true)
            {
                issubtrial = true;
                StateHasChanged();
            }


            return true;
        }

        public async void itemSel(MenuEventArgs<Syncfusion.Blazor.Navigations.MenuItem> args)
        {
#pragma warning disable
            if (args.Item != null && args.Item.Text == "Time Clock")
#pragma warning restore
            {
                timeClockPressed();
            }
        }

        /// <summary>
        /// Runs the whole first-load sequence once. Order matters: permissions must be set before
        /// loadListsList reads them, companyP must be loaded before the folder check and setSubs,
        /// and setSubs runs before loadActionList so issubtrial affects the cog entries. The method
        /// is async void, so the framework does not wait for it, and renders can happen while it is
        /// still loading.
        /// </summary>
        protected override async void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }

                // Created here and reused by the identify call below and by the chat entry in
                // MoreClick.
                JSscreen = new ScreenSizeJSInteropMain(JsRuntime);
                // Read once here; loadActionList later uses this stored value to add admin
                // entries.
                isAd = permissionsMethodsClient.isAdmin();
                // Not awaited; it only writes a console message for signed-out users.
                getAuthState();
                ObjectReference = DotNetObjectReference.Create(this);
                try
                {
                    // Cached permissions and the server's update stamp decide below whether the
                    // cache can be reused.
                    mibetix.shared.ModelsAuthCore.PermissionsMini perms = await localStorage.GetItemAsync<PermissionsMini>("perms");
                    mibetix.shared.ModelsAuthCore.PermissionsMini permsM = null;
                    await httpService.setToken();
                    // Server stamp of the last permissions change, compared with the cached copy's
                    // LastUpdated.
                    DateTime PDT = await _httpClient.GetFromJsonAsync<DateTime>("/GetLastUpdate", new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    // Company details are needed next for the folder name, the identify call and
                    // setSubs.
                    await httpService.setToken();
                    companyP = await _httpClient.GetFromJsonAsync<compDetailsDataNsv>("/GetAllCompanyDetailsNav", new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });

                    // The catalog with hyphens removed names the company folder, so "ab-cd"
                    // becomes "abcd". It is posted as a JSON string, and when the server reports
                    // no such folder a second call creates it.
                    string dbNameProc = companyP.CompanyCatalog.Replace("-", "");
                    var dbres2 = (await _httpClient.PostAsJsonAsync("/existsFolderCompany", dbNameProc.ToString())).Content;
                    if (!await dbres2.ReadFromJsonAsync<bool>())
                    {
                        var dbres3 = (await _httpClient.PostAsJsonAsync("/createNewAccountfoldersComp", dbNameProc.ToString())).Content;
                        await dbres3.ReadFromJsonAsync<bool>();
                    }


                    // Sends company fields to a client-side script to identify the session. Any
                    // failure, including a null field whose ToString throws, only hides the
                    // spinner, and loading continues.
                    try
                    {
                        await JSscreen.logRocketIdent(companyP.ProfileCompanyID.ToString(),
                                                      companyP.Email.ToString(),
                                                      companyP.Email.ToString(),
                                                      companyP.SubscriptionStatus.ToString(),
                                                      companyP.Industry.ToString(),
                                                      companyP.WorkPhone.ToString());
                    }
                    catch (Exception ex)
                    {
                        if (SpinnerObj != null)
                        {
                            await SpinnerObj.HideAsync();
                        }
                    }


                    // The cache is reused only when its LastUpdated equals the server stamp
                    // exactly; otherwise fresh permissions are fetched, stored under perms and
                    // applied.
                    if (perms == null || perms.LastUpdated != PDT)
                    {

                        await httpService.setToken();
                        permsM = await _httpClient.GetFromJsonAsync<mibetix.shared.ModelsAuthCore.PermissionsMini>("/getInitialPermissions",new JsonSerializerOptions
                        {
                            PropertyNameCaseInsensitive = false,
                            ReferenceHandler = ReferenceHandler.Preserve,
                            MaxDepth = 128
                        });

                        await localStorage.SetItemAsync<mibetix.shared.ModelsAuthCore.PermissionsMini>("perms", permsM);
                        await permissionsMethodsClient.setInitialPermissions(permsM);
                    }
                    else
                    {
                        await permissionsMethodsClient.setInitialPermissions(perms);
                    }
                    // The spinner is hidden once permissions are applied, while subscription
                    // checks and dropdown loading carry on.
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }

                    // setSubs runs only when access has not already been recorded and some
                    // permissions object is present, cached or freshly fetched.
                    if (!hasLoaded)
                    {
                        if (permsM != null || perms != null)
                        {
                            await setSubs();

                            await httpService.setToken();
                            // Fetched only on the path that runs setSubs, so the enterprise switch
                            // stays hidden otherwise.
                            var response = await _httpClient.GetFromJsonAsync<bool>("/GetIsEnterprise", new JsonSerializerOptions
                            {
                                PropertyNameCaseInsensitive = false,
                                ReferenceHandler = ReferenceHandler.Preserve,
                                MaxDepth = 128
                            });
                            _isEnterprise = response;

                            // The switch is enabled only for users allowed to edit layouts, on
                            // companies whose isSub is not true; every other case keeps it
                            // disabled.
                            if (permissionsMethodsClient != null && permissionsMethodsClient.Permission.EditLayouts == true && companyP.isSub != true)
                            {
                                configDis = false;
                            }
                            else
                            {
                                configDis = true;
                            }
                           

                        }
                        
                    }

                    // Both loaders overwrite the static status flags and append to the dropdown
                    // lists. loadListsList reads Permission, so it must follow
                    // setInitialPermissions.
                    await loadActionList();
                    await loadListsList();
                    // Sets the bell highlight from the overdue count before the rerender that
                    // shows the loaded state.
                    if (await getCRems() != 0)
                    {
                        arefiltersOn = true;
                    }
                    else
                    {
                        arefiltersOn = false;
                    }
                    StateHasChanged();
                }
                catch (Exception)
                {

                    // Any failure in the steps above lands here and skips the steps after it, so
                    // dropdowns or the bell state may stay at their defaults.
                    if (SpinnerObj != null)
                    {
                        await SpinnerObj.HideAsync();
                    }
                }

                try
                {
                    // On Android and iOS a foreground service is started through a scoped resolve,
                    // and both dispose methods stop it the same way. Resolution or start failures
                    // are caught and ignored.
                    if (DeviceInfo.Platform == DevicePlatform.iOS ||
                        DeviceInfo.Platform == DevicePlatform.Android)
                    {
                        using (var scope = ServiceProvider.CreateScope())
                        {
                            var backgroundKeepScreenBackgroundService = scope.ServiceProvider
                                .GetRequiredService<IForegroundServiceMain>();
                            backgroundKeepScreenBackgroundService.StartMainForegroundServiceCompat();
                        }
                    }
                }
                catch (Exception ex)
                {
                    var test = ex.Message;
                }

            }
        }

        bool shouldClose = true;

        /// <summary>
        /// Applies todisable2 again each time the side menu opens. For every name it hides the
        /// first matching top-level entry, hides matching children in any group, and removes
        /// matching entries from the lists dropdown. It iterates a copy of todisable2, so the field
        /// can change during the loop.
        /// </summary>
        public async void Opened()
        {
            foreach (string item in todisable2.ToList())
            {
                if (mainmenubar.Items.Any(x => x.Text == item))
                {
                    mainmenubar.Items.Where(x => x.Text == item).FirstOrDefault().Hidden = true;
                }

                foreach (var mi in mainmenubar.Items)
                {
                    if (mi.Items != null && mi.Items.Count > 0)
                    {
                        foreach (var cmi in mi.Items)
                        {

                            if (mi.Items.Any(x => x.Text == item))
                            {
                                mi.Items.Where(x => x.Text == item).FirstOrDefault().Hidden = true;
                            }
                            if (ListsDDB != null)
                            {
                                if (ListsDDB.Items.Any(x => x.Text == item))
                                {
                                    ListsDDB.Items.Remove(ListsDDB.Items.Where(x => x.Text == item).FirstOrDefault());
                                }
                            }
                        }
                    }
                }
            }
            StateHasChanged();

        }

        /// <summary>
        /// Runs when the side menu is created and decides which entries stay visible. When modules
        /// exist, a first phase hides every module entry and re-shows those allowed by both
        /// permission and the status flags. A second phase always runs: it refreshes permissions,
        /// collects disallowed names into the todisable2 field, reloads the status flags and adds
        /// switched-off modules. Finally it reveals the menu and sets openmenu.
        /// </summary>
        public async Task Created()
        {

            if (visibleModules.Count() > 0)
            {
                // todisable collects names that must stay hidden; the local todisable2 collects
                // names that were hidden and may be re-shown.
                List<string> todisable = new List<string>();
                var mainModules = visibleModules.ToList();
                // Declared in this block, so it is separate from the todisable2 field that Opened
                // reads; the field is filled only in the second phase.
                List<string> todisable2 = new List<string>();

                // Time Clock trace: with tsstatus true its name enters this list and it is hidden
                // below. todisable holds it only if a module of that name lacks permission, so
                // normally the re-show loop makes it visible again. With tsstatus false it stays
                // hidden.
                if (tsstatus)
                {
                    if (mainmenubar.Items.Any(x => x.Text == "Time Clock"))
                    {
                        todisable2.Add("Time Clock");
                    }
                }

                // Every module starts hidden and is listed for a possible re-show.
                foreach (var m in mainModules)
                {
                    todisable2.Add(m.Name);
                    if (mainmenubar.Items.Any(x => x.Text == m.Name))
                    {
                        mainmenubar.Items.Where(x => x.Text == m.Name).FirstOrDefault().Hidden = true;
                    }

                }

                if (mainmenubar.Items.Any(x => x.Text == "Time Clock"))
                {
                    mainmenubar.Items.Where(x => x.Text == "Time Clock").FirstOrDefault().Hidden = true;
                }

                // Same cache-or-refresh rule as on first render, repeated here so Permission is
                // current before it is read by reflection.
                var perms = await localStorage.GetItemAsync<mibetix.shared.ModelsAuthCore.PermissionsMini>("perms");
                DateTime? PDT = null;
                await httpService.setToken();
                PDT = await _httpClient.GetFromJsonAsync<DateTime>("/GetLastUpdate", new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                if (perms == null || perms.LastUpdated != PDT)
                {
                    await httpService.setToken();
                    var permsM = await _httpClient.GetFromJsonAsync<PermissionsMini>("/getInitialPermissions",new JsonSerializerOptions
                    {
                        PropertyNameCaseInsensitive = false,
                        ReferenceHandler = ReferenceHandler.Preserve,
                        MaxDepth = 128
                    });
                    await localStorage.SetItemAsync<PermissionsMini>("perms", permsM);
                    await permissionsMethodsClient.setInitialPermissions(permsM);
                }
                else
                {
                    await permissionsMethodsClient.setInitialPermissions(perms);
                }
                // For each module, VisibilityBinding must name a bool property on Permission; an
                // unknown name makes GetProperty return null and the GetValue call throw. A false
                // value with a matching top-level entry puts the module on the stay-hidden list.
                foreach (var m in mainModules)
                {

                    //if the item is disabled then remove it from the menu
                    var res = (bool)permissionsMethodsClient.Permission.GetType().GetProperty(m.VisibilityBinding).GetValue(permissionsMethodsClient.Permission);
                    var currlist = mainmenubar.Items;
                    if (res == false && currlist.Any(x => x.Text == m.Name))
                    {
                        todisable.Add(m.Name);

                    }


                }

                // These flags still hold the values from the startup loaders, or from an earlier
                // instance since they are static; /GetAllStatus is read only at the end of this
                // method.
                if (!invstatus)
                {
                    todisable.Add("Invoices");
                }
                if (!eststatus)
                {
                    todisable.Add("Estimates");
                }
                if (!projstatus)
                {
                    todisable.Add("Projects");
                }
                if (!assstatus)
                {
                    todisable.Add("Assets");
                }
                // Jobs being off takes the whole Work group and the job-related entries with it.
                if (!jobstatus)
                {
                    todisable.Add("Work");
                    todisable.Add("My Work");
                    todisable.Add("Jobs");
                    todisable.Add("Expenses");
                    todisable.Add("Purchase Orders");
                }

                // Timesheets is added unconditionally; when the menu has groups, the loop further
                // down removes it from the lists dropdown.
                todisable.Add("Timesheets");

                if (!psstatus)
                {
                    todisable.Add("Scheduling");
                }
                if (!repstatus)
                {
                    todisable.Add("Intelligence");
                }
                if (!contstatus)
                {
                    todisable.Add("Contracts");
                }

                // Names that must stay hidden are dropped from the re-show list; List.Remove takes
                // out only the first occurrence of each.
                foreach (var mm in mainModules.ToList())
                {
                    foreach (var itm in todisable)
                    {
                        if (itm.Equals(mm.Name))
                        {
                            todisable2.Remove(itm);
                        }
                    }
                }
                // Ensures the Work group is hidden at most once in the loop below.
                bool changedWork = false;

                // Re-shows every remaining entry. When jobs are off, the Work group is hidden on
                // the first pass, which needs this list to hold at least one name.
                foreach (string item in todisable2)
                {

                    if (mainmenubar.Items.Any(x => x.Text == item))
                    {
                        mainmenubar.Items.Where(x => x.Text == item).FirstOrDefault().Hidden = false;
                    }


                    if (mainmenubar.Items.Any(x => x.Text == "Work") && todisable.Contains("Jobs") && changedWork == false)
                    {
                        mainmenubar.Items.Where(x => x.Text == "Work").FirstOrDefault().Hidden = true;
                        changedWork = true;
                    }
                }

                // Hides disallowed children in every group and removes them from the lists
                // dropdown. The inner loop repeats the same checks once per child, with the same
                // result as a single pass.
                foreach (string item in todisable.ToList())
                {
                    foreach (var mi in mainmenubar.Items)
                    {
                        if (mi.Items != null && mi.Items.Count > 0)
                        {
                            foreach (var cmi in mi.Items)
                            {

                                if (mi.Items.Any(x => x.Text == item))
                                {
                                    mi.Items.Where(x => x.Text == item).FirstOrDefault().Hidden = true;
                                }
                                if (ListsDDB != null)
                                {
                                    if (ListsDDB.Items.Any(x => x.Text == item))
                                    {
                                        ListsDDB.Items.Remove(ListsDDB.Items.Where(x => x.Text == item).FirstOrDefault());
                                    }
                                }
                            }
                        }
                    }
                }

            }

            // Second phase, run even when no modules were returned.
            var mainModules2 = visibleModules.ToList();

            // Permissions are refreshed again with the same stamp comparison, so an update that
            // lands between the two phases is picked up.
            var perms2 = await localStorage.GetItemAsync<mibetix.shared.ModelsAuthCore.PermissionsMini>("perms");
            DateTime? PDT2 = null;
            await httpService.setToken();
            PDT2 = await _httpClient.GetFromJsonAsync<DateTime>("/GetLastUpdate",new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            if (perms2 == null || perms2.LastUpdated != PDT2)
            {
                await httpService.setToken();
                var permsM = await _httpClient.GetFromJsonAsync<PermissionsMini>("/getInitialPermissions",new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                });
                await localStorage.SetItemAsync<PermissionsMini>("perms", permsM);
                await permissionsMethodsClient.setInitialPermissions(permsM);
            }
            else
            {
                await permissionsMethodsClient.setInitialPermissions(perms2);
            }

            // Builds a flat list of child entries, then adds to the todisable2 field each module
            // whose permission is false and whose name appears at the top level or as a child.
            foreach (var m in mainModules2.ToList())
            {

                //if the item is disabled then remove it from the menu
                var res = (bool)permissionsMethodsClient.Permission.GetType().GetProperty(m.VisibilityBinding).GetValue(permissionsMethodsClient.Permission);
                //get items which have children then get each of those children

                var currlist = mainmenubar.Items;
                var subItem = new List<Syncfusion.Blazor.Navigations.MenuItem>();
                foreach (var mc in currlist.Where(x => x.Items != null && x.Items.Count > 0))
                {
                    subItem.AddRange(mc.Items);
                }
                if (res == false)
                {
                    if (currlist.Any(x => x.Text == m.Name) || subItem.Any(y => y.Text == m.Name))
                    {
                        todisable2.Add(m.Name);
                    }
                }
            }

            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            // Reloads the static flags from /GetAllStatus; on any failure the earlier values stay,
            // and the checks below use them.
            try
            {
                await httpService.setToken();
                options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                AllStatuses? response = await _httpClient.GetFromJsonAsync<AllStatuses>("/GetAllStatus", options);
                invstatus = response.GetInvoicingStatus;
                eststatus = response.GetEstimatesStatus;
                projstatus = response.SetProjectsStatus;
                assstatus = response.GetAssetsStatus;
                jobstatus = response.GetJobsStatus;
                psstatus = response.GetPSStatus;
                tsstatus = response.GetTSStatus;
                repstatus = response.GetReportingStatus;
                contstatus = response.GetContStatus;

            }
            catch (Exception ex) { }

            // Here Invoices being off also lists Purchase Orders, whereas the first phase ties
            // Purchase Orders to jobs.
            if (!invstatus)
            {
                todisable2.Add("Invoices");
                todisable2.Add("Purchase Orders");
            }
            if (!eststatus)
            {
                todisable2.Add("Estimates");
            }
            if (!projstatus)
            {
                todisable2.Add("Projects");
            }
            if (!assstatus)
            {
                todisable2.Add("Assets");
            }
            if (!psstatus)
            {
                todisable2.Add("Scheduling");
            }
            // Jobs being off lists the job children but not the Work group itself; the first phase
            // handles the group.
            if (!jobstatus)
            {

                todisable2.Add("My Work");
                todisable2.Add("Jobs");
                todisable2.Add("Expenses");

            }
            // Time Clock joins the list only when the timesheet status is off.
            if (!tsstatus)
            {
                todisable2.Add("Time Clock");
            }
            // Timesheets is always listed, so Opened keeps it out of the lists dropdown whenever
            // the menu has groups.
            todisable2.Add("Timesheets");
            if (!repstatus)
            {
                todisable2.Add("Intelligence");
            }

            if (!contstatus)
            {
                todisable2.Add("Contracts");
            }

            // Only now does the side menu become visible and the header show its menus; until this
            // point rendermenu kept the side menu hidden.
            rendermenu = "visiblemenu";
            openmenu = true;
            StateHasChanged();
        }

        /// <summary>
        /// Android and iOS always open the link in the same view through script, ignoring
        /// openInNewTab. Desktop opens a new tab through script when asked, and otherwise uses
        /// NavigationManager without a forced reload.
        /// </summary>
        public async Task NavigateToUrlAsync(string url, bool openInNewTab)
        {
            if (DeviceInfo.Current.Platform == DevicePlatform.Android || DeviceInfo.Current.Platform == DevicePlatform.iOS)
            {
                JSscreen = new ScreenSizeJSInteropMain(JsRuntime);
                await JSscreen.openLink(url, "_self");
            }
            else if (openInNewTab)
            {
                JSscreen = new ScreenSizeJSInteropMain(JsRuntime);
                await JSscreen.openLink(url, "_blank");
            }
            else
            {
                uriHelper.NavigateTo(url, false, false);
            }
        }

        /// <summary>
        /// Captured reminders dialog used by openRemsSelect on Android and iOS; it stays null until
        /// showRemDocs has added the component.
        /// </summary>
        public ToolRems toolRems;

        public bool showRemDocs = false;

        /// <summary>
        /// Used only by startGuidePopups.
        /// </summary>
        [Inject] private GuideMethods gm { get; set; }
        [Inject] private IJSRuntime JsRuntime { get; set; }
        [Inject] private AuthenticationStateProvider AuthenticationStateProvider { get; set; }
        public bool isAd;
        /// <summary>
        /// Each close handler clears its dialog's flag and rerenders, which removes the wrapper
        /// from the tree so the next open creates a new one; the event value is not used.
        /// </summary>
        private async void wrapClose(bool args)
        {
            this.canshowSub = false;
            this.StateHasChanged();
        }

        private async void wrapAdClose(bool args)
        {
            this.canShowAdmin = false;
            this.StateHasChanged();
        }

        /// <summary>
        /// Goes to /logout without a forced reload.
        /// </summary>
        public async void logOu()
        {
            uriHelper.NavigateTo("/logout");
        }

        private async void wrapCmpClose(bool args)
        {
            this.canShowCompAdmin = false;
            this.StateHasChanged();
        }
        private async void wrapAlertsClose(bool args)
        {
            this.canShowAlertsAdmin = false;
            this.StateHasChanged();
        }
        private async void wrapImportersClose(bool args)
        {
            this.canShowImportersAdmin = false;
            StateHasChanged();
        }

        /// <summary>
        /// Asks the guide service to update the guide popups for the given company; errors are
        /// swallowed and the result is true on every path.
        /// </summary>
        public async Task<bool> startGuidePopups(long companyID)
        {
            try
            {
                await gm.updateAllGuidePopups(companyID);
            }
            catch (Exception er)
            {

            }
            return true;
        }

        /// <summary>
        /// Script bridge. It is set on first render and replaced by NavigateToUrlAsync whenever
        /// that opens links through script.
        /// </summary>
        public ScreenSizeJSInteropMain JSscreen { get; set; }

        public async void checkChange(bool args)
        {
            await localStorage.SetItemAsync<bool>("isConfig", args);
            configChanged(args);
        }
        /// <summary>
        /// With a non-zero subscription status the switch value is stored under isConfig and passed
        /// to the parent. With status 0 the switch is reset to off, nothing is stored, and the
        /// subscription dialog opens instead. Example: a company at status 0 turning it on ends
        /// with iCch false and the dialog showing.
        /// </summary>
        private async void chbValChanged(ChangeEventArgs<bool> args)
        { 
                if (companyP.SubscriptionStatus !=0)
                {
                await localStorage.SetItemAsync<bool>("isConfig", args.Checked);
                configChanged(args.Checked);
                }
                else
                {

                    iCch = false;
                    canshowSub = true;

                    await this.InvokeAsync(async () => StateHasChanged());

                    await Task.Delay(1000);

                    wrapSub.openDialog("Account Management - Subscription Required", true, false);
                }
            

        }
        /// <summary>
        /// Runs when the switch is created. If isConfig was stored, it restores the value into the
        /// binding and the switch and tells the parent; with no stored key nothing changes and the
        /// parent is not called.
        /// </summary>
        public async Task onCreated()
        {

           
            if (await localStorage.ContainKeyAsync("isConfig"))
            {
                bool isCOnfig = await localStorage.GetItemAsync<bool>("isConfig");

                iCch = isCOnfig;
                isConf.Checked = isCOnfig;
                configChanged(isCOnfig);
                StateHasChanged();

            }
        }

        /// <summary>
        /// Set by setSubs when access is granted; OnAfterRender skips setSubs when it is already
        /// true.
        /// </summary>
        public bool hasLoaded { get; set; } = false;

        public async void RemsClick(MenuEventArgs args)
        {

        }

        /// <summary>
        /// Maps a lists entry to its route by Text; the texts must match those added in
        /// loadListsList. Suppliers and Timesheets need a non-zero subscription status; otherwise
        /// the subscription dialog opens with the usual flag, rerender and one-second wait.
        /// </summary>
        public async void ListsClick(MenuEventArgs args)
        {
            if (args.Item.Text == "Assets")
            {
                uriHelper.NavigateTo("/Objects/AssetPages/assetslist", false, false);
            }
            if (args.Item.Text == "Products")
            {
                uriHelper.NavigateTo("/Objects/InventoryPages/Inventorylist", false, false);
            }
            if (args.Item.Text == "Contracts")
            {
                uriHelper.NavigateTo("/Objects/ContractPages/contractslist", false, false);
            }
            if (args.Item.Text == "Customers")
            {
                uriHelper.NavigateTo("/CRM/CustomerPages/customerslist", false, false);
            }
            if (args.Item.Text == "Sites")
            {
                uriHelper.NavigateTo("/CRM/SitePages/siteslist", false, false);
            }
            if (args.Item.Text == "Contacts")
            {
                uriHelper.NavigateTo("/CRM/Contacts/contactslist", false, false);
            }
            if (args.Item.Text == "Suppliers")
            {
                if (companyP.SubscriptionStatus != 0)
                {
                    uriHelper.NavigateTo("/Purchasing/SupplierPages/supplierslist", false, false);
                }
                else
                {
                    canshowSub = true;

                    await this.InvokeAsync(async () => StateHasChanged());

                    await Task.Delay(1000);

                    wrapSub.openDialog("Your Subscription", true, false);
                }
            }
             
            if (args.Item.Text == "Users")
            {
                uriHelper.NavigateTo("/Work/UsersPages/userslist", false, false);
            }
            if (args.Item.Text == "Timesheets")
            {
              
                if (companyP.SubscriptionStatus != 0)
                {
                    uriHelper.NavigateTo("/Work/TimesheetPages/TimesheetsList", false, false);
                }
                else
                {
                    canshowSub = true;

                    await this.InvokeAsync(async () => StateHasChanged());

                    await Task.Delay(1000);

                    wrapSub.openDialog("Your Subscription", true, false);
                }
            }
           
        }

        /// <summary>
        /// Dispatches cog entries by Text, matching the texts added in loadActionList. Dialog
        /// entries show the spinner, set their flag, rerender, wait a second for the reference
        /// capture, open the dialog and hide the spinner. Other entries navigate to admin routes.
        /// </summary>
        public async void MoreClick(MenuEventArgs args)
        {
            if (args.Item.Text == "Company")
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
                canShowCompAdmin = true;

                await this.InvokeAsync(async () => StateHasChanged());

                await Task.Delay(1000);

                wrapCompanyAdmin.openDialog("Company Details", true, false);
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }
            if (args.Item.Text == "Subscription")
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
                canshowSub = true;

                await this.InvokeAsync(async () => StateHasChanged());

                await Task.Delay(1000);

                wrapSub.openDialog("Your Subscription", true, false);
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }
            if (args.Item.Text == "Settings")
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
                canShowAdmin = true;

                await this.InvokeAsync(async () => StateHasChanged());

                await Task.Delay(1000);

                wrapAdmin.openDialog("Settings", true, false);
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }
            if (args.Item.Text == "Forms")
            {
                uriHelper.NavigateTo("/Admin/FormsList", false, false);
            }
            if (args.Item.Text == "Alerts")
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
                // Alerts needs a non-zero subscription status; at status 0 the subscription dialog
                // opens in its place.
                if (companyP.SubscriptionStatus != 0)
                {
                    canShowAlertsAdmin = true;

                    await this.InvokeAsync(async () => StateHasChanged());

                    await Task.Delay(1000);

                    wrapAlertsAdmin.openDialog("Alerts Workflow", true, false);
                }
                else
                {
                    canshowSub = true;

                    await this.InvokeAsync(async () => StateHasChanged());

                    await Task.Delay(1000);

                    wrapSub.openDialog("Account Management - Subscription Required", true, false);
                }
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }
            if (args.Item.Text == "Developer")
            {
                uriHelper.NavigateTo("/Admin/APIDetails", false, false);
            }
            if (args.Item.Text == "Store")
            {
                uriHelper.NavigateTo("/Admin/StoreDetails", false, false);
            }
            if (args.Item.Text == "Sync")
            {
                uriHelper.NavigateTo("/Admin/SyncDetails", false, false);
            }
            if (args.Item.Text == "Import Data")
            {
                if (SpinnerObj != null)
                {
                    await SpinnerObj.ShowAsync();
                }
                if (companyP.SubscriptionStatus != 0)
                {
                    canShowImportersAdmin = true;

                    await this.InvokeAsync(async () => StateHasChanged());

                    await Task.Delay(1000);

                    wrapImportersAdmin.openDialog("Importers", true, false);
                }
                else
                {
                    canshowSub = true;

                    await this.InvokeAsync(async () => StateHasChanged());

                    await Task.Delay(1000);

                    wrapSub.openDialog("Your Subscription", true, false);
                }
                if (SpinnerObj != null)
                {
                    await SpinnerObj.HideAsync();
                }
            }
            if (args.Item.Text == "Tutorials")
            {
                // Tutorials open in a new tab on desktop and in the same view on mobile, following
                // NavigateToUrlAsync.
                await NavigateToUrlAsync("https://www.vendor-help.example/utilities/tutorials", true);
            }
            // Starts the support chat through script with company fields; any failure is ignored.
            if (args.Item.Text == "Start Chat")
            {
                try
                {
                    await JSscreen.loadStartChatTidio(companyP.ProfileCompanyID.ToString(),
                                                      companyP.Email.ToString(),
                                                      companyP.Email.ToString(),
                                                      companyP.SubscriptionStatus.ToString(),
                                                      companyP.WorkPhone.ToString());
                }
                catch (Exception)
                {
                }
            }
            if (args.Item.Text == "Internal Admin")
            {
                uriHelper.NavigateTo("/Admin/InternalAdmin", false, false);
            }
            if (args.Item.Text == "Sign out")
            {
                uriHelper.NavigateTo("/logout", false, false);
            }
        }

        /// <summary>
        /// Before the bell popup opens: reload the overdue count to set the icon, reload the
        /// reminder list, and rerender so the popup fragment sees both. Cancel stays false so the
        /// popup opens.
        /// </summary>
        public async Task OnDropDownButtonOpen(BeforeOpenCloseMenuEventArgs args)
        {

            if (await getCRems() != 0)
            {
                arefiltersOn = true;
            }
            else
            {
                arefiltersOn = false;
            }

            await getRems();
            await this.InvokeAsync(async () => StateHasChanged());

            args.Cancel = false;
            shouldClose = false;
        }

        /// <summary>
        /// Callback handed to ToolRems: it dismisses one reminder on the server, then reloads the
        /// list and count and rerenders through the dispatcher.
        /// </summary>
        public async void disnm(MiniReminder rem)
        {
            await httpService.setToken();
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            };
            await (await _httpClient.PutAsJsonAsync("/dismissReminderMini", rem, options)).Content.ReadFromJsonAsync<bool>(options);

            await getRems();
            if (await getCRems() != 0)
            {
                arefiltersOn = true;
            }
            else
            {
                arefiltersOn = false;
            }
            await InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Callback handed to ToolRems: IsCompleted true calls the complete endpoint, and false or
        /// null calls the uncomplete one. The list and count are not reloaded afterwards.
        /// </summary>
        public async void comnm(MiniReminder rem)
        {
            JsonSerializerOptions options;
            if (rem.IsCompleted == true)
            {
                await httpService.setToken();
                options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                await (await _httpClient.PutAsJsonAsync("/CompleteReminderMini", rem, options)).Content.ReadFromJsonAsync<bool>(options);
            }
            else
            {
                await httpService.setToken();
                options = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = false,
                    ReferenceHandler = ReferenceHandler.Preserve,
                    MaxDepth = 128
                };
                await (await _httpClient.PutAsJsonAsync("/UnCompleteReminderMini", rem, options)).Content.ReadFromJsonAsync<bool>(options);
            }
        }

        /// <summary>
        /// Overdue reminder count; a non-zero result turns the bell highlight on.
        /// </summary>
        public async Task<int> getCRems()
        {

            await httpService.setToken();
            return await _httpClient.GetFromJsonAsync<int>("/CountAllOverdueRemindersTask",new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });

        }

        public List<MiniReminder> upcomingReminders = new List<MiniReminder>();

        /// <summary>
        /// Loads the overdue reminders, then looks up a display name for each linked record. The
        /// checks run in a fixed order and each overwrites CurrentRelatedItemName, so when several
        /// IDs are set the last one wins: CustomerID 5 with InvoiceID 9 ends with the invoice
        /// number. Each set ID costs one sequential request, except orders.
        /// </summary>
        public async Task<bool> getRems()
        {



            await httpService.setToken();
            upcomingReminders = await _httpClient.GetFromJsonAsync<List<MiniReminder>>("/GetAllOverdueRemindersTaskMini",new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });

            // Iterates a copy while the entries' names are being set.
            foreach (var rem in upcomingReminders.ToList())
            {
                if (rem.CustomerID != null)
                {
                    rem.CurrentRelatedItemName = await getCust((int)rem.CustomerID);
                }
                if (rem.AssetID != null)
                {
                    rem.CurrentRelatedItemName = await getAsset((Guid)rem.AssetID);
                }
                if (rem.ActivityItemID != null)
                {
                    rem.CurrentRelatedItemName = await getJob((long)rem.ActivityItemID);
                }
                if (rem.ContactID != null)
                {
                    rem.CurrentRelatedItemName = await getContact((int)rem.ContactID);
                }
                if (rem.ContractID != null)
                {
                    rem.CurrentRelatedItemName = await getContract((long)rem.ContractID);
                }
                if (rem.InvoiceID != null)
                {
                    rem.CurrentRelatedItemName = await getInvoice((long)rem.InvoiceID);
                }
                if (rem.OrderID != null)
                {
                    rem.CurrentRelatedItemName = await getOrder((long)rem.OrderID);
                }
                if (rem.POID != null)
                {
                    rem.CurrentRelatedItemName = await getPO((long)rem.POID);
                }
                if (rem.StockID != null)
                {
                    rem.CurrentRelatedItemName = await getStock((long)rem.StockID);
                }
            }



            return true;
        }

        /// <summary>
        /// Returns the customer name from the mini customer endpoint.
        /// </summary>
        public async Task<string> getCust(int customerID)
        {
            await httpService.setToken();
            var response = await _httpClient.GetFromJsonAsync<MiniCustomer>("/GetCustomerByIdMini?id=" + customerID.ToString(), new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            return response.CustomerName;
        }

        /// <summary>
        /// Mobile bell path: show the spinner, pause briefly, load the reminders, add the ToolRems
        /// component by setting showRemDocs, and rerender. On desktop it waits a further second,
        /// and only then calls openD on the captured instance.
        /// </summary>
        public async Task openRemsSelect()
        {
            if (SpinnerObj != null)
            {
                await SpinnerObj.ShowAsync();
            }

            await Task.Delay(300);

            await getRems();
            showRemDocs = true;
            await this.InvokeAsync(async () => StateHasChanged());

            if (DeviceInfo.Platform != DevicePlatform.Android && DeviceInfo.Platform != DevicePlatform.iOS)
            {
                //wait widget to load data so it too can have the spinner
                await Task.Delay(1000);
            }

            await toolRems.openD();
            if (SpinnerObj != null)
            {
                await SpinnerObj.HideAsync();
            }
        }

        /// <summary>
        /// Labels a reminder with the linked asset's name.
        /// </summary>
        public async Task<string> getAsset(Guid assetID)
        {
            await httpService.setToken();
            var response = await _httpClient.GetFromJsonAsync<Assets>("/GetAssetById?id=" + assetID.ToString(),new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            return response.Name;

        }

        /// <summary>
        /// Labels a reminder with the linked job's details text.
        /// </summary>
        public async Task<string> getJob(long jobID)
        {
            await httpService.setToken();
            var response = await _httpClient.GetFromJsonAsync<Activities_Items>("/GetActivityItemById?id=" + jobID.ToString(),new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            return response.ActivityItemDetails;
        }

        /// <summary>
        /// Looks up the contact whose ID is passed and returns its full name.
        /// </summary>
        public async Task<string> getContact(int jobID)
        {
            await httpService.setToken();
            var response = await _httpClient.GetFromJsonAsync<Customers_Contacts>("/GetContactByIdAsync?id=" + jobID.ToString(),new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            return response.Fullname;
        }

        /// <summary>
        /// Labels a reminder with the linked contract's name.
        /// </summary>
        public async Task<string> getContract(long jobID)
        {
            await httpService.setToken();
            Customers_Contracts response = await _httpClient.GetFromJsonAsync<Customers_Contracts>("/GetContractByIDAsync?contractID=" + jobID.ToString(),new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            return response.ContractName;
        }

        /// <summary>
        /// Labels a reminder with the invoice number of the linked invoice.
        /// </summary>
        public async Task<string> getInvoice(long jobID)
        {
            await httpService.setToken();
            Sales_Invoices response = await _httpClient.GetFromJsonAsync<Sales_Invoices>("/GetSpecificInvoice?invoiceID=" + jobID.ToString(),new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            return response.InvoiceNo.ToString();
        }

        /// <summary>
        /// Orders are labelled with their own ID; no server call is made.
        /// </summary>
        public async Task<string> getOrder(long jobID)
        {
            return jobID.ToString();
        }

        /// <summary>
        /// Labels a reminder with the PurchaseOrderID from the server record.
        /// </summary>
        public async Task<string> getPO(long jobID)
        {
            await httpService.setToken();
            PurchaseOrders response = await _httpClient.GetFromJsonAsync<PurchaseOrders>("/GetSpecificPOrder?orderID=" + jobID.ToString(),new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            return response.PurchaseOrderID.ToString();
        }

        /// <summary>
        /// Labels a reminder with the linked stock item's name.
        /// </summary>
        public async Task<string> getStock(long jobID)
        {
            await httpService.setToken();
            var response = await _httpClient.GetFromJsonAsync<Stock>("/GetStockByIDAsync?stockID=" + jobID.ToString(),new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            return response.StockName.ToString();
        }

        /// <summary>
        /// Reads the startup statuses into the static flags, reads the catalog name, then appends
        /// cog entries in a fixed order. Example: a desktop admin on a company that is not a
        /// subscription trial, with forms off, isSub null and a non-matching catalog, gets Company,
        /// Subscription, Settings, Alerts and Import Data with crown icons, Tutorials, and Sign
        /// out.
        /// </summary>
        private async Task loadActionList()
        {

            await httpService.setToken();

            var response = await _httpClient.GetFromJsonAsync<List<StartupStatuses>>("/GetStartupStatus",new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });
            foreach (var stat in response)
            {
                // Each status record sets the flag whose name matches statusName. Unknown names
                // are ignored, and a name missing from the reply leaves its flag at the previous
                // value.
                if (stat.statusName == "invstatus")
                {
                    invstatus = stat.active;
                }

                if (stat.statusName == "eststatus")
                {
                    eststatus = stat.active;
                }
                if (stat.statusName == "projstatus")
                {
                    projstatus = stat.active;
                }
                if (stat.statusName == "assstatus")
                {
                    assstatus = stat.active;
                }
                if (stat.statusName == "jobstatus")
                {
                    jobstatus = stat.active;
                }

                if (stat.statusName == "formsstatus")
                {
                    formsstatus = stat.active;
                }

                if (stat.statusName == "psstatus")
                {
                    psstatus = stat.active;
                }
                if (stat.statusName == "tsstatus")
                {
                    tsstatus = stat.active;
                }
                if (stat.statusName == "repstatus")
                {
                    repstatus = stat.active;
                }

                if (stat.statusName == "contstatus")
                {
                    contstatus = stat.active;
                }


            }


            // Read as plain text, not JSON.
            compname = await _httpClient.GetStringAsync("/GetCatalog");


            // Company and Subscription go to admins whether or not the company is a subscription
            // trial.
            if (isAd) ActionItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Company" });
            if (isAd) ActionItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Subscription" });



            if (!issubtrial && isAd) ActionItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Settings" });
            if (formsstatus) ActionItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Forms" });
            // Alerts is offered to every non-trial user. A crown icon marks it when isSub is not
            // true, with an extra margin class on mobile.
            if (!issubtrial)
            {
                if (companyP.isSub != true)
                {
                    if (DeviceInfo.Current.Platform == DevicePlatform.Android || DeviceInfo.Current.Platform == DevicePlatform.iOS)
                    {
                        ActionItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Alerts", IconCss = "fa fa-crown mobStyle" });
                    }
                    else
                    {
                        ActionItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Alerts", IconCss = "fa fa-crown" });
                    }
                }
                else
                {
                    ActionItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Alerts" });
                }

            }

            // Import Data follows the same crown rule, but only for admins.
            if (!issubtrial && isAd)
            {
                if (companyP.isSub != true)
                {
                    if (DeviceInfo.Current.Platform == DevicePlatform.Android || DeviceInfo.Current.Platform == DevicePlatform.iOS)
                    {
                        ActionItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Import Data", IconCss = "fa fa-crown mobStyle" });
                    }
                    else
                    {
                        ActionItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Import Data", IconCss = "fa fa-crown" });
                    }
                }
                else
                {
                    ActionItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Import Data" });
                }

            }
            ActionItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Tutorials" });





            // A fixed catalog value unlocks the Internal Admin entry.
            if (compname == "grrla")
            {

                ActionItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Internal Admin" });
            }

            // Sign out is always the last entry.
            ActionItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Sign out" });
        }

        /// <summary>
        /// Reads the list statuses into the static flags, then appends entries by flag and view
        /// permission. Assets, Contracts and Sites also need their module on, Suppliers and
        /// Timesheets carry the crown when isSub is not true, and Users shows for staff viewers or
        /// admins. Returns true whenever it completes.
        /// </summary>
        private async Task<bool> loadListsList()
        {
            //Projects,Assets,Jobs,Contracts,Customers,Sites,Contacts,Suppliers,Users,Products,Timesheets
            await httpService.setToken();
            var response = await _httpClient.GetFromJsonAsync<List<StartupStatuses>>("/GetStartupListStatus",new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = false,
                ReferenceHandler = ReferenceHandler.Preserve,
                MaxDepth = 128
            });

            foreach (var stat in response)
            {
                // Same matching as in loadActionList, over the list-status endpoint; flags that
                // this reply does not mention keep the values loadActionList set.
                if (stat.statusName == "projstatus")
                {
                    projstatus = stat.active;
                }
                if (stat.statusName == "assstatus")
                {
                    assstatus = stat.active;
                }
                if (stat.statusName == "jobstatus")
                {
                    jobstatus = stat.active;
                }


                if (stat.statusName == "psstatus")
                {
                    psstatus = stat.active;
                }
                if (stat.statusName == "tsstatus")
                {
                    tsstatus = stat.active;
                }

                if (stat.statusName == "contstatus")
                {
                    contstatus = stat.active;
                }


            }

            // Requires Permission to be loaded; OnAfterRender calls this only after
            // setInitialPermissions.
            if (assstatus && permissionsMethodsClient.Permission.ViewAssets)
                ListsItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Assets" });
            if (contstatus && permissionsMethodsClient.Permission.ViewContracts)
                ListsItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Contracts" });
            if (permissionsMethodsClient.Permission.ViewCustomers)
                ListsItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Customers" });

            if (jobstatus && permissionsMethodsClient.Permission.ViewSites)
                ListsItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Sites" });
            if (permissionsMethodsClient.Permission.ViewContacts)
                ListsItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Contacts" });
            if (permissionsMethodsClient.Permission.ViewSuppliers)
            {
                if (companyP.isSub != true)
                {
                    if (DeviceInfo.Current.Platform == DevicePlatform.Android || DeviceInfo.Current.Platform == DevicePlatform.iOS)
                    {
                        ListsItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Suppliers", IconCss = "fa fa-crown mobStyle" });
                    }
                    else
                    {
                        ListsItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Suppliers", IconCss = "fa fa-crown" });
                    }
                }
                else
                {
                    ListsItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Suppliers" });
                }

            }
            if (permissionsMethodsClient.Permission.ViewStaff || permissionsMethodsClient.isAdmin())
                ListsItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Users" });
            if (permissionsMethodsClient.Permission.ViewStock)
                ListsItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Products" });
            if (permissionsMethodsClient.Permission.ViewTimesheet)
            {
                if (companyP.isSub != true)
                {
                    if (DeviceInfo.Current.Platform == DevicePlatform.Android || DeviceInfo.Current.Platform == DevicePlatform.iOS)
                    {
                        ListsItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Timesheets", IconCss = "fa fa-crown mobStyle" });
                    }
                    else
                    {
                        ListsItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Timesheets", IconCss = "fa fa-crown" });
                    }
                }
                else
                {
                    ListsItems.Add(new SplitButtons.DropDownMenuItem() { Text = "Timesheets" });
                }

            }

            return true;
        }

        public void OnDropDownButtonClose(BeforeOpenCloseMenuEventArgs args)
        {

        }

        private void HandleCustomEvent(Task<AuthenticationState> e)
        {
        }

        public bool canshowSub = false;
        public bool canShowAdmin = false;
        public bool canShowCompAdmin = false;
        public bool canShowAlertsAdmin = false;
        public bool canShowImportersAdmin = false;

        WrapperSubscriptionDialog wrapSub;
        WrapperAdminDialog wrapAdmin;
        WrapperCompanyDialog wrapCompanyAdmin;
        WrapperAlertsDialog wrapAlertsAdmin;
        WrapperImportersDialog wrapImportersAdmin;

        private async void showAuthState(Task<AuthenticationState> e)
        {
            var s = e.Result;
        }

        /// <summary>
        /// Awaits the cascading authentication state and only writes a console message when the
        /// user is not signed in; nothing else depends on it.
        /// </summary>
        private async void getAuthState()
        {
            var authState = await authenticationStateTask;

            if (!authState.User.Identity.IsAuthenticated)
            {
                Console.WriteLine("You're not logged in.");
            }
        }
        /// <summary>
        /// Clears this instance's menu and dropdown lists and stops the mobile foreground service
        /// started on first render, ignoring any failure. It then releases ObjectReference.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            AccountMenuItems.Clear();
            mainMenuItems.Clear();
            ListsItems.Clear();
            ActionItems.Clear();
            try
            {
                if (DeviceInfo.Platform == DevicePlatform.iOS ||
                    DeviceInfo.Platform == DevicePlatform.Android)
                {
                    using (var scope = ServiceProvider.CreateScope())
                    {
                        var backgroundKeepScreenBackgroundService = scope.ServiceProvider
                            .GetRequiredService<IForegroundServiceMain>();
                        backgroundKeepScreenBackgroundService.StopMainForegroundServiceCompat();

                    }
                }
            }
            catch (Exception ex)
            {
                var test = ex.Message;
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }

        /// <summary>
        /// Same cleanup as DisposeAsync, so either dispose path leaves the same state.
        /// </summary>
        public async void Dispose()
        {
            AccountMenuItems.Clear();
            mainMenuItems.Clear();
            ListsItems.Clear();
            ActionItems.Clear();
            try
            {
                if (DeviceInfo.Platform == DevicePlatform.iOS ||
                    DeviceInfo.Platform == DevicePlatform.Android)
                {
                    using (var scope = ServiceProvider.CreateScope())
                    {
                        var backgroundKeepScreenBackgroundService = scope.ServiceProvider
                            .GetRequiredService<IForegroundServiceMain>();
                        backgroundKeepScreenBackgroundService.StopMainForegroundServiceCompat();

                    }
                }
            }
            catch (Exception ex)
            {
                var test = ex.Message;
            }
            if (ObjectReference != null)
            {
                ObjectReference?.Dispose();
            }
        }
    }


}
