/*
 * Sends ExTrace output to the LOGFILE argument instead of the default listener, then logs the
 * start, the listeners and the switch level. When the switch allows verbose tracing, it also
 * hex-dumps TEXT's UTF-8 bytes. It then forces a parse failure and passes the wrapped exception to
 * Report. Report files it with the ASMX ExceptionService, attaches customer details to the number
 * that call returns, and files it again through the WCF client.
 */
using System;
using System.Diagnostics;
using System.Text;
using BralaNex.Diagnostics.DMSExceptionSvc;
using BralaNex.Diagnostics.Quest;

namespace BralaNex.Diagnostics.Example
{
    /// <summary>
    /// Traces to LOGFILE as App.config's "Example" switch allows, dumps TEXT's bytes, and reports a
    /// failure with its inner exception through both DMS exception service clients.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The level is read from the configuration entry named "Example"; the tests show an
        /// out-of-range or non-numeric value ending as Off, which leaves every guard below false.
        /// </summary>
        private static readonly ExTraceSwitch TraceSwitch = new ExTraceSwitch("Example", "Tracing of the example");

        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: BralaNex.Diagnostics.Example.exe LOGFILE [TEXT]");
                // Exit code 2 marks a usage error; a run that gets past this point returns 0 even
                // after a failure was reported.
                return 2;
            }
            ExTrace.AddTextWriterTraceListener(true, 4, args[0], TraceOptions.None);
            ExTrace.RemoveDefaultTraceListener();
            ExTrace.ShowAppStart();
            ExTrace.ShowListeners();

            ExTrace.ShowTraceLevel(TraceSwitch);
            ExTrace.WriteLineIf(TraceSwitch.TraceInfo, "Started with " + args.Length + " argument(s)");
            ExTrace.WriteMethodIf(TraceSwitch.TraceVerbose);
            if (args.Length > 1)
            {
                // UTF-8 uses several bytes for a non-ASCII character, so "hé" dumps as 68 c3 a9:
                // three bytes for two characters.
                var bytes = Encoding.UTF8.GetBytes(args[1]);
                ExTrace.PrintBufferBytes(TraceSwitch.TraceVerbose, bytes, bytes.Length);
            }

            try
            {
                // "twelve" is not digits, so int.Parse throws and ReadCount surfaces an
                // InvalidOperationException whose InnerException is that FormatException; Report
                // reads that inner exception's message and stack.
                ReadCount("twelve");
            }
            catch (Exception err)
            {
                ExTrace.ShowException(err);
                Report(err);
            }
            return 0;
        }

        private static int ReadCount(string text)
        {
            try
            {
                return int.Parse(text);
            }
            catch (FormatException err)
            {
                throw new InvalidOperationException("The count could not be read", err);
            }
        }

        private static void Report(Exception err)
        {
            var version = typeof(Program).Assembly.GetName().Version.ToString();
            var os = Environment.OSVersion.ToString();
            var inner = err.InnerException;

            using (var service = new ExceptionService())
            {
                // number is the service's id for this report, and SubmitCustomerInformation gets
                // the same number so the details attach to it.
                var number = service.ReportException("example", version, "BralaNex.Diagnostics.Example", os,
                                                     err.Message, err.StackTrace, inner.Message, inner.StackTrace);
                Console.WriteLine("ExceptionService report: {0}", number);
                service.SubmitCustomerInformation(number, "Seen while running the example", "Ann", "Example",
                                                  "Example Ltd", "Tester", "", "ann@example.invalid");
            }

            var client = new DMSExceptionSvcClient();
            var svcNumber = client.ReportExceptionEx("example", version, "BralaNex.Diagnostics.Example", os,
                                                     err.Message, err.StackTrace, inner.Message, inner.StackTrace, "");
            client.Close();
            Console.WriteLine("DMSExceptionSvc report: {0}", svcNumber);
        }
    }
}
