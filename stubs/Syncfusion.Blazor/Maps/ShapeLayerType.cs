// Stand-in for the Syncfusion Blazor library (not served here): written from this project's callers.
namespace Syncfusion.Blazor.Maps
{
    /// <summary>What a map layer draws: Layer, a plain layer for markers.</summary>
    public enum ShapeLayerType
    {
        Layer
    }
}
