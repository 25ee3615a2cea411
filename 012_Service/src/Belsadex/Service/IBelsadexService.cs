namespace Belsadex.Service
{
    using System.Data;
    using System.ServiceModel;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllHistory_wg", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllHistory_wgRequest
    {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
        
        public GetAllHistory_wgRequest()
        {
        }
        
        public GetAllHistory_wgRequest(string cpcode, string filterSql)
        {
            this.cpcode = cpcode;
            this.filterSql = filterSql;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllHistory_wgResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllHistory_wgResponse
    {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Data.DataTable GetAllHistory_wgResult;
        
        public GetAllHistory_wgResponse()
        {
        }
        
        public GetAllHistory_wgResponse(System.Data.DataTable GetAllHistory_wgResult)
        {
            this.GetAllHistory_wgResult = GetAllHistory_wgResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllHis_inv_correct", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllHis_inv_correctRequest
    {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
        
        public GetAllHis_inv_correctRequest()
        {
        }
        
        public GetAllHis_inv_correctRequest(string cpcode, string filterSql)
        {
            this.cpcode = cpcode;
            this.filterSql = filterSql;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllHis_inv_correctResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllHis_inv_correctResponse
    {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Data.DataTable GetAllHis_inv_correctResult;
        
        public GetAllHis_inv_correctResponse()
        {
        }
        
        public GetAllHis_inv_correctResponse(System.Data.DataTable GetAllHis_inv_correctResult)
        {
            this.GetAllHis_inv_correctResult = GetAllHis_inv_correctResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllHis_inv_correct_mini", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllHis_inv_correct_miniRequest
    {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
        
        public GetAllHis_inv_correct_miniRequest()
        {
        }
        
        public GetAllHis_inv_correct_miniRequest(string cpcode, string filterSql)
        {
            this.cpcode = cpcode;
            this.filterSql = filterSql;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllHis_inv_correct_miniResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllHis_inv_correct_miniResponse
    {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Data.DataTable GetAllHis_inv_correct_miniResult;
        
        public GetAllHis_inv_correct_miniResponse()
        {
        }
        
        public GetAllHis_inv_correct_miniResponse(System.Data.DataTable GetAllHis_inv_correct_miniResult)
        {
            this.GetAllHis_inv_correct_miniResult = GetAllHis_inv_correct_miniResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllCpcode_zj_tsgz", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllCpcode_zj_tsgzRequest
    {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
        
        public GetAllCpcode_zj_tsgzRequest()
        {
        }
        
        public GetAllCpcode_zj_tsgzRequest(string cpcode, string filterSql)
        {
            this.cpcode = cpcode;
            this.filterSql = filterSql;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetAllCpcode_zj_tsgzResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllCpcode_zj_tsgzResponse
    {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Data.DataTable GetAllCpcode_zj_tsgzResult;
        
        public GetAllCpcode_zj_tsgzResponse()
        {
        }
        
        public GetAllCpcode_zj_tsgzResponse(System.Data.DataTable GetAllCpcode_zj_tsgzResult)
        {
            this.GetAllCpcode_zj_tsgzResult = GetAllCpcode_zj_tsgzResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetHistoryDate", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetHistoryDateRequest
    {
        
        public GetHistoryDateRequest()
        {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetHistoryDateResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetHistoryDateResponse
    {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.Data.DataTable GetHistoryDateResult;
        
        public GetHistoryDateResponse()
        {
        }
        
        public GetHistoryDateResponse(System.Data.DataTable GetHistoryDateResult)
        {
            this.GetHistoryDateResult = GetHistoryDateResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSBCount", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetSBCountRequest
    {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string year;
        
        public GetSBCountRequest()
        {
        }
        
        public GetSBCountRequest(string cpcode, string year)
        {
            this.cpcode = cpcode;
            this.year = year;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSBCountResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetSBCountResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int GetSBCountResult;
        
        public GetSBCountResponse()
        {
        }
        
        public GetSBCountResponse(int GetSBCountResult)
        {
            this.GetSBCountResult = GetSBCountResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSBCountOfYear", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetSBCountOfYearRequest
    {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        
        public GetSBCountOfYearRequest()
        {
        }
        
        public GetSBCountOfYearRequest(string cpcode)
        {
            this.cpcode = cpcode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSBCountOfYearResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetSBCountOfYearResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int GetSBCountOfYearResult;
        
        public GetSBCountOfYearResponse()
        {
        }
        
        public GetSBCountOfYearResponse(int GetSBCountOfYearResult)
        {
            this.GetSBCountOfYearResult = GetSBCountOfYearResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSBDate", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetSBDateRequest
    {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        
        public GetSBDateRequest()
        {
        }
        
        public GetSBDateRequest(string cpcode)
        {
            this.cpcode = cpcode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetSBDateResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetSBDateResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.DateTime GetSBDateResult;
        
        public GetSBDateResponse()
        {
        }
        
        public GetSBDateResponse(System.DateTime GetSBDateResult)
        {
            this.GetSBDateResult = GetSBDateResult;
        }
    }
}
