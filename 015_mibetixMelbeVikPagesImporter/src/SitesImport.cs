using mibetix.shared.ModelsCore;

namespace mibetix.MelbeVik.Pages.Importer;

/// <summary>
/// Imports sites from an Excel sheet (scs 1: the rows are flagged as sites, linked to their parent by ParentSiteYourID).
/// </summary>
public class SitesImport : SheetImport<Customers>
{
    protected override string ItemsName => "Sites";

    protected override int? Scs => 1;
}
