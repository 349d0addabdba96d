/*
 * One choice whose ID is a string rather than a number, paired with Text.
 */
using PropertyChanged;
using static mibetix.shared.ModelsEx.BingGeocode.GeoCode;

namespace mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
public class DefaultContractsForMethods
{
    public string ID { get; set; }
    public string Text { get; set; }
 
}
