/*
 * A flat data holder with no logic. The members up to t are non-nullable value types, except the
 * strings c and t, so they take their type defaults when unset. The later flags and pin are
 * nullable.
 */
using System;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsCore
{
    public class CF
    {
        public System.Guid i { get; set; }
        public bool s { get; set; }
        public int x { get; set; }
        public int y { get; set; }
        public double h { get; set; }
        public double w { get; set; }
        public string? c { get; set; }
        public int ts { get; set; }
        public bool sl { get; set; }
        public int lx { get; set; }
        public int ly { get; set; }
        public double lh { get; set; }
        public double lw { get; set; }
        public string? t { get; set; }
        /// <summary>
        /// From here on the bools are nullable, so null is a third state separate from false.
        /// </summary>
        public Nullable<bool> cp { get; set; }
        public Nullable<bool> r { get; set; }
        public Nullable<bool> s1 { get; set; }
        public Nullable<bool> s2 { get; set; }
        public Nullable<bool> s3 { get; set; }
        public Nullable<bool> inv { get; set; }
        public Nullable<bool> s4 { get; set; }
        public Nullable<int> pin { get; set; }
        public Nullable<bool> ln { get; set; }
        public Nullable<bool> mf { get; set; }
        public Nullable<bool> vf { get; set; }
        public string? ass { get; set; }
        public string? fds { get; set; }
        public Nullable<bool> IsUserForm { get; set; }
        public Nullable<int> setcert { get; set; }

        /// <summary>
        /// Declared as plain strings but never set here, so a new instance holds null in all three.
        /// </summary>
        public string assetAssoc { get; set; }
        public string astTypeAssoc { get; set; }
        public string astSubTypeAssoc { get; set; }

    }

}
