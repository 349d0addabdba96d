/*
 * Carries a set of identifiers in one object: an integer id, one required Guid and five optional
 * Guids.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace mibetix.shared.ModelsAuthCore
{
    public class AccordianDataPassArgs
    {

        public int AccordianDataPassID { get; set; }

        public Guid CycleToLayoutDataID { get; set; }


        /// <summary>
        /// These five are nullable, so null marks a slot left without an id.
        /// </summary>
        public Guid? SilentDataPassID1 { get; set; }
        public Guid? SilentDataPassID2 { get; set; }
        public Guid? SilentDataPassID3{ get; set; }
        public Guid? SilentDataPassID4 { get; set; }
        public Guid? SilentDataPassID5 { get; set; }


    }
}
