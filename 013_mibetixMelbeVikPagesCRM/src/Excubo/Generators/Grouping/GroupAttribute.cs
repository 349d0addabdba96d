/*
 * Marks a method, possibly more than once, with a group type and an optional method name for a
 * source generator to read.
 */
using System;

namespace Excubo.Generators.Grouping;

/// <summary>
/// Attribute consumed by source generator.
/// </summary>
[AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = true)]
sealed class GroupAttribute : Attribute
{
    public GroupAttribute(Type group_type, string? method_name = null)
    {
        GroupType = group_type;
        // A null method name is stored as given.
        MethodName = method_name;
    }
    public Type? GroupType { get; set; }
    public string? MethodName { get; set; }
}
