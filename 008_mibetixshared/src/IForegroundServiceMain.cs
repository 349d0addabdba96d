/*
 * Declares start and stop calls plus a second start call, none taking arguments.
 */
namespace mibetix.shared
{
    public interface IForegroundServiceMain
    {
      
        void StartMainForegroundServiceCompat();
        void StopMainForegroundServiceCompat();
        void StartMainsForegroundServiceCompat();
    }
}
