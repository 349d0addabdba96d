/*
 * Plain change-log row: a long Id, the user's Guid, a non-nullable Date, and nullable text for
 * table, keys, changed values, user name and entity ID.
 */
using System;
using mibetix.shared.ModelsCore;

namespace mibetix.shared.ModelsCore
{
    public class ChangeLog
    {
        public long Id { get; set; }
        public Guid User { get; set; }
        public DateTime Date { get; set; }
        public string? Table { get; set; }
        public string? KeyValues { get; set; }
        public string? ChangedValues { get; set; }
        public string? UserName { get; set; }
        public string? EntityID { get; set; }
    }
}
