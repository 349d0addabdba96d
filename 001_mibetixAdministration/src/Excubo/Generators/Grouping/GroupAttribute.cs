/*
 * Defines an attribute holding a group type and an optional method name. One method may carry
 * several of these, and overriding methods do not inherit them.
 */
using System;
using Excubo.Generators.Grouping;

namespace Excubo.Generators.Grouping
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = true)]
    internal sealed class GroupAttribute : Attribute
    {
        public Type GroupType { get; set; }
        public string MethodName { get; set; }

        /// <summary>
        /// Leaving out method_name keeps MethodName null.
        /// </summary>
        public GroupAttribute(Type group_type, string method_name = null)
        {
            GroupType = group_type;
            MethodName = method_name;
        }
    }
}
