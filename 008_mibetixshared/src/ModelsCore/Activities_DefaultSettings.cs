namespace mibetix.shared.ModelsCore;

// Written for 022's JobsDetailsPage, which keeps a list of a job's default settings (defOptions); no caller reads a
// member of it, so it has none.
public class Activities_DefaultSettings
{
}
