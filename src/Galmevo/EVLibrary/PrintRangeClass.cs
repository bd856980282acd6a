/*
 * Holds an immutable print range: either all pages or StartPage to EndPage as given; the page
 * numbers are kept even when PrintAll is true.
 */
using DevExpress.XtraPrinting;

namespace Galmevo.EVLibrary
{
    public class PrintRangeClass
    {
        int _StartPage;
        int _EndPage;
        bool _PrintAll = true;

        public PrintRangeClass(bool printAll, int startPage, int endPage)
        {
            _PrintAll = printAll;
            _StartPage = startPage;
            _EndPage = endPage;
        }

        public bool PrintAll { get { return _PrintAll; } }
        public int StartPage { get { return _StartPage; } }
        public int EndPage { get { return _EndPage; } }
    }
}
