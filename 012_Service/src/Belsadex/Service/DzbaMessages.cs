using System.Data;
using System.ServiceModel;

namespace Belsadex.Service
{
    [MessageContract(WrapperName = "GetTzdResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetTzdResponse
    {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public System.Data.DataTable GetTzdResult;

        public GetTzdResponse()
        {
        }

        public GetTzdResponse(System.Data.DataTable GetTzdResult)
        {
            this.GetTzdResult = GetTzdResult;
        }
    }

    [MessageContract(WrapperName = "GetDzba", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetDzbaRequest
    {

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string cpcode;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public string sb_ym;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public string sb_pc;

        public GetDzbaRequest()
        {
        }

        public GetDzbaRequest(string cpcode, string sb_ym, string sb_pc)
        {
            this.cpcode = cpcode;
            this.sb_ym = sb_ym;
            this.sb_pc = sb_pc;
        }
    }

    [MessageContract(WrapperName = "GetDzbaResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetDzbaResponse
    {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public System.Data.DataTable GetDzbaResult;

        public GetDzbaResponse()
        {
        }

        public GetDzbaResponse(System.Data.DataTable GetDzbaResult)
        {
            this.GetDzbaResult = GetDzbaResult;
        }
    }

    [MessageContract(WrapperName = "GetAllSwjg", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetAllSwjgRequest
    {

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string filterSql;

        public GetAllSwjgRequest()
        {
        }

        public GetAllSwjgRequest(string filterSql)
        {
            this.filterSql = filterSql;
        }
    }

    [MessageContract(WrapperName = "GetAllSwjgResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class GetAllSwjgResponse
    {
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public System.Data.DataTable GetAllSwjgResult;

        public GetAllSwjgResponse()
        {
        }

        public GetAllSwjgResponse(System.Data.DataTable GetAllSwjgResult)
        {
            this.GetAllSwjgResult = GetAllSwjgResult;
        }
    }
}
