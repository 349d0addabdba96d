/*
 * Pairs an optional name with an optional stream of camera data.
 */
namespace mibetix.shared.ModelsCore
{
    public class CameraData
    {
        public string? Name { get; set; }
        public Stream? data { get; set; }
    }
}
