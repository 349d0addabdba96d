using mibetix.shared.ModelsCore;

namespace mibetix.MelbeVik.Pages.Importer;

/// <summary>
/// Imports assets from an Excel sheet; ImporterDialog links each row to its customers by BelongsToYourID and CurrentClientYourID.
/// </summary>
public class AssetsImport : SheetImport<Assets>
{
    protected override string ItemsName => "Assets";
}
