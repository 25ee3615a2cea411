#pragma warning disable 1591

namespace Belsadex.Service {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ServiceClient : System.ServiceModel.ClientBase<Belsadex.Service.IService>, Belsadex.Service.IService {
        
        public ServiceClient() {
        }
        
        public ServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelTssb_scResponse Belsadex.Service.IService.DelTssb_sc(Belsadex.Service.DelTssb_scRequest request) {
            return base.Channel.DelTssb_sc(request);
        }
        
        public void DelTssb_sc(string cpcode, string hwck_ID) {
            Belsadex.Service.DelTssb_scRequest inValue = new Belsadex.Service.DelTssb_scRequest();
            inValue.cpcode = cpcode;
            inValue.hwck_ID = hwck_ID;
            Belsadex.Service.DelTssb_scResponse retVal = ((Belsadex.Service.IService)(this)).DelTssb_sc(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveTssbFlag_scResponse Belsadex.Service.IService.SaveTssbFlag_sc(Belsadex.Service.SaveTssbFlag_scRequest request) {
            return base.Channel.SaveTssbFlag_sc(request);
        }
        
        public void SaveTssbFlag_sc(System.Data.DataTable table) {
            Belsadex.Service.SaveTssbFlag_scRequest inValue = new Belsadex.Service.SaveTssbFlag_scRequest();
            inValue.table = table;
            Belsadex.Service.SaveTssbFlag_scResponse retVal = ((Belsadex.Service.IService)(this)).SaveTssbFlag_sc(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelTssbFlag_scResponse Belsadex.Service.IService.DelTssbFlag_sc(Belsadex.Service.DelTssbFlag_scRequest request) {
            return base.Channel.DelTssbFlag_sc(request);
        }
        
        public void DelTssbFlag_sc(System.Data.DataTable table) {
            Belsadex.Service.DelTssbFlag_scRequest inValue = new Belsadex.Service.DelTssbFlag_scRequest();
            inValue.table = table;
            Belsadex.Service.DelTssbFlag_scResponse retVal = ((Belsadex.Service.IService)(this)).DelTssbFlag_sc(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.Wx_GetUserResponse Belsadex.Service.IService.Wx_GetUser(Belsadex.Service.Wx_GetUserRequest request) {
            return base.Channel.Wx_GetUser(request);
        }
        
        public System.Data.DataTable Wx_GetUser(string openID) {
            Belsadex.Service.Wx_GetUserRequest inValue = new Belsadex.Service.Wx_GetUserRequest();
            inValue.openID = openID;
            Belsadex.Service.Wx_GetUserResponse retVal = ((Belsadex.Service.IService)(this)).Wx_GetUser(inValue);
            return retVal.Wx_GetUserResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.Wx_GetAllUserResponse Belsadex.Service.IService.Wx_GetAllUser(Belsadex.Service.Wx_GetAllUserRequest request) {
            return base.Channel.Wx_GetAllUser(request);
        }
        
        public System.Data.DataTable Wx_GetAllUser(string filterSql) {
            Belsadex.Service.Wx_GetAllUserRequest inValue = new Belsadex.Service.Wx_GetAllUserRequest();
            inValue.filterSql = filterSql;
            Belsadex.Service.Wx_GetAllUserResponse retVal = ((Belsadex.Service.IService)(this)).Wx_GetAllUser(inValue);
            return retVal.Wx_GetAllUserResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.Wx_AddUserResponse Belsadex.Service.IService.Wx_AddUser(Belsadex.Service.Wx_AddUserRequest request) {
            return base.Channel.Wx_AddUser(request);
        }
        
        public void Wx_AddUser(string openID) {
            Belsadex.Service.Wx_AddUserRequest inValue = new Belsadex.Service.Wx_AddUserRequest();
            inValue.openID = openID;
            Belsadex.Service.Wx_AddUserResponse retVal = ((Belsadex.Service.IService)(this)).Wx_AddUser(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.Wx_DelUserResponse Belsadex.Service.IService.Wx_DelUser(Belsadex.Service.Wx_DelUserRequest request) {
            return base.Channel.Wx_DelUser(request);
        }
        
        public void Wx_DelUser(string openID) {
            Belsadex.Service.Wx_DelUserRequest inValue = new Belsadex.Service.Wx_DelUserRequest();
            inValue.openID = openID;
            Belsadex.Service.Wx_DelUserResponse retVal = ((Belsadex.Service.IService)(this)).Wx_DelUser(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.Wx_GetUserStatusResponse Belsadex.Service.IService.Wx_GetUserStatus(Belsadex.Service.Wx_GetUserStatusRequest request) {
            return base.Channel.Wx_GetUserStatus(request);
        }
        
        public string Wx_GetUserStatus(string openID) {
            Belsadex.Service.Wx_GetUserStatusRequest inValue = new Belsadex.Service.Wx_GetUserStatusRequest();
            inValue.openID = openID;
            Belsadex.Service.Wx_GetUserStatusResponse retVal = ((Belsadex.Service.IService)(this)).Wx_GetUserStatus(inValue);
            return retVal.Wx_GetUserStatusResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.Wx_SaveUserStatusResponse Belsadex.Service.IService.Wx_SaveUserStatus(Belsadex.Service.Wx_SaveUserStatusRequest request) {
            return base.Channel.Wx_SaveUserStatus(request);
        }
        
        public void Wx_SaveUserStatus(string openID, string status) {
            Belsadex.Service.Wx_SaveUserStatusRequest inValue = new Belsadex.Service.Wx_SaveUserStatusRequest();
            inValue.openID = openID;
            inValue.status = status;
            Belsadex.Service.Wx_SaveUserStatusResponse retVal = ((Belsadex.Service.IService)(this)).Wx_SaveUserStatus(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.Wx_BindCpcodeResponse Belsadex.Service.IService.Wx_BindCpcode(Belsadex.Service.Wx_BindCpcodeRequest request) {
            return base.Channel.Wx_BindCpcode(request);
        }
        
        public void Wx_BindCpcode(string openID, string cpcode) {
            Belsadex.Service.Wx_BindCpcodeRequest inValue = new Belsadex.Service.Wx_BindCpcodeRequest();
            inValue.openID = openID;
            inValue.cpcode = cpcode;
            Belsadex.Service.Wx_BindCpcodeResponse retVal = ((Belsadex.Service.IService)(this)).Wx_BindCpcode(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.Wx_GetBindCpcodeResponse Belsadex.Service.IService.Wx_GetBindCpcode(Belsadex.Service.Wx_GetBindCpcodeRequest request) {
            return base.Channel.Wx_GetBindCpcode(request);
        }
        
        public string Wx_GetBindCpcode(string openID) {
            Belsadex.Service.Wx_GetBindCpcodeRequest inValue = new Belsadex.Service.Wx_GetBindCpcodeRequest();
            inValue.openID = openID;
            Belsadex.Service.Wx_GetBindCpcodeResponse retVal = ((Belsadex.Service.IService)(this)).Wx_GetBindCpcode(inValue);
            return retVal.Wx_GetBindCpcodeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.Wx_SaveBgdResponse Belsadex.Service.IService.Wx_SaveBgd(Belsadex.Service.Wx_SaveBgdRequest request) {
            return base.Channel.Wx_SaveBgd(request);
        }
        
        public void Wx_SaveBgd(string cpcode, string dzxx_no) {
            Belsadex.Service.Wx_SaveBgdRequest inValue = new Belsadex.Service.Wx_SaveBgdRequest();
            inValue.cpcode = cpcode;
            inValue.dzxx_no = dzxx_no;
            Belsadex.Service.Wx_SaveBgdResponse retVal = ((Belsadex.Service.IService)(this)).Wx_SaveBgd(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.Wx_SaveZyfpResponse Belsadex.Service.IService.Wx_SaveZyfp(Belsadex.Service.Wx_SaveZyfpRequest request) {
            return base.Channel.Wx_SaveZyfp(request);
        }
        
        public void Wx_SaveZyfp(string cpcode, string dzxx_no) {
            Belsadex.Service.Wx_SaveZyfpRequest inValue = new Belsadex.Service.Wx_SaveZyfpRequest();
            inValue.cpcode = cpcode;
            inValue.dzxx_no = dzxx_no;
            Belsadex.Service.Wx_SaveZyfpResponse retVal = ((Belsadex.Service.IService)(this)).Wx_SaveZyfp(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.Wx_GetCmcodeResponse Belsadex.Service.IService.Wx_GetCmcode(Belsadex.Service.Wx_GetCmcodeRequest request) {
            return base.Channel.Wx_GetCmcode(request);
        }
        
        public string Wx_GetCmcode(string cmcode) {
            Belsadex.Service.Wx_GetCmcodeRequest inValue = new Belsadex.Service.Wx_GetCmcodeRequest();
            inValue.cmcode = cmcode;
            Belsadex.Service.Wx_GetCmcodeResponse retVal = ((Belsadex.Service.IService)(this)).Wx_GetCmcode(inValue);
            return retVal.Wx_GetCmcodeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.Wx_GetShjdResponse Belsadex.Service.IService.Wx_GetShjd(Belsadex.Service.Wx_GetShjdRequest request) {
            return base.Channel.Wx_GetShjd(request);
        }
        
        public string Wx_GetShjd(string cpcode, string sb_ympc) {
            Belsadex.Service.Wx_GetShjdRequest inValue = new Belsadex.Service.Wx_GetShjdRequest();
            inValue.cpcode = cpcode;
            inValue.sb_ympc = sb_ympc;
            Belsadex.Service.Wx_GetShjdResponse retVal = ((Belsadex.Service.IService)(this)).Wx_GetShjd(inValue);
            return retVal.Wx_GetShjdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.Wx_GetTshdResponse Belsadex.Service.IService.Wx_GetTshd(Belsadex.Service.Wx_GetTshdRequest request) {
            return base.Channel.Wx_GetTshd(request);
        }
        
        public string Wx_GetTshd(string cpcode, string ghfns_no) {
            Belsadex.Service.Wx_GetTshdRequest inValue = new Belsadex.Service.Wx_GetTshdRequest();
            inValue.cpcode = cpcode;
            inValue.ghfns_no = ghfns_no;
            Belsadex.Service.Wx_GetTshdResponse retVal = ((Belsadex.Service.IService)(this)).Wx_GetTshd(inValue);
            return retVal.Wx_GetTshdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.Wx_GetTsmxResponse Belsadex.Service.IService.Wx_GetTsmx(Belsadex.Service.Wx_GetTsmxRequest request) {
            return base.Channel.Wx_GetTsmx(request);
        }
        
        public string Wx_GetTsmx(string cpcode, string sb_ym) {
            Belsadex.Service.Wx_GetTsmxRequest inValue = new Belsadex.Service.Wx_GetTsmxRequest();
            inValue.cpcode = cpcode;
            inValue.sb_ym = sb_ym;
            Belsadex.Service.Wx_GetTsmxResponse retVal = ((Belsadex.Service.IService)(this)).Wx_GetTsmx(inValue);
            return retVal.Wx_GetTsmxResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.Wx_GetAllMessageResponse Belsadex.Service.IService.Wx_GetAllMessage(Belsadex.Service.Wx_GetAllMessageRequest request) {
            return base.Channel.Wx_GetAllMessage(request);
        }
        
        public System.Data.DataTable Wx_GetAllMessage(string filterSql) {
            Belsadex.Service.Wx_GetAllMessageRequest inValue = new Belsadex.Service.Wx_GetAllMessageRequest();
            inValue.filterSql = filterSql;
            Belsadex.Service.Wx_GetAllMessageResponse retVal = ((Belsadex.Service.IService)(this)).Wx_GetAllMessage(inValue);
            return retVal.Wx_GetAllMessageResult;
        }
        
        public void Wx_UpdateMessageStatus(int msgId) {
            base.Channel.Wx_UpdateMessageStatus(msgId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.WxApp_AddUserResponse Belsadex.Service.IService.WxApp_AddUser(Belsadex.Service.WxApp_AddUserRequest request) {
            return base.Channel.WxApp_AddUser(request);
        }
        
        public string WxApp_AddUser(string wxcode, string iv, string encryptedData) {
            Belsadex.Service.WxApp_AddUserRequest inValue = new Belsadex.Service.WxApp_AddUserRequest();
            inValue.wxcode = wxcode;
            inValue.iv = iv;
            inValue.encryptedData = encryptedData;
            Belsadex.Service.WxApp_AddUserResponse retVal = ((Belsadex.Service.IService)(this)).WxApp_AddUser(inValue);
            return retVal.WxApp_AddUserResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.WxApp_GetCmcodeResponse Belsadex.Service.IService.WxApp_GetCmcode(Belsadex.Service.WxApp_GetCmcodeRequest request) {
            return base.Channel.WxApp_GetCmcode(request);
        }
        
        public System.Data.DataTable WxApp_GetCmcode(string cmcode) {
            Belsadex.Service.WxApp_GetCmcodeRequest inValue = new Belsadex.Service.WxApp_GetCmcodeRequest();
            inValue.cmcode = cmcode;
            Belsadex.Service.WxApp_GetCmcodeResponse retVal = ((Belsadex.Service.IService)(this)).WxApp_GetCmcode(inValue);
            return retVal.WxApp_GetCmcodeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.WxApp_SaveScanCodeResponse Belsadex.Service.IService.WxApp_SaveScanCode(Belsadex.Service.WxApp_SaveScanCodeRequest request) {
            return base.Channel.WxApp_SaveScanCode(request);
        }
        
        public void WxApp_SaveScanCode(string cpcode, string code) {
            Belsadex.Service.WxApp_SaveScanCodeRequest inValue = new Belsadex.Service.WxApp_SaveScanCodeRequest();
            inValue.cpcode = cpcode;
            inValue.code = code;
            Belsadex.Service.WxApp_SaveScanCodeResponse retVal = ((Belsadex.Service.IService)(this)).WxApp_SaveScanCode(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.WxApp_GetScanCodeResponse Belsadex.Service.IService.WxApp_GetScanCode(Belsadex.Service.WxApp_GetScanCodeRequest request) {
            return base.Channel.WxApp_GetScanCode(request);
        }
        
        public string WxApp_GetScanCode(string cpcode) {
            Belsadex.Service.WxApp_GetScanCodeRequest inValue = new Belsadex.Service.WxApp_GetScanCodeRequest();
            inValue.cpcode = cpcode;
            Belsadex.Service.WxApp_GetScanCodeResponse retVal = ((Belsadex.Service.IService)(this)).WxApp_GetScanCode(inValue);
            return retVal.WxApp_GetScanCodeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.WxApp_SaveDocumentMatchResponse Belsadex.Service.IService.WxApp_SaveDocumentMatch(Belsadex.Service.WxApp_SaveDocumentMatchRequest request) {
            return base.Channel.WxApp_SaveDocumentMatch(request);
        }
        
        public void WxApp_SaveDocumentMatch(System.Data.DataTable table) {
            Belsadex.Service.WxApp_SaveDocumentMatchRequest inValue = new Belsadex.Service.WxApp_SaveDocumentMatchRequest();
            inValue.table = table;
            Belsadex.Service.WxApp_SaveDocumentMatchResponse retVal = ((Belsadex.Service.IService)(this)).WxApp_SaveDocumentMatch(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.WxApp_GetDocumentMatchResponse Belsadex.Service.IService.WxApp_GetDocumentMatch(Belsadex.Service.WxApp_GetDocumentMatchRequest request) {
            return base.Channel.WxApp_GetDocumentMatch(request);
        }
        
        public System.Data.DataTable WxApp_GetDocumentMatch(string cpcode, string bgd_no) {
            Belsadex.Service.WxApp_GetDocumentMatchRequest inValue = new Belsadex.Service.WxApp_GetDocumentMatchRequest();
            inValue.cpcode = cpcode;
            inValue.bgd_no = bgd_no;
            Belsadex.Service.WxApp_GetDocumentMatchResponse retVal = ((Belsadex.Service.IService)(this)).WxApp_GetDocumentMatch(inValue);
            return retVal.WxApp_GetDocumentMatchResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.WxApp_DelDocumentMatchResponse Belsadex.Service.IService.WxApp_DelDocumentMatch(Belsadex.Service.WxApp_DelDocumentMatchRequest request) {
            return base.Channel.WxApp_DelDocumentMatch(request);
        }
        
        public void WxApp_DelDocumentMatch(string cpcode, string bgd_no) {
            Belsadex.Service.WxApp_DelDocumentMatchRequest inValue = new Belsadex.Service.WxApp_DelDocumentMatchRequest();
            inValue.cpcode = cpcode;
            inValue.bgd_no = bgd_no;
            Belsadex.Service.WxApp_DelDocumentMatchResponse retVal = ((Belsadex.Service.IService)(this)).WxApp_DelDocumentMatch(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.WxApp_SaveZyfpCAResponse Belsadex.Service.IService.WxApp_SaveZyfpCA(Belsadex.Service.WxApp_SaveZyfpCARequest request) {
            return base.Channel.WxApp_SaveZyfpCA(request);
        }
        
        public void WxApp_SaveZyfpCA(string cpcode, string ewmcode, int type) {
            Belsadex.Service.WxApp_SaveZyfpCARequest inValue = new Belsadex.Service.WxApp_SaveZyfpCARequest();
            inValue.cpcode = cpcode;
            inValue.ewmcode = ewmcode;
            inValue.type = type;
            Belsadex.Service.WxApp_SaveZyfpCAResponse retVal = ((Belsadex.Service.IService)(this)).WxApp_SaveZyfpCA(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.WxApp_SaveTrainResponse Belsadex.Service.IService.WxApp_SaveTrain(Belsadex.Service.WxApp_SaveTrainRequest request) {
            return base.Channel.WxApp_SaveTrain(request);
        }
        
        public void WxApp_SaveTrain(string cpcode, string cpname, int qylx, string lxr, string dhhm) {
            Belsadex.Service.WxApp_SaveTrainRequest inValue = new Belsadex.Service.WxApp_SaveTrainRequest();
            inValue.cpcode = cpcode;
            inValue.cpname = cpname;
            inValue.qylx = qylx;
            inValue.lxr = lxr;
            inValue.dhhm = dhhm;
            Belsadex.Service.WxApp_SaveTrainResponse retVal = ((Belsadex.Service.IService)(this)).WxApp_SaveTrain(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.WxApp_GetAllYjMessageResponse Belsadex.Service.IService.WxApp_GetAllYjMessage(Belsadex.Service.WxApp_GetAllYjMessageRequest request) {
            return base.Channel.WxApp_GetAllYjMessage(request);
        }
        
        public System.Data.DataTable WxApp_GetAllYjMessage(string cpcode, string filterSql) {
            Belsadex.Service.WxApp_GetAllYjMessageRequest inValue = new Belsadex.Service.WxApp_GetAllYjMessageRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.WxApp_GetAllYjMessageResponse retVal = ((Belsadex.Service.IService)(this)).WxApp_GetAllYjMessage(inValue);
            return retVal.WxApp_GetAllYjMessageResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.WxApp_GetYjMessageResponse Belsadex.Service.IService.WxApp_GetYjMessage(Belsadex.Service.WxApp_GetYjMessageRequest request) {
            return base.Channel.WxApp_GetYjMessage(request);
        }
        
        public System.Data.DataTable WxApp_GetYjMessage(int msgID) {
            Belsadex.Service.WxApp_GetYjMessageRequest inValue = new Belsadex.Service.WxApp_GetYjMessageRequest();
            inValue.msgID = msgID;
            Belsadex.Service.WxApp_GetYjMessageResponse retVal = ((Belsadex.Service.IService)(this)).WxApp_GetYjMessage(inValue);
            return retVal.WxApp_GetYjMessageResult;
        }
        
        public void WxApp_UpdateYjMessageStatus(int msgID) {
            base.Channel.WxApp_UpdateYjMessageStatus(msgID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.WxApp_GetAllLearnVideoResponse Belsadex.Service.IService.WxApp_GetAllLearnVideo(Belsadex.Service.WxApp_GetAllLearnVideoRequest request) {
            return base.Channel.WxApp_GetAllLearnVideo(request);
        }
        
        public System.Data.DataTable WxApp_GetAllLearnVideo(string filterSql) {
            Belsadex.Service.WxApp_GetAllLearnVideoRequest inValue = new Belsadex.Service.WxApp_GetAllLearnVideoRequest();
            inValue.filterSql = filterSql;
            Belsadex.Service.WxApp_GetAllLearnVideoResponse retVal = ((Belsadex.Service.IService)(this)).WxApp_GetAllLearnVideo(inValue);
            return retVal.WxApp_GetAllLearnVideoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.WxApp_GetLearnVideoResponse Belsadex.Service.IService.WxApp_GetLearnVideo(Belsadex.Service.WxApp_GetLearnVideoRequest request) {
            return base.Channel.WxApp_GetLearnVideo(request);
        }
        
        public System.Data.DataTable WxApp_GetLearnVideo(int videoID) {
            Belsadex.Service.WxApp_GetLearnVideoRequest inValue = new Belsadex.Service.WxApp_GetLearnVideoRequest();
            inValue.videoID = videoID;
            Belsadex.Service.WxApp_GetLearnVideoResponse retVal = ((Belsadex.Service.IService)(this)).WxApp_GetLearnVideo(inValue);
            return retVal.WxApp_GetLearnVideoResult;
        }
        
        public void WxApp_UpdateLearnVideoStatus(int videoID) {
            base.Channel.WxApp_UpdateLearnVideoStatus(videoID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetHxd_noResponse Belsadex.Service.IService.GetHxd_no(Belsadex.Service.GetHxd_noRequest request) {
            return base.Channel.GetHxd_no(request);
        }
        
        public string GetHxd_no(string cpcode, string bsm) {
            Belsadex.Service.GetHxd_noRequest inValue = new Belsadex.Service.GetHxd_noRequest();
            inValue.cpcode = cpcode;
            inValue.bsm = bsm;
            Belsadex.Service.GetHxd_noResponse retVal = ((Belsadex.Service.IService)(this)).GetHxd_no(inValue);
            return retVal.GetHxd_noResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetHt_noResponse Belsadex.Service.IService.GetHt_no(Belsadex.Service.GetHt_noRequest request) {
            return base.Channel.GetHt_no(request);
        }
        
        public string GetHt_no(string cpcode, string bsm) {
            Belsadex.Service.GetHt_noRequest inValue = new Belsadex.Service.GetHt_noRequest();
            inValue.cpcode = cpcode;
            inValue.bsm = bsm;
            Belsadex.Service.GetHt_noResponse retVal = ((Belsadex.Service.IService)(this)).GetHt_no(inValue);
            return retVal.GetHt_noResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetBgdMXResponse Belsadex.Service.IService.GetBgdMX(Belsadex.Service.GetBgdMXRequest request) {
            return base.Channel.GetBgdMX(request);
        }
        
        public System.Data.DataTable GetBgdMX(string cpcode, string bsm) {
            Belsadex.Service.GetBgdMXRequest inValue = new Belsadex.Service.GetBgdMXRequest();
            inValue.cpcode = cpcode;
            inValue.bsm = bsm;
            Belsadex.Service.GetBgdMXResponse retVal = ((Belsadex.Service.IService)(this)).GetBgdMX(inValue);
            return retVal.GetBgdMXResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetBgdCmcodeResponse Belsadex.Service.IService.GetBgdCmcode(Belsadex.Service.GetBgdCmcodeRequest request) {
            return base.Channel.GetBgdCmcode(request);
        }
        
        public string GetBgdCmcode(string cpcode, string bsm, string bgd_no) {
            Belsadex.Service.GetBgdCmcodeRequest inValue = new Belsadex.Service.GetBgdCmcodeRequest();
            inValue.cpcode = cpcode;
            inValue.bsm = bsm;
            inValue.bgd_no = bgd_no;
            Belsadex.Service.GetBgdCmcodeResponse retVal = ((Belsadex.Service.IService)(this)).GetBgdCmcode(inValue);
            return retVal.GetBgdCmcodeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetBgdHgdjc_noResponse Belsadex.Service.IService.GetBgdHgdjc_no(Belsadex.Service.GetBgdHgdjc_noRequest request) {
            return base.Channel.GetBgdHgdjc_no(request);
        }
        
        public string GetBgdHgdjc_no(string cpcode, string bsm, string bgd_no) {
            Belsadex.Service.GetBgdHgdjc_noRequest inValue = new Belsadex.Service.GetBgdHgdjc_noRequest();
            inValue.cpcode = cpcode;
            inValue.bsm = bsm;
            inValue.bgd_no = bgd_no;
            Belsadex.Service.GetBgdHgdjc_noResponse retVal = ((Belsadex.Service.IService)(this)).GetBgdHgdjc_no(inValue);
            return retVal.GetBgdHgdjc_noResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetBgdCmcodeListResponse Belsadex.Service.IService.GetBgdCmcodeList(Belsadex.Service.GetBgdCmcodeListRequest request) {
            return base.Channel.GetBgdCmcodeList(request);
        }
        
        public System.Data.DataTable GetBgdCmcodeList(string cpcode, string bsm, string bgd_no) {
            Belsadex.Service.GetBgdCmcodeListRequest inValue = new Belsadex.Service.GetBgdCmcodeListRequest();
            inValue.cpcode = cpcode;
            inValue.bsm = bsm;
            inValue.bgd_no = bgd_no;
            Belsadex.Service.GetBgdCmcodeListResponse retVal = ((Belsadex.Service.IService)(this)).GetBgdCmcodeList(inValue);
            return retVal.GetBgdCmcodeListResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveBgdResponse Belsadex.Service.IService.SaveBgd(Belsadex.Service.SaveBgdRequest request) {
            return base.Channel.SaveBgd(request);
        }
        
        public void SaveBgd(System.Data.DataTable table) {
            Belsadex.Service.SaveBgdRequest inValue = new Belsadex.Service.SaveBgdRequest();
            inValue.table = table;
            Belsadex.Service.SaveBgdResponse retVal = ((Belsadex.Service.IService)(this)).SaveBgd(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.UpdateBgdResponse Belsadex.Service.IService.UpdateBgd(Belsadex.Service.UpdateBgdRequest request) {
            return base.Channel.UpdateBgd(request);
        }
        
        public void UpdateBgd(System.Data.DataTable table) {
            Belsadex.Service.UpdateBgdRequest inValue = new Belsadex.Service.UpdateBgdRequest();
            inValue.table = table;
            Belsadex.Service.UpdateBgdResponse retVal = ((Belsadex.Service.IService)(this)).UpdateBgd(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelBgdResponse Belsadex.Service.IService.DelBgd(Belsadex.Service.DelBgdRequest request) {
            return base.Channel.DelBgd(request);
        }
        
        public void DelBgd(string cpcode, string bsm) {
            Belsadex.Service.DelBgdRequest inValue = new Belsadex.Service.DelBgdRequest();
            inValue.cpcode = cpcode;
            inValue.bsm = bsm;
            Belsadex.Service.DelBgdResponse retVal = ((Belsadex.Service.IService)(this)).DelBgd(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllInvoiceTitleResponse Belsadex.Service.IService.GetAllInvoiceTitle(Belsadex.Service.GetAllInvoiceTitleRequest request) {
            return base.Channel.GetAllInvoiceTitle(request);
        }
        
        public System.Data.DataTable GetAllInvoiceTitle(string cpcode, string FilterSql) {
            Belsadex.Service.GetAllInvoiceTitleRequest inValue = new Belsadex.Service.GetAllInvoiceTitleRequest();
            inValue.cpcode = cpcode;
            inValue.FilterSql = FilterSql;
            Belsadex.Service.GetAllInvoiceTitleResponse retVal = ((Belsadex.Service.IService)(this)).GetAllInvoiceTitle(inValue);
            return retVal.GetAllInvoiceTitleResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveInvoiceTitleResponse Belsadex.Service.IService.SaveInvoiceTitle(Belsadex.Service.SaveInvoiceTitleRequest request) {
            return base.Channel.SaveInvoiceTitle(request);
        }
        
        public void SaveInvoiceTitle(System.Data.DataTable table) {
            Belsadex.Service.SaveInvoiceTitleRequest inValue = new Belsadex.Service.SaveInvoiceTitleRequest();
            inValue.table = table;
            Belsadex.Service.SaveInvoiceTitleResponse retVal = ((Belsadex.Service.IService)(this)).SaveInvoiceTitle(inValue);
        }
        
        public void DelInvoiceTitle(int ID) {
            base.Channel.DelInvoiceTitle(ID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllDzfpLogResponse Belsadex.Service.IService.GetAllDzfpLog(Belsadex.Service.GetAllDzfpLogRequest request) {
            return base.Channel.GetAllDzfpLog(request);
        }
        
        public System.Data.DataTable GetAllDzfpLog(string cpcode, string FilterSql) {
            Belsadex.Service.GetAllDzfpLogRequest inValue = new Belsadex.Service.GetAllDzfpLogRequest();
            inValue.cpcode = cpcode;
            inValue.FilterSql = FilterSql;
            Belsadex.Service.GetAllDzfpLogResponse retVal = ((Belsadex.Service.IService)(this)).GetAllDzfpLog(inValue);
            return retVal.GetAllDzfpLogResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveDzfpLogResponse Belsadex.Service.IService.SaveDzfpLog(Belsadex.Service.SaveDzfpLogRequest request) {
            return base.Channel.SaveDzfpLog(request);
        }
        
        public void SaveDzfpLog(System.Data.DataTable table) {
            Belsadex.Service.SaveDzfpLogRequest inValue = new Belsadex.Service.SaveDzfpLogRequest();
            inValue.table = table;
            Belsadex.Service.SaveDzfpLogResponse retVal = ((Belsadex.Service.IService)(this)).SaveDzfpLog(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.UpdateDzfpLogResponse Belsadex.Service.IService.UpdateDzfpLog(Belsadex.Service.UpdateDzfpLogRequest request) {
            return base.Channel.UpdateDzfpLog(request);
        }
        
        public void UpdateDzfpLog(System.Data.DataTable table) {
            Belsadex.Service.UpdateDzfpLogRequest inValue = new Belsadex.Service.UpdateDzfpLogRequest();
            inValue.table = table;
            Belsadex.Service.UpdateDzfpLogResponse retVal = ((Belsadex.Service.IService)(this)).UpdateDzfpLog(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelDzfpLogResponse Belsadex.Service.IService.DelDzfpLog(Belsadex.Service.DelDzfpLogRequest request) {
            return base.Channel.DelDzfpLog(request);
        }
        
        public void DelDzfpLog(string cpcode, int log_ID) {
            Belsadex.Service.DelDzfpLogRequest inValue = new Belsadex.Service.DelDzfpLogRequest();
            inValue.cpcode = cpcode;
            inValue.log_ID = log_ID;
            Belsadex.Service.DelDzfpLogResponse retVal = ((Belsadex.Service.IService)(this)).DelDzfpLog(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllCkfpResponse Belsadex.Service.IService.GetAllCkfp(Belsadex.Service.GetAllCkfpRequest request) {
            return base.Channel.GetAllCkfp(request);
        }
        
        public System.Data.DataTable GetAllCkfp(string cpcode, string FilterSql) {
            Belsadex.Service.GetAllCkfpRequest inValue = new Belsadex.Service.GetAllCkfpRequest();
            inValue.cpcode = cpcode;
            inValue.FilterSql = FilterSql;
            Belsadex.Service.GetAllCkfpResponse retVal = ((Belsadex.Service.IService)(this)).GetAllCkfp(inValue);
            return retVal.GetAllCkfpResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllCkfpClientResponse Belsadex.Service.IService.GetAllCkfpClient(Belsadex.Service.GetAllCkfpClientRequest request) {
            return base.Channel.GetAllCkfpClient(request);
        }
        
        public System.Data.DataTable GetAllCkfpClient(string cpcode, string FilterSql) {
            Belsadex.Service.GetAllCkfpClientRequest inValue = new Belsadex.Service.GetAllCkfpClientRequest();
            inValue.cpcode = cpcode;
            inValue.FilterSql = FilterSql;
            Belsadex.Service.GetAllCkfpClientResponse retVal = ((Belsadex.Service.IService)(this)).GetAllCkfpClient(inValue);
            return retVal.GetAllCkfpClientResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetCkfpResponse Belsadex.Service.IService.GetCkfp(Belsadex.Service.GetCkfpRequest request) {
            return base.Channel.GetCkfp(request);
        }
        
        public System.Data.DataTable GetCkfp(string cpcode, string ckfp_ID) {
            Belsadex.Service.GetCkfpRequest inValue = new Belsadex.Service.GetCkfpRequest();
            inValue.cpcode = cpcode;
            inValue.ckfp_ID = ckfp_ID;
            Belsadex.Service.GetCkfpResponse retVal = ((Belsadex.Service.IService)(this)).GetCkfp(inValue);
            return retVal.GetCkfpResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetCkfpDataResponse Belsadex.Service.IService.GetCkfpData(Belsadex.Service.GetCkfpDataRequest request) {
            return base.Channel.GetCkfpData(request);
        }
        
        public System.Data.DataTable GetCkfpData(string cpcode, string ckfp_ID) {
            Belsadex.Service.GetCkfpDataRequest inValue = new Belsadex.Service.GetCkfpDataRequest();
            inValue.cpcode = cpcode;
            inValue.ckfp_ID = ckfp_ID;
            Belsadex.Service.GetCkfpDataResponse retVal = ((Belsadex.Service.IService)(this)).GetCkfpData(inValue);
            return retVal.GetCkfpDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetCkfp_sc_cdResponse Belsadex.Service.IService.GetCkfp_sc_cd(Belsadex.Service.GetCkfp_sc_cdRequest request) {
            return base.Channel.GetCkfp_sc_cd(request);
        }
        
        public System.Data.DataTable GetCkfp_sc_cd(string cpcode, string ckfp_ID) {
            Belsadex.Service.GetCkfp_sc_cdRequest inValue = new Belsadex.Service.GetCkfp_sc_cdRequest();
            inValue.cpcode = cpcode;
            inValue.ckfp_ID = ckfp_ID;
            Belsadex.Service.GetCkfp_sc_cdResponse retVal = ((Belsadex.Service.IService)(this)).GetCkfp_sc_cd(inValue);
            return retVal.GetCkfp_sc_cdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelCkfpResponse Belsadex.Service.IService.DelCkfp(Belsadex.Service.DelCkfpRequest request) {
            return base.Channel.DelCkfp(request);
        }
        
        public void DelCkfp(string cpcode, string ckfp_ID) {
            Belsadex.Service.DelCkfpRequest inValue = new Belsadex.Service.DelCkfpRequest();
            inValue.cpcode = cpcode;
            inValue.ckfp_ID = ckfp_ID;
            Belsadex.Service.DelCkfpResponse retVal = ((Belsadex.Service.IService)(this)).DelCkfp(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveCkfpFlagResponse Belsadex.Service.IService.SaveCkfpFlag(Belsadex.Service.SaveCkfpFlagRequest request) {
            return base.Channel.SaveCkfpFlag(request);
        }
        
        public void SaveCkfpFlag(System.Data.DataTable table) {
            Belsadex.Service.SaveCkfpFlagRequest inValue = new Belsadex.Service.SaveCkfpFlagRequest();
            inValue.table = table;
            Belsadex.Service.SaveCkfpFlagResponse retVal = ((Belsadex.Service.IService)(this)).SaveCkfpFlag(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelCkfpFlagResponse Belsadex.Service.IService.DelCkfpFlag(Belsadex.Service.DelCkfpFlagRequest request) {
            return base.Channel.DelCkfpFlag(request);
        }
        
        public void DelCkfpFlag(System.Data.DataTable table) {
            Belsadex.Service.DelCkfpFlagRequest inValue = new Belsadex.Service.DelCkfpFlagRequest();
            inValue.table = table;
            Belsadex.Service.DelCkfpFlagResponse retVal = ((Belsadex.Service.IService)(this)).DelCkfpFlag(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllTssbResponse Belsadex.Service.IService.GetAllTssb(Belsadex.Service.GetAllTssbRequest request) {
            return base.Channel.GetAllTssb(request);
        }
        
        public System.Data.DataTable GetAllTssb(string cpcode, string FilterSql) {
            Belsadex.Service.GetAllTssbRequest inValue = new Belsadex.Service.GetAllTssbRequest();
            inValue.cpcode = cpcode;
            inValue.FilterSql = FilterSql;
            Belsadex.Service.GetAllTssbResponse retVal = ((Belsadex.Service.IService)(this)).GetAllTssb(inValue);
            return retVal.GetAllTssbResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetTssbResponse Belsadex.Service.IService.GetTssb(Belsadex.Service.GetTssbRequest request) {
            return base.Channel.GetTssb(request);
        }
        
        public System.Data.DataSet GetTssb(string cpcode, string bsm) {
            Belsadex.Service.GetTssbRequest inValue = new Belsadex.Service.GetTssbRequest();
            inValue.cpcode = cpcode;
            inValue.bsm = bsm;
            Belsadex.Service.GetTssbResponse retVal = ((Belsadex.Service.IService)(this)).GetTssb(inValue);
            return retVal.GetTssbResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetTssb_cdResponse Belsadex.Service.IService.GetTssb_cd(Belsadex.Service.GetTssb_cdRequest request) {
            return base.Channel.GetTssb_cd(request);
        }
        
        public System.Data.DataTable GetTssb_cd(string cpcode, string bsm) {
            Belsadex.Service.GetTssb_cdRequest inValue = new Belsadex.Service.GetTssb_cdRequest();
            inValue.cpcode = cpcode;
            inValue.bsm = bsm;
            Belsadex.Service.GetTssb_cdResponse retVal = ((Belsadex.Service.IService)(this)).GetTssb_cd(inValue);
            return retVal.GetTssb_cdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetTsjhb_cdResponse Belsadex.Service.IService.GetTsjhb_cd(Belsadex.Service.GetTsjhb_cdRequest request) {
            return base.Channel.GetTsjhb_cd(request);
        }
        
        public System.Data.DataTable GetTsjhb_cd(string cpcode, string bsm) {
            Belsadex.Service.GetTsjhb_cdRequest inValue = new Belsadex.Service.GetTsjhb_cdRequest();
            inValue.cpcode = cpcode;
            inValue.bsm = bsm;
            Belsadex.Service.GetTsjhb_cdResponse retVal = ((Belsadex.Service.IService)(this)).GetTsjhb_cd(inValue);
            return retVal.GetTsjhb_cdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetTsjhb_cd_TSCDResponse Belsadex.Service.IService.GetTsjhb_cd_TSCD(Belsadex.Service.GetTsjhb_cd_TSCDRequest request) {
            return base.Channel.GetTsjhb_cd_TSCD(request);
        }
        
        public System.Data.DataTable GetTsjhb_cd_TSCD(string cpcode, string bsm) {
            Belsadex.Service.GetTsjhb_cd_TSCDRequest inValue = new Belsadex.Service.GetTsjhb_cd_TSCDRequest();
            inValue.cpcode = cpcode;
            inValue.bsm = bsm;
            Belsadex.Service.GetTsjhb_cd_TSCDResponse retVal = ((Belsadex.Service.IService)(this)).GetTsjhb_cd_TSCD(inValue);
            return retVal.GetTsjhb_cd_TSCDResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelTssbResponse Belsadex.Service.IService.DelTssb(Belsadex.Service.DelTssbRequest request) {
            return base.Channel.DelTssb(request);
        }
        
        public void DelTssb(string cpcode, string bsm) {
            Belsadex.Service.DelTssbRequest inValue = new Belsadex.Service.DelTssbRequest();
            inValue.cpcode = cpcode;
            inValue.bsm = bsm;
            Belsadex.Service.DelTssbResponse retVal = ((Belsadex.Service.IService)(this)).DelTssb(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveTssbFlagResponse Belsadex.Service.IService.SaveTssbFlag(Belsadex.Service.SaveTssbFlagRequest request) {
            return base.Channel.SaveTssbFlag(request);
        }
        
        public void SaveTssbFlag(System.Data.DataTable table) {
            Belsadex.Service.SaveTssbFlagRequest inValue = new Belsadex.Service.SaveTssbFlagRequest();
            inValue.table = table;
            Belsadex.Service.SaveTssbFlagResponse retVal = ((Belsadex.Service.IService)(this)).SaveTssbFlag(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelTssbFlagResponse Belsadex.Service.IService.DelTssbFlag(Belsadex.Service.DelTssbFlagRequest request) {
            return base.Channel.DelTssbFlag(request);
        }
        
        public void DelTssbFlag(System.Data.DataTable table) {
            Belsadex.Service.DelTssbFlagRequest inValue = new Belsadex.Service.DelTssbFlagRequest();
            inValue.table = table;
            Belsadex.Service.DelTssbFlagResponse retVal = ((Belsadex.Service.IService)(this)).DelTssbFlag(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.FshydClResponse Belsadex.Service.IService.FshydCl(Belsadex.Service.FshydClRequest request) {
            return base.Channel.FshydCl(request);
        }
        
        public void FshydCl(string cpcode, string sb_ym, string sb_pc, System.Data.DataTable table) {
            Belsadex.Service.FshydClRequest inValue = new Belsadex.Service.FshydClRequest();
            inValue.cpcode = cpcode;
            inValue.sb_ym = sb_ym;
            inValue.sb_pc = sb_pc;
            inValue.table = table;
            Belsadex.Service.FshydClResponse retVal = ((Belsadex.Service.IService)(this)).FshydCl(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllTssb_scResponse Belsadex.Service.IService.GetAllTssb_sc(Belsadex.Service.GetAllTssb_scRequest request) {
            return base.Channel.GetAllTssb_sc(request);
        }
        
        public System.Data.DataTable GetAllTssb_sc(string cpcode, string FilterSql) {
            Belsadex.Service.GetAllTssb_scRequest inValue = new Belsadex.Service.GetAllTssb_scRequest();
            inValue.cpcode = cpcode;
            inValue.FilterSql = FilterSql;
            Belsadex.Service.GetAllTssb_scResponse retVal = ((Belsadex.Service.IService)(this)).GetAllTssb_sc(inValue);
            return retVal.GetAllTssb_scResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetTssb_scResponse Belsadex.Service.IService.GetTssb_sc(Belsadex.Service.GetTssb_scRequest request) {
            return base.Channel.GetTssb_sc(request);
        }
        
        public System.Data.DataSet GetTssb_sc(string cpcode, string hwck_ID) {
            Belsadex.Service.GetTssb_scRequest inValue = new Belsadex.Service.GetTssb_scRequest();
            inValue.cpcode = cpcode;
            inValue.hwck_ID = hwck_ID;
            Belsadex.Service.GetTssb_scResponse retVal = ((Belsadex.Service.IService)(this)).GetTssb_sc(inValue);
            return retVal.GetTssb_scResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetTssb_sc_cdResponse Belsadex.Service.IService.GetTssb_sc_cd(Belsadex.Service.GetTssb_sc_cdRequest request) {
            return base.Channel.GetTssb_sc_cd(request);
        }
        
        public System.Data.DataSet GetTssb_sc_cd(string cpcode, string hwck_ID) {
            Belsadex.Service.GetTssb_sc_cdRequest inValue = new Belsadex.Service.GetTssb_sc_cdRequest();
            inValue.cpcode = cpcode;
            inValue.hwck_ID = hwck_ID;
            Belsadex.Service.GetTssb_sc_cdResponse retVal = ((Belsadex.Service.IService)(this)).GetTssb_sc_cd(inValue);
            return retVal.GetTssb_sc_cdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DownloadYdFileResponse Belsadex.Service.IService.DownloadYdFile(Belsadex.Service.DownloadYdFileRequest request) {
            return base.Channel.DownloadYdFile(request);
        }
        
        public System.IO.Stream DownloadYdFile(string fileName) {
            Belsadex.Service.DownloadYdFileRequest inValue = new Belsadex.Service.DownloadYdFileRequest();
            inValue.fileName = fileName;
            Belsadex.Service.DownloadYdFileResponse retVal = ((Belsadex.Service.IService)(this)).DownloadYdFile(inValue);
            return retVal.DownloadYdFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DownloadFkxxFileResponse Belsadex.Service.IService.DownloadFkxxFile(Belsadex.Service.DownloadFkxxFileRequest request) {
            return base.Channel.DownloadFkxxFile(request);
        }
        
        public System.IO.Stream DownloadFkxxFile(string fileName) {
            Belsadex.Service.DownloadFkxxFileRequest inValue = new Belsadex.Service.DownloadFkxxFileRequest();
            inValue.fileName = fileName;
            Belsadex.Service.DownloadFkxxFileResponse retVal = ((Belsadex.Service.IService)(this)).DownloadFkxxFile(inValue);
            return retVal.DownloadFkxxFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelFkxxFileResponse Belsadex.Service.IService.DelFkxxFile(Belsadex.Service.DelFkxxFileRequest request) {
            return base.Channel.DelFkxxFile(request);
        }
        
        public void DelFkxxFile(string cpcode) {
            Belsadex.Service.DelFkxxFileRequest inValue = new Belsadex.Service.DelFkxxFileRequest();
            inValue.cpcode = cpcode;
            Belsadex.Service.DelFkxxFileResponse retVal = ((Belsadex.Service.IService)(this)).DelFkxxFile(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.UploadDocumentFileResponse Belsadex.Service.IService.UploadDocumentFile(Belsadex.Service.FileUploadMessage request) {
            return base.Channel.UploadDocumentFile(request);
        }
        
        public void UploadDocumentFile(string FileName, string SavePath, System.IO.Stream FileData) {
            Belsadex.Service.FileUploadMessage inValue = new Belsadex.Service.FileUploadMessage();
            inValue.FileName = FileName;
            inValue.SavePath = SavePath;
            inValue.FileData = FileData;
            Belsadex.Service.UploadDocumentFileResponse retVal = ((Belsadex.Service.IService)(this)).UploadDocumentFile(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DownloadDocumentFileResponse Belsadex.Service.IService.DownloadDocumentFile(Belsadex.Service.DownloadDocumentFileRequest request) {
            return base.Channel.DownloadDocumentFile(request);
        }
        
        public System.IO.Stream DownloadDocumentFile(string fileName) {
            Belsadex.Service.DownloadDocumentFileRequest inValue = new Belsadex.Service.DownloadDocumentFileRequest();
            inValue.fileName = fileName;
            Belsadex.Service.DownloadDocumentFileResponse retVal = ((Belsadex.Service.IService)(this)).DownloadDocumentFile(inValue);
            return retVal.DownloadDocumentFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.ExecuteCommandResponse Belsadex.Service.IService.ExecuteCommand(Belsadex.Service.ExecuteCommandRequest request) {
            return base.Channel.ExecuteCommand(request);
        }
        
        public void ExecuteCommand(string commandText) {
            Belsadex.Service.ExecuteCommandRequest inValue = new Belsadex.Service.ExecuteCommandRequest();
            inValue.commandText = commandText;
            Belsadex.Service.ExecuteCommandResponse retVal = ((Belsadex.Service.IService)(this)).ExecuteCommand(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetTaskPlanResponse Belsadex.Service.IService.GetTaskPlan(Belsadex.Service.GetTaskPlanRequest request) {
            return base.Channel.GetTaskPlan(request);
        }
        
        public System.Data.DataTable GetTaskPlan(string cpcode, string type) {
            Belsadex.Service.GetTaskPlanRequest inValue = new Belsadex.Service.GetTaskPlanRequest();
            inValue.cpcode = cpcode;
            inValue.type = type;
            Belsadex.Service.GetTaskPlanResponse retVal = ((Belsadex.Service.IService)(this)).GetTaskPlan(inValue);
            return retVal.GetTaskPlanResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveTaskPlanResponse Belsadex.Service.IService.SaveTaskPlan(Belsadex.Service.SaveTaskPlanRequest request) {
            return base.Channel.SaveTaskPlan(request);
        }
        
        public void SaveTaskPlan(System.Data.DataTable data) {
            Belsadex.Service.SaveTaskPlanRequest inValue = new Belsadex.Service.SaveTaskPlanRequest();
            inValue.data = data;
            Belsadex.Service.SaveTaskPlanResponse retVal = ((Belsadex.Service.IService)(this)).SaveTaskPlan(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.UploadDBDataResponse Belsadex.Service.IService.UploadDBData(Belsadex.Service.UploadDBDataRequest request) {
            return base.Channel.UploadDBData(request);
        }
        
        public void UploadDBData(string tableName, System.Data.DataTable table) {
            Belsadex.Service.UploadDBDataRequest inValue = new Belsadex.Service.UploadDBDataRequest();
            inValue.tableName = tableName;
            inValue.table = table;
            Belsadex.Service.UploadDBDataResponse retVal = ((Belsadex.Service.IService)(this)).UploadDBData(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DownloadDBDataResponse Belsadex.Service.IService.DownloadDBData(Belsadex.Service.DownloadDBDataRequest request) {
            return base.Channel.DownloadDBData(request);
        }
        
        public System.Data.DataTable DownloadDBData(string cpcode, string tableName, string filterSql) {
            Belsadex.Service.DownloadDBDataRequest inValue = new Belsadex.Service.DownloadDBDataRequest();
            inValue.cpcode = cpcode;
            inValue.tableName = tableName;
            inValue.filterSql = filterSql;
            Belsadex.Service.DownloadDBDataResponse retVal = ((Belsadex.Service.IService)(this)).DownloadDBData(inValue);
            return retVal.DownloadDBDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetConfigurationResponse Belsadex.Service.IService.GetConfiguration(Belsadex.Service.GetConfigurationRequest request) {
            return base.Channel.GetConfiguration(request);
        }
        
        public System.Data.DataTable GetConfiguration(string cpcode) {
            Belsadex.Service.GetConfigurationRequest inValue = new Belsadex.Service.GetConfigurationRequest();
            inValue.cpcode = cpcode;
            Belsadex.Service.GetConfigurationResponse retVal = ((Belsadex.Service.IService)(this)).GetConfiguration(inValue);
            return retVal.GetConfigurationResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveConfigurationResponse Belsadex.Service.IService.SaveConfiguration(Belsadex.Service.SaveConfigurationRequest request) {
            return base.Channel.SaveConfiguration(request);
        }
        
        public void SaveConfiguration(string cpcode, System.Data.DataTable table) {
            Belsadex.Service.SaveConfigurationRequest inValue = new Belsadex.Service.SaveConfigurationRequest();
            inValue.cpcode = cpcode;
            inValue.table = table;
            Belsadex.Service.SaveConfigurationResponse retVal = ((Belsadex.Service.IService)(this)).SaveConfiguration(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllBiResponse Belsadex.Service.IService.GetAllBi(Belsadex.Service.GetAllBiRequest request) {
            return base.Channel.GetAllBi(request);
        }
        
        public System.Data.DataTable GetAllBi(string cpcode, string FilterSql, string sb_ym) {
            Belsadex.Service.GetAllBiRequest inValue = new Belsadex.Service.GetAllBiRequest();
            inValue.cpcode = cpcode;
            inValue.FilterSql = FilterSql;
            inValue.sb_ym = sb_ym;
            Belsadex.Service.GetAllBiResponse retVal = ((Belsadex.Service.IService)(this)).GetAllBi(inValue);
            return retVal.GetAllBiResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveBiResponse Belsadex.Service.IService.SaveBi(Belsadex.Service.SaveBiRequest request) {
            return base.Channel.SaveBi(request);
        }
        
        public void SaveBi(string cpcode, System.Data.DataTable table, string sb_ym) {
            Belsadex.Service.SaveBiRequest inValue = new Belsadex.Service.SaveBiRequest();
            inValue.cpcode = cpcode;
            inValue.table = table;
            inValue.sb_ym = sb_ym;
            Belsadex.Service.SaveBiResponse retVal = ((Belsadex.Service.IService)(this)).SaveBi(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.UpdateAllCpcodeBiResponse Belsadex.Service.IService.UpdateAllCpcodeBi(Belsadex.Service.UpdateAllCpcodeBiRequest request) {
            return base.Channel.UpdateAllCpcodeBi(request);
        }
        
        public void UpdateAllCpcodeBi(System.Data.DataTable qyxx, System.Data.DataTable table, string sb_ym) {
            Belsadex.Service.UpdateAllCpcodeBiRequest inValue = new Belsadex.Service.UpdateAllCpcodeBiRequest();
            inValue.qyxx = qyxx;
            inValue.table = table;
            inValue.sb_ym = sb_ym;
            Belsadex.Service.UpdateAllCpcodeBiResponse retVal = ((Belsadex.Service.IService)(this)).UpdateAllCpcodeBi(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GethlResponse Belsadex.Service.IService.Gethl(Belsadex.Service.GethlRequest request) {
            return base.Channel.Gethl(request);
        }
        
        public double Gethl(string cpcode, string bicode, string sb_ym) {
            Belsadex.Service.GethlRequest inValue = new Belsadex.Service.GethlRequest();
            inValue.cpcode = cpcode;
            inValue.bicode = bicode;
            inValue.sb_ym = sb_ym;
            Belsadex.Service.GethlResponse retVal = ((Belsadex.Service.IService)(this)).Gethl(inValue);
            return retVal.GethlResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllSafeHlResponse Belsadex.Service.IService.GetAllSafeHl(Belsadex.Service.GetAllSafeHlRequest request) {
            return base.Channel.GetAllSafeHl(request);
        }
        
        public System.Data.DataTable GetAllSafeHl(System.DateTime date) {
            Belsadex.Service.GetAllSafeHlRequest inValue = new Belsadex.Service.GetAllSafeHlRequest();
            inValue.date = date;
            Belsadex.Service.GetAllSafeHlResponse retVal = ((Belsadex.Service.IService)(this)).GetAllSafeHl(inValue);
            return retVal.GetAllSafeHlResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllYwlxResponse Belsadex.Service.IService.GetAllYwlx(Belsadex.Service.GetAllYwlxRequest request) {
            return base.Channel.GetAllYwlx(request);
        }
        
        public System.Data.DataTable GetAllYwlx(string FilterSql) {
            Belsadex.Service.GetAllYwlxRequest inValue = new Belsadex.Service.GetAllYwlxRequest();
            inValue.FilterSql = FilterSql;
            Belsadex.Service.GetAllYwlxResponse retVal = ((Belsadex.Service.IService)(this)).GetAllYwlx(inValue);
            return retVal.GetAllYwlxResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetYwlxNameResponse Belsadex.Service.IService.GetYwlxName(Belsadex.Service.GetYwlxNameRequest request) {
            return base.Channel.GetYwlxName(request);
        }
        
        public string GetYwlxName(string ywlxcode) {
            Belsadex.Service.GetYwlxNameRequest inValue = new Belsadex.Service.GetYwlxNameRequest();
            inValue.ywlxcode = ywlxcode;
            Belsadex.Service.GetYwlxNameResponse retVal = ((Belsadex.Service.IService)(this)).GetYwlxName(inValue);
            return retVal.GetYwlxNameResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllCmcodeResponse Belsadex.Service.IService.GetAllCmcode(Belsadex.Service.GetAllCmcodeRequest request) {
            return base.Channel.GetAllCmcode(request);
        }
        
        public System.Data.DataTable GetAllCmcode(string cpcode, string FilterSql) {
            Belsadex.Service.GetAllCmcodeRequest inValue = new Belsadex.Service.GetAllCmcodeRequest();
            inValue.cpcode = cpcode;
            inValue.FilterSql = FilterSql;
            Belsadex.Service.GetAllCmcodeResponse retVal = ((Belsadex.Service.IService)(this)).GetAllCmcode(inValue);
            return retVal.GetAllCmcodeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetCmunitResponse Belsadex.Service.IService.GetCmunit(Belsadex.Service.GetCmunitRequest request) {
            return base.Channel.GetCmunit(request);
        }
        
        public string GetCmunit(string cmcode, System.DateTime lj_date) {
            Belsadex.Service.GetCmunitRequest inValue = new Belsadex.Service.GetCmunitRequest();
            inValue.cmcode = cmcode;
            inValue.lj_date = lj_date;
            Belsadex.Service.GetCmunitResponse retVal = ((Belsadex.Service.IService)(this)).GetCmunit(inValue);
            return retVal.GetCmunitResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetCmnameResponse Belsadex.Service.IService.GetCmname(Belsadex.Service.GetCmnameRequest request) {
            return base.Channel.GetCmname(request);
        }
        
        public string GetCmname(string cmcode, System.DateTime lj_date) {
            Belsadex.Service.GetCmnameRequest inValue = new Belsadex.Service.GetCmnameRequest();
            inValue.cmcode = cmcode;
            inValue.lj_date = lj_date;
            Belsadex.Service.GetCmnameResponse retVal = ((Belsadex.Service.IService)(this)).GetCmname(inValue);
            return retVal.GetCmnameResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetCmtslResponse Belsadex.Service.IService.GetCmtsl(Belsadex.Service.GetCmtslRequest request) {
            return base.Channel.GetCmtsl(request);
        }
        
        public double GetCmtsl(string cmcode, string sz, System.DateTime lj_date) {
            Belsadex.Service.GetCmtslRequest inValue = new Belsadex.Service.GetCmtslRequest();
            inValue.cmcode = cmcode;
            inValue.sz = sz;
            inValue.lj_date = lj_date;
            Belsadex.Service.GetCmtslResponse retVal = ((Belsadex.Service.IService)(this)).GetCmtsl(inValue);
            return retVal.GetCmtslResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetCmYwlxcodeResponse Belsadex.Service.IService.GetCmYwlxcode(Belsadex.Service.GetCmYwlxcodeRequest request) {
            return base.Channel.GetCmYwlxcode(request);
        }
        
        public string GetCmYwlxcode(string cpcode, string cmcode) {
            Belsadex.Service.GetCmYwlxcodeRequest inValue = new Belsadex.Service.GetCmYwlxcodeRequest();
            inValue.cpcode = cpcode;
            inValue.cmcode = cmcode;
            Belsadex.Service.GetCmYwlxcodeResponse retVal = ((Belsadex.Service.IService)(this)).GetCmYwlxcode(inValue);
            return retVal.GetCmYwlxcodeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveCmcode_kzResponse Belsadex.Service.IService.SaveCmcode_kz(Belsadex.Service.SaveCmcode_kzRequest request) {
            return base.Channel.SaveCmcode_kz(request);
        }
        
        public void SaveCmcode_kz(string cpcode, System.Data.DataTable table) {
            Belsadex.Service.SaveCmcode_kzRequest inValue = new Belsadex.Service.SaveCmcode_kzRequest();
            inValue.cpcode = cpcode;
            inValue.table = table;
            Belsadex.Service.SaveCmcode_kzResponse retVal = ((Belsadex.Service.IService)(this)).SaveCmcode_kz(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllZyfp_shxtResponse Belsadex.Service.IService.GetAllZyfp_shxt(Belsadex.Service.GetAllZyfp_shxtRequest request) {
            return base.Channel.GetAllZyfp_shxt(request);
        }
        
        public System.Data.DataTable GetAllZyfp_shxt(string cpcode, System.DateTime sdate, System.DateTime edate) {
            Belsadex.Service.GetAllZyfp_shxtRequest inValue = new Belsadex.Service.GetAllZyfp_shxtRequest();
            inValue.cpcode = cpcode;
            inValue.sdate = sdate;
            inValue.edate = edate;
            Belsadex.Service.GetAllZyfp_shxtResponse retVal = ((Belsadex.Service.IService)(this)).GetAllZyfp_shxt(inValue);
            return retVal.GetAllZyfp_shxtResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllZyfp_fwskResponse Belsadex.Service.IService.GetAllZyfp_fwsk(Belsadex.Service.GetAllZyfp_fwskRequest request) {
            return base.Channel.GetAllZyfp_fwsk(request);
        }
        
        public System.Data.DataTable GetAllZyfp_fwsk(string cpcode, System.DateTime sdate, System.DateTime edate) {
            Belsadex.Service.GetAllZyfp_fwskRequest inValue = new Belsadex.Service.GetAllZyfp_fwskRequest();
            inValue.cpcode = cpcode;
            inValue.sdate = sdate;
            inValue.edate = edate;
            Belsadex.Service.GetAllZyfp_fwskResponse retVal = ((Belsadex.Service.IService)(this)).GetAllZyfp_fwsk(inValue);
            return retVal.GetAllZyfp_fwskResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllZyfp_dzdzResponse Belsadex.Service.IService.GetAllZyfp_dzdz(Belsadex.Service.GetAllZyfp_dzdzRequest request) {
            return base.Channel.GetAllZyfp_dzdz(request);
        }
        
        public System.Data.DataTable GetAllZyfp_dzdz(string cpcode, System.DateTime sdate, System.DateTime edate) {
            Belsadex.Service.GetAllZyfp_dzdzRequest inValue = new Belsadex.Service.GetAllZyfp_dzdzRequest();
            inValue.cpcode = cpcode;
            inValue.sdate = sdate;
            inValue.edate = edate;
            Belsadex.Service.GetAllZyfp_dzdzResponse retVal = ((Belsadex.Service.IService)(this)).GetAllZyfp_dzdz(inValue);
            return retVal.GetAllZyfp_dzdzResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllZyfpResponse Belsadex.Service.IService.GetAllZyfp(Belsadex.Service.GetAllZyfpRequest request) {
            return base.Channel.GetAllZyfp(request);
        }
        
        public System.Data.DataTable GetAllZyfp(string nsrsbh, string FilterSql) {
            Belsadex.Service.GetAllZyfpRequest inValue = new Belsadex.Service.GetAllZyfpRequest();
            inValue.nsrsbh = nsrsbh;
            inValue.FilterSql = FilterSql;
            Belsadex.Service.GetAllZyfpResponse retVal = ((Belsadex.Service.IService)(this)).GetAllZyfp(inValue);
            return retVal.GetAllZyfpResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveZyfpResponse Belsadex.Service.IService.SaveZyfp(Belsadex.Service.SaveZyfpRequest request) {
            return base.Channel.SaveZyfp(request);
        }
        
        public void SaveZyfp(System.Data.DataTable table) {
            Belsadex.Service.SaveZyfpRequest inValue = new Belsadex.Service.SaveZyfpRequest();
            inValue.table = table;
            Belsadex.Service.SaveZyfpResponse retVal = ((Belsadex.Service.IService)(this)).SaveZyfp(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelZyfpResponse Belsadex.Service.IService.DelZyfp(Belsadex.Service.DelZyfpRequest request) {
            return base.Channel.DelZyfp(request);
        }
        
        public void DelZyfp(string cpcode, string zyfp_no) {
            Belsadex.Service.DelZyfpRequest inValue = new Belsadex.Service.DelZyfpRequest();
            inValue.cpcode = cpcode;
            inValue.zyfp_no = zyfp_no;
            Belsadex.Service.DelZyfpResponse retVal = ((Belsadex.Service.IService)(this)).DelZyfp(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllZyfpDataResponse Belsadex.Service.IService.GetAllZyfpData(Belsadex.Service.GetAllZyfpDataRequest request) {
            return base.Channel.GetAllZyfpData(request);
        }
        
        public System.Data.DataTable GetAllZyfpData(string nsrsbh, string FilterSql) {
            Belsadex.Service.GetAllZyfpDataRequest inValue = new Belsadex.Service.GetAllZyfpDataRequest();
            inValue.nsrsbh = nsrsbh;
            inValue.FilterSql = FilterSql;
            Belsadex.Service.GetAllZyfpDataResponse retVal = ((Belsadex.Service.IService)(this)).GetAllZyfpData(inValue);
            return retVal.GetAllZyfpDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetZyfpDataResponse Belsadex.Service.IService.GetZyfpData(Belsadex.Service.GetZyfpDataRequest request) {
            return base.Channel.GetZyfpData(request);
        }
        
        public System.Data.DataSet GetZyfpData(string cpcode, string zyfp_no, System.DateTime kpdate) {
            Belsadex.Service.GetZyfpDataRequest inValue = new Belsadex.Service.GetZyfpDataRequest();
            inValue.cpcode = cpcode;
            inValue.zyfp_no = zyfp_no;
            inValue.kpdate = kpdate;
            Belsadex.Service.GetZyfpDataResponse retVal = ((Belsadex.Service.IService)(this)).GetZyfpData(inValue);
            return retVal.GetZyfpDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveZyfpDataResponse Belsadex.Service.IService.SaveZyfpData(Belsadex.Service.SaveZyfpDataRequest request) {
            return base.Channel.SaveZyfpData(request);
        }
        
        public void SaveZyfpData(System.Data.DataSet data) {
            Belsadex.Service.SaveZyfpDataRequest inValue = new Belsadex.Service.SaveZyfpDataRequest();
            inValue.data = data;
            Belsadex.Service.SaveZyfpDataResponse retVal = ((Belsadex.Service.IService)(this)).SaveZyfpData(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllBgdResponse Belsadex.Service.IService.GetAllBgd(Belsadex.Service.GetAllBgdRequest request) {
            return base.Channel.GetAllBgd(request);
        }
        
        public System.Data.DataTable GetAllBgd(string cpcode, string FilterSql) {
            Belsadex.Service.GetAllBgdRequest inValue = new Belsadex.Service.GetAllBgdRequest();
            inValue.cpcode = cpcode;
            inValue.FilterSql = FilterSql;
            Belsadex.Service.GetAllBgdResponse retVal = ((Belsadex.Service.IService)(this)).GetAllBgd(inValue);
            return retVal.GetAllBgdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllBgdListResponse Belsadex.Service.IService.GetAllBgdList(Belsadex.Service.GetAllBgdListRequest request) {
            return base.Channel.GetAllBgdList(request);
        }
        
        public System.Data.DataTable GetAllBgdList(string cpcode, string FilterSql) {
            Belsadex.Service.GetAllBgdListRequest inValue = new Belsadex.Service.GetAllBgdListRequest();
            inValue.cpcode = cpcode;
            inValue.FilterSql = FilterSql;
            Belsadex.Service.GetAllBgdListResponse retVal = ((Belsadex.Service.IService)(this)).GetAllBgdList(inValue);
            return retVal.GetAllBgdListResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetZssbShydResponse Belsadex.Service.IService.GetZssbShyd(Belsadex.Service.GetZssbShydRequest request) {
            return base.Channel.GetZssbShyd(request);
        }
        
        public System.Data.DataTable GetZssbShyd(string cpcode, string sb_ym, string sb_pc) {
            Belsadex.Service.GetZssbShydRequest inValue = new Belsadex.Service.GetZssbShydRequest();
            inValue.cpcode = cpcode;
            inValue.sb_ym = sb_ym;
            inValue.sb_pc = sb_pc;
            Belsadex.Service.GetZssbShydResponse retVal = ((Belsadex.Service.IService)(this)).GetZssbShyd(inValue);
            return retVal.GetZssbShydResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveZssbResponse Belsadex.Service.IService.SaveZssb(Belsadex.Service.SaveZssbRequest request) {
            return base.Channel.SaveZssb(request);
        }
        
        public void SaveZssb(string cpcode, string sb_ym, string sb_pc) {
            Belsadex.Service.SaveZssbRequest inValue = new Belsadex.Service.SaveZssbRequest();
            inValue.cpcode = cpcode;
            inValue.sb_ym = sb_ym;
            inValue.sb_pc = sb_pc;
            Belsadex.Service.SaveZssbResponse retVal = ((Belsadex.Service.IService)(this)).SaveZssb(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelZssbResponse Belsadex.Service.IService.DelZssb(Belsadex.Service.DelZssbRequest request) {
            return base.Channel.DelZssb(request);
        }
        
        public void DelZssb(string cpcode, string sb_ym, string sb_pc) {
            Belsadex.Service.DelZssbRequest inValue = new Belsadex.Service.DelZssbRequest();
            inValue.cpcode = cpcode;
            inValue.sb_ym = sb_ym;
            inValue.sb_pc = sb_pc;
            Belsadex.Service.DelZssbResponse retVal = ((Belsadex.Service.IService)(this)).DelZssb(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllSalesManResponse Belsadex.Service.IService.GetAllSalesMan(Belsadex.Service.GetAllSalesManRequest request) {
            return base.Channel.GetAllSalesMan(request);
        }
        
        public System.Data.DataTable GetAllSalesMan(string cpcode, string filterSql) {
            Belsadex.Service.GetAllSalesManRequest inValue = new Belsadex.Service.GetAllSalesManRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllSalesManResponse retVal = ((Belsadex.Service.IService)(this)).GetAllSalesMan(inValue);
            return retVal.GetAllSalesManResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveSalesManResponse Belsadex.Service.IService.SaveSalesMan(Belsadex.Service.SaveSalesManRequest request) {
            return base.Channel.SaveSalesMan(request);
        }
        
        public void SaveSalesMan(System.Data.DataTable table) {
            Belsadex.Service.SaveSalesManRequest inValue = new Belsadex.Service.SaveSalesManRequest();
            inValue.table = table;
            Belsadex.Service.SaveSalesManResponse retVal = ((Belsadex.Service.IService)(this)).SaveSalesMan(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelSalesManResponse Belsadex.Service.IService.DelSalesMan(Belsadex.Service.DelSalesManRequest request) {
            return base.Channel.DelSalesMan(request);
        }
        
        public void DelSalesMan(string uuid) {
            Belsadex.Service.DelSalesManRequest inValue = new Belsadex.Service.DelSalesManRequest();
            inValue.uuid = uuid;
            Belsadex.Service.DelSalesManResponse retVal = ((Belsadex.Service.IService)(this)).DelSalesMan(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.QuitSalesManResponse Belsadex.Service.IService.QuitSalesMan(Belsadex.Service.QuitSalesManRequest request) {
            return base.Channel.QuitSalesMan(request);
        }
        
        public void QuitSalesMan(string uuid) {
            Belsadex.Service.QuitSalesManRequest inValue = new Belsadex.Service.QuitSalesManRequest();
            inValue.uuid = uuid;
            Belsadex.Service.QuitSalesManResponse retVal = ((Belsadex.Service.IService)(this)).QuitSalesMan(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllUserResponse Belsadex.Service.IService.GetAllUser(Belsadex.Service.GetAllUserRequest request) {
            return base.Channel.GetAllUser(request);
        }
        
        public System.Data.DataTable GetAllUser(string filterSql) {
            Belsadex.Service.GetAllUserRequest inValue = new Belsadex.Service.GetAllUserRequest();
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllUserResponse retVal = ((Belsadex.Service.IService)(this)).GetAllUser(inValue);
            return retVal.GetAllUserResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.AddUserResponse Belsadex.Service.IService.AddUser(Belsadex.Service.AddUserRequest request) {
            return base.Channel.AddUser(request);
        }
        
        public void AddUser(Belsadex.Service.RegisterUser user) {
            Belsadex.Service.AddUserRequest inValue = new Belsadex.Service.AddUserRequest();
            inValue.user = user;
            Belsadex.Service.AddUserResponse retVal = ((Belsadex.Service.IService)(this)).AddUser(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.UpdateUserResponse Belsadex.Service.IService.UpdateUser(Belsadex.Service.UpdateUserRequest request) {
            return base.Channel.UpdateUser(request);
        }
        
        public void UpdateUser(Belsadex.Service.RegisterUser user) {
            Belsadex.Service.UpdateUserRequest inValue = new Belsadex.Service.UpdateUserRequest();
            inValue.user = user;
            Belsadex.Service.UpdateUserResponse retVal = ((Belsadex.Service.IService)(this)).UpdateUser(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelUserResponse Belsadex.Service.IService.DelUser(Belsadex.Service.DelUserRequest request) {
            return base.Channel.DelUser(request);
        }
        
        public void DelUser(string regCode) {
            Belsadex.Service.DelUserRequest inValue = new Belsadex.Service.DelUserRequest();
            inValue.regCode = regCode;
            Belsadex.Service.DelUserResponse retVal = ((Belsadex.Service.IService)(this)).DelUser(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllLogResponse Belsadex.Service.IService.GetAllLog(Belsadex.Service.GetAllLogRequest request) {
            return base.Channel.GetAllLog(request);
        }
        
        public System.Data.DataTable GetAllLog(string filterSql) {
            Belsadex.Service.GetAllLogRequest inValue = new Belsadex.Service.GetAllLogRequest();
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllLogResponse retVal = ((Belsadex.Service.IService)(this)).GetAllLog(inValue);
            return retVal.GetAllLogResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.AddFphdResponse Belsadex.Service.IService.AddFphd(Belsadex.Service.AddFphdRequest request) {
            return base.Channel.AddFphd(request);
        }
        
        public Belsadex.Service.WssbResult AddFphd(string userName, string password, System.Data.DataTable data) {
            Belsadex.Service.AddFphdRequest inValue = new Belsadex.Service.AddFphdRequest();
            inValue.userName = userName;
            inValue.password = password;
            inValue.data = data;
            Belsadex.Service.AddFphdResponse retVal = ((Belsadex.Service.IService)(this)).AddFphd(inValue);
            return retVal.AddFphdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllDocumentMatchResponse Belsadex.Service.IService.GetAllDocumentMatch(Belsadex.Service.GetAllDocumentMatchRequest request) {
            return base.Channel.GetAllDocumentMatch(request);
        }
        
        public System.Data.DataSet GetAllDocumentMatch(string cpcode, string filterSql) {
            Belsadex.Service.GetAllDocumentMatchRequest inValue = new Belsadex.Service.GetAllDocumentMatchRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllDocumentMatchResponse retVal = ((Belsadex.Service.IService)(this)).GetAllDocumentMatch(inValue);
            return retVal.GetAllDocumentMatchResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetDocumentMatchResponse Belsadex.Service.IService.GetDocumentMatch(Belsadex.Service.GetDocumentMatchRequest request) {
            return base.Channel.GetDocumentMatch(request);
        }
        
        public System.Data.DataTable GetDocumentMatch(string cpcode, string bgd_no) {
            Belsadex.Service.GetDocumentMatchRequest inValue = new Belsadex.Service.GetDocumentMatchRequest();
            inValue.cpcode = cpcode;
            inValue.bgd_no = bgd_no;
            Belsadex.Service.GetDocumentMatchResponse retVal = ((Belsadex.Service.IService)(this)).GetDocumentMatch(inValue);
            return retVal.GetDocumentMatchResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelDocumentMatchResponse Belsadex.Service.IService.DelDocumentMatch(Belsadex.Service.DelDocumentMatchRequest request) {
            return base.Channel.DelDocumentMatch(request);
        }
        
        public void DelDocumentMatch(System.Data.DataTable table) {
            Belsadex.Service.DelDocumentMatchRequest inValue = new Belsadex.Service.DelDocumentMatchRequest();
            inValue.table = table;
            Belsadex.Service.DelDocumentMatchResponse retVal = ((Belsadex.Service.IService)(this)).DelDocumentMatch(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveDocumentMatchStatusResponse Belsadex.Service.IService.SaveDocumentMatchStatus(Belsadex.Service.SaveDocumentMatchStatusRequest request) {
            return base.Channel.SaveDocumentMatchStatus(request);
        }
        
        public void SaveDocumentMatchStatus(string cpcode, string bsm, int sb_flag) {
            Belsadex.Service.SaveDocumentMatchStatusRequest inValue = new Belsadex.Service.SaveDocumentMatchStatusRequest();
            inValue.cpcode = cpcode;
            inValue.bsm = bsm;
            inValue.sb_flag = sb_flag;
            Belsadex.Service.SaveDocumentMatchStatusResponse retVal = ((Belsadex.Service.IService)(this)).SaveDocumentMatchStatus(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllDocumentResponse Belsadex.Service.IService.GetAllDocument(Belsadex.Service.GetAllDocumentRequest request) {
            return base.Channel.GetAllDocument(request);
        }
        
        public System.Data.DataTable GetAllDocument(string cpcode, string filterSql) {
            Belsadex.Service.GetAllDocumentRequest inValue = new Belsadex.Service.GetAllDocumentRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllDocumentResponse retVal = ((Belsadex.Service.IService)(this)).GetAllDocument(inValue);
            return retVal.GetAllDocumentResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveDocumentResponse Belsadex.Service.IService.SaveDocument(Belsadex.Service.SaveDocumentRequest request) {
            return base.Channel.SaveDocument(request);
        }
        
        public void SaveDocument(string cpcode, int type, string documentID, string documentName, string extName) {
            Belsadex.Service.SaveDocumentRequest inValue = new Belsadex.Service.SaveDocumentRequest();
            inValue.cpcode = cpcode;
            inValue.type = type;
            inValue.documentID = documentID;
            inValue.documentName = documentName;
            inValue.extName = extName;
            Belsadex.Service.SaveDocumentResponse retVal = ((Belsadex.Service.IService)(this)).SaveDocument(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelDocumentResponse Belsadex.Service.IService.DelDocument(Belsadex.Service.DelDocumentRequest request) {
            return base.Channel.DelDocument(request);
        }
        
        public void DelDocument(string cpcode, string documentID) {
            Belsadex.Service.DelDocumentRequest inValue = new Belsadex.Service.DelDocumentRequest();
            inValue.cpcode = cpcode;
            inValue.documentID = documentID;
            Belsadex.Service.DelDocumentResponse retVal = ((Belsadex.Service.IService)(this)).DelDocument(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SetPrintDocumentResponse Belsadex.Service.IService.SetPrintDocument(Belsadex.Service.SetPrintDocumentRequest request) {
            return base.Channel.SetPrintDocument(request);
        }
        
        public void SetPrintDocument(string cpcode, string documentID) {
            Belsadex.Service.SetPrintDocumentRequest inValue = new Belsadex.Service.SetPrintDocumentRequest();
            inValue.cpcode = cpcode;
            inValue.documentID = documentID;
            Belsadex.Service.SetPrintDocumentResponse retVal = ((Belsadex.Service.IService)(this)).SetPrintDocument(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.ResetPrintDocumentResponse Belsadex.Service.IService.ResetPrintDocument(Belsadex.Service.ResetPrintDocumentRequest request) {
            return base.Channel.ResetPrintDocument(request);
        }
        
        public void ResetPrintDocument(string cpcode, string documentID) {
            Belsadex.Service.ResetPrintDocumentRequest inValue = new Belsadex.Service.ResetPrintDocumentRequest();
            inValue.cpcode = cpcode;
            inValue.documentID = documentID;
            Belsadex.Service.ResetPrintDocumentResponse retVal = ((Belsadex.Service.IService)(this)).ResetPrintDocument(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllCloudDocumentResponse Belsadex.Service.IService.GetAllCloudDocument(Belsadex.Service.GetAllCloudDocumentRequest request)
        {
            return base.Channel.GetAllCloudDocument(request);
        }

        public System.Data.DataTable GetAllCloudDocument(string cpcode, string filterSql)
        {
            Belsadex.Service.GetAllCloudDocumentRequest inValue = new Belsadex.Service.GetAllCloudDocumentRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllCloudDocumentResponse retVal = ((Belsadex.Service.IService)(this)).GetAllCloudDocument(inValue);
            return retVal.GetAllCloudDocumentResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.UploadCloudDocumentResponse Belsadex.Service.IService.UploadCloudDocument(Belsadex.Service.CloudDocumentMessage request)
        {
            return base.Channel.UploadCloudDocument(request);
        }

        public void UploadCloudDocument(string Bsm, string ContractNo, string Cpcode, System.DateTime DocumentDate, string DocumentID, string DocumentName, Belsadex.Service.CloudDocumentType DocumentType, string FileName, long FileSize, string Nsrsbh, System.IO.Stream FileData)
        {
            Belsadex.Service.CloudDocumentMessage inValue = new Belsadex.Service.CloudDocumentMessage();
            inValue.Bsm = Bsm;
            inValue.ContractNo = ContractNo;
            inValue.Cpcode = Cpcode;
            inValue.DocumentDate = DocumentDate;
            inValue.DocumentID = DocumentID;
            inValue.DocumentName = DocumentName;
            inValue.DocumentType = DocumentType;
            inValue.FileName = FileName;
            inValue.FileSize = FileSize;
            inValue.Nsrsbh = Nsrsbh;
            inValue.FileData = FileData;
            Belsadex.Service.UploadCloudDocumentResponse retVal = ((Belsadex.Service.IService)(this)).UploadCloudDocument(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelCloudDocumentResponse Belsadex.Service.IService.DelCloudDocument(Belsadex.Service.CloudDocumentMessage request)
        {
            return base.Channel.DelCloudDocument(request);
        }

        public void DelCloudDocument(string Bsm, string ContractNo, string Cpcode, System.DateTime DocumentDate, string DocumentID, string DocumentName, Belsadex.Service.CloudDocumentType DocumentType, string FileName, long FileSize, string Nsrsbh, System.IO.Stream FileData)
        {
            Belsadex.Service.CloudDocumentMessage inValue = new Belsadex.Service.CloudDocumentMessage();
            inValue.Bsm = Bsm;
            inValue.ContractNo = ContractNo;
            inValue.Cpcode = Cpcode;
            inValue.DocumentDate = DocumentDate;
            inValue.DocumentID = DocumentID;
            inValue.DocumentName = DocumentName;
            inValue.DocumentType = DocumentType;
            inValue.FileName = FileName;
            inValue.FileSize = FileSize;
            inValue.Nsrsbh = Nsrsbh;
            inValue.FileData = FileData;
            Belsadex.Service.DelCloudDocumentResponse retVal = ((Belsadex.Service.IService)(this)).DelCloudDocument(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.CloudDocumentMessage Belsadex.Service.IService.DownloadCloudDocument(Belsadex.Service.CloudDocumentMessage request)
        {
            return base.Channel.DownloadCloudDocument(request);
        }

        public void DownloadCloudDocument(ref string Bsm, ref string ContractNo, ref string Cpcode, ref System.DateTime DocumentDate, ref string DocumentID, ref string DocumentName, ref Belsadex.Service.CloudDocumentType DocumentType, ref string FileName, ref long FileSize, ref string Nsrsbh, ref System.IO.Stream FileData)
        {
            Belsadex.Service.CloudDocumentMessage inValue = new Belsadex.Service.CloudDocumentMessage();
            inValue.Bsm = Bsm;
            inValue.ContractNo = ContractNo;
            inValue.Cpcode = Cpcode;
            inValue.DocumentDate = DocumentDate;
            inValue.DocumentID = DocumentID;
            inValue.DocumentName = DocumentName;
            inValue.DocumentType = DocumentType;
            inValue.FileName = FileName;
            inValue.FileSize = FileSize;
            inValue.Nsrsbh = Nsrsbh;
            inValue.FileData = FileData;
            Belsadex.Service.CloudDocumentMessage retVal = ((Belsadex.Service.IService)(this)).DownloadCloudDocument(inValue);
            Bsm = retVal.Bsm;
            ContractNo = retVal.ContractNo;
            Cpcode = retVal.Cpcode;
            DocumentDate = retVal.DocumentDate;
            DocumentID = retVal.DocumentID;
            DocumentName = retVal.DocumentName;
            DocumentType = retVal.DocumentType;
            FileName = retVal.FileName;
            FileSize = retVal.FileSize;
            Nsrsbh = retVal.Nsrsbh;
            FileData = retVal.FileData;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveAisinoAccessTokenResponse Belsadex.Service.IService.SaveAisinoAccessToken(Belsadex.Service.SaveAisinoAccessTokenRequest request) {
            return base.Channel.SaveAisinoAccessToken(request);
        }
        
        public void SaveAisinoAccessToken(string nsrsbh, string access_token, string refresh_token, string userId) {
            Belsadex.Service.SaveAisinoAccessTokenRequest inValue = new Belsadex.Service.SaveAisinoAccessTokenRequest();
            inValue.nsrsbh = nsrsbh;
            inValue.access_token = access_token;
            inValue.refresh_token = refresh_token;
            inValue.userId = userId;
            Belsadex.Service.SaveAisinoAccessTokenResponse retVal = ((Belsadex.Service.IService)(this)).SaveAisinoAccessToken(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAisinoAccessTokenResponse Belsadex.Service.IService.GetAisinoAccessToken(Belsadex.Service.GetAisinoAccessTokenRequest request) {
            return base.Channel.GetAisinoAccessToken(request);
        }
        
        public string GetAisinoAccessToken(string nsrsbh) {
            Belsadex.Service.GetAisinoAccessTokenRequest inValue = new Belsadex.Service.GetAisinoAccessTokenRequest();
            inValue.nsrsbh = nsrsbh;
            Belsadex.Service.GetAisinoAccessTokenResponse retVal = ((Belsadex.Service.IService)(this)).GetAisinoAccessToken(inValue);
            return retVal.GetAisinoAccessTokenResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetWebTssbAssemblyVersionResponse Belsadex.Service.IService.GetWebTssbAssemblyVersion(Belsadex.Service.GetWebTssbAssemblyVersionRequest request) {
            return base.Channel.GetWebTssbAssemblyVersion(request);
        }
        
        public string GetWebTssbAssemblyVersion(string token, string bizKey, string random, string password) {
            Belsadex.Service.GetWebTssbAssemblyVersionRequest inValue = new Belsadex.Service.GetWebTssbAssemblyVersionRequest();
            inValue.token = token;
            inValue.bizKey = bizKey;
            inValue.random = random;
            inValue.password = password;
            Belsadex.Service.GetWebTssbAssemblyVersionResponse retVal = ((Belsadex.Service.IService)(this)).GetWebTssbAssemblyVersion(inValue);
            return retVal.GetWebTssbAssemblyVersionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.UploadFileResponse Belsadex.Service.IService.UploadFile(Belsadex.Service.FileUploadMessage request) {
            return base.Channel.UploadFile(request);
        }
        
        public void UploadFile(string FileName, string SavePath, System.IO.Stream FileData) {
            Belsadex.Service.FileUploadMessage inValue = new Belsadex.Service.FileUploadMessage();
            inValue.FileName = FileName;
            inValue.SavePath = SavePath;
            inValue.FileData = FileData;
            Belsadex.Service.UploadFileResponse retVal = ((Belsadex.Service.IService)(this)).UploadFile(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DownloadFileResponse Belsadex.Service.IService.DownloadFile(Belsadex.Service.DownloadFileRequest request) {
            return base.Channel.DownloadFile(request);
        }
        
        public System.IO.Stream DownloadFile(string fileName) {
            Belsadex.Service.DownloadFileRequest inValue = new Belsadex.Service.DownloadFileRequest();
            inValue.fileName = fileName;
            Belsadex.Service.DownloadFileResponse retVal = ((Belsadex.Service.IService)(this)).DownloadFile(inValue);
            return retVal.DownloadFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.UploadCAFileResponse Belsadex.Service.IService.UploadCAFile(Belsadex.Service.FileUploadMessage request) {
            return base.Channel.UploadCAFile(request);
        }
        
        public void UploadCAFile(string FileName, string SavePath, System.IO.Stream FileData) {
            Belsadex.Service.FileUploadMessage inValue = new Belsadex.Service.FileUploadMessage();
            inValue.FileName = FileName;
            inValue.SavePath = SavePath;
            inValue.FileData = FileData;
            Belsadex.Service.UploadCAFileResponse retVal = ((Belsadex.Service.IService)(this)).UploadCAFile(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DownloadCAFileResponse Belsadex.Service.IService.DownloadCAFile(Belsadex.Service.DownloadCAFileRequest request) {
            return base.Channel.DownloadCAFile(request);
        }
        
        public System.IO.Stream DownloadCAFile(string fileName) {
            Belsadex.Service.DownloadCAFileRequest inValue = new Belsadex.Service.DownloadCAFileRequest();
            inValue.fileName = fileName;
            Belsadex.Service.DownloadCAFileResponse retVal = ((Belsadex.Service.IService)(this)).DownloadCAFile(inValue);
            return retVal.DownloadCAFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.UploadYsbFileResponse Belsadex.Service.IService.UploadYsbFile(Belsadex.Service.FileUploadMessage request) {
            return base.Channel.UploadYsbFile(request);
        }
        
        public void UploadYsbFile(string FileName, string SavePath, System.IO.Stream FileData) {
            Belsadex.Service.FileUploadMessage inValue = new Belsadex.Service.FileUploadMessage();
            inValue.FileName = FileName;
            inValue.SavePath = SavePath;
            inValue.FileData = FileData;
            Belsadex.Service.UploadYsbFileResponse retVal = ((Belsadex.Service.IService)(this)).UploadYsbFile(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.UploadYdFileResponse Belsadex.Service.IService.UploadYdFile(Belsadex.Service.FileUploadMessage request) {
            return base.Channel.UploadYdFile(request);
        }
        
        public void UploadYdFile(string FileName, string SavePath, System.IO.Stream FileData) {
            Belsadex.Service.FileUploadMessage inValue = new Belsadex.Service.FileUploadMessage();
            inValue.FileName = FileName;
            inValue.SavePath = SavePath;
            inValue.FileData = FileData;
            Belsadex.Service.UploadYdFileResponse retVal = ((Belsadex.Service.IService)(this)).UploadYdFile(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DownloadYsbFileResponse Belsadex.Service.IService.DownloadYsbFile(Belsadex.Service.DownloadYsbFileRequest request) {
            return base.Channel.DownloadYsbFile(request);
        }
        
        public System.IO.Stream DownloadYsbFile(string fileName) {
            Belsadex.Service.DownloadYsbFileRequest inValue = new Belsadex.Service.DownloadYsbFileRequest();
            inValue.fileName = fileName;
            Belsadex.Service.DownloadYsbFileResponse retVal = ((Belsadex.Service.IService)(this)).DownloadYsbFile(inValue);
            return retVal.DownloadYsbFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllBgdTzResponse Belsadex.Service.IService.GetAllBgdTz(Belsadex.Service.GetAllBgdTzRequest request) {
            return base.Channel.GetAllBgdTz(request);
        }
        
        public System.Data.DataSet GetAllBgdTz(string cpcode, string filterSql) {
            Belsadex.Service.GetAllBgdTzRequest inValue = new Belsadex.Service.GetAllBgdTzRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllBgdTzResponse retVal = ((Belsadex.Service.IService)(this)).GetAllBgdTz(inValue);
            return retVal.GetAllBgdTzResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveBgdPropertyResponse Belsadex.Service.IService.SaveBgdProperty(Belsadex.Service.SaveBgdPropertyRequest request) {
            return base.Channel.SaveBgdProperty(request);
        }
        
        public void SaveBgdProperty(System.Data.DataTable table) {
            Belsadex.Service.SaveBgdPropertyRequest inValue = new Belsadex.Service.SaveBgdPropertyRequest();
            inValue.table = table;
            Belsadex.Service.SaveBgdPropertyResponse retVal = ((Belsadex.Service.IService)(this)).SaveBgdProperty(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetBgdPropertyResponse Belsadex.Service.IService.GetBgdProperty(Belsadex.Service.GetBgdPropertyRequest request) {
            return base.Channel.GetBgdProperty(request);
        }
        
        public System.Data.DataTable GetBgdProperty(string cpcode, string bsm) {
            Belsadex.Service.GetBgdPropertyRequest inValue = new Belsadex.Service.GetBgdPropertyRequest();
            inValue.cpcode = cpcode;
            inValue.bsm = bsm;
            Belsadex.Service.GetBgdPropertyResponse retVal = ((Belsadex.Service.IService)(this)).GetBgdProperty(inValue);
            return retVal.GetBgdPropertyResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.UploadBgdTzResponse Belsadex.Service.IService.UploadBgdTz(Belsadex.Service.UploadBgdTzRequest request) {
            return base.Channel.UploadBgdTz(request);
        }
        
        public void UploadBgdTz(System.Data.DataTable table) {
            Belsadex.Service.UploadBgdTzRequest inValue = new Belsadex.Service.UploadBgdTzRequest();
            inValue.table = table;
            Belsadex.Service.UploadBgdTzResponse retVal = ((Belsadex.Service.IService)(this)).UploadBgdTz(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveBgdTzFlagResponse Belsadex.Service.IService.SaveBgdTzFlag(Belsadex.Service.SaveBgdTzFlagRequest request) {
            return base.Channel.SaveBgdTzFlag(request);
        }
        
        public void SaveBgdTzFlag(System.Data.DataTable table) {
            Belsadex.Service.SaveBgdTzFlagRequest inValue = new Belsadex.Service.SaveBgdTzFlagRequest();
            inValue.table = table;
            Belsadex.Service.SaveBgdTzFlagResponse retVal = ((Belsadex.Service.IService)(this)).SaveBgdTzFlag(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllCmcodeMatchResponse Belsadex.Service.IService.GetAllCmcodeMatch(Belsadex.Service.GetAllCmcodeMatchRequest request) {
            return base.Channel.GetAllCmcodeMatch(request);
        }
        
        public System.Data.DataTable GetAllCmcodeMatch(string cpcode, string filterSql) {
            Belsadex.Service.GetAllCmcodeMatchRequest inValue = new Belsadex.Service.GetAllCmcodeMatchRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllCmcodeMatchResponse retVal = ((Belsadex.Service.IService)(this)).GetAllCmcodeMatch(inValue);
            return retVal.GetAllCmcodeMatchResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveCmcodeMatchResponse Belsadex.Service.IService.SaveCmcodeMatch(Belsadex.Service.SaveCmcodeMatchRequest request) {
            return base.Channel.SaveCmcodeMatch(request);
        }
        
        public void SaveCmcodeMatch(System.Data.DataTable table) {
            Belsadex.Service.SaveCmcodeMatchRequest inValue = new Belsadex.Service.SaveCmcodeMatchRequest();
            inValue.table = table;
            Belsadex.Service.SaveCmcodeMatchResponse retVal = ((Belsadex.Service.IService)(this)).SaveCmcodeMatch(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelCmcodeMatchResponse Belsadex.Service.IService.DelCmcodeMatch(Belsadex.Service.DelCmcodeMatchRequest request) {
            return base.Channel.DelCmcodeMatch(request);
        }
        
        public void DelCmcodeMatch(string cpcode, string hgcmcode, string hgcmname) {
            Belsadex.Service.DelCmcodeMatchRequest inValue = new Belsadex.Service.DelCmcodeMatchRequest();
            inValue.cpcode = cpcode;
            inValue.hgcmcode = hgcmcode;
            inValue.hgcmname = hgcmname;
            Belsadex.Service.DelCmcodeMatchResponse retVal = ((Belsadex.Service.IService)(this)).DelCmcodeMatch(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.MatchSwCmcodeResponse Belsadex.Service.IService.MatchSwCmcode(Belsadex.Service.MatchSwCmcodeRequest request) {
            return base.Channel.MatchSwCmcode(request);
        }
        
        public string MatchSwCmcode(string hgcmname) {
            Belsadex.Service.MatchSwCmcodeRequest inValue = new Belsadex.Service.MatchSwCmcodeRequest();
            inValue.hgcmname = hgcmname;
            Belsadex.Service.MatchSwCmcodeResponse retVal = ((Belsadex.Service.IService)(this)).MatchSwCmcode(inValue);
            return retVal.MatchSwCmcodeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllMatchCmnameResponse Belsadex.Service.IService.GetAllMatchCmname(Belsadex.Service.GetAllMatchCmnameRequest request) {
            return base.Channel.GetAllMatchCmname(request);
        }
        
        public System.Data.DataTable GetAllMatchCmname() {
            Belsadex.Service.GetAllMatchCmnameRequest inValue = new Belsadex.Service.GetAllMatchCmnameRequest();
            Belsadex.Service.GetAllMatchCmnameResponse retVal = ((Belsadex.Service.IService)(this)).GetAllMatchCmname(inValue);
            return retVal.GetAllMatchCmnameResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveMatchCmnameResponse Belsadex.Service.IService.SaveMatchCmname(Belsadex.Service.SaveMatchCmnameRequest request) {
            return base.Channel.SaveMatchCmname(request);
        }
        
        public void SaveMatchCmname(System.Data.DataTable table) {
            Belsadex.Service.SaveMatchCmnameRequest inValue = new Belsadex.Service.SaveMatchCmnameRequest();
            inValue.table = table;
            Belsadex.Service.SaveMatchCmnameResponse retVal = ((Belsadex.Service.IService)(this)).SaveMatchCmname(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllDzxxListResponse Belsadex.Service.IService.GetAllDzxxList(Belsadex.Service.GetAllDzxxListRequest request) {
            return base.Channel.GetAllDzxxList(request);
        }
        
        public System.Data.DataTable GetAllDzxxList(string cpcode, string filterSql) {
            Belsadex.Service.GetAllDzxxListRequest inValue = new Belsadex.Service.GetAllDzxxListRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllDzxxListResponse retVal = ((Belsadex.Service.IService)(this)).GetAllDzxxList(inValue);
            return retVal.GetAllDzxxListResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveDzxxResponse Belsadex.Service.IService.SaveDzxx(Belsadex.Service.SaveDzxxRequest request) {
            return base.Channel.SaveDzxx(request);
        }
        
        public void SaveDzxx(System.Data.DataTable table) {
            Belsadex.Service.SaveDzxxRequest inValue = new Belsadex.Service.SaveDzxxRequest();
            inValue.table = table;
            Belsadex.Service.SaveDzxxResponse retVal = ((Belsadex.Service.IService)(this)).SaveDzxx(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelDzxxResponse Belsadex.Service.IService.DelDzxx(Belsadex.Service.DelDzxxRequest request) {
            return base.Channel.DelDzxx(request);
        }
        
        public void DelDzxx(System.Data.DataTable table) {
            Belsadex.Service.DelDzxxRequest inValue = new Belsadex.Service.DelDzxxRequest();
            inValue.table = table;
            Belsadex.Service.DelDzxxResponse retVal = ((Belsadex.Service.IService)(this)).DelDzxx(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.BdDzxxResponse Belsadex.Service.IService.BdDzxx(Belsadex.Service.BdDzxxRequest request) {
            return base.Channel.BdDzxx(request);
        }
        
        public int BdDzxx(string cpcode, string dzxx_type, string dzxx_no) {
            Belsadex.Service.BdDzxxRequest inValue = new Belsadex.Service.BdDzxxRequest();
            inValue.cpcode = cpcode;
            inValue.dzxx_type = dzxx_type;
            inValue.dzxx_no = dzxx_no;
            Belsadex.Service.BdDzxxResponse retVal = ((Belsadex.Service.IService)(this)).BdDzxx(inValue);
            return retVal.BdDzxxResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.BdSbxxResponse Belsadex.Service.IService.BdSbxx(Belsadex.Service.BdSbxxRequest request) {
            return base.Channel.BdSbxx(request);
        }
        
        public System.Data.DataTable BdSbxx(string cpcode, string bsm) {
            Belsadex.Service.BdSbxxRequest inValue = new Belsadex.Service.BdSbxxRequest();
            inValue.cpcode = cpcode;
            inValue.bsm = bsm;
            Belsadex.Service.BdSbxxResponse retVal = ((Belsadex.Service.IService)(this)).BdSbxx(inValue);
            return retVal.BdSbxxResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllYsbResponse Belsadex.Service.IService.GetAllYsb(Belsadex.Service.GetAllYsbRequest request) {
            return base.Channel.GetAllYsb(request);
        }
        
        public System.Data.DataTable GetAllYsb(string cpcode, string filterSql) {
            Belsadex.Service.GetAllYsbRequest inValue = new Belsadex.Service.GetAllYsbRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllYsbResponse retVal = ((Belsadex.Service.IService)(this)).GetAllYsb(inValue);
            return retVal.GetAllYsbResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetYsbShydResponse Belsadex.Service.IService.GetYsbShyd(Belsadex.Service.GetYsbShydRequest request) {
            return base.Channel.GetYsbShyd(request);
        }
        
        public System.Data.DataTable GetYsbShyd(string cpcode, string sb_ym, string sb_pc) {
            Belsadex.Service.GetYsbShydRequest inValue = new Belsadex.Service.GetYsbShydRequest();
            inValue.cpcode = cpcode;
            inValue.sb_ym = sb_ym;
            inValue.sb_pc = sb_pc;
            Belsadex.Service.GetYsbShydResponse retVal = ((Belsadex.Service.IService)(this)).GetYsbShyd(inValue);
            return retVal.GetYsbShydResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveYsbResponse Belsadex.Service.IService.SaveYsb(Belsadex.Service.SaveYsbRequest request) {
            return base.Channel.SaveYsb(request);
        }
        
        public void SaveYsb(string cpcode, string sb_ym, string sb_pc, int type) {
            Belsadex.Service.SaveYsbRequest inValue = new Belsadex.Service.SaveYsbRequest();
            inValue.cpcode = cpcode;
            inValue.sb_ym = sb_ym;
            inValue.sb_pc = sb_pc;
            inValue.type = type;
            Belsadex.Service.SaveYsbResponse retVal = ((Belsadex.Service.IService)(this)).SaveYsb(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.UpdateYsbResponse Belsadex.Service.IService.UpdateYsb(Belsadex.Service.UpdateYsbRequest request) {
            return base.Channel.UpdateYsb(request);
        }
        
        public void UpdateYsb(string cpcode, string sb_ym, string sb_pc, string memo) {
            Belsadex.Service.UpdateYsbRequest inValue = new Belsadex.Service.UpdateYsbRequest();
            inValue.cpcode = cpcode;
            inValue.sb_ym = sb_ym;
            inValue.sb_pc = sb_pc;
            inValue.memo = memo;
            Belsadex.Service.UpdateYsbResponse retVal = ((Belsadex.Service.IService)(this)).UpdateYsb(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.ResetYsbResponse Belsadex.Service.IService.ResetYsb(Belsadex.Service.ResetYsbRequest request) {
            return base.Channel.ResetYsb(request);
        }
        
        public void ResetYsb(string cpcode, string sb_ym, string sb_pc) {
            Belsadex.Service.ResetYsbRequest inValue = new Belsadex.Service.ResetYsbRequest();
            inValue.cpcode = cpcode;
            inValue.sb_ym = sb_ym;
            inValue.sb_pc = sb_pc;
            Belsadex.Service.ResetYsbResponse retVal = ((Belsadex.Service.IService)(this)).ResetYsb(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelYsbResponse Belsadex.Service.IService.DelYsb(Belsadex.Service.DelYsbRequest request) {
            return base.Channel.DelYsb(request);
        }
        
        public void DelYsb(string cpcode, string sb_ym, string sb_pc) {
            Belsadex.Service.DelYsbRequest inValue = new Belsadex.Service.DelYsbRequest();
            inValue.cpcode = cpcode;
            inValue.sb_ym = sb_ym;
            inValue.sb_pc = sb_pc;
            Belsadex.Service.DelYsbResponse retVal = ((Belsadex.Service.IService)(this)).DelYsb(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveFkxxResponse Belsadex.Service.IService.SaveFkxx(Belsadex.Service.SaveFkxxRequest request) {
            return base.Channel.SaveFkxx(request);
        }
        
        public void SaveFkxx(string cpcode, string type, System.Data.DataTable table) {
            Belsadex.Service.SaveFkxxRequest inValue = new Belsadex.Service.SaveFkxxRequest();
            inValue.cpcode = cpcode;
            inValue.type = type;
            inValue.table = table;
            Belsadex.Service.SaveFkxxResponse retVal = ((Belsadex.Service.IService)(this)).SaveFkxx(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveErrorMessageResponse Belsadex.Service.IService.SaveErrorMessage(Belsadex.Service.SaveErrorMessageRequest request) {
            return base.Channel.SaveErrorMessage(request);
        }
        
        public void SaveErrorMessage(string cpcode, string message) {
            Belsadex.Service.SaveErrorMessageRequest inValue = new Belsadex.Service.SaveErrorMessageRequest();
            inValue.cpcode = cpcode;
            inValue.message = message;
            Belsadex.Service.SaveErrorMessageResponse retVal = ((Belsadex.Service.IService)(this)).SaveErrorMessage(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllCAResponse Belsadex.Service.IService.GetAllCA(Belsadex.Service.GetAllCARequest request) {
            return base.Channel.GetAllCA(request);
        }
        
        public System.Data.DataTable GetAllCA(string cpcode, string filterSql) {
            Belsadex.Service.GetAllCARequest inValue = new Belsadex.Service.GetAllCARequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllCAResponse retVal = ((Belsadex.Service.IService)(this)).GetAllCA(inValue);
            return retVal.GetAllCAResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveCAResponse Belsadex.Service.IService.SaveCA(Belsadex.Service.SaveCARequest request) {
            return base.Channel.SaveCA(request);
        }
        
        public void SaveCA(string cpcode, string sb_ym, string sb_pc, bool isSigned) {
            Belsadex.Service.SaveCARequest inValue = new Belsadex.Service.SaveCARequest();
            inValue.cpcode = cpcode;
            inValue.sb_ym = sb_ym;
            inValue.sb_pc = sb_pc;
            inValue.isSigned = isSigned;
            Belsadex.Service.SaveCAResponse retVal = ((Belsadex.Service.IService)(this)).SaveCA(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelCAResponse Belsadex.Service.IService.DelCA(Belsadex.Service.DelCARequest request) {
            return base.Channel.DelCA(request);
        }
        
        public void DelCA(string cpcode, string sb_ym, string sb_pc) {
            Belsadex.Service.DelCARequest inValue = new Belsadex.Service.DelCARequest();
            inValue.cpcode = cpcode;
            inValue.sb_ym = sb_ym;
            inValue.sb_pc = sb_pc;
            Belsadex.Service.DelCAResponse retVal = ((Belsadex.Service.IService)(this)).DelCA(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveZssbCAResponse Belsadex.Service.IService.SaveZssbCA(Belsadex.Service.SaveZssbCARequest request) {
            return base.Channel.SaveZssbCA(request);
        }
        
        public void SaveZssbCA(string cpcode, string sb_ym, string sb_pc, bool isSigned) {
            Belsadex.Service.SaveZssbCARequest inValue = new Belsadex.Service.SaveZssbCARequest();
            inValue.cpcode = cpcode;
            inValue.sb_ym = sb_ym;
            inValue.sb_pc = sb_pc;
            inValue.isSigned = isSigned;
            Belsadex.Service.SaveZssbCAResponse retVal = ((Belsadex.Service.IService)(this)).SaveZssbCA(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelZssbCAResponse Belsadex.Service.IService.DelZssbCA(Belsadex.Service.DelZssbCARequest request) {
            return base.Channel.DelZssbCA(request);
        }
        
        public void DelZssbCA(string cpcode, string sb_ym, string sb_pc) {
            Belsadex.Service.DelZssbCARequest inValue = new Belsadex.Service.DelZssbCARequest();
            inValue.cpcode = cpcode;
            inValue.sb_ym = sb_ym;
            inValue.sb_pc = sb_pc;
            Belsadex.Service.DelZssbCAResponse retVal = ((Belsadex.Service.IService)(this)).DelZssbCA(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetCACookieHeaderResponse Belsadex.Service.IService.GetCACookieHeader(Belsadex.Service.GetCACookieHeaderRequest request) {
            return base.Channel.GetCACookieHeader(request);
        }
        
        public string GetCACookieHeader(string cpcode) {
            Belsadex.Service.GetCACookieHeaderRequest inValue = new Belsadex.Service.GetCACookieHeaderRequest();
            inValue.cpcode = cpcode;
            Belsadex.Service.GetCACookieHeaderResponse retVal = ((Belsadex.Service.IService)(this)).GetCACookieHeader(inValue);
            return retVal.GetCACookieHeaderResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveCACookieHeaderResponse Belsadex.Service.IService.SaveCACookieHeader(Belsadex.Service.SaveCACookieHeaderRequest request) {
            return base.Channel.SaveCACookieHeader(request);
        }
        
        public void SaveCACookieHeader(string cpcode, string cookieHeader) {
            Belsadex.Service.SaveCACookieHeaderRequest inValue = new Belsadex.Service.SaveCACookieHeaderRequest();
            inValue.cpcode = cpcode;
            inValue.cookieHeader = cookieHeader;
            Belsadex.Service.SaveCACookieHeaderResponse retVal = ((Belsadex.Service.IService)(this)).SaveCACookieHeader(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllZyfpCAResponse Belsadex.Service.IService.GetAllZyfpCA(Belsadex.Service.GetAllZyfpCARequest request) {
            return base.Channel.GetAllZyfpCA(request);
        }
        
        public System.Data.DataTable GetAllZyfpCA(string cpcode, string filterSql) {
            Belsadex.Service.GetAllZyfpCARequest inValue = new Belsadex.Service.GetAllZyfpCARequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllZyfpCAResponse retVal = ((Belsadex.Service.IService)(this)).GetAllZyfpCA(inValue);
            return retVal.GetAllZyfpCAResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelZyfpCAResponse Belsadex.Service.IService.DelZyfpCA(Belsadex.Service.DelZyfpCARequest request) {
            return base.Channel.DelZyfpCA(request);
        }
        
        public void DelZyfpCA(string cpcode, string zyfp_no, int type) {
            Belsadex.Service.DelZyfpCARequest inValue = new Belsadex.Service.DelZyfpCARequest();
            inValue.cpcode = cpcode;
            inValue.zyfp_no = zyfp_no;
            inValue.type = type;
            Belsadex.Service.DelZyfpCAResponse retVal = ((Belsadex.Service.IService)(this)).DelZyfpCA(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveZyfpCAStatusResponse Belsadex.Service.IService.SaveZyfpCAStatus(Belsadex.Service.SaveZyfpCAStatusRequest request) {
            return base.Channel.SaveZyfpCAStatus(request);
        }
        
        public void SaveZyfpCAStatus(string cpcode, string zyfp_no, int type, bool isSigned) {
            Belsadex.Service.SaveZyfpCAStatusRequest inValue = new Belsadex.Service.SaveZyfpCAStatusRequest();
            inValue.cpcode = cpcode;
            inValue.zyfp_no = zyfp_no;
            inValue.type = type;
            inValue.isSigned = isSigned;
            Belsadex.Service.SaveZyfpCAStatusResponse retVal = ((Belsadex.Service.IService)(this)).SaveZyfpCAStatus(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveZyfpCAResponse Belsadex.Service.IService.SaveZyfpCA(Belsadex.Service.SaveZyfpCARequest request) {
            return base.Channel.SaveZyfpCA(request);
        }
        
        public void SaveZyfpCA(System.Data.DataTable table) {
            Belsadex.Service.SaveZyfpCARequest inValue = new Belsadex.Service.SaveZyfpCARequest();
            inValue.table = table;
            Belsadex.Service.SaveZyfpCAResponse retVal = ((Belsadex.Service.IService)(this)).SaveZyfpCA(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllZssbResponse Belsadex.Service.IService.GetAllZssb(Belsadex.Service.GetAllZssbRequest request) {
            return base.Channel.GetAllZssb(request);
        }
        
        public System.Data.DataTable GetAllZssb(string cpcode, string filterSql) {
            Belsadex.Service.GetAllZssbRequest inValue = new Belsadex.Service.GetAllZssbRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllZssbResponse retVal = ((Belsadex.Service.IService)(this)).GetAllZssb(inValue);
            return retVal.GetAllZssbResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllBgdjkResponse Belsadex.Service.IService.GetAllBgdjk(Belsadex.Service.GetAllBgdjkRequest request) {
            return base.Channel.GetAllBgdjk(request);
        }
        
        public System.Data.DataTable GetAllBgdjk(string cpcode, string filterSql) {
            Belsadex.Service.GetAllBgdjkRequest inValue = new Belsadex.Service.GetAllBgdjkRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllBgdjkResponse retVal = ((Belsadex.Service.IService)(this)).GetAllBgdjk(inValue);
            return retVal.GetAllBgdjkResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllHxdjkResponse Belsadex.Service.IService.GetAllHxdjk(Belsadex.Service.GetAllHxdjkRequest request) {
            return base.Channel.GetAllHxdjk(request);
        }
        
        public System.Data.DataTable GetAllHxdjk(string cpcode, string filterSql) {
            Belsadex.Service.GetAllHxdjkRequest inValue = new Belsadex.Service.GetAllHxdjkRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllHxdjkResponse retVal = ((Belsadex.Service.IService)(this)).GetAllHxdjk(inValue);
            return retVal.GetAllHxdjkResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllBgdbaResponse Belsadex.Service.IService.GetAllBgdba(Belsadex.Service.GetAllBgdbaRequest request) {
            return base.Channel.GetAllBgdba(request);
        }
        
        public System.Data.DataTable GetAllBgdba(string cpcode, string filterSql) {
            Belsadex.Service.GetAllBgdbaRequest inValue = new Belsadex.Service.GetAllBgdbaRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllBgdbaResponse retVal = ((Belsadex.Service.IService)(this)).GetAllBgdba(inValue);
            return retVal.GetAllBgdbaResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllShData_SCResponse Belsadex.Service.IService.GetAllShData_SC(Belsadex.Service.GetAllShData_SCRequest request) {
            return base.Channel.GetAllShData_SC(request);
        }
        
        public System.Data.DataSet GetAllShData_SC(string cpcode, string sb_ym) {
            Belsadex.Service.GetAllShData_SCRequest inValue = new Belsadex.Service.GetAllShData_SCRequest();
            inValue.cpcode = cpcode;
            inValue.sb_ym = sb_ym;
            Belsadex.Service.GetAllShData_SCResponse retVal = ((Belsadex.Service.IService)(this)).GetAllShData_SC(inValue);
            return retVal.GetAllShData_SCResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllFphdResponse Belsadex.Service.IService.GetAllFphd(Belsadex.Service.GetAllFphdRequest request) {
            return base.Channel.GetAllFphd(request);
        }
        
        public System.Data.DataTable GetAllFphd(string cpcode, string filterSql) {
            Belsadex.Service.GetAllFphdRequest inValue = new Belsadex.Service.GetAllFphdRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllFphdResponse retVal = ((Belsadex.Service.IService)(this)).GetAllFphd(inValue);
            return retVal.GetAllFphdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetCreditLoanLimitResponse Belsadex.Service.IService.GetCreditLoanLimit(Belsadex.Service.GetCreditLoanLimitRequest request) {
            return base.Channel.GetCreditLoanLimit(request);
        }
        
        public System.Data.DataTable GetCreditLoanLimit(string cpcode, string typeName) {
            Belsadex.Service.GetCreditLoanLimitRequest inValue = new Belsadex.Service.GetCreditLoanLimitRequest();
            inValue.cpcode = cpcode;
            inValue.typeName = typeName;
            Belsadex.Service.GetCreditLoanLimitResponse retVal = ((Belsadex.Service.IService)(this)).GetCreditLoanLimit(inValue);
            return retVal.GetCreditLoanLimitResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllDzbaResponse Belsadex.Service.IService.GetAllDzba(Belsadex.Service.GetAllDzbaRequest request) {
            return base.Channel.GetAllDzba(request);
        }
        
        public System.Data.DataSet GetAllDzba(string cpcode, string filterSql) {
            Belsadex.Service.GetAllDzbaRequest inValue = new Belsadex.Service.GetAllDzbaRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllDzbaResponse retVal = ((Belsadex.Service.IService)(this)).GetAllDzba(inValue);
            return retVal.GetAllDzbaResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveDzbaFlagResponse Belsadex.Service.IService.SaveDzbaFlag(Belsadex.Service.SaveDzbaFlagRequest request) {
            return base.Channel.SaveDzbaFlag(request);
        }
        
        public void SaveDzbaFlag(System.Data.DataTable table) {
            Belsadex.Service.SaveDzbaFlagRequest inValue = new Belsadex.Service.SaveDzbaFlagRequest();
            inValue.table = table;
            Belsadex.Service.SaveDzbaFlagResponse retVal = ((Belsadex.Service.IService)(this)).SaveDzbaFlag(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelDzbaFlagResponse Belsadex.Service.IService.DelDzbaFlag(Belsadex.Service.DelDzbaFlagRequest request) {
            return base.Channel.DelDzbaFlag(request);
        }
        
        public void DelDzbaFlag(System.Data.DataTable table) {
            Belsadex.Service.DelDzbaFlagRequest inValue = new Belsadex.Service.DelDzbaFlagRequest();
            inValue.table = table;
            Belsadex.Service.DelDzbaFlagResponse retVal = ((Belsadex.Service.IService)(this)).DelDzbaFlag(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.MakeReportResponse Belsadex.Service.IService.MakeReport(Belsadex.Service.MakeReportRequest request) {
            return base.Channel.MakeReport(request);
        }
        
        public System.IO.Stream MakeReport(string reportName, System.Data.DataSet dataSource) {
            Belsadex.Service.MakeReportRequest inValue = new Belsadex.Service.MakeReportRequest();
            inValue.reportName = reportName;
            inValue.dataSource = dataSource;
            Belsadex.Service.MakeReportResponse retVal = ((Belsadex.Service.IService)(this)).MakeReport(inValue);
            return retVal.MakeReportResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllCustomReportResponse Belsadex.Service.IService.GetAllCustomReport(Belsadex.Service.GetAllCustomReportRequest request) {
            return base.Channel.GetAllCustomReport(request);
        }
        
        public System.Data.DataTable GetAllCustomReport(string cpcode, string filterSql) {
            Belsadex.Service.GetAllCustomReportRequest inValue = new Belsadex.Service.GetAllCustomReportRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllCustomReportResponse retVal = ((Belsadex.Service.IService)(this)).GetAllCustomReport(inValue);
            return retVal.GetAllCustomReportResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetCustomReportConfigurationResponse Belsadex.Service.IService.GetCustomReportConfiguration(Belsadex.Service.GetCustomReportConfigurationRequest request) {
            return base.Channel.GetCustomReportConfiguration(request);
        }
        
        public string GetCustomReportConfiguration(int customReportID) {
            Belsadex.Service.GetCustomReportConfigurationRequest inValue = new Belsadex.Service.GetCustomReportConfigurationRequest();
            inValue.customReportID = customReportID;
            Belsadex.Service.GetCustomReportConfigurationResponse retVal = ((Belsadex.Service.IService)(this)).GetCustomReportConfiguration(inValue);
            return retVal.GetCustomReportConfigurationResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetCustomReportDataResponse Belsadex.Service.IService.GetCustomReportData(Belsadex.Service.GetCustomReportDataRequest request) {
            return base.Channel.GetCustomReportData(request);
        }
        
        public System.Data.DataTable GetCustomReportData(string cpcode, string dataSource) {
            Belsadex.Service.GetCustomReportDataRequest inValue = new Belsadex.Service.GetCustomReportDataRequest();
            inValue.cpcode = cpcode;
            inValue.dataSource = dataSource;
            Belsadex.Service.GetCustomReportDataResponse retVal = ((Belsadex.Service.IService)(this)).GetCustomReportData(inValue);
            return retVal.GetCustomReportDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.AddDlCpcodeResponse Belsadex.Service.IService.AddDlCpcode(Belsadex.Service.AddDlCpcodeRequest request) {
            return base.Channel.AddDlCpcode(request);
        }
        
        public void AddDlCpcode(string regCode, Belsadex.Service.RegisterAgentEnterprise qyxx) {
            Belsadex.Service.AddDlCpcodeRequest inValue = new Belsadex.Service.AddDlCpcodeRequest();
            inValue.regCode = regCode;
            inValue.qyxx = qyxx;
            Belsadex.Service.AddDlCpcodeResponse retVal = ((Belsadex.Service.IService)(this)).AddDlCpcode(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.UpdateDlCpcodeResponse Belsadex.Service.IService.UpdateDlCpcode(Belsadex.Service.UpdateDlCpcodeRequest request) {
            return base.Channel.UpdateDlCpcode(request);
        }
        
        public void UpdateDlCpcode(string regCode, Belsadex.Service.RegisterAgentEnterprise qyxx) {
            Belsadex.Service.UpdateDlCpcodeRequest inValue = new Belsadex.Service.UpdateDlCpcodeRequest();
            inValue.regCode = regCode;
            inValue.qyxx = qyxx;
            Belsadex.Service.UpdateDlCpcodeResponse retVal = ((Belsadex.Service.IService)(this)).UpdateDlCpcode(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelDlCpcodeResponse Belsadex.Service.IService.DelDlCpcode(Belsadex.Service.DelDlCpcodeRequest request) {
            return base.Channel.DelDlCpcode(request);
        }
        
        public void DelDlCpcode(string regCode, string cpcode) {
            Belsadex.Service.DelDlCpcodeRequest inValue = new Belsadex.Service.DelDlCpcodeRequest();
            inValue.regCode = regCode;
            inValue.cpcode = cpcode;
            Belsadex.Service.DelDlCpcodeResponse retVal = ((Belsadex.Service.IService)(this)).DelDlCpcode(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllDlCpcodeResponse Belsadex.Service.IService.GetAllDlCpcode(Belsadex.Service.GetAllDlCpcodeRequest request) {
            return base.Channel.GetAllDlCpcode(request);
        }
        
        public System.Data.DataTable GetAllDlCpcode(string regCode, string fields, string filterSql) {
            Belsadex.Service.GetAllDlCpcodeRequest inValue = new Belsadex.Service.GetAllDlCpcodeRequest();
            inValue.regCode = regCode;
            inValue.fields = fields;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllDlCpcodeResponse retVal = ((Belsadex.Service.IService)(this)).GetAllDlCpcode(inValue);
            return retVal.GetAllDlCpcodeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllFeeResponse Belsadex.Service.IService.GetAllFee(Belsadex.Service.GetAllFeeRequest request) {
            return base.Channel.GetAllFee(request);
        }
        
        public System.Data.DataTable GetAllFee(string regCode, string filterSql) {
            Belsadex.Service.GetAllFeeRequest inValue = new Belsadex.Service.GetAllFeeRequest();
            inValue.regCode = regCode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllFeeResponse retVal = ((Belsadex.Service.IService)(this)).GetAllFee(inValue);
            return retVal.GetAllFeeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetFeeResponse Belsadex.Service.IService.GetFee(Belsadex.Service.GetFeeRequest request) {
            return base.Channel.GetFee(request);
        }
        
        public System.Data.DataSet GetFee(int ID) {
            Belsadex.Service.GetFeeRequest inValue = new Belsadex.Service.GetFeeRequest();
            inValue.ID = ID;
            Belsadex.Service.GetFeeResponse retVal = ((Belsadex.Service.IService)(this)).GetFee(inValue);
            return retVal.GetFeeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveFeeResponse Belsadex.Service.IService.SaveFee(Belsadex.Service.SaveFeeRequest request) {
            return base.Channel.SaveFee(request);
        }
        
        public void SaveFee(System.Data.DataSet ds) {
            Belsadex.Service.SaveFeeRequest inValue = new Belsadex.Service.SaveFeeRequest();
            inValue.ds = ds;
            Belsadex.Service.SaveFeeResponse retVal = ((Belsadex.Service.IService)(this)).SaveFee(inValue);
        }
        
        public void DelFee(int ID) {
            base.Channel.DelFee(ID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetFeeFormulaResponse Belsadex.Service.IService.GetFeeFormula(Belsadex.Service.GetFeeFormulaRequest request) {
            return base.Channel.GetFeeFormula(request);
        }
        
        public string GetFeeFormula(string regCode, string cpcode, double amt) {
            Belsadex.Service.GetFeeFormulaRequest inValue = new Belsadex.Service.GetFeeFormulaRequest();
            inValue.regCode = regCode;
            inValue.cpcode = cpcode;
            inValue.amt = amt;
            Belsadex.Service.GetFeeFormulaResponse retVal = ((Belsadex.Service.IService)(this)).GetFeeFormula(inValue);
            return retVal.GetFeeFormulaResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllDlUserResponse Belsadex.Service.IService.GetAllDlUser(Belsadex.Service.GetAllDlUserRequest request) {
            return base.Channel.GetAllDlUser(request);
        }
        
        public System.Data.DataTable GetAllDlUser(string regCode, string filterSql) {
            Belsadex.Service.GetAllDlUserRequest inValue = new Belsadex.Service.GetAllDlUserRequest();
            inValue.regCode = regCode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllDlUserResponse retVal = ((Belsadex.Service.IService)(this)).GetAllDlUser(inValue);
            return retVal.GetAllDlUserResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.AddDlUserResponse Belsadex.Service.IService.AddDlUser(Belsadex.Service.AddDlUserRequest request) {
            return base.Channel.AddDlUser(request);
        }
        
        public void AddDlUser(string regCode, string loginName, string fullName, string password, string memo) {
            Belsadex.Service.AddDlUserRequest inValue = new Belsadex.Service.AddDlUserRequest();
            inValue.regCode = regCode;
            inValue.loginName = loginName;
            inValue.fullName = fullName;
            inValue.password = password;
            inValue.memo = memo;
            Belsadex.Service.AddDlUserResponse retVal = ((Belsadex.Service.IService)(this)).AddDlUser(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.UpdateDlUserResponse Belsadex.Service.IService.UpdateDlUser(Belsadex.Service.UpdateDlUserRequest request) {
            return base.Channel.UpdateDlUser(request);
        }
        
        public void UpdateDlUser(int userID, string loginName, string fullName, string password, string memo) {
            Belsadex.Service.UpdateDlUserRequest inValue = new Belsadex.Service.UpdateDlUserRequest();
            inValue.userID = userID;
            inValue.loginName = loginName;
            inValue.fullName = fullName;
            inValue.password = password;
            inValue.memo = memo;
            Belsadex.Service.UpdateDlUserResponse retVal = ((Belsadex.Service.IService)(this)).UpdateDlUser(inValue);
        }
        
        public void DelDlUser(int userID) {
            base.Channel.DelDlUser(userID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.ChangeDlUserPasswordResponse Belsadex.Service.IService.ChangeDlUserPassword(Belsadex.Service.ChangeDlUserPasswordRequest request) {
            return base.Channel.ChangeDlUserPassword(request);
        }
        
        public void ChangeDlUserPassword(int userID, string password) {
            Belsadex.Service.ChangeDlUserPasswordRequest inValue = new Belsadex.Service.ChangeDlUserPasswordRequest();
            inValue.userID = userID;
            inValue.password = password;
            Belsadex.Service.ChangeDlUserPasswordResponse retVal = ((Belsadex.Service.IService)(this)).ChangeDlUserPassword(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllAgentFeeResponse Belsadex.Service.IService.GetAllAgentFee(Belsadex.Service.GetAllAgentFeeRequest request) {
            return base.Channel.GetAllAgentFee(request);
        }
        
        public System.Data.DataTable GetAllAgentFee(string regCode, string filterSql) {
            Belsadex.Service.GetAllAgentFeeRequest inValue = new Belsadex.Service.GetAllAgentFeeRequest();
            inValue.regCode = regCode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllAgentFeeResponse retVal = ((Belsadex.Service.IService)(this)).GetAllAgentFee(inValue);
            return retVal.GetAllAgentFeeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveAgentFeeResponse Belsadex.Service.IService.SaveAgentFee(Belsadex.Service.SaveAgentFeeRequest request) {
            return base.Channel.SaveAgentFee(request);
        }
        
        public void SaveAgentFee(System.Data.DataTable table) {
            Belsadex.Service.SaveAgentFeeRequest inValue = new Belsadex.Service.SaveAgentFeeRequest();
            inValue.table = table;
            Belsadex.Service.SaveAgentFeeResponse retVal = ((Belsadex.Service.IService)(this)).SaveAgentFee(inValue);
        }
        
        public void DelAgentFee(int ID) {
            base.Channel.DelAgentFee(ID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAccountFeeYeResponse Belsadex.Service.IService.GetAccountFeeYe(Belsadex.Service.GetAccountFeeYeRequest request) {
            return base.Channel.GetAccountFeeYe(request);
        }
        
        public double GetAccountFeeYe(string regCode, string cpcode) {
            Belsadex.Service.GetAccountFeeYeRequest inValue = new Belsadex.Service.GetAccountFeeYeRequest();
            inValue.regCode = regCode;
            inValue.cpcode = cpcode;
            Belsadex.Service.GetAccountFeeYeResponse retVal = ((Belsadex.Service.IService)(this)).GetAccountFeeYe(inValue);
            return retVal.GetAccountFeeYeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllAccountFeeResponse Belsadex.Service.IService.GetAllAccountFee(Belsadex.Service.GetAllAccountFeeRequest request) {
            return base.Channel.GetAllAccountFee(request);
        }
        
        public System.Data.DataTable GetAllAccountFee(string regCode, string filterSql) {
            Belsadex.Service.GetAllAccountFeeRequest inValue = new Belsadex.Service.GetAllAccountFeeRequest();
            inValue.regCode = regCode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllAccountFeeResponse retVal = ((Belsadex.Service.IService)(this)).GetAllAccountFee(inValue);
            return retVal.GetAllAccountFeeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveAccountFeeResponse Belsadex.Service.IService.SaveAccountFee(Belsadex.Service.SaveAccountFeeRequest request) {
            return base.Channel.SaveAccountFee(request);
        }
        
        public void SaveAccountFee(System.Data.DataTable table) {
            Belsadex.Service.SaveAccountFeeRequest inValue = new Belsadex.Service.SaveAccountFeeRequest();
            inValue.table = table;
            Belsadex.Service.SaveAccountFeeResponse retVal = ((Belsadex.Service.IService)(this)).SaveAccountFee(inValue);
        }
        
        public void DelAccountFee(int ID) {
            base.Channel.DelAccountFee(ID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAccountYSHZResponse Belsadex.Service.IService.GetAccountYSHZ(Belsadex.Service.GetAccountYSHZRequest request) {
            return base.Channel.GetAccountYSHZ(request);
        }
        
        public System.Data.DataTable GetAccountYSHZ(string regCode, System.DateTime sDate, System.DateTime eDate, string filterSql) {
            Belsadex.Service.GetAccountYSHZRequest inValue = new Belsadex.Service.GetAccountYSHZRequest();
            inValue.regCode = regCode;
            inValue.sDate = sDate;
            inValue.eDate = eDate;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAccountYSHZResponse retVal = ((Belsadex.Service.IService)(this)).GetAccountYSHZ(inValue);
            return retVal.GetAccountYSHZResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAccountYSMXResponse Belsadex.Service.IService.GetAccountYSMX(Belsadex.Service.GetAccountYSMXRequest request) {
            return base.Channel.GetAccountYSMX(request);
        }
        
        public System.Data.DataTable GetAccountYSMX(string regCode, System.DateTime sDate, System.DateTime eDate, string filterSql) {
            Belsadex.Service.GetAccountYSMXRequest inValue = new Belsadex.Service.GetAccountYSMXRequest();
            inValue.regCode = regCode;
            inValue.sDate = sDate;
            inValue.eDate = eDate;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAccountYSMXResponse retVal = ((Belsadex.Service.IService)(this)).GetAccountYSMX(inValue);
            return retVal.GetAccountYSMXResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetServerRandomResponse Belsadex.Service.IService.GetServerRandom(Belsadex.Service.GetServerRandomRequest request) {
            return base.Channel.GetServerRandom(request);
        }
        
        public string GetServerRandom() {
            Belsadex.Service.GetServerRandomRequest inValue = new Belsadex.Service.GetServerRandomRequest();
            Belsadex.Service.GetServerRandomResponse retVal = ((Belsadex.Service.IService)(this)).GetServerRandom(inValue);
            return retVal.GetServerRandomResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.VerifySignatureResponse Belsadex.Service.IService.VerifySignature(Belsadex.Service.VerifySignatureRequest request) {
            return base.Channel.VerifySignature(request);
        }
        
        public bool VerifySignature(string accessKey, string sign) {
            Belsadex.Service.VerifySignatureRequest inValue = new Belsadex.Service.VerifySignatureRequest();
            inValue.accessKey = accessKey;
            inValue.sign = sign;
            Belsadex.Service.VerifySignatureResponse retVal = ((Belsadex.Service.IService)(this)).VerifySignature(inValue);
            return retVal.VerifySignatureResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAccessTokenResponse Belsadex.Service.IService.GetAccessToken(Belsadex.Service.GetAccessTokenRequest request) {
            return base.Channel.GetAccessToken(request);
        }
        
        public string GetAccessToken() {
            Belsadex.Service.GetAccessTokenRequest inValue = new Belsadex.Service.GetAccessTokenRequest();
            Belsadex.Service.GetAccessTokenResponse retVal = ((Belsadex.Service.IService)(this)).GetAccessToken(inValue);
            return retVal.GetAccessTokenResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.VerifyAccessTokenResponse Belsadex.Service.IService.VerifyAccessToken(Belsadex.Service.VerifyAccessTokenRequest request) {
            return base.Channel.VerifyAccessToken(request);
        }
        
        public bool VerifyAccessToken(string accessKey, string accessToken) {
            Belsadex.Service.VerifyAccessTokenRequest inValue = new Belsadex.Service.VerifyAccessTokenRequest();
            inValue.accessKey = accessKey;
            inValue.accessToken = accessToken;
            Belsadex.Service.VerifyAccessTokenResponse retVal = ((Belsadex.Service.IService)(this)).VerifyAccessToken(inValue);
            return retVal.VerifyAccessTokenResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.LoginResponse Belsadex.Service.IService.Login(Belsadex.Service.LoginRequest request) {
            return base.Channel.Login(request);
        }
        
        public Belsadex.Service.LoginResult Login(string regCode, string password) {
            Belsadex.Service.LoginRequest inValue = new Belsadex.Service.LoginRequest();
            inValue.regCode = regCode;
            inValue.password = password;
            Belsadex.Service.LoginResponse retVal = ((Belsadex.Service.IService)(this)).Login(inValue);
            return retVal.LoginResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.AddLogResponse Belsadex.Service.IService.AddLog(Belsadex.Service.AddLogRequest request) {
            return base.Channel.AddLog(request);
        }
        
        public void AddLog(string regCode, string memo) {
            Belsadex.Service.AddLogRequest inValue = new Belsadex.Service.AddLogRequest();
            inValue.regCode = regCode;
            inValue.memo = memo;
            Belsadex.Service.AddLogResponse retVal = ((Belsadex.Service.IService)(this)).AddLog(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.ChangePasswordResponse Belsadex.Service.IService.ChangePassword(Belsadex.Service.ChangePasswordRequest request) {
            return base.Channel.ChangePassword(request);
        }
        
        public void ChangePassword(string regCode, string password) {
            Belsadex.Service.ChangePasswordRequest inValue = new Belsadex.Service.ChangePasswordRequest();
            inValue.regCode = regCode;
            inValue.password = password;
            Belsadex.Service.ChangePasswordResponse retVal = ((Belsadex.Service.IService)(this)).ChangePassword(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.VerifyDataTrafficResponse Belsadex.Service.IService.VerifyDataTraffic(Belsadex.Service.VerifyDataTrafficRequest request) {
            return base.Channel.VerifyDataTraffic(request);
        }
        
        public bool VerifyDataTraffic(string cpcode) {
            Belsadex.Service.VerifyDataTrafficRequest inValue = new Belsadex.Service.VerifyDataTrafficRequest();
            inValue.cpcode = cpcode;
            Belsadex.Service.VerifyDataTrafficResponse retVal = ((Belsadex.Service.IService)(this)).VerifyDataTraffic(inValue);
            return retVal.VerifyDataTrafficResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllBgd_shxtResponse Belsadex.Service.IService.GetAllBgd_shxt(Belsadex.Service.GetAllBgd_shxtRequest request) {
            return base.Channel.GetAllBgd_shxt(request);
        }
        
        public System.Data.DataSet GetAllBgd_shxt(string cpcode, System.DateTime sdate, System.DateTime edate) {
            Belsadex.Service.GetAllBgd_shxtRequest inValue = new Belsadex.Service.GetAllBgd_shxtRequest();
            inValue.cpcode = cpcode;
            inValue.sdate = sdate;
            inValue.edate = edate;
            Belsadex.Service.GetAllBgd_shxtResponse retVal = ((Belsadex.Service.IService)(this)).GetAllBgd_shxt(inValue);
            return retVal.GetAllBgd_shxtResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllBgd_csxtResponse Belsadex.Service.IService.GetAllBgd_csxt(Belsadex.Service.GetAllBgd_csxtRequest request) {
            return base.Channel.GetAllBgd_csxt(request);
        }
        
        public System.Data.DataSet GetAllBgd_csxt(string cpcode, string filterSql) {
            Belsadex.Service.GetAllBgd_csxtRequest inValue = new Belsadex.Service.GetAllBgd_csxtRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllBgd_csxtResponse retVal = ((Belsadex.Service.IService)(this)).GetAllBgd_csxt(inValue);
            return retVal.GetAllBgd_csxtResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetHxdStateResponse Belsadex.Service.IService.GetHxdState(Belsadex.Service.GetHxdStateRequest request) {
            return base.Channel.GetHxdState(request);
        }
        
        public System.Data.DataTable GetHxdState(string cpcode, string hxd_no) {
            Belsadex.Service.GetHxdStateRequest inValue = new Belsadex.Service.GetHxdStateRequest();
            inValue.cpcode = cpcode;
            inValue.hxd_no = hxd_no;
            Belsadex.Service.GetHxdStateResponse retVal = ((Belsadex.Service.IService)(this)).GetHxdState(inValue);
            return retVal.GetHxdStateResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllSbData_WMResponse Belsadex.Service.IService.GetAllSbData_WM(Belsadex.Service.GetAllSbData_WMRequest request) {
            return base.Channel.GetAllSbData_WM(request);
        }
        
        public System.Data.DataTable GetAllSbData_WM(string cpcode, string filterSql) {
            Belsadex.Service.GetAllSbData_WMRequest inValue = new Belsadex.Service.GetAllSbData_WMRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllSbData_WMResponse retVal = ((Belsadex.Service.IService)(this)).GetAllSbData_WM(inValue);
            return retVal.GetAllSbData_WMResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllSbData_SCResponse Belsadex.Service.IService.GetAllSbData_SC(Belsadex.Service.GetAllSbData_SCRequest request) {
            return base.Channel.GetAllSbData_SC(request);
        }
        
        public System.Data.DataTable GetAllSbData_SC(string cpcode, string filterSql) {
            Belsadex.Service.GetAllSbData_SCRequest inValue = new Belsadex.Service.GetAllSbData_SCRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllSbData_SCResponse retVal = ((Belsadex.Service.IService)(this)).GetAllSbData_SC(inValue);
            return retVal.GetAllSbData_SCResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllTz_SCResponse Belsadex.Service.IService.GetAllTz_SC(Belsadex.Service.GetAllTz_SCRequest request) {
            return base.Channel.GetAllTz_SC(request);
        }
        
        public System.Data.DataSet GetAllTz_SC(string cpcode, string filterSql) {
            Belsadex.Service.GetAllTz_SCRequest inValue = new Belsadex.Service.GetAllTz_SCRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllTz_SCResponse retVal = ((Belsadex.Service.IService)(this)).GetAllTz_SC(inValue);
            return retVal.GetAllTz_SCResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllTz_WMResponse Belsadex.Service.IService.GetAllTz_WM(Belsadex.Service.GetAllTz_WMRequest request) {
            return base.Channel.GetAllTz_WM(request);
        }
        
        public System.Data.DataSet GetAllTz_WM(string cpcode, string filterSql) {
            Belsadex.Service.GetAllTz_WMRequest inValue = new Belsadex.Service.GetAllTz_WMRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllTz_WMResponse retVal = ((Belsadex.Service.IService)(this)).GetAllTz_WM(inValue);
            return retVal.GetAllTz_WMResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllTsmxResponse Belsadex.Service.IService.GetAllTsmx(Belsadex.Service.GetAllTsmxRequest request) {
            return base.Channel.GetAllTsmx(request);
        }
        
        public System.Data.DataSet GetAllTsmx(string cpcode, string filterSql) {
            Belsadex.Service.GetAllTsmxRequest inValue = new Belsadex.Service.GetAllTsmxRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllTsmxResponse retVal = ((Belsadex.Service.IService)(this)).GetAllTsmx(inValue);
            return retVal.GetAllTsmxResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllTkmxResponse Belsadex.Service.IService.GetAllTkmx(Belsadex.Service.GetAllTkmxRequest request) {
            return base.Channel.GetAllTkmx(request);
        }
        
        public System.Data.DataTable GetAllTkmx(string cpcode, string filterSql) {
            Belsadex.Service.GetAllTkmxRequest inValue = new Belsadex.Service.GetAllTkmxRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllTkmxResponse retVal = ((Belsadex.Service.IService)(this)).GetAllTkmx(inValue);
            return retVal.GetAllTkmxResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllCpcodeResponse Belsadex.Service.IService.GetAllCpcode(Belsadex.Service.GetAllCpcodeRequest request) {
            return base.Channel.GetAllCpcode(request);
        }
        
        public System.Data.DataTable GetAllCpcode(string filterSql) {
            Belsadex.Service.GetAllCpcodeRequest inValue = new Belsadex.Service.GetAllCpcodeRequest();
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllCpcodeResponse retVal = ((Belsadex.Service.IService)(this)).GetAllCpcode(inValue);
            return retVal.GetAllCpcodeResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveCpinfoResponse Belsadex.Service.IService.SaveCpinfo(Belsadex.Service.SaveCpinfoRequest request) {
            return base.Channel.SaveCpinfo(request);
        }
        
        public void SaveCpinfo(System.Data.DataTable table) {
            Belsadex.Service.SaveCpinfoRequest inValue = new Belsadex.Service.SaveCpinfoRequest();
            inValue.table = table;
            Belsadex.Service.SaveCpinfoResponse retVal = ((Belsadex.Service.IService)(this)).SaveCpinfo(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetCpinfoResponse Belsadex.Service.IService.GetCpinfo(Belsadex.Service.GetCpinfoRequest request) {
            return base.Channel.GetCpinfo(request);
        }
        
        public System.Data.DataTable GetCpinfo(string cpcode) {
            Belsadex.Service.GetCpinfoRequest inValue = new Belsadex.Service.GetCpinfoRequest();
            inValue.cpcode = cpcode;
            Belsadex.Service.GetCpinfoResponse retVal = ((Belsadex.Service.IService)(this)).GetCpinfo(inValue);
            return retVal.GetCpinfoResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetSecretKeyResponse Belsadex.Service.IService.GetSecretKey(Belsadex.Service.GetSecretKeyRequest request) {
            return base.Channel.GetSecretKey(request);
        }
        
        public string GetSecretKey(string cpcode) {
            Belsadex.Service.GetSecretKeyRequest inValue = new Belsadex.Service.GetSecretKeyRequest();
            inValue.cpcode = cpcode;
            Belsadex.Service.GetSecretKeyResponse retVal = ((Belsadex.Service.IService)(this)).GetSecretKey(inValue);
            return retVal.GetSecretKeyResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllHlResponse Belsadex.Service.IService.GetAllHl(Belsadex.Service.GetAllHlRequest request) {
            return base.Channel.GetAllHl(request);
        }
        
        public System.Data.DataTable GetAllHl(string filterSql) {
            Belsadex.Service.GetAllHlRequest inValue = new Belsadex.Service.GetAllHlRequest();
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllHlResponse retVal = ((Belsadex.Service.IService)(this)).GetAllHl(inValue);
            return retVal.GetAllHlResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllHistory_hgResponse Belsadex.Service.IService.GetAllHistory_hg(Belsadex.Service.GetAllHistory_hgRequest request) {
            return base.Channel.GetAllHistory_hg(request);
        }
        
        public System.Data.DataTable GetAllHistory_hg(string cpcode, string filterSql) {
            Belsadex.Service.GetAllHistory_hgRequest inValue = new Belsadex.Service.GetAllHistory_hgRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllHistory_hgResponse retVal = ((Belsadex.Service.IService)(this)).GetAllHistory_hg(inValue);
            return retVal.GetAllHistory_hgResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllHistory_hg_miniResponse Belsadex.Service.IService.GetAllHistory_hg_mini(Belsadex.Service.GetAllHistory_hg_miniRequest request) {
            return base.Channel.GetAllHistory_hg_mini(request);
        }
        
        public System.Data.DataTable GetAllHistory_hg_mini(string cpcode, string filterSql) {
            Belsadex.Service.GetAllHistory_hg_miniRequest inValue = new Belsadex.Service.GetAllHistory_hg_miniRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllHistory_hg_miniResponse retVal = ((Belsadex.Service.IService)(this)).GetAllHistory_hg_mini(inValue);
            return retVal.GetAllHistory_hg_miniResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllHistory_zjdlzmResponse Belsadex.Service.IService.GetAllHistory_zjdlzm(Belsadex.Service.GetAllHistory_zjdlzmRequest request) {
            return base.Channel.GetAllHistory_zjdlzm(request);
        }
        
        public System.Data.DataTable GetAllHistory_zjdlzm(string cpcode, string filterSql) {
            Belsadex.Service.GetAllHistory_zjdlzmRequest inValue = new Belsadex.Service.GetAllHistory_zjdlzmRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllHistory_zjdlzmResponse retVal = ((Belsadex.Service.IService)(this)).GetAllHistory_zjdlzm(inValue);
            return retVal.GetAllHistory_zjdlzmResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllHistory_wgResponse Belsadex.Service.IService.GetAllHistory_wg(Belsadex.Service.GetAllHistory_wgRequest request) {
            return base.Channel.GetAllHistory_wg(request);
        }
        
        public System.Data.DataTable GetAllHistory_wg(string cpcode, string filterSql) {
            Belsadex.Service.GetAllHistory_wgRequest inValue = new Belsadex.Service.GetAllHistory_wgRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllHistory_wgResponse retVal = ((Belsadex.Service.IService)(this)).GetAllHistory_wg(inValue);
            return retVal.GetAllHistory_wgResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllHis_inv_correctResponse Belsadex.Service.IService.GetAllHis_inv_correct(Belsadex.Service.GetAllHis_inv_correctRequest request) {
            return base.Channel.GetAllHis_inv_correct(request);
        }
        
        public System.Data.DataTable GetAllHis_inv_correct(string cpcode, string filterSql) {
            Belsadex.Service.GetAllHis_inv_correctRequest inValue = new Belsadex.Service.GetAllHis_inv_correctRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllHis_inv_correctResponse retVal = ((Belsadex.Service.IService)(this)).GetAllHis_inv_correct(inValue);
            return retVal.GetAllHis_inv_correctResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllHis_inv_correct_miniResponse Belsadex.Service.IService.GetAllHis_inv_correct_mini(Belsadex.Service.GetAllHis_inv_correct_miniRequest request) {
            return base.Channel.GetAllHis_inv_correct_mini(request);
        }
        
        public System.Data.DataTable GetAllHis_inv_correct_mini(string cpcode, string filterSql) {
            Belsadex.Service.GetAllHis_inv_correct_miniRequest inValue = new Belsadex.Service.GetAllHis_inv_correct_miniRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllHis_inv_correct_miniResponse retVal = ((Belsadex.Service.IService)(this)).GetAllHis_inv_correct_mini(inValue);
            return retVal.GetAllHis_inv_correct_miniResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllCpcode_zj_tsgzResponse Belsadex.Service.IService.GetAllCpcode_zj_tsgz(Belsadex.Service.GetAllCpcode_zj_tsgzRequest request) {
            return base.Channel.GetAllCpcode_zj_tsgz(request);
        }
        
        public System.Data.DataTable GetAllCpcode_zj_tsgz(string cpcode, string filterSql) {
            Belsadex.Service.GetAllCpcode_zj_tsgzRequest inValue = new Belsadex.Service.GetAllCpcode_zj_tsgzRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllCpcode_zj_tsgzResponse retVal = ((Belsadex.Service.IService)(this)).GetAllCpcode_zj_tsgz(inValue);
            return retVal.GetAllCpcode_zj_tsgzResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetHistoryDateResponse Belsadex.Service.IService.GetHistoryDate(Belsadex.Service.GetHistoryDateRequest request) {
            return base.Channel.GetHistoryDate(request);
        }
        
        public System.Data.DataTable GetHistoryDate() {
            Belsadex.Service.GetHistoryDateRequest inValue = new Belsadex.Service.GetHistoryDateRequest();
            Belsadex.Service.GetHistoryDateResponse retVal = ((Belsadex.Service.IService)(this)).GetHistoryDate(inValue);
            return retVal.GetHistoryDateResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetSBCountResponse Belsadex.Service.IService.GetSBCount(Belsadex.Service.GetSBCountRequest request) {
            return base.Channel.GetSBCount(request);
        }
        
        public int GetSBCount(string cpcode, string year) {
            Belsadex.Service.GetSBCountRequest inValue = new Belsadex.Service.GetSBCountRequest();
            inValue.cpcode = cpcode;
            inValue.year = year;
            Belsadex.Service.GetSBCountResponse retVal = ((Belsadex.Service.IService)(this)).GetSBCount(inValue);
            return retVal.GetSBCountResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetSBCountOfYearResponse Belsadex.Service.IService.GetSBCountOfYear(Belsadex.Service.GetSBCountOfYearRequest request) {
            return base.Channel.GetSBCountOfYear(request);
        }
        
        public int GetSBCountOfYear(string cpcode) {
            Belsadex.Service.GetSBCountOfYearRequest inValue = new Belsadex.Service.GetSBCountOfYearRequest();
            inValue.cpcode = cpcode;
            Belsadex.Service.GetSBCountOfYearResponse retVal = ((Belsadex.Service.IService)(this)).GetSBCountOfYear(inValue);
            return retVal.GetSBCountOfYearResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetSBDateResponse Belsadex.Service.IService.GetSBDate(Belsadex.Service.GetSBDateRequest request) {
            return base.Channel.GetSBDate(request);
        }
        
        public System.DateTime GetSBDate(string cpcode) {
            Belsadex.Service.GetSBDateRequest inValue = new Belsadex.Service.GetSBDateRequest();
            inValue.cpcode = cpcode;
            Belsadex.Service.GetSBDateResponse retVal = ((Belsadex.Service.IService)(this)).GetSBDate(inValue);
            return retVal.GetSBDateResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetTzdResponse Belsadex.Service.IService.GetTzd(Belsadex.Service.GetTzdRequest request) {
            return base.Channel.GetTzd(request);
        }
        
        public System.Data.DataTable GetTzd(string cpcode, string sb_ym, string sb_pc) {
            Belsadex.Service.GetTzdRequest inValue = new Belsadex.Service.GetTzdRequest();
            inValue.cpcode = cpcode;
            inValue.sb_ym = sb_ym;
            inValue.sb_pc = sb_pc;
            Belsadex.Service.GetTzdResponse retVal = ((Belsadex.Service.IService)(this)).GetTzd(inValue);
            return retVal.GetTzdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetDzbaResponse Belsadex.Service.IService.GetDzba(Belsadex.Service.GetDzbaRequest request) {
            return base.Channel.GetDzba(request);
        }
        
        public System.Data.DataTable GetDzba(string cpcode, string sb_ym, string sb_pc) {
            Belsadex.Service.GetDzbaRequest inValue = new Belsadex.Service.GetDzbaRequest();
            inValue.cpcode = cpcode;
            inValue.sb_ym = sb_ym;
            inValue.sb_pc = sb_pc;
            Belsadex.Service.GetDzbaResponse retVal = ((Belsadex.Service.IService)(this)).GetDzba(inValue);
            return retVal.GetDzbaResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllSwjgResponse Belsadex.Service.IService.GetAllSwjg(Belsadex.Service.GetAllSwjgRequest request) {
            return base.Channel.GetAllSwjg(request);
        }
        
        public System.Data.DataTable GetAllSwjg(string filterSql) {
            Belsadex.Service.GetAllSwjgRequest inValue = new Belsadex.Service.GetAllSwjgRequest();
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllSwjgResponse retVal = ((Belsadex.Service.IService)(this)).GetAllSwjg(inValue);
            return retVal.GetAllSwjgResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetTssbCookieHeaderResponse Belsadex.Service.IService.GetTssbCookieHeader(Belsadex.Service.GetTssbCookieHeaderRequest request) {
            return base.Channel.GetTssbCookieHeader(request);
        }
        
        public string GetTssbCookieHeader(string cpcode, Belsadex.Tssb.TssbCookieType tssbCookieType) {
            Belsadex.Service.GetTssbCookieHeaderRequest inValue = new Belsadex.Service.GetTssbCookieHeaderRequest();
            inValue.cpcode = cpcode;
            inValue.tssbCookieType = tssbCookieType;
            Belsadex.Service.GetTssbCookieHeaderResponse retVal = ((Belsadex.Service.IService)(this)).GetTssbCookieHeader(inValue);
            return retVal.GetTssbCookieHeaderResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveTssbCookieHeaderResponse Belsadex.Service.IService.SaveTssbCookieHeader(Belsadex.Service.SaveTssbCookieHeaderRequest request) {
            return base.Channel.SaveTssbCookieHeader(request);
        }
        
        public void SaveTssbCookieHeader(string cpcode, string cookieHeader, Belsadex.Tssb.TssbCookieType tssbCookieType) {
            Belsadex.Service.SaveTssbCookieHeaderRequest inValue = new Belsadex.Service.SaveTssbCookieHeaderRequest();
            inValue.cpcode = cpcode;
            inValue.cookieHeader = cookieHeader;
            inValue.tssbCookieType = tssbCookieType;
            Belsadex.Service.SaveTssbCookieHeaderResponse retVal = ((Belsadex.Service.IService)(this)).SaveTssbCookieHeader(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.DelCkshResponse Belsadex.Service.IService.DelCksh(Belsadex.Service.DelCkshRequest request) {
            return base.Channel.DelCksh(request);
        }
        
        public void DelCksh(string cpcode, string sb_no, string busicode) {
            Belsadex.Service.DelCkshRequest inValue = new Belsadex.Service.DelCkshRequest();
            inValue.cpcode = cpcode;
            inValue.sb_no = sb_no;
            inValue.busicode = busicode;
            Belsadex.Service.DelCkshResponse retVal = ((Belsadex.Service.IService)(this)).DelCksh(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllCkshResponse Belsadex.Service.IService.GetAllCksh(Belsadex.Service.GetAllCkshRequest request) {
            return base.Channel.GetAllCksh(request);
        }
        
        public System.Data.DataTable GetAllCksh(string nsrsbh, string FilterSql) {
            Belsadex.Service.GetAllCkshRequest inValue = new Belsadex.Service.GetAllCkshRequest();
            inValue.nsrsbh = nsrsbh;
            inValue.FilterSql = FilterSql;
            Belsadex.Service.GetAllCkshResponse retVal = ((Belsadex.Service.IService)(this)).GetAllCksh(inValue);
            return retVal.GetAllCkshResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveCkshResponse Belsadex.Service.IService.SaveCksh(Belsadex.Service.SaveCkshRequest request) {
            return base.Channel.SaveCksh(request);
        }
        
        public void SaveCksh(System.Data.DataTable table) {
            Belsadex.Service.SaveCkshRequest inValue = new Belsadex.Service.SaveCkshRequest();
            inValue.table = table;
            Belsadex.Service.SaveCkshResponse retVal = ((Belsadex.Service.IService)(this)).SaveCksh(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetCkfp_Cksh_sc_cdResponse Belsadex.Service.IService.GetCkfp_Cksh_sc_cd(Belsadex.Service.GetCkfp_Cksh_sc_cdRequest request) {
            return base.Channel.GetCkfp_Cksh_sc_cd(request);
        }
        
        public System.Data.DataTable GetCkfp_Cksh_sc_cd(string cpcode, string ckfp_ID) {
            Belsadex.Service.GetCkfp_Cksh_sc_cdRequest inValue = new Belsadex.Service.GetCkfp_Cksh_sc_cdRequest();
            inValue.cpcode = cpcode;
            inValue.ckfp_ID = ckfp_ID;
            Belsadex.Service.GetCkfp_Cksh_sc_cdResponse retVal = ((Belsadex.Service.IService)(this)).GetCkfp_Cksh_sc_cd(inValue);
            return retVal.GetCkfp_Cksh_sc_cdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllSwCmcodeResponse Belsadex.Service.IService.GetAllSwCmcode(Belsadex.Service.GetAllSwCmcodeRequest request) {
            return base.Channel.GetAllSwCmcode(request);
        }
        
        public System.Data.DataTable GetAllSwCmcode(string cpcode, string filterSql) {
            Belsadex.Service.GetAllSwCmcodeRequest inValue = new Belsadex.Service.GetAllSwCmcodeRequest();
            inValue.cpcode = cpcode;
            inValue.filterSql = filterSql;
            Belsadex.Service.GetAllSwCmcodeResponse retVal = ((Belsadex.Service.IService)(this)).GetAllSwCmcode(inValue);
            return retVal.GetAllSwCmcodeResult;
        }
        
        public System.DateTime GetServerDateTime() {
            return base.Channel.GetServerDateTime();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.SaveCasbResponse Belsadex.Service.IService.SaveCasb(Belsadex.Service.SaveCasbRequest request) {
            return base.Channel.SaveCasb(request);
        }
        
        public void SaveCasb(string cpcode, string sb_ym, string sb_pc, int sb_flag, System.DateTime sb_date) {
            Belsadex.Service.SaveCasbRequest inValue = new Belsadex.Service.SaveCasbRequest();
            inValue.cpcode = cpcode;
            inValue.sb_ym = sb_ym;
            inValue.sb_pc = sb_pc;
            inValue.sb_flag = sb_flag;
            inValue.sb_date = sb_date;
            Belsadex.Service.SaveCasbResponse retVal = ((Belsadex.Service.IService)(this)).SaveCasb(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Belsadex.Service.GetAllBgdCloudDocumentResponse Belsadex.Service.IService.GetAllBgdCloudDocument(Belsadex.Service.GetAllBgdCloudDocumentRequest request) {
            return base.Channel.GetAllBgdCloudDocument(request);
        }
        
        public System.Data.DataTable GetAllBgdCloudDocument(string cpcode, string FilterSql) {
            Belsadex.Service.GetAllBgdCloudDocumentRequest inValue = new Belsadex.Service.GetAllBgdCloudDocumentRequest();
            inValue.cpcode = cpcode;
            inValue.FilterSql = FilterSql;
            Belsadex.Service.GetAllBgdCloudDocumentResponse retVal = ((Belsadex.Service.IService)(this)).GetAllBgdCloudDocument(inValue);
            return retVal.GetAllBgdCloudDocumentResult;
        }
    }
}
#pragma warning restore 1591
