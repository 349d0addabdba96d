/*
 * Supplies the three bill-type choices as TypeOfBillL ID/Text pairs with change notification.
 */
using PropertyChanged;
using System.Collections.ObjectModel;

namespace mibetix.shared.ModelsEx.MiniEntities;

[AddINotifyPropertyChangedInterface]
public class TypeOfBillL
{
    public int? ID { get; set; }
    public string Text { get; set; }
}

public class TypeOfBill
{
    /// <summary>
    /// Customer 0, Site 1 and OEM 2, built as a new collection on each read.
    /// </summary>
    public ObservableCollection<TypeOfBillL> TypeOfBillItems
    {
        get
        {
            return new ObservableCollection<TypeOfBillL>()
            {
                new TypeOfBillL() { ID = 0, Text = "Customer" },
                new TypeOfBillL() { ID = 1, Text = "Site" },
                new TypeOfBillL() { ID = 2, Text = "OEM" },
            };
        }
    }
}
