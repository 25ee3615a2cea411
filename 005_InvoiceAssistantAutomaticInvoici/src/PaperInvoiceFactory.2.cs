/*
 * Builds import XML for paper invoices from InvoiceList, splitting goods lines so that each
 * generated invoice stays under AmountUpperLimit. Callers set AmountUpperLimit and fill
 * InvoiceList first. They then call OutputSingleXmlFile, which writes one document holding every
 * generated invoice, or OutputMultipleXmlFile, which writes one file per invoice. Both methods
 * call CheckData and then run the same loop. In that loop, the running total curJe and the row
 * counter xh decide when a new Fp element starts: on a source invoice's first row, past maxRow
 * rows when lists are off, on a tax-rate change when mixed rates are off, and after any row that
 * was cut at the limit.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;

namespace InvoiceAssistant.AutomaticInvoicing
{
	/// <summary>
	/// 纸质发票工厂类
	/// </summary>
	public class PaperInvoiceFactory : InvoiceFactory
	{
		/// <summary>
		/// Starts at 0, and CheckData rejects any value of 0 or less, so callers must set it.
		/// </summary>
		private decimal amountUpperLimit;
		private InvoiceCollection invoiceList;
		private bool isSupportList = true;
		private bool isIncludeTaxAmount = true;
		private bool isSupportAllTaxRate = true;
		/// <summary>
		/// The number of rows per invoice when IsSupportList is false; a ninth row starts a new
		/// invoice.
		/// </summary>
		private int maxRow = 8;

		public PaperInvoiceFactory()
		{
			amountUpperLimit = 0;
			isSupportList = true;
			invoiceList = new InvoiceCollection();
		}

		/// <summary>
		/// 单份发票开票上限金额
		/// </summary>
		public decimal AmountUpperLimit
		{
			get{return amountUpperLimit;}
			set{amountUpperLimit = value;}
		}

		/// <summary>
		/// 是否支持清单
		/// </summary>
		public bool IsSupportList
		{
			get{return isSupportList;}
			set{isSupportList = value;}
		}

		/// <summary>
		/// 发票种类是否支持不同税率混开
		/// </summary>
		public bool IsSupportAllTaxRate
		{
			get{return isSupportAllTaxRate;}
			set{isSupportAllTaxRate = value;}
		}

		/// <summary>
		/// 是否包含金税应从金额中扣除税额
		/// </summary>
		public bool IsIncludeTaxAmount
		{
			get{return isIncludeTaxAmount;}
			set{isIncludeTaxAmount = value;}
		}

		/// <summary>
		/// 发票列表
		/// </summary>
		public InvoiceCollection InvoiceList
		{
			get{return invoiceList;}
		}

		/// <summary>
		/// A null or empty text leaves the element without content, so it is written as an empty
		/// element.
		/// </summary>
		private XmlElement CreateChildElement(XmlDocument document, string name, string innerText)
		{
			XmlElement element = document.CreateElement(name);
			if(innerText != null && innerText != "")
			{
				element.InnerText = innerText;
			}
			return element;
		}

		/// <summary>
		/// Both output methods call this check before they write anything.
		/// </summary>
		private void CheckData()
		{
			if(AmountUpperLimit <= 0)
			{
				throw new Exception("未设置单份发票的开票上限金额！");
			}
			if(invoiceList.Count == 0)
			{
				throw new Exception("未包含发票列表！");
			}
		}

		/// <summary>
		/// Returns a unit price whose product with sl, rounded to 2 places, reproduces je. The
		/// given price is kept when it already does this; otherwise je / sl is used. For example,
		/// sl 3 and dj 3.333 give 9.999, which rounds to 10.00, so for je 10.00 the price 3.333 is
		/// kept. For je 10.01 the result is 3.3366666667. With sl 0 and a non-zero je, the division
		/// throws.
		/// </summary>
		private decimal GetCheckPrice(decimal sl, decimal dj, decimal je)
		{
			dj = Math.Round(dj, 10, MidpointRounding.AwayFromZero);
			if(Math.Round(sl * dj, 2, MidpointRounding.AwayFromZero) == je)
			{
				return dj;
			}
			else
			{
				return Math.Round(je / sl, 10, MidpointRounding.AwayFromZero);
			}
		}

		/// <summary>
		/// Splits a tax-inclusive amount into net and tax, then adds the rounding leftover to the
		/// net part so that net plus tax equals je. For je 100 and slv 0.13, the net 88.50 gives a
		/// tax of 11.51; the leftover of -0.01 makes the net 88.49.
		/// </summary>
		private decimal GetAmountMoney(decimal je, decimal slv)
		{
			decimal rs = 0.00M;
			decimal se = 0.00M;
			if(slv == 0)
				return je;
			rs = Math.Round(je / (1 + slv), 2, MidpointRounding.AwayFromZero);
			se = Math.Round(rs * slv, 2, MidpointRounding.AwayFromZero);
			rs += je - (rs + se);

			return rs;
		}

		/// <summary>
		/// Files are named prefix_1.xml, prefix_2.xml and so on, in the folder of xmlFileName; the
		/// given name itself is not written. The method returns the saved paths in order.
		/// </summary>
		public string[] OutputMultipleXmlFile(string xmlFileName)
		{
            CheckData();
            List<string> files = new List<string>();
            string folderName = Path.GetDirectoryName(Path.GetFullPath(xmlFileName));
			string prefixName = Path.GetFileNameWithoutExtension(xmlFileName);
			if (!Directory.Exists(folderName))
			{
				Directory.CreateDirectory(folderName);
			}
			if(!folderName.EndsWith("\\"))
			{
				folderName += "\\";
			}

			// These hold the open elements of the current document across passes, so later rows of
			// the same invoice are appended to the same Spxx.
			XmlDocument document = null;
			XmlElement rootElement = null;
			XmlElement fpxxElement = null;
			XmlElement zslElement = null;
			XmlElement fpsjElement = null;
			XmlElement fpElement = null;
			XmlElement spxxElement = null;
			int index = 0;
			decimal curJe = 0.00M;
			decimal leftJe = 0.00M;
			decimal se = 0.00M;

			decimal je = 0.00M;
			decimal fpse = 0.00M;
			decimal sl = 0.00M;
			decimal splitSl = 0.00M;

			foreach(Invoice item in InvoiceList)
			{
				bool isNewInvoice = false;
				XmlElement sphElement = null;
				// Each source invoice restarts xh at 1 and curJe at 0. The check below therefore
				// opens a new Fp for its first row, so a generated invoice never mixes two source
				// invoices.
				int xh = 1;
				decimal curSlv = -1;
				curJe = 0.00M;
				foreach(InvoiceItem subItem in item.Spxx)
				{
					// leftJe and sl track the amount and quantity of this line still to be
					// written. Each pass writes one row, and a line whose Je is 0 or less writes
					// none.
					leftJe = subItem.Je;
					sl = subItem.Sl;

					while(leftJe > 0)
					{
						if(!IsSupportList && xh > maxRow)
						{
							isNewInvoice = true;
						}
						if(!IsSupportAllTaxRate)
						{
							// A curSlv of -1 means no rate has been seen yet in this source
							// invoice.
							if(curSlv != -1 && curSlv != subItem.Slv)
							{
								isNewInvoice = true;
							}
							curSlv = subItem.Slv;
						}
						if(curJe == 0 && xh == 1)
						{
							isNewInvoice = true;
						}
						
						if(isNewInvoice)
						{
							curJe = 0.00M;
						}
						se = 0.00M;
						// Example with a limit of 10000 and a 25000 line on a fresh invoice: se
						// becomes 9999 and leaves 15001, the next invoice again takes 9999 and
						// leaves 5002, and 5002 then fits whole. Whole-unit rounding below can
						// change each share.
						if(curJe + leftJe >= AmountUpperLimit)
						{
							// The current invoice is already full at or above ceiling - 1, so a fresh one
							// is started. If the remainder alone would reach the ceiling, the
							// fresh invoice takes ceiling - 1.
							if(curJe >= (AmountUpperLimit - 1))
							{
								if(leftJe >= AmountUpperLimit)
								{
									se = AmountUpperLimit - 1;
								}
								isNewInvoice = true;
							}
							else
							{
								se = (AmountUpperLimit - 1) - curJe;
							}
						}

						if(isNewInvoice)
						{
							isNewInvoice = false;
							xh = 1;
							curJe = 0.00M;

							// The previous document is saved under the current name before the
							// name moves on to the next number.
							if(document != null)
							{
								document.Save(xmlFileName);
								files.Add(xmlFileName);
							}

							// The name uses index before Djh increments it, so file _k carries the
							// Djh suffix k.
							xmlFileName = folderName + prefixName + "_" + (index + 1).ToString() + ".xml";
							document = new XmlDocument();
							// Save writes the file in the encoding named in this declaration.
							document.AppendChild(document.CreateXmlDeclaration("1.0", "GBK", null));

							rootElement = document.CreateElement("Kp");
							document.AppendChild(rootElement);
							rootElement.AppendChild(CreateChildElement(document, "Version", "3.0"));

							fpxxElement = document.CreateElement("Fpxx");
							rootElement.AppendChild(fpxxElement);

							zslElement = document.CreateElement("Zsl");
							// Each file here holds one invoice, so Zsl is fixed at 1.
							zslElement.InnerText = "1";
							fpxxElement.AppendChild(zslElement);

							fpsjElement = document.CreateElement("Fpsj");
							fpxxElement.AppendChild(fpsjElement);

							fpElement = document.CreateElement("Fp");
							fpsjElement.AppendChild(fpElement);
							// Djh is the current time to milliseconds followed by the counter
							// padded to at least 3 digits, for example 001.
							fpElement.AppendChild(CreateChildElement(document, "Djh", DateTime.Now.ToString("yyyyMMddHHmmssfff") + (++index).ToString("000")));
							fpElement.AppendChild(CreateChildElement(document, "Gfmc", item.Gfmc));
							fpElement.AppendChild(CreateChildElement(document, "Gfsh", item.Gfsh));
							fpElement.AppendChild(CreateChildElement(document, "Gfyhzh", item.Gfyhzh));
							fpElement.AppendChild(CreateChildElement(document, "Gfdzdh", item.Gfdzdh));
							fpElement.AppendChild(CreateChildElement(document, "Bz", item.Bz));
							fpElement.AppendChild(CreateChildElement(document, "Fhr", item.Fhr));
							fpElement.AppendChild(CreateChildElement(document, "Skr", item.Skr));
							fpElement.AppendChild(CreateChildElement(document, "Spbmbbh", item.Spbmbbh));
							fpElement.AppendChild(CreateChildElement(document, "Hsbz", item.Hsbz));
							fpElement.AppendChild(CreateChildElement(document, "Sgbz", item.Sgbz));

							spxxElement = document.CreateElement("Spxx");
							fpElement.AppendChild(spxxElement);							
						}

						sphElement = document.CreateElement("Sph");
						spxxElement.AppendChild(sphElement);
						// Xh numbers the rows within one generated invoice, starting again at 1
						// for each new Fp.
						sphElement.AppendChild(CreateChildElement(document, "Xh", xh.ToString()));
						sphElement.AppendChild(CreateChildElement(document, "Spmc", subItem.Spmc));
						sphElement.AppendChild(CreateChildElement(document, "Ggxh", subItem.Ggxh));
						sphElement.AppendChild(CreateChildElement(document, "Jldw", subItem.Jldw));
						sphElement.AppendChild(CreateChildElement(document, "Spbm", subItem.Spbm));
						sphElement.AppendChild(CreateChildElement(document, "Qyspbm", subItem.Qyspbm));
						sphElement.AppendChild(CreateChildElement(document, "Syyhzcbz", subItem.Syyhzcbz));
						sphElement.AppendChild(CreateChildElement(document, "Lslbz", subItem.Lslbz));
						sphElement.AppendChild(CreateChildElement(document, "Yhzcsm", subItem.Yhzcsm));

						// A positive se means that this row takes only part of leftJe, cut at the
						// limit. Otherwise the row takes all of leftJe.
						if(se > 0)
						{
							if(IsIncludeTaxAmount)
							{
								// Whole units that fit the share. With none, a fractional quantity
								// to 4 places is used. Otherwise the share is recomputed from the
								// unit price times whole units, so the row's price and
								// quantity agree.
								decimal n = Math.Floor(se / subItem.Je * subItem.Sl);
								if(n == 0)
								{
									// Example: share 9999 of a line with Je 30000 and Sl 2 gives
									// 0.6666 units, which floors to 0, so 0.6666 is used as the
									// quantity.
									splitSl = Math.Round(se / subItem.Je * subItem.Sl, 4, MidpointRounding.AwayFromZero);  
								}
								else
								{
									se = Math.Round(subItem.Dj * n, 2, MidpointRounding.AwayFromZero);
									splitSl = n;
								}
								// Splits the share into net and tax in the same way as
								// GetAmountMoney. Share 9999 at 0.13 gives net 8848.67 and tax
								// 1150.33, which add back to 9999.00.
								je = Math.Round(se / (1 + subItem.Slv), 2, MidpointRounding.AwayFromZero);
								fpse = Math.Round(je * subItem.Slv, 2, MidpointRounding.AwayFromZero);
								je += (se - (je + fpse));

								sphElement.AppendChild(CreateChildElement(document, "Sl", splitSl.ToString("0.################")));
								// Dividing Dj by 1 + Slv gives a net unit price, which suits the
								// net je. GetCheckPrice falls back to je / quantity if that price
								// does not reproduce je.
								sphElement.AppendChild(CreateChildElement(document, "Dj", GetCheckPrice(splitSl, subItem.Dj / (1 + subItem.Slv), je).ToString("0.################")));
								sphElement.AppendChild(CreateChildElement(document, "Je", je.ToString()));
								sphElement.AppendChild(CreateChildElement(document, "Se", fpse.ToString()));
							}
							else
							{
								// Whole units are taken with Math.Floor, as in the
								// tax-inclusive branch.
								int n = Convert.ToInt32(Math.Floor(se / subItem.Je * subItem.Sl));
								if(n == 0)
								{
									je = se;
									splitSl = Math.Round(se / subItem.Je * subItem.Sl, 4, MidpointRounding.AwayFromZero);
								}
								else
								{
									se = Math.Round(subItem.Dj * n, 2, MidpointRounding.AwayFromZero);
									je = se;
									splitSl = n;
								}

								sphElement.AppendChild(CreateChildElement(document, "Sl", splitSl.ToString("0.################")));
								sphElement.AppendChild(CreateChildElement(document, "Dj", GetCheckPrice(splitSl, subItem.Dj, je).ToString("0.################")));
								sphElement.AppendChild(CreateChildElement(document, "Je", je.ToString()));
								sphElement.AppendChild(CreateChildElement(document, "Se", fpse.ToString()));
							}

							// A cut row closes this invoice. The rest of the line continues on a
							// new one, with leftJe and sl reduced by what this row took, for
							// example 25000 down to 15001.
							isNewInvoice = true;
							curJe = 0.00M;

							leftJe -= se;
							sl -= splitSl;
						}
						else
						{
							if(IsIncludeTaxAmount)
							{
								// The whole remainder is split into net and tax, with the rounding
								// leftover added to the net.
								je = Math.Round(leftJe / (1 + subItem.Slv), 2, MidpointRounding.AwayFromZero);
								fpse = Math.Round(je * subItem.Slv, 2, MidpointRounding.AwayFromZero);
								je += (leftJe - (je + fpse));

								// sl is what remains after earlier cut rows, so the quantities of
								// all rows from one line add up to its Sl.
								sphElement.AppendChild(CreateChildElement(document, "Sl", sl.ToString("0.################")));
								sphElement.AppendChild(CreateChildElement(document, "Dj", GetCheckPrice(sl, subItem.Dj / (1 + subItem.Slv), je).ToString("0.################")));
								sphElement.AppendChild(CreateChildElement(document, "Je", je.ToString()));
								sphElement.AppendChild(CreateChildElement(document, "Se", fpse.ToString()));
							}
							else
							{
								je = leftJe;
								sphElement.AppendChild(CreateChildElement(document, "Sl", sl.ToString("0.################")));
								sphElement.AppendChild(CreateChildElement(document, "Dj", GetCheckPrice(sl, subItem.Dj, je).ToString("0.################")));
								sphElement.AppendChild(CreateChildElement(document, "Je", je.ToString()));
								sphElement.AppendChild(CreateChildElement(document, "Se", fpse.ToString()));
							}

							// curJe adds the full amount that the row took from the line, so the
							// limit check compares the same kind of amount as Je.
							curJe += leftJe;
							leftJe = 0;
							sl = 0;
						}

						// Slv and Kce are copied unchanged onto every row that is split from the
						// line.
						sphElement.AppendChild(CreateChildElement(document, "Slv", subItem.Slv.ToString()));
						sphElement.AppendChild(CreateChildElement(document, "Kce", subItem.Kce.ToString()));
						xh++;						
					}
				}
			}

			// Saves the document that is still open after the loop. If no line had a positive Je,
			// document is still null here.
			document.Save(xmlFileName);
			files.Add(xmlFileName);

			return files.ToArray();
		}

		/// <summary>
		/// Runs the same splitting as OutputMultipleXmlFile, but each generated invoice becomes
		/// another Fpsj under the single Fpxx element, and the file is written once at the end.
		/// </summary>
		public void OutputSingleXmlFile(string xmlFileName)
		{
			CheckData();

			XmlDocument document = new XmlDocument();
			document.AppendChild(document.CreateXmlDeclaration("1.0", "GBK", null));

			XmlElement rootElement = document.CreateElement("Kp");
			document.AppendChild(rootElement);
			rootElement.AppendChild(CreateChildElement(document, "Version", "3.0"));

			XmlElement fpxxElement = document.CreateElement("Fpxx");
			rootElement.AppendChild(fpxxElement);

			XmlElement zslElement = document.CreateElement("Zsl");
			// Zsl is left empty here and filled after the loop, once the number of invoices is
			// known.
			fpxxElement.AppendChild(zslElement);

			int index = 0;
			decimal curJe = 0.00M;
			decimal leftJe = 0.00M;
			decimal se = 0.00M;

			decimal je = 0.00M;
			decimal fpse = 0.00M;
			decimal sl = 0.00M;
			decimal splitSl = 0.00M;

			foreach(Invoice item in InvoiceList)
			{
				bool isNewInvoice = false;
				// These elements can be local to each source invoice because its first row always
				// opens a new Fp.
				XmlElement fpsjElement = null;
				XmlElement fpElement = null;
				XmlElement spxxElement = null;
				XmlElement sphElement = null;
				int xh = 1;
				decimal curSlv = -1;
				curJe = 0.00M;
				foreach(InvoiceItem subItem in item.Spxx)
				{
					leftJe = subItem.Je;
					sl = subItem.Sl;

					while(leftJe > 0)
					{
						if(!IsSupportList && xh > maxRow)
						{
							isNewInvoice = true;
						}
						if(!IsSupportAllTaxRate)
						{
							if(curSlv != -1 && curSlv != subItem.Slv)
							{
								isNewInvoice = true;
							}
							curSlv = subItem.Slv;
						}
						if(curJe == 0 && xh == 1)
						{
							isNewInvoice = true;
						}
						
						if(isNewInvoice)
						{
							curJe = 0.00M;
						}
						se = 0.00M;
						// The limit rule is the same as in OutputMultipleXmlFile: a row is cut so
						// that the invoice reaches at most AmountUpperLimit - 1.
						if(curJe + leftJe >= AmountUpperLimit)
						{
							if(curJe >= (AmountUpperLimit - 1))
							{
								if(leftJe >= AmountUpperLimit)
								{
									se = AmountUpperLimit - 1;
								}
								isNewInvoice = true;
							}
							else
							{
								se = (AmountUpperLimit - 1) - curJe;
							}
						}

						if(isNewInvoice)
						{
							isNewInvoice = false;
							xh = 1;
							curJe = 0.00M;

							// A new invoice adds a Fpsj with its own Fp to the shared document
							// instead of starting a new file.
							fpsjElement = document.CreateElement("Fpsj");
							fpxxElement.AppendChild(fpsjElement);

							fpElement = document.CreateElement("Fp");
							fpsjElement.AppendChild(fpElement);
							fpElement.AppendChild(CreateChildElement(document, "Djh", DateTime.Now.ToString("yyyyMMddHHmmssfff") + (++index).ToString("000")));
							fpElement.AppendChild(CreateChildElement(document, "Gfmc", item.Gfmc));
							fpElement.AppendChild(CreateChildElement(document, "Gfsh", item.Gfsh));
							fpElement.AppendChild(CreateChildElement(document, "Gfyhzh", item.Gfyhzh));
							fpElement.AppendChild(CreateChildElement(document, "Gfdzdh", item.Gfdzdh));
							fpElement.AppendChild(CreateChildElement(document, "Bz", item.Bz));
							fpElement.AppendChild(CreateChildElement(document, "Fhr", item.Fhr));
							fpElement.AppendChild(CreateChildElement(document, "Skr", item.Skr));
							fpElement.AppendChild(CreateChildElement(document, "Spbmbbh", item.Spbmbbh));
							fpElement.AppendChild(CreateChildElement(document, "Hsbz", item.Hsbz));
							fpElement.AppendChild(CreateChildElement(document, "Sgbz", item.Sgbz));

							spxxElement = document.CreateElement("Spxx");
							fpElement.AppendChild(spxxElement);							
						}

						sphElement = document.CreateElement("Sph");
						spxxElement.AppendChild(sphElement);
						sphElement.AppendChild(CreateChildElement(document, "Xh", xh.ToString()));
						sphElement.AppendChild(CreateChildElement(document, "Spmc", subItem.Spmc));
						sphElement.AppendChild(CreateChildElement(document, "Ggxh", subItem.Ggxh));
						sphElement.AppendChild(CreateChildElement(document, "Jldw", subItem.Jldw));
						sphElement.AppendChild(CreateChildElement(document, "Spbm", subItem.Spbm));
						sphElement.AppendChild(CreateChildElement(document, "Qyspbm", subItem.Qyspbm));
						sphElement.AppendChild(CreateChildElement(document, "Syyhzcbz", subItem.Syyhzcbz));
						sphElement.AppendChild(CreateChildElement(document, "Lslbz", subItem.Lslbz));
						sphElement.AppendChild(CreateChildElement(document, "Yhzcsm", subItem.Yhzcsm));

						// This branch writes a row cut at the limit and then forces a new invoice,
						// as in the multiple-file method.
						if(se > 0)
						{
							if(IsIncludeTaxAmount)
							{
								decimal n = Math.Floor(se / subItem.Je * subItem.Sl);
								if(n == 0)
								{
									splitSl = Math.Round(se / subItem.Je * subItem.Sl, 4, MidpointRounding.AwayFromZero);  
								}
								else
								{
									se = Math.Round(subItem.Dj * n, 2, MidpointRounding.AwayFromZero);
									splitSl = n;
								}
								je = Math.Round(se / (1 + subItem.Slv), 2, MidpointRounding.AwayFromZero);
								fpse = Math.Round(je * subItem.Slv, 2, MidpointRounding.AwayFromZero);
								je += (se - (je + fpse));

								sphElement.AppendChild(CreateChildElement(document, "Sl", splitSl.ToString("0.################")));
								sphElement.AppendChild(CreateChildElement(document, "Dj", GetCheckPrice(splitSl, subItem.Dj / (1 + subItem.Slv), je).ToString("0.################")));
								sphElement.AppendChild(CreateChildElement(document, "Je", je.ToString()));
								sphElement.AppendChild(CreateChildElement(document, "Se", fpse.ToString()));
							}
							else
							{
								int n = Convert.ToInt32(Math.Floor(se / subItem.Je * subItem.Sl));
								if(n == 0)
								{
									je = se;
									splitSl = Math.Round(se / subItem.Je * subItem.Sl, 4, MidpointRounding.AwayFromZero);
								}
								else
								{
									se = Math.Round(subItem.Dj * n, 2, MidpointRounding.AwayFromZero);
									je = se;
									splitSl = n;
								}

								sphElement.AppendChild(CreateChildElement(document, "Sl", splitSl.ToString("0.################")));
								sphElement.AppendChild(CreateChildElement(document, "Dj", GetCheckPrice(splitSl, subItem.Dj, je).ToString("0.################")));
								sphElement.AppendChild(CreateChildElement(document, "Je", je.ToString()));
								sphElement.AppendChild(CreateChildElement(document, "Se", fpse.ToString()));
							}

							isNewInvoice = true;
							curJe = 0.00M;

							leftJe -= se;
							sl -= splitSl;
						}
						else
						{
							// This branch writes the whole remaining amount of the line as a
							// single row.
							if(IsIncludeTaxAmount)
							{
								je = Math.Round(leftJe / (1 + subItem.Slv), 2, MidpointRounding.AwayFromZero);
								fpse = Math.Round(je * subItem.Slv, 2, MidpointRounding.AwayFromZero);
								je += (leftJe - (je + fpse));

								sphElement.AppendChild(CreateChildElement(document, "Sl", sl.ToString("0.################")));
								sphElement.AppendChild(CreateChildElement(document, "Dj", GetCheckPrice(sl, subItem.Dj / (1 + subItem.Slv), je).ToString("0.################")));
								sphElement.AppendChild(CreateChildElement(document, "Je", je.ToString()));
								sphElement.AppendChild(CreateChildElement(document, "Se", fpse.ToString()));
							}
							else
							{
								je = leftJe;
								sphElement.AppendChild(CreateChildElement(document, "Sl", sl.ToString("0.################")));
								sphElement.AppendChild(CreateChildElement(document, "Dj", GetCheckPrice(sl, subItem.Dj, je).ToString("0.################")));
								sphElement.AppendChild(CreateChildElement(document, "Je", je.ToString()));
								sphElement.AppendChild(CreateChildElement(document, "Se", fpse.ToString()));
							}

							// The line is finished after this row, so the while loop ends and the
							// next goods line starts with its own Je.
							curJe += leftJe;
							leftJe = 0;
							sl = 0;
						}

						sphElement.AppendChild(CreateChildElement(document, "Slv", subItem.Slv.ToString()));
						sphElement.AppendChild(CreateChildElement(document, "Kce", subItem.Kce.ToString()));
						xh++;						
					}
				}
			}

			// index is incremented once for each Fp created, so Zsl equals the number of generated
			// invoices.
			zslElement.InnerText = index.ToString();			
			document.Save(xmlFileName);
		}
	}
}
