/*
 * One cost-rate choice: a nullable int ID and display Text.
 */
using PropertyChanged;
using static mibetix.shared.ModelsEx.BingGeocode.GeoCode;

namespace mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
public class CostRateMethods
{
    public int? ID { get; set; }
    public string Text { get; set; }
 
}
