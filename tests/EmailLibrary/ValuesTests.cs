using System;
using System.Diagnostics;
using System.IO;
using System.Net.Mime;
using com.torratia.emaillibrary;
using com.torratia.logginghandler;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Xunit;

namespace com.torratia.tests.emaillibrary
{
    public class ValuesTests
    {
        [Fact]
        public void FilterAndActionValuesAreInitialisedAndLookedUp()
        {
            FilterValues.Initialize();
            ActionValues.Initialize();

            // The filter editor finds an object by its ID and casts the chosen operator's ID to
            // the comparison.
            FilterObject subject = FilterValues.FilterObjects.Find((int)FilterListEnum.Subject);
            Assert.Equal(TypeCode.String, subject.DataType);
            FilterObjectOperator startsWith = subject.FilterObjectOperators.GetItem((int)ComparisonEnum.StartsWith);
            Assert.Equal(ComparisonEnum.StartsWith, startsWith.Value);
            Assert.Equal(ComparisonEnum.StartsWith, (ComparisonEnum)(object)startsWith.ID);
            Assert.Null(FilterValues.FilterObjects.Find(-1));
            Assert.Null(FilterValues.FilterObjects.Find((int)FilterListEnum.AgeInDays).FilterObjectOperators.GetItem((int)ComparisonEnum.Contains));
            Assert.Equal(3, FilterValues.PriorityTypes["High"]);

            ActionObject print = ActionValues.ActionObjects.Find(ActionValues.ActionListEnum.Print);
            Assert.Equal("Print", print.Description);
            Assert.Equal("Email Message", print.ActionOperators.GetItem(0).Description);
            Assert.Equal(ActionValues.ActionListEnum.FileTransfer, ActionValues.ActionObjects.Find(ActionValues.ActionListEnum.FileTransfer).ID);
            Assert.Null(ActionValues.ActionObjects.Find(ActionValues.ActionListEnum.FilterMatch));

            // A second start (the monitor and a wizard both call it) gives the same lists.
            FilterValues.Initialize();
            Assert.Equal(Enum.GetValues(typeof(FilterListEnum)).Length, FilterValues.FilterObjects.Count);
        }

        [Fact]
        public void ContentTypeOfAFileIsLookedUp()
        {
            string warning;

            ContentType pdf = EmailHelper.LookupContentType(Path.Combine("reports", "report.final.PDF"), out warning);
            Assert.Null(warning);
            Assert.Equal("application/pdf", pdf.MediaType);
            Assert.Equal("report.final.PDF", pdf.Name);

            Assert.Equal("image/jpeg", EmailHelper.LookupContentType("photo.jpg", out warning).MediaType);
            Assert.Equal("application/octet-stream", EmailHelper.LookupContentType("data.unknownext", out warning).MediaType);
            Assert.Equal("application/octet-stream", EmailHelper.LookupContentType("README", out warning).MediaType);
        }

        [Fact]
        public void InstalledPrintersAreListedForThePrintAction()
        {
            // scripts/start-servers.sh sets up the CUPS printer "PDF".
            PrinterList printers = new PrinterList();

            Printer pdf = printers.Find("PDF");
            Assert.NotNull(pdf);
            Assert.Same(pdf, printers.Find(pdf.ID));
        }

        [Fact]
        public void LoggedErrorIsWrittenAndAnnounced()
        {
            LogEntry announced = null;
            Logger.LoggerWriteEventHandler handler = delegate (LogEntry entry) { announced = entry; };
            Logger.LoggerWriteEvent += handler;
            string text = "failure " + Guid.NewGuid().ToString("N");
            try
            {
                LoggingHelper.LogError(new InvalidOperationException(text));
            }
            finally
            {
                Logger.LoggerWriteEvent -= handler;
            }

            Assert.Equal(TraceEventType.Error, announced.Severity);
            Assert.Contains(text, announced.Message);
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TorraTia.com");
            Assert.Contains(Directory.GetFiles(folder, "*Exception.log"), f => File.ReadAllText(f).Contains(text));

            Assert.Equal(TraceEventType.Warning, LoggingHelper.ConvertToTraceEventType(EventLogEntryType.Warning));
            Assert.Equal(TraceEventType.Error, LoggingHelper.ConvertToTraceEventType(EventLogEntryType.Error));
        }
    }
}
