using mibetix.shared.ModelsCore;

namespace mibetix.MelbeVik.Pages.Importer;

/// <summary>
/// Imports customers from an Excel sheet (scs 0: the rows are flagged as customers).
/// </summary>
public class CustomersImport : SheetImport<Customers>
{
    protected override string ItemsName => "Customers";

    protected override int? Scs => 0;
}
