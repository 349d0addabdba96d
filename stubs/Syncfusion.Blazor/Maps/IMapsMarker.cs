// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
using System.Collections.Generic;

namespace Syncfusion.Blazor.Maps
{
    /// <summary>What a map needs from a marker set: where its points are and how they look.</summary>
    public interface IMapsMarker
    {
        bool Visible { get; }
        double Width { get; }
        double Height { get; }
        string Fill { get; }
        MapsMarkerBorder Border { get; }
        IEnumerable<(double Lat, double Lon)> Points();

        void SetBorder(MapsMarkerBorder border);
    }
}
