/*
 * A map pin with nullable latitude and longitude and a label; PropertyChanged adds change
 * notifications to every property.
 */
using PropertyChanged;
namespace mibetix.shared.ModelsEx.BingGeocode;

[AddINotifyPropertyChangedInterface]
public class PinLocation
{
    public double? Latitude { get; set; }
    public double? Longitude { get; set; }
    public string Text { get; set; }
}
