/*
 * Keeps one hover flag for each section of the page: cover, footer, letter, quote items and
 * summary. Each mouse handler sets its section's flag to true, and the parameterless set methods
 * put flags back to false. The flags are independent, so more than one can be true at once.
 */
using mibetix.shared.ModelsEx;
using mibetix.PDFQuoteTemplates.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using mibetix.PDFQuoteTemplates.Basic;
using mibetix.PDFQuoteTemplates.Basic.ItemsTable;

namespace mibetix.PDFQuoteTemplates
{
    [Route("/PDFQuoteTemplates/MasterBasic")]
    public partial class MasterBasic : PDFBase, IDisposable, IAsyncDisposable
    {

        /// <summary>
        /// All flags start false, so no section counts as hovered until its mouse handler runs.
        /// </summary>
        bool mouseOverCover = false;
        bool mouseOverFooter = false;
        bool mouseOverLetter = false;
        bool mouseOverQuoteItems = false;
        bool mouseOverSummary = false;

        /// <summary>
        /// The event arguments are ignored, and only the flag changes.
        /// </summary>
        private void mouseCover(MouseEventArgs e)
        {
            mouseOverCover = true;
        }

        private void mouseFooter(MouseEventArgs e)
        {
            mouseOverFooter = true;
        }

        private void mouseLetter(MouseEventArgs e)
        {
            mouseOverLetter = true;
        }

        private void mouseSummary(MouseEventArgs e)
        {
            mouseOverSummary = true;
        }

        private void mouseQuoteItems(MouseEventArgs e)
        {
            mouseOverQuoteItems = true;
        }


        /// <summary>
        /// Each set method resets one flag to false and changes no other state.
        /// </summary>
        private void setCover()
        {
            mouseOverCover = false;
        }

        private void setFooter()
        {
            mouseOverFooter = false;
        }

        private void setBack()
        {
            mouseOverFooter = false;
        }

        private void setIntroduction()
        {
            mouseOverLetter = false;
        }

        private void setSummary()
        {
            mouseOverSummary = false;
        }

        private void setQuoteItems()
        {
            mouseOverQuoteItems = false;
        }


    }
}
