/*
 * Pairs one ReminderTemp with a DateTime so both travel together.
 */
namespace mibetix.shared.ModelsEx
{
    public class reminderData
    {
        public ReminderTemp rmd { get; set; }
        public DateTime dt { get; set; }
    }

}
