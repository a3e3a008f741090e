/*
 * Checks ExTrace's output by giving each test a fresh temp-file listener and reading that file
 * back, so each test sees only the lines it caused. The tests cover switch levels from
 * configuration, listener handling, the bracketed preamble with optional thread id and caller
 * name, the Ex overrides, app-start and exception text, and the hex dump. Static flags and
 * listeners outlive a test, so Dispose restores them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Xunit;

namespace BralaNex.Diagnostics.Tests
{
    /// <summary>
    /// Trace's listeners and ExTrace's Show* flags are static, so these tests share one collection
    /// and never run in parallel. Each test reads back what reached its own file listener.
    /// </summary>
    [Collection("Trace")]
    public class ExTraceTests : IDisposable
    {
        private readonly string _path = Path.GetTempFileName();
        private readonly TraceListener _listener;

        public ExTraceTests()
        {
            ExTrace.AddTextWriterTraceListener(true, 4, _path, TraceOptions.None);
            // Taken as the last listener, which relies on AddTextWriterTraceListener appending;
            // Dispose removes exactly this one.
            _listener = Trace.Listeners[Trace.Listeners.Count - 1];
        }

        public void Dispose()
        {
            // Reset because these flags are static and would change the preamble of later tests.
            ExTrace.ShowThreadId = false;
            ExTrace.ShowParameters = false;
            Trace.Listeners.Remove(_listener);
            _listener.Close();
            File.Delete(_path);
        }

        private string Logged()
        {
            // FileShare.ReadWrite lets this read while the listener still holds the file open for
            // writing.
            using (var stream = new FileStream(_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        private string[] LoggedLines()
        {
            // Text ending in a newline splits with a final empty entry, so one logged line gives
            // two entries.
            return Logged().Split(new[] {Environment.NewLine}, StringSplitOptions.None);
        }

        /// <summary>
        /// NoInlining keeps TraceMethod as its own stack frame, so WriteMethodIf names TraceMethod,
        /// with count and name listed when ShowParameters is on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void TraceMethod(int count, string name)
        {
            ExTrace.WriteMethodIf(true);
        }

        [Theory]
        [InlineData("ByName", ExTraceSwitch.ExTraceSwitchLevel.Warning)]
        [InlineData("ByNumber", ExTraceSwitch.ExTraceSwitchLevel.Warning)]
        [InlineData("OutOfRange", ExTraceSwitch.ExTraceSwitchLevel.Off)]
        [InlineData("NotANumber", ExTraceSwitch.ExTraceSwitchLevel.Off)]
        public void SwitchLevelComesFromConfiguration(string name, ExTraceSwitch.ExTraceSwitchLevel expected)
        {
            // Per the expected levels, a configured value that is out of range or not a number
            // leaves the switch Off.
            Assert.Equal(expected, new ExTraceSwitch(name, "").Level);
        }

        [Fact]
        public void TraceFlagsFollowTheLevelAndShowTraceLevelLogsIt()
        {
            var warning = new ExTraceSwitch("ByName", "");
            Assert.Equal(new[] {false, true, true, false, false, false},
                         new[] {warning.TraceOff, warning.TraceError, warning.TraceWarning, warning.TraceInfo, warning.TraceVerbose, warning.TraceSuperVerbose});
            var off = new ExTraceSwitch("NotANumber", "");
            Assert.True(off.TraceOff);
            Assert.False(off.TraceError);

            ExTrace.ShowTraceLevel(warning);
            Assert.Contains("(SWITCH LEVEL): ByName=Warning", Logged());
        }

        [Fact]
        public void ListenersAreAddedRemovedAndShown()
        {
            // Default is put back first, since an earlier test may have removed it from the static
            // collection; so the first listing names it and the second, after removal, must not.
            if (Trace.Listeners["Default"] == null)
                Trace.Listeners.Add(new DefaultTraceListener());
            ExTrace.ShowListeners();
            ExTrace.RemoveDefaultTraceListener();
            ExTrace.ShowListeners();

            Assert.Null(Trace.Listeners["Default"]);
            var lines = LoggedLines();
            Assert.Equal(2, lines.Count(l => l.EndsWith("TRACE LISTENERS:")));
            Assert.Equal(1, lines.Count(l => l.EndsWith(". Default")));
        }

        [Fact]
        public void WriteLineIfNamesTheCallerNeverExTrace()
        {
            ExTrace.WriteLineIf(true, "hello");

            var line = LoggedLines()[0];
            // The named caller is the test method itself, not ExTrace, and with ShowThreadId off
            // no (T:0x...) part appears.
            Assert.EndsWith(" BralaNex.Diagnostics.Tests.ExTraceTests.WriteLineIfNamesTheCallerNeverExTrace()]  hello", line);
            Assert.StartsWith("[", line);
            Assert.DoesNotContain("(T:0x", line);
        }

        [Fact]
        public void ShowThreadIdAndShowParametersExtendThePreamble()
        {
            TraceMethod(1, "a");
            ExTrace.ShowThreadId = true;
            ExTrace.ShowParameters = true;
            TraceMethod(1, "a");

            var lines = LoggedLines();
            // ManagedThreadId is shown in lower-case hex; for example, thread 10 gives (T:0xa),
            // placed directly before the caller's name.
            var thread = "(T:0x" + Thread.CurrentThread.ManagedThreadId.ToString("x") + ")";
            Assert.EndsWith(" BralaNex.Diagnostics.Tests.ExTraceTests.TraceMethod()] ", lines[0]);
            Assert.EndsWith(" " + thread + "BralaNex.Diagnostics.Tests.ExTraceTests.TraceMethod(Int32 count, String name)] ", lines[1]);
        }

        [Fact]
        public void ExVariantsOverrideTheFlagsForOneLine()
        {
            ExTrace.ShowParameters = true;
            ExTrace.WriteMethodIfEx(true, true, false, false);
            ExTrace.WriteLineIfEx(true, "ex line", false, true, false);

            var lines = LoggedLines();
            // The first line has a thread id and the bare method name without namespace or
            // parameters despite ShowParameters; the second has the full name and no thread id.
            Assert.Matches(@"^\[[0-9:.]+ \(T:0x[0-9a-f]+\)ExVariantsOverrideTheFlagsForOneLine\(\)\] $", lines[0]);
            Assert.EndsWith(" BralaNex.Diagnostics.Tests.ExTraceTests.ExVariantsOverrideTheFlagsForOneLine()]  ex line", lines[1]);
        }

        [Fact]
        public void FalseConditionWritesNothingAndNoPreambleWritesTheLineAlone()
        {
            ExTrace.WriteLineIf(false, "no");
            ExTrace.WriteLineIfEx(false, "no", true, true, true);
            ExTrace.WriteMethodIf(false);
            ExTrace.WriteMethodIfEx(false, true, true, true);
            ExTrace.WriteLineNoPreambleIf(false, "no");
            Assert.Equal("", Logged());

            ExTrace.WriteLineNoPreambleIf(true, "bare line");
            Assert.Equal("bare line" + Environment.NewLine, Logged());
        }

        [Fact]
        public void ShowAppStartNamesTheCallingAssemblyAndItsVersion()
        {
            ExTrace.ShowAppStart();

            Assert.Matches(@"=+BralaNex\.Diagnostics\.Tests, Version=1\.0\.0\.0, .* ProdVer: 1\.0\.0[^ ]* Started at ", Logged());
        }

        [Fact]
        public void ShowExceptionReturnsAndLogsTheWholeChain()
        {
            Exception caught = null;
            try
            {
                try
                {
                    throw new InvalidOperationException("inner");
                }
                catch (Exception inner)
                {
                    // The middle exception is built but never thrown, so its StackTrace is empty
                    // and the text shows "middle-" followed straight by the newline.
                    throw new ApplicationException("outer", new Exception("middle", inner));
                }
            }
            catch (Exception err)
            {
                caught = err;
            }

            var text = ExTrace.ShowException(caught);

            Assert.StartsWith("!! outer-" + caught.StackTrace, text);
            Assert.EndsWith(Environment.NewLine + " INNER EXCEPTION: middle-" +
                            Environment.NewLine + " INNER EXCEPTION: inner-" + caught.InnerException.InnerException.StackTrace, text);
            // The logged line holds the same text ShowException returns, after this test's
            // preamble.
            Assert.Contains("ShowExceptionReturnsAndLogsTheWholeChain()]  " + text, Logged());
        }

        [Fact]
        public void PrintBufferBytesDumpsRowsOfSixteen()
        {
            var bytes = Encoding.ASCII.GetBytes("Hello, hex dump!\tend");

            // The 20 bytes give a full row at offset 0000 and a 4-byte row at 0010 (16 in hex);
            // length 100 exceeds the buffer, yet only 20 bytes are dumped.
            ExTrace.PrintBufferBytes(true, bytes, 100);
            ExTrace.PrintBufferBytes(true, null, 10);
            ExTrace.PrintBufferBytes(true, new byte[0], 10);

            // The short row pads its 12 missing bytes with three spaces each (36), and tab 09
            // shows as '.'; the null and empty buffers add no HEX DUMP row.
            Assert.Equal(new[]
            {
                "",
                "HEX DUMP: 0000  48 65 6c 6c 6f 2c 20 68 65 78 20 64 75 6d 70 21   Hello, hex dump!",
                "HEX DUMP: 0010  09 65 6e 64 " + new string(' ', 36) + "  .end",
                "",
                ""
            }, LoggedLines());
        }
    }
}
