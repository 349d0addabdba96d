/*
 * Declares start, stop and a third call for a foreground service, none taking arguments.
 */
namespace mibetix.shared
{
    public interface IForegroundService
    {
      
        void StartForegroundServiceCompat();
        void StopForegroundServiceCompat();
        void MaterialsForegroundServiceCompat();
    }
}
