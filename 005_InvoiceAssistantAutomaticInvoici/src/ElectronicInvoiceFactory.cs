using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace InvoiceAssistant.AutomaticInvoicing
{
    ///<summary>
    ///电子发票工厂对象
    ///</summary>
    ///<remarks>
    ///输出本机开票软件导入的电子发票开具文件：business(FPKJ) → REQUEST_COMMON_FPKJ → COMMON_FPKJ_FPT（发票头）
    ///和 COMMON_FPKJ_XMXXS → COMMON_FPKJ_XMXX（项目行）。按 DataSet 读取时发票头是第3张表（电子发票自动开票日志读取
    ///FPQQLSH、GMF_MC、GMF_NSRSBH、HJJE、HJSE）。金额均为不含税金额。拆分规则同纸质发票工厂。
    ///</remarks>
    public class ElectronicInvoiceFactory : InvoiceFactory
    {
        ///<summary>
        ///拆分后的一个发票行：商品、数量和金额（金额是否含税同 IsIncludeTaxAmount）
        ///</summary>
        private class InvoiceLine
        {
            public InvoiceItem Item;
            public decimal Sl;
            public decimal Je;
        }

        private decimal amountUpperLimit = 0;
        private bool isSupportList = true;
        private bool isIncludeTaxAmount = true;
        private bool isSupportAllTaxRate = true;
        private InvoiceCollection invoiceList = new InvoiceCollection();

        ///<summary>
        ///发票最大行数（不支持清单时）
        ///</summary>
        private int maxRow = 8;

        ///<summary>
        ///发票开票上限金额
        ///</summary>
        public decimal AmountUpperLimit
        {
            get { return amountUpperLimit; }
            set { amountUpperLimit = value; }
        }

        ///<summary>
        ///发票是否支持清单
        ///</summary>
        public bool IsSupportList
        {
            get { return isSupportList; }
            set { isSupportList = value; }
        }

        ///<summary>
        ///发票是否支持混合税率
        ///</summary>
        public bool IsSupportAllTaxRate
        {
            get { return isSupportAllTaxRate; }
            set { isSupportAllTaxRate = value; }
        }

        ///<summary>
        ///发票金额是否包含税额
        ///</summary>
        public bool IsIncludeTaxAmount
        {
            get { return isIncludeTaxAmount; }
            set { isIncludeTaxAmount = value; }
        }

        ///<summary>
        ///发票对象集合
        ///</summary>
        public InvoiceCollection InvoiceList
        {
            get { return invoiceList; }
        }

        ///<summary>
        ///创建子节点，文本为空时为空节点
        ///</summary>
        protected XmlElement CreateChildElement(XmlDocument document, string name, string innerText)
        {
            XmlElement element = document.CreateElement(name);
            if (innerText != null && innerText != "") element.InnerText = innerText;
            return element;
        }

        private void CheckData()
        {
            if (AmountUpperLimit <= 0) throw new Exception("未设置单份发票的开票上限金额！");
            if (invoiceList.Count == 0) throw new Exception("未包含发票列表！");
        }

        ///<summary>
        ///校准单价，保证单价x数量=金额
        ///</summary>
        private decimal GetCheckPrice(decimal sl, decimal dj, decimal je)
        {
            dj = Math.Round(dj, 10, MidpointRounding.AwayFromZero);
            if (sl == 0 || Math.Round(sl * dj, 2, MidpointRounding.AwayFromZero) == je)
                return dj;
            else
                return Math.Round(je / sl, 10, MidpointRounding.AwayFromZero);
        }

        ///<summary>
        ///把一张发票按税率、行数和开票上限金额拆分成多份，每份不超过 AmountUpperLimit - 1
        ///</summary>
        private List<List<InvoiceLine>> SplitInvoice(Invoice invoice)
        {
            List<List<InvoiceLine>> result = new List<List<InvoiceLine>>();
            //不支持混合税率时每个税率单独开票，-1 表示不按税率分
            List<decimal> slvList = new List<decimal>();
            foreach (InvoiceItem item in invoice.Spxx)
            {
                if (IsSupportAllTaxRate)
                {
                    slvList.Add(-1);
                    break;
                }
                if (slvList.IndexOf(item.Slv) == -1) slvList.Add(item.Slv);
            }
            foreach (decimal slv in slvList)
            {
                List<InvoiceLine> lines = null;
                decimal currentSumMoney = 0.00M;
                bool reset = true;
                foreach (InvoiceItem item in invoice.Spxx)
                {
                    if (slv != -1 && item.Slv != slv) continue;
                    decimal currentMoney = item.Je;//当前品名剩余金额
                    decimal goodsNum = item.Sl;//当前品名剩余数量
                    while (currentMoney > 0)
                    {
                        //行数已满时另开一份发票，上限金额从新发票算起
                        if (!IsSupportList && lines != null && lines.Count >= maxRow)
                        {
                            reset = true;
                            currentSumMoney = 0;
                        }
                        decimal splitMoney = 0;
                        if (currentSumMoney + currentMoney >= AmountUpperLimit)
                        {
                            if (currentSumMoney >= AmountUpperLimit - 1)
                            {
                                if (currentMoney >= AmountUpperLimit) splitMoney = AmountUpperLimit - 1;
                                reset = true;
                            }
                            else
                                splitMoney = (AmountUpperLimit - 1) - currentSumMoney;
                        }
                        if (reset)
                        {
                            reset = false;
                            currentSumMoney = 0;
                            lines = new List<InvoiceLine>();
                            result.Add(lines);
                        }
                        InvoiceLine line = new InvoiceLine();
                        line.Item = item;
                        if (splitMoney > 0)
                        {
                            //拆分的金额取整数量，不足一个数量时按比例保留4位小数
                            decimal sl = Math.Floor(splitMoney / item.Je * item.Sl);
                            if (sl == 0)
                                line.Sl = Math.Round(splitMoney / item.Je * item.Sl, 4, MidpointRounding.AwayFromZero);
                            else
                            {
                                splitMoney = Math.Round(item.Dj * sl, 2, MidpointRounding.AwayFromZero);
                                line.Sl = sl;
                            }
                            line.Je = splitMoney;
                            reset = true;
                            currentSumMoney = 0;
                            currentMoney = currentMoney - splitMoney;
                            goodsNum = goodsNum - line.Sl;
                        }
                        else
                        {
                            line.Sl = goodsNum;
                            line.Je = currentMoney;
                            currentSumMoney = currentSumMoney + currentMoney;
                            currentMoney = 0;
                        }
                        lines.Add(line);
                    }
                }
            }
            return result;
        }

        ///<summary>
        ///写入销方信息
        ///</summary>
        protected virtual void AppendSeller(XmlDocument document, XmlElement fpt, Invoice invoice)
        {
            fpt.AppendChild(CreateChildElement(document, "XSF_NSRSBH", invoice.Xfsh));
            fpt.AppendChild(CreateChildElement(document, "XSF_MC", invoice.Xfmc));
            fpt.AppendChild(CreateChildElement(document, "XSF_DZDH", invoice.Xfdzdh));
            fpt.AppendChild(CreateChildElement(document, "XSF_YHZH", invoice.Xfyhzh));
        }

        ///<summary>
        ///项目名称
        ///</summary>
        protected virtual string GetItemName(InvoiceItem item)
        {
            return item.Spmc;
        }

        ///<summary>
        ///创建一份发票的开具请求节点
        ///</summary>
        private XmlElement CreateRequestElement(XmlDocument document, Invoice invoice, List<InvoiceLine> lines, string fpqqlsh)
        {
            XmlElement request = document.CreateElement("REQUEST_COMMON_FPKJ");
            request.SetAttribute("class", "REQUEST_COMMON_FPKJ");
            XmlElement fpt = document.CreateElement("COMMON_FPKJ_FPT");
            request.AppendChild(fpt);
            XmlElement xmxxs = document.CreateElement("COMMON_FPKJ_XMXXS");
            xmxxs.SetAttribute("class", "COMMON_FPKJ_XMXX");
            xmxxs.SetAttribute("size", lines.Count.ToString());
            request.AppendChild(xmxxs);

            decimal hjje = 0.00M, hjse = 0.00M;
            foreach (InvoiceLine line in lines)
            {
                InvoiceItem item = line.Item;
                decimal je, se, dj;
                if (IsIncludeTaxAmount)
                {
                    //含税金额拆分为金额和税额，尾差计入金额
                    je = Math.Round(line.Je / (1 + item.Slv), 2, MidpointRounding.AwayFromZero);
                    se = Math.Round(je * item.Slv, 2, MidpointRounding.AwayFromZero);
                    je = je + (line.Je - (je + se));
                    dj = GetCheckPrice(line.Sl, item.Dj / (1 + item.Slv), je);
                }
                else
                {
                    je = line.Je;
                    se = Math.Round(je * item.Slv, 2, MidpointRounding.AwayFromZero);
                    dj = GetCheckPrice(line.Sl, item.Dj, je);
                }
                hjje += je;
                hjse += se;

                XmlElement xmxx = document.CreateElement("COMMON_FPKJ_XMXX");
                xmxxs.AppendChild(xmxx);
                xmxx.AppendChild(CreateChildElement(document, "FPHXZ", item.Fphxz));
                xmxx.AppendChild(CreateChildElement(document, "SPBM", item.Spbm));
                xmxx.AppendChild(CreateChildElement(document, "XMMC", GetItemName(item)));
                xmxx.AppendChild(CreateChildElement(document, "GGXH", item.Ggxh));
                xmxx.AppendChild(CreateChildElement(document, "DW", item.Jldw));
                xmxx.AppendChild(CreateChildElement(document, "XMSL", line.Sl.ToString("0.################")));
                xmxx.AppendChild(CreateChildElement(document, "XMDJ", dj.ToString("0.################")));
                xmxx.AppendChild(CreateChildElement(document, "XMJE", je.ToString("0.00")));
                xmxx.AppendChild(CreateChildElement(document, "SL", item.Slv.ToString()));
                xmxx.AppendChild(CreateChildElement(document, "SE", se.ToString("0.00")));
                xmxx.AppendChild(CreateChildElement(document, "YHZCBS", item.Syyhzcbz));
                xmxx.AppendChild(CreateChildElement(document, "LSLBS", item.Lslbz));
                xmxx.AppendChild(CreateChildElement(document, "ZZSTSGL", item.Yhzcsm));
                xmxx.AppendChild(CreateChildElement(document, "KCE", item.Kce.ToString()));
            }

            fpt.AppendChild(CreateChildElement(document, "FPQQLSH", fpqqlsh));
            fpt.AppendChild(CreateChildElement(document, "KPLX", invoice.Kplx));
            AppendSeller(document, fpt, invoice);
            fpt.AppendChild(CreateChildElement(document, "GMF_NSRSBH", invoice.Gfsh));
            fpt.AppendChild(CreateChildElement(document, "GMF_MC", invoice.Gfmc));
            fpt.AppendChild(CreateChildElement(document, "GMF_DZDH", invoice.Gfdzdh));
            fpt.AppendChild(CreateChildElement(document, "GMF_YHZH", invoice.Gfyhzh));
            fpt.AppendChild(CreateChildElement(document, "KPR", invoice.Kpr));
            fpt.AppendChild(CreateChildElement(document, "SKR", invoice.Skr));
            fpt.AppendChild(CreateChildElement(document, "FHR", invoice.Fhr));
            fpt.AppendChild(CreateChildElement(document, "JSHJ", (hjje + hjse).ToString("0.00")));
            fpt.AppendChild(CreateChildElement(document, "HJJE", hjje.ToString("0.00")));
            fpt.AppendChild(CreateChildElement(document, "HJSE", hjse.ToString("0.00")));
            fpt.AppendChild(CreateChildElement(document, "BZ", invoice.Bz));
            return request;
        }

        ///<summary>
        ///创建开具文件
        ///</summary>
        private XmlDocument CreateDocument()
        {
            XmlDocument document = new XmlDocument();
            document.AppendChild(document.CreateXmlDeclaration("1.0", "GBK", null));
            XmlElement business = document.CreateElement("business");
            business.SetAttribute("id", "FPKJ");
            business.SetAttribute("comment", "发票开具");
            document.AppendChild(business);
            return document;
        }

        ///<summary>
        ///输出多个xml文件，每份发票一个文件：文件名_1.xml、文件名_2.xml……
        ///</summary>
        ///<param name="xmlFileName">xml文件名称</param>
        ///<returns>xml文件列表</returns>
        public string[] OutputMultipleXmlFile(string xmlFileName)
        {
            CheckData();
            List<string> list = new List<string>();
            string directory = Path.GetDirectoryName(Path.GetFullPath(xmlFileName));
            string fileName = Path.GetFileNameWithoutExtension(xmlFileName);
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
            int nowNum = 0;
            foreach (Invoice invoice in InvoiceList)
            {
                foreach (List<InvoiceLine> lines in SplitInvoice(invoice))
                {
                    nowNum++;
                    XmlDocument document = CreateDocument();
                    document.DocumentElement.AppendChild(CreateRequestElement(document, invoice, lines, DateTime.Now.ToString("yyyyMMddHHmmssfff") + nowNum.ToString("000")));
                    string outputFileName = Path.Combine(directory, fileName + "_" + nowNum.ToString() + ".xml");
                    document.Save(outputFileName);
                    list.Add(outputFileName);
                }
            }
            return list.ToArray();
        }

        ///<summary>
        ///输出单个xml文件，全部发票在一个文件中
        ///</summary>
        ///<param name="xmlFileName">xml文件名称</param>
        public void OutputSingleXmlFile(string xmlFileName)
        {
            CheckData();
            XmlDocument document = CreateDocument();
            int nowNum = 0;
            foreach (Invoice invoice in InvoiceList)
            {
                foreach (List<InvoiceLine> lines in SplitInvoice(invoice))
                    document.DocumentElement.AppendChild(CreateRequestElement(document, invoice, lines, DateTime.Now.ToString("yyyyMMddHHmmssfff") + (++nowNum).ToString("000")));
            }
            document.Save(xmlFileName);
        }
    }
}
