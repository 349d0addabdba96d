/*
 * Checks by reflection that every tab page type declares each name in TabParameters as a property
 * marked [Parameter], so JobsDetails can pass the same parameter set to any tab. Names are
 * compared without regard to case.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.AspNetCore.Components;
using mibetix.MelbeVik.Pages.Work.JobsPages.DetailsPages;
using Xunit;

namespace mibetix.Tests.Work
{
    /// <summary>
    /// JobsDetails shows each tab page with the same parameters (JobsDetails.AddPageParameters); a page that lacks
    /// one of them fails when the tab renders.
    /// </summary>
    public class JobsDetailsTabsTests
    {
        static readonly string[] TabParameters = { "fieldUpdatedCasc", "PanelGUID", "selContact", "ExpanderChangedd", "isVisExp", "expanderChanged", "tabRefresh" };

        /// <summary>
        /// JobsVisitsPage and JobsTasksPage are generic, so they are checked closed over long, the
        /// key type JobsDetails opens them with.
        /// </summary>
        [Theory]
        [InlineData(typeof(JobsDetailsPage))]
        [InlineData(typeof(JobsAddressPage))]
        [InlineData(typeof(JobsVisitsPage<long>))]
        [InlineData(typeof(JobsPartsPage))]
        [InlineData(typeof(JobsTasksPage<long>))]
        [InlineData(typeof(JobsTimesheetsPage))]
        [InlineData(typeof(JobsAssetsPage))]
        [InlineData(typeof(JobsFormsPage))]
        [InlineData(typeof(JobsLinkedItemsPage))]
        [InlineData(typeof(JobsSpareFieldsPage))]
        public void Every_tab_page_takes_the_parameters_JobsDetails_passes(Type page)
        {
            // Non-public instance properties are included, so a [Parameter] property is found
            // whatever its access modifier. The OrdinalIgnoreCase set means "selcontact" would
            // match "selContact".
            var parameters = page.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(p => p.GetCustomAttribute<ParameterAttribute>() != null)
                .Select(p => p.Name)
                .ToHashSet(StringComparer.OrdinalIgnoreCase);
            // Assert.All runs the check for every expected name, so a page missing several
            // parameters reports each one.
            Assert.All(TabParameters, name => Assert.Contains(name, parameters));
        }
    }
}
