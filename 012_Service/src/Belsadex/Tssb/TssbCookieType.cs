// Which login's cookie header the service keeps (Get/SaveTssbCookieHeader). Its users name it in
// Belsadex.Tssb; it stands here because ServiceClient sends it. Members are the names its callers use.
namespace Belsadex.Tssb {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/BELSADEXService")]
    public enum TssbCookieType {
        WebTssb, TssbAgent, SingleWindow, DZKP, DZKY, WLSB, Electronic_Export, OFFLINE_TSSB, MDT_TSSB_COOKIE_HEADER,
        wmbw, InvoiceServer, Zzsfpcy3_0, 电子税务局,
        Single = SingleWindow,
    }
}
