/*
 * One choice whose nullable ID is a byte, so values run 0 to 255.
 */
using PropertyChanged;
using static mibetix.shared.ModelsEx.BingGeocode.GeoCode;

namespace mibetix.shared.ModelsEx.ModelsParAuth.ComplexTypes;
public class AssignSalesMethods
{
    public byte? ID { get; set; }
    public string Text { get; set; }
 
}
