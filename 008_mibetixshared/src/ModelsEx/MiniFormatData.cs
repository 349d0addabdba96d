namespace mibetix.shared.ModelsEx
{
    // Written for 022's JobsPartsPage, which takes it as a two-way bound parameter (miniFormatData / miniFormatDataChanged)
    // and hands it back to its parent unchanged; no caller reads a member of it, so it has none.
    public class MiniFormatData
    {
    }
}
