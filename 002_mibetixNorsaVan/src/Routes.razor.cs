/*
 * Renders the application shell. Authentication state is cascaded to everything under a Router
 * whose route table comes from this assembly plus thirteen page assemblies, each located through a
 * type it contains. Route matches go to AuthorizeRouteView with MainLayout as fallback layout.
 * Misses show a short notice in MainLayout. The tree mirrors Main, sequence number for sequence
 * number.
 */
using System.Reflection;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using mibetix.NorsaVan.Shared;
using mibetix.MelbeVik.Pages.Admin;
using mibetix.MelbeVik.Pages.AdminForms;
using mibetix.MelbeVik.Pages.Billing.InvoicesPages;
using mibetix.MelbeVik.Pages.CRM.CustomerPages;
using mibetix.MelbeVik.Pages.EstimatesMods.EstimatesPages;
using mibetix.MelbeVik.Pages.Inventory.InventoryPages;
using mibetix.MelbeVik.Pages.Objects.AssetPages;
using mibetix.MelbeVik.Pages.ProjectsMod.ProjectPages;
using mibetix.MelbeVik.Pages.Purchasing.PurchaseOrdersPages;
using mibetix.MelbeVik.Pages.UsersMods.UsersPages;
using mibetix.MelbeVik.Pages.Work.JobsPages;
using mibetix.MelbeVik.TimeSheetCard;

namespace mibetix.NorsaVan
{


    public class Routes : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingAuthenticationState>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(routerBuilder =>
            {
                routerBuilder.OpenComponent<Router>(2);
                // GetType() returns the runtime type, so a subclass declared in another assembly
                // would make that assembly the AppAssembly instead.
                routerBuilder.AddComponentParameter(3, "AppAssembly", GetType().Assembly);
                // Several of these types may live in one assembly; each entry exists only to reach
                // its assembly, not the type itself.
                routerBuilder.AddComponentParameter(4, "AdditionalAssemblies", new Assembly[]
                {
                    typeof(InvoicesList).Assembly,
                    typeof(CustomersList).Assembly,
                    typeof(InventoryList).Assembly,
                    typeof(mibetix.MelbeVik.Pages.Importer.Importer).Assembly,
                    typeof(AssetsList).Assembly,
                    typeof(PurchaseOrdersList).Assembly,
                    typeof(UsersList).Assembly,
                    typeof(EstimatesList).Assembly,
                    typeof(JobsList).Assembly,
                    typeof(ProjectsList).Assembly,
                    typeof(CompanyDetails).Assembly,
                    typeof(FormsList).Assembly,
                    typeof(TimesheetsCard).Assembly
                });
                routerBuilder.AddAttribute(5, "Found", (RenderFragment<RouteData>)(routeData => viewBuilder =>
                {
                    viewBuilder.OpenComponent<AuthorizeRouteView>(6);
                    // RouteData carries the page type and parameters that AuthorizeRouteView
                    // renders after its authorization check.
                    viewBuilder.AddComponentParameter(7, "RouteData", routeData);
                    viewBuilder.AddComponentParameter(8, "DefaultLayout", typeof(MainLayout));
                    viewBuilder.CloseComponent();
                }));
                routerBuilder.AddAttribute(9, "NotFound", (RenderFragment)(notFoundBuilder =>
                {
                    notFoundBuilder.OpenComponent<LayoutView>(10);
                    notFoundBuilder.AddComponentParameter(11, "Layout", typeof(MainLayout));
                    // LayoutView renders this child content in the Body slot of the given layout.
                    notFoundBuilder.AddAttribute(12, "ChildContent", (RenderFragment)(contentBuilder =>
                    {
                        // Added as raw markup, so the string is emitted as HTML rather than
                        // escaped text.
                        contentBuilder.AddMarkupContent(13, "<p>Sorry, there's nothing at this address.</p>");
                    }));
                    notFoundBuilder.CloseComponent();
                }));
                routerBuilder.CloseComponent();
            }));
            // Closes the CascadingAuthenticationState opened first; closes run in reverse order of
            // opens.
            builder.CloseComponent();
        }
    }
}
