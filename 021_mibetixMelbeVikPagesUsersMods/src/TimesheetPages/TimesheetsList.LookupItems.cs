using System;
using System.Net.Http.Json;
using System.Text.Json;

// GroupAttribute stands in several parts and is built once, in 001 (same members); this repeat stays out of the build.
#if false
namespace Excubo.Generators.Grouping
{
    /// <summary>
    /// Allowed several times on one method; not inherited by overrides.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Method, Inherited = false, AllowMultiple = true)]
    sealed class GroupAttribute : Attribute
    {
        /// <summary>
        /// method_name may be left null when no method name is given.
        /// </summary>
        public GroupAttribute(Type group_type, string method_name = default)
        {
            GroupType = group_type;
            MethodName = method_name;
        }

        public Type GroupType { get; set; }
        public string MethodName { get; set; }
    }
}
#endif

namespace mibetix.MelbeVik.Pages.UsersMods.TimesheetPages
{
    /// <summary>
    /// Lookup item for list screens: an ID, null when none is chosen, and the text shown for it.
    /// </summary>
    public class SupplierL
    {
        public int? ID { get; set; }
        public string Text { get; set; }
    }
    /// <summary>
    /// Same shape as SupplierL, keyed by a Guid.
    /// </summary>
    public class AssetL
    {
        public Guid? ID { get; set; }
        public string Text { get; set; }
    }
    public class CustomerL
    {
        public int? ID { get; set; }
        public string Text { get; set; }
    }
    public class UserL
    {
        public Guid? ID { get; set; }
        public string Text { get; set; }
    }
    


}
