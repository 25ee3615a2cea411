// Request and response messages of the IService operations that ServiceClient wraps and no other
// file defines; written from ServiceClient's wrappers (each inValue.x is a body member, retVal.XResult
// the result) in the form of Reference.cs.
namespace Belsadex.Service {
    using System.ServiceModel;
    using System.Xml.Serialization;
    using System.Data;
    using System.IO;
    
    [MessageContract(WrapperName="DelTssb_sc", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelTssb_scRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string hwck_ID;
    }

    [MessageContract(WrapperName="DelTssb_scResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelTssb_scResponse { }

    [MessageContract(WrapperName="SaveTssbFlag_sc", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveTssbFlag_scRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable table;
    }

    [MessageContract(WrapperName="SaveTssbFlag_scResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveTssbFlag_scResponse { }

    [MessageContract(WrapperName="DelTssbFlag_sc", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelTssbFlag_scRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable table;
    }

    [MessageContract(WrapperName="DelTssbFlag_scResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelTssbFlag_scResponse { }

    [MessageContract(WrapperName="Wx_GetUser", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_GetUserRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string openID;
    }

    [MessageContract(WrapperName="Wx_GetUserResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_GetUserResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable Wx_GetUserResult;
    }

    [MessageContract(WrapperName="Wx_GetAllUser", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_GetAllUserRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string filterSql;
    }

    [MessageContract(WrapperName="Wx_GetAllUserResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_GetAllUserResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable Wx_GetAllUserResult;
    }

    [MessageContract(WrapperName="Wx_AddUser", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_AddUserRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string openID;
    }

    [MessageContract(WrapperName="Wx_AddUserResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_AddUserResponse { }

    [MessageContract(WrapperName="Wx_DelUser", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_DelUserRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string openID;
    }

    [MessageContract(WrapperName="Wx_DelUserResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_DelUserResponse { }

    [MessageContract(WrapperName="Wx_GetUserStatus", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_GetUserStatusRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string openID;
    }

    [MessageContract(WrapperName="Wx_GetUserStatusResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_GetUserStatusResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string Wx_GetUserStatusResult;
    }

    [MessageContract(WrapperName="Wx_SaveUserStatus", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_SaveUserStatusRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string openID;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string status;
    }

    [MessageContract(WrapperName="Wx_SaveUserStatusResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_SaveUserStatusResponse { }

    [MessageContract(WrapperName="Wx_BindCpcode", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_BindCpcodeRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string openID;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string cpcode;
    }

    [MessageContract(WrapperName="Wx_BindCpcodeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_BindCpcodeResponse { }

    [MessageContract(WrapperName="Wx_GetBindCpcode", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_GetBindCpcodeRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string openID;
    }

    [MessageContract(WrapperName="Wx_GetBindCpcodeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_GetBindCpcodeResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string Wx_GetBindCpcodeResult;
    }

    [MessageContract(WrapperName="Wx_SaveBgd", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_SaveBgdRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string dzxx_no;
    }

    [MessageContract(WrapperName="Wx_SaveBgdResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_SaveBgdResponse { }

    [MessageContract(WrapperName="Wx_SaveZyfp", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_SaveZyfpRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string dzxx_no;
    }

    [MessageContract(WrapperName="Wx_SaveZyfpResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_SaveZyfpResponse { }

    [MessageContract(WrapperName="Wx_GetCmcode", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_GetCmcodeRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cmcode;
    }

    [MessageContract(WrapperName="Wx_GetCmcodeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_GetCmcodeResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string Wx_GetCmcodeResult;
    }

    [MessageContract(WrapperName="Wx_GetShjd", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_GetShjdRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string sb_ympc;
    }

    [MessageContract(WrapperName="Wx_GetShjdResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_GetShjdResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string Wx_GetShjdResult;
    }

    [MessageContract(WrapperName="Wx_GetTshd", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_GetTshdRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string ghfns_no;
    }

    [MessageContract(WrapperName="Wx_GetTshdResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_GetTshdResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string Wx_GetTshdResult;
    }

    [MessageContract(WrapperName="Wx_GetTsmx", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_GetTsmxRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string sb_ym;
    }

    [MessageContract(WrapperName="Wx_GetTsmxResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_GetTsmxResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string Wx_GetTsmxResult;
    }

    [MessageContract(WrapperName="Wx_GetAllMessage", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_GetAllMessageRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string filterSql;
    }

    [MessageContract(WrapperName="Wx_GetAllMessageResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class Wx_GetAllMessageResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable Wx_GetAllMessageResult;
    }

    [MessageContract(WrapperName="WxApp_AddUser", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_AddUserRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string wxcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string iv;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string encryptedData;
    }

    [MessageContract(WrapperName="WxApp_AddUserResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_AddUserResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string WxApp_AddUserResult;
    }

    [MessageContract(WrapperName="WxApp_GetCmcode", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_GetCmcodeRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cmcode;
    }

    [MessageContract(WrapperName="WxApp_GetCmcodeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_GetCmcodeResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable WxApp_GetCmcodeResult;
    }

    [MessageContract(WrapperName="WxApp_SaveScanCode", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_SaveScanCodeRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string code;
    }

    [MessageContract(WrapperName="WxApp_SaveScanCodeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_SaveScanCodeResponse { }

    [MessageContract(WrapperName="WxApp_GetScanCode", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_GetScanCodeRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
    }

    [MessageContract(WrapperName="WxApp_GetScanCodeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_GetScanCodeResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string WxApp_GetScanCodeResult;
    }

    [MessageContract(WrapperName="WxApp_SaveDocumentMatch", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_SaveDocumentMatchRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable table;
    }

    [MessageContract(WrapperName="WxApp_SaveDocumentMatchResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_SaveDocumentMatchResponse { }

    [MessageContract(WrapperName="WxApp_GetDocumentMatch", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_GetDocumentMatchRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string bgd_no;
    }

    [MessageContract(WrapperName="WxApp_GetDocumentMatchResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_GetDocumentMatchResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable WxApp_GetDocumentMatchResult;
    }

    [MessageContract(WrapperName="WxApp_DelDocumentMatch", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_DelDocumentMatchRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string bgd_no;
    }

    [MessageContract(WrapperName="WxApp_DelDocumentMatchResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_DelDocumentMatchResponse { }

    [MessageContract(WrapperName="WxApp_SaveZyfpCA", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_SaveZyfpCARequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string ewmcode;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public int type;
    }

    [MessageContract(WrapperName="WxApp_SaveZyfpCAResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_SaveZyfpCAResponse { }

    [MessageContract(WrapperName="WxApp_SaveTrain", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_SaveTrainRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string cpname;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public int qylx;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=3)]
        public string lxr;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=4)]
        public string dhhm;
    }

    [MessageContract(WrapperName="WxApp_SaveTrainResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_SaveTrainResponse { }

    [MessageContract(WrapperName="WxApp_GetAllYjMessage", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_GetAllYjMessageRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="WxApp_GetAllYjMessageResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_GetAllYjMessageResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable WxApp_GetAllYjMessageResult;
    }

    [MessageContract(WrapperName="WxApp_GetYjMessage", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_GetYjMessageRequest {
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public int msgID;
    }

    [MessageContract(WrapperName="WxApp_GetYjMessageResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_GetYjMessageResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable WxApp_GetYjMessageResult;
    }

    [MessageContract(WrapperName="WxApp_GetAllLearnVideo", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_GetAllLearnVideoRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string filterSql;
    }

    [MessageContract(WrapperName="WxApp_GetAllLearnVideoResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_GetAllLearnVideoResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable WxApp_GetAllLearnVideoResult;
    }

    [MessageContract(WrapperName="WxApp_GetLearnVideo", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_GetLearnVideoRequest {
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public int videoID;
    }

    [MessageContract(WrapperName="WxApp_GetLearnVideoResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class WxApp_GetLearnVideoResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable WxApp_GetLearnVideoResult;
    }

    [MessageContract(WrapperName="GetAllInvoiceTitleResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllInvoiceTitleResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllInvoiceTitleResult;
    }

    [MessageContract(WrapperName="SaveInvoiceTitle", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveInvoiceTitleRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable table;
    }

    [MessageContract(WrapperName="SaveInvoiceTitleResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveInvoiceTitleResponse { }

    [MessageContract(WrapperName="GetAllDzfpLog", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllDzfpLogRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string FilterSql;
    }

    [MessageContract(WrapperName="GetAllDzfpLogResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllDzfpLogResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllDzfpLogResult;
    }

    [MessageContract(WrapperName="SaveDzfpLog", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveDzfpLogRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable table;
    }

    [MessageContract(WrapperName="SaveDzfpLogResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveDzfpLogResponse { }

    [MessageContract(WrapperName="UpdateDzfpLog", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UpdateDzfpLogRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable table;
    }

    [MessageContract(WrapperName="UpdateDzfpLogResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UpdateDzfpLogResponse { }

    [MessageContract(WrapperName="DelDzfpLog", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelDzfpLogRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public int log_ID;
    }

    [MessageContract(WrapperName="DelDzfpLogResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelDzfpLogResponse { }

    [MessageContract(WrapperName="GetAllCkfp", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllCkfpRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string FilterSql;
    }

    [MessageContract(WrapperName="GetAllCkfpResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllCkfpResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllCkfpResult;
    }

    [MessageContract(WrapperName="GetAllCkfpClient", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllCkfpClientRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string FilterSql;
    }

    [MessageContract(WrapperName="GetAllCkfpClientResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllCkfpClientResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllCkfpClientResult;
    }

    [MessageContract(WrapperName="GetCkfp", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCkfpRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string ckfp_ID;
    }

    [MessageContract(WrapperName="GetCkfpResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCkfpResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetCkfpResult;
    }

    [MessageContract(WrapperName="GetCkfpData", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCkfpDataRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string ckfp_ID;
    }

    [MessageContract(WrapperName="GetCkfpDataResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCkfpDataResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetCkfpDataResult;
    }

    [MessageContract(WrapperName="GetCkfp_sc_cd", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCkfp_sc_cdRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string ckfp_ID;
    }

    [MessageContract(WrapperName="GetCkfp_sc_cdResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCkfp_sc_cdResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetCkfp_sc_cdResult;
    }

    [MessageContract(WrapperName="DelCkfp", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelCkfpRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string ckfp_ID;
    }

    [MessageContract(WrapperName="DelCkfpResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelCkfpResponse { }

    [MessageContract(WrapperName="SaveCkfpFlag", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveCkfpFlagRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable table;
    }

    [MessageContract(WrapperName="SaveCkfpFlagResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveCkfpFlagResponse { }

    [MessageContract(WrapperName="DelCkfpFlag", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelCkfpFlagRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable table;
    }

    [MessageContract(WrapperName="DelCkfpFlagResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelCkfpFlagResponse { }

    [MessageContract(WrapperName="GetAllTssb", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllTssbRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string FilterSql;
    }

    [MessageContract(WrapperName="GetAllTssbResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllTssbResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllTssbResult;
    }

    [MessageContract(WrapperName="GetTssb", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetTssbRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string bsm;
    }

    [MessageContract(WrapperName="GetTssbResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetTssbResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataSet GetTssbResult;
    }

    [MessageContract(WrapperName="GetTssb_cd", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetTssb_cdRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string bsm;
    }

    [MessageContract(WrapperName="GetTssb_cdResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetTssb_cdResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetTssb_cdResult;
    }

    [MessageContract(WrapperName="GetTsjhb_cd", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetTsjhb_cdRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string bsm;
    }

    [MessageContract(WrapperName="GetTsjhb_cdResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetTsjhb_cdResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetTsjhb_cdResult;
    }

    [MessageContract(WrapperName="GetTsjhb_cd_TSCD", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetTsjhb_cd_TSCDRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string bsm;
    }

    [MessageContract(WrapperName="GetTsjhb_cd_TSCDResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetTsjhb_cd_TSCDResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetTsjhb_cd_TSCDResult;
    }

    [MessageContract(WrapperName="DelTssb", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelTssbRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string bsm;
    }

    [MessageContract(WrapperName="DelTssbResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelTssbResponse { }

    [MessageContract(WrapperName="SaveTssbFlag", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveTssbFlagRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable table;
    }

    [MessageContract(WrapperName="SaveTssbFlagResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveTssbFlagResponse { }

    [MessageContract(WrapperName="DelTssbFlag", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelTssbFlagRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable table;
    }

    [MessageContract(WrapperName="DelTssbFlagResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelTssbFlagResponse { }

    [MessageContract(WrapperName="FshydCl", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class FshydClRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string sb_ym;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string sb_pc;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=3)]
        public DataTable table;
    }

    [MessageContract(WrapperName="FshydClResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class FshydClResponse { }

    [MessageContract(WrapperName="GetAllTssb_sc", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllTssb_scRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string FilterSql;
    }

    [MessageContract(WrapperName="GetAllTssb_scResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllTssb_scResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllTssb_scResult;
    }

    [MessageContract(WrapperName="GetTssb_sc", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetTssb_scRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string hwck_ID;
    }

    [MessageContract(WrapperName="GetTssb_scResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetTssb_scResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataSet GetTssb_scResult;
    }

    [MessageContract(WrapperName="GetTssb_sc_cd", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetTssb_sc_cdRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string hwck_ID;
    }

    [MessageContract(WrapperName="GetTssb_sc_cdResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetTssb_sc_cdResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataSet GetTssb_sc_cdResult;
    }

    [MessageContract(WrapperName="DownloadYdFile", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DownloadYdFileRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string fileName;
    }

    [MessageContract(WrapperName="DownloadYdFileResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DownloadYdFileResponse {
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public Stream DownloadYdFileResult;
    }

    [MessageContract(WrapperName="DownloadFkxxFile", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DownloadFkxxFileRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string fileName;
    }

    [MessageContract(WrapperName="DownloadFkxxFileResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DownloadFkxxFileResponse {
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public Stream DownloadFkxxFileResult;
    }

    [MessageContract(WrapperName="DelFkxxFile", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelFkxxFileRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
    }

    [MessageContract(WrapperName="DelFkxxFileResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelFkxxFileResponse { }

    [MessageContract(WrapperName="UploadDocumentFileResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UploadDocumentFileResponse { }

    [MessageContract(WrapperName="DownloadDocumentFile", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DownloadDocumentFileRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string fileName;
    }

    [MessageContract(WrapperName="DownloadDocumentFileResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DownloadDocumentFileResponse {
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public Stream DownloadDocumentFileResult;
    }

    [MessageContract(WrapperName="ExecuteCommand", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ExecuteCommandRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string commandText;
    }

    [MessageContract(WrapperName="ExecuteCommandResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ExecuteCommandResponse { }

    [MessageContract(WrapperName="GetTaskPlan", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetTaskPlanRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string type;
    }

    [MessageContract(WrapperName="GetTaskPlanResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetTaskPlanResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetTaskPlanResult;
    }

    [MessageContract(WrapperName="SaveTaskPlan", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveTaskPlanRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable data;
    }

    [MessageContract(WrapperName="SaveTaskPlanResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveTaskPlanResponse { }

    [MessageContract(WrapperName="UploadDBData", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UploadDBDataRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string tableName;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public DataTable table;
    }

    [MessageContract(WrapperName="UploadDBDataResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UploadDBDataResponse { }

    [MessageContract(WrapperName="DownloadDBData", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DownloadDBDataRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string tableName;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string filterSql;
    }

    [MessageContract(WrapperName="DownloadDBDataResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DownloadDBDataResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable DownloadDBDataResult;
    }

    [MessageContract(WrapperName="GetConfiguration", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetConfigurationRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
    }

    [MessageContract(WrapperName="GetConfigurationResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetConfigurationResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetConfigurationResult;
    }

    [MessageContract(WrapperName="SaveConfiguration", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveConfigurationRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public DataTable table;
    }

    [MessageContract(WrapperName="SaveConfigurationResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveConfigurationResponse { }

    [MessageContract(WrapperName="GetAllBi", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllBiRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string FilterSql;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string sb_ym;
    }

    [MessageContract(WrapperName="GetAllBiResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllBiResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllBiResult;
    }

    [MessageContract(WrapperName="SaveBi", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveBiRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public DataTable table;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string sb_ym;
    }

    [MessageContract(WrapperName="SaveBiResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveBiResponse { }

    [MessageContract(WrapperName="UpdateAllCpcodeBi", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UpdateAllCpcodeBiRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable qyxx;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public DataTable table;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string sb_ym;
    }

    [MessageContract(WrapperName="UpdateAllCpcodeBiResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UpdateAllCpcodeBiResponse { }

    [MessageContract(WrapperName="Gethl", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GethlRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string bicode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string sb_ym;
    }

    [MessageContract(WrapperName="GethlResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GethlResponse {
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public double GethlResult;
    }

    [MessageContract(WrapperName="GetAllSafeHl", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllSafeHlRequest {
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public System.DateTime date;
    }

    [MessageContract(WrapperName="GetAllSafeHlResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllSafeHlResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllSafeHlResult;
    }

    [MessageContract(WrapperName="GetAllYwlx", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllYwlxRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string FilterSql;
    }

    [MessageContract(WrapperName="GetAllYwlxResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllYwlxResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllYwlxResult;
    }

    [MessageContract(WrapperName="GetYwlxName", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetYwlxNameRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string ywlxcode;
    }

    [MessageContract(WrapperName="GetYwlxNameResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetYwlxNameResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string GetYwlxNameResult;
    }

    [MessageContract(WrapperName="GetAllCmcode", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllCmcodeRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string FilterSql;
    }

    [MessageContract(WrapperName="GetAllCmcodeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllCmcodeResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllCmcodeResult;
    }

    [MessageContract(WrapperName="GetCmunit", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCmunitRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cmcode;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public System.DateTime lj_date;
    }

    [MessageContract(WrapperName="GetCmunitResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCmunitResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string GetCmunitResult;
    }

    [MessageContract(WrapperName="GetCmname", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCmnameRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cmcode;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public System.DateTime lj_date;
    }

    [MessageContract(WrapperName="GetCmnameResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCmnameResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string GetCmnameResult;
    }

    [MessageContract(WrapperName="GetCmtsl", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCmtslRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cmcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string sz;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public System.DateTime lj_date;
    }

    [MessageContract(WrapperName="GetCmtslResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCmtslResponse {
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public double GetCmtslResult;
    }

    [MessageContract(WrapperName="GetCmYwlxcode", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCmYwlxcodeRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string cmcode;
    }

    [MessageContract(WrapperName="GetCmYwlxcodeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCmYwlxcodeResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string GetCmYwlxcodeResult;
    }

    [MessageContract(WrapperName="SaveCmcode_kz", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveCmcode_kzRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public DataTable table;
    }

    [MessageContract(WrapperName="SaveCmcode_kzResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveCmcode_kzResponse { }

    [MessageContract(WrapperName="GetAllZyfp_shxt", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllZyfp_shxtRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public System.DateTime sdate;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public System.DateTime edate;
    }

    [MessageContract(WrapperName="GetAllZyfp_shxtResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllZyfp_shxtResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllZyfp_shxtResult;
    }

    [MessageContract(WrapperName="GetAllZyfp_fwsk", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllZyfp_fwskRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public System.DateTime sdate;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public System.DateTime edate;
    }

    [MessageContract(WrapperName="GetAllZyfp_fwskResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllZyfp_fwskResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllZyfp_fwskResult;
    }

    [MessageContract(WrapperName="GetAllZyfp_dzdz", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllZyfp_dzdzRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public System.DateTime sdate;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public System.DateTime edate;
    }

    [MessageContract(WrapperName="GetAllZyfp_dzdzResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllZyfp_dzdzResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllZyfp_dzdzResult;
    }

    [MessageContract(WrapperName="GetAllZyfp", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllZyfpRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string nsrsbh;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string FilterSql;
    }

    [MessageContract(WrapperName="GetAllZyfpResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllZyfpResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllZyfpResult;
    }

    [MessageContract(WrapperName="SaveZyfp", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveZyfpRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable table;
    }

    [MessageContract(WrapperName="SaveZyfpResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveZyfpResponse { }

    [MessageContract(WrapperName="DelZyfp", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelZyfpRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string zyfp_no;
    }

    [MessageContract(WrapperName="DelZyfpResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelZyfpResponse { }

    [MessageContract(WrapperName="GetAllZyfpData", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllZyfpDataRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string nsrsbh;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string FilterSql;
    }

    [MessageContract(WrapperName="GetAllZyfpDataResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllZyfpDataResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllZyfpDataResult;
    }

    [MessageContract(WrapperName="GetZyfpData", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetZyfpDataRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string zyfp_no;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public System.DateTime kpdate;
    }

    [MessageContract(WrapperName="GetZssbShyd", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetZssbShydRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string sb_ym;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string sb_pc;
    }

    [MessageContract(WrapperName="GetZssbShydResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetZssbShydResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetZssbShydResult;
    }

    [MessageContract(WrapperName="SaveZssb", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveZssbRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string sb_ym;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string sb_pc;
    }

    [MessageContract(WrapperName="SaveZssbResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveZssbResponse { }

    [MessageContract(WrapperName="DelZssb", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelZssbRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string sb_ym;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string sb_pc;
    }

    [MessageContract(WrapperName="DelZssbResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelZssbResponse { }

    [MessageContract(WrapperName="GetAllSalesMan", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllSalesManRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllSalesManResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllSalesManResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllSalesManResult;
    }

    [MessageContract(WrapperName="SaveSalesMan", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveSalesManRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable table;
    }

    [MessageContract(WrapperName="SaveSalesManResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveSalesManResponse { }

    [MessageContract(WrapperName="DelSalesMan", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelSalesManRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string uuid;
    }

    [MessageContract(WrapperName="DelSalesManResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelSalesManResponse { }

    [MessageContract(WrapperName="QuitSalesMan", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class QuitSalesManRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string uuid;
    }

    [MessageContract(WrapperName="QuitSalesManResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class QuitSalesManResponse { }

    [MessageContract(WrapperName="GetAllUser", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllUserRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllUserResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllUserResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllUserResult;
    }

    [MessageContract(WrapperName="DownloadCAFile", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DownloadCAFileRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string fileName;
    }

    [MessageContract(WrapperName="DownloadCAFileResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DownloadCAFileResponse {
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public Stream DownloadCAFileResult;
    }

    [MessageContract(WrapperName="UploadYsbFileResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UploadYsbFileResponse { }

    [MessageContract(WrapperName="UploadYdFileResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UploadYdFileResponse { }

    [MessageContract(WrapperName="DownloadYsbFile", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DownloadYsbFileRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string fileName;
    }

    [MessageContract(WrapperName="DownloadYsbFileResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DownloadYsbFileResponse {
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public Stream DownloadYsbFileResult;
    }

    [MessageContract(WrapperName="SaveDzxxResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveDzxxResponse { }

    [MessageContract(WrapperName="DelDzxx", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelDzxxRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable table;
    }

    [MessageContract(WrapperName="DelDzxxResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelDzxxResponse { }

    [MessageContract(WrapperName="BdDzxx", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class BdDzxxRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string dzxx_type;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string dzxx_no;
    }

    [MessageContract(WrapperName="BdDzxxResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class BdDzxxResponse {
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public int BdDzxxResult;
    }

    [MessageContract(WrapperName="BdSbxx", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class BdSbxxRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string bsm;
    }

    [MessageContract(WrapperName="BdSbxxResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class BdSbxxResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable BdSbxxResult;
    }

    [MessageContract(WrapperName="GetAllYsb", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllYsbRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllYsbResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllYsbResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllYsbResult;
    }

    [MessageContract(WrapperName="GetYsbShyd", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetYsbShydRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string sb_ym;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string sb_pc;
    }

    [MessageContract(WrapperName="GetYsbShydResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetYsbShydResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetYsbShydResult;
    }

    [MessageContract(WrapperName="SaveYsb", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveYsbRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string sb_ym;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string sb_pc;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=3)]
        public int type;
    }

    [MessageContract(WrapperName="SaveYsbResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveYsbResponse { }

    [MessageContract(WrapperName="UpdateYsb", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UpdateYsbRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string sb_ym;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string sb_pc;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=3)]
        public string memo;
    }

    [MessageContract(WrapperName="UpdateYsbResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UpdateYsbResponse { }

    [MessageContract(WrapperName="ResetYsb", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ResetYsbRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string sb_ym;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string sb_pc;
    }

    [MessageContract(WrapperName="ResetYsbResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ResetYsbResponse { }

    [MessageContract(WrapperName="DelYsb", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelYsbRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string sb_ym;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string sb_pc;
    }

    [MessageContract(WrapperName="DelYsbResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelYsbResponse { }

    [MessageContract(WrapperName="SaveFkxx", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveFkxxRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string type;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public DataTable table;
    }

    [MessageContract(WrapperName="SaveFkxxResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveFkxxResponse { }

    [MessageContract(WrapperName="SaveErrorMessage", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveErrorMessageRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string message;
    }

    [MessageContract(WrapperName="SaveErrorMessageResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveErrorMessageResponse { }

    [MessageContract(WrapperName="GetAllCA", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllCARequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllCAResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllCAResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllCAResult;
    }

    [MessageContract(WrapperName="SaveCA", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveCARequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string sb_ym;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string sb_pc;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=3)]
        public bool isSigned;
    }

    [MessageContract(WrapperName="SaveCAResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveCAResponse { }

    [MessageContract(WrapperName="DelCA", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelCARequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string sb_ym;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string sb_pc;
    }

    [MessageContract(WrapperName="DelCAResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelCAResponse { }

    [MessageContract(WrapperName="SaveZssbCA", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveZssbCARequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string sb_ym;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string sb_pc;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=3)]
        public bool isSigned;
    }

    [MessageContract(WrapperName="SaveZssbCAResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveZssbCAResponse { }

    [MessageContract(WrapperName="DelZssbCA", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelZssbCARequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string sb_ym;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string sb_pc;
    }

    [MessageContract(WrapperName="DelZssbCAResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelZssbCAResponse { }

    [MessageContract(WrapperName="GetCACookieHeader", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCACookieHeaderRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
    }

    [MessageContract(WrapperName="GetCACookieHeaderResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCACookieHeaderResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string GetCACookieHeaderResult;
    }

    [MessageContract(WrapperName="SaveCACookieHeader", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveCACookieHeaderRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string cookieHeader;
    }

    [MessageContract(WrapperName="SaveCACookieHeaderResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveCACookieHeaderResponse { }

    [MessageContract(WrapperName="GetAllZyfpCA", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllZyfpCARequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllZyfpCAResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllZyfpCAResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllZyfpCAResult;
    }

    [MessageContract(WrapperName="DelZyfpCA", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelZyfpCARequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string zyfp_no;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public int type;
    }

    [MessageContract(WrapperName="DelZyfpCAResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelZyfpCAResponse { }

    [MessageContract(WrapperName="SaveZyfpCAStatus", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveZyfpCAStatusRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string zyfp_no;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public int type;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=3)]
        public bool isSigned;
    }

    [MessageContract(WrapperName="SaveZyfpCAStatusResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveZyfpCAStatusResponse { }

    [MessageContract(WrapperName="SaveZyfpCA", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveZyfpCARequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable table;
    }

    [MessageContract(WrapperName="SaveZyfpCAResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveZyfpCAResponse { }

    [MessageContract(WrapperName="GetAllZssb", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllZssbRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllZssbResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllZssbResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllZssbResult;
    }

    [MessageContract(WrapperName="GetAllBgdjk", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllBgdjkRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllBgdjkResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllBgdjkResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllBgdjkResult;
    }

    [MessageContract(WrapperName="GetAllHxdjk", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllHxdjkRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllHxdjkResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllHxdjkResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllHxdjkResult;
    }

    [MessageContract(WrapperName="GetAllBgdba", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllBgdbaRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllBgdbaResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllBgdbaResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllBgdbaResult;
    }

    [MessageContract(WrapperName="GetAllShData_SC", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllShData_SCRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string sb_ym;
    }

    [MessageContract(WrapperName="GetAllShData_SCResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllShData_SCResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataSet GetAllShData_SCResult;
    }

    [MessageContract(WrapperName="GetAllFphd", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllFphdRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllFphdResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllFphdResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllFphdResult;
    }

    [MessageContract(WrapperName="GetCreditLoanLimit", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCreditLoanLimitRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string typeName;
    }

    [MessageContract(WrapperName="GetCreditLoanLimitResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCreditLoanLimitResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetCreditLoanLimitResult;
    }

    [MessageContract(WrapperName="GetAllDzba", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllDzbaRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllDzbaResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllDzbaResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataSet GetAllDzbaResult;
    }

    [MessageContract(WrapperName="SaveDzbaFlag", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveDzbaFlagRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable table;
    }

    [MessageContract(WrapperName="SaveDzbaFlagResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveDzbaFlagResponse { }

    [MessageContract(WrapperName="DelDzbaFlag", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelDzbaFlagRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable table;
    }

    [MessageContract(WrapperName="DelDzbaFlagResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelDzbaFlagResponse { }

    [MessageContract(WrapperName="MakeReport", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class MakeReportRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string reportName;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public DataSet dataSource;
    }

    [MessageContract(WrapperName="MakeReportResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class MakeReportResponse {
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public Stream MakeReportResult;
    }

    [MessageContract(WrapperName="GetAllCustomReport", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllCustomReportRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllCustomReportResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllCustomReportResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllCustomReportResult;
    }

    [MessageContract(WrapperName="GetCustomReportConfiguration", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCustomReportConfigurationRequest {
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public int customReportID;
    }

    [MessageContract(WrapperName="GetCustomReportConfigurationResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCustomReportConfigurationResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string GetCustomReportConfigurationResult;
    }

    [MessageContract(WrapperName="GetCustomReportData", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCustomReportDataRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string dataSource;
    }

    [MessageContract(WrapperName="GetCustomReportDataResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCustomReportDataResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetCustomReportDataResult;
    }

    [MessageContract(WrapperName="AddDlCpcode", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class AddDlCpcodeRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string regCode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public RegisterAgentEnterprise qyxx;
    }

    [MessageContract(WrapperName="AddDlCpcodeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class AddDlCpcodeResponse { }

    [MessageContract(WrapperName="UpdateDlCpcode", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UpdateDlCpcodeRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string regCode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public RegisterAgentEnterprise qyxx;
    }

    [MessageContract(WrapperName="UpdateDlCpcodeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UpdateDlCpcodeResponse { }

    [MessageContract(WrapperName="DelDlCpcode", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelDlCpcodeRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string regCode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string cpcode;
    }

    [MessageContract(WrapperName="DelDlCpcodeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class DelDlCpcodeResponse { }

    [MessageContract(WrapperName="GetAllDlCpcode", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllDlCpcodeRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string regCode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string fields;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllDlCpcodeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllDlCpcodeResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllDlCpcodeResult;
    }

    [MessageContract(WrapperName="GetAllFee", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllFeeRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string regCode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllFeeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllFeeResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllFeeResult;
    }

    [MessageContract(WrapperName="GetFee", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetFeeRequest {
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public int ID;
    }

    [MessageContract(WrapperName="GetFeeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetFeeResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataSet GetFeeResult;
    }

    [MessageContract(WrapperName="SaveFee", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveFeeRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataSet ds;
    }

    [MessageContract(WrapperName="SaveFeeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveFeeResponse { }

    [MessageContract(WrapperName="GetFeeFormula", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetFeeFormulaRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string regCode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string cpcode;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public double amt;
    }

    [MessageContract(WrapperName="GetFeeFormulaResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetFeeFormulaResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string GetFeeFormulaResult;
    }

    [MessageContract(WrapperName="GetAllDlUser", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllDlUserRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string regCode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllDlUserResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllDlUserResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllDlUserResult;
    }

    [MessageContract(WrapperName="AddDlUser", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class AddDlUserRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string regCode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string loginName;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string fullName;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=3)]
        public string password;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=4)]
        public string memo;
    }

    [MessageContract(WrapperName="AddDlUserResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class AddDlUserResponse { }

    [MessageContract(WrapperName="UpdateDlUser", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UpdateDlUserRequest {
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public int userID;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string loginName;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string fullName;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=3)]
        public string password;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=4)]
        public string memo;
    }

    [MessageContract(WrapperName="UpdateDlUserResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class UpdateDlUserResponse { }

    [MessageContract(WrapperName="ChangeDlUserPassword", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ChangeDlUserPasswordRequest {
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public int userID;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string password;
    }

    [MessageContract(WrapperName="ChangeDlUserPasswordResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ChangeDlUserPasswordResponse { }

    [MessageContract(WrapperName="GetAllAgentFee", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllAgentFeeRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string regCode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllAgentFeeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllAgentFeeResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllAgentFeeResult;
    }

    [MessageContract(WrapperName="SaveAgentFee", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveAgentFeeRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable table;
    }

    [MessageContract(WrapperName="SaveAgentFeeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveAgentFeeResponse { }

    [MessageContract(WrapperName="GetAccountFeeYe", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAccountFeeYeRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string regCode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string cpcode;
    }

    [MessageContract(WrapperName="GetAccountFeeYeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAccountFeeYeResponse {
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public double GetAccountFeeYeResult;
    }

    [MessageContract(WrapperName="GetAllAccountFee", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllAccountFeeRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string regCode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllAccountFeeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllAccountFeeResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllAccountFeeResult;
    }

    [MessageContract(WrapperName="SaveAccountFee", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveAccountFeeRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable table;
    }

    [MessageContract(WrapperName="SaveAccountFeeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveAccountFeeResponse { }

    [MessageContract(WrapperName="GetServerRandom", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetServerRandomRequest { }

    [MessageContract(WrapperName="GetServerRandomResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetServerRandomResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string GetServerRandomResult;
    }

    [MessageContract(WrapperName="VerifySignature", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class VerifySignatureRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string accessKey;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string sign;
    }

    [MessageContract(WrapperName="VerifySignatureResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class VerifySignatureResponse {
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public bool VerifySignatureResult;
    }

    [MessageContract(WrapperName="GetAccessToken", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAccessTokenRequest { }

    [MessageContract(WrapperName="GetAccessTokenResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAccessTokenResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string GetAccessTokenResult;
    }

    [MessageContract(WrapperName="VerifyAccessToken", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class VerifyAccessTokenRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string accessKey;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string accessToken;
    }

    [MessageContract(WrapperName="VerifyAccessTokenResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class VerifyAccessTokenResponse {
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public bool VerifyAccessTokenResult;
    }

    [MessageContract(WrapperName="Login", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class LoginRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string regCode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string password;
    }

    [MessageContract(WrapperName="LoginResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class LoginResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public LoginResult LoginResult;
    }

    [MessageContract(WrapperName="AddLog", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class AddLogRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string regCode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string memo;
    }

    [MessageContract(WrapperName="AddLogResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class AddLogResponse { }

    [MessageContract(WrapperName="ChangePassword", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ChangePasswordRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string regCode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string password;
    }

    [MessageContract(WrapperName="ChangePasswordResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class ChangePasswordResponse { }

    [MessageContract(WrapperName="VerifyDataTraffic", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class VerifyDataTrafficRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
    }

    [MessageContract(WrapperName="VerifyDataTrafficResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class VerifyDataTrafficResponse {
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public bool VerifyDataTrafficResult;
    }

    [MessageContract(WrapperName="GetAllBgd_shxt", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllBgd_shxtRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public System.DateTime sdate;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public System.DateTime edate;
    }

    [MessageContract(WrapperName="GetAllBgd_shxtResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllBgd_shxtResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataSet GetAllBgd_shxtResult;
    }

    [MessageContract(WrapperName="GetAllBgd_csxt", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllBgd_csxtRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllBgd_csxtResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllBgd_csxtResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataSet GetAllBgd_csxtResult;
    }

    [MessageContract(WrapperName="GetHxdState", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetHxdStateRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string hxd_no;
    }

    [MessageContract(WrapperName="GetHxdStateResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetHxdStateResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetHxdStateResult;
    }

    [MessageContract(WrapperName="GetAllSbData_WM", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllSbData_WMRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllSbData_WMResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllSbData_WMResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllSbData_WMResult;
    }

    [MessageContract(WrapperName="GetAllSbData_SC", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllSbData_SCRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllSbData_SCResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllSbData_SCResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllSbData_SCResult;
    }

    [MessageContract(WrapperName="GetAllTz_SC", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllTz_SCRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllTz_SCResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllTz_SCResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataSet GetAllTz_SCResult;
    }

    [MessageContract(WrapperName="GetAllTz_WM", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllTz_WMRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllTz_WMResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllTz_WMResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataSet GetAllTz_WMResult;
    }

    [MessageContract(WrapperName="GetAllTsmx", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllTsmxRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllTsmxResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllTsmxResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataSet GetAllTsmxResult;
    }

    [MessageContract(WrapperName="GetAllTkmx", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllTkmxRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllTkmxResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllTkmxResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllTkmxResult;
    }

    [MessageContract(WrapperName="GetAllCpcode", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllCpcodeRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllCpcodeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllCpcodeResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllCpcodeResult;
    }

    [MessageContract(WrapperName="SaveCpinfo", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveCpinfoRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable table;
    }

    [MessageContract(WrapperName="SaveCpinfoResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveCpinfoResponse { }

    [MessageContract(WrapperName="GetCpinfo", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCpinfoRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
    }

    [MessageContract(WrapperName="GetCpinfoResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCpinfoResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetCpinfoResult;
    }

    [MessageContract(WrapperName="GetSecretKey", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetSecretKeyRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
    }

    [MessageContract(WrapperName="GetSecretKeyResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetSecretKeyResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string GetSecretKeyResult;
    }

    [MessageContract(WrapperName="GetAllHl", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllHlRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllHlResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllHlResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllHlResult;
    }

    [MessageContract(WrapperName="GetAllHistory_hg", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllHistory_hgRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllHistory_hgResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllHistory_hgResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllHistory_hgResult;
    }

    [MessageContract(WrapperName="GetAllHistory_hg_mini", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllHistory_hg_miniRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllHistory_hg_miniResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllHistory_hg_miniResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllHistory_hg_miniResult;
    }

    [MessageContract(WrapperName="GetAllHistory_zjdlzm", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllHistory_zjdlzmRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllHistory_zjdlzmResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllHistory_zjdlzmResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllHistory_zjdlzmResult;
    }

    [MessageContract(WrapperName="GetTzd", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetTzdRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string sb_ym;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string sb_pc;
    }

    [MessageContract(WrapperName="GetTssbCookieHeader", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetTssbCookieHeaderRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public Belsadex.Tssb.TssbCookieType tssbCookieType;
    }

    [MessageContract(WrapperName="GetTssbCookieHeaderResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetTssbCookieHeaderResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string GetTssbCookieHeaderResult;
    }

    [MessageContract(WrapperName="SaveTssbCookieHeader", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveTssbCookieHeaderRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string cookieHeader;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public Belsadex.Tssb.TssbCookieType tssbCookieType;
    }

    [MessageContract(WrapperName="SaveTssbCookieHeaderResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveTssbCookieHeaderResponse { }

    [MessageContract(WrapperName="GetCkfp_Cksh_sc_cd", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCkfp_Cksh_sc_cdRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string ckfp_ID;
    }

    [MessageContract(WrapperName="GetCkfp_Cksh_sc_cdResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetCkfp_Cksh_sc_cdResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetCkfp_Cksh_sc_cdResult;
    }

    [MessageContract(WrapperName="GetAllSwCmcode", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllSwCmcodeRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string filterSql;
    }

    [MessageContract(WrapperName="GetAllSwCmcodeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class GetAllSwCmcodeResponse {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public DataTable GetAllSwCmcodeResult;
    }

    [MessageContract(WrapperName="FileUploadMessage", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class FileUploadMessage {
        [MessageHeader(Namespace="http://tempuri.org/"), XmlElement(IsNullable=true)]
        public string FileName;
        [MessageHeader(Namespace="http://tempuri.org/"), XmlElement(IsNullable=true)]
        public string SavePath;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public Stream FileData;
    }

    [MessageContract(WrapperName="SaveCasb", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveCasbRequest {
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=0)]
        public string cpcode;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=1)]
        public string sb_ym;
        [XmlElement(IsNullable=true), MessageBodyMember(Namespace="http://tempuri.org/", Order=2)]
        public string sb_pc;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=3)]
        public int sb_flag;
        [MessageBodyMember(Namespace="http://tempuri.org/", Order=4)]
        public System.DateTime sb_date;
    }

    [MessageContract(WrapperName="SaveCasbResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SaveCasbResponse { }
}
