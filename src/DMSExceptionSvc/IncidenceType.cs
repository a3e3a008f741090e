namespace BralaNex.Diagnostics.DMSExceptionSvc {
    using System.Runtime.Serialization;
    using System;
    
    /// <summary>
    /// IncidenceType
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="IncidenceType", Namespace="http://schemas.datacontract.org/2004/07/MMM.Detection.DMSExceptionSvc.DataHelp")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum IncidenceType : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Exception = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Question = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 3,
    }
}
