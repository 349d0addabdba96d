/*
 * Declares paired start and stop calls for two foreground services, Cost and Mark, with no
 * arguments.
 */
namespace mibetix.shared
{
    public interface IForegroundServiceCost
    {
      
        void StartCostForegroundServiceCompat();
        void StopCostForegroundServiceCompat();
        void StartMarkForegroundServiceCompat();
        void StopMarkForegroundServiceCompat();
    }
}
