/*
 * Records one plan file: its type text, size, name, when and by whom it was added, and an optional
 * link to its Documents row through DocumentID and Document.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace mibetix.shared.ModelsCore
{
    public partial class Plans
    {

        public long PlanPageID { get; set; }

        public string FileType { get; set; }

        public Nullable<long> DocumentID { get; set; }

        public Nullable<long> FileSize { get; set; }

        public string Name { get; set; }

        public Nullable<System.DateTime> DateAdded { get; set; }

        public string AddedBy { get; set; }

        public virtual Documents Document { get; set; }
    }
}
