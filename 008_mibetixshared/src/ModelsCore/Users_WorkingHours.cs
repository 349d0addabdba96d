/*
 * Working-hours record for one profile, holding up to three weekly shift blocks. Each block gives
 * a nullable start and end DateTime for every day from Monday to Sunday, plus a nullable
 * WorksWeekend flag. Every value is independent, so a day with no hours simply stays null.
 * UsesShiftPattern, CurrentShift and NumberOfShifts are plain values here, and nothing in this
 * class links them to the block that applies.
 */
using System;

namespace mibetix.shared.ModelsCore
{
    public class Users_WorkingHours
    {
        public long WorkingHoursID { get; set; }
        public Guid ProfileID { get; set; }
        public bool UsesShiftPattern { get; set; }
        public int CurrentShift { get; set; }
        public int NumberOfShifts { get; set; }
        /// <summary>
        /// Start and End are separate properties, so nothing here requires End to follow Start or
        /// both to be set together.
        /// </summary>
        public DateTime? Shift1MonStart { get; set; }
        public DateTime? Shift1MonEnd { get; set; }
        public DateTime? Shift1TueStart { get; set; }
        public DateTime? Shift1TueEnd { get; set; }
        public DateTime? Shift1WedStart { get; set; }
        public DateTime? Shift1WedEnd { get; set; }
        public DateTime? Shift1ThuStart { get; set; }
        public DateTime? Shift1ThuEnd { get; set; }
        public DateTime? Shift1FriStart { get; set; }
        public DateTime? Shift1FriEnd { get; set; }
        public DateTime? Shift1SatStart { get; set; }
        public DateTime? Shift1SatEnd { get; set; }
        public DateTime? Shift1SunStart { get; set; }
        public DateTime? Shift1SunEnd { get; set; }
        /// <summary>
        /// Stored beside the Saturday and Sunday times, but the class never checks it against them,
        /// so the two can disagree.
        /// </summary>
        public bool? Shift1WorksWeekend { get; set; }
        /// <summary>
        /// The Shift2 block repeats the Shift1 layout property for property, so a change to one
        /// block's shape needs the same change in the other two.
        /// </summary>
        public DateTime? Shift2MonStart { get; set; }
        public DateTime? Shift2MonEnd { get; set; }
        public DateTime? Shift2TueStart { get; set; }
        public DateTime? Shift2TueEnd { get; set; }
        public DateTime? Shift2WedStart { get; set; }
        public DateTime? Shift2WedEnd { get; set; }
        public DateTime? Shift2ThuStart { get; set; }
        public DateTime? Shift2ThuEnd { get; set; }
        public DateTime? Shift2FriStart { get; set; }
        public DateTime? Shift2FriEnd { get; set; }
        public DateTime? Shift2SatStart { get; set; }
        public DateTime? Shift2SatEnd { get; set; }
        public DateTime? Shift2SunStart { get; set; }
        public DateTime? Shift2SunEnd { get; set; }
        public bool? Shift2WorksWeekend { get; set; }
        /// <summary>
        /// Shift3 is the last block, and a fourth shift would need a new set of fifteen properties.
        /// </summary>
        public DateTime? Shift3MonStart { get; set; }
        public DateTime? Shift3MonEnd { get; set; }
        public DateTime? Shift3TueStart { get; set; }
        public DateTime? Shift3TueEnd { get; set; }
        public DateTime? Shift3WedStart { get; set; }
        public DateTime? Shift3WedEnd { get; set; }
        public DateTime? Shift3ThuStart { get; set; }
        public DateTime? Shift3ThuEnd { get; set; }
        public DateTime? Shift3FriStart { get; set; }
        public DateTime? Shift3FriEnd { get; set; }
        public DateTime? Shift3SatStart { get; set; }
        public DateTime? Shift3SatEnd { get; set; }
        public DateTime? Shift3SunStart { get; set; }
        public DateTime? Shift3SunEnd { get; set; }
        public bool? Shift3WorksWeekend { get; set; }
    }
}
