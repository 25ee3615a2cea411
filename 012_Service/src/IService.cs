namespace Belsadex.Service;

// Operations whose messages carry a Stream body or headers use DataContractFormat: Mono's
// XmlSerializer formatter neither writes a Stream body nor reads message headers.
[System.ServiceModel.ServiceContractAttribute(ConfigurationName="IService")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public interface IService {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelTssb_sc", ReplyAction="http://tempuri.org/IService/DelTssb_scResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelTssb_scResponse DelTssb_sc(DelTssb_scRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveTssbFlag_sc", ReplyAction="http://tempuri.org/IService/SaveTssbFlag_scResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveTssbFlag_scResponse SaveTssbFlag_sc(SaveTssbFlag_scRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelTssbFlag_sc", ReplyAction="http://tempuri.org/IService/DelTssbFlag_scResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelTssbFlag_scResponse DelTssbFlag_sc(DelTssbFlag_scRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/Wx_GetUser", ReplyAction="http://tempuri.org/IService/Wx_GetUserResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    Wx_GetUserResponse Wx_GetUser(Wx_GetUserRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/Wx_GetAllUser", ReplyAction="http://tempuri.org/IService/Wx_GetAllUserResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    Wx_GetAllUserResponse Wx_GetAllUser(Wx_GetAllUserRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/Wx_AddUser", ReplyAction="http://tempuri.org/IService/Wx_AddUserResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    Wx_AddUserResponse Wx_AddUser(Wx_AddUserRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/Wx_DelUser", ReplyAction="http://tempuri.org/IService/Wx_DelUserResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    Wx_DelUserResponse Wx_DelUser(Wx_DelUserRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/Wx_GetUserStatus", ReplyAction="http://tempuri.org/IService/Wx_GetUserStatusResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    Wx_GetUserStatusResponse Wx_GetUserStatus(Wx_GetUserStatusRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/Wx_SaveUserStatus", ReplyAction="http://tempuri.org/IService/Wx_SaveUserStatusResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    Wx_SaveUserStatusResponse Wx_SaveUserStatus(Wx_SaveUserStatusRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/Wx_BindCpcode", ReplyAction="http://tempuri.org/IService/Wx_BindCpcodeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    Wx_BindCpcodeResponse Wx_BindCpcode(Wx_BindCpcodeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/Wx_GetBindCpcode", ReplyAction="http://tempuri.org/IService/Wx_GetBindCpcodeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    Wx_GetBindCpcodeResponse Wx_GetBindCpcode(Wx_GetBindCpcodeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/Wx_SaveBgd", ReplyAction="http://tempuri.org/IService/Wx_SaveBgdResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    Wx_SaveBgdResponse Wx_SaveBgd(Wx_SaveBgdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/Wx_SaveZyfp", ReplyAction="http://tempuri.org/IService/Wx_SaveZyfpResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    Wx_SaveZyfpResponse Wx_SaveZyfp(Wx_SaveZyfpRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/Wx_GetCmcode", ReplyAction="http://tempuri.org/IService/Wx_GetCmcodeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    Wx_GetCmcodeResponse Wx_GetCmcode(Wx_GetCmcodeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/Wx_GetShjd", ReplyAction="http://tempuri.org/IService/Wx_GetShjdResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    Wx_GetShjdResponse Wx_GetShjd(Wx_GetShjdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/Wx_GetTshd", ReplyAction="http://tempuri.org/IService/Wx_GetTshdResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    Wx_GetTshdResponse Wx_GetTshd(Wx_GetTshdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/Wx_GetTsmx", ReplyAction="http://tempuri.org/IService/Wx_GetTsmxResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    Wx_GetTsmxResponse Wx_GetTsmx(Wx_GetTsmxRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/Wx_GetAllMessage", ReplyAction="http://tempuri.org/IService/Wx_GetAllMessageResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    Wx_GetAllMessageResponse Wx_GetAllMessage(Wx_GetAllMessageRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/Wx_UpdateMessageStatus", ReplyAction="http://tempuri.org/IService/Wx_UpdateMessageStatusResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    void Wx_UpdateMessageStatus(int msgId);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_AddUser", ReplyAction="http://tempuri.org/IService/WxApp_AddUserResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    WxApp_AddUserResponse WxApp_AddUser(WxApp_AddUserRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_GetCmcode", ReplyAction="http://tempuri.org/IService/WxApp_GetCmcodeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    WxApp_GetCmcodeResponse WxApp_GetCmcode(WxApp_GetCmcodeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_SaveScanCode", ReplyAction="http://tempuri.org/IService/WxApp_SaveScanCodeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    WxApp_SaveScanCodeResponse WxApp_SaveScanCode(WxApp_SaveScanCodeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_GetScanCode", ReplyAction="http://tempuri.org/IService/WxApp_GetScanCodeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    WxApp_GetScanCodeResponse WxApp_GetScanCode(WxApp_GetScanCodeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_SaveDocumentMatch", ReplyAction="http://tempuri.org/IService/WxApp_SaveDocumentMatchResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    WxApp_SaveDocumentMatchResponse WxApp_SaveDocumentMatch(WxApp_SaveDocumentMatchRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_GetDocumentMatch", ReplyAction="http://tempuri.org/IService/WxApp_GetDocumentMatchResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    WxApp_GetDocumentMatchResponse WxApp_GetDocumentMatch(WxApp_GetDocumentMatchRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_DelDocumentMatch", ReplyAction="http://tempuri.org/IService/WxApp_DelDocumentMatchResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    WxApp_DelDocumentMatchResponse WxApp_DelDocumentMatch(WxApp_DelDocumentMatchRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_SaveZyfpCA", ReplyAction="http://tempuri.org/IService/WxApp_SaveZyfpCAResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    WxApp_SaveZyfpCAResponse WxApp_SaveZyfpCA(WxApp_SaveZyfpCARequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_SaveTrain", ReplyAction="http://tempuri.org/IService/WxApp_SaveTrainResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    WxApp_SaveTrainResponse WxApp_SaveTrain(WxApp_SaveTrainRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_GetAllYjMessage", ReplyAction="http://tempuri.org/IService/WxApp_GetAllYjMessageResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    WxApp_GetAllYjMessageResponse WxApp_GetAllYjMessage(WxApp_GetAllYjMessageRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_GetYjMessage", ReplyAction="http://tempuri.org/IService/WxApp_GetYjMessageResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    WxApp_GetYjMessageResponse WxApp_GetYjMessage(WxApp_GetYjMessageRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_UpdateYjMessageStatus", ReplyAction="http://tempuri.org/IService/WxApp_UpdateYjMessageStatusResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    void WxApp_UpdateYjMessageStatus(int msgID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_GetAllLearnVideo", ReplyAction="http://tempuri.org/IService/WxApp_GetAllLearnVideoResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    WxApp_GetAllLearnVideoResponse WxApp_GetAllLearnVideo(WxApp_GetAllLearnVideoRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_GetLearnVideo", ReplyAction="http://tempuri.org/IService/WxApp_GetLearnVideoResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    WxApp_GetLearnVideoResponse WxApp_GetLearnVideo(WxApp_GetLearnVideoRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_UpdateLearnVideoStatus", ReplyAction="http://tempuri.org/IService/WxApp_UpdateLearnVideoStatusResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    void WxApp_UpdateLearnVideoStatus(int videoID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetHxd_no", ReplyAction="http://tempuri.org/IService/GetHxd_noResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetHxd_noResponse GetHxd_no(GetHxd_noRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetHt_no", ReplyAction="http://tempuri.org/IService/GetHt_noResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetHt_noResponse GetHt_no(GetHt_noRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetBgdMX", ReplyAction="http://tempuri.org/IService/GetBgdMXResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetBgdMXResponse GetBgdMX(GetBgdMXRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetBgdCmcode", ReplyAction="http://tempuri.org/IService/GetBgdCmcodeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetBgdCmcodeResponse GetBgdCmcode(GetBgdCmcodeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetBgdHgdjc_no", ReplyAction="http://tempuri.org/IService/GetBgdHgdjc_noResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetBgdHgdjc_noResponse GetBgdHgdjc_no(GetBgdHgdjc_noRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetBgdCmcodeList", ReplyAction="http://tempuri.org/IService/GetBgdCmcodeListResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetBgdCmcodeListResponse GetBgdCmcodeList(GetBgdCmcodeListRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveBgd", ReplyAction="http://tempuri.org/IService/SaveBgdResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveBgdResponse SaveBgd(SaveBgdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/UpdateBgd", ReplyAction="http://tempuri.org/IService/UpdateBgdResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    UpdateBgdResponse UpdateBgd(UpdateBgdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelBgd", ReplyAction="http://tempuri.org/IService/DelBgdResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelBgdResponse DelBgd(DelBgdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllInvoiceTitle", ReplyAction="http://tempuri.org/IService/GetAllInvoiceTitleResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllInvoiceTitleResponse GetAllInvoiceTitle(GetAllInvoiceTitleRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveInvoiceTitle", ReplyAction="http://tempuri.org/IService/SaveInvoiceTitleResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveInvoiceTitleResponse SaveInvoiceTitle(SaveInvoiceTitleRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelInvoiceTitle", ReplyAction="http://tempuri.org/IService/DelInvoiceTitleResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    void DelInvoiceTitle(int ID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllDzfpLog", ReplyAction="http://tempuri.org/IService/GetAllDzfpLogResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllDzfpLogResponse GetAllDzfpLog(GetAllDzfpLogRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveDzfpLog", ReplyAction="http://tempuri.org/IService/SaveDzfpLogResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveDzfpLogResponse SaveDzfpLog(SaveDzfpLogRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/UpdateDzfpLog", ReplyAction="http://tempuri.org/IService/UpdateDzfpLogResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    UpdateDzfpLogResponse UpdateDzfpLog(UpdateDzfpLogRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelDzfpLog", ReplyAction="http://tempuri.org/IService/DelDzfpLogResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelDzfpLogResponse DelDzfpLog(DelDzfpLogRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllCkfp", ReplyAction="http://tempuri.org/IService/GetAllCkfpResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllCkfpResponse GetAllCkfp(GetAllCkfpRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllCkfpClient", ReplyAction="http://tempuri.org/IService/GetAllCkfpClientResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllCkfpClientResponse GetAllCkfpClient(GetAllCkfpClientRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCkfp", ReplyAction="http://tempuri.org/IService/GetCkfpResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetCkfpResponse GetCkfp(GetCkfpRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCkfpData", ReplyAction="http://tempuri.org/IService/GetCkfpDataResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetCkfpDataResponse GetCkfpData(GetCkfpDataRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCkfp_sc_cd", ReplyAction="http://tempuri.org/IService/GetCkfp_sc_cdResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetCkfp_sc_cdResponse GetCkfp_sc_cd(GetCkfp_sc_cdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelCkfp", ReplyAction="http://tempuri.org/IService/DelCkfpResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelCkfpResponse DelCkfp(DelCkfpRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveCkfpFlag", ReplyAction="http://tempuri.org/IService/SaveCkfpFlagResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveCkfpFlagResponse SaveCkfpFlag(SaveCkfpFlagRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelCkfpFlag", ReplyAction="http://tempuri.org/IService/DelCkfpFlagResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelCkfpFlagResponse DelCkfpFlag(DelCkfpFlagRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllTssb", ReplyAction="http://tempuri.org/IService/GetAllTssbResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllTssbResponse GetAllTssb(GetAllTssbRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetTssb", ReplyAction="http://tempuri.org/IService/GetTssbResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetTssbResponse GetTssb(GetTssbRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetTssb_cd", ReplyAction="http://tempuri.org/IService/GetTssb_cdResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetTssb_cdResponse GetTssb_cd(GetTssb_cdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetTsjhb_cd", ReplyAction="http://tempuri.org/IService/GetTsjhb_cdResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetTsjhb_cdResponse GetTsjhb_cd(GetTsjhb_cdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetTsjhb_cd_TSCD", ReplyAction="http://tempuri.org/IService/GetTsjhb_cd_TSCDResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetTsjhb_cd_TSCDResponse GetTsjhb_cd_TSCD(GetTsjhb_cd_TSCDRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelTssb", ReplyAction="http://tempuri.org/IService/DelTssbResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelTssbResponse DelTssb(DelTssbRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveTssbFlag", ReplyAction="http://tempuri.org/IService/SaveTssbFlagResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveTssbFlagResponse SaveTssbFlag(SaveTssbFlagRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelTssbFlag", ReplyAction="http://tempuri.org/IService/DelTssbFlagResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelTssbFlagResponse DelTssbFlag(DelTssbFlagRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/FshydCl", ReplyAction="http://tempuri.org/IService/FshydClResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    FshydClResponse FshydCl(FshydClRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllTssb_sc", ReplyAction="http://tempuri.org/IService/GetAllTssb_scResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllTssb_scResponse GetAllTssb_sc(GetAllTssb_scRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetTssb_sc", ReplyAction="http://tempuri.org/IService/GetTssb_scResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetTssb_scResponse GetTssb_sc(GetTssb_scRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetTssb_sc_cd", ReplyAction="http://tempuri.org/IService/GetTssb_sc_cdResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetTssb_sc_cdResponse GetTssb_sc_cd(GetTssb_sc_cdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DownloadYdFile", ReplyAction="http://tempuri.org/IService/DownloadYdFileResponse")]
    [System.ServiceModel.DataContractFormatAttribute()]
    DownloadYdFileResponse DownloadYdFile(DownloadYdFileRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DownloadFkxxFile", ReplyAction="http://tempuri.org/IService/DownloadFkxxFileResponse")]
    [System.ServiceModel.DataContractFormatAttribute()]
    DownloadFkxxFileResponse DownloadFkxxFile(DownloadFkxxFileRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelFkxxFile", ReplyAction="http://tempuri.org/IService/DelFkxxFileResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelFkxxFileResponse DelFkxxFile(DelFkxxFileRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/UploadDocumentFile", ReplyAction="http://tempuri.org/IService/UploadDocumentFileResponse")]
    [System.ServiceModel.DataContractFormatAttribute()]
    UploadDocumentFileResponse UploadDocumentFile(FileUploadMessage request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DownloadDocumentFile", ReplyAction="http://tempuri.org/IService/DownloadDocumentFileResponse")]
    [System.ServiceModel.DataContractFormatAttribute()]
    DownloadDocumentFileResponse DownloadDocumentFile(DownloadDocumentFileRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ExecuteCommand", ReplyAction="http://tempuri.org/IService/ExecuteCommandResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    ExecuteCommandResponse ExecuteCommand(ExecuteCommandRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetTaskPlan", ReplyAction="http://tempuri.org/IService/GetTaskPlanResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetTaskPlanResponse GetTaskPlan(GetTaskPlanRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveTaskPlan", ReplyAction="http://tempuri.org/IService/SaveTaskPlanResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveTaskPlanResponse SaveTaskPlan(SaveTaskPlanRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/UploadDBData", ReplyAction="http://tempuri.org/IService/UploadDBDataResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    UploadDBDataResponse UploadDBData(UploadDBDataRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DownloadDBData", ReplyAction="http://tempuri.org/IService/DownloadDBDataResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DownloadDBDataResponse DownloadDBData(DownloadDBDataRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetConfiguration", ReplyAction="http://tempuri.org/IService/GetConfigurationResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetConfigurationResponse GetConfiguration(GetConfigurationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveConfiguration", ReplyAction="http://tempuri.org/IService/SaveConfigurationResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveConfigurationResponse SaveConfiguration(SaveConfigurationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllBi", ReplyAction="http://tempuri.org/IService/GetAllBiResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllBiResponse GetAllBi(GetAllBiRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveBi", ReplyAction="http://tempuri.org/IService/SaveBiResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveBiResponse SaveBi(SaveBiRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/UpdateAllCpcodeBi", ReplyAction="http://tempuri.org/IService/UpdateAllCpcodeBiResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    UpdateAllCpcodeBiResponse UpdateAllCpcodeBi(UpdateAllCpcodeBiRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/Gethl", ReplyAction="http://tempuri.org/IService/GethlResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GethlResponse Gethl(GethlRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllSafeHl", ReplyAction="http://tempuri.org/IService/GetAllSafeHlResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllSafeHlResponse GetAllSafeHl(GetAllSafeHlRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllYwlx", ReplyAction="http://tempuri.org/IService/GetAllYwlxResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllYwlxResponse GetAllYwlx(GetAllYwlxRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetYwlxName", ReplyAction="http://tempuri.org/IService/GetYwlxNameResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetYwlxNameResponse GetYwlxName(GetYwlxNameRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllCmcode", ReplyAction="http://tempuri.org/IService/GetAllCmcodeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllCmcodeResponse GetAllCmcode(GetAllCmcodeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCmunit", ReplyAction="http://tempuri.org/IService/GetCmunitResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetCmunitResponse GetCmunit(GetCmunitRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCmname", ReplyAction="http://tempuri.org/IService/GetCmnameResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetCmnameResponse GetCmname(GetCmnameRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCmtsl", ReplyAction="http://tempuri.org/IService/GetCmtslResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetCmtslResponse GetCmtsl(GetCmtslRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCmYwlxcode", ReplyAction="http://tempuri.org/IService/GetCmYwlxcodeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetCmYwlxcodeResponse GetCmYwlxcode(GetCmYwlxcodeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveCmcode_kz", ReplyAction="http://tempuri.org/IService/SaveCmcode_kzResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveCmcode_kzResponse SaveCmcode_kz(SaveCmcode_kzRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllZyfp_shxt", ReplyAction="http://tempuri.org/IService/GetAllZyfp_shxtResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllZyfp_shxtResponse GetAllZyfp_shxt(GetAllZyfp_shxtRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllZyfp_fwsk", ReplyAction="http://tempuri.org/IService/GetAllZyfp_fwskResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllZyfp_fwskResponse GetAllZyfp_fwsk(GetAllZyfp_fwskRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllZyfp_dzdz", ReplyAction="http://tempuri.org/IService/GetAllZyfp_dzdzResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllZyfp_dzdzResponse GetAllZyfp_dzdz(GetAllZyfp_dzdzRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllZyfp", ReplyAction="http://tempuri.org/IService/GetAllZyfpResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllZyfpResponse GetAllZyfp(GetAllZyfpRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveZyfp", ReplyAction="http://tempuri.org/IService/SaveZyfpResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveZyfpResponse SaveZyfp(SaveZyfpRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelZyfp", ReplyAction="http://tempuri.org/IService/DelZyfpResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelZyfpResponse DelZyfp(DelZyfpRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllZyfpData", ReplyAction="http://tempuri.org/IService/GetAllZyfpDataResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllZyfpDataResponse GetAllZyfpData(GetAllZyfpDataRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetZyfpData", ReplyAction="http://tempuri.org/IService/GetZyfpDataResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetZyfpDataResponse GetZyfpData(GetZyfpDataRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveZyfpData", ReplyAction="http://tempuri.org/IService/SaveZyfpDataResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveZyfpDataResponse SaveZyfpData(SaveZyfpDataRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllBgd", ReplyAction="http://tempuri.org/IService/GetAllBgdResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllBgdResponse GetAllBgd(GetAllBgdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllBgdList", ReplyAction="http://tempuri.org/IService/GetAllBgdListResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllBgdListResponse GetAllBgdList(GetAllBgdListRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetZssbShyd", ReplyAction="http://tempuri.org/IService/GetZssbShydResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetZssbShydResponse GetZssbShyd(GetZssbShydRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveZssb", ReplyAction="http://tempuri.org/IService/SaveZssbResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveZssbResponse SaveZssb(SaveZssbRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelZssb", ReplyAction="http://tempuri.org/IService/DelZssbResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelZssbResponse DelZssb(DelZssbRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllSalesMan", ReplyAction="http://tempuri.org/IService/GetAllSalesManResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllSalesManResponse GetAllSalesMan(GetAllSalesManRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveSalesMan", ReplyAction="http://tempuri.org/IService/SaveSalesManResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveSalesManResponse SaveSalesMan(SaveSalesManRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelSalesMan", ReplyAction="http://tempuri.org/IService/DelSalesManResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelSalesManResponse DelSalesMan(DelSalesManRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/QuitSalesMan", ReplyAction="http://tempuri.org/IService/QuitSalesManResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    QuitSalesManResponse QuitSalesMan(QuitSalesManRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllUser", ReplyAction="http://tempuri.org/IService/GetAllUserResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllUserResponse GetAllUser(GetAllUserRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/AddUser", ReplyAction="http://tempuri.org/IService/AddUserResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    AddUserResponse AddUser(AddUserRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/UpdateUser", ReplyAction="http://tempuri.org/IService/UpdateUserResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    UpdateUserResponse UpdateUser(UpdateUserRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelUser", ReplyAction="http://tempuri.org/IService/DelUserResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelUserResponse DelUser(DelUserRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllLog", ReplyAction="http://tempuri.org/IService/GetAllLogResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllLogResponse GetAllLog(GetAllLogRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/AddFphd", ReplyAction="http://tempuri.org/IService/AddFphdResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    AddFphdResponse AddFphd(AddFphdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllDocumentMatch", ReplyAction="http://tempuri.org/IService/GetAllDocumentMatchResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllDocumentMatchResponse GetAllDocumentMatch(GetAllDocumentMatchRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetDocumentMatch", ReplyAction="http://tempuri.org/IService/GetDocumentMatchResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetDocumentMatchResponse GetDocumentMatch(GetDocumentMatchRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelDocumentMatch", ReplyAction="http://tempuri.org/IService/DelDocumentMatchResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelDocumentMatchResponse DelDocumentMatch(DelDocumentMatchRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveDocumentMatchStatus", ReplyAction="http://tempuri.org/IService/SaveDocumentMatchStatusResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveDocumentMatchStatusResponse SaveDocumentMatchStatus(SaveDocumentMatchStatusRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllDocument", ReplyAction="http://tempuri.org/IService/GetAllDocumentResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllDocumentResponse GetAllDocument(GetAllDocumentRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveDocument", ReplyAction="http://tempuri.org/IService/SaveDocumentResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveDocumentResponse SaveDocument(SaveDocumentRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelDocument", ReplyAction="http://tempuri.org/IService/DelDocumentResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelDocumentResponse DelDocument(DelDocumentRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SetPrintDocument", ReplyAction="http://tempuri.org/IService/SetPrintDocumentResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SetPrintDocumentResponse SetPrintDocument(SetPrintDocumentRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ResetPrintDocument", ReplyAction="http://tempuri.org/IService/ResetPrintDocumentResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    ResetPrintDocumentResponse ResetPrintDocument(ResetPrintDocumentRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllCloudDocument", ReplyAction="http://tempuri.org/IService/GetAllCloudDocumentResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllCloudDocumentResponse GetAllCloudDocument(GetAllCloudDocumentRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/UploadCloudDocument", ReplyAction="http://tempuri.org/IService/UploadCloudDocumentResponse")]
    [System.ServiceModel.DataContractFormatAttribute()]
    UploadCloudDocumentResponse UploadCloudDocument(CloudDocumentMessage request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelCloudDocument", ReplyAction="http://tempuri.org/IService/DelCloudDocumentResponse")]
    [System.ServiceModel.DataContractFormatAttribute()]
    DelCloudDocumentResponse DelCloudDocument(CloudDocumentMessage request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DownloadCloudDocument", ReplyAction="http://tempuri.org/IService/DownloadCloudDocumentResponse")]
    [System.ServiceModel.DataContractFormatAttribute()]
    CloudDocumentMessage DownloadCloudDocument(CloudDocumentMessage request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveAisinoAccessToken", ReplyAction="http://tempuri.org/IService/SaveAisinoAccessTokenResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveAisinoAccessTokenResponse SaveAisinoAccessToken(SaveAisinoAccessTokenRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAisinoAccessToken", ReplyAction="http://tempuri.org/IService/GetAisinoAccessTokenResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAisinoAccessTokenResponse GetAisinoAccessToken(GetAisinoAccessTokenRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetWebTssbAssemblyVersion", ReplyAction="http://tempuri.org/IService/GetWebTssbAssemblyVersionResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetWebTssbAssemblyVersionResponse GetWebTssbAssemblyVersion(GetWebTssbAssemblyVersionRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/UploadFile", ReplyAction="http://tempuri.org/IService/UploadFileResponse")]
    [System.ServiceModel.DataContractFormatAttribute()]
    UploadFileResponse UploadFile(FileUploadMessage request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DownloadFile", ReplyAction="http://tempuri.org/IService/DownloadFileResponse")]
    [System.ServiceModel.DataContractFormatAttribute()]
    DownloadFileResponse DownloadFile(DownloadFileRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/UploadCAFile", ReplyAction="http://tempuri.org/IService/UploadCAFileResponse")]
    [System.ServiceModel.DataContractFormatAttribute()]
    UploadCAFileResponse UploadCAFile(FileUploadMessage request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DownloadCAFile", ReplyAction="http://tempuri.org/IService/DownloadCAFileResponse")]
    [System.ServiceModel.DataContractFormatAttribute()]
    DownloadCAFileResponse DownloadCAFile(DownloadCAFileRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/UploadYsbFile", ReplyAction="http://tempuri.org/IService/UploadYsbFileResponse")]
    [System.ServiceModel.DataContractFormatAttribute()]
    UploadYsbFileResponse UploadYsbFile(FileUploadMessage request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/UploadYdFile", ReplyAction="http://tempuri.org/IService/UploadYdFileResponse")]
    [System.ServiceModel.DataContractFormatAttribute()]
    UploadYdFileResponse UploadYdFile(FileUploadMessage request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DownloadYsbFile", ReplyAction="http://tempuri.org/IService/DownloadYsbFileResponse")]
    [System.ServiceModel.DataContractFormatAttribute()]
    DownloadYsbFileResponse DownloadYsbFile(DownloadYsbFileRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllBgdTz", ReplyAction="http://tempuri.org/IService/GetAllBgdTzResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllBgdTzResponse GetAllBgdTz(GetAllBgdTzRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveBgdProperty", ReplyAction="http://tempuri.org/IService/SaveBgdPropertyResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveBgdPropertyResponse SaveBgdProperty(SaveBgdPropertyRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetBgdProperty", ReplyAction="http://tempuri.org/IService/GetBgdPropertyResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetBgdPropertyResponse GetBgdProperty(GetBgdPropertyRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/UploadBgdTz", ReplyAction="http://tempuri.org/IService/UploadBgdTzResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    UploadBgdTzResponse UploadBgdTz(UploadBgdTzRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveBgdTzFlag", ReplyAction="http://tempuri.org/IService/SaveBgdTzFlagResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveBgdTzFlagResponse SaveBgdTzFlag(SaveBgdTzFlagRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllCmcodeMatch", ReplyAction="http://tempuri.org/IService/GetAllCmcodeMatchResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllCmcodeMatchResponse GetAllCmcodeMatch(GetAllCmcodeMatchRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveCmcodeMatch", ReplyAction="http://tempuri.org/IService/SaveCmcodeMatchResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveCmcodeMatchResponse SaveCmcodeMatch(SaveCmcodeMatchRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelCmcodeMatch", ReplyAction="http://tempuri.org/IService/DelCmcodeMatchResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelCmcodeMatchResponse DelCmcodeMatch(DelCmcodeMatchRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/MatchSwCmcode", ReplyAction="http://tempuri.org/IService/MatchSwCmcodeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    MatchSwCmcodeResponse MatchSwCmcode(MatchSwCmcodeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllMatchCmname", ReplyAction="http://tempuri.org/IService/GetAllMatchCmnameResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllMatchCmnameResponse GetAllMatchCmname(GetAllMatchCmnameRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveMatchCmname", ReplyAction="http://tempuri.org/IService/SaveMatchCmnameResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveMatchCmnameResponse SaveMatchCmname(SaveMatchCmnameRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllDzxxList", ReplyAction="http://tempuri.org/IService/GetAllDzxxListResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllDzxxListResponse GetAllDzxxList(GetAllDzxxListRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveDzxx", ReplyAction="http://tempuri.org/IService/SaveDzxxResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveDzxxResponse SaveDzxx(SaveDzxxRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelDzxx", ReplyAction="http://tempuri.org/IService/DelDzxxResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelDzxxResponse DelDzxx(DelDzxxRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/BdDzxx", ReplyAction="http://tempuri.org/IService/BdDzxxResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    BdDzxxResponse BdDzxx(BdDzxxRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/BdSbxx", ReplyAction="http://tempuri.org/IService/BdSbxxResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    BdSbxxResponse BdSbxx(BdSbxxRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllYsb", ReplyAction="http://tempuri.org/IService/GetAllYsbResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllYsbResponse GetAllYsb(GetAllYsbRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetYsbShyd", ReplyAction="http://tempuri.org/IService/GetYsbShydResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetYsbShydResponse GetYsbShyd(GetYsbShydRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveYsb", ReplyAction="http://tempuri.org/IService/SaveYsbResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveYsbResponse SaveYsb(SaveYsbRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/UpdateYsb", ReplyAction="http://tempuri.org/IService/UpdateYsbResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    UpdateYsbResponse UpdateYsb(UpdateYsbRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ResetYsb", ReplyAction="http://tempuri.org/IService/ResetYsbResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    ResetYsbResponse ResetYsb(ResetYsbRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelYsb", ReplyAction="http://tempuri.org/IService/DelYsbResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelYsbResponse DelYsb(DelYsbRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveFkxx", ReplyAction="http://tempuri.org/IService/SaveFkxxResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveFkxxResponse SaveFkxx(SaveFkxxRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveErrorMessage", ReplyAction="http://tempuri.org/IService/SaveErrorMessageResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveErrorMessageResponse SaveErrorMessage(SaveErrorMessageRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllCA", ReplyAction="http://tempuri.org/IService/GetAllCAResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllCAResponse GetAllCA(GetAllCARequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveCA", ReplyAction="http://tempuri.org/IService/SaveCAResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveCAResponse SaveCA(SaveCARequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelCA", ReplyAction="http://tempuri.org/IService/DelCAResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelCAResponse DelCA(DelCARequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveZssbCA", ReplyAction="http://tempuri.org/IService/SaveZssbCAResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveZssbCAResponse SaveZssbCA(SaveZssbCARequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelZssbCA", ReplyAction="http://tempuri.org/IService/DelZssbCAResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelZssbCAResponse DelZssbCA(DelZssbCARequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCACookieHeader", ReplyAction="http://tempuri.org/IService/GetCACookieHeaderResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetCACookieHeaderResponse GetCACookieHeader(GetCACookieHeaderRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveCACookieHeader", ReplyAction="http://tempuri.org/IService/SaveCACookieHeaderResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveCACookieHeaderResponse SaveCACookieHeader(SaveCACookieHeaderRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllZyfpCA", ReplyAction="http://tempuri.org/IService/GetAllZyfpCAResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllZyfpCAResponse GetAllZyfpCA(GetAllZyfpCARequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelZyfpCA", ReplyAction="http://tempuri.org/IService/DelZyfpCAResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelZyfpCAResponse DelZyfpCA(DelZyfpCARequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveZyfpCAStatus", ReplyAction="http://tempuri.org/IService/SaveZyfpCAStatusResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveZyfpCAStatusResponse SaveZyfpCAStatus(SaveZyfpCAStatusRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveZyfpCA", ReplyAction="http://tempuri.org/IService/SaveZyfpCAResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveZyfpCAResponse SaveZyfpCA(SaveZyfpCARequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllZssb", ReplyAction="http://tempuri.org/IService/GetAllZssbResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllZssbResponse GetAllZssb(GetAllZssbRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllBgdjk", ReplyAction="http://tempuri.org/IService/GetAllBgdjkResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllBgdjkResponse GetAllBgdjk(GetAllBgdjkRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllHxdjk", ReplyAction="http://tempuri.org/IService/GetAllHxdjkResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllHxdjkResponse GetAllHxdjk(GetAllHxdjkRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllBgdba", ReplyAction="http://tempuri.org/IService/GetAllBgdbaResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllBgdbaResponse GetAllBgdba(GetAllBgdbaRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllShData_SC", ReplyAction="http://tempuri.org/IService/GetAllShData_SCResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllShData_SCResponse GetAllShData_SC(GetAllShData_SCRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllFphd", ReplyAction="http://tempuri.org/IService/GetAllFphdResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllFphdResponse GetAllFphd(GetAllFphdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCreditLoanLimit", ReplyAction="http://tempuri.org/IService/GetCreditLoanLimitResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetCreditLoanLimitResponse GetCreditLoanLimit(GetCreditLoanLimitRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllDzba", ReplyAction="http://tempuri.org/IService/GetAllDzbaResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllDzbaResponse GetAllDzba(GetAllDzbaRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveDzbaFlag", ReplyAction="http://tempuri.org/IService/SaveDzbaFlagResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveDzbaFlagResponse SaveDzbaFlag(SaveDzbaFlagRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelDzbaFlag", ReplyAction="http://tempuri.org/IService/DelDzbaFlagResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelDzbaFlagResponse DelDzbaFlag(DelDzbaFlagRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/MakeReport", ReplyAction="http://tempuri.org/IService/MakeReportResponse")]
    [System.ServiceModel.DataContractFormatAttribute()]
    MakeReportResponse MakeReport(MakeReportRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllCustomReport", ReplyAction="http://tempuri.org/IService/GetAllCustomReportResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllCustomReportResponse GetAllCustomReport(GetAllCustomReportRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCustomReportConfiguration", ReplyAction="http://tempuri.org/IService/GetCustomReportConfigurationResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetCustomReportConfigurationResponse GetCustomReportConfiguration(GetCustomReportConfigurationRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCustomReportData", ReplyAction="http://tempuri.org/IService/GetCustomReportDataResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetCustomReportDataResponse GetCustomReportData(GetCustomReportDataRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/AddDlCpcode", ReplyAction="http://tempuri.org/IService/AddDlCpcodeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    AddDlCpcodeResponse AddDlCpcode(AddDlCpcodeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/UpdateDlCpcode", ReplyAction="http://tempuri.org/IService/UpdateDlCpcodeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    UpdateDlCpcodeResponse UpdateDlCpcode(UpdateDlCpcodeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelDlCpcode", ReplyAction="http://tempuri.org/IService/DelDlCpcodeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelDlCpcodeResponse DelDlCpcode(DelDlCpcodeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllDlCpcode", ReplyAction="http://tempuri.org/IService/GetAllDlCpcodeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllDlCpcodeResponse GetAllDlCpcode(GetAllDlCpcodeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllFee", ReplyAction="http://tempuri.org/IService/GetAllFeeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllFeeResponse GetAllFee(GetAllFeeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetFee", ReplyAction="http://tempuri.org/IService/GetFeeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetFeeResponse GetFee(GetFeeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveFee", ReplyAction="http://tempuri.org/IService/SaveFeeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveFeeResponse SaveFee(SaveFeeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelFee", ReplyAction="http://tempuri.org/IService/DelFeeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    void DelFee(int ID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetFeeFormula", ReplyAction="http://tempuri.org/IService/GetFeeFormulaResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetFeeFormulaResponse GetFeeFormula(GetFeeFormulaRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllDlUser", ReplyAction="http://tempuri.org/IService/GetAllDlUserResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllDlUserResponse GetAllDlUser(GetAllDlUserRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/AddDlUser", ReplyAction="http://tempuri.org/IService/AddDlUserResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    AddDlUserResponse AddDlUser(AddDlUserRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/UpdateDlUser", ReplyAction="http://tempuri.org/IService/UpdateDlUserResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    UpdateDlUserResponse UpdateDlUser(UpdateDlUserRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelDlUser", ReplyAction="http://tempuri.org/IService/DelDlUserResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    void DelDlUser(int userID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ChangeDlUserPassword", ReplyAction="http://tempuri.org/IService/ChangeDlUserPasswordResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    ChangeDlUserPasswordResponse ChangeDlUserPassword(ChangeDlUserPasswordRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllAgentFee", ReplyAction="http://tempuri.org/IService/GetAllAgentFeeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllAgentFeeResponse GetAllAgentFee(GetAllAgentFeeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveAgentFee", ReplyAction="http://tempuri.org/IService/SaveAgentFeeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveAgentFeeResponse SaveAgentFee(SaveAgentFeeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelAgentFee", ReplyAction="http://tempuri.org/IService/DelAgentFeeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    void DelAgentFee(int ID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAccountFeeYe", ReplyAction="http://tempuri.org/IService/GetAccountFeeYeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAccountFeeYeResponse GetAccountFeeYe(GetAccountFeeYeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllAccountFee", ReplyAction="http://tempuri.org/IService/GetAllAccountFeeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllAccountFeeResponse GetAllAccountFee(GetAllAccountFeeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveAccountFee", ReplyAction="http://tempuri.org/IService/SaveAccountFeeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveAccountFeeResponse SaveAccountFee(SaveAccountFeeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelAccountFee", ReplyAction="http://tempuri.org/IService/DelAccountFeeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    void DelAccountFee(int ID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAccountYSHZ", ReplyAction="http://tempuri.org/IService/GetAccountYSHZResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAccountYSHZResponse GetAccountYSHZ(GetAccountYSHZRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAccountYSMX", ReplyAction="http://tempuri.org/IService/GetAccountYSMXResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAccountYSMXResponse GetAccountYSMX(GetAccountYSMXRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetServerRandom", ReplyAction="http://tempuri.org/IService/GetServerRandomResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetServerRandomResponse GetServerRandom(GetServerRandomRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/VerifySignature", ReplyAction="http://tempuri.org/IService/VerifySignatureResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    VerifySignatureResponse VerifySignature(VerifySignatureRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAccessToken", ReplyAction="http://tempuri.org/IService/GetAccessTokenResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAccessTokenResponse GetAccessToken(GetAccessTokenRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/VerifyAccessToken", ReplyAction="http://tempuri.org/IService/VerifyAccessTokenResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    VerifyAccessTokenResponse VerifyAccessToken(VerifyAccessTokenRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/Login", ReplyAction="http://tempuri.org/IService/LoginResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    LoginResponse Login(LoginRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/AddLog", ReplyAction="http://tempuri.org/IService/AddLogResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    AddLogResponse AddLog(AddLogRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/ChangePassword", ReplyAction="http://tempuri.org/IService/ChangePasswordResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    ChangePasswordResponse ChangePassword(ChangePasswordRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/VerifyDataTraffic", ReplyAction="http://tempuri.org/IService/VerifyDataTrafficResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    VerifyDataTrafficResponse VerifyDataTraffic(VerifyDataTrafficRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllBgd_shxt", ReplyAction="http://tempuri.org/IService/GetAllBgd_shxtResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllBgd_shxtResponse GetAllBgd_shxt(GetAllBgd_shxtRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllBgd_csxt", ReplyAction="http://tempuri.org/IService/GetAllBgd_csxtResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllBgd_csxtResponse GetAllBgd_csxt(GetAllBgd_csxtRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetHxdState", ReplyAction="http://tempuri.org/IService/GetHxdStateResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetHxdStateResponse GetHxdState(GetHxdStateRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllSbData_WM", ReplyAction="http://tempuri.org/IService/GetAllSbData_WMResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllSbData_WMResponse GetAllSbData_WM(GetAllSbData_WMRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllSbData_SC", ReplyAction="http://tempuri.org/IService/GetAllSbData_SCResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllSbData_SCResponse GetAllSbData_SC(GetAllSbData_SCRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllTz_SC", ReplyAction="http://tempuri.org/IService/GetAllTz_SCResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllTz_SCResponse GetAllTz_SC(GetAllTz_SCRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllTz_WM", ReplyAction="http://tempuri.org/IService/GetAllTz_WMResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllTz_WMResponse GetAllTz_WM(GetAllTz_WMRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllTsmx", ReplyAction="http://tempuri.org/IService/GetAllTsmxResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllTsmxResponse GetAllTsmx(GetAllTsmxRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllTkmx", ReplyAction="http://tempuri.org/IService/GetAllTkmxResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllTkmxResponse GetAllTkmx(GetAllTkmxRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllCpcode", ReplyAction="http://tempuri.org/IService/GetAllCpcodeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllCpcodeResponse GetAllCpcode(GetAllCpcodeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveCpinfo", ReplyAction="http://tempuri.org/IService/SaveCpinfoResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveCpinfoResponse SaveCpinfo(SaveCpinfoRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCpinfo", ReplyAction="http://tempuri.org/IService/GetCpinfoResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetCpinfoResponse GetCpinfo(GetCpinfoRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetSecretKey", ReplyAction="http://tempuri.org/IService/GetSecretKeyResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetSecretKeyResponse GetSecretKey(GetSecretKeyRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllHl", ReplyAction="http://tempuri.org/IService/GetAllHlResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllHlResponse GetAllHl(GetAllHlRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllHistory_hg", ReplyAction="http://tempuri.org/IService/GetAllHistory_hgResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllHistory_hgResponse GetAllHistory_hg(GetAllHistory_hgRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllHistory_hg_mini", ReplyAction="http://tempuri.org/IService/GetAllHistory_hg_miniResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllHistory_hg_miniResponse GetAllHistory_hg_mini(GetAllHistory_hg_miniRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllHistory_zjdlzm", ReplyAction="http://tempuri.org/IService/GetAllHistory_zjdlzmResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllHistory_zjdlzmResponse GetAllHistory_zjdlzm(GetAllHistory_zjdlzmRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllHistory_wg", ReplyAction="http://tempuri.org/IService/GetAllHistory_wgResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllHistory_wgResponse GetAllHistory_wg(GetAllHistory_wgRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllHis_inv_correct", ReplyAction="http://tempuri.org/IService/GetAllHis_inv_correctResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllHis_inv_correctResponse GetAllHis_inv_correct(GetAllHis_inv_correctRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllHis_inv_correct_mini", ReplyAction="http://tempuri.org/IService/GetAllHis_inv_correct_miniResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllHis_inv_correct_miniResponse GetAllHis_inv_correct_mini(GetAllHis_inv_correct_miniRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllCpcode_zj_tsgz", ReplyAction="http://tempuri.org/IService/GetAllCpcode_zj_tsgzResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllCpcode_zj_tsgzResponse GetAllCpcode_zj_tsgz(GetAllCpcode_zj_tsgzRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetHistoryDate", ReplyAction="http://tempuri.org/IService/GetHistoryDateResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetHistoryDateResponse GetHistoryDate(GetHistoryDateRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetSBCount", ReplyAction="http://tempuri.org/IService/GetSBCountResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetSBCountResponse GetSBCount(GetSBCountRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetSBCountOfYear", ReplyAction="http://tempuri.org/IService/GetSBCountOfYearResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetSBCountOfYearResponse GetSBCountOfYear(GetSBCountOfYearRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetSBDate", ReplyAction="http://tempuri.org/IService/GetSBDateResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetSBDateResponse GetSBDate(GetSBDateRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetTzd", ReplyAction="http://tempuri.org/IService/GetTzdResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetTzdResponse GetTzd(GetTzdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetDzba", ReplyAction="http://tempuri.org/IService/GetDzbaResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetDzbaResponse GetDzba(GetDzbaRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllSwjg", ReplyAction="http://tempuri.org/IService/GetAllSwjgResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllSwjgResponse GetAllSwjg(GetAllSwjgRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetTssbCookieHeader", ReplyAction="http://tempuri.org/IService/GetTssbCookieHeaderResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetTssbCookieHeaderResponse GetTssbCookieHeader(GetTssbCookieHeaderRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveTssbCookieHeader", ReplyAction="http://tempuri.org/IService/SaveTssbCookieHeaderResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveTssbCookieHeaderResponse SaveTssbCookieHeader(SaveTssbCookieHeaderRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/DelCksh", ReplyAction="http://tempuri.org/IService/DelCkshResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    DelCkshResponse DelCksh(DelCkshRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllCksh", ReplyAction="http://tempuri.org/IService/GetAllCkshResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllCkshResponse GetAllCksh(GetAllCkshRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveCksh", ReplyAction="http://tempuri.org/IService/SaveCkshResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveCkshResponse SaveCksh(SaveCkshRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCkfp_Cksh_sc_cd", ReplyAction="http://tempuri.org/IService/GetCkfp_Cksh_sc_cdResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetCkfp_Cksh_sc_cdResponse GetCkfp_Cksh_sc_cd(GetCkfp_Cksh_sc_cdRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllSwCmcode", ReplyAction="http://tempuri.org/IService/GetAllSwCmcodeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllSwCmcodeResponse GetAllSwCmcode(GetAllSwCmcodeRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetServerDateTime", ReplyAction="http://tempuri.org/IService/GetServerDateTimeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    System.DateTime GetServerDateTime();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/SaveCasb", ReplyAction="http://tempuri.org/IService/SaveCasbResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    SaveCasbResponse SaveCasb(SaveCasbRequest request);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetAllBgdCloudDocument", ReplyAction="http://tempuri.org/IService/GetAllBgdCloudDocumentResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute()]
    GetAllBgdCloudDocumentResponse GetAllBgdCloudDocument(GetAllBgdCloudDocumentRequest request);
}
