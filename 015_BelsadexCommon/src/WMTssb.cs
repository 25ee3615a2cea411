/*
 * Models several export tax refund declaration forms as header fields plus lists of TssbData
 * detail rows, each form with a Check method that throws an Exception on the first invalid value
 * it meets. In WMTssb, AddZyfp takes a special invoice DataSet and spreads each invoice line over
 * the TssbList export rows whose hgcmname best matches the invoice goods name. It converts
 * quantities with GetUnitRatio, using the customs DataRow kept in each export row's Tag, and
 * writes the results into TsjhList. Several Check methods loop to Count-1, so they treat the last
 * row of a list as a trailing blank entry and skip it. AddZyfp keeps that shape by filling the
 * last TsjhList row and then appending a new empty TssbData.
 */
using System;
using System.Data;
using Belsadex.Service;

namespace Belsadex.Common
{
	/// <summary>
	/// Typed list of TssbData. Add and Insert write straight to InnerList, so the CollectionBase
	/// OnInsert hook below only runs for inserts made through the base IList.
	/// </summary>
	public class TssbDataCollection : System.Collections.CollectionBase{
		public TssbData this[int index]{
			get{
				return (TssbData)List[index];
			}
			set{
				List[index]=value;
			}
		}
		/// <summary>
		/// The check uses exact runtime type, so an object of a class derived from TssbData is also
		/// rejected here.
		/// </summary>
		protected override void OnInsert(int index,object value){
			if(value.GetType()!=typeof(TssbData))
				throw new Exception("本集合不支持该类型项目！");
			base.OnInsert (index, value);
		}
		/// <summary>
		/// Add and Insert copy the collection's _ParentProduct onto the item and point
		/// _ParentCollection at this list before storing it; Remove clears both links again.
		/// </summary>
		public void Insert(int index,TssbData value){
			value._ParentProduct=_ParentProduct;
			value._ParentCollection=this;
			this.InnerList.Insert (index, value);
		}
		/// <summary>
		/// The links are cleared even when value is not in the list, where InnerList.Remove does
		/// nothing.
		/// </summary>
		public void Remove(TssbData value){
			value._ParentProduct=null;
			value._ParentCollection=null;
			InnerList.Remove(value);
		}
		public int IndexOf(TssbData value){
			return InnerList.IndexOf(value);
		}
		public int Add(TssbData value){
			value._ParentProduct=_ParentProduct;
			value._ParentCollection=this;
			return (this.InnerList.Add (value));
		}
		/// <summary>
		/// Stays null unless set from elsewhere, so items added through Add or Insert get a null
		/// _ParentProduct until then.
		/// </summary>
		internal TssbData _ParentProduct=null;
	}

	//外贸出口
	public class WMTssb{
		private string _bsm="";
		private string _sb_ym="";
		private string _sb_pc="";
		private string _ldlp_no="";
		private string _hgdjc_no="";
		private string _bicode="";
		private string _htxy_no="";
		private string _inv_no="";
		private string _dlzm_no="";
		private string _yqshzm_no="";
		private string _note="";
		private string _salesMan="";
		/// <summary>
		/// Both dates start at midnight of the day the object is built.
		/// </summary>
		private DateTime _jxs_date=DateTime.Now.Date;
		private DateTime _lj_date=DateTime.Now.Date;
		private double _yb_hl=0;
		private double _usd_hl=0;
		/// <summary>
		/// TsjhList is filled by AddZyfp from special invoices and checked without its last row;
		/// TssbList holds the export rows that AddZyfp matches against; CkshList is checked without
		/// its last row.
		/// </summary>
		private TssbDataCollection _tsjhList=new TssbDataCollection();
		private TssbDataCollection _tssbList=new TssbDataCollection();
		private TssbDataCollection _ckshList=new TssbDataCollection();

		public string bsm{
			get{
				return this._bsm;
			}
			set{
				this._bsm=value;
			}
		}
		public string sb_ym{
			get{
				return this._sb_ym;
			}
			set{
				this._sb_ym=value;
			}
		}
		public string sb_pc{
			get{
				return this._sb_pc;
			}
			set{
				this._sb_pc=value;
			}
		}
		public string ldlp_no{
			get{
				return this._ldlp_no;
			}
			set{
				this._ldlp_no=value;
			}
		}
		public DateTime jxs_date{
			get{
				return this._jxs_date;
			}
			set{
				this._jxs_date=value;
			}
		}
		public DateTime lj_date{
			get{
				return this._lj_date;
			}
			set{
				this._lj_date=value;
			}
		}
		public string hgdjc_no{
			get{
				return this._hgdjc_no;
			}
			set{
				this._hgdjc_no=value;
			}
		}
		public string bicode{
			get{
				return this._bicode;
			}
			set{
				this._bicode=value;
			}
		}
		public string htxy_no{
			get{
				return this._htxy_no;
			}
			set{
				this._htxy_no=value;
			}
		}
		public string inv_no{
			get{
				return this._inv_no;
			}
			set{
				this._inv_no=value;
			}
		}
		public string dlzm_no{
			get{
				return this._dlzm_no;
			}
			set{
				this._dlzm_no=value;
			}
		}
		public string yqshzm_no{
			get{
				return this._yqshzm_no;
			}
			set{
				this._yqshzm_no=value;
			}
		}
		public double yb_hl{
			get{
				return this._yb_hl;
			}
			set{
				this._yb_hl=value;
			}
		}
		public double usd_hl{
			get{
				return this._usd_hl;
			}
			set{
				this._usd_hl=value;
			}
		}
		public string note{
			get{
				return this._note;
			}
			set{
				this._note=value;
			}
		}
		public string salesMan{
			get{
				return this._salesMan;
			}
			set{
				this._salesMan=value;
			}
		}
		public TssbDataCollection TssbList{
			get{
				return this._tssbList;
			}
		}
		public TssbDataCollection CkshList{
			get{
				return this._ckshList;
			}
		}
		public TssbDataCollection TsjhList{
			get{
				return this._tsjhList;
			}
		}

		/// <summary>
		/// Checks run in order and stop at the first failure, so a caller sees only one message per
		/// call.
		/// </summary>
		public void Check(){
			if(this.bsm=="")
				throw new Exception("报关单编号不能为空！");
			// At least two rows are needed because the last TsjhList row is the trailing blank
			// entry that AddZyfp appends and the loop below skips.
			if(this.TsjhList.Count<=1)
				throw new Exception("未包含进货凭证明细！");
			if(this.inv_no.Length>30)
				throw new Exception("出口发票号码长度不能超过30位！");
			if(this.CkshList.Count > 1 && this.yb_hl==0)
				throw new Exception("存在出口收汇信息，原币汇率不能为零！");
			if(this.yb_hl==0)
				throw new Exception("原币汇率不能为零！");
			if(this.usd_hl==0)
				throw new Exception("美元汇率不能为零！");
			// An empty salesMan passes; any other value must be exactly 18 characters long.
			if(this.salesMan.Length>0 && this.salesMan.Length!=18)
				throw new Exception("业务员身份证必须是18位！");
			for(int i=0;i<TsjhList.Count-1;i++){
				if(this.TsjhList[i].bgd_no=="")
					throw new Exception("报关单号码不能为空！");
				if(this.TsjhList[i].cmcode=="")
					throw new Exception("商品代码不能为空！");
				if(this.TsjhList[i].zyfp_no=="")
					throw new Exception("进货凭证号不能为空！");
				if(this.TsjhList[i].qnt==0)
					throw new Exception("数量不能为零！");
				if(this.TsjhList[i].se==0)
					throw new Exception("税额不能为零！");
				// The taxable amount is required only for rows whose sz is "V"; AddZyfp sets every
				// row it fills to "V".
				if(this.TsjhList[i].sz=="V"){
					if(this.TsjhList[i].amt==0)
						throw new Exception("计税金额不能为零！");
				}
				// Rows that share a bgd_no must share a cmcode. For example, rows 0 and 2 both on
				// declaration A, with cmcodes X and Y, throw; rows on different declarations are
				// not compared.
				for(int j=i+1;j<TsjhList.Count-1;j++){
					if(TsjhList[i].bgd_no!=TsjhList[j].bgd_no)continue;
					if(TsjhList[i].cmcode!= TsjhList[j].cmcode)
						throw new Exception("报关单["+TsjhList[i].bgd_no+"]录入商品代码不一致！");
				}
			}
			// Unlike the other two lists, every TssbList row is checked, including the last.
			for(int i=0;i<TssbList.Count;i++){
				if(this.TssbList[i].cmcode=="")
					throw new Exception("商品代码不能为空！");
				if(this.TssbList[i].qnt==0)
					throw new Exception("数量不能为零！");
			}
			for(int i=0;i<CkshList.Count-1;i++){
				if(this.CkshList[i].srpz_no=="")
					throw new Exception("收入凭证号码不能为空！");
				if(this.CkshList[i].busicode=="")
					throw new Exception("银行业务编号不能为空！");
				if(this.CkshList[i].amt==0)
					throw new Exception("收汇金额不能为零！");
				if(this.CkshList[i].yb_hl==0)
					throw new Exception("收汇汇率不能为零！");
			}
		}
		/// <summary>
		/// Equal strings match, and so do any two of the kilogram spellings listed here, with "KG"
		/// compared in any letter case.
		/// </summary>
		private bool UnitCompare(string unit1,string unit2){
			if(unit1==unit2)
				return true;
			else if((unit1=="千克" || unit1.ToUpper()=="KG" || unit1=="公斤") && (unit2=="千克" || unit2.ToUpper()=="KG" || unit2=="公斤"))
				return true;
			else
				return false;
		}
		/// <summary>
		/// bgdrw holds up to three unit names (dwname, dwname2, dwname3) with the quantities of the
		/// same goods in those units (bg_qnt, bg_qnt2, bg_qnt3). The result is the quantity in
		/// sourceUnit divided by the quantity in destUnit, so multiplying a destUnit quantity by it
		/// gives sourceUnit. For example, dwname "PCS" with bg_qnt 10 and dwname2 "KG" with bg_qnt2
		/// 250, from "PCS" to "KG", gives 10/250 = 0.04, and 500 kg becomes 20 PCS.
		/// </summary>
		private double GetUnitRatio(string sourceUnit,string destUnit,DataRow bgdrw){
			try{
				double rstRatio=0;
				if(rstRatio==0 && (string)bgdrw["dwname"]!="" ){
					if(UnitCompare((string)bgdrw["dwname"],sourceUnit)){
						rstRatio=Convert.ToDouble(bgdrw["bg_qnt"]);
					}
				}
				// Later slots are tried only while no quantity has been found, so the first named
				// slot matching sourceUnit with a nonzero quantity wins.
				if(rstRatio==0 && (string)bgdrw["dwname2"]!="" ){
					if(UnitCompare((string)bgdrw["dwname2"],sourceUnit)){
						rstRatio=Convert.ToDouble(bgdrw["bg_qnt2"]);
					}
				}
				if(rstRatio==0 && (string)bgdrw["dwname3"]!="" ){
					if(UnitCompare((string)bgdrw["dwname3"],sourceUnit)){
						rstRatio=Convert.ToDouble(bgdrw["bg_qnt3"]);
					}
				}
				// The divisor comes from the first named slot that matches destUnit.
				if((string)bgdrw["dwname"]!="" ){
					if(UnitCompare((string)bgdrw["dwname"],destUnit))
						return rstRatio/Convert.ToDouble(bgdrw["bg_qnt"]);
				}
				if((string)bgdrw["dwname2"]!=""){
					if(UnitCompare((string)bgdrw["dwname2"],destUnit))
						return rstRatio/Convert.ToDouble(bgdrw["bg_qnt2"]);
				}
				if((string)bgdrw["dwname3"]!=""){
					if(UnitCompare((string)bgdrw["dwname3"],destUnit))
						return rstRatio/Convert.ToDouble(bgdrw["bg_qnt3"]);
				}
				// When destUnit matches no slot, the first unnamed slot with a positive quantity
				// serves as the divisor instead.
				if((string)bgdrw["dwname"]=="" && Convert.ToDouble(bgdrw["bg_qnt"])>0){
					return rstRatio/Convert.ToDouble(bgdrw["bg_qnt"]);
				}
				if((string)bgdrw["dwname2"]=="" && Convert.ToDouble(bgdrw["bg_qnt2"])>0 ){
					return rstRatio/Convert.ToDouble(bgdrw["bg_qnt2"]);
				}
				if((string)bgdrw["dwname3"]=="" && Convert.ToDouble(bgdrw["bg_qnt3"])>0 ){
					return rstRatio/Convert.ToDouble(bgdrw["bg_qnt3"]);
				}
				// The last fallback divides by the first named slot that does not match
				// sourceUnit. If sourceUnit matched nothing, rstRatio is still 0, and so is every
				// result from a nonzero divisor.
				if((string)bgdrw["dwname"]!=""){
					if(!UnitCompare((string)bgdrw["dwname"],sourceUnit))
						return rstRatio/Convert.ToDouble(bgdrw["bg_qnt"]);
				}
				if((string)bgdrw["dwname2"]!=""){
					if(!UnitCompare((string)bgdrw["dwname2"],sourceUnit))
						return rstRatio/Convert.ToDouble(bgdrw["bg_qnt2"]);
				}
				if((string)bgdrw["dwname3"]!=""){
					if(!UnitCompare((string)bgdrw["dwname3"],sourceUnit))
						return rstRatio/Convert.ToDouble(bgdrw["bg_qnt3"]);
				}
			}
			catch{}
			// Reached when no rule returned or when any step threw, such as a missing column or a
			// DBNull cast to string. A 0 makes AddZyfp give the row zero quantity and end the
			// invoice line.
			return 0;
		}
		/// <summary>
		/// Tables[0] must hold the invoice header and Tables[1] its goods lines; the export rows in
		/// TssbList must already be loaded and carry their customs DataRow in Tag.
		/// </summary>
		public void AddZyfp(DataSet zyfpData){
			if(TssbList.Count==0)
				throw new Exception("未包含出口明细数据！");
			if(zyfpData==null || zyfpData.Tables.Count<2 || zyfpData.Tables[0].Rows.Count==0 || zyfpData.Tables[1].Rows.Count==0)
				throw new Exception("未找到该专用发票！");
			// The invoice key joins fpdm and fphm. An invoice whose key is already on any TsjhList
			// row is refused, so the same invoice can't be matched twice.
			string zyfp_no=(string)zyfpData.Tables[0].Rows[0]["fpdm"]+(string)zyfpData.Tables[0].Rows[0]["fphm"];
			foreach(TssbData tssb1 in TsjhList){
				if(tssb1.zyfp_no==zyfp_no)
					throw new Exception("专用发票重复匹配！");
			}
			string rsltName,cmname0,swCmcode,swCmname,unit;
			double qnt0,amt0,se0,rat,searchRat;
			TssbData resultData,tssb;
			foreach(DataRow zyfprw in zyfpData.Tables[1].Rows){
				rsltName=Convert.ToString(zyfprw["hwmc"]);
				swCmcode=Convert.ToString(zyfprw["spbm"]);
				swCmname=Convert.ToString(zyfprw["hwmc"]);
				cmname0="";
				unit=Convert.ToString(zyfprw["dw"]);
				qnt0=Convert.ToDouble(zyfprw["sl"]);
				amt0=Convert.ToDouble(zyfprw["je"]);
				se0=Convert.ToDouble(zyfprw["se"]);
				// rsltName is the name passed through Server.GetFpSpmc, while swcmname keeps the
				// raw hwmc text.
				rsltName=Server.GetFpSpmc(rsltName);
				// One invoice line may be split over several export rows. Each pass places part or
				// all of it, and the loop ends once quantity, amount or tax is no longer positive.
				while(qnt0>0 && amt0>0 && se0>0){
					searchRat=0;
					resultData=null;
					// Picks the export row with the highest rat among rows that still have
					// unmatched quantity (qnt minus jhqnt above 0 at 4 places), stopping early on
					// rat 1. Since TssbList is not empty, resultData is never null. When no open
					// row scores above 0, it stays the first row, even if that row is used up.
					foreach(TssbData tssb0 in TssbList){
						if(resultData==null)
							resultData=tssb0;
						if(Server.Round(tssb0.qnt-tssb0.jhqnt,4)<=0)
							continue;
						cmname0=tssb0.hgcmname;
						Server.LevenshteinDistance(Server.ToDBC(rsltName).ToLower(),Server.ToDBC(cmname0).ToLower(),out rat,false);
						if(rat>searchRat){
							resultData=tssb0;
							searchRat=rat;
						}
						if(rat==1){
							break;
						}
					}
					if(resultData!=null){
						if(TsjhList.Count==0)
							TsjhList.Add(new TssbData());
						// Writes into the last TsjhList row, the trailing blank, and a fresh blank
						// is appended at the end of the pass.
						tssb=TsjhList[TsjhList.Count-1];
						// The tooltip shows both compared names only when the match was not exact.
						if(searchRat!=1)
							tssb.ToolTipText="发票名称："+Server.ToDBC(rsltName).ToLower()+" 报关名称："+Server.ToDBC(resultData.hgcmname).ToLower();
						tssb.bgd_no=resultData.bgd_no;
						tssb.tsl=0;
						tssb.sz="V";
						tssb.cmcode=resultData.cmcode;
						tssb.cmname=resultData.cmname;
						tssb.cmunit=resultData.cmunit;
						tssb.swcmcode=swCmcode;
						tssb.swcmname=swCmname;
						// Converts the invoice quantity from the invoice unit into the export
						// row's cmunit.
						tssb.qnt=Server.Round(qnt0*GetUnitRatio(tssb.cmunit,unit,(DataRow)resultData.Tag),4);
						tssb.zyfp_no=zyfp_no;
						tssb.amt=amt0;
						tssb.se=se0;
						// When the chosen row has nothing left, this row gets zero quantity but
						// keeps the line's amount and tax, and the rest of the invoice line is
						// dropped, which ends the while loop.
						if(Server.Round(resultData.qnt-resultData.jhqnt,4)<=0){
							tssb.qnt=0;
							amt0=0;
							se0=0;
							qnt0=0;
						}
						else{
							// Snaps to the remaining quantity when within 0.01, so rounding leaves
							// no tiny remainder. For example, 100 remaining and 99.995 converted
							// gives 100.
							if(Math.Abs(Server.Round(resultData.qnt-resultData.jhqnt-tssb.qnt,4))<0.01)
								tssb.qnt=Server.Round(resultData.qnt-resultData.jhqnt,4);
							// Split case. With 40 remaining, 100 converted, amt 1000 and se 130:
							// dp = 400, the rate rounds to 0.13, dp1 = 52. That leaves 600 and 78
							// for the next pass, and 40 converted back to invoice units comes off
							// qnt0. The export row is then fully matched.
							if(tssb.qnt>Server.Round(resultData.qnt-resultData.jhqnt,4)){
								double dp,dp1;
								dp=0;
								dp1=0;
								dp=Server.Round((resultData.qnt-resultData.jhqnt)/tssb.qnt*tssb.amt,2);
								dp1=Server.Round(dp*Server.Round(tssb.se/tssb.amt,2),2);
								amt0-=dp;
								se0-=dp1;
								qnt0-=Server.Round((resultData.qnt-resultData.jhqnt)/GetUnitRatio(tssb.cmunit,unit,(DataRow)resultData.Tag),4);
								tssb.amt=dp;
								tssb.se=dp1;
								tssb.qnt=Server.Round(resultData.qnt-resultData.jhqnt,4);
								resultData.jhqnt=resultData.qnt;
							}
							else{
								amt0=0;
								se0=0;
								qnt0=0;
								resultData.jhqnt+=tssb.qnt;
							}
						}
						// zsl is se/amt at 2 places, and then amt or se is reset so that amt*zsl
						// fits. With amt 400: se 52.01 gives zsl 0.13 and se becomes 52, while se
						// 51.99 makes amt 51.99/0.13 = 399.9231.
						if(tssb.amt!=0){
							tssb.zsl=Server.Round(tssb.se/tssb.amt,2);
							if(Server.Round(tssb.amt*tssb.zsl,2)!=tssb.se){
								if(Server.Round(tssb.amt*tssb.zsl,2)>tssb.se){
									tssb.amt=Server.Round(tssb.se/tssb.zsl,4);
								}
								else{
									tssb.se=Server.Round(tssb.amt*tssb.zsl,4);
								}
							}
						}
						// The export row's tsl is capped at the invoice rate as a percent. With
						// zsl 0.13, a tsl of 16 becomes 13 and 9 stays 9; a zsl of 0 leaves it
						// uncapped.
						if(tssb.sz=="V"){
							if(tssb.zsl==0 || resultData.tsl<=tssb.zsl*100)
								tssb.tsl=resultData.tsl;
							else
								tssb.tsl=Server.Round(tssb.zsl*100,2);
						}
						else{
							if(tssb.zsl==0 || resultData.tsl<=tssb.zsl)
								tssb.tsl=resultData.tsl;
							else
								tssb.tsl=tssb.zsl;
						}
						// Keeps the trailing blank row that Check expects at the end of TsjhList.
						TsjhList.Add(new TssbData());
					}
					
				}
			}
		}
	}

	//生产自销
	public class SCTssb{
		/// <summary>
		/// Form with one detail list exposed as TssbList (field _ZyfpList) and another as
		/// TssbCjList (field _CjList); Check validates only the header and TssbList.
		/// </summary>
		private string _bsm="";
		private string _sb_ym="";
		private string _ss_year="";
		private string _hgdjc_no="";
		private string _inv_no="";
		private string _dlzm_no="";
		private string _dzbq_flag="";
		private string _note="";
		private DateTime _jxs_date=DateTime.Now.Date;
		private double _yb_hl=0;
		private double _usd_hl=0;
		private TssbDataCollection _ZyfpList=new TssbDataCollection();
		private TssbDataCollection _CjList=new TssbDataCollection();

		public string bsm{
			get{
				return this._bsm;
			}
			set{
				this._bsm=value;
			}
		}
		public string sb_ym{
			get{
				return this._sb_ym;
			}
			set{
				this._sb_ym=value;
			}
		}
		public string ss_year{
			get{
				return this._ss_year;
			}
			set{
				this._ss_year=value;
			}
		}
		public DateTime jxs_date{
			get{
				return this._jxs_date;
			}
			set{
				this._jxs_date=value;
			}
		}
		public string hgdjc_no{
			get{
				return this._hgdjc_no;
			}
			set{
				this._hgdjc_no=value;
			}
		}
		public string inv_no{
			get{
				return this._inv_no;
			}
			set{
				this._inv_no=value;
			}
		}
		public string dlzm_no{
			get{
				return this._dlzm_no;
			}
			set{
				this._dlzm_no=value;
			}
		}
		public string dzbq_flag{
			get{
				return this._dzbq_flag;
			}
			set{
				this._dzbq_flag=value;
			}
		}
		public double yb_hl{
			get{
				return this._yb_hl;
			}
			set{
				this._yb_hl=value;
			}
		}
		public double usd_hl{
			get{
				return this._usd_hl;
			}
			set{
				this._usd_hl=value;
			}
		}
		public string note{
			get{
				return this._note;
			}
			set{
				this._note=value;
			}
		}
		public TssbDataCollection TssbList{
			get{
				return this._ZyfpList;
			}
		}
		public TssbDataCollection TssbCjList{
			get{
				return this._CjList;
			}
		}

		/// <summary>
		/// Unlike WMTssb, every row is checked, so this list has no trailing blank row and must
		/// hold at least one entry.
		/// </summary>
		public void Check(){
			if(this.bsm=="")
				throw new Exception("报关单编号不能为空！");
			if(this.TssbList.Count==0)
				throw new Exception("未包含报关单明细！");
			for(int i=0;i<TssbList.Count;i++){
				if(this.TssbList[i].bgd_no=="")
					throw new Exception("报关单号码不能为空！");
				if(this.TssbList[i].cmcode=="")
					throw new Exception("商品代码不能为空！");
			}
		}
	}

	//货物出口
	public class HwckTssb{
		/// <summary>
		/// Export form with two detail lists; Check validates the header and TssbList, skipping
		/// TssbList's last row.
		/// </summary>
		private string _hwck_ID="";
		private string _bsm="";
		private string _sb_ym="";
		private string _ss_year="";
		private string _hgdjc_no="";
		private string _bicode="";
		private string _inv_no="";
		private string _dzbq_flag="";
		private string _note="";
		private DateTime _jxs_date=DateTime.Now.Date;
		private DateTime _lj_date=DateTime.Now.Date;
		private double _yb_hl=0;
		private double _usd_hl=0;
		private double _jhfpl=0;
		private double _gngjmsycljg=0;
		private TssbDataCollection _ZyfpList=new TssbDataCollection();
		private TssbDataCollection _CjList=new TssbDataCollection();

		public string hwck_ID{
			get{
				return this._hwck_ID;
			}
			set{
				this._hwck_ID=value;
			}
		}
		public string bsm{
			get{
				return this._bsm;
			}
			set{
				this._bsm=value;
			}
		}
		public string sb_ym{
			get{
				return this._sb_ym;
			}
			set{
				this._sb_ym=value;
			}
		}
		public string ss_year{
			get{
				return this._ss_year;
			}
			set{
				this._ss_year=value;
			}
		}
		public DateTime lj_date{
			get{
				return this._lj_date;
			}
			set{
				this._lj_date=value;
			}
		}
		public DateTime jxs_date{
			get{
				return this._jxs_date;
			}
			set{
				this._jxs_date=value;
			}
		}
		public string hgdjc_no{
			get{
				return this._hgdjc_no;
			}
			set{
				this._hgdjc_no=value;
			}
		}
		public string bicode{
			get{
				return this._bicode;
			}
			set{
				this._bicode=value;
			}
		}
		public string inv_no{
			get{
				return this._inv_no;
			}
			set{
				this._inv_no=value;
			}
		}
		public string dzbq_flag{
			get{
				return this._dzbq_flag;
			}
			set{
				this._dzbq_flag=value;
			}
		}
		public double jhfpl{
			get{
				return this._jhfpl;
			}
			set{
				this._jhfpl=value;
			}
		}
		public double gngjmsycljg{
			get{
				return this._gngjmsycljg;
			}
			set{
				this._gngjmsycljg=value;
			}
		}
		public double yb_hl{
			get{
				return this._yb_hl;
			}
			set{
				this._yb_hl=value;
			}
		}
		public double usd_hl{
			get{
				return this._usd_hl;
			}
			set{
				this._usd_hl=value;
			}
		}
		public string note{
			get{
				return this._note;
			}
			set{
				this._note=value;
			}
		}
		public TssbDataCollection TssbList{
			get{
				return this._ZyfpList;
			}
		}
		public TssbDataCollection TssbCjList{
			get{
				return this._CjList;
			}
		}

		/// <summary>
		/// bicode is checked first, and at least two rows are needed because the last row is
		/// skipped.
		/// </summary>
		public void Check(){
			string tValue="";
			if(this.bicode=="")
				throw new Exception("原币币别不能为空！");
			if(this.TssbList.Count<=1)
				throw new Exception("未包含出口明细数据！");
			for(int i=0;i<TssbList.Count-1;i++){
				if(this.dzbq_flag==""){
					if(this.TssbList[i].bgd_no=="")
						throw new Exception("报关单号码不能为空！");
				}
				// An empty dzbq_flag requires a bgd_no on every checked row; any other value must
				// be exactly "B" or "D".
				if(this.dzbq_flag!="" && this.dzbq_flag!="B" && this.dzbq_flag!="D")
					throw new Exception("单证不齐标志必须为“B”或“D”！");
				if(this.TssbList[i].cmcode=="")
					throw new Exception("商品代码不能为空！");
				if(this.TssbList[i].qnt==0)
					throw new Exception("数量不能为零！");
				if(this.TssbList[i].amt==0)
					throw new Exception("原币金额不能为零！");
				// Once a non-empty hxd_no has been seen, each later row must carry the same one.
				// Empty values before it pass, so "", A passes while A, "" and A, B both throw.
				if(tValue!="" && tValue!=this.TssbList[i].hxd_no)
					throw new Exception("核销单号码不唯一！");
				tValue=this.TssbList[i].hxd_no;
			}
		}
	}

	//单证收齐
	public class QqsqTssb{
		/// <summary>
		/// Form whose rows each get checked against flag letters held in dzsq_flag.
		/// </summary>
		private string _bsm="";
		private string _sb_ym="";
		private string _dzsq_flag="";
		private string _note="";
		private TssbDataCollection _ZyfpList=new TssbDataCollection();
		private bool _iskjmy=false;

		public string bsm{
			get{
				return this._bsm;
			}
			set{
				this._bsm=value;
			}
		}
		public string sb_ym{
			get{
				return this._sb_ym;
			}
			set{
				this._sb_ym=value;
			}
		}
		public string dzsq_flag{
			get{
				return this._dzsq_flag;
			}
			set{
				this._dzsq_flag=value;
			}
		}
		public string note{
			get{
				return this._note;
			}
			set{
				this._note=value;
			}
		}
		public bool iskjmy{
			get{
				return this._iskjmy;
			}
			set{
				this._iskjmy=value;
			}
		}
		public TssbDataCollection TssbList{
			get{
				return this._ZyfpList;
			}
		}

		/// <summary>
		/// Every row is checked, and none may have ysb_ym equal to this form's sb_ym.
		/// </summary>
		public void Check(){
			if(this.bsm=="")
				throw new Exception("报关单编号不能为空！");
			if(this.TssbList.Count==0)
				throw new Exception("未包含单证收齐明细！");
			for(int i=0;i<TssbList.Count;i++){
				if(this.sb_ym==TssbList[i].ysb_ym)
					throw new Exception("当月出口数据不能收齐！");
				// Each letter in dzsq_flag adds a required field: D needs dlzm_no, B needs bgd_no,
				// and H needs hxd_no unless iskjmy is true. For example, "DB" demands both dlzm_no
				// and bgd_no.
				if(this.dzsq_flag.IndexOf('D')>=0 && this.TssbList[i].dlzm_no=="")
					throw new Exception("代理证明号不能为空！");
				if(this.dzsq_flag.IndexOf('B')>=0 && this.TssbList[i].bgd_no=="")
					throw new Exception("报关单号码不能为空！");
				if(!this.iskjmy && this.dzsq_flag.IndexOf('H')>=0 && this.TssbList[i].hxd_no=="")
					throw new Exception("核销单号码不能为空！");
			}
		}
	}

	//出口发票
	public class CkfpTssb{
		/// <summary>
		/// Invoice form holding buyer details (the gf fields) as well as the export header; Check
		/// validates TssbList and skips its last row.
		/// </summary>
		private string _ckfp_ID="";
		private string _bsm="";
		private string _sb_ym="";
		private string _ss_year="";
		private string _hgdjc_no="";
		private string _bicode="";
		private string _inv_no="";
		private string _dzbq_flag="";
		private string _note="";
		private string _gfnsrmc="";
		private string _gfnsrsbh="";
		private string _gfdzdh="";
		private string _gfyhzh="";
		private DateTime _jxs_date=DateTime.Now.Date;
		private DateTime _lj_date=DateTime.Now.Date;
		private double _yb_hl=0;
		private double _usd_hl=0;
		private TssbDataCollection _ZyfpList=new TssbDataCollection();
		private TssbDataCollection _CjList=new TssbDataCollection();
        private string _fpnote = "";
        private string _salesMan = "";
        private double _jhfpl = 0;
        private double _gngjmsycljg = 0;
        private TssbDataCollection _ckshList = new TssbDataCollection();

		public string ckfp_ID{
			get{
				return this._ckfp_ID;
			}
			set{
				this._ckfp_ID=value;
			}
		}
		public string bsm{
			get{
				return this._bsm;
			}
			set{
				this._bsm=value;
			}
		}
		public string sb_ym{
			get{
				return this._sb_ym;
			}
			set{
				this._sb_ym=value;
			}
		}
		public string ss_year{
			get{
				return this._ss_year;
			}
			set{
				this._ss_year=value;
			}
		}
		public DateTime lj_date{
			get{
				return this._lj_date;
			}
			set{
				this._lj_date=value;
			}
		}
		public DateTime jxs_date{
			get{
				return this._jxs_date;
			}
			set{
				this._jxs_date=value;
			}
		}
		public string hgdjc_no{
			get{
				return this._hgdjc_no;
			}
			set{
				this._hgdjc_no=value;
			}
		}
		public string bicode{
			get{
				return this._bicode;
			}
			set{
				this._bicode=value;
			}
		}
		public string inv_no{
			get{
				return this._inv_no;
			}
			set{
				this._inv_no=value;
			}
		}
		public string dzbq_flag{
			get{
				return this._dzbq_flag;
			}
			set{
				this._dzbq_flag=value;
			}
		}
		public double yb_hl{
			get{
				return this._yb_hl;
			}
			set{
				this._yb_hl=value;
			}
		}
		public double usd_hl{
			get{
				return this._usd_hl;
			}
			set{
				this._usd_hl=value;
			}
		}
		public string note{
			get{
				return this._note;
			}
			set{
				this._note=value;
			}
		}
		public string gfnsrmc{
			get{
				return this._gfnsrmc;
			}
			set{
				this._gfnsrmc=value;
			}
		}
		public string gfnsrsbh{
			get{
				return this._gfnsrsbh;
			}
			set{
				this._gfnsrsbh=value;
			}
		}
		public string gfdzdh{
			get{
				return this._gfdzdh;
			}
			set{
				this._gfdzdh=value;
			}
		}
		public string gfyhzh{
			get{
				return this._gfyhzh;
			}
			set{
				this._gfyhzh=value;
			}
		}
        public double jhfpl
        {
            set { _jhfpl = value; }
            get { return _jhfpl; }
        }
        public double gngjmsycljg
        {
            set { _gngjmsycljg = value; }
            get { return _gngjmsycljg; }
        }
        public string fpnote
        {
            set { _fpnote = value; }
            get { return _fpnote; }
        }
        public string salesMan
        {
            set { _salesMan = value; }
            get { return _salesMan; }
        }
        public TssbDataCollection CkshList
        {
            get { return _ckshList; }
        }
		public TssbDataCollection TssbList{
			get{
				return this._ZyfpList;
			}
		}
		/// <summary>
		/// The header order is customer name, then currency, then exchange rate, then the row
		/// count, which must be at least two.
		/// </summary>
		public void Check(){
			string tValue="";
			if(this.gfnsrmc=="")
				throw new Exception("客户名称不能为空！");
			if(this.bicode=="")
				throw new Exception("原币币别不能为空！");
			if(this.yb_hl==0)
				throw new Exception("原币汇率不能为零！");
			if(this.TssbList.Count<=1)
				throw new Exception("未包含出口明细数据！");
			for(int i=0;i<TssbList.Count-1;i++){
				// A domestic invoice (NxfpForm, no bsm) has no declaration: its lines have no declaration
				// number or goods code.
				if(this.dzbq_flag=="" && this.bsm!=""){
					if(this.TssbList[i].bgd_no=="")
						throw new Exception("报关单号码不能为空！");
				}
				if(this.dzbq_flag!="" && this.dzbq_flag!="B" && this.dzbq_flag!="D")
					throw new Exception("单证不齐标志必须为“B”或“D”！");
				// Every checked row needs swcmcode and hgcmname whether or not bsm is set; cmcode
				// is required only when bsm is not empty.
				if(this.TssbList[i].swcmcode=="")
					throw new Exception("税收分类编码不能为空！");
				if(this.TssbList[i].hgcmname=="")
					throw new Exception("开票名称不能为空！");
				if(this.TssbList[i].cmcode=="" && this.bsm!="")
					throw new Exception("商品代码不能为空！");
				if(this.TssbList[i].qnt==0)
					throw new Exception("数量不能为零！");
				if(this.TssbList[i].amt==0)
					throw new Exception("原币金额不能为零！");
				// Same hxd_no rule as HwckTssb: after the first non-empty value, later rows must
				// match it.
				if(tValue!="" && tValue!=this.TssbList[i].hxd_no)
					throw new Exception("核销单号码不唯一！");
				tValue=this.TssbList[i].hxd_no;
			}
		}
	}
	
	/// <summary>
	/// Form with a single detail list; its Check works the same way as SCTssb's.
	/// </summary>
	public class BBgdDzsb{
		private string _bsm="";
		private string _ss_ym="";
		private string _no="";
		private string _reason="";
		private string _inv_no="";
		private string _note="";
		private double _yb_hl=0;
		private double _usd_hl=0;
		private TssbDataCollection _ZyfpList=new TssbDataCollection();
		public string bsm{
			get{
				return this._bsm;
			}
			set{
				this._bsm=value;
			}
		}
		public string ss_ym{
			get{
				return this._ss_ym;
			}
			set{
				this._ss_ym=value;
			}
		}
		public string no{
			get{
				return this._no;
			}
			set{
				this._no=value;
			}
		}
		public string reason{
			get{
				return this._reason;
			}
			set{
				this._reason=value;
			}
		}
		public string inv_no{
			get{
				return this._inv_no;
			}
			set{
				this._inv_no=value;
			}
		}
		public double yb_hl{
			get{
				return this._yb_hl;
			}
			set{
				this._yb_hl=value;
			}
		}
		public double usd_hl{
			get{
				return this._usd_hl;
			}
			set{
				this._usd_hl=value;
			}
		}
		public string note{
			get{
				return this._note;
			}
			set{
				this._note=value;
			}
		}
		public TssbDataCollection TssbList{
			get{
				return this._ZyfpList;
			}
		}

		/// <summary>
		/// Needs a non-empty bsm and at least one row, and every row, the last included, must have
		/// bgd_no and cmcode.
		/// </summary>
		public void Check(){
			if(this.bsm=="")
				throw new Exception("报关单编号不能为空！");
			if(this.TssbList.Count==0)
				throw new Exception("未包含报关单明细！");
			for(int i=0;i<TssbList.Count;i++){
				if(this.TssbList[i].bgd_no=="")
					throw new Exception("报关单号码不能为空！");
				if(this.TssbList[i].cmcode=="")
					throw new Exception("商品代码不能为空！");
			}
		}
	}
}
