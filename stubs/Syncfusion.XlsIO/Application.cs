// Stand-in for the Syncfusion XlsIO library (not served here): written from this project's callers.
namespace Syncfusion.XlsIO
{
    internal class Application : IApplication
    {
        private readonly Workbooks _workbooks;

        public Application()
        {
            _workbooks = new Workbooks(this);
        }

        public ExcelVersion DefaultVersion { get; set; } = ExcelVersion.Xlsx;

        public IWorkbooks Workbooks
        {
            get { return _workbooks; }
        }

        internal void Close()
        {
            _workbooks.Close();
        }
    }
}
