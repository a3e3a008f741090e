// Stand-in for the DMS exception web service, which can't be had here. It answers the SOAP 1.1
// calls of Quest.ExceptionService (ASMX) and DMSExceptionSvc.DMSExceptionSvcClient (WCF): each
// report is kept in memory under the next number and printed, customer information is added to
// its report, and an unknown report or action gets a SOAP Fault. No licence key is checked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Stubs
{
    public class ExceptionServiceStub
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Tempuri = "http://tempuri.org/";
        private readonly HttpListener _listener = new HttpListener();

        /// <summary>
        /// Report number to the fields sent for it, in the order they arrived.
        /// </summary>
        public readonly Dictionary<int, Dictionary<string, string>> Reports = new Dictionary<int, Dictionary<string, string>>();

        public ExceptionServiceStub(string prefix)
        {
            _listener.Prefixes.Add(prefix);
        }

        public static void Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://localhost:8731/";
            new ExceptionServiceStub(prefix).Start();
            Console.WriteLine("DMS exception service stand-in listening on {0}", prefix);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) {IsBackground = true}.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return; // the listener was stopped
                }
                int status = 200;
                XElement answer;
                try
                {
                    answer = Answer(context.Request);
                }
                catch (Exception err)
                {
                    status = 500;
                    answer = new XElement(Soap + "Fault",
                                          new XElement("faultcode", "soap:Client"),
                                          new XElement("faultstring", err.Message),
                                          new XElement("detail"));
                }
                var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                                            new XElement(Soap + "Body", answer));
                var bytes = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private XElement Answer(HttpListenerRequest request)
        {
            var action = (request.Headers["SOAPAction"] ?? "").Trim('"');
            var operation = action.Substring(action.LastIndexOf('/') + 1);
            XElement call;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                call = XElement.Parse(reader.ReadToEnd()).Element(Soap + "Body").Elements().First();
            var fields = call.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value);
            var response = new XElement(Tempuri + (operation + "Response"));

            lock (Reports)
            {
                switch (operation)
                {
                    case "ReportException":
                    case "ReportExceptionEx":
                    case "ReportQuestion":
                        var number = Reports.Count + 1;
                        Reports.Add(number, fields);
                        Print(string.Format("Report {0} ({1})", number, operation), fields);
                        response.Add(new XElement(Tempuri + (operation + "Result"), number));
                        break;
                    case "SubmitCustomerInformation":
                        int reportId;
                        Dictionary<string, string> report;
                        if (!int.TryParse(fields["ReportID"], out reportId) || !Reports.TryGetValue(reportId, out report))
                            throw new InvalidOperationException("No report has the number " + fields["ReportID"]);
                        foreach (var field in fields.Where(f => f.Key != "ReportID"))
                            report[field.Key] = field.Value;
                        Print(string.Format("Customer information for report {0}", reportId), fields);
                        break;
                    default:
                        throw new InvalidOperationException("Unknown action: " + action);
                }
            }
            return response;
        }

        private static void Print(string heading, Dictionary<string, string> fields)
        {
            var text = string.Join("; ", fields.Select(f => f.Key + "=" + f.Value));
            Console.WriteLine("{0}: {1}", heading, text.Replace("\r", "").Replace("\n", " "));
        }
    }
}
