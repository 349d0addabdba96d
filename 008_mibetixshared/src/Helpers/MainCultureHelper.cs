/*
 * Extension methods that set the calling thread's formatting and UI culture, either from a
 * CultureInfo directly or by mapping a Countries record's Name to an English culture.
 */
using mibetix.shared.ModelsAuthCore;

namespace mibetix.shared.Helpers
{
    public static class MainCultureHelper
    {
        /// <summary>
        /// Sets both CurrentCulture (number, date and ToUpper casing rules) and CurrentUICulture
        /// (resource lookup), on the current thread only.
        /// </summary>
        public static void SetMainCulture(this System.Globalization.CultureInfo cultureInfo)
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
            System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }

        public static void SetCultureByCountryName(this Countries value)
        {
            // A null country falls back to en-GB, the same result as any name not listed below.
            if (value == null)
            {
                SetMainCulture(new System.Globalization.CultureInfo("en-GB"));
                return;
            }

            // Names are matched exactly and case-sensitively, so "usa" or "United States" also end
            // up as en-GB.
            switch(value.Name)
            {
                case "Australia":
                    SetMainCulture(new System.Globalization.CultureInfo("en-AU"));
                    break;
                case "Canada":
                    SetMainCulture(new System.Globalization.CultureInfo("en-CA"));
                    break;
                case "USA":
                    SetMainCulture(new System.Globalization.CultureInfo("en-US"));
                    break;
                case "United Kingdom":
                    SetMainCulture(new System.Globalization.CultureInfo("en-GB"));
                    break;
                default:
                    SetMainCulture(new System.Globalization.CultureInfo("en-GB"));
                    break;
            }
        }
    }
}
