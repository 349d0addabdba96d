/*
 * Stores one GPS reading for a user profile: position, speed, altitude, direction, battery level
 * and time, all nullable except the key and ProfileDataID.
 */
using System;

namespace mibetix.shared.ModelsAuthCore
{
    public class GPSTrackingData
    {
        // primary key
        public long UserGPSTrackID { get; set; }
        // battery charge level, fail safe method
        public double? BatteryPower { get; set; }
        // straight off the gps
        public double? Speed { get; set; }
        // straight off the gps
        public double? Altitude { get; set; }
        // straight off the gps
        public double? Direction { get; set; }
        // gps coord
        public double? Latitude { get; set; }
        // gps coord
        public double? Longitude { get; set; }
        // The Precise Time of this GPS
        public DateTime? CurrentDateTime { get; set; }
        // link to user
        public int ProfileDataID { get; set; }

        /// <summary>
        /// This reference stands for the same profile as the int ProfileDataID; nothing in this
        /// class keeps the two in step.
        /// </summary>
        public virtual ProfileData ProfileData { get; set; } = null!;
    }
}
