namespace Belsadex.Service;

[System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.MessageContract(WrapperName = "GetZyfpDataResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
[System.Diagnostics.DebuggerStepThrough]
public class GetZyfpDataResponse
{
    [System.ServiceModel.MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
    [System.Xml.Serialization.XmlElement(IsNullable = true)]
    public System.Data.DataSet GetZyfpDataResult;

    public GetZyfpDataResponse()
    {
    }

    public GetZyfpDataResponse(System.Data.DataSet GetZyfpDataResult)
    {
        this.GetZyfpDataResult = GetZyfpDataResult;
    }
}
[System.ServiceModel.MessageContract(WrapperName = "SaveZyfpData", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class SaveZyfpDataRequest
{
    [System.ServiceModel.MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
    [System.Xml.Serialization.XmlElement(IsNullable = true)]
    public System.Data.DataSet data;

    public SaveZyfpDataRequest()
    {
    }

    public SaveZyfpDataRequest(System.Data.DataSet data)
    {
        this.data = data;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.MessageContractAttribute(WrapperName = "SaveZyfpDataResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class SaveZyfpDataResponse
{

    public SaveZyfpDataResponse()
    {
    }
}

[System.ServiceModel.MessageContractAttribute(WrapperName = "SaveCksh", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class SaveCkshRequest
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public System.Data.DataTable table;

    public SaveCkshRequest()
    {
    }

    public SaveCkshRequest(System.Data.DataTable table)
    {
        this.table = table;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.MessageContractAttribute(WrapperName = "SaveCkshResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class SaveCkshResponse
{

    public SaveCkshResponse()
    {
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.MessageContractAttribute(WrapperName = "DelCksh", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class DelCkshRequest
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public string cpcode;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
    public string sb_no;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
    public string busicode;

    public DelCkshRequest()
    {
    }

    public DelCkshRequest(string cpcode, string sb_no, string busicode)
    {
        this.cpcode = cpcode;
        this.sb_no = sb_no;
        this.busicode = busicode;
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ServiceModel.MessageContractAttribute(WrapperName = "DelCkshResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class DelCkshResponse
{

    public DelCkshResponse()
    {
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ServiceModel.MessageContractAttribute(WrapperName = "GetAllCksh", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class GetAllCkshRequest
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public string nsrsbh;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
    public string FilterSql;

    public GetAllCkshRequest()
    {
    }

    public GetAllCkshRequest(string nsrsbh, string FilterSql)
    {
        this.nsrsbh = nsrsbh;
        this.FilterSql = FilterSql;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.MessageContractAttribute(WrapperName = "GetAllCkshResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class GetAllCkshResponse
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public System.Data.DataTable GetAllCkshResult;

    public GetAllCkshResponse()
    {
    }

    public GetAllCkshResponse(System.Data.DataTable GetAllCkshResult)
    {
        this.GetAllCkshResult = GetAllCkshResult;
    }
}

[System.ServiceModel.MessageContractAttribute(WrapperName = "GetAllMatchCode", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class GetAllMatchCodeRequest
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public string cpcode;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
    public string type;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
    public string code;

    public GetAllMatchCodeRequest()
    {
    }

    public GetAllMatchCodeRequest(string cpcode, string type, string code)
    {
        this.cpcode = cpcode;
        this.type = type;
        this.code = code;
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ServiceModel.MessageContractAttribute(WrapperName = "GetAllMatchCodeResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class GetAllMatchCodeResponse
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public System.Data.DataTable GetAllMatchCodeResult;

    public GetAllMatchCodeResponse()
    {
    }

    public GetAllMatchCodeResponse(System.Data.DataTable GetAllMatchCodeResult)
    {
        this.GetAllMatchCodeResult = GetAllMatchCodeResult;
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ServiceModel.MessageContractAttribute(WrapperName = "GetAllBgd", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class GetAllBgdRequest
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public string cpcode;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
    public string FilterSql;

    public GetAllBgdRequest()
    {
    }

    public GetAllBgdRequest(string cpcode, string FilterSql)
    {
        this.cpcode = cpcode;
        this.FilterSql = FilterSql;
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ServiceModel.MessageContractAttribute(WrapperName = "GetAllBgdResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class GetAllBgdResponse
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public System.Data.DataTable GetAllBgdResult;

    public GetAllBgdResponse()
    {
    }

    public GetAllBgdResponse(System.Data.DataTable GetAllBgdResult)
    {
        this.GetAllBgdResult = GetAllBgdResult;
    }
}

[System.ServiceModel.MessageContractAttribute(WrapperName = "GetAllBgdList", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class GetAllBgdListRequest
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public string cpcode;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
    public string FilterSql;

    public GetAllBgdListRequest()
    {
    }

    public GetAllBgdListRequest(string cpcode, string FilterSql)
    {
        this.cpcode = cpcode;
        this.FilterSql = FilterSql;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.MessageContractAttribute(WrapperName = "GetAllBgdListResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class GetAllBgdListResponse
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public System.Data.DataTable GetAllBgdListResult;

    public GetAllBgdListResponse()
    {
    }

    public GetAllBgdListResponse(System.Data.DataTable GetAllBgdListResult)
    {
        this.GetAllBgdListResult = GetAllBgdListResult;
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ServiceModel.MessageContractAttribute(WrapperName = "GetAllBgdCloudDocument", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class GetAllBgdCloudDocumentRequest
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public string cpcode;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
    public string FilterSql;

    public GetAllBgdCloudDocumentRequest()
    {
    }

    public GetAllBgdCloudDocumentRequest(string cpcode, string FilterSql)
    {
        this.cpcode = cpcode;
        this.FilterSql = FilterSql;
    }
}

[System.ServiceModel.MessageContractAttribute(WrapperName = "GetAllBgdCloudDocumentResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class GetAllBgdCloudDocumentResponse
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public System.Data.DataTable GetAllBgdCloudDocumentResult;

    public GetAllBgdCloudDocumentResponse()
    {
    }

    public GetAllBgdCloudDocumentResponse(System.Data.DataTable GetAllBgdCloudDocumentResult)
    {
        this.GetAllBgdCloudDocumentResult = GetAllBgdCloudDocumentResult;
    }
}

[System.ServiceModel.MessageContractAttribute(WrapperName = "GetHxd_no", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class GetHxd_noRequest
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public string cpcode;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
    public string bsm;

    public GetHxd_noRequest()
    {
    }

    public GetHxd_noRequest(string cpcode, string bsm)
    {
        this.cpcode = cpcode;
        this.bsm = bsm;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.MessageContractAttribute(WrapperName = "GetHxd_noResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class GetHxd_noResponse
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public string GetHxd_noResult;

    public GetHxd_noResponse()
    {
    }

    public GetHxd_noResponse(string GetHxd_noResult)
    {
        this.GetHxd_noResult = GetHxd_noResult;
    }
}

[System.ServiceModel.MessageContractAttribute(WrapperName = "GetHt_no", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class GetHt_noRequest
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public string cpcode;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
    public string bsm;

    public GetHt_noRequest()
    {
    }

    public GetHt_noRequest(string cpcode, string bsm)
    {
        this.cpcode = cpcode;
        this.bsm = bsm;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.MessageContractAttribute(WrapperName = "GetHt_noResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class GetHt_noResponse
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public string GetHt_noResult;

    public GetHt_noResponse()
    {
    }

    public GetHt_noResponse(string GetHt_noResult)
    {
        this.GetHt_noResult = GetHt_noResult;
    }
}

[System.ServiceModel.MessageContractAttribute(WrapperName = "GetBgdMX", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class GetBgdMXRequest
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public string cpcode;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
    public string bsm;

    public GetBgdMXRequest()
    {
    }

    public GetBgdMXRequest(string cpcode, string bsm)
    {
        this.cpcode = cpcode;
        this.bsm = bsm;
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ServiceModel.MessageContractAttribute(WrapperName = "GetBgdMXResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class GetBgdMXResponse
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public System.Data.DataTable GetBgdMXResult;

    public GetBgdMXResponse()
    {
    }

    public GetBgdMXResponse(System.Data.DataTable GetBgdMXResult)
    {
        this.GetBgdMXResult = GetBgdMXResult;
    }
}

[System.ServiceModel.MessageContractAttribute(WrapperName = "GetBgdCmcode", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class GetBgdCmcodeRequest
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public string cpcode;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
    public string bsm;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
    public string bgd_no;

    public GetBgdCmcodeRequest()
    {
    }

    public GetBgdCmcodeRequest(string cpcode, string bsm, string bgd_no)
    {
        this.cpcode = cpcode;
        this.bsm = bsm;
        this.bgd_no = bgd_no;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.MessageContractAttribute(WrapperName = "GetBgdCmcodeResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class GetBgdCmcodeResponse
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public string GetBgdCmcodeResult;

    public GetBgdCmcodeResponse()
    {
    }

    public GetBgdCmcodeResponse(string GetBgdCmcodeResult)
    {
        this.GetBgdCmcodeResult = GetBgdCmcodeResult;
    }
}

[System.ServiceModel.MessageContractAttribute(WrapperName = "GetBgdHgdjc_no", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class GetBgdHgdjc_noRequest
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public string cpcode;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
    public string bsm;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
    public string bgd_no;

    public GetBgdHgdjc_noRequest()
    {
    }

    public GetBgdHgdjc_noRequest(string cpcode, string bsm, string bgd_no)
    {
        this.cpcode = cpcode;
        this.bsm = bsm;
        this.bgd_no = bgd_no;
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ServiceModel.MessageContractAttribute(WrapperName = "GetBgdHgdjc_noResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class GetBgdHgdjc_noResponse
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public string GetBgdHgdjc_noResult;

    public GetBgdHgdjc_noResponse()
    {
    }

    public GetBgdHgdjc_noResponse(string GetBgdHgdjc_noResult)
    {
        this.GetBgdHgdjc_noResult = GetBgdHgdjc_noResult;
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ServiceModel.MessageContractAttribute(WrapperName = "GetBgdCmcodeList", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class GetBgdCmcodeListRequest
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public string cpcode;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
    public string bsm;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
    public string bgd_no;

    public GetBgdCmcodeListRequest()
    {
    }

    public GetBgdCmcodeListRequest(string cpcode, string bsm, string bgd_no)
    {
        this.cpcode = cpcode;
        this.bsm = bsm;
        this.bgd_no = bgd_no;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.MessageContractAttribute(WrapperName = "GetBgdCmcodeListResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class GetBgdCmcodeListResponse
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public System.Data.DataTable GetBgdCmcodeListResult;

    public GetBgdCmcodeListResponse()
    {
    }

    public GetBgdCmcodeListResponse(System.Data.DataTable GetBgdCmcodeListResult)
    {
        this.GetBgdCmcodeListResult = GetBgdCmcodeListResult;
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ServiceModel.MessageContractAttribute(WrapperName = "SaveBgd", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class SaveBgdRequest
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public System.Data.DataTable table;

    public SaveBgdRequest()
    {
    }

    public SaveBgdRequest(System.Data.DataTable table)
    {
        this.table = table;
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ServiceModel.MessageContractAttribute(WrapperName = "SaveBgdResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class SaveBgdResponse
{

    public SaveBgdResponse()
    {
    }
}

[System.ServiceModel.MessageContractAttribute(WrapperName = "UpdateBgd", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class UpdateBgdRequest
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public System.Data.DataTable table;

    public UpdateBgdRequest()
    {
    }

    public UpdateBgdRequest(System.Data.DataTable table)
    {
        this.table = table;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.MessageContractAttribute(WrapperName = "UpdateBgdResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class UpdateBgdResponse
{

    public UpdateBgdResponse()
    {
    }
}

[System.ServiceModel.MessageContractAttribute(WrapperName = "DelBgd", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class DelBgdRequest
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public string cpcode;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
    public string bsm;

    public DelBgdRequest()
    {
    }

    public DelBgdRequest(string cpcode, string bsm)
    {
        this.cpcode = cpcode;
        this.bsm = bsm;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.MessageContractAttribute(WrapperName = "DelBgdResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class DelBgdResponse
{

    public DelBgdResponse()
    {
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ServiceModel.MessageContractAttribute(WrapperName = "GetAllYbnsrxx", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class GetAllYbnsrxxRequest
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public string FilterSql;

    public GetAllYbnsrxxRequest()
    {
    }

    public GetAllYbnsrxxRequest(string FilterSql)
    {
        this.FilterSql = FilterSql;
    }
}

[System.ServiceModel.MessageContractAttribute(WrapperName = "GetAllYbnsrxxResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class GetAllYbnsrxxResponse
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public System.Data.DataTable GetAllYbnsrxxResult;

    public GetAllYbnsrxxResponse()
    {
    }

    public GetAllYbnsrxxResponse(System.Data.DataTable GetAllYbnsrxxResult)
    {
        this.GetAllYbnsrxxResult = GetAllYbnsrxxResult;
    }
}

[System.ServiceModel.MessageContractAttribute(WrapperName = "SaveYbnsrxx", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class SaveYbnsrxxRequest
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public string nsrsbh;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
    public System.Data.DataTable table;

    public SaveYbnsrxxRequest()
    {
    }

    public SaveYbnsrxxRequest(string nsrsbh, System.Data.DataTable table)
    {
        this.nsrsbh = nsrsbh;
        this.table = table;
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ServiceModel.MessageContractAttribute(WrapperName = "SaveYbnsrxxResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
public class SaveYbnsrxxResponse
{

    public SaveYbnsrxxResponse()
    {
    }
}

[System.ServiceModel.MessageContractAttribute(WrapperName = "GetAllInvoiceTitle", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class GetAllInvoiceTitleRequest
{

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
    public string cpcode;

    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
    public string FilterSql;

    public GetAllInvoiceTitleRequest()
    {
    }

    public GetAllInvoiceTitleRequest(string cpcode, string FilterSql)
    {
        this.cpcode = cpcode;
        this.FilterSql = FilterSql;
    }
}
