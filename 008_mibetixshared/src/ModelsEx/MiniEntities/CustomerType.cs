/*
 * CustomerTypeL is an ID/Text choice with change notification; CustomerType declares no members.
 */
using PropertyChanged;

namespace mibetix.shared.ModelsEx.MiniEntities;

[AddINotifyPropertyChangedInterface]
public class CustomerTypeL
{
    public int? ID { get; set; }
    public string Text { get; set; }
}

public class CustomerType
{
}
