namespace BralaNex.Diagnostics.DMSExceptionSvc {
    using System;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class DMSExceptionSvcClient : System.ServiceModel.ClientBase<IDMSExceptionSvc>, IDMSExceptionSvc {
        
        /// <remarks/>
        public DMSExceptionSvcClient() {
        }
        
        /// <remarks/>
        public DMSExceptionSvcClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public DMSExceptionSvcClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public DMSExceptionSvcClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public DMSExceptionSvcClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public int ReportException(string SerialNumber, string ProductVersion, string Source, string OSVersion, string Exception, string StackTrace, string InnerException, string InnerStackTrace) {
            return base.Channel.ReportException(SerialNumber, ProductVersion, Source, OSVersion, Exception, StackTrace, InnerException, InnerStackTrace);
        }
        
        public int ReportQuestion(string SerialNumber, string ProductVersion, string Source, string OSVersion, string LicenseKey, IncidenceType questionIncidence) {
            return base.Channel.ReportQuestion(SerialNumber, ProductVersion, Source, OSVersion, LicenseKey, questionIncidence);
        }
        
        public int ReportExceptionEx(string SerialNumber, string ProductVersion, string Source, string OSVersion, string Exception, string StackTrace, string InnerException, string InnerStackTrace, string LicenseKey) {
            return base.Channel.ReportExceptionEx(SerialNumber, ProductVersion, Source, OSVersion, Exception, StackTrace, InnerException, InnerStackTrace, LicenseKey);
        }
        
        public void SubmitCustomerInformation(int ReportID, string Comments, string FirstName, string LastName, string Company, string Title, string Phone, string Email) {
            base.Channel.SubmitCustomerInformation(ReportID, Comments, FirstName, LastName, Company, Title, Phone, Email);
        }
    }
}
