/*
 * Holds the settings for a repeating schedule: an on/off flag, groups of fields for yearly,
 * monthly, weekly and daily repetition, and optional start and end dates. The constructor fills in
 * defaults through the property setters; no handler can be attached yet at that point, so those
 * calls raise no events. Only RepeatOption, the three state flags, MonthlyOnDayDayNumber,
 * WeeklyDaysSelectionLine, StartDate and EndDate raise PropertyChanged. The remaining int setters
 * store silently, so a bound view must re-read them. No setter checks ranges, so zero or negative
 * counts are stored as given.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace mibetix.shared.ModelsEx
{

    public class RepeatOptions : INotifyPropertyChanged
    {
        private bool _repeatOption;
        private bool _yearlyStateSelected;
        private int _yearlyEveryMonthName;
        private int _yearlyOnNumberOfWeek;
        private int _yearlyEveryMonthDate;
        private int _yearlyOnDayName;
        private int _yearOnMonthName;
        private bool _monthlyStateSelected;
        private int _monthlyOnDayDayNumber;
        private int _monthlyOnDayEveryMonthsCount;
        private int _monthlyOnNumberOfWeek;
        private int _monthlyOnDayName;
        private int _monthlyOnOfEveryMonthsCount;
        private string _weeklyDaysSelectionLine;
        private int _weeklyEveryMonthsCount;
        private bool _dailyStateSelected;
        private int _dailyRepeatDaysCount;
        private DateTime? _startDate;
        private DateTime? _endDate;
        /// <summary>
        /// SelectedRepeatOption, YearlyEveryMonthDate and MonthlyOnDayDayNumber get -1, and each
        /// count gets 1. RepeatOption, StartDate and EndDate are not set here and stay false, null
        /// and null.
        /// </summary>
        public RepeatOptions()
        {
            SelectedRepeatOption = -1;
            YearlyStateSelected = false;
            YearlyEveryMonthName = 0;
            YearlyEveryMonthDate = -1;
            YearlyOnNumberOfWeek = 0;
            YearlyOnDayName = 0;
            YearOnMonthName = 0;
            MonthlyOnDayDayNumber = -1;
            MonthlyOnDayEveryMonthsCount = 1;
            MonthlyOnDayName = 0;
            MonthlyOnNumberOfWeek = 0;
            MonthlyOnOfEveryMonthsCount = 1;
            MonthlyStateSelected = false;
            // A seven-character string of '0' characters, so WeeklyDaysSelectionLine is non-null
            // right after construction; its setter does not check length or content.
            WeeklyDaysSelectionLine = "0000000";
            WeeklyEveryMonthsCount = 1;
            DailyStateSelected = false;
            DailyRepeatDaysCount = 1;

        }
		
        /// <summary>
        /// A plain auto-property: changes to it raise no PropertyChanged, unlike RepeatOption
        /// below.
        /// </summary>
        public int SelectedRepeatOption { get; set; }
        public bool RepeatOption
        {
            get { return _repeatOption; }
            set { _repeatOption = value; OnPropertyChanged(nameof(RepeatOption)); }
        }
        public bool YearlyStateSelected
        {
            get { return _yearlyStateSelected; }
            set { _yearlyStateSelected = value; OnPropertyChanged(nameof(YearlyStateSelected)); }
        }
        public int YearlyEveryMonthName
        {
            get { return _yearlyEveryMonthName; }
            set { _yearlyEveryMonthName = value; }
        }
        public int YearlyEveryMonthDate
        {
            get { return _yearlyEveryMonthDate; }
            set { _yearlyEveryMonthDate = value; }

        }
        public int YearlyOnNumberOfWeek
        {
            get { return _yearlyOnNumberOfWeek; }
            set { _yearlyOnNumberOfWeek = value; }
        }
        public int YearlyOnDayName
        {
            get { return _yearlyOnDayName; }
            set { _yearlyOnDayName = value; }
        }
        public int YearOnMonthName
        {
            get { return _yearOnMonthName; }
            set { _yearOnMonthName = value; }
        }
        public bool MonthlyStateSelected
        {
            get { return _monthlyStateSelected; }
            set { _monthlyStateSelected = value; OnPropertyChanged(nameof(MonthlyStateSelected)); }
        }
        /// <summary>
        /// Starts at -1 from the constructor and, unlike the other monthly ints, raises
        /// PropertyChanged when set.
        /// </summary>
        public int MonthlyOnDayDayNumber
        {
            get { return _monthlyOnDayDayNumber; }
            set { _monthlyOnDayDayNumber = value; OnPropertyChanged(nameof(MonthlyOnDayDayNumber)); }
        }
        public int MonthlyOnDayEveryMonthsCount
        {
            get { return _monthlyOnDayEveryMonthsCount; }
            set { _monthlyOnDayEveryMonthsCount = value; }
        }
        public int MonthlyOnNumberOfWeek
        {
            get { return _monthlyOnNumberOfWeek; }
            set { _monthlyOnNumberOfWeek = value; }
        }
        public int MonthlyOnDayName
        {
            get { return _monthlyOnDayName; }
            set { _monthlyOnDayName = value; }
        }
        public int MonthlyOnOfEveryMonthsCount
        {
            get { return _monthlyOnOfEveryMonthsCount; }
            set { _monthlyOnOfEveryMonthsCount = value; }
        }
        /// <summary>
        /// Strings are immutable, so any change to the selection line has to go through this
        /// setter, and each change is announced.
        /// </summary>
        public string WeeklyDaysSelectionLine
        {
            get { return _weeklyDaysSelectionLine; }
            set { _weeklyDaysSelectionLine = value; OnPropertyChanged(nameof(WeeklyDaysSelectionLine)); }
        }
        public int WeeklyEveryMonthsCount
        {
            get { return _weeklyEveryMonthsCount; }
            set { _weeklyEveryMonthsCount = value; }
        }
        public bool DailyStateSelected
        {
            get { return _dailyStateSelected; }
            set { _dailyStateSelected = value; OnPropertyChanged(nameof(DailyStateSelected)); }
        }
        public int DailyRepeatDaysCount
        {
            get { return _dailyRepeatDaysCount; }
            set { _dailyRepeatDaysCount = value; }
        }
        /// <summary>
        /// Both dates start null, and nothing here checks that EndDate falls after StartDate.
        /// </summary>
        public DateTime? StartDate
        {
            get { return _startDate; }
            set { _startDate = value; OnPropertyChanged(nameof(StartDate)); }
        }
        public DateTime? EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value; OnPropertyChanged(nameof(EndDate));
            }
        }
        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// Virtual, so a subclass can add work around the notification; with no subscribers the ?.
        /// skips the call.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
