// Data types and enums of the service that no file defines; written from their callers in every part
// (members are the names those callers use; a Chinese name that means a code name has its value), in the form of BelsadexService.cs.
namespace Belsadex.Service {
    using System.Xml.Serialization;
    
    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.datacontract.org/2004/07/BELSADEXService")]
    public class LoginResult {
        [XmlElement(Order=0)]
        public System.DateTime EndDate { get; set; }
        [XmlElement(IsNullable=true, Order=1)]
        public string ErrorMessage { get; set; }
        [XmlElement(IsNullable=true, Order=2)]
        public string RegCode { get; set; }
        [XmlElement(IsNullable=true, Order=3)]
        public string RegName { get; set; }
        [XmlElement(Order=4)]
        public System.DateTime ServerDate { get; set; }
        [XmlElement(Order=5)]
        public int UserID { get; set; }
        [XmlElement(IsNullable=true, Order=6)]
        public string Version { get; set; }
        [XmlElement(Order=7)]
        public VersionType VersionType { get; set; }
    }
    
    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.datacontract.org/2004/07/BELSADEXService")]
    public class RegisterUser {
    }
    
    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.datacontract.org/2004/07/BELSADEXService")]
    public enum VersionType {
        Standard, Professional, Agent, AgentCloud, Provincial,
        Free, Automatic, Intelligent, GSI, TSSB_CY, Cfg, Wm, QTQY, ETQY, RNY_BG, RNY_ALL,
        Normal, Premium, Norvitec, Warmhouse, TaxFree, OverseaDeclaration, BlzznwVersion, DeclarationTaxVersion, InvoiceVersion,
        专业版, 企业版, 集团版, 加贸手册, 备案_单分仓, 报关企业, 报关公司, 货代,
        重卡电子发票_lite, 重卡电子发票_zukeyun, 跨境电子发票_lite, 跨境电子发票_zukeyun,
        Pro = Professional,
        版2 = Professional,
        World = Professional,
        专用版 = Professional,
        版6 = Standard,
        Engineering = Standard,
        加密狗版 = Standard,
        BASE_VERSION = Standard,
        FP = Standard,
        版3 = Agent,
        Lite = Agent,
        私有云 = Agent,
        Qualanor = Agent,
        Department = Agent,
        CENTER = Agent,
        Ym = Agent,
        HB_VERSION = Agent,
        WX = Agent,
        地税 = AgentCloud,
        LiteEngineering = AgentCloud,
        服务版 = AgentCloud,
        JsStandard = AgentCloud,
        ErpFinance = AgentCloud,
        CENTER_3d = AgentCloud,
        金三 = AgentCloud,
        YDF_VERSION = AgentCloud,
        FZ = AgentCloud,
        End = AgentCloud,
    }
    
    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.datacontract.org/2004/07/BELSADEXService")]
    public enum QylxEnum {
        None, SCQY, WMQY, XGMQY, NONE = None, none = None, UNDEFINED = None, Unknow = None, unknown = None, AGENT = XGMQY + 1, BGQT, JISUDS = SCQY, JMQY = BGQT + 1, QYJPB, YBNSR,
        Cfwmcd = WMQY, Local = SCQY, Tssb = SCQY, MasterCop = YBNSR + 1, TradeCop, Mzmt, Sqkj, Wmqy = WMQY, production = SCQY, trade = WMQY, sc = SCQY,
        未知 = None, 基础版 = None, 生产企业 = SCQY, 外贸企业 = WMQY, 小规模企业 = XGMQY, 二代 = SCQY, 网贸 = WMQY, 一般 = Sqkj + 1, 小型, 一般企业 = 一般, 一般增值税企业 = None, 代理记账企业 = 小型,
        企业, 企业所得税, 出口企业, 申报企业, 生产请退税, 综合市场商户, 自理出口,
        外贸 = WMQY,
        生产 = SCQY,
        WM = WMQY,
        SC = SCQY,
        Wm = WMQY,
    }
    
    [System.SerializableAttribute()]
    [XmlType(Namespace="http://schemas.datacontract.org/2004/07/BELSADEXService")]
    public enum CloudDocumentType {
        Bgd, BgdPdf, BgdHwsbPdf, HwdzBgdTxt, BgConsignContract,
        Notice,
        装卸确认,
        电子发票,
        BgdData = Bgd,
        TXT = Bgd,
        报关单申报XML = Bgd,
        PDF = BgdPdf,
        报关单 = BgdPdf,
        报关单申报PDF = BgdPdf,
        HwsbBgd = BgdHwsbPdf,
        HorizontalVisionBgdPdf = BgdHwsbPdf,
        报关横版 = BgdHwsbPdf,
        报关单申报横版PDF = BgdHwsbPdf,
        HwsbBgdData = HwdzBgdTxt,
        WinXml = HwdzBgdTxt,
        BgdHwsb = HwdzBgdTxt,
        报关单申报横版XML = HwdzBgdTxt,
        OnlineConsignContractPdf = BgConsignContract,
        委托报关协议 = BgConsignContract,
        NoticeBgd = Notice,
        NoticePdf = Notice,
        放行通知单 = Notice,
        放行通知单申请 = Notice,
    }
}
