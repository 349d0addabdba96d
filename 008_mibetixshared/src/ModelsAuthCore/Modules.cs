/*
 * Plain data record keyed by a Guid, holding text fields, a default ordering number, three
 * optional integers and a boolean flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using mibetix.Global;
using static System.Formats.Asn1.AsnWriter;

namespace mibetix.shared.ModelsAuthCore
{
    public class Modules
    {
        public Modules()
        {
        }

        [Key]
        public Guid ModuleID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Not nullable, so an unassigned value reads as 0.
        /// </summary>
        public int DefaultOrder { get; set; }

        /// <summary>
        /// R, G and B are nullable independently of each other, so any of them may be null while
        /// the others hold values.
        /// </summary>
        public int? R { get; set; }

        public int? G { get; set; }

        public int? B { get; set; }

        public string NavigationURI { get; set; }

        public string VisibilityBinding { get; set; }

        /// <summary>
        /// Defaults to false unless it is set.
        /// </summary>
        public bool isSetupModule { get; set; }
    }
}
