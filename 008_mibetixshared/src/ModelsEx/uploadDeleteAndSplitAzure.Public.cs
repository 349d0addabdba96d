/*
 * Describes one page operation on a document: page name and number, rotation angle with a rotate
 * flag, and a new name.
 */
using Microsoft.AspNetCore.Components.Forms;

namespace mibetix.shared.ModelsEx
{
    public class uploadDeleteAndSplitAzure
    {
        public long docID { get; set; }

        public string? pageName { get; set; }

        public int pageN { get; set; }

        public int angle { get; set; }

        public string? newName { get; set; }

        public bool rotate { get; set; }
    }
}
