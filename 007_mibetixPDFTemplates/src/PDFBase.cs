using Microsoft.AspNetCore.Components;
using mibetix.shared.ModelsCore;
using mibetix.shared.ModelsEx;

namespace mibetix.PDFTemplates
{
    /// <summary>
    /// PDFBase class is the base component for the templates.
    /// </summary>
    public class PDFBase :ComponentBase
    {
        /// <summary>
        /// The setPageGenData is an asynchronous method that sets the content of a page and updates its state.
        /// </summary>
        /// <param name="page">
        /// The parameter "page" is of type "PageGen". It is used to assign the page content to the "thePage" variable in the code.
        /// </param>
        /// <returns>
        /// The method is returning a Task<bool>, which means it is an asynchronous operation that will eventually return a boolean value indicating the result of the operation. In this case, it always returns true.
        /// </returns>
        public async Task<bool> setPageGenData(PageGen page)
        {
            // This writes into the tps instance, which the parent may have passed in and so also
            // sees the change.
            tps.thePage = page;
            // This method is called from outside the render cycle, so a re-render is requested
            // explicitly. Without it the markup keeps showing the old thePage, or nothing if it
            // was null.
            StateHasChanged();
            return true;
        }
        /// <summary>
        /// The TemplateParams class is responsible for holding the parameters used by the templates.
        /// </summary>
        /// <value>
        /// The value of the TemplateParams parameter is an instance of the TemplateParams class.
        /// </value>
        [Parameter]
        public TemplateParams tps { get; set; } = new();
    }
}
