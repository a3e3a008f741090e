namespace BralaNex.Diagnostics.Quest {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ExceptionServiceSoap", Namespace="http://tempuri.org/")]
    public partial class ExceptionService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback ReportExceptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback ReportExceptionExOperationCompleted;
        
        private System.Threading.SendOrPostCallback SubmitCustomerInformationOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public ExceptionService() {
            this.Url = global::BralaNex.Diagnostics.Properties.Settings.Default.BralaNex_Diagnostics_ExTrace_Quest_ExceptionService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event ReportExceptionCompletedEventHandler ReportExceptionCompleted;
        
        /// <remarks/>
        public event ReportExceptionExCompletedEventHandler ReportExceptionExCompleted;
        
        /// <remarks/>
        public event SubmitCustomerInformationCompletedEventHandler SubmitCustomerInformationCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ReportException", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ReportException(string SerialNumber, string ProductVersion, string Source, string OSVersion, string Exception, string StackTrace, string InnerException, string InnerStackTrace) {
            object[] results = this.Invoke("ReportException", new object[] {
                        SerialNumber,
                        ProductVersion,
                        Source,
                        OSVersion,
                        Exception,
                        StackTrace,
                        InnerException,
                        InnerStackTrace});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginReportException(string SerialNumber, string ProductVersion, string Source, string OSVersion, string Exception, string StackTrace, string InnerException, string InnerStackTrace, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ReportException", new object[] {
                        SerialNumber,
                        ProductVersion,
                        Source,
                        OSVersion,
                        Exception,
                        StackTrace,
                        InnerException,
                        InnerStackTrace}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndReportException(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void ReportExceptionAsync(string SerialNumber, string ProductVersion, string Source, string OSVersion, string Exception, string StackTrace, string InnerException, string InnerStackTrace) {
            this.ReportExceptionAsync(SerialNumber, ProductVersion, Source, OSVersion, Exception, StackTrace, InnerException, InnerStackTrace, null);
        }
        
        /// <remarks/>
        public void ReportExceptionAsync(string SerialNumber, string ProductVersion, string Source, string OSVersion, string Exception, string StackTrace, string InnerException, string InnerStackTrace, object userState) {
            if ((this.ReportExceptionOperationCompleted == null)) {
                this.ReportExceptionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReportExceptionOperationCompleted);
            }
            this.InvokeAsync("ReportException", new object[] {
                        SerialNumber,
                        ProductVersion,
                        Source,
                        OSVersion,
                        Exception,
                        StackTrace,
                        InnerException,
                        InnerStackTrace}, this.ReportExceptionOperationCompleted, userState);
        }
        
        private void OnReportExceptionOperationCompleted(object arg) {
            if ((this.ReportExceptionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReportExceptionCompleted(this, new ReportExceptionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ReportExceptionEx", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ReportExceptionEx(string SerialNumber, string ProductVersion, string Source, string OSVersion, string Exception, string StackTrace, string InnerException, string InnerStackTrace, string LicenseKey) {
            object[] results = this.Invoke("ReportExceptionEx", new object[] {
                        SerialNumber,
                        ProductVersion,
                        Source,
                        OSVersion,
                        Exception,
                        StackTrace,
                        InnerException,
                        InnerStackTrace,
                        LicenseKey});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginReportExceptionEx(string SerialNumber, string ProductVersion, string Source, string OSVersion, string Exception, string StackTrace, string InnerException, string InnerStackTrace, string LicenseKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ReportExceptionEx", new object[] {
                        SerialNumber,
                        ProductVersion,
                        Source,
                        OSVersion,
                        Exception,
                        StackTrace,
                        InnerException,
                        InnerStackTrace,
                        LicenseKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndReportExceptionEx(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void ReportExceptionExAsync(string SerialNumber, string ProductVersion, string Source, string OSVersion, string Exception, string StackTrace, string InnerException, string InnerStackTrace, string LicenseKey) {
            this.ReportExceptionExAsync(SerialNumber, ProductVersion, Source, OSVersion, Exception, StackTrace, InnerException, InnerStackTrace, LicenseKey, null);
        }
        
        /// <remarks/>
        public void ReportExceptionExAsync(string SerialNumber, string ProductVersion, string Source, string OSVersion, string Exception, string StackTrace, string InnerException, string InnerStackTrace, string LicenseKey, object userState) {
            if ((this.ReportExceptionExOperationCompleted == null)) {
                this.ReportExceptionExOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReportExceptionExOperationCompleted);
            }
            this.InvokeAsync("ReportExceptionEx", new object[] {
                        SerialNumber,
                        ProductVersion,
                        Source,
                        OSVersion,
                        Exception,
                        StackTrace,
                        InnerException,
                        InnerStackTrace,
                        LicenseKey}, this.ReportExceptionExOperationCompleted, userState);
        }
        
        private void OnReportExceptionExOperationCompleted(object arg) {
            if ((this.ReportExceptionExCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ReportExceptionExCompleted(this, new ReportExceptionExCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SubmitCustomerInformation", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SubmitCustomerInformation(int ReportID, string Comments, string FirstName, string LastName, string Company, string Title, string Phone, string Email) {
            this.Invoke("SubmitCustomerInformation", new object[] {
                        ReportID,
                        Comments,
                        FirstName,
                        LastName,
                        Company,
                        Title,
                        Phone,
                        Email});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSubmitCustomerInformation(int ReportID, string Comments, string FirstName, string LastName, string Company, string Title, string Phone, string Email, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SubmitCustomerInformation", new object[] {
                        ReportID,
                        Comments,
                        FirstName,
                        LastName,
                        Company,
                        Title,
                        Phone,
                        Email}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSubmitCustomerInformation(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void SubmitCustomerInformationAsync(int ReportID, string Comments, string FirstName, string LastName, string Company, string Title, string Phone, string Email) {
            this.SubmitCustomerInformationAsync(ReportID, Comments, FirstName, LastName, Company, Title, Phone, Email, null);
        }
        
        /// <remarks/>
        public void SubmitCustomerInformationAsync(int ReportID, string Comments, string FirstName, string LastName, string Company, string Title, string Phone, string Email, object userState) {
            if ((this.SubmitCustomerInformationOperationCompleted == null)) {
                this.SubmitCustomerInformationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSubmitCustomerInformationOperationCompleted);
            }
            this.InvokeAsync("SubmitCustomerInformation", new object[] {
                        ReportID,
                        Comments,
                        FirstName,
                        LastName,
                        Company,
                        Title,
                        Phone,
                        Email}, this.SubmitCustomerInformationOperationCompleted, userState);
        }
        
        private void OnSubmitCustomerInformationOperationCompleted(object arg) {
            if ((this.SubmitCustomerInformationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SubmitCustomerInformationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ReportExceptionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ReportExceptionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ReportExceptionExCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ReportExceptionExCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void ReportExceptionCompletedEventHandler(object sender, ReportExceptionCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void ReportExceptionExCompletedEventHandler(object sender, ReportExceptionExCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public delegate void SubmitCustomerInformationCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
