namespace Belsadex.Service
{
    using System.CodeDom.Compiler;
    using System.ServiceModel;


    [ServiceContractAttribute(ConfigurationName="IService")]
    [GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public interface IService
    {
        [OperationContractAttribute(Action="http://tempuri.org/IService/Wx_GetShjd", ReplyAction="http://tempuri.org/IService/Wx_GetShjdResponse")]
        [XmlSerializerFormatAttribute()]
        Wx_GetShjdResponse Wx_GetShjd(Wx_GetShjdRequest request);

        [OperationContractAttribute(Action="http://tempuri.org/IService/Wx_GetTshd", ReplyAction="http://tempuri.org/IService/Wx_GetTshdResponse")]
        [XmlSerializerFormatAttribute()]
        Wx_GetTshdResponse Wx_GetTshd(Wx_GetTshdRequest request);

        [OperationContractAttribute(Action="http://tempuri.org/IService/Wx_GetTsmx", ReplyAction="http://tempuri.org/IService/Wx_GetTsmxResponse")]
        [XmlSerializerFormatAttribute()]
        Wx_GetTsmxResponse Wx_GetTsmx(Wx_GetTsmxRequest request);

        [OperationContractAttribute(Action="http://tempuri.org/IService/Wx_GetAllMessage", ReplyAction="http://tempuri.org/IService/Wx_GetAllMessageResponse")]
        [XmlSerializerFormatAttribute()]
        Wx_GetAllMessageResponse Wx_GetAllMessage(Wx_GetAllMessageRequest request);

        [OperationContractAttribute(Action="http://tempuri.org/IService/Wx_UpdateMessageStatus", ReplyAction="http://tempuri.org/IService/Wx_UpdateMessageStatusResponse")]
        [XmlSerializerFormatAttribute()]
        void Wx_UpdateMessageStatus(int msgId);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_AddUser", ReplyAction="http://tempuri.org/IService/WxApp_AddUserResponse")]
        [XmlSerializerFormatAttribute()]
        WxApp_AddUserResponse WxApp_AddUser(WxApp_AddUserRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_GetCmcode", ReplyAction="http://tempuri.org/IService/WxApp_GetCmcodeResponse")]
        [XmlSerializerFormatAttribute()]
        WxApp_GetCmcodeResponse WxApp_GetCmcode(WxApp_GetCmcodeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_SaveScanCode", ReplyAction="http://tempuri.org/IService/WxApp_SaveScanCodeResponse")]
        [XmlSerializerFormatAttribute()]
        WxApp_SaveScanCodeResponse WxApp_SaveScanCode(WxApp_SaveScanCodeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_GetScanCode", ReplyAction="http://tempuri.org/IService/WxApp_GetScanCodeResponse")]
        [XmlSerializerFormatAttribute()]
        WxApp_GetScanCodeResponse WxApp_GetScanCode(WxApp_GetScanCodeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_SaveDocumentMatch", ReplyAction="http://tempuri.org/IService/WxApp_SaveDocumentMatchResponse")]
        [XmlSerializerFormatAttribute()]
        WxApp_SaveDocumentMatchResponse WxApp_SaveDocumentMatch(WxApp_SaveDocumentMatchRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_GetDocumentMatch", ReplyAction="http://tempuri.org/IService/WxApp_GetDocumentMatchResponse")]
        [XmlSerializerFormatAttribute()]
        WxApp_GetDocumentMatchResponse WxApp_GetDocumentMatch(WxApp_GetDocumentMatchRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_DelDocumentMatch", ReplyAction="http://tempuri.org/IService/WxApp_DelDocumentMatchResponse")]
        [XmlSerializerFormatAttribute()]
        WxApp_DelDocumentMatchResponse WxApp_DelDocumentMatch(WxApp_DelDocumentMatchRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_SaveZyfpCA", ReplyAction="http://tempuri.org/IService/WxApp_SaveZyfpCAResponse")]
        [XmlSerializerFormatAttribute()]
        WxApp_SaveZyfpCAResponse WxApp_SaveZyfpCA(WxApp_SaveZyfpCARequest request);
    
        [OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_SaveTrain", ReplyAction="http://tempuri.org/IService/WxApp_SaveTrainResponse")]
        [XmlSerializerFormatAttribute()]
        WxApp_SaveTrainResponse WxApp_SaveTrain(WxApp_SaveTrainRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_GetAllYjMessage", ReplyAction="http://tempuri.org/IService/WxApp_GetAllYjMessageResponse")]
        [XmlSerializerFormatAttribute()]
        WxApp_GetAllYjMessageResponse WxApp_GetAllYjMessage(WxApp_GetAllYjMessageRequest request);
    
        [OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_GetYjMessage", ReplyAction="http://tempuri.org/IService/WxApp_GetYjMessageResponse")]
        [XmlSerializerFormatAttribute()]
        WxApp_GetYjMessageResponse WxApp_GetYjMessage(WxApp_GetYjMessageRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_UpdateYjMessageStatus", ReplyAction="http://tempuri.org/IService/WxApp_UpdateYjMessageStatusResponse")]
        [XmlSerializerFormatAttribute()]
        void WxApp_UpdateYjMessageStatus(int msgID);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_GetAllLearnVideo", ReplyAction="http://tempuri.org/IService/WxApp_GetAllLearnVideoResponse")]
        [XmlSerializerFormatAttribute()]
        WxApp_GetAllLearnVideoResponse WxApp_GetAllLearnVideo(WxApp_GetAllLearnVideoRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_GetLearnVideo", ReplyAction="http://tempuri.org/IService/WxApp_GetLearnVideoResponse")]
        [XmlSerializerFormatAttribute()]
        WxApp_GetLearnVideoResponse WxApp_GetLearnVideo(WxApp_GetLearnVideoRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/WxApp_UpdateLearnVideoStatus", ReplyAction="http://tempuri.org/IService/WxApp_UpdateLearnVideoStatusResponse")]
        [XmlSerializerFormatAttribute()]
        void WxApp_UpdateLearnVideoStatus(int videoID);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetCkfp", ReplyAction="http://tempuri.org/IService/GetCkfpResponse")]
        [XmlSerializerFormatAttribute()]
        GetCkfpResponse GetCkfp(GetCkfpRequest request);

        [OperationContractAttribute(Action="http://tempuri.org/IService/GetCkfpData", ReplyAction="http://tempuri.org/IService/GetCkfpDataResponse")]
        [XmlSerializerFormatAttribute()]
        GetCkfpDataResponse GetCkfpData(GetCkfpDataRequest request);

        [OperationContractAttribute(Action="http://tempuri.org/IService/GetCkfp_sc_cd", ReplyAction="http://tempuri.org/IService/GetCkfp_sc_cdResponse")]
        [XmlSerializerFormatAttribute()]
        GetCkfp_sc_cdResponse GetCkfp_sc_cd(GetCkfp_sc_cdRequest request);

        [OperationContractAttribute(Action="http://tempuri.org/IService/GetCkfp_Cksh_sc_cd", ReplyAction="http://tempuri.org/IService/GetCkfp_Cksh_sc_cdResponse")]
        [XmlSerializerFormatAttribute()]
        GetCkfp_Cksh_sc_cdResponse GetCkfp_Cksh_sc_cd(GetCkfp_Cksh_sc_cdRequest request);

        [OperationContractAttribute(Action="http://tempuri.org/IService/DelCkfp", ReplyAction="http://tempuri.org/IService/DelCkfpResponse")]
        [XmlSerializerFormatAttribute()]
        DelCkfpResponse DelCkfp(DelCkfpRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveCkfpFlag", ReplyAction="http://tempuri.org/IService/SaveCkfpFlagResponse")]
        [XmlSerializerFormatAttribute()]
        SaveCkfpFlagResponse SaveCkfpFlag(SaveCkfpFlagRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelCkfpFlag", ReplyAction="http://tempuri.org/IService/DelCkfpFlagResponse")]
        [XmlSerializerFormatAttribute()]
        DelCkfpFlagResponse DelCkfpFlag(DelCkfpFlagRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllTssb", ReplyAction="http://tempuri.org/IService/GetAllTssbResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllTssbResponse GetAllTssb(GetAllTssbRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetTssb", ReplyAction="http://tempuri.org/IService/GetTssbResponse")]
        [XmlSerializerFormatAttribute()]
        GetTssbResponse GetTssb(GetTssbRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetTssb_cd", ReplyAction="http://tempuri.org/IService/GetTssb_cdResponse")]
        [XmlSerializerFormatAttribute()]
        GetTssb_cdResponse GetTssb_cd(GetTssb_cdRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetTsjhb_cd", ReplyAction="http://tempuri.org/IService/GetTsjhb_cdResponse")]
        [XmlSerializerFormatAttribute()]
        GetTsjhb_cdResponse GetTsjhb_cd(GetTsjhb_cdRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetCksh_cd", ReplyAction="http://tempuri.org/IService/GetCksh_cdResponse")]
        [XmlSerializerFormatAttribute()]
        GetCksh_cdResponse GetCksh_cd(GetCksh_cdRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetDbTssb_cd", ReplyAction="http://tempuri.org/IService/GetDbTssb_cdResponse")]
        [XmlSerializerFormatAttribute()]
        GetDbTssb_cdResponse GetDbTssb_cd(GetDbTssb_cdRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetTsjhb_cd_TSCD", ReplyAction="http://tempuri.org/IService/GetTsjhb_cd_TSCDResponse")]
        [XmlSerializerFormatAttribute()]
        GetTsjhb_cd_TSCDResponse GetTsjhb_cd_TSCD(GetTsjhb_cd_TSCDRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelTssb", ReplyAction="http://tempuri.org/IService/DelTssbResponse")]
        [XmlSerializerFormatAttribute()]
        DelTssbResponse DelTssb(DelTssbRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveTssbFlag", ReplyAction="http://tempuri.org/IService/SaveTssbFlagResponse")]
        [XmlSerializerFormatAttribute()]
        SaveTssbFlagResponse SaveTssbFlag(SaveTssbFlagRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelTssbFlag", ReplyAction="http://tempuri.org/IService/DelTssbFlagResponse")]
        [XmlSerializerFormatAttribute()]
        DelTssbFlagResponse DelTssbFlag(DelTssbFlagRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/FshydCl", ReplyAction="http://tempuri.org/IService/FshydClResponse")]
        [XmlSerializerFormatAttribute()]
        FshydClResponse FshydCl(FshydClRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllTssb_sc", ReplyAction="http://tempuri.org/IService/GetAllTssb_scResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllTssb_scResponse GetAllTssb_sc(GetAllTssb_scRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetTssb_sc", ReplyAction="http://tempuri.org/IService/GetTssb_scResponse")]
        [XmlSerializerFormatAttribute()]
        GetTssb_scResponse GetTssb_sc(GetTssb_scRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetTssb_sc_cd", ReplyAction="http://tempuri.org/IService/GetTssb_sc_cdResponse")]
        [XmlSerializerFormatAttribute()]
        GetTssb_sc_cdResponse GetTssb_sc_cd(GetTssb_sc_cdRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetCksh_sc_cd", ReplyAction="http://tempuri.org/IService/GetCksh_sc_cdResponse")]
        [XmlSerializerFormatAttribute()]
        GetCksh_sc_cdResponse GetCksh_sc_cd(GetCksh_sc_cdRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelTssb_sc", ReplyAction="http://tempuri.org/IService/DelTssb_scResponse")]
        [XmlSerializerFormatAttribute()]
        DelTssb_scResponse DelTssb_sc(DelTssb_scRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveTssbFlag_sc", ReplyAction="http://tempuri.org/IService/SaveTssbFlag_scResponse")]
        [XmlSerializerFormatAttribute()]
        SaveTssbFlag_scResponse SaveTssbFlag_sc(SaveTssbFlag_scRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelTssbFlag_sc", ReplyAction="http://tempuri.org/IService/DelTssbFlag_scResponse")]
        [XmlSerializerFormatAttribute()]
        DelTssbFlag_scResponse DelTssbFlag_sc(DelTssbFlag_scRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/Wx_GetUser", ReplyAction="http://tempuri.org/IService/Wx_GetUserResponse")]
        [XmlSerializerFormatAttribute()]
        Wx_GetUserResponse Wx_GetUser(Wx_GetUserRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/Wx_GetAllUser", ReplyAction="http://tempuri.org/IService/Wx_GetAllUserResponse")]
        [XmlSerializerFormatAttribute()]
        Wx_GetAllUserResponse Wx_GetAllUser(Wx_GetAllUserRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/Wx_AddUser", ReplyAction="http://tempuri.org/IService/Wx_AddUserResponse")]
        [XmlSerializerFormatAttribute()]
        Wx_AddUserResponse Wx_AddUser(Wx_AddUserRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/Wx_DelUser", ReplyAction="http://tempuri.org/IService/Wx_DelUserResponse")]
        [XmlSerializerFormatAttribute()]
        Wx_DelUserResponse Wx_DelUser(Wx_DelUserRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/Wx_GetUserStatus", ReplyAction="http://tempuri.org/IService/Wx_GetUserStatusResponse")]
        [XmlSerializerFormatAttribute()]
        Wx_GetUserStatusResponse Wx_GetUserStatus(Wx_GetUserStatusRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/Wx_SaveUserStatus", ReplyAction="http://tempuri.org/IService/Wx_SaveUserStatusResponse")]
        [XmlSerializerFormatAttribute()]
        Wx_SaveUserStatusResponse Wx_SaveUserStatus(Wx_SaveUserStatusRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/Wx_BindCpcode", ReplyAction="http://tempuri.org/IService/Wx_BindCpcodeResponse")]
        [XmlSerializerFormatAttribute()]
        Wx_BindCpcodeResponse Wx_BindCpcode(Wx_BindCpcodeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/Wx_GetBindCpcode", ReplyAction="http://tempuri.org/IService/Wx_GetBindCpcodeResponse")]
        [XmlSerializerFormatAttribute()]
        Wx_GetBindCpcodeResponse Wx_GetBindCpcode(Wx_GetBindCpcodeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/Wx_SaveBgd", ReplyAction="http://tempuri.org/IService/Wx_SaveBgdResponse")]
        [XmlSerializerFormatAttribute()]
        Wx_SaveBgdResponse Wx_SaveBgd(Wx_SaveBgdRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/Wx_SaveZyfp", ReplyAction="http://tempuri.org/IService/Wx_SaveZyfpResponse")]
        [XmlSerializerFormatAttribute()]
        Wx_SaveZyfpResponse Wx_SaveZyfp(Wx_SaveZyfpRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/Wx_GetCmcode", ReplyAction="http://tempuri.org/IService/Wx_GetCmcodeResponse")]
        [XmlSerializerFormatAttribute()]
        Wx_GetCmcodeResponse Wx_GetCmcode(Wx_GetCmcodeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllZyfp_shxt", ReplyAction="http://tempuri.org/IService/GetAllZyfp_shxtResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllZyfp_shxtResponse GetAllZyfp_shxt(GetAllZyfp_shxtRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllZyfp_fwsk", ReplyAction="http://tempuri.org/IService/GetAllZyfp_fwskResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllZyfp_fwskResponse GetAllZyfp_fwsk(GetAllZyfp_fwskRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllZyfp_dzdz", ReplyAction="http://tempuri.org/IService/GetAllZyfp_dzdzResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllZyfp_dzdzResponse GetAllZyfp_dzdz(GetAllZyfp_dzdzRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllZyfp", ReplyAction="http://tempuri.org/IService/GetAllZyfpResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllZyfpResponse GetAllZyfp(GetAllZyfpRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveZyfp", ReplyAction="http://tempuri.org/IService/SaveZyfpResponse")]
        [XmlSerializerFormatAttribute()]
        SaveZyfpResponse SaveZyfp(SaveZyfpRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelZyfp", ReplyAction="http://tempuri.org/IService/DelZyfpResponse")]
        [XmlSerializerFormatAttribute()]
        DelZyfpResponse DelZyfp(DelZyfpRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllZyfpData", ReplyAction="http://tempuri.org/IService/GetAllZyfpDataResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllZyfpDataResponse GetAllZyfpData(GetAllZyfpDataRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetZyfpData", ReplyAction="http://tempuri.org/IService/GetZyfpDataResponse")]
        [XmlSerializerFormatAttribute()]
        GetZyfpDataResponse GetZyfpData(GetZyfpDataRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveZyfpData", ReplyAction="http://tempuri.org/IService/SaveZyfpDataResponse")]
        [XmlSerializerFormatAttribute()]
        SaveZyfpDataResponse SaveZyfpData(SaveZyfpDataRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveCksh", ReplyAction="http://tempuri.org/IService/SaveCkshResponse")]
        [XmlSerializerFormatAttribute()]
        SaveCkshResponse SaveCksh(SaveCkshRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelCksh", ReplyAction="http://tempuri.org/IService/DelCkshResponse")]
        [XmlSerializerFormatAttribute()]
        DelCkshResponse DelCksh(DelCkshRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllCksh", ReplyAction="http://tempuri.org/IService/GetAllCkshResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllCkshResponse GetAllCksh(GetAllCkshRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllMatchCode", ReplyAction="http://tempuri.org/IService/GetAllMatchCodeResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllMatchCodeResponse GetAllMatchCode(GetAllMatchCodeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllBgd", ReplyAction="http://tempuri.org/IService/GetAllBgdResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllBgdResponse GetAllBgd(GetAllBgdRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllBgdList", ReplyAction="http://tempuri.org/IService/GetAllBgdListResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllBgdListResponse GetAllBgdList(GetAllBgdListRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllBgdCloudDocument", ReplyAction="http://tempuri.org/IService/GetAllBgdCloudDocumentResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllBgdCloudDocumentResponse GetAllBgdCloudDocument(GetAllBgdCloudDocumentRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetHxd_no", ReplyAction="http://tempuri.org/IService/GetHxd_noResponse")]
        [XmlSerializerFormatAttribute()]
        GetHxd_noResponse GetHxd_no(GetHxd_noRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetHt_no", ReplyAction="http://tempuri.org/IService/GetHt_noResponse")]
        [XmlSerializerFormatAttribute()]
        GetHt_noResponse GetHt_no(GetHt_noRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetBgdMX", ReplyAction="http://tempuri.org/IService/GetBgdMXResponse")]
        [XmlSerializerFormatAttribute()]
        GetBgdMXResponse GetBgdMX(GetBgdMXRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetBgdCmcode", ReplyAction="http://tempuri.org/IService/GetBgdCmcodeResponse")]
        [XmlSerializerFormatAttribute()]
        GetBgdCmcodeResponse GetBgdCmcode(GetBgdCmcodeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetBgdHgdjc_no", ReplyAction="http://tempuri.org/IService/GetBgdHgdjc_noResponse")]
        [XmlSerializerFormatAttribute()]
        GetBgdHgdjc_noResponse GetBgdHgdjc_no(GetBgdHgdjc_noRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetBgdCmcodeList", ReplyAction="http://tempuri.org/IService/GetBgdCmcodeListResponse")]
        [XmlSerializerFormatAttribute()]
        GetBgdCmcodeListResponse GetBgdCmcodeList(GetBgdCmcodeListRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveBgd", ReplyAction="http://tempuri.org/IService/SaveBgdResponse")]
        [XmlSerializerFormatAttribute()]
        SaveBgdResponse SaveBgd(SaveBgdRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/UpdateBgd", ReplyAction="http://tempuri.org/IService/UpdateBgdResponse")]
        [XmlSerializerFormatAttribute()]
        UpdateBgdResponse UpdateBgd(UpdateBgdRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelBgd", ReplyAction="http://tempuri.org/IService/DelBgdResponse")]
        [XmlSerializerFormatAttribute()]
        DelBgdResponse DelBgd(DelBgdRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllYbnsrxx", ReplyAction="http://tempuri.org/IService/GetAllYbnsrxxResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllYbnsrxxResponse GetAllYbnsrxx(GetAllYbnsrxxRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveYbnsrxx", ReplyAction="http://tempuri.org/IService/SaveYbnsrxxResponse")]
        [XmlSerializerFormatAttribute()]
        SaveYbnsrxxResponse SaveYbnsrxx(SaveYbnsrxxRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllInvoiceTitle", ReplyAction="http://tempuri.org/IService/GetAllInvoiceTitleResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllInvoiceTitleResponse GetAllInvoiceTitle(GetAllInvoiceTitleRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveInvoiceTitle", ReplyAction="http://tempuri.org/IService/SaveInvoiceTitleResponse")]
        [XmlSerializerFormatAttribute()]
        SaveInvoiceTitleResponse SaveInvoiceTitle(SaveInvoiceTitleRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelInvoiceTitle", ReplyAction="http://tempuri.org/IService/DelInvoiceTitleResponse")]
        [XmlSerializerFormatAttribute()]
        void DelInvoiceTitle(int ID);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllDzfpLog", ReplyAction="http://tempuri.org/IService/GetAllDzfpLogResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllDzfpLogResponse GetAllDzfpLog(GetAllDzfpLogRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveDzfpLog", ReplyAction="http://tempuri.org/IService/SaveDzfpLogResponse")]
        [XmlSerializerFormatAttribute()]
        SaveDzfpLogResponse SaveDzfpLog(SaveDzfpLogRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/UpdateDzfpLog", ReplyAction="http://tempuri.org/IService/UpdateDzfpLogResponse")]
        [XmlSerializerFormatAttribute()]
        UpdateDzfpLogResponse UpdateDzfpLog(UpdateDzfpLogRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelDzfpLog", ReplyAction="http://tempuri.org/IService/DelDzfpLogResponse")]
        [XmlSerializerFormatAttribute()]
        DelDzfpLogResponse DelDzfpLog(DelDzfpLogRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllCkfp", ReplyAction="http://tempuri.org/IService/GetAllCkfpResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllCkfpResponse GetAllCkfp(GetAllCkfpRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllCkfpClient", ReplyAction="http://tempuri.org/IService/GetAllCkfpClientResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllCkfpClientResponse GetAllCkfpClient(GetAllCkfpClientRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DownloadCAFile", ReplyAction="http://tempuri.org/IService/DownloadCAFileResponse")]
        [XmlSerializerFormatAttribute()]
        DownloadCAFileResponse DownloadCAFile(DownloadCAFileRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/UploadYsbFile", ReplyAction="http://tempuri.org/IService/UploadYsbFileResponse")]
        [XmlSerializerFormatAttribute()]
        UploadYsbFileResponse UploadYsbFile(FileUploadMessage request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/UploadYdFile", ReplyAction="http://tempuri.org/IService/UploadYdFileResponse")]
        [XmlSerializerFormatAttribute()]
        UploadYdFileResponse UploadYdFile(FileUploadMessage request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DownloadYsbFile", ReplyAction="http://tempuri.org/IService/DownloadYsbFileResponse")]
        [XmlSerializerFormatAttribute()]
        DownloadYsbFileResponse DownloadYsbFile(DownloadYsbFileRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DownloadYdFile", ReplyAction="http://tempuri.org/IService/DownloadYdFileResponse")]
        [XmlSerializerFormatAttribute()]
        DownloadYdFileResponse DownloadYdFile(DownloadYdFileRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DownloadFkxxFile", ReplyAction="http://tempuri.org/IService/DownloadFkxxFileResponse")]
        [XmlSerializerFormatAttribute()]
        DownloadFkxxFileResponse DownloadFkxxFile(DownloadFkxxFileRequest request);
    
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelFkxxFile", ReplyAction="http://tempuri.org/IService/DelFkxxFileResponse")]
        [XmlSerializerFormatAttribute()]
        DelFkxxFileResponse DelFkxxFile(DelFkxxFileRequest request);
    
        [OperationContractAttribute(Action="http://tempuri.org/IService/UploadDocumentFile", ReplyAction="http://tempuri.org/IService/UploadDocumentFileResponse")]
        [XmlSerializerFormatAttribute()]
        UploadDocumentFileResponse UploadDocumentFile(FileUploadMessage request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DownloadDocumentFile", ReplyAction="http://tempuri.org/IService/DownloadDocumentFileResponse")]
        [XmlSerializerFormatAttribute()]
        DownloadDocumentFileResponse DownloadDocumentFile(DownloadDocumentFileRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/ExecuteCommand", ReplyAction="http://tempuri.org/IService/ExecuteCommandResponse")]
        [XmlSerializerFormatAttribute()]
        ExecuteCommandResponse ExecuteCommand(ExecuteCommandRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetTaskPlan", ReplyAction="http://tempuri.org/IService/GetTaskPlanResponse")]
        [XmlSerializerFormatAttribute()]
        GetTaskPlanResponse GetTaskPlan(GetTaskPlanRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveTaskPlan", ReplyAction="http://tempuri.org/IService/SaveTaskPlanResponse")]
        [XmlSerializerFormatAttribute()]
        SaveTaskPlanResponse SaveTaskPlan(SaveTaskPlanRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/ResetSBData", ReplyAction="http://tempuri.org/IService/ResetSBDataResponse")]
        [XmlSerializerFormatAttribute()]
        ResetSBDataResponse ResetSBData(ResetSBDataRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/UploadDBData", ReplyAction="http://tempuri.org/IService/UploadDBDataResponse")]
        [XmlSerializerFormatAttribute()]
        UploadDBDataResponse UploadDBData(UploadDBDataRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DownloadDBData", ReplyAction="http://tempuri.org/IService/DownloadDBDataResponse")]
        [XmlSerializerFormatAttribute()]
        DownloadDBDataResponse DownloadDBData(DownloadDBDataRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetConfiguration", ReplyAction="http://tempuri.org/IService/GetConfigurationResponse")]
        [XmlSerializerFormatAttribute()]
        GetConfigurationResponse GetConfiguration(GetConfigurationRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveConfiguration", ReplyAction="http://tempuri.org/IService/SaveConfigurationResponse")]
        [XmlSerializerFormatAttribute()]
        SaveConfigurationResponse SaveConfiguration(SaveConfigurationRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllBi", ReplyAction="http://tempuri.org/IService/GetAllBiResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllBiResponse GetAllBi(GetAllBiRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveBi", ReplyAction="http://tempuri.org/IService/SaveBiResponse")]
        [XmlSerializerFormatAttribute()]
        SaveBiResponse SaveBi(SaveBiRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/UpdateAllCpcodeBi", ReplyAction="http://tempuri.org/IService/UpdateAllCpcodeBiResponse")]
        [XmlSerializerFormatAttribute()]
        UpdateAllCpcodeBiResponse UpdateAllCpcodeBi(UpdateAllCpcodeBiRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/Gethl", ReplyAction="http://tempuri.org/IService/GethlResponse")]
        [XmlSerializerFormatAttribute()]
        GethlResponse Gethl(GethlRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllSafeHl", ReplyAction="http://tempuri.org/IService/GetAllSafeHlResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllSafeHlResponse GetAllSafeHl(GetAllSafeHlRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllYwlx", ReplyAction="http://tempuri.org/IService/GetAllYwlxResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllYwlxResponse GetAllYwlx(GetAllYwlxRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetYwlxName", ReplyAction="http://tempuri.org/IService/GetYwlxNameResponse")]
        [XmlSerializerFormatAttribute()]
        GetYwlxNameResponse GetYwlxName(GetYwlxNameRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllDqcode", ReplyAction="http://tempuri.org/IService/GetAllDqcodeResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllDqcodeResponse GetAllDqcode(GetAllDqcodeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllCmcode", ReplyAction="http://tempuri.org/IService/GetAllCmcodeResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllCmcodeResponse GetAllCmcode(GetAllCmcodeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetCmunit", ReplyAction="http://tempuri.org/IService/GetCmunitResponse")]
        [XmlSerializerFormatAttribute()]
        GetCmunitResponse GetCmunit(GetCmunitRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetCmname", ReplyAction="http://tempuri.org/IService/GetCmnameResponse")]
        [XmlSerializerFormatAttribute()]
        GetCmnameResponse GetCmname(GetCmnameRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetCmtsl", ReplyAction="http://tempuri.org/IService/GetCmtslResponse")]
        [XmlSerializerFormatAttribute()]
        GetCmtslResponse GetCmtsl(GetCmtslRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetCmYwlxcode", ReplyAction="http://tempuri.org/IService/GetCmYwlxcodeResponse")]
        [XmlSerializerFormatAttribute()]
        GetCmYwlxcodeResponse GetCmYwlxcode(GetCmYwlxcodeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveCmcode_kz", ReplyAction="http://tempuri.org/IService/SaveCmcode_kzResponse")]
        [XmlSerializerFormatAttribute()]
        SaveCmcode_kzResponse SaveCmcode_kz(SaveCmcode_kzRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveCmcodeDetail", ReplyAction="http://tempuri.org/IService/SaveCmcodeDetailResponse")]
        [XmlSerializerFormatAttribute()]
        SaveCmcodeDetailResponse SaveCmcodeDetail(SaveCmcodeDetailRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllSwCmcode", ReplyAction="http://tempuri.org/IService/GetAllSwCmcodeResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllSwCmcodeResponse GetAllSwCmcode(GetAllSwCmcodeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllFpTz", ReplyAction="http://tempuri.org/IService/GetAllFpTzResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllFpTzResponse GetAllFpTz(GetAllFpTzRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllZzsFpxx", ReplyAction="http://tempuri.org/IService/GetAllZzsFpxxResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllZzsFpxxResponse GetAllZzsFpxx(GetAllZzsFpxxRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllZzsHwxx", ReplyAction="http://tempuri.org/IService/GetAllZzsHwxxResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllZzsHwxxResponse GetAllZzsHwxx(GetAllZzsHwxxRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelZyfpCA", ReplyAction="http://tempuri.org/IService/DelZyfpCAResponse")]
        [XmlSerializerFormatAttribute()]
        DelZyfpCAResponse DelZyfpCA(DelZyfpCARequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveZyfpCAStatus", ReplyAction="http://tempuri.org/IService/SaveZyfpCAStatusResponse")]
        [XmlSerializerFormatAttribute()]
        SaveZyfpCAStatusResponse SaveZyfpCAStatus(SaveZyfpCAStatusRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveZyfpCA", ReplyAction="http://tempuri.org/IService/SaveZyfpCAResponse")]
        [XmlSerializerFormatAttribute()]
        SaveZyfpCAResponse SaveZyfpCA(SaveZyfpCARequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllZssb", ReplyAction="http://tempuri.org/IService/GetAllZssbResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllZssbResponse GetAllZssb(GetAllZssbRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetZssbShyd", ReplyAction="http://tempuri.org/IService/GetZssbShydResponse")]
        [XmlSerializerFormatAttribute()]
        GetZssbShydResponse GetZssbShyd(GetZssbShydRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveZssb", ReplyAction="http://tempuri.org/IService/SaveZssbResponse")]
        [XmlSerializerFormatAttribute()]
        SaveZssbResponse SaveZssb(SaveZssbRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelZssb", ReplyAction="http://tempuri.org/IService/DelZssbResponse")]
        [XmlSerializerFormatAttribute()]
        DelZssbResponse DelZssb(DelZssbRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllSalesMan", ReplyAction="http://tempuri.org/IService/GetAllSalesManResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllSalesManResponse GetAllSalesMan(GetAllSalesManRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveSalesMan", ReplyAction="http://tempuri.org/IService/SaveSalesManResponse")]
        [XmlSerializerFormatAttribute()]
        SaveSalesManResponse SaveSalesMan(SaveSalesManRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelSalesMan", ReplyAction="http://tempuri.org/IService/DelSalesManResponse")]
        [XmlSerializerFormatAttribute()]
        DelSalesManResponse DelSalesMan(DelSalesManRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/QuitSalesMan", ReplyAction="http://tempuri.org/IService/QuitSalesManResponse")]
        [XmlSerializerFormatAttribute()]
        QuitSalesManResponse QuitSalesMan(QuitSalesManRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllUser", ReplyAction="http://tempuri.org/IService/GetAllUserResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllUserResponse GetAllUser(GetAllUserRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/AddUser", ReplyAction="http://tempuri.org/IService/AddUserResponse")]
        [XmlSerializerFormatAttribute()]
        AddUserResponse AddUser(AddUserRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/UpdateUser", ReplyAction="http://tempuri.org/IService/UpdateUserResponse")]
        [XmlSerializerFormatAttribute()]
        UpdateUserResponse UpdateUser(UpdateUserRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelUser", ReplyAction="http://tempuri.org/IService/DelUserResponse")]
        [XmlSerializerFormatAttribute()]
        DelUserResponse DelUser(DelUserRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllLog", ReplyAction="http://tempuri.org/IService/GetAllLogResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllLogResponse GetAllLog(GetAllLogRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/AddFphd", ReplyAction="http://tempuri.org/IService/AddFphdResponse")]
        [XmlSerializerFormatAttribute()]
        AddFphdResponse AddFphd(AddFphdRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllDocumentMatch", ReplyAction="http://tempuri.org/IService/GetAllDocumentMatchResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllDocumentMatchResponse GetAllDocumentMatch(GetAllDocumentMatchRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetDocumentMatch", ReplyAction="http://tempuri.org/IService/GetDocumentMatchResponse")]
        [XmlSerializerFormatAttribute()]
        GetDocumentMatchResponse GetDocumentMatch(GetDocumentMatchRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelDocumentMatch", ReplyAction="http://tempuri.org/IService/DelDocumentMatchResponse")]
        [XmlSerializerFormatAttribute()]
        DelDocumentMatchResponse DelDocumentMatch(DelDocumentMatchRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveDocumentMatchStatus", ReplyAction="http://tempuri.org/IService/SaveDocumentMatchStatusResponse")]
        [XmlSerializerFormatAttribute()]
        SaveDocumentMatchStatusResponse SaveDocumentMatchStatus(SaveDocumentMatchStatusRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllDocument", ReplyAction="http://tempuri.org/IService/GetAllDocumentResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllDocumentResponse GetAllDocument(GetAllDocumentRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveDocument", ReplyAction="http://tempuri.org/IService/SaveDocumentResponse")]
        [XmlSerializerFormatAttribute()]
        SaveDocumentResponse SaveDocument(SaveDocumentRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelDocument", ReplyAction="http://tempuri.org/IService/DelDocumentResponse")]
        [XmlSerializerFormatAttribute()]
        DelDocumentResponse DelDocument(DelDocumentRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SetPrintDocument", ReplyAction="http://tempuri.org/IService/SetPrintDocumentResponse")]
        [XmlSerializerFormatAttribute()]
        SetPrintDocumentResponse SetPrintDocument(SetPrintDocumentRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/ResetPrintDocument", ReplyAction="http://tempuri.org/IService/ResetPrintDocumentResponse")]
        [XmlSerializerFormatAttribute()]
        ResetPrintDocumentResponse ResetPrintDocument(ResetPrintDocumentRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllCloudDocument", ReplyAction="http://tempuri.org/IService/GetAllCloudDocumentResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllCloudDocumentResponse GetAllCloudDocument(GetAllCloudDocumentRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/UploadCloudDocument", ReplyAction="http://tempuri.org/IService/UploadCloudDocumentResponse")]
        [XmlSerializerFormatAttribute()]
        UploadCloudDocumentResponse UploadCloudDocument(CloudDocumentMessage request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelCloudDocument", ReplyAction="http://tempuri.org/IService/DelCloudDocumentResponse")]
        [XmlSerializerFormatAttribute()]
        DelCloudDocumentResponse DelCloudDocument(CloudDocumentMessage request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DownloadCloudDocument", ReplyAction="http://tempuri.org/IService/DownloadCloudDocumentResponse")]
        [XmlSerializerFormatAttribute()]
        CloudDocumentMessage DownloadCloudDocument(CloudDocumentMessage request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveAisinoAccessToken", ReplyAction="http://tempuri.org/IService/SaveAisinoAccessTokenResponse")]
        [XmlSerializerFormatAttribute()]
        SaveAisinoAccessTokenResponse SaveAisinoAccessToken(SaveAisinoAccessTokenRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAisinoAccessToken", ReplyAction="http://tempuri.org/IService/GetAisinoAccessTokenResponse")]
        [XmlSerializerFormatAttribute()]
        GetAisinoAccessTokenResponse GetAisinoAccessToken(GetAisinoAccessTokenRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetWebTssbAssemblyVersion", ReplyAction="http://tempuri.org/IService/GetWebTssbAssemblyVersionResponse")]
        [XmlSerializerFormatAttribute()]
        GetWebTssbAssemblyVersionResponse GetWebTssbAssemblyVersion(GetWebTssbAssemblyVersionRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/UploadFile", ReplyAction="http://tempuri.org/IService/UploadFileResponse")]
        [XmlSerializerFormatAttribute()]
        UploadFileResponse UploadFile(FileUploadMessage request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DownloadFile", ReplyAction="http://tempuri.org/IService/DownloadFileResponse")]
        [XmlSerializerFormatAttribute()]
        DownloadFileResponse DownloadFile(DownloadFileRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/UploadCAFile", ReplyAction="http://tempuri.org/IService/UploadCAFileResponse")]
        [XmlSerializerFormatAttribute()]
        UploadCAFileResponse UploadCAFile(FileUploadMessage request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelAccountFee", ReplyAction="http://tempuri.org/IService/DelAccountFeeResponse")]
        [XmlSerializerFormatAttribute()]
        void DelAccountFee(int ID);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAccountYSHZ", ReplyAction="http://tempuri.org/IService/GetAccountYSHZResponse")]
        [XmlSerializerFormatAttribute()]
        GetAccountYSHZResponse GetAccountYSHZ(GetAccountYSHZRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAccountYSMX", ReplyAction="http://tempuri.org/IService/GetAccountYSMXResponse")]
        [XmlSerializerFormatAttribute()]
        GetAccountYSMXResponse GetAccountYSMX(GetAccountYSMXRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllBgdTz", ReplyAction="http://tempuri.org/IService/GetAllBgdTzResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllBgdTzResponse GetAllBgdTz(GetAllBgdTzRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveBgdProperty", ReplyAction="http://tempuri.org/IService/SaveBgdPropertyResponse")]
        [XmlSerializerFormatAttribute()]
        SaveBgdPropertyResponse SaveBgdProperty(SaveBgdPropertyRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetBgdProperty", ReplyAction="http://tempuri.org/IService/GetBgdPropertyResponse")]
        [XmlSerializerFormatAttribute()]
        GetBgdPropertyResponse GetBgdProperty(GetBgdPropertyRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/UploadBgdTz", ReplyAction="http://tempuri.org/IService/UploadBgdTzResponse")]
        [XmlSerializerFormatAttribute()]
        UploadBgdTzResponse UploadBgdTz(UploadBgdTzRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveBgdTzFlag", ReplyAction="http://tempuri.org/IService/SaveBgdTzFlagResponse")]
        [XmlSerializerFormatAttribute()]
        SaveBgdTzFlagResponse SaveBgdTzFlag(SaveBgdTzFlagRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/MatchCode", ReplyAction="http://tempuri.org/IService/MatchCodeResponse")]
        [XmlSerializerFormatAttribute()]
        MatchCodeResponse MatchCode(MatchCodeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllCmcodeMatch", ReplyAction="http://tempuri.org/IService/GetAllCmcodeMatchResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllCmcodeMatchResponse GetAllCmcodeMatch(GetAllCmcodeMatchRequest request);

        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveCmcodeMatch", ReplyAction="http://tempuri.org/IService/SaveCmcodeMatchResponse")]
        [XmlSerializerFormatAttribute()]
        SaveCmcodeMatchResponse SaveCmcodeMatch(SaveCmcodeMatchRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelCmcodeMatch", ReplyAction="http://tempuri.org/IService/DelCmcodeMatchResponse")]
        [XmlSerializerFormatAttribute()]
        DelCmcodeMatchResponse DelCmcodeMatch(DelCmcodeMatchRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/MatchSwCmcode", ReplyAction="http://tempuri.org/IService/MatchSwCmcodeResponse")]
        [XmlSerializerFormatAttribute()]
        MatchSwCmcodeResponse MatchSwCmcode(MatchSwCmcodeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllMatchCmname", ReplyAction="http://tempuri.org/IService/GetAllMatchCmnameResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllMatchCmnameResponse GetAllMatchCmname(GetAllMatchCmnameRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveMatchCmname", ReplyAction="http://tempuri.org/IService/SaveMatchCmnameResponse")]
        [XmlSerializerFormatAttribute()]
        SaveMatchCmnameResponse SaveMatchCmname(SaveMatchCmnameRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllDzxxList", ReplyAction="http://tempuri.org/IService/GetAllDzxxListResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllDzxxListResponse GetAllDzxxList(GetAllDzxxListRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveDzxx", ReplyAction="http://tempuri.org/IService/SaveDzxxResponse")]
        [XmlSerializerFormatAttribute()]
        SaveDzxxResponse SaveDzxx(SaveDzxxRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelDzxx", ReplyAction="http://tempuri.org/IService/DelDzxxResponse")]
        [XmlSerializerFormatAttribute()]
        DelDzxxResponse DelDzxx(DelDzxxRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/BdDzxx", ReplyAction="http://tempuri.org/IService/BdDzxxResponse")]
        [XmlSerializerFormatAttribute()]
        BdDzxxResponse BdDzxx(BdDzxxRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/BdSbxx", ReplyAction="http://tempuri.org/IService/BdSbxxResponse")]
        [XmlSerializerFormatAttribute()]
        BdSbxxResponse BdSbxx(BdSbxxRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllYsb", ReplyAction="http://tempuri.org/IService/GetAllYsbResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllYsbResponse GetAllYsb(GetAllYsbRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetYsbShyd", ReplyAction="http://tempuri.org/IService/GetYsbShydResponse")]
        [XmlSerializerFormatAttribute()]
        GetYsbShydResponse GetYsbShyd(GetYsbShydRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveYsb", ReplyAction="http://tempuri.org/IService/SaveYsbResponse")]
        [XmlSerializerFormatAttribute()]
        SaveYsbResponse SaveYsb(SaveYsbRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/UpdateYsb", ReplyAction="http://tempuri.org/IService/UpdateYsbResponse")]
        [XmlSerializerFormatAttribute()]
        UpdateYsbResponse UpdateYsb(UpdateYsbRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/ResetYsb", ReplyAction="http://tempuri.org/IService/ResetYsbResponse")]
        [XmlSerializerFormatAttribute()]
        ResetYsbResponse ResetYsb(ResetYsbRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelYsb", ReplyAction="http://tempuri.org/IService/DelYsbResponse")]
        [XmlSerializerFormatAttribute()]
        DelYsbResponse DelYsb(DelYsbRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveFkxx", ReplyAction="http://tempuri.org/IService/SaveFkxxResponse")]
        [XmlSerializerFormatAttribute()]
        SaveFkxxResponse SaveFkxx(SaveFkxxRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveFkxxData", ReplyAction="http://tempuri.org/IService/SaveFkxxDataResponse")]
        [XmlSerializerFormatAttribute()]
        SaveFkxxDataResponse SaveFkxxData(SaveFkxxDataRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveErrorMessage", ReplyAction="http://tempuri.org/IService/SaveErrorMessageResponse")]
        [XmlSerializerFormatAttribute()]
        SaveErrorMessageResponse SaveErrorMessage(SaveErrorMessageRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllCasb", ReplyAction="http://tempuri.org/IService/GetAllCasbResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllCasbResponse GetAllCasb(GetAllCasbRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveCasb", ReplyAction="http://tempuri.org/IService/SaveCasbResponse")]
        [XmlSerializerFormatAttribute()]
        SaveCasbResponse SaveCasb(SaveCasbRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelCasb", ReplyAction="http://tempuri.org/IService/DelCasbResponse")]
        [XmlSerializerFormatAttribute()]
        DelCasbResponse DelCasb(DelCasbRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveCasbFlag", ReplyAction="http://tempuri.org/IService/SaveCasbFlagResponse")]
        [XmlSerializerFormatAttribute()]
        SaveCasbFlagResponse SaveCasbFlag(SaveCasbFlagRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetTssbCookieHeader", ReplyAction="http://tempuri.org/IService/GetTssbCookieHeaderResponse")]
        [XmlSerializerFormatAttribute()]
        GetTssbCookieHeaderResponse GetTssbCookieHeader(GetTssbCookieHeaderRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveTssbCookieHeader", ReplyAction="http://tempuri.org/IService/SaveTssbCookieHeaderResponse")]
        [XmlSerializerFormatAttribute()]
        SaveTssbCookieHeaderResponse SaveTssbCookieHeader(SaveTssbCookieHeaderRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllZyfpCA", ReplyAction="http://tempuri.org/IService/GetAllZyfpCAResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllZyfpCAResponse GetAllZyfpCA(GetAllZyfpCARequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetTzd", ReplyAction="http://tempuri.org/IService/GetTzdResponse")]
        [XmlSerializerFormatAttribute()]
        GetTzdResponse GetTzd(GetTzdRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetDzba", ReplyAction="http://tempuri.org/IService/GetDzbaResponse")]
        [XmlSerializerFormatAttribute()]
        GetDzbaResponse GetDzba(GetDzbaRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllSwjg", ReplyAction="http://tempuri.org/IService/GetAllSwjgResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllSwjgResponse GetAllSwjg(GetAllSwjgRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllBgdjk", ReplyAction="http://tempuri.org/IService/GetAllBgdjkResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllBgdjkResponse GetAllBgdjk(GetAllBgdjkRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllHxdjk", ReplyAction="http://tempuri.org/IService/GetAllHxdjkResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllHxdjkResponse GetAllHxdjk(GetAllHxdjkRequest request);
    
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllBgdba", ReplyAction="http://tempuri.org/IService/GetAllBgdbaResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllBgdbaResponse GetAllBgdba(GetAllBgdbaRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllShData_SC", ReplyAction="http://tempuri.org/IService/GetAllShData_SCResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllShData_SCResponse GetAllShData_SC(GetAllShData_SCRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllFphd", ReplyAction="http://tempuri.org/IService/GetAllFphdResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllFphdResponse GetAllFphd(GetAllFphdRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetCreditLoanLimit", ReplyAction="http://tempuri.org/IService/GetCreditLoanLimitResponse")]
        [XmlSerializerFormatAttribute()]
        GetCreditLoanLimitResponse GetCreditLoanLimit(GetCreditLoanLimitRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllDzba", ReplyAction="http://tempuri.org/IService/GetAllDzbaResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllDzbaResponse GetAllDzba(GetAllDzbaRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveDzbaFlag", ReplyAction="http://tempuri.org/IService/SaveDzbaFlagResponse")]
        [XmlSerializerFormatAttribute()]
        SaveDzbaFlagResponse SaveDzbaFlag(SaveDzbaFlagRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelDzbaFlag", ReplyAction="http://tempuri.org/IService/DelDzbaFlagResponse")]
        [XmlSerializerFormatAttribute()]
        DelDzbaFlagResponse DelDzbaFlag(DelDzbaFlagRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/MakeReport", ReplyAction="http://tempuri.org/IService/MakeReportResponse")]
        [XmlSerializerFormatAttribute()]
        MakeReportResponse MakeReport(MakeReportRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllCustomReport", ReplyAction="http://tempuri.org/IService/GetAllCustomReportResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllCustomReportResponse GetAllCustomReport(GetAllCustomReportRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetCustomReportConfiguration", ReplyAction="http://tempuri.org/IService/GetCustomReportConfigurationResponse")]
        [XmlSerializerFormatAttribute()]
        GetCustomReportConfigurationResponse GetCustomReportConfiguration(GetCustomReportConfigurationRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetCustomReportData", ReplyAction="http://tempuri.org/IService/GetCustomReportDataResponse")]
        [XmlSerializerFormatAttribute()]
        GetCustomReportDataResponse GetCustomReportData(GetCustomReportDataRequest request);

        [OperationContractAttribute(Action="http://tempuri.org/IService/AddDlCpcode", ReplyAction="http://tempuri.org/IService/AddDlCpcodeResponse")]
        [XmlSerializerFormatAttribute()]
        AddDlCpcodeResponse AddDlCpcode(AddDlCpcodeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/UpdateDlCpcode", ReplyAction="http://tempuri.org/IService/UpdateDlCpcodeResponse")]
        [XmlSerializerFormatAttribute()]
        UpdateDlCpcodeResponse UpdateDlCpcode(UpdateDlCpcodeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelDlCpcode", ReplyAction="http://tempuri.org/IService/DelDlCpcodeResponse")]
        [XmlSerializerFormatAttribute()]
        DelDlCpcodeResponse DelDlCpcode(DelDlCpcodeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllDlCpcode", ReplyAction="http://tempuri.org/IService/GetAllDlCpcodeResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllDlCpcodeResponse GetAllDlCpcode(GetAllDlCpcodeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllFee", ReplyAction="http://tempuri.org/IService/GetAllFeeResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllFeeResponse GetAllFee(GetAllFeeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetFee", ReplyAction="http://tempuri.org/IService/GetFeeResponse")]
        [XmlSerializerFormatAttribute()]
        GetFeeResponse GetFee(GetFeeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveFee", ReplyAction="http://tempuri.org/IService/SaveFeeResponse")]
        [XmlSerializerFormatAttribute()]
        SaveFeeResponse SaveFee(SaveFeeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelFee", ReplyAction="http://tempuri.org/IService/DelFeeResponse")]
        [XmlSerializerFormatAttribute()]
        void DelFee(int ID);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetFeeFormula", ReplyAction="http://tempuri.org/IService/GetFeeFormulaResponse")]
        [XmlSerializerFormatAttribute()]
        GetFeeFormulaResponse GetFeeFormula(GetFeeFormulaRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllDlUser", ReplyAction="http://tempuri.org/IService/GetAllDlUserResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllDlUserResponse GetAllDlUser(GetAllDlUserRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/AddDlUser", ReplyAction="http://tempuri.org/IService/AddDlUserResponse")]
        [XmlSerializerFormatAttribute()]
        AddDlUserResponse AddDlUser(AddDlUserRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/UpdateDlUser", ReplyAction="http://tempuri.org/IService/UpdateDlUserResponse")]
        [XmlSerializerFormatAttribute()]
        UpdateDlUserResponse UpdateDlUser(UpdateDlUserRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelDlUser", ReplyAction="http://tempuri.org/IService/DelDlUserResponse")]
        [XmlSerializerFormatAttribute()]
        void DelDlUser(int userID);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/ChangeDlUserPassword", ReplyAction="http://tempuri.org/IService/ChangeDlUserPasswordResponse")]
        [XmlSerializerFormatAttribute()]
        ChangeDlUserPasswordResponse ChangeDlUserPassword(ChangeDlUserPasswordRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllAgentFee", ReplyAction="http://tempuri.org/IService/GetAllAgentFeeResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllAgentFeeResponse GetAllAgentFee(GetAllAgentFeeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveAgentFee", ReplyAction="http://tempuri.org/IService/SaveAgentFeeResponse")]
        [XmlSerializerFormatAttribute()]
        SaveAgentFeeResponse SaveAgentFee(SaveAgentFeeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/DelAgentFee", ReplyAction="http://tempuri.org/IService/DelAgentFeeResponse")]
        [XmlSerializerFormatAttribute()]
        void DelAgentFee(int ID);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAccountFeeYe", ReplyAction="http://tempuri.org/IService/GetAccountFeeYeResponse")]
        [XmlSerializerFormatAttribute()]
        GetAccountFeeYeResponse GetAccountFeeYe(GetAccountFeeYeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllAccountFee", ReplyAction="http://tempuri.org/IService/GetAllAccountFeeResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllAccountFeeResponse GetAllAccountFee(GetAllAccountFeeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveAccountFee", ReplyAction="http://tempuri.org/IService/SaveAccountFeeResponse")]
        [XmlSerializerFormatAttribute()]
        SaveAccountFeeResponse SaveAccountFee(SaveAccountFeeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/CaptchaRecognition", ReplyAction="http://tempuri.org/IService/CaptchaRecognitionResponse")]
        [XmlSerializerFormatAttribute()]
        CaptchaRecognitionResponse CaptchaRecognition(CaptchaRecognitionRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetServerRandom", ReplyAction="http://tempuri.org/IService/GetServerRandomResponse")]
        [XmlSerializerFormatAttribute()]
        GetServerRandomResponse GetServerRandom(GetServerRandomRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/VerifySignature", ReplyAction="http://tempuri.org/IService/VerifySignatureResponse")]
        [XmlSerializerFormatAttribute()]
        VerifySignatureResponse VerifySignature(VerifySignatureRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAccessToken", ReplyAction="http://tempuri.org/IService/GetAccessTokenResponse")]
        [XmlSerializerFormatAttribute()]
        GetAccessTokenResponse GetAccessToken(GetAccessTokenRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/VerifyAccessToken", ReplyAction="http://tempuri.org/IService/VerifyAccessTokenResponse")]
        [XmlSerializerFormatAttribute()]
        VerifyAccessTokenResponse VerifyAccessToken(VerifyAccessTokenRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/Login", ReplyAction="http://tempuri.org/IService/LoginResponse")]
        [XmlSerializerFormatAttribute()]
        LoginResponse Login(LoginRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetServerDateTime", ReplyAction="http://tempuri.org/IService/GetServerDateTimeResponse")]
        [XmlSerializerFormatAttribute()]
        System.DateTime GetServerDateTime();
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/AddLog", ReplyAction="http://tempuri.org/IService/AddLogResponse")]
        [XmlSerializerFormatAttribute()]
        AddLogResponse AddLog(AddLogRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/ChangePassword", ReplyAction="http://tempuri.org/IService/ChangePasswordResponse")]
        [XmlSerializerFormatAttribute()]
        ChangePasswordResponse ChangePassword(ChangePasswordRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/VerifyDataTraffic", ReplyAction="http://tempuri.org/IService/VerifyDataTrafficResponse")]
        [XmlSerializerFormatAttribute()]
        VerifyDataTrafficResponse VerifyDataTraffic(VerifyDataTrafficRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllBgd_shxt", ReplyAction="http://tempuri.org/IService/GetAllBgd_shxtResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllBgd_shxtResponse GetAllBgd_shxt(GetAllBgd_shxtRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllBgd_csxt", ReplyAction="http://tempuri.org/IService/GetAllBgd_csxtResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllBgd_csxtResponse GetAllBgd_csxt(GetAllBgd_csxtRequest request);

        [OperationContractAttribute(Action="http://tempuri.org/IService/GetHxdState", ReplyAction="http://tempuri.org/IService/GetHxdStateResponse")]
        [XmlSerializerFormatAttribute()]
        GetHxdStateResponse GetHxdState(GetHxdStateRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllSbData_WM", ReplyAction="http://tempuri.org/IService/GetAllSbData_WMResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllSbData_WMResponse GetAllSbData_WM(GetAllSbData_WMRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllSbData_SC", ReplyAction="http://tempuri.org/IService/GetAllSbData_SCResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllSbData_SCResponse GetAllSbData_SC(GetAllSbData_SCRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllTz_SC", ReplyAction="http://tempuri.org/IService/GetAllTz_SCResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllTz_SCResponse GetAllTz_SC(GetAllTz_SCRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllTz_WM", ReplyAction="http://tempuri.org/IService/GetAllTz_WMResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllTz_WMResponse GetAllTz_WM(GetAllTz_WMRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllTsmx", ReplyAction="http://tempuri.org/IService/GetAllTsmxResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllTsmxResponse GetAllTsmx(GetAllTsmxRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllTkmx", ReplyAction="http://tempuri.org/IService/GetAllTkmxResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllTkmxResponse GetAllTkmx(GetAllTkmxRequest request);

        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllCpcode", ReplyAction="http://tempuri.org/IService/GetAllCpcodeResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllCpcodeResponse GetAllCpcode(GetAllCpcodeRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveCpinfo", ReplyAction="http://tempuri.org/IService/SaveCpinfoResponse")]
        [XmlSerializerFormatAttribute()]
        SaveCpinfoResponse SaveCpinfo(SaveCpinfoRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/SaveCpinfo_KZ", ReplyAction="http://tempuri.org/IService/SaveCpinfo_KZResponse")]
        [XmlSerializerFormatAttribute()]
        SaveCpinfo_KZResponse SaveCpinfo_KZ(SaveCpinfo_KZRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetCpinfo", ReplyAction="http://tempuri.org/IService/GetCpinfoResponse")]
        [XmlSerializerFormatAttribute()]
        GetCpinfoResponse GetCpinfo(GetCpinfoRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetSecretKey", ReplyAction="http://tempuri.org/IService/GetSecretKeyResponse")]
        [XmlSerializerFormatAttribute()]
        GetSecretKeyResponse GetSecretKey(GetSecretKeyRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllHl", ReplyAction="http://tempuri.org/IService/GetAllHlResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllHlResponse GetAllHl(GetAllHlRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllHistory_hg", ReplyAction="http://tempuri.org/IService/GetAllHistory_hgResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllHistory_hgResponse GetAllHistory_hg(GetAllHistory_hgRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllHistory_hg_mini", ReplyAction="http://tempuri.org/IService/GetAllHistory_hg_miniResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllHistory_hg_miniResponse GetAllHistory_hg_mini(GetAllHistory_hg_miniRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllHistory_zjdlzm", ReplyAction="http://tempuri.org/IService/GetAllHistory_zjdlzmResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllHistory_zjdlzmResponse GetAllHistory_zjdlzm(GetAllHistory_zjdlzmRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllHistory_wg", ReplyAction="http://tempuri.org/IService/GetAllHistory_wgResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllHistory_wgResponse GetAllHistory_wg(GetAllHistory_wgRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllHis_inv_correct", ReplyAction="http://tempuri.org/IService/GetAllHis_inv_correctResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllHis_inv_correctResponse GetAllHis_inv_correct(GetAllHis_inv_correctRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllHis_inv_correct_mini", ReplyAction="http://tempuri.org/IService/GetAllHis_inv_correct_miniResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllHis_inv_correct_miniResponse GetAllHis_inv_correct_mini(GetAllHis_inv_correct_miniRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetAllCpcode_zj_tsgz", ReplyAction="http://tempuri.org/IService/GetAllCpcode_zj_tsgzResponse")]
        [XmlSerializerFormatAttribute()]
        GetAllCpcode_zj_tsgzResponse GetAllCpcode_zj_tsgz(GetAllCpcode_zj_tsgzRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetHistoryDate", ReplyAction="http://tempuri.org/IService/GetHistoryDateResponse")]
        [XmlSerializerFormatAttribute()]
        GetHistoryDateResponse GetHistoryDate(GetHistoryDateRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetSBCount", ReplyAction="http://tempuri.org/IService/GetSBCountResponse")]
        [XmlSerializerFormatAttribute()]
        GetSBCountResponse GetSBCount(GetSBCountRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetSBCountOfYear", ReplyAction="http://tempuri.org/IService/GetSBCountOfYearResponse")]
        [XmlSerializerFormatAttribute()]
        GetSBCountOfYearResponse GetSBCountOfYear(GetSBCountOfYearRequest request);
        
        [OperationContractAttribute(Action="http://tempuri.org/IService/GetSBDate", ReplyAction="http://tempuri.org/IService/GetSBDateResponse")]
        [XmlSerializerFormatAttribute()]
        GetSBDateResponse GetSBDate(GetSBDateRequest request);
    }
}
