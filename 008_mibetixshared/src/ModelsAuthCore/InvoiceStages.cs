/*
 * Describes one invoice stage by a name, an optional Percentage, and optional company and activity
 * type ids.
 */
using System.ComponentModel;

namespace mibetix.shared.ModelsAuthCore
{
    /// <summary>
    /// Implements INotifyPropertyChanged, but its properties are auto-properties that raise
    /// nothing; only a call to the protected OnPropertyChanged raises the event.
    /// </summary>
    public class InvoiceStages : INotifyPropertyChanged
    {
        public int StageID { get; set; }
        public int? Percentage { get; set; }
        public string Name { get; set; } = null!;
        public long? ProfileCompanyID { get; set; }
        public int? ActivityTypeID { get; set; }
        public virtual Companies ProfileCompany { get; set; } = null!;
        public event PropertyChangedEventHandler? PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public long? TraceEditId { get; set; }
        public string TTraceEditId { get; set; } = null!;
    }
}
