namespace BralaNex.Diagnostics.DMSExceptionSvc {
    using System;
    using System.ServiceModel;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="DMSExceptionSvc.IDMSExceptionSvc")]
    public interface IDMSExceptionSvc {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDMSExceptionSvc/ReportException", ReplyAction="http://tempuri.org/IDMSExceptionSvc/ReportExceptionResponse")]
        int ReportException(string SerialNumber, string ProductVersion, string Source, string OSVersion, string Exception, string StackTrace, string InnerException, string InnerStackTrace);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDMSExceptionSvc/ReportQuestion", ReplyAction="http://tempuri.org/IDMSExceptionSvc/ReportQuestionResponse")]
        int ReportQuestion(string SerialNumber, string ProductVersion, string Source, string OSVersion, string LicenseKey, IncidenceType questionIncidence);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDMSExceptionSvc/ReportExceptionEx", ReplyAction="http://tempuri.org/IDMSExceptionSvc/ReportExceptionExResponse")]
        int ReportExceptionEx(string SerialNumber, string ProductVersion, string Source, string OSVersion, string Exception, string StackTrace, string InnerException, string InnerStackTrace, string LicenseKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDMSExceptionSvc/SubmitCustomerInformation", ReplyAction="http://tempuri.org/IDMSExceptionSvc/SubmitCustomerInformationResponse")]
        void SubmitCustomerInformation(int ReportID, string Comments, string FirstName, string LastName, string Company, string Title, string Phone, string Email);
    }
}
