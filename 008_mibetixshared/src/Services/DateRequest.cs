/*
 * Describes a date range with an identifier. Equality against another DateRequest compares only
 * RequestID, while equality against a DateTime tests whether it falls inside the range. ToArray
 * expands the range into day-by-day values.
 */
namespace mibetix.shared.Services
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;



    [Serializable]
    [DataContract]
    public class DateRequest : IEquatable<DateTime>
    {
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public Guid RequestID { get; set; }
        [System.Reflection.Obfuscation(Exclude = true, Feature = "all", StripAfterObfuscation = true)]
        bool IEquatable<DateTime>.Equals(DateTime other)
        {
            // Both ends are inclusive and times count: with EndDate at 3 Mar 00:00, the value 3
            // Mar 00:00 matches but 3 Mar 12:00 does not.
            if (other >= StartDate && other <= EndDate)
                return true;
            return false;
        }

        public override bool Equals(object obj)
        {
            // Two requests are equal when their RequestID values match, whatever dates they hold.
            if (obj is DateRequest)
                return (obj as DateRequest).RequestID == this.RequestID;
            else
                if (obj is DateTime)
            {
                DateTime val = (DateTime)obj;
                if (val >= StartDate && val <= EndDate)
                    return true;
            }
            return false;
        }

        internal bool Contains(DateTime datetime)
        {
            return datetime >= this.StartDate && datetime <= this.EndDate;
        }

        public DateTime[] ToArray()
        {
            // The loop adds one day at a time and stops only once the value reaches or passes
            // EndDate, so the last element can go past it: 1 Mar 00:00 to 2 Mar 12:00 gives 1 Mar,
            // 2 Mar and 3 Mar.
            if (this.StartDate < this.EndDate)
            {
                DateTime d = this.StartDate;
                List<DateTime> datetimes = new List<DateTime>();
                datetimes.Add(d);
                while (d < this.EndDate)
                {
                    d = d.AddDays(1);
                    datetimes.Add(d);
                }

                return datetimes.ToArray();
            }
            else
            {
                // Equal or reversed dates give a two-element array with EndDate first, so equal
                // dates give the same value twice.
                return new DateTime[2] { this.EndDate, this.StartDate };
            }
        }
    }

}
