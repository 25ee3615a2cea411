namespace Belsadex.Service {
    using System.Data;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UploadCloudDocumentResponse {
        
        public UploadCloudDocumentResponse() {
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class DelCloudDocumentResponse {
        
        public DelCloudDocumentResponse() {
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveAisinoAccessToken", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SaveAisinoAccessTokenRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string nsrsbh;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string access_token;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string refresh_token;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string userId;
        
        public SaveAisinoAccessTokenRequest() {
        }
        
        public SaveAisinoAccessTokenRequest(string nsrsbh, string access_token, string refresh_token, string userId) {
            this.nsrsbh = nsrsbh;
            this.access_token = access_token;
            this.refresh_token = refresh_token;
            this.userId = userId;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveAisinoAccessTokenResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SaveAisinoAccessTokenResponse {
        
        public SaveAisinoAccessTokenResponse() {
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAisinoAccessToken", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetAisinoAccessTokenRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string nsrsbh;
        
        public GetAisinoAccessTokenRequest() {
        }
        
        public GetAisinoAccessTokenRequest(string nsrsbh) {
            this.nsrsbh = nsrsbh;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAisinoAccessTokenResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetAisinoAccessTokenResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string GetAisinoAccessTokenResult;
        
        public GetAisinoAccessTokenResponse() {
        }
        
        public GetAisinoAccessTokenResponse(string GetAisinoAccessTokenResult) {
            this.GetAisinoAccessTokenResult = GetAisinoAccessTokenResult;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetWebTssbAssemblyVersion", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetWebTssbAssemblyVersionRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string token;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string bizKey;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string random;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string password;
        
        public GetWebTssbAssemblyVersionRequest() {
        }
        
        public GetWebTssbAssemblyVersionRequest(string token, string bizKey, string random, string password) {
            this.token = token;
            this.bizKey = bizKey;
            this.random = random;
            this.password = password;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetWebTssbAssemblyVersionResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetWebTssbAssemblyVersionResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string GetWebTssbAssemblyVersionResult;
        
        public GetWebTssbAssemblyVersionResponse() {
        }
        
        public GetWebTssbAssemblyVersionResponse(string GetWebTssbAssemblyVersionResult) {
            this.GetWebTssbAssemblyVersionResult = GetWebTssbAssemblyVersionResult;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UploadFileResponse {
        
        public UploadFileResponse() {
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DownloadFile", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DownloadFileRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string fileName;
        
        public DownloadFileRequest() {
        }
        
        public DownloadFileRequest(string fileName) {
            this.fileName = fileName;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DownloadFileResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DownloadFileResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream DownloadFileResult;
        
        public DownloadFileResponse() {
        }
        
        public DownloadFileResponse(System.IO.Stream DownloadFileResult) {
            this.DownloadFileResult = DownloadFileResult;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UploadCAFileResponse {
        
        public UploadCAFileResponse() {
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAccountYSHZ", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetAccountYSHZRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string regCode;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.DateTime sDate;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public System.DateTime eDate;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string filterSql;
        
        public GetAccountYSHZRequest() {
        }
        
        public GetAccountYSHZRequest(string regCode, System.DateTime sDate, System.DateTime eDate, string filterSql) {
            this.regCode = regCode;
            this.sDate = sDate;
            this.eDate = eDate;
            this.filterSql = filterSql;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAccountYSHZResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetAccountYSHZResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Data.DataTable GetAccountYSHZResult;
        
        public GetAccountYSHZResponse() {
        }
        
        public GetAccountYSHZResponse(System.Data.DataTable GetAccountYSHZResult) {
            this.GetAccountYSHZResult = GetAccountYSHZResult;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAccountYSMX", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetAccountYSMXRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string regCode;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public System.DateTime sDate;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public System.DateTime eDate;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
        public string filterSql;
        
        public GetAccountYSMXRequest() {
        }
        
        public GetAccountYSMXRequest(string regCode, System.DateTime sDate, System.DateTime eDate, string filterSql) {
            this.regCode = regCode;
            this.sDate = sDate;
            this.eDate = eDate;
            this.filterSql = filterSql;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAccountYSMXResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetAccountYSMXResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Data.DataTable GetAccountYSMXResult;
        
        public GetAccountYSMXResponse() {
        }
        
        public GetAccountYSMXResponse(System.Data.DataTable GetAccountYSMXResult) {
            this.GetAccountYSMXResult = GetAccountYSMXResult;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllBgdTz", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetAllBgdTzRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
        
        public GetAllBgdTzRequest() {
        }
        
        public GetAllBgdTzRequest(string cpcode, string filterSql) {
            this.cpcode = cpcode;
            this.filterSql = filterSql;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllBgdTzResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetAllBgdTzResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Data.DataSet GetAllBgdTzResult;
        
        public GetAllBgdTzResponse() {
        }
        
        public GetAllBgdTzResponse(System.Data.DataSet GetAllBgdTzResult) {
            this.GetAllBgdTzResult = GetAllBgdTzResult;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveBgdProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SaveBgdPropertyRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Data.DataTable table;
        
        public SaveBgdPropertyRequest() {
        }
        
        public SaveBgdPropertyRequest(System.Data.DataTable table) {
            this.table = table;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveBgdPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SaveBgdPropertyResponse {
        
        public SaveBgdPropertyResponse() {
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetBgdProperty", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetBgdPropertyRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string bsm;
        
        public GetBgdPropertyRequest() {
        }
        
        public GetBgdPropertyRequest(string cpcode, string bsm) {
            this.cpcode = cpcode;
            this.bsm = bsm;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetBgdPropertyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetBgdPropertyResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Data.DataTable GetBgdPropertyResult;
        
        public GetBgdPropertyResponse() {
        }
        
        public GetBgdPropertyResponse(System.Data.DataTable GetBgdPropertyResult) {
            this.GetBgdPropertyResult = GetBgdPropertyResult;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadBgdTz", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class UploadBgdTzRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Data.DataTable table;
        
        public UploadBgdTzRequest() {
        }
        
        public UploadBgdTzRequest(System.Data.DataTable table) {
            this.table = table;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadBgdTzResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class UploadBgdTzResponse {
        
        public UploadBgdTzResponse() {
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveBgdTzFlag", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SaveBgdTzFlagRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Data.DataTable table;
        
        public SaveBgdTzFlagRequest() {
        }
        
        public SaveBgdTzFlagRequest(System.Data.DataTable table) {
            this.table = table;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveBgdTzFlagResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SaveBgdTzFlagResponse {
        
        public SaveBgdTzFlagResponse() {
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MatchCode", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class MatchCodeRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string type;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string name;
        
        public MatchCodeRequest() {
        }
        
        public MatchCodeRequest(string type, string name) {
            this.type = type;
            this.name = name;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MatchCodeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class MatchCodeResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string MatchCodeResult;
        
        public MatchCodeResponse() {
        }
        
        public MatchCodeResponse(string MatchCodeResult) {
            this.MatchCodeResult = MatchCodeResult;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllCmcodeMatch", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetAllCmcodeMatchRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
        
        public GetAllCmcodeMatchRequest() {
        }
        
        public GetAllCmcodeMatchRequest(string cpcode, string filterSql) {
            this.cpcode = cpcode;
            this.filterSql = filterSql;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllCmcodeMatchResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetAllCmcodeMatchResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Data.DataTable GetAllCmcodeMatchResult;
        
        public GetAllCmcodeMatchResponse() {
        }
        
        public GetAllCmcodeMatchResponse(System.Data.DataTable GetAllCmcodeMatchResult) {
            this.GetAllCmcodeMatchResult = GetAllCmcodeMatchResult;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveCmcodeMatch", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SaveCmcodeMatchRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Data.DataTable table;
        
        public SaveCmcodeMatchRequest() {
        }
        
        public SaveCmcodeMatchRequest(System.Data.DataTable table) {
            this.table = table;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveCmcodeMatchResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SaveCmcodeMatchResponse {
        
        public SaveCmcodeMatchResponse() {
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DelCmcodeMatch", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DelCmcodeMatchRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string hgcmcode;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
        public string hgcmname;
        
        public DelCmcodeMatchRequest() {
        }
        
        public DelCmcodeMatchRequest(string cpcode, string hgcmcode, string hgcmname) {
            this.cpcode = cpcode;
            this.hgcmcode = hgcmcode;
            this.hgcmname = hgcmname;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DelCmcodeMatchResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DelCmcodeMatchResponse {
        
        public DelCmcodeMatchResponse() {
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MatchSwCmcode", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class MatchSwCmcodeRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string hgcmname;
        
        public MatchSwCmcodeRequest() {
        }
        
        public MatchSwCmcodeRequest(string hgcmname) {
            this.hgcmname = hgcmname;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MatchSwCmcodeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class MatchSwCmcodeResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string MatchSwCmcodeResult;
        
        public MatchSwCmcodeResponse() {
        }
        
        public MatchSwCmcodeResponse(string MatchSwCmcodeResult) {
            this.MatchSwCmcodeResult = MatchSwCmcodeResult;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllMatchCmname", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetAllMatchCmnameRequest {
        
        public GetAllMatchCmnameRequest() {
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllMatchCmnameResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetAllMatchCmnameResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Data.DataTable GetAllMatchCmnameResult;
        
        public GetAllMatchCmnameResponse() {
        }
        
        public GetAllMatchCmnameResponse(System.Data.DataTable GetAllMatchCmnameResult) {
            this.GetAllMatchCmnameResult = GetAllMatchCmnameResult;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveMatchCmname", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SaveMatchCmnameRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Data.DataTable table;
        
        public SaveMatchCmnameRequest() {
        }
        
        public SaveMatchCmnameRequest(System.Data.DataTable table) {
            this.table = table;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveMatchCmnameResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SaveMatchCmnameResponse {
        
        public SaveMatchCmnameResponse() {
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllDzxxList", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetAllDzxxListRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
        
        public GetAllDzxxListRequest() {
        }
        
        public GetAllDzxxListRequest(string cpcode, string filterSql) {
            this.cpcode = cpcode;
            this.filterSql = filterSql;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllDzxxListResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetAllDzxxListResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Data.DataTable GetAllDzxxListResult;
        
        public GetAllDzxxListResponse() {
        }
        
        public GetAllDzxxListResponse(System.Data.DataTable GetAllDzxxListResult) {
            this.GetAllDzxxListResult = GetAllDzxxListResult;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SaveDzxx", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class SaveDzxxRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Data.DataTable table;
        
        public SaveDzxxRequest() {
        }
        
        public SaveDzxxRequest(System.Data.DataTable table) {
            this.table = table;
        }
    }
}
