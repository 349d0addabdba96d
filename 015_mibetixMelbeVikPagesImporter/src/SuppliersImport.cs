using mibetix.shared.ModelsCore;

namespace mibetix.MelbeVik.Pages.Importer;

/// <summary>
/// Imports suppliers from an Excel sheet (scs 2: the rows are flagged as neither customers nor sites).
/// </summary>
public class SuppliersImport : SheetImport<Customers>
{
    protected override string ItemsName => "Suppliers";

    protected override int? Scs => 2;
}
