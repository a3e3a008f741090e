/*
 * Runs the ASMX ExceptionService and the WCF DMSExceptionSvcClient against one
 * ExceptionServiceStub listener shared by every test in the class. Each test then checks the
 * fields the stub recorded under the report number it got back. Reports accumulate across tests,
 * so each test looks up its own number instead of assuming which one it gets.
 */
using System;
using System.ServiceModel;
using System.Threading;
using System.Web.Services.Protocols;
using BralaNex.Diagnostics.DMSExceptionSvc;
using BralaNex.Diagnostics.Quest;
using Stubs;
using Xunit;

namespace BralaNex.Diagnostics.Tests
{
    /// <summary>
    /// Starts the DMS exception service stand-in on the prefix that App.config points the WCF
    /// client at, and makes that client from App.config before any test runs. Under Mono's test
    /// host, the first SoapHttpClientProtocol swaps the domain's configuration for System.Web's,
    /// after which no client endpoint is found; and the settings provider looks for the entry
    /// assembly's config, which the test domain has none of, so ExceptionService gets its Url set.
    /// </summary>
    public class StubFixture : IDisposable
    {
        private const string Prefix = "http://localhost:8732/";
        public const string AsmxUrl = Prefix + "dmswebservice/exceptionservice.asmx";
        public readonly ExceptionServiceStub Stub = new ExceptionServiceStub(Prefix);
        public readonly DMSExceptionSvcClient Client;

        public StubFixture()
        {
            Stub.Start();
            Client = new DMSExceptionSvcClient();
        }

        public void Dispose()
        {
            // Abort drops the client without a closing exchange; Stop then closes the listener,
            // whose GetContext throws so the stub's serving thread returns.
            Client.Abort();
            Stub.Stop();
        }
    }

    public class ReportClientTests : IClassFixture<StubFixture>
    {
        private readonly ExceptionServiceStub _stub;
        private readonly DMSExceptionSvcClient _client;

        public ReportClientTests(StubFixture fixture)
        {
            _stub = fixture.Stub;
            _client = fixture.Client;
        }

        [Fact]
        public void ExceptionServiceReportsAnExceptionAndGetsItsNumber()
        {
            using (var service = new ExceptionService {Url = StubFixture.AsmxUrl})
            {
                // Report fields are keyed by the SOAP element names the client sends, such as
                // SerialNumber and InnerStackTrace.
                var number = service.ReportException("SN-1", "2.0", "Tests", "Linux", "boom", "at Main()", "inner boom", "at Inner()");

                var report = _stub.Reports[number];
                Assert.Equal("SN-1", report["SerialNumber"]);
                Assert.Equal("boom", report["Exception"]);
                Assert.Equal("at Inner()", report["InnerStackTrace"]);
            }
        }

        [Fact]
        public void ExceptionServiceReportExceptionExAsyncRaisesCompleted()
        {
            using (var service = new ExceptionService {Url = StubFixture.AsmxUrl})
            using (var done = new ManualResetEvent(false))
            {
                ReportExceptionExCompletedEventArgs completed = null;
                service.ReportExceptionExCompleted += (sender, e) => { completed = e; done.Set(); };
                service.ReportExceptionExAsync("SN-2", "2.0", "Tests", "Linux", "boom", "", "", "", "KEY-2");

                // The wait is limited to 30 seconds, so a lost reply fails the assert instead of
                // hanging the run.
                Assert.True(done.WaitOne(TimeSpan.FromSeconds(30)));
                Assert.Equal("KEY-2", _stub.Reports[completed.Result]["LicenseKey"]);
            }
        }

        [Fact]
        public void ExceptionServiceSubmitsCustomerInformationToItsReport()
        {
            using (var service = new ExceptionService {Url = StubFixture.AsmxUrl})
            {
                var number = service.ReportException("SN-3", "2.0", "Tests", "Linux", "boom", "", "", "");
                // Customer fields are merged into the existing report, so it keeps SerialNumber
                // and gains FirstName.
                service.SubmitCustomerInformation(number, "it broke", "Ann", "Lee", "Acme", "Ops", "555", "ann@acme.example");

                Assert.Equal("Ann", _stub.Reports[number]["FirstName"]);
                Assert.Equal("SN-3", _stub.Reports[number]["SerialNumber"]);
                // No report has number 99999, so the stub answers with a SOAP Fault and status
                // 500, which the ASMX proxy raises as SoapException.
                Assert.Throws<SoapException>(() => service.SubmitCustomerInformation(99999, "", "", "", "", "", "", ""));
            }
        }

        [Fact]
        public void DMSExceptionSvcClientReportsQuestionAndExceptionEx()
        {
            var question = _client.ReportQuestion("SN-4", "2.0", "Tests", "Linux", "KEY-4", IncidenceType.Question);
            var exception = _client.ReportExceptionEx("SN-5", "2.0", "Tests", "Linux", "boom", "", "", "", "KEY-5");

            // IncidenceType.Question is sent as its name and stored under the questionIncidence
            // field.
            Assert.Equal("Question", _stub.Reports[question]["questionIncidence"]);
            Assert.Equal("KEY-5", _stub.Reports[exception]["LicenseKey"]);
        }

        [Fact]
        public void DMSExceptionSvcClientSubmitForAnUnknownReportFaults()
        {
            // The same fault reaches the WCF client as FaultException.
            Assert.Throws<FaultException>(() => _client.SubmitCustomerInformation(99999, "", "", "", "", "", "", ""));
        }
    }
}
