/*
 * Supplies fixed stock-type choices as StockTypeL ID/Text pairs for binding. Each getter builds a
 * new collection on every read, so changes made to one returned list never appear in the next
 * read, and two bindings never share an instance.
 */
using PropertyChanged;
using System.Collections.ObjectModel;

namespace mibetix.shared.ModelsEx.MiniEntities;

[AddINotifyPropertyChangedInterface]
public class StockTypeL
{
    public int? ID { get; set; }
    public string Text { get; set; }
}

public class StockType
{
    /// <summary>
    /// Five entries, IDs 0 to 4, the only list that includes Traceable (4).
    /// </summary>
    public ObservableCollection<StockTypeL> StockTypeItemsAI
    {
        get
        {
            return new ObservableCollection<StockTypeL>()
            {
                new StockTypeL() { ID = 0, Text = "Inventory" },
                new StockTypeL() { ID = 1, Text = "Labour" },
                new StockTypeL() { ID = 2, Text = "Material" },
                new StockTypeL() { ID = 3, Text = "Bundle" },
                new StockTypeL() { ID = 4, Text = "Traceable" },
            };
        }
    }

    /// <summary>
    /// The same choices without Traceable, so ID 4 never appears in this list.
    /// </summary>
    public ObservableCollection<StockTypeL> StockTypeItems
    {
        get
        {
            return new ObservableCollection<StockTypeL>()
            {
                new StockTypeL() { ID = 0, Text = "Inventory" },
                new StockTypeL() { ID = 1, Text = "Labour" },
                new StockTypeL() { ID = 2, Text = "Material" },
                new StockTypeL() { ID = 3, Text = "Bundle" },
            };
        }
    }
}
