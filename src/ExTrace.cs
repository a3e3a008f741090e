/*
 * Wraps System.Diagnostics.Trace in static write methods and adds a switch type whose named levels
 * turn into yes/no tests. The switch's Trace* properties give booleans that suit the condition
 * parameter of the WriteLineIf-style methods. Each written line gets a preamble with the time, an
 * optional thread id, and the first caller outside ExTrace and System types. All writes share one
 * lock, and the static Show* flags apply to every non-Ex call. Critical errors are logged first
 * and then passed to the dialog registered through Initialize, if there is one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;

namespace BralaNex.Diagnostics
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ExTraceSwitch : Switch
    {
        #region Public

        /// <summary>
        /// Levels are ordered so each higher value includes those below it, because the Trace*
        /// properties compare with &gt;= against these numbers.
        /// </summary>
        public enum ExTraceSwitchLevel
        {
            Off = 0,
            Error = 1,
            Warning = 2,
            Info = 3,
            Verbose = 4,
            SuperVerbose = 5
        }

        public ExTraceSwitch(String displayName, String description) : base(displayName, description)
        {
        }

        public ExTraceSwitchLevel Level
        {
            // SwitchSetting holds the integer that OnValueChanged stored, so casting it back gives
            // the level.
            get { return ((ExTraceSwitchLevel) SwitchSetting); }
            set { SwitchSetting = (int) value; }
        }

        public bool TraceOff
        {
            get { return Level == ExTraceSwitchLevel.Off; }
        }

        /// <summary>
        /// True for Error and every level above it; for example Info (3) &gt;= Error (1).
        /// </summary>
        public bool TraceError
        {
            get { return Level >= ExTraceSwitchLevel.Error; }
        }

        public bool TraceWarning
        {
            get { return Level >= ExTraceSwitchLevel.Warning; }
        }

        public bool TraceInfo
        {
            get { return Level >= ExTraceSwitchLevel.Info; }
        }

        public bool TraceVerbose
        {
            get { return Level >= ExTraceSwitchLevel.Verbose; }
        }
        
        public bool TraceSuperVerbose
        {
            get { return Level >= ExTraceSwitchLevel.SuperVerbose; }
        }
        #endregion

        #region Protected
        /// <summary>
        /// Runs when the switch's string Value changes and turns that string into a level.
        /// </summary>
        protected override void OnValueChanged()
        {
            var tempLevel = (int) ExTraceSwitchLevel.Off;
            try
            {
                // Enum.Parse accepts a member name or a number, so "Info" and "3" both give 3. A
                // number like "9" parses but is not defined, so it falls back to Off.
                tempLevel = (int) Enum.Parse(typeof (ExTraceSwitchLevel), Value);
                if (!Enum.IsDefined(typeof (ExTraceSwitchLevel), tempLevel))
                    tempLevel = (int) ExTraceSwitchLevel.Off;
            }
            catch (Exception)
            {
                // A null, empty or unknown name throws, and the catch turns each such value into
                // Off instead of failing.
                tempLevel = (int) ExTraceSwitchLevel.Off;
            }
            SwitchSetting = tempLevel;
        }
        #endregion
    }

    public class ExTrace
    {
        #region Private
        /// <summary>
        /// These are the defaults for the preamble used by the non-Ex write methods; changing them
        /// affects every later call in the process.
        /// </summary>
        private static bool _showParameters = false;
        private static bool _showType = true;
        private static bool _showThreadId = false;
        /// <summary>
        /// All write methods share this one lock so lines from different threads do not interleave.
        /// Monitor locks are reentrant, so ShowException and ShowListeners can call WriteLineIf
        /// while already holding it.
        /// </summary>
        private static readonly object CritSec = new object();
        #endregion

        #region Properties

        public static bool ShowParameters
        {
            get { return _showParameters; }
            set { _showParameters = value; }
        }

        public static bool ShowType
        {
            get { return _showType; }
            set { _showType = value; }
        }

        public static bool ShowThreadId
        {
            get { return _showThreadId; }
            set { _showThreadId = value; }
        }
        #endregion

        #region Public
        /// <summary>
        /// Stays null until Initialize is called; until then InternalShowCriticalError only logs.
        /// </summary>
        public static ICriticalErrorDialog CriticalErrorDialog;

        public static void Initialize(ICriticalErrorDialog criticalErrorDialog)
        {
            CriticalErrorDialog = criticalErrorDialog;
        }

        /// <summary>
        /// Sets AutoFlush and IndentSize on the global Trace, which affects every listener, then
        /// adds a TextWriterTraceListener that takes initializeData as its file name.
        /// </summary>
        public static void AddTextWriterTraceListener(bool autoFlush, int indentSize, String initializeData, TraceOptions traceOutputOptions)
        {
            Trace.AutoFlush = autoFlush;
            Trace.IndentSize = indentSize;
            var listener = new TextWriterTraceListener(initializeData) {TraceOutputOptions = traceOutputOptions};
            Trace.Listeners.Add(listener);
        }

        public static void RemoveDefaultTraceListener()
        {
            // Removes the listener registered under the name "Default".
            Trace.Listeners.Remove("Default");
        }
        public static void ShowAppStart()
        {
            try
            {
                // GetCallingAssembly returns the assembly of the method that called ShowAppStart,
                // so the banner names the caller's assembly rather than this one.
                Assembly assembly = Assembly.GetCallingAssembly();
                FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(assembly.Location);
                // Written with Trace.WriteLine directly, so the banner has no preamble and no
                // condition.
                Trace.WriteLine("");
                Trace.WriteLine(String.Format("=================={0} ProdVer: {1} Started at {2}==================",
                                              assembly.FullName, fileVersion.ProductVersion, DateTime.Now));
            }
            catch(Exception err)
            {
                // Any failure while reading the assembly or its version info is logged instead of
                // propagating.
                ShowException(err);
            }
        }

        public static String ShowException(Exception excp)
        {
            lock (CritSec)
            {
                // The result looks like "!! msg-stack" followed by one INNER EXCEPTION block per
                // nested exception. excp itself must be non-null, since its Message is read
                // directly.
                var message = string.Format("!! {0}-{1}{2}", excp.Message, excp.StackTrace, DelveInnerException(excp.InnerException));
                WriteLineIf(true, message);
                return message;
            }
        }

        /// <summary>
        /// Recurses down the InnerException chain and returns "" at the end. An exception with two
        /// nested inner exceptions therefore yields two blocks, each starting on a new line.
        /// </summary>
        public static String DelveInnerException(Exception excp)
        {
            if (excp != null)
                return string.Format("{0} INNER EXCEPTION: {1}-{2}{3}", Environment.NewLine, excp.Message, excp.StackTrace,
                DelveInnerException(excp.InnerException));
            return "";
        }

        public static void ShowCriticalError(string title, Exception err, Window owner)
        {
            InternalShowCriticalError(title, err, String.Empty, string.Empty, owner);
        }

        public static void ShowCriticalError(String title, Exception err, String productVersion, String serialNumber, Window owner)
        {
            InternalShowCriticalError(title, err, productVersion, serialNumber, owner);
        }

        /// <summary>
        /// Writes only the preamble, which names the calling method, using the static Show* flags.
        /// </summary>
        public static void WriteMethodIf(bool condition)
        {
            if (condition)
            {
                lock (CritSec)
                {
                    Trace.WriteLineIf(true, GetPreambleMessage(_showThreadId, _showType, _showParameters));
                }
            }
        }

        /// <summary>
        /// Works like WriteMethodIf, but the three flags come from the arguments and the static
        /// settings are ignored.
        /// </summary>
        public static void WriteMethodIfEx(bool condition, bool showThreadId, bool showType, bool showParameters)
        {
            if (condition)
            {
                lock (CritSec)
                {
                    Trace.WriteLineIf(true, GetPreambleMessage(showThreadId, showType, showParameters));
                }
            }
        }

        /// <summary>
        /// The condition is tested before taking the lock or walking the stack, so a false switch
        /// costs only the test.
        /// </summary>
        public static void WriteLineIf(bool condition, string line)
        {
            if (condition)
            {
                lock (CritSec)
                {
                    Trace.WriteLineIf(true,  string.Format("{0} {1}",GetPreambleMessage(_showThreadId, _showType, _showParameters), line));
                }
            }
        }

        public static void WriteLineIfEx(bool condition, string line, bool showThreadId, bool showType, bool showParameters)
        {
            if (condition)
            {
                lock (CritSec)
                {
                    Trace.WriteLineIf(true, string.Format("{0} {1}", GetPreambleMessage(showThreadId, showType, showParameters), line));
                }
            }
        }

        /// <summary>
        /// Writes the line as given, with no time or caller prefix.
        /// </summary>
        public static void WriteLineNoPreambleIf(bool condition, string line)
        {
            if (condition)
            {
                lock (CritSec)
                {
                    Trace.WriteLineIf(true, line);
                }
            }
        }

        /// <summary>
        /// Dumps up to count bytes as hex rows, clamping a count larger than the buffer. A zero or
        /// negative count writes only two blank lines.
        /// </summary>
        public static void PrintBufferBytes(bool condition, byte[] buff, Int32 count)
        {
            if (condition && buff != null && buff.Length > 0)
            {
                if (buff.Length < count)
                    count = buff.Length;

                
                lock (CritSec)
                {
                    try
                    {
                        int n = 0;
                        Trace.WriteLine("");
                        var ascii = new System.Text.ASCIIEncoding();
                        var tempchars = new char[16];
                        while (n < count)
                        {
                            // Each row starts with the offset of its first byte in four hex
                            // digits, for example 0010 for the second row.
                            string s = string.Format("HEX DUMP: {0:x4}  ", n);
                            int i = 0;
                            for (; i < 16 && n < count; i++, n++)
                            {
                                s += string.Format("{0:x2} ", buff[n]);
                            }
                            // Pads a short final row with three spaces per missing byte so the
                            // character column lines up. With 20 bytes, the second row holds 4
                            // bytes and gets 12 pads.
                            int j = 16 - i;
                            while (j > 0)
                            {
                                s += "   ";
                                j--;
                            }
                            // n has already moved past the row, so n - i is the row's first byte,
                            // and those i bytes are decoded into tempchars.
                            ascii.GetChars(buff, n - i, i, tempchars, 0);
                            j = 0;
                            while (j < i)
                            {
                                // Control characters and anything above 127 print as '.'.
                                if (tempchars[j] < 0x20 || tempchars[j] > 127 || tempchars[j]==0)
                                    tempchars[j] = '.';
                                j++;
                            }
                            s += "  " + new string(tempchars, 0, i);
                            Trace.WriteLine(s);
                        }
                        Trace.WriteLine("");
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Numbers the listeners from 1 in collection order and prints their names between
        /// separator lines. The lock is held so the block stays together.
        /// </summary>
        public static void ShowListeners()
        {
            lock(CritSec)
            {
                int count = 1;
                WriteLineIf(true, "----------------------");
                WriteLineIf(true, "TRACE LISTENERS:");

                foreach (var listener in Trace.Listeners)
                {
                    WriteLineIf(true, String.Format("{0}. {1}", count++, ((TraceListener) listener).Name));
                }
                WriteLineIf(true, "----------------------");
            }
        }

        /// <summary>
        /// Writes, after the preamble, text such as "(SWITCH LEVEL): MySwitch=Info".
        /// </summary>
        public static void ShowTraceLevel(ExTraceSwitch exts)
        {
            WriteLineIf(true, String.Format("(SWITCH LEVEL): {0}={1}", exts.DisplayName, exts.Level));
        }
        #endregion

        #region Private

        /// <summary>
        /// Logs the exception first, so it reaches the trace even with no dialog registered. The
        /// version and serial number are set before ShowException so the dialog can read them.
        /// </summary>
        public static void InternalShowCriticalError(string title, Exception err, string productVersion, string serialNumber, Window owner)
        {
            ShowException(err);
            if (CriticalErrorDialog != null)
            {
                CriticalErrorDialog.ProductVersion = productVersion;
                CriticalErrorDialog.SerialNumber = serialNumber;

                CriticalErrorDialog.ShowException(title, err, owner);
            }
        }

        /// <summary>
        /// Builds "[H:mm:ss.ffff (T:0xid)Type.Method(ParamType name, ...)] ", with the optional
        /// parts chosen by the flags.
        /// </summary>
        private static String GetPreambleMessage(bool showThreadId, bool showType, bool showParameters)
        {
            var sb = new StringBuilder();

            // Look up the call stack to figure out what called ExTrace
            var stackTrace = new StackTrace();

            MethodBase mb;
            // Frame 0 is this method, so the walk starts at frame 1.
            var frameIndex = 0;
            string callingReflectedTypeFullName;
            bool continueLooping;
            do
            {
                continueLooping = false;

                mb = null;
                callingReflectedTypeFullName = String.Empty;

                frameIndex++;

                // Running out of frames leaves mb null and the type name empty, which leads to
                // "Unknown_method".
                if (frameIndex >= stackTrace.FrameCount)
                    break;

                var stackFrame = stackTrace.GetFrame(frameIndex);

                if (stackFrame == null)
                {
                    continueLooping = true;
                    continue;
                }

                mb = stackFrame.GetMethod();
                if (mb == null || mb.ReflectedType == null)
                {
                    continueLooping = true;
                    continue;
                }

                // The loop skips frames of any type whose full name starts with "System" or ends
                // with "ExTrace". For example, a call from Shop.Cart.Add through WriteLineIf skips
                // frame 1 (WriteLineIf) and stops at frame 2, Shop.Cart.Add.
                callingReflectedTypeFullName = mb.ReflectedType.FullName;

            } while ((continueLooping) || 
                     (callingReflectedTypeFullName.StartsWith("System")) ||
                     (callingReflectedTypeFullName.EndsWith("ExTrace")));

            sb.Append("[");
            // H is the hour without zero padding and ffff gives ten-thousandths of a second, for
            // example 9:05:07.1234.
            sb.Append(DateTime.Now.ToString("H:mm:ss.ffff"));
            sb.Append(" ");

            if (showThreadId)
            {
                // Prefix the message with the current thread ID
                sb.Append("(T:0x");
                // The thread id is shown in lower-case hex; for example 26 prints as 0x1a.
                sb.Append(Thread.CurrentThread.ManagedThreadId.ToString("x"));
                sb.Append(")");
            }

            if (showType)
            {
                // Prefix the message with the calling methods class and method name.
                sb.Append(callingReflectedTypeFullName);
                sb.Append(".");
            }

            // With no caller found, the text ends in "Unknown_method" with no parentheses or
            // closing bracket.
            if (mb != null)
            {
                // Constructors are reported by type name, so with ShowType on the name appears
                // twice, as in "Shop.Cart.Shop.Cart Constructor(".
                if (mb.Name.Equals(".ctor"))
                    sb.Append(callingReflectedTypeFullName + " Constructor");
                else
                    sb.Append(mb.Name);

                sb.Append("(");

                // With parameters off, the parentheses stay empty whatever the method takes.
                if (showParameters)
                {
                    var parameters = mb.GetParameters();
                    for (var i = 0; i < parameters.Length; i++)
                    {
                        sb.Append(parameters[i].ParameterType.Name);
                        sb.Append(" ");
                        sb.Append(parameters[i].Name);
                        if (i != parameters.Length - 1)
                            sb.Append(", ");
                    }
                }

                sb.Append(")] ");
            }
            else
                sb.Append("Unknown_method");

            // Return the appended message
            return sb.ToString();
        }

        #endregion
    }
}
