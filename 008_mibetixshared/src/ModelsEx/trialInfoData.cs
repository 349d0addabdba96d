/*
 * trialLengthDays defaults to 7 and additionalLeeWay to 4; both are static and can be set for the
 * whole process.
 */
using System.Runtime.CompilerServices;

namespace mibetix.shared.ModelsEx
{
    public static class trialInfoData
    {
        public static int trialLengthDays { get; set; } = 7;
        public static int additionalLeeWay { get; set; } = 4;


    }
}
