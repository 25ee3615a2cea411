using System;
using System.Xml;

namespace InvoiceAssistant.AutomaticInvoicing
{
    ///<summary>
    ///数电发票（全面数字化的电子发票）工厂对象
    ///</summary>
    ///<remarks>
    ///文件结构和拆分规则同电子发票；数电发票的销方地址、电话分列（XSF_DZ、XSF_DH），
    ///项目名称按“*商品编码简称*商品名称”开具。
    ///</remarks>
    public class DigitalElectronicInvoiceFactory : ElectronicInvoiceFactory
    {
        ///<summary>
        ///写入销方信息，地址和电话分列
        ///</summary>
        protected override void AppendSeller(XmlDocument document, XmlElement fpt, Invoice invoice)
        {
            fpt.AppendChild(CreateChildElement(document, "XSF_NSRSBH", invoice.Xfsh));
            fpt.AppendChild(CreateChildElement(document, "XSF_MC", invoice.Xfmc));
            fpt.AppendChild(CreateChildElement(document, "XSF_DZ", invoice.XfAddress));
            fpt.AppendChild(CreateChildElement(document, "XSF_DH", invoice.XfTel));
            fpt.AppendChild(CreateChildElement(document, "XSF_YHZH", invoice.Xfyhzh));
        }

        ///<summary>
        ///项目名称：*商品编码简称*商品名称，没有简称时为商品名称
        ///</summary>
        protected override string GetItemName(InvoiceItem item)
        {
            if (item.Spbmjc == null || item.Spbmjc == "") return item.Spmc;
            return "*" + item.Spbmjc + "*" + item.Spmc;
        }
    }
}
