/*
 * One choice whose ID is a non-nullable int, so it reads 0 when unset.
 */
using PropertyChanged;
using static mibetix.shared.ModelsEx.BingGeocode.GeoCode;

namespace mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
public class ReduceInvMethods
{
    public int ID { get; set; }
    public string Text { get; set; }
 
}
