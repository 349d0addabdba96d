/*
 * Holds one record as a flat set of auto-properties with no logic, validation or change
 * notification. Aid, a Guid, is the only member that cannot be null. Every other value, whether
 * int, double, bool, DateTime or string, is nullable, so a freshly built instance has them all
 * null and readers must handle that. Several groups repeat one shape under numbered names: a1 to
 * a4, s1 to s4, si1 to si3, sb1 to sb3, sdt1 to sdt3, URL1 to URL4 and the Spare* members.
 */
using System;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsCore
{
    /// <summary>
    /// Plain data class: setting one property never changes another, and nothing here keeps any
    /// pair of values consistent.
    /// </summary>
    public class AST
    {
        /// <summary>
        /// The only non-nullable member, so it always holds a value even when every other field of
        /// the record is empty.
        /// </summary>
        public System.Guid Aid { get; set; }
        public Nullable<int> ocrf { get; set; }
        public Nullable<int> cccref { get; set; }
        public Nullable<int> bcref { get; set; }
        public string? pn { get; set; }
        public string? a1 { get; set; }
        public string? a2 { get; set; }
        public string? a3 { get; set; }
        public string? a4 { get; set; }
        public string? cty { get; set; }
        public string? st { get; set; }
        public string? pc { get; set; }
        public string? ctr { get; set; }
        public string? URI { get; set; }
        public string? IP { get; set; }
        public string? prt { get; set; }
        public string? bc1 { get; set; }
        public string? bc2 { get; set; }
        public string? rf1 { get; set; }
        public string? rf2 { get; set; }
        public string? snm { get; set; }
        public string? slc { get; set; }
        public Nullable<int> tid { get; set; }
        public Nullable<int> stid { get; set; }
        public string? ASTNm { get; set; }
        public string? ATNm { get; set; }
        /// <summary>
        /// ht, wi and dp are nullable doubles with no range check, so negative or zero values are
        /// stored exactly as given.
        /// </summary>
        public Nullable<double> ht { get; set; }
        public Nullable<double> wi { get; set; }
        public Nullable<double> dp { get; set; }
        /// <summary>
        /// W1s and W1e, like W2s and W2e further down, are separate nullable DateTimes; nothing
        /// here requires one to come before the other.
        /// </summary>
        public Nullable<DateTime> W1s { get; set; }
        public Nullable<DateTime> W1e { get; set; }
        public string? ADt { get; set; }
        public string? s1 { get; set; }
        public string? s2 { get; set; }
        public string? s3 { get; set; }
        public string? s4 { get; set; }
        /// <summary>
        /// Nullable bools have three states, so any reader that needs a plain bool must decide how
        /// to treat null as distinct from false.
        /// </summary>
        public Nullable<bool> oRp { get; set; }
        public Nullable<bool> oSt { get; set; }
        public Nullable<double> tp { get; set; }
        public Nullable<double> pr { get; set; }
        public Nullable<double> wt { get; set; }
        public string? Nm { get; set; }
        public Nullable<double> cp { get; set; }
        public Nullable<bool> ina { get; set; }
        public Nullable<bool> ac { get; set; }
        public string? OrCNm { get; set; }
        public string? BlCNm { get; set; }
        public string? CClNm { get; set; }
        public string? tJid { get; set; }
        public string? tJdts { get; set; }
        public Nullable<bool> dm { get; set; }
        public Nullable<int> si1 { get; set; }
        public Nullable<int> si2 { get; set; }
        public Nullable<int> si3 { get; set; }
        /// <summary>
        /// The Spare* members carry no logic here; any meaning they have comes only from code that
        /// reads or writes them.
        /// </summary>
        public Nullable<DateTime> SpareDate1 { get; set; }
        public Nullable<DateTime> SpareDate2 { get; set; }
        public Nullable<DateTime> SpareTime1 { get; set; }
        public Nullable<DateTime> SpareTime2 { get; set; }
        public Nullable<long> SpareNum1 { get; set; }
        public Nullable<long> SpareNum2 { get; set; }
        public Nullable<int> SpareDropDown1 { get; set; }
        public Nullable<int> SpareDropDown2 { get; set; }
        public Nullable<int> SpareDropDown3 { get; set; }
        public Nullable<int> SpareDropDown4 { get; set; }
        public string? SpareTextbox4 { get; set; }
        public string? SpareTextbox3 { get; set; }
        public string? SpareTextbox2 { get; set; }
        public string? SpareTextbox1 { get; set; }
        public Nullable<long> SpareNum3 { get; set; }
        public Nullable<long> SpareNum4 { get; set; }
        public string? AHN { get; set; }
        /// <summary>
        /// ALong and ALat are nullable doubles with no range check.
        /// </summary>
        public Nullable<double> ALong { get; set; }
        public Nullable<double> ALat { get; set; }
        public Nullable<DateTime> W2s { get; set; }
        public Nullable<DateTime> W2e { get; set; }
        public Nullable<bool> oHr { get; set; }
        public Nullable<bool> isV { get; set; }
        public Nullable<bool> isE { get; set; }
        public Nullable<int> VPY { get; set; }
        public string? URL1 { get; set; }
        public string? URL2 { get; set; }
        public string? URL3 { get; set; }
        public string? URL4 { get; set; }
        public Nullable<bool> sb1 { get; set; }
        public Nullable<bool> sb2 { get; set; }
        public Nullable<bool> sb3 { get; set; }
        public Nullable<DateTime> sdt1 { get; set; }
        public Nullable<DateTime> sdt2 { get; set; }
        public Nullable<DateTime> sdt3 { get; set; }
    }
}
