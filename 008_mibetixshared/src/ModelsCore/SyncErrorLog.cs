/*
 * Holds one logged error: a long key, a nullable level and text fields for module, name, message
 * and line, and a creation time.
 */
namespace mibetix.shared.ModelsCore;

public class SyncErrorLog
{
    public long SyncErrorID { get; set; }

    public int? ErrorLevel { get; set; }

    public string? ModuleName { get; set; }

    public string? ErrorName { get; set; }

    public string? ErrorMessage { get; set; }

    public string? ErrorLine { get; set; }

    public DateTime? DateCreated { get; set; }
}
