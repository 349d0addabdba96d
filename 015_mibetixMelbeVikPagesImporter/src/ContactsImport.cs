using mibetix.shared.ModelsCore;

namespace mibetix.MelbeVik.Pages.Importer;

/// <summary>
/// Imports contacts from an Excel sheet; ImporterDialog links each row to its customer by ParentCustomerYourID.
/// </summary>
public class ContactsImport : SheetImport<Customers_Contacts>
{
    protected override string ItemsName => "Contacts";
}
