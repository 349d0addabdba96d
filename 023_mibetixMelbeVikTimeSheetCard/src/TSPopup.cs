/*
 * Holds a public TimesheetsCard field, which stays null until something assigns it.
 */
namespace mibetix.MelbeVik.TimeSheetCard
{
    public class TSPopup
    {
        public TimesheetsCard _timesheetsCard;

        public TSPopup()
        {
        }
    }
}
