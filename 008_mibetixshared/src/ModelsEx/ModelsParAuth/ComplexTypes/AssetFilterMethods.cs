/*
 * One choice with a nullable int ID and display Text; no notification attribute is applied.
 */
using PropertyChanged;
using static mibetix.shared.ModelsEx.BingGeocode.GeoCode;

namespace mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
public class AssetFilterMethods
{
    public int? ID { get; set; }
    public string Text { get; set; }
 
}
