/*
 * Builds a flat table of declaration detail rows for one declaration number, fetched through
 * Server.DownloadBgd. The set's Tables[0] holds header rows and Tables[1] holds detail rows. For
 * each header, Download adjusts the header total cjzj by the bf and yf amounts and stores the
 * result in rmbzj. It then spreads rmbzj across the header's detail rows in proportion to each
 * row's own cjzj. Rate lookups and unit-code lookups go through the same Server instance.
 */
using System;
using System.Data;
using Belsadex.Common;

namespace Belsadex.Tssb
{
	public class DeclarationDownloader
	{
		private string cpcode="";
		public DeclarationDownloader(string cpcode)
		{
			this.cpcode=cpcode;
		}
		/// <summary>
		/// Returns an empty table named "bgd" whose columns are the ones Download fills, with
		/// changes accepted so it starts with no pending rows.
		/// </summary>
		private DataTable CreateBgdTable()
		{
			DataTable dt=new DataTable();
			dt.Columns.Add("cpcode",typeof(string));
			dt.Columns.Add("bsm",typeof(string));
			dt.Columns.Add("bgd_no",typeof(string));
			dt.Columns.Add("hxd_no",typeof(string));
			dt.Columns.Add("hgdjc_no",typeof(string));
			dt.Columns.Add("lj_date",typeof(System.DateTime));
			dt.Columns.Add("jz_date",typeof(System.DateTime));
			dt.Columns.Add("kacode",typeof(string));
			dt.Columns.Add("ht_no",typeof(string));
			dt.Columns.Add("yd_no",typeof(string));
			dt.Columns.Add("gbcode",typeof(string));
			dt.Columns.Add("hzdwdqdm",typeof(string));
            dt.Columns.Add("tdcode", typeof(string));
            dt.Columns.Add("cjcode",typeof(string));
			dt.Columns.Add("cmcode",typeof(string));
			dt.Columns.Add("hgcmname",typeof(string));
			dt.Columns.Add("dwcode",typeof(string));
			dt.Columns.Add("bg_qnt",typeof(double));
			dt.Columns.Add("dwcode2",typeof(string));
			dt.Columns.Add("bg_qnt2",typeof(double));
			dt.Columns.Add("dwcode3",typeof(string));
			dt.Columns.Add("bg_qnt3",typeof(double));
			dt.Columns.Add("bicode",typeof(string));
			dt.Columns.Add("yf_amt",typeof(double));
			dt.Columns.Add("bf_amt",typeof(double));
			dt.Columns.Add("yb_amt",typeof(double));
			dt.Columns.Add("usd_amt",typeof(double));

            dt.TableName="bgd";
			dt.AcceptChanges();
			return dt;
		}
		public DataTable Download(string bgd_no,string fobJsMode)
		{
			Belsadex.Common.Server sv=new Belsadex.Common.Server(cpcode);
			DataSet ds= sv.DownloadBgd(bgd_no);
			DataTable dt=CreateBgdTable();
			// Month key for Gethl, taken from the first detail row's lj_date as yyyyMM. It stays
			// "" when there are no detail rows.
			string huilvRQ="";
			if(ds.Tables[1].Rows.Count>0)
			{			
				huilvRQ=Convert.ToDateTime(ds.Tables[1].Rows[0]["lj_date"]).ToString("yyyyMM");
			}
			string cjbz;
			double rmbzj,yf=0,bf=0,dyCjzj;
			foreach(DataRow bgdRow in ds.Tables[0].Rows)
			{
				cjbz=(bgdRow["cjbz"] as string).Trim();
				// bf and yf are reset for each header. When cjfs is "3", both stay 0 and rmbzj
				// keeps the full cjzj.
				rmbzj=0.0;
				yf=0.0;
				bf=0.0;
				rmbzj=Convert.ToDouble(bgdRow["cjzj"]);
				dyCjzj=Convert.ToDouble(bgdRow["cjzj"]);

				if((string)bgdRow["cjfs"]!="3")
				{
					string tmpFlag;
					string tmpBz;
					double tmpHl,rmbHl;
					if(Convert.ToDouble(bgdRow["bfl"])>0.0)
					{
						tmpFlag=(bgdRow["bf_flag"] as string).Trim();
						switch(tmpFlag)
						{
							// Flag "1" treats bfl as a rate over 1,000,000. For example, with
							// rmbzj 10000 and bfl 3000, bf is 30.
							case "1":
								bf=rmbzj*Convert.ToDouble(bgdRow["bfl"])/1000/1000;
								break;
							// Flag "3" treats bfl as an amount in currency bfbz. When that differs
							// from cjbz, it is converted by the ratio of the two rates, and a zero
							// rate throws.
							case "3":
								tmpBz=(bgdRow["bfbz"] as string).Trim();
								bf=Convert.ToDouble(bgdRow["bfl"]);
								if(tmpBz!=cjbz)
								{
									tmpHl=sv.Gethl(tmpBz,huilvRQ);
									rmbHl=sv.Gethl(cjbz,huilvRQ);
									if(tmpHl==0 || rmbHl==0)
										throw (new Exception("保险费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！"));
									bf=Server.Round(bf*tmpHl/rmbHl,2);
								}
								break;
							default:
								break;
						}
					}
					bf=Server.Round(bf,2);
					// cjfs "7" adds the amount to rmbzj, and every other code subtracts it.
					if((string)bgdRow["cjfs"]=="7")
						rmbzj+=bf;
					else
						rmbzj-=bf;

					if(Convert.ToDouble(bgdRow["yfl"])>0.0)
					{
						tmpFlag=(bgdRow["yf_flag"] as string).Trim();
						switch(tmpFlag)
						{
							case "1":
								// This uses rmbzj after the bf adjustment, so the bf step must run
								// first.
								yf=rmbzj*Convert.ToDouble(bgdRow["yfl"])/1000/1000;
								break;
							// Flag "2" leaves yf at 0.
							case "2":
								break;
							case "3":
								tmpBz=(bgdRow["yfbz"] as string).Trim();
								yf=Convert.ToDouble(bgdRow["yfl"]);
								if(tmpBz!=cjbz)
								{
									tmpHl=sv.Gethl(tmpBz,huilvRQ);
									rmbHl=sv.Gethl(cjbz,huilvRQ);
									if(tmpHl==0 || rmbHl==0)
										throw (new Exception("运费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！"));
									yf=Server.Round(yf*tmpHl/rmbHl,2);
								}
								break;
							default:
								break;
						}
					}
					yf=Server.Round(yf,2);
					if((string)bgdRow["cjfs"]=="7")
						rmbzj+=yf;
					else
						rmbzj-=yf;
				}
				double headSumFOB=0;
				DataRow maxDetailRow=null;
				// Detail rows belong to a header when the first 18 characters of their bsm match
				// the header's bsm. Single quotes are doubled so the value stays a valid filter
				// literal.
				foreach(DataRow detailRow in ds.Tables[1].Select("substring(bsm,1,18)='"+((string)bgdRow["bsm"]).Replace("'","''")+"'"))
				{
					DataRow newRow=dt.NewRow();
					newRow["cpcode"]=detailRow["cpcode"];
					newRow["bsm"]=Convert.ToString(detailRow["bsm"]).Substring(0,18);
					newRow["bgd_no"]=detailRow["bgd_no"];
					newRow["hxd_no"]=detailRow["hxd_no"];
					newRow["hgdjc_no"]=detailRow["ba_no"];
					newRow["lj_date"]=detailRow["lj_date"];
					newRow["kacode"]=detailRow["kacode"];
					newRow["ht_no"]=detailRow["htxy_no"];
					newRow["yd_no"]=detailRow["tydh"];
					newRow["gbcode"]=detailRow["gbcode"];
					newRow["hzdwdqdm"]=detailRow["hzdwdqdm"];
					newRow["tdcode"]=detailRow["tdcode"];
                    newRow["cjcode"]=detailRow["cjfs"];
					newRow["cmcode"]=detailRow["cmcode"];
					newRow["hgcmname"]=detailRow["hgcmname"];
					newRow["dwcode"]=sv.Getdwcode((string)detailRow["unit"]);
					newRow["bg_qnt"]=detailRow["bg_qnt"];
					
                    // A failed cast or lookup for the second or third unit gives an empty code
                    // instead of aborting the row.
                    try
					{
						newRow["dwcode2"]=sv.Getdwcode((string)detailRow["unit2"]);
					}
					catch
					{
						newRow["dwcode2"]="";
					}
					newRow["bg_qnt2"]=detailRow["bg_qnt2"];
					try
					{
						newRow["dwcode3"]=sv.Getdwcode((string)detailRow["unit3"]);
					}
					catch
					{
						newRow["dwcode3"]="";
					}
					try
					{
						newRow["bg_qnt3"]=detailRow["bg_qnt3"];
					}
					catch
					{
						newRow["bg_qnt3"]=0;
					}
					newRow["bicode"]=detailRow["cjbz"];
					// Every detail row repeats the header's full yf and bf.
					newRow["yf_amt"]=yf;
					newRow["bf_amt"]=bf;
					// This is the row's share of rmbzj by cjzj. For example, with header cjzj
					// 1000, rmbzj 950 and row cjzj 400, the share is 380.
					double sumFob=Server.Round(Convert.ToDouble(detailRow["cjzj"])*rmbzj/dyCjzj,2);
					newRow["yb_amt"]=sumFob;
					newRow["usd_amt"]=detailRow["usd_amt"];

					headSumFOB+=Convert.ToDouble(newRow["yb_amt"]);
					// The first row with the largest yb_amt is kept, because a later row only
					// replaces it when strictly greater.
					if(maxDetailRow==null)
					{
						maxDetailRow=newRow;
					}
					else
					{
						if(Convert.ToDouble(newRow["yb_amt"])>Convert.ToDouble(maxDetailRow["yb_amt"]))
							maxDetailRow=newRow;
					}
					dt.Rows.Add(newRow);
				}
				// Mode "1" adds the rounding remainder to the largest row so the rows sum exactly
				// to rmbzj. For example, shares of 33.33 three times against a total of 100 leave
				// 0.01, which goes to the first row.
				if(fobJsMode=="1" && maxDetailRow!=null)
				{
					maxDetailRow["yb_amt"]=Convert.ToDouble(maxDetailRow["yb_amt"])+rmbzj-headSumFOB;
				}
			}
			// An empty result is treated as an unknown declaration and throws.
			if(dt.Rows.Count>0)
				return dt;
			else
				throw new Exception("该条报关单不存在！");
		}
	}
}
