// Stand-in for the Syncfusion XlsIO library (not served here): written from this project's callers.
using System;

namespace Syncfusion.XlsIO
{
    /// <summary>
    /// Entry point of the spreadsheet engine; disposing it releases every workbook it made or opened.
    /// </summary>
    public class ExcelEngine : IDisposable
    {
        private readonly Application _application = new Application();

        public IApplication Excel
        {
            get { return _application; }
        }

        public void Dispose()
        {
            _application.Close();
        }
    }
}
