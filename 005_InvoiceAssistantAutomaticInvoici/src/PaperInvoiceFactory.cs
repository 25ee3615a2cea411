/*
 * Turns the invoices held in InvoiceList into import XML whose root Kp holds a Version and an
 * Fpxx. The Fpxx carries an invoice count in Zsl and one Fp per issued invoice, each with buyer
 * fields and Sph goods rows. Both output methods run the same pass: CheckData first, then for each
 * invoice either one group per distinct tax rate or one group for all items. Each group's items
 * are walked and a new Fp starts whenever a group begins, the row cap is passed or the running
 * amount would reach AmountUpperLimit, with an item split across invoices when needed.
 * OutputMultipleXmlFile saves each Fp to its own numbered file, while OutputSingleXmlFile gathers
 * them all into one document. The settings properties steer this splitting, so they must be set
 * before either call.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace InvoiceAssistant.AutomaticInvoicing
{
    ///<summary>
    ///纸质发票工厂对象
    ///</summary>
    public class PaperInvoiceFactory : InvoiceFactory
    {
        ///<summary>
        ///发票金额上限
        ///</summary>
        private decimal amountUpperLimit = 0;

        ///<summary>
        ///是否支持清单
        ///</summary>
        private bool isSupportList = true;

        ///<summary>
        ///是否包含税额
        ///</summary>
        private bool isIncludeTaxAmount = true;

        ///<summary>
        ///是否支持混合税率
        ///</summary>
        private bool isSupportAllTaxRate = true;

        ///<summary>
        ///发票对象集合
        ///</summary>
        private InvoiceCollection invoiceList = null;

        ///<summary>
        ///发票最大行数
        ///</summary>
        private int maxRow = 8;

        ///<summary>
        ///构造函数
        ///</summary>
        public PaperInvoiceFactory()
        {
            // Every output method runs CheckData, which rejects the zero limit left here, so
            // AmountUpperLimit must be assigned before output; the collection is created here
            // because InvoiceList has no setter and callers fill it in place.
            amountUpperLimit = 0;
            isSupportList = true;
            invoiceList = new InvoiceCollection();
        }

        ///<summary>
        ///发票开票上限金额
        ///</summary>
        public decimal AmountUpperLimit
        {
            // Compared against running sums of item Je values: a row is split only once the open
            // invoice's total would reach this value, and split pieces fill the invoice up to this
            // value minus 1.
            get { return amountUpperLimit; }
            set { amountUpperLimit = value; }
        }

        ///<summary>
        ///发票是否支持清单
        ///</summary>
        public bool IsSupportList
        {
            // False caps each generated Fp at maxRow (8) goods rows in both output methods; true
            // leaves the row count unbounded.
            get { return isSupportList; }
            set { isSupportList = value; }
        }

        ///<summary>
        ///发票是否支持混合税率
        ///</summary>
        public bool IsSupportAllTaxRate
        {
            // False emits each invoice once per distinct item tax rate, so no generated Fp mixes
            // rates; true uses a single group that matches every item.
            get { return isSupportAllTaxRate; }
            set { isSupportAllTaxRate = value; }
        }

        ///<summary>
        ///发票金额是否包含税额
        ///</summary>
        public bool IsIncludeTaxAmount
        {
            // True treats item Je and Dj as tax-inclusive and splits each row into net Je and tax
            // Se; false writes Je as given and Se stays 0.00.
            get { return isIncludeTaxAmount; }
            set { isIncludeTaxAmount = value; }
        }

        ///<summary>
        ///发票对象集合
        ///</summary>
        public InvoiceCollection InvoiceList
        {
            // Read-only reference; add invoices to the returned collection before calling an
            // output method.
            get { return invoiceList; }
        }

        ///<summary>
        ///创建子节点
        ///</summary>
        ///<param name="document">xml文档对象</param>
        ///<param name="name">节点名称</param>
        ///<param name="innerText">节点文本</param>
        ///<returns>子节点对象</returns>
        private XmlElement CreateChildElement(XmlDocument document, string name, string innerText)
        {
            // Null or empty text leaves the element without content, so it is still written, just
            // as an empty element.
            XmlElement element = document.CreateElement(name);
            if (innerText != null && innerText != "") element.InnerText = innerText;
            return element;
        }

        ///<summary>
        ///检查数据
        ///</summary>
        private void CheckData()
        {
            // Throws a plain Exception; either check stops output before any directory or file is
            // touched.
            if (AmountUpperLimit <= 0) throw new Exception("未设置单份发票的开票上限金额！");
            if (invoiceList.Count == 0) throw new Exception("未包含发票列表！");
        }

        ///<summary>
        ///校准含税单价
        ///</summary>
        ///<param name="sl">数量</param>
        ///<param name="dj">单价</param>
        ///<param name="je">金额</param>
        ///<returns>校准后的含税单价</returns>
        private decimal GetCheckPrice(decimal sl,decimal dj,decimal je)
        {
            //含税单价需要保证单价x数量=金额，否则会导致验证失败
            dj = Math.Round(dj, 10, MidpointRounding.AwayFromZero);
            // The price rounded to 10 places is kept if quantity times price, rounded to cents,
            // reproduces the amount; otherwise it is rederived as amount over quantity. Example:
            // sl 3, dj 10, je 30.01 gives 30.00, which differs, so 30.01 / 3 = 10.0033333333 is
            // returned.
            if (Math.Round(sl * dj, 2, MidpointRounding.AwayFromZero) == je)
                return dj;
            else
                return Math.Round(je / sl, 10, MidpointRounding.AwayFromZero);
        }    

        ///<summary>
        ///获取发票金额（不含税）
        ///</summary>
        ///<param name="je">金额</param>
        ///<param name="slv">税率</param>
        ///<returns>发票金额</returns>
        private decimal GetAmountMoney(decimal je,decimal slv)
        {
            decimal sumMoney = 0.00M;
            decimal sumTaxMoney = 0.00M;
            // A zero rate has no tax share, so the whole amount is net.
            if (slv == 0)
                return je;
            else
            {
                // Net is rounded to cents, tax is rounded from that net, and the net then absorbs
                // any leftover cent so net plus tax equals je. Example: je 100, slv 0.13: 100 /
                // 1.13 gives 88.50, tax 11.505 rounds away from zero to 11.51, and net becomes
                // 88.50 + (100 - 88.50 - 11.51) = 88.49.
                sumMoney = Math.Round(je / (1 + slv), 2, MidpointRounding.AwayFromZero);
                sumTaxMoney = Math.Round(sumMoney * slv, 2, MidpointRounding.AwayFromZero);
                sumMoney = sumMoney + (je - sumMoney - sumTaxMoney);
                return sumMoney;
            }
        }
        
        ///<summary>
        ///输出多个xml文件
        ///</summary>
        ///<param name="xmlFileName">xml文件名称</param>
        ///<returns>xml文件列表</returns>
        public string[] OutputMultipleXmlFile(string xmlFileName)
        {
            //检查数据
            CheckData();

            // Paths of the files saved, in the order they were written.
            List<string> list = new List<string>();

            // Only the directory and base name of xmlFileName are used: the name is replaced
            // before the first save, so output goes to name_1.xml, name_2.xml and so on in that
            // directory.
            string directory = Path.GetDirectoryName(Path.GetFullPath(xmlFileName));
            string fileName = Path.GetFileNameWithoutExtension(xmlFileName);

            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
            // A backslash separator is added because the file paths below are built by plain
            // string concatenation.
            if (!directory.EndsWith("\\"))
                directory = directory + "\\";

            // Counts invoices opened so far across all invoices and rate groups; it gives both the
            // file suffix and the three-digit tail of Djh, so name_3.xml holds the invoice whose
            // Djh ends in 003.
            int nowNum = 0;

            //有多行发票
            foreach (Invoice invoice in InvoiceList)
            {
                // Distinct rates in order of first appearance; decimal equality puts 0.13 and
                // 0.130 in the same group.
                List<decimal> slvList = new List<decimal>();
                if (!IsSupportAllTaxRate)
                {
                    foreach (InvoiceItem item in invoice.Spxx)
                    {
                        if (slvList.IndexOf(item.Slv) == -1)
                            slvList.Add(item.Slv);
                    }
                }
                else
                {
                    // -1 acts as a no-filter marker, so every item falls into one group.
                    slvList.Add(-1);
                }

                // Each group starts with fresh totals and a null document, so its first row always
                // opens a new invoice and a new file.
                for (int i = 0; i < slvList.Count; i++)
                {
                    //一份发票
                    XmlDocument document = null;
                    XmlElement element = null;
                    XmlElement kpxx = null;
                    XmlElement fpxx = null;
                    XmlElement spxx = null;

                    decimal currentSumMoney = 0.00M;//当前发票的总金额
                    decimal currentTaxMoney = 0.00M;//当前品名剩余金额
                    decimal currentMoney = 0.00M;//当前发票金额
                    decimal currentTaxMoney2 = 0.00M;//当前拆分金额
                    // Assigned only in the tax-inclusive branches, so with IsIncludeTaxAmount
                    // false every Se is written as 0.00.
                    decimal taxMoney = 0.00M;//发票品名税额
                    decimal goodsNum = 0.00M;//发票品名数量
                    decimal goodsNum2 = 0.00M;//当前发票品名数量
                    // Asks the current row to close the open invoice and start another; set by a
                    // group's first row, by the row cap, by the amount limit and after every split
                    // row.
                    bool Reset = false;
                    #region 设置发票单份税率
                    XmlElement fpsj = null;
                    XmlElement fp = null;
                    // 1-based row number within the open invoice, written as Xh and reset to 1 on
                    // each new invoice.
                    int j = 1;
                    foreach (InvoiceItem item in invoice.Spxx)
                    {
                        // Items of other rates are skipped here and placed by their own group's
                        // pass.
                        if (slvList[i] != -1)
                        {
                            if (item.Slv != slvList[i])
                                continue;
                        }
                        // The loop runs until the whole item amount is placed; an item with Je of
                        // zero or less writes no row.
                        currentTaxMoney = item.Je;
                        goodsNum = item.Sl;
                        while (currentTaxMoney > 0)
                        {
                            // Without item-list support, an invoice may hold at most maxRow rows.
                            // The ninth row starts a new invoice, whose amount starts from zero.
                            if (!IsSupportList)
                            {
                                if (j > maxRow)
                                {
                                    Reset = true;
                                    currentSumMoney = 0;
                                }
                            }
                            // The first row of a group always opens an invoice, which is also what
                            // creates the group's first document.
                            if (currentSumMoney == 0 && j == 1)
                                Reset = true;
                            // A slice of zero means the rest of the item goes whole onto this row.
                            currentTaxMoney2 = 0;

                            // The check uses >=, so an item that would bring the total to exactly
                            // AmountUpperLimit is split as well.
                            if (currentSumMoney + currentTaxMoney >= AmountUpperLimit)
                            {
                                // The invoice already holds the most it may hold. The row
                                // goes whole onto a new invoice unless it alone reaches the limit,
                                // in which case the new invoice gets a slice of AmountUpperLimit -
                                // 1.
                                if (currentSumMoney >= AmountUpperLimit - 1)
                                {
                                    // Example with limit 10000 and a full invoice: a remainder of
                                    // 25000 gets a slice of 9999 on a fresh invoice, and later
                                    // passes keep slicing until the rest fits, before any
                                    // whole-unit rounding.
                                    if (currentTaxMoney >= AmountUpperLimit)
                                        currentTaxMoney2 = AmountUpperLimit - 1;
                                    // A smaller remainder keeps a slice of 0, so it moves whole
                                    // onto the new invoice as one row.
                                    Reset = true;
                                }
                                else
                                {
                                    // Fills the open invoice up to AmountUpperLimit - 1. Example:
                                    // limit 10000, total 6000 and an item of 7000 give a slice of
                                    // 3999.
                                    currentTaxMoney2 = (AmountUpperLimit - 1) - currentSumMoney;
                                }
                            }
                            if (Reset)
                            {
                                Reset = false;
                                j = 1;
                                currentSumMoney = 0;
                                // The previous invoice is saved only now, when its successor
                                // opens; the last one of each group is saved after the item loop.
                                if (document != null)
                                {
                                    document.Save(xmlFileName);
                                    list.Add(xmlFileName);
                                }

                                // The counter is read before the increment in Djh below, so the
                                // file number and Djh suffix match.
                                xmlFileName = directory + fileName + "_" + (nowNum + 1).ToString() + ".xml";

                                document = new XmlDocument();
                                //加载头部
                                document.AppendChild(document.CreateXmlDeclaration("1.0", "GBK", null));
                                element = document.CreateElement("Kp");
                                document.AppendChild(element);
                                element.AppendChild(CreateChildElement(document, "Version", "3.0"));

                                kpxx = document.CreateElement("Fpxx");
                                element.AppendChild(kpxx);

                                XmlElement zsl = document.CreateElement("Zsl");
                                // Each file holds exactly one Fp, so Zsl is fixed at 1, unlike the
                                // single-file output, which counts.
                                zsl.InnerText = "1";

                                kpxx.AppendChild(zsl);

                                //添加发票
                                fpsj = document.CreateElement("Fpsj");
                                kpxx.AppendChild(fpsj);


                                fp = document.CreateElement("Fp");
                                fpsj.AppendChild(fp);
                                // Djh joins the current time to the millisecond with the running
                                // counter padded to three digits; counts above 999 simply add
                                // digits.
                                fp.AppendChild(CreateChildElement(document, "Djh", DateTime.Now.ToString("yyyyMMddHHmmssfff") + (++nowNum).ToString("000")));
                                fp.AppendChild(CreateChildElement(document, "Gfmc", invoice.Gfmc));
                                fp.AppendChild(CreateChildElement(document, "Gfsh", invoice.Gfsh));
                                fp.AppendChild(CreateChildElement(document, "Gfyhzh", invoice.Gfyhzh));
                                fp.AppendChild(CreateChildElement(document, "Gfdzdh", invoice.Gfdzdh));
                                fp.AppendChild(CreateChildElement(document, "Bz", invoice.Bz));
                                fp.AppendChild(CreateChildElement(document, "Fhr", invoice.Fhr));
                                fp.AppendChild(CreateChildElement(document, "Skr", invoice.Skr));
                                fp.AppendChild(CreateChildElement(document, "Spbmbbh", invoice.Spbmbbh));
                                fp.AppendChild(CreateChildElement(document, "Hsbz", invoice.Hsbz));
                                fp.AppendChild(CreateChildElement(document, "Sgbz", invoice.Sgbz));

                                spxx = document.CreateElement("Spxx");
                                fp.AppendChild(spxx);
                            }
                            // The row goes into the open invoice's Spxx, which the reset block
                            // guarantees exists, since the first row of a group always resets.
                            XmlElement sph = document.CreateElement("Sph");
                            spxx.AppendChild(sph);
                            sph.AppendChild(CreateChildElement(document, "Xh", j.ToString()));
                            sph.AppendChild(CreateChildElement(document, "Spmc", item.Spmc));
                            sph.AppendChild(CreateChildElement(document, "Ggxh", item.Ggxh));
                            sph.AppendChild(CreateChildElement(document, "Jldw", item.Jldw));
                            sph.AppendChild(CreateChildElement(document, "Spbm", item.Spbm));
                            sph.AppendChild(CreateChildElement(document, "Qyspbm", item.Qyspbm));
                            sph.AppendChild(CreateChildElement(document, "Syyhzcbz", item.Syyhzcbz));
                            sph.AppendChild(CreateChildElement(document, "Lslbz", item.Lslbz));
                            sph.AppendChild(CreateChildElement(document, "Yhzcsm", item.Yhzcsm));
                            // A positive slice puts only part of the item on this row, with the
                            // quantity split in proportion to the amount.
                            if (currentTaxMoney2 > 0)
                            {
                                if (IsIncludeTaxAmount)
                                {
                                    //重新拆第一个品行后,发票金额大于发票开票限额
                                    decimal sl = Math.Floor(currentTaxMoney2 / item.Je * item.Sl);
                                    // A slice worth at least one unit is floored to whole units
                                    // and recomputed as unit price times units, so it can shrink
                                    // and the rest moves on. Example: slice 3999 of an item with
                                    // Je 7000, Sl 70, Dj 100 gives 39 units and a slice of 3900.
                                    if (sl == 0)
                                    {
                                        // A slice worth less than one unit keeps its amount and
                                        // takes a fractional quantity rounded to four places.
                                        goodsNum2 = Math.Round(currentTaxMoney2 / item.Je * item.Sl, 4, MidpointRounding.AwayFromZero);
                                    }
                                    else
                                    {
                                        currentTaxMoney2 = Math.Round(item.Dj * sl, 2, MidpointRounding.AwayFromZero);
                                        goodsNum2 = sl;
                                    }


                                    // Same cent split as GetAmountMoney; continuing the example at
                                    // rate 0.13, 3900 / 1.13 gives net 3451.33 and tax 448.67,
                                    // which already sum to 3900.
                                    currentMoney = Math.Round(currentTaxMoney2 / (1 + item.Slv), 2, MidpointRounding.AwayFromZero);
                                    taxMoney = Math.Round(currentMoney * item.Slv, 2, MidpointRounding.AwayFromZero);
                                    currentMoney = currentMoney + (currentTaxMoney2 - (currentMoney + taxMoney));


                                    sph.AppendChild(CreateChildElement(document, "Sl", goodsNum2.ToString("0.################")));
                                    // The tax-inclusive unit price is converted to net before
                                    // GetCheckPrice checks it against the rounded net amount.
                                    sph.AppendChild(CreateChildElement(document, "Dj", GetCheckPrice(goodsNum2, item.Dj / (1 + item.Slv), currentMoney).ToString("0.################")));
                                    sph.AppendChild(CreateChildElement(document, "Je", currentMoney.ToString()));
                                    sph.AppendChild(CreateChildElement(document, "Se", taxMoney.ToString()));
                                }
                                else
                                {
                                    //重新拆第一个品行后,发票金额大于发票开票限额
                                    decimal sl = Math.Floor(currentTaxMoney2 / item.Je * item.Sl);
                                    // Without tax the slice is itself the net amount, sized by the
                                    // same whole-unit rule.
                                    if (sl == 0)
                                    {
                                        currentMoney = currentTaxMoney2;
                                        goodsNum2 = Math.Round(currentTaxMoney2 / item.Je * item.Sl, 4, MidpointRounding.AwayFromZero);
                                    }
                                    else
                                    {
                                        currentTaxMoney2 = Math.Round(item.Dj * sl, 2, MidpointRounding.AwayFromZero);
                                        currentMoney = currentTaxMoney2;
                                        goodsNum2 = sl;
                                    }

                                    sph.AppendChild(CreateChildElement(document, "Sl", goodsNum2.ToString("0.################")));
                                    sph.AppendChild(CreateChildElement(document, "Dj", GetCheckPrice(goodsNum2, item.Dj, currentMoney).ToString("0.################")));
                                    sph.AppendChild(CreateChildElement(document, "Je", currentMoney.ToString()));
                                    sph.AppendChild(CreateChildElement(document, "Se", taxMoney.ToString()));
                                }
                                // A split row always closes its invoice and the rest of the item
                                // opens the next one; in the example 3100 and 31 units remain for
                                // it.
                                Reset = true;
                                currentSumMoney = 0;
                                currentTaxMoney = currentTaxMoney - currentTaxMoney2;
                                goodsNum = goodsNum - goodsNum2;
                            }
                            else
                            {
                                // The whole remainder fits, so it is written with the remaining
                                // quantity, which after a split is the item quantity minus the
                                // units already placed.
                                if (IsIncludeTaxAmount)
                                {
                                    currentMoney = Math.Round(currentTaxMoney / (1 + item.Slv), 2, MidpointRounding.AwayFromZero);
                                    taxMoney = Math.Round(currentMoney * item.Slv, 2, MidpointRounding.AwayFromZero);
                                    currentMoney = currentMoney + (currentTaxMoney - (currentMoney + taxMoney));
                                    //需要重新计算单价
                                    sph.AppendChild(CreateChildElement(document, "Sl", goodsNum.ToString("0.################")));
                                    sph.AppendChild(CreateChildElement(document, "Dj", GetCheckPrice(goodsNum, item.Dj / (1 + item.Slv), currentMoney).ToString("0.################")));
                                    sph.AppendChild(CreateChildElement(document, "Je", currentMoney.ToString()));
                                    sph.AppendChild(CreateChildElement(document, "Se", taxMoney.ToString()));
                                }
                                else
                                {
                                    // Without tax the amount is written unchanged and the price is
                                    // only checked against it.
                                    currentMoney = currentTaxMoney;
                                    sph.AppendChild(CreateChildElement(document, "Sl", goodsNum.ToString("0.################")));
                                    sph.AppendChild(CreateChildElement(document, "Dj", GetCheckPrice(goodsNum, item.Dj, currentMoney).ToString("0.################")));
                                    sph.AppendChild(CreateChildElement(document, "Je", currentMoney.ToString()));
                                    sph.AppendChild(CreateChildElement(document, "Se", taxMoney.ToString()));
                                }
                                // Only unsplit rows add to the running total, because a split row
                                // resets it to zero.
                                currentSumMoney = currentSumMoney + currentTaxMoney;
                                currentTaxMoney = 0;
                                goodsNum = 0;
                            }
                            // Slv and Kce close every row after the amount fields, whichever
                            // branch wrote them.
                            sph.AppendChild(CreateChildElement(document, "Slv", item.Slv.ToString()));
                            sph.AppendChild(CreateChildElement(document, "Kce", item.Kce.ToString()));

                            j = j + 1;
                        }

                    }
                    #endregion 设置发票单份税率
                    // Saves the last invoice of this rate group; earlier ones were saved when
                    // their successors opened.
                    document.Save(xmlFileName);
                    list.Add(xmlFileName);
                }
            }
            return list.ToArray();
        }

        ///<summary>
        ///输出单个xml文件
        ///</summary>
        ///<param name="xmlFileName">xml文件名称</param>
        public void OutputSingleXmlFile(string xmlFileName)
        {
            //检查数据
            CheckData();
            // One document holds every generated invoice; unlike the multi-file output, the target
            // directory is not created here.
            XmlDocument document = new XmlDocument();
            //添加头部
            document.AppendChild(document.CreateXmlDeclaration("1.0", "GBK", null));
            XmlElement kp = document.CreateElement("Kp");
            document.AppendChild(kp);
            kp.AppendChild(CreateChildElement(document, "Version", "3.0"));
            XmlElement fpxx = document.CreateElement("Fpxx");
            kp.AppendChild(fpxx);
            // Zsl is appended empty now so it precedes the Fpsj nodes; its count is filled in
            // after the loop.
            XmlElement zsl = document.CreateElement("Zsl");
            fpxx.AppendChild(zsl);
            // Counts Fp nodes added; it feeds the Djh suffix and finally Zsl.
            int nowNum = 0;
            //添加发票
            foreach (Invoice invoice in InvoiceList)
            {
                // Grouping and splitting below follow OutputMultipleXmlFile step for step; only
                // what happens on a new invoice differs.
                List<decimal> slvList = new List<decimal>();
                if (!IsSupportAllTaxRate)
                {
                    foreach (InvoiceItem item in invoice.Spxx)
                    {
                        if (slvList.IndexOf(item.Slv) == -1)
                            slvList.Add(item.Slv);
                    }
                }
                else
                {
                    slvList.Add(-1);
                }
                for (int i = 0; i < slvList.Count; i++)
                {
                    decimal currentSumMoney = 0.00M;//当前发票的总金额
                    decimal currentTaxMoney = 0.00M;//当前品名剩余金额
                    decimal currentMoney = 0.00M;//当前发票金额
                    decimal currentTaxMoney2 = 0.00M;//当前拆分金额
                    decimal taxMoney = 0.00M;//发票品名税额
                    decimal goodsNum = 0.00M;//发票品名数量
                    decimal goodsNum2 = 0.00M;//当前发票品名数量
                    bool Reset = false;
                    XmlElement fpsj = null;
                    XmlElement fp = null;
                    XmlElement spxx = null;
                    // Row numbers restart per group and per Fp, while nowNum runs on across the
                    // whole document.
                    int j = 1;
                    foreach (InvoiceItem item in invoice.Spxx)
                    {
                        if (slvList[i] != -1)
                        {
                            if (item.Slv != slvList[i])
                                continue;
                        }
                        currentTaxMoney = item.Je;
                        goodsNum = item.Sl;
                        while (currentTaxMoney > 0)
                        {
                            // Same row cap as the multi-file output: past maxRow rows, the next
                            // row goes into a new Fp.
                            if (!IsSupportList)
                            {
                                if (j > maxRow)
                                {
                                    Reset = true;
                                    currentSumMoney = 0;
                                }
                            }
                            if (currentSumMoney == 0 && j == 1)
                                Reset = true;
                            currentTaxMoney2 = 0;

                            // Same amount limit as the multi-file output, with slices filling an
                            // Fp up to AmountUpperLimit - 1.
                            if (currentSumMoney + currentTaxMoney >= AmountUpperLimit)
                            {
                                if (currentSumMoney >= AmountUpperLimit - 1)
                                {
                                    if (currentTaxMoney >= AmountUpperLimit)
                                        currentTaxMoney2 = AmountUpperLimit - 1;
                                    Reset = true;
                                }
                                else
                                {
                                    currentTaxMoney2 = (AmountUpperLimit - 1) - currentSumMoney;
                                }
                            }
                            // A reset here appends another Fpsj with its Fp to the shared Fpxx
                            // instead of saving and starting a new file.
                            if (Reset)
                            {
                                Reset = false;
                                j = 1;
                                currentSumMoney = 0;

                                //添加发票
                                fpsj = document.CreateElement("Fpsj");
                                fpxx.AppendChild(fpsj);


                                fp = document.CreateElement("Fp");
                                fpsj.AppendChild(fp);
                                fp.AppendChild(CreateChildElement(document, "Djh", DateTime.Now.ToString("yyyyMMddHHmmssfff") + (++nowNum).ToString("000")));
                                fp.AppendChild(CreateChildElement(document, "Gfmc", invoice.Gfmc));
                                fp.AppendChild(CreateChildElement(document, "Gfsh", invoice.Gfsh));
                                fp.AppendChild(CreateChildElement(document, "Gfyhzh", invoice.Gfyhzh));
                                fp.AppendChild(CreateChildElement(document, "Gfdzdh", invoice.Gfdzdh));
                                fp.AppendChild(CreateChildElement(document, "Bz", invoice.Bz));
                                fp.AppendChild(CreateChildElement(document, "Fhr", invoice.Fhr));
                                fp.AppendChild(CreateChildElement(document, "Skr", invoice.Skr));
                                fp.AppendChild(CreateChildElement(document, "Spbmbbh", invoice.Spbmbbh));
                                fp.AppendChild(CreateChildElement(document, "Hsbz", invoice.Hsbz));
                                fp.AppendChild(CreateChildElement(document, "Sgbz", invoice.Sgbz));

                                spxx = document.CreateElement("Spxx");
                                fp.AppendChild(spxx);
                            }
                            XmlElement sph = document.CreateElement("Sph");
                            spxx.AppendChild(sph);
                            sph.AppendChild(CreateChildElement(document, "Xh", j.ToString()));
                            sph.AppendChild(CreateChildElement(document, "Spmc", item.Spmc));
                            sph.AppendChild(CreateChildElement(document, "Ggxh", item.Ggxh));
                            sph.AppendChild(CreateChildElement(document, "Jldw", item.Jldw));
                            sph.AppendChild(CreateChildElement(document, "Spbm", item.Spbm));
                            sph.AppendChild(CreateChildElement(document, "Qyspbm", item.Qyspbm));
                            sph.AppendChild(CreateChildElement(document, "Syyhzcbz", item.Syyhzcbz));
                            sph.AppendChild(CreateChildElement(document, "Lslbz", item.Lslbz));
                            sph.AppendChild(CreateChildElement(document, "Yhzcsm", item.Yhzcsm));

                            // A positive slice writes a partial row with whole-unit or fractional
                            // quantity, as in the multi-file output.
                            if (currentTaxMoney2 > 0)
                            {
                                if (IsIncludeTaxAmount)
                                {
                                    decimal sl = Math.Floor(currentTaxMoney2 / item.Je * item.Sl);
                                    if (sl == 0)
                                    {
                                        goodsNum2 = Math.Round(currentTaxMoney2 / item.Je * item.Sl, 4, MidpointRounding.AwayFromZero);
                                    }
                                    else
                                    {
                                        currentTaxMoney2 = Math.Round(item.Dj * sl, 2, MidpointRounding.AwayFromZero);
                                        goodsNum2 = sl;
                                    }

                                    currentMoney = Math.Round(currentTaxMoney2 / (1 + item.Slv), 2, MidpointRounding.AwayFromZero);
                                    taxMoney = Math.Round(currentMoney * item.Slv, 2, MidpointRounding.AwayFromZero);
                                    currentMoney = currentMoney + (currentTaxMoney2 - (currentMoney + taxMoney));

                                    sph.AppendChild(CreateChildElement(document, "Sl", goodsNum2.ToString("0.################")));
                                    sph.AppendChild(CreateChildElement(document, "Dj", GetCheckPrice(goodsNum2, item.Dj / (1 + item.Slv), currentMoney).ToString("0.################")));
                                    sph.AppendChild(CreateChildElement(document, "Je", currentMoney.ToString()));
                                    sph.AppendChild(CreateChildElement(document, "Se", taxMoney.ToString()));
                                }
                                else
                                {
                                    decimal sl = Math.Floor(currentTaxMoney2 / item.Je * item.Sl);

                                    if (sl == 0)
                                    {
                                        currentMoney = currentTaxMoney2;
                                        goodsNum2 = Math.Round(currentTaxMoney2 / item.Je * item.Sl, 4, MidpointRounding.AwayFromZero);
                                    }
                                    else
                                    {
                                        currentTaxMoney2 = Math.Round(item.Dj * sl, 2, MidpointRounding.AwayFromZero);
                                        currentMoney = currentTaxMoney2;
                                        goodsNum2 = sl;
                                    }

                                    sph.AppendChild(CreateChildElement(document, "Sl", goodsNum2.ToString("0.################")));
                                    sph.AppendChild(CreateChildElement(document, "Dj", GetCheckPrice(goodsNum2, item.Dj, currentMoney).ToString("0.################")));
                                    sph.AppendChild(CreateChildElement(document, "Je", currentMoney.ToString()));
                                    sph.AppendChild(CreateChildElement(document, "Se", taxMoney.ToString()));
                                }
                                // A split row closes this Fp so the rest of the item lands in the
                                // next one.
                                Reset = true;
                                currentSumMoney = 0;
                                currentTaxMoney = currentTaxMoney - currentTaxMoney2;
                                goodsNum = goodsNum - goodsNum2;
                            }
                            else
                            {
                                if (IsIncludeTaxAmount)
                                {
                                    currentMoney = Math.Round(currentTaxMoney / (1 + item.Slv), 2, MidpointRounding.AwayFromZero);
                                    taxMoney = Math.Round(currentMoney * item.Slv, 2, MidpointRounding.AwayFromZero);
                                    currentMoney = currentMoney + (currentTaxMoney - (currentMoney + taxMoney));
                                    //需要重新计算单价
                                    sph.AppendChild(CreateChildElement(document, "Sl", goodsNum.ToString("0.################")));
                                    sph.AppendChild(CreateChildElement(document, "Dj", GetCheckPrice(goodsNum, item.Dj / (1 + item.Slv), currentMoney).ToString("0.################")));
                                    sph.AppendChild(CreateChildElement(document, "Je", currentMoney.ToString()));
                                    sph.AppendChild(CreateChildElement(document, "Se", taxMoney.ToString()));
                                }
                                else
                                {
                                    currentMoney = currentTaxMoney;
                                    sph.AppendChild(CreateChildElement(document, "Sl", goodsNum.ToString("0.################")));
                                    sph.AppendChild(CreateChildElement(document, "Dj", GetCheckPrice(goodsNum, item.Dj, currentMoney).ToString("0.################")));
                                    sph.AppendChild(CreateChildElement(document, "Je", currentMoney.ToString()));
                                    sph.AppendChild(CreateChildElement(document, "Se", taxMoney.ToString()));
                                }
                                // Only unsplit rows add to the running total, since a split row
                                // resets it.
                                currentSumMoney = currentSumMoney + currentTaxMoney;
                                currentTaxMoney = 0;
                                goodsNum = 0;
                            }
                            sph.AppendChild(CreateChildElement(document, "Slv", item.Slv.ToString()));
                            sph.AppendChild(CreateChildElement(document, "Kce", item.Kce.ToString()));
                            j = j + 1;
                        }
                    }
                }
            }
            // Zsl records how many Fp nodes were written, for example 3 after one invoice split in
            // three.
            zsl.InnerText = nowNum.ToString();
            // Nothing is written before this point, so an exception during generation leaves no
            // new file behind.
            document.Save(xmlFileName);
        }
    }
}
