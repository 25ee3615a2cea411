using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Web;

using Belsadex.Common;
using Belsadex.Service;
using Newtonsoft.Json.Linq;
using JalteRel.API;

namespace Belsadex.Tssb
{
    public partial class WebTssb
    {
        /// <summary>
        /// 获取单个退税申报中退税明细的数据,上传到电子退税系统中(代理报关)
        /// </summary>
        /// <param name="sbid">退税申报表的id</param>
        /// <param name="data">退税申报表中判断退税明细报文</param>
        public void UploadHwck(String sbid, String hwckid, DataTable data)
        {
            this.CheckLogin(QylxEnum.出口企业);
            int count = 0;
            // Number of requests is the ceiling of rows / UpperLimitNumber: 23 rows with a limit
            // of 10 give 3 batches of 10, 10 and 3. An empty table gives 0 batches, so nothing is
            // sent and no error is raised.
            if (data.Rows.Count % this.UpperLimitNumber == 0)
                count = data.Rows.Count / this.UpperLimitNumber;
            else
                count = data.Rows.Count / this.UpperLimitNumber + 1;
            // Each batch is its own POST. If a later batch fails, the exception is thrown after
            // earlier batches were already accepted, so a retry resends those rows too.
            for (int j = 0; j < count; ++j )
            {
                String responseString = "";
                // The row counter restarts at -1 for every batch. rowid__ and uniquecode__
                // therefore run -1, -2, … within one request only, which pairs with the empty "id"
                // for each row.
                int i = -1;
                JArray jsonArray = new JArray();
                for (int k = j * this.UpperLimitNumber; k < (j + 1) * this.UpperLimitNumber; ++k)
                {
                    // The last batch is usually short, so stop at the table end rather than
                    // reading past it.
                    if (k >= data.Rows.Count)
                        break;
                    DataRow dr = data.Rows[k];
                    JObject jArray = new JObject();


                    jArray["rowid__"] = i.ToString();
                    jArray["id"] = "";
                    //序号
                    jArray["xh"] = int.Parse((String)dr["sbxh"]).ToString();
                    // Every (String) cast throws InvalidCastException if the cell is DBNull, so
                    // all these columns must hold strings.
                    jArray["hgbgdh"] = (String)dr["ckbgdh"];
                    jArray["dlckhwzm"] = (String)dr["dlckhwzmhm"];
                    jArray["fphm"] = (String)dr["ckfph"];
                    jArray["ckrq"] = Convert.ToDateTime(dr["ckrq1"]).ToString("yyyy-MM-dd");
                    jArray["spmc"] = (String)dr["sbhgspmc"];
                    jArray["hbzl_dm"] = (String)dr["cjhbzmDm"];
                    jArray["hlv_yb"] = (String)dr["cjhbhl"];
                    jArray["hlv_usd"] = (String)dr["myhl"];
                    // Without a jljgszch value, the three amounts that depend on it are sent blank
                    // instead of their column values.
                    if ((String)dr["jljgszch"] == "")
                    {
                        jArray["fplv_jh"] = "";
                        jArray["je_bslj"] = "";
                        jArray["je_msycl"] = "";
                    }
                    else
                    {
                        jArray["fplv_jh"] = (String)dr["tzhjhfpl"];
                        jArray["je_bslj"] = (String)dr["jljgbsjkljzcjsjg"];
                        jArray["je_msycl"] = (String)dr["gngjmsycljg"];
                    }
                    jArray["jckhth"] = (String)dr["ckhth"];
                    jArray["ckywlx"] = (String)dr["cktmsywlxdmjh"];
                    jArray["ywlxmc"] = (String)dr["cktmsywlxmcjh"];
                    jArray["mdtxse_hw_yb"] = (String)dr["cjzj"];
                    jArray["mdtxse_hw"] = (String)dr["rmblaj"];
                    jArray["mdtxse_hw_usd"] = (String)dr["mylaj"];
                    jArray["spdm"] = (String)dr["ckspDm"];
                    jArray["jldw"] = (String)dr["hgjldwmc"];
                    jArray["sl"] = (String)dr["cksl"];
                    jArray["mdtse_hw"] = (String)dr["mdtse"];
                    jArray["ztsce_hw"] = (String)dr["mdtsbdmzhdkse"];
                    jArray["zslv"] = (String)dr["zssl"];
                    jArray["tslv"] = (String)dr["tsl"];
                    jArray["gnqyfs_dm"] = (String)dr["gnqyfsDm"];
                    jArray["hgzsrzqylx_dm"] = (String)dr["hgzsrzqylxDm"];
                    jArray["bz"] = (String)dr["bz"];
                    jArray["jgmysch"] = (String)dr["jljgszch"];
                    jArray["spdm_sb"] = (String)dr["sbspDm"];
                    jArray["sbcmname"] = (String)dr["sbspmc"];
                    jArray["sbywb_dm"] = "A0305001";
                    jArray["sbbdm"] = "mdts_mxb";
                    jArray["uniquecode__"] = this.GetUniqueCode(i);
                    jArray["sbid"] = sbid;

                    jsonArray.Add(jArray);
                    --i;
                }
                JObject fatherJsonObject = new JObject();
                fatherJsonObject.Add("svc_10146", jsonArray);
                JObject jsonObject = new JObject();
                jsonObject["sbbdm"] = "mdts_mxb";
                jsonObject["id"] = hwckid;
                jsonObject["sbid"] = sbid;
                // The header record with hwckid and sbid is repeated in every batch, so each
                // request names the same parent declaration.
                fatherJsonObject.Add("svc_10016", new JArray { jsonObject });

                // The submit object is shared across all calls. Clearing stops a previous
                // request's body from being sent along with this one.
                this.submit.Parameters.Clear();
                this.submit.Parameters.Add(new Parameter("", fatherJsonObject.ToString()));

                this.submit.Method = "POST";

                // The sign is computed over the same "fn=10248" text used in the query. If the fn
                // number changes, both must change together.
                this.submit.ActionPageString = this.Address + "core/fnService.srv?fn=10248" + "&sign=" + MakeSign("fn=10248");
                this.submit.Encoding = Encoding.UTF8;

                responseString = this.submit.Submit();
                JObject aaa = JObject.Parse(responseString);
                // Only retcode "000" counts as success. Any other code throws with the service's
                // retmsg as the message.
                if (aaa["retcode"].Value<String>() != "000")
                    throw new Exception(aaa["retmsg"].Value<String>());
            }
        }

        /// <summary>
        /// 获取单个退税申报中退税明细的数据,上传到电子退税系统中
        /// </summary>
        /// <param name="sbid">退税申报表的id</param>
        /// <param name="data">退税申报表中判断退税明细报文</param>
        public void UploadHwck1(String sbid, String hwckid, DataTable data)
        {
            this.CheckLogin(QylxEnum.出口企业);
            int count = 0;
            if (data.Rows.Count % this.UpperLimitNumber == 0)
                count = data.Rows.Count / this.UpperLimitNumber;
            else
                count = data.Rows.Count / this.UpperLimitNumber + 1;
            for (int j = 0; j < count; ++j)
            {
                String responseString = "";
                int i = -1;
                JArray jsonArray = new JArray();
                // Same batching and row numbering as UploadHwck, but it posts to the same fn=10248
                // endpoint with a different source column layout.
                for (int k = j * this.UpperLimitNumber; k < (j + 1) * this.UpperLimitNumber; ++k)
                {
                    if (k >= data.Rows.Count)
                        break;
                    DataRow dr = data.Rows[k];
                    JObject jArray = new JObject();

                    jArray["rowid__"] = i.ToString();
                    jArray["id"] = "";
                    jArray["ckshhxd"] = (String)dr["hxdno"];
                    jArray["sl"] = (String)dr["qnt"];
                    jArray["jzrq"] = (String)dr["jxsDate"];
                    jArray["mdtxse_hw"] = (String)dr["rmbAmt"];
                    jArray["mdtxse_hw_yb"] = (String)dr["ybAmt"];
                    jArray["spdm_sb"] = (String)dr["sbcmcode"];
                    jArray["spdm"] = (String)dr["cmcode"];
                    // sbno is normalized through int like sbxh above, so it must be numeric.
                    jArray["xh"] = int.Parse((String)dr["sbno"]).ToString();
                    jArray["mdtse_hw"] = (String)dr["tsAmt"];
                    jArray["ssyear"] = (String)dr["ssYear"];
                    jArray["tslv"] = (String)dr["tsl"];
                    jArray["zslv"] = (String)dr["zssl"];
                    jArray["dzbqbz"] = "";
                    jArray["dlckhwzm"] = (String)dr["dlzmno"];
                    jArray["jldw"] = (String)dr["cmunit"];
                    jArray["hgbgdh"] = (String)dr["bgdno"];
                    jArray["jgmysch"] = (String)dr["hgdjcNo"];
                    jArray["ysbnyxh"] = "";
                    jArray["ztsce_hw"] = (String)dr["ztsce"];
                    jArray["bz"] = (String)dr["note"];
                    jArray["sbcmname"] = (String)dr["sbcmname"];
                    jArray["spmc"] = (String)dr["cmname"];
                    jArray["ckywlx"] = (String)dr["ywlxcode"];
                    jArray["fphm"] = (String)dr["invno"];
                    jArray["ckrq"] = Convert.ToDateTime(dr["ljdate"]).ToString("yyyy-MM-dd");

                    jArray["usdhl"] = (String)dr["usdHl"];
                    jArray["ybhl"] = (String)dr["ybHl"];
                    jArray["mdtxse_hw_usd"] = (String)dr["usdAmt"];
                    jArray["hbzl_dm"] = (String)dr["bicode"];
                    jArray["ywlx"] = (String)dr["ywlx"];
                    jArray["sbywb_dm"] = "A0305001";
                    jArray["sbbdm"] = "mdts_mxb";
                    jArray["uniquecode__"] = this.GetUniqueCode(i);
                    jArray["sbid"] = sbid;
                    

                    jsonArray.Add(jArray);
                    --i;
                }
                JObject fatherJsonObject = new JObject();
                fatherJsonObject.Add("svc_10146", jsonArray);
                JObject jsonObject = new JObject();
                jsonObject["sbbdm"] = "mdts_mxb";
                jsonObject["id"] = hwckid;
                jsonObject["sbid"] = sbid;
                fatherJsonObject.Add("svc_10016", new JArray { jsonObject });

                this.submit.Parameters.Clear();
                this.submit.Parameters.Add(new Parameter("", fatherJsonObject.ToString()));

                this.submit.Method = "POST";

                this.submit.ActionPageString = this.Address + "core/fnService.srv?fn=10248" + "&sign=" + MakeSign("fn=10248");
                this.submit.Encoding = Encoding.UTF8;

                responseString = this.submit.Submit();
                JObject aaa = JObject.Parse(responseString);
                if (aaa["retcode"].Value<String>() != "000")
                    throw new Exception(aaa["retmsg"].Value<String>());
            }
        }

        /// <summary>
        /// 获取增值税报表信息
        /// </summary>
        /// <param name="sbid">退税申报表的id</param>
        /// <returns>返回增值税报表的数据</returns>
        public JObject GetNsbb(String sbid, string sb_ym)
        {
            this.CheckLogin(QylxEnum.出口企业);
            JObject jobject = new JObject();
            var responseString = "";
            {
                JObject jsonObject = new JObject();
                jsonObject["sssq"] = sb_ym;

                jsonObject["sbid"] = sbid;

                this.submit.Parameters.Clear();
                this.submit.Parameters.Add(new Parameter("", jsonObject.ToString()));
                
                this.submit.Method = "POST";

                this.submit.ActionPageString = this.Address + "apps/netRefundYun/netRefundYunAction.do?srv=176";
                this.submit.Encoding = Encoding.UTF8;

                responseString = this.submit.Submit();
                JObject aaa = JObject.Parse(responseString);
                if (aaa["retcode"].Value<string>() != "000")
                    throw new Exception(aaa["retmsg"].Value<string>());
                // The reply must contain zzsJson.map as an object, or indexing or the cast fails.
                // The caller receives that inner object, not the whole reply.
                jobject = (JObject)aaa["zzsJson"]["map"];
            }

            return jobject;
        }

        /// <summary>
        /// 上传增值税报表扣除额的报文
        /// </summary>
        /// <param name="sbid">退税申报表的id</param>
        /// <param name="zzsbddksqlj">增值税报表中应报退税额累计</param>
        /// <param name="zzsbddkbq">增值税报上退的本期</param>
        /// <param name="qmldse">("该字段为空时,给该字段类容为0;不为空,则原文输出该字段"),期末留底税额</param>
        /// <param name="dyzzsnssb">营改增纳税申报</param>
        public void UploadNsbb(String sbid, String zzsbddksqlj, String zzsbddkbq, String qmldse, String dyzzsnssb)
        {
            this.CheckLogin(QylxEnum.出口企业);
            // Blank inputs become "0.00" before parsing, so decimal.Parse never sees an empty
            // string. A null argument throws at Trim.
            if (zzsbddksqlj.Trim() == "")
                zzsbddksqlj = "0.00";
            if (zzsbddkbq.Trim() == "")
                zzsbddkbq = "0.00";
            if (qmldse.Trim() == "")
                qmldse = "0.00";
            var responseString = "";
            {
                JObject jsonObject = new JObject();
                jsonObject["sbid"] = sbid;

                // decimal.Parse uses the current culture, so the figures must be written in that
                // culture's number format.
                jsonObject["bdmdse_lj_jzsy"] = decimal.Parse(zzsbddksqlj).ToString("0.00");
                jsonObject["bdmdse"] = decimal.Parse(zzsbddkbq).ToString("0.00");
                jsonObject["qmldse_zzs"] = decimal.Parse(qmldse).ToString("0.00");
                // The running total sent is the prior cumulative amount plus this period's amount.
                // For example, "100.5" and "20" give "120.50".
                jsonObject["bdmdse_lj"] = (decimal.Parse(zzsbddksqlj) + decimal.Parse(zzsbddkbq)).ToString("0.00");
                // dyzzsnssb is passed through unvalidated and, unlike the amounts, is not
                // defaulted when blank.
                jsonObject["dyzzsnssb"] = dyzzsnssb;

                this.submit.Parameters.Clear();
                this.submit.Parameters.Add(new Parameter("", jsonObject.ToString()));

                this.submit.Method = "POST";

                this.submit.ActionPageString = this.Address + "apps/netRefundYun/netRefundYunAction.do?srv=177";
                this.submit.Encoding = Encoding.UTF8;

                responseString = this.submit.Submit();
                JObject aaa = JObject.Parse(responseString);
                if (aaa["retcode"].Value<string>() != "000")
                    throw new Exception(aaa["retmsg"].Value<string>());
            }
        }

        /// <summary>
        /// 试算
        /// </summary>
        public void MakeAllHzsbb(String sbid)
        {
            // Takes only the declaration id. The service runs the trial calculation over whatever
            // has already been uploaded for that sbid.
            this.CheckLogin(QylxEnum.出口企业);
            var responseString = "";
            {
                JObject jsonObject = new JObject();
                jsonObject["sbid"] = sbid;

                this.submit.Parameters.Clear();
                this.submit.Parameters.Add(new Parameter("", jsonObject.ToString()));

                this.submit.Method = "POST";

                this.submit.ActionPageString = this.Address + "apps/netRefundYun/netRefundYunAction.do?srv=9";
                this.submit.Encoding = Encoding.UTF8;

                responseString = this.submit.Submit();
                JObject aaa = JObject.Parse(responseString);
                if (aaa["retcode"].Value<string>() != "000")
                    throw new Exception(aaa["retmsg"].Value<string>());
            }
        }

        /// <summary>
        /// 获取单个退税申报中电子信息的数据,上传到电子退税系统中(出口企业)
        /// </summary>
        /// <param name="sbid">退税申报表的id</param>
        /// <param name="data">退税申报表中电子信息的报文</param>
        public void UploadDzxx(String sbid, DataTable data)
        {
            var responseString = "";
            {
                int i = -1;
                int xh = 1;
                // Unlike the detail uploads, all rows go in one request with no batching. An empty
                // table sends an empty svc_10220 array.
                JArray jsonArray = new JArray();
                foreach (DataRow dr in data.Rows)
                {
                    JObject jArray = new JObject();
                    jArray["rowid__"] = i.ToString();
                    jArray["id"] = "";
                    // xh is a 1-based sequence by position in the table, not a value read from the
                    // rows.
                    jArray["xh"] = xh.ToString();
                    // Only a 申报企业 session sends glh and a filled jhpzh. Other types send jhpzh
                    // blank and omit glh.
                    if (this.Qylx == QylxEnum.申报企业)
                    {
                        jArray["glh"] = (String)dr["ldlp_no"];
                        jArray["jhpzh"] = (String)dr["zyfp_no"];
                    }
                    else
                    {
                        jArray["jhpzh"] = "";
                    }
                    // A non-empty dlzm_no makes the record an agent export certificate (kind 03)
                    // numbered by dlzm_no. Otherwise it is a customs declaration (kind 01)
                    // numbered by bgd_no.
                    if ((String)dr["dlzm_no"] != "")
                    {
                        jArray["dzzl_dm"] = "03";
                        jArray["dzzl_mc"] = "代理出口货物证明";
                        jArray["dzhm"] = (String)dr["dlzm_no"];
                    }
                    else
                    {
                        jArray["dzzl_dm"] = "01";
                        jArray["dzzl_mc"] = "出口货物报关单";
                        jArray["dzhm"] = (String)dr["bgd_no"];
                    }
                    // bgd_flag must be an Int32 cell. A value of 0 maps to "Y" and every other
                    // value to "N".
                    if ((Int32)dr["bgd_flag"] == 0)
                        jArray["sfwxxflag"] = "Y";
                    else
                        jArray["sfwxxflag"] = "N";
                    jArray["ckrq"] = Convert.ToDateTime(dr["lj_date"]).ToString("yyyy-MM-dd");
                    jArray["bz"] = (String)dr["note"];
                    jArray["sbywb_dm"] = "A0402001";
                    jArray["uniquecode__"] = this.GetUniqueCode(i);
                    jArray["sbid"] = sbid;
                    
                    jsonArray.Add(jArray);
                    --i;
                    ++xh;
                }
                JObject fatherJsonObject = new JObject();
                fatherJsonObject.Add("svc_10220", jsonArray);
                this.submit.Parameters.Clear();
                this.submit.Parameters.Add(new Parameter("", fatherJsonObject.ToString()));

                this.submit.Method = "POST";

                this.submit.ActionPageString = this.Address + "core/fnService.srv?fn=10342" + "&sign=" + MakeSign("fn=10342");
                this.submit.Encoding = Encoding.UTF8;

                responseString = this.submit.Submit();
                JObject aaa = JObject.Parse(responseString);
                if (aaa["retcode"].Value<String>() != "000")
                    throw new Exception(aaa["retmsg"].Value<String>());
            }
        }
        
        /// <summary>
        ///  获取单个代办退税申报中判断退税明细的数据,上传到电子退税系统中
        /// </summary>
        /// <param name="sbid">退税申报表的id</param>
        /// <param name="dbtssbbid">代办退税申报表的id</param>
        /// <param name="data">退税申报表中判断退税明细报文</param>
        public void UploadDbtssb(String sbid, String dbtssbbid, DataTable data)
        {
            // This upload requires a 申报企业 login, whereas the other detail uploads require 出口企业.
            this.CheckLogin(QylxEnum.申报企业);
            int count = 0;
            if (data.Rows.Count % this.UpperLimitNumber == 0)
                count = data.Rows.Count / this.UpperLimitNumber;
            else
                count = data.Rows.Count / this.UpperLimitNumber + 1;
            for (int j = 0; j < count; ++j)
            {
                String responseString = "";
                int i = -1;
                JArray jsonArray = new JArray();
                for (int k = j * this.UpperLimitNumber; k < (j + 1) * this.UpperLimitNumber; ++k)
                {
                    if (k >= data.Rows.Count)
                        break;
                    DataRow dr = data.Rows[k];
                    JObject jArray = new JObject();


                    jArray["rowid__"] = i.ToString();
                    jArray["id"] = "";
                    //序号
                    jArray["xh"] = int.Parse((String)dr["sbxh"]).ToString();
                    //委托单位统一社会信用代码
                    jArray["sc_nsrsbh"] = (String)dr["wtdbtsscqynsrsbh"];
                    jArray["hgbgdh"] = (String)dr["ckbgdh"];
                    jArray["ckrq"] = Convert.ToDateTime(dr["ckrq1"]).ToString("yyyy-MM-dd");
                    jArray["spdm"] = (String)dr["ckspDm"];
                    jArray["spdm_sb"] = (String)dr["sbspDm"];
                    jArray["spmc"] = (String)dr["hgspmc"];
                    jArray["sbcmname"] = (String)dr["sbspmc"];
                    jArray["jldw"] = (String)dr["hgjldwmc"];
                    jArray["sl"] = (String)dr["cksl"];
                    //退免税实际销售额 = 美元离岸价
                    jArray["tmsxse_usd"] = (String)dr["mylaj"];
                    jArray["jhpzh"] = (String)dr["dbtswspzhm"];
                    // kprq and ckrq go through Convert.ToDateTime, so the cells must hold dates or
                    // date strings that parse in the current culture.
                    jArray["kprq"] = Convert.ToDateTime(dr["kprq"]).ToString("yyyy-MM-dd");
                    jArray["je_jh"] = (String)dr["jsje"];
                    jArray["zslv"] = (String)dr["zssl"];
                    jArray["tslv"] = (String)dr["tsl"];
                    jArray["dqytse"] = (String)dr["tse"];
                    jArray["ckywlx"] = (String)dr["cktmsywlxdmjh"];
                    jArray["ywlx"] = (String)dr["cktmsywlxmcjh"];
                    jArray["hwlxcode"] = (String)dr["dbtsywlxDm"];
                    jArray["hwlx"] = (String)dr["dbtsywlxmc"];
                    jArray["gnqyfs_dm"] = (String)dr["gnqyfsDm"];
                    jArray["hgzsrzqylx_dm"] = (String)dr["hgzsrzqylxDm"];
                    jArray["bz"] = (String)dr["bz"];
                    jArray["sbbdm"] = "dbtsmx";
                    jArray["sbywb_dm"] = "A0310001";
                    jArray["uniquecode__"] = this.GetUniqueCode(i);
                    jArray["sbid"] = sbid;


                    jsonArray.Add(jArray);
                    --i;
                }
                JObject fatherJsonObject = new JObject();
                // Same batching and row numbering as UploadHwck, but with form code dbtsmx, row
                // list svc_10347 and fn=10612. The header carries dbtssbbid in place of hwckid.
                fatherJsonObject.Add("svc_10347", jsonArray);
                JObject jsonObject = new JObject();
                jsonObject["sbbdm"] = "dbtsmx";
                jsonObject["id"] = dbtssbbid;
                jsonObject["sbid"] = sbid;
                fatherJsonObject.Add("svc_10016", new JArray { jsonObject });

                this.submit.Parameters.Clear();
                this.submit.Parameters.Add(new Parameter("", fatherJsonObject.ToString()));

                this.submit.Method = "POST";

                this.submit.ActionPageString = this.Address + "core/fnService.srv?fn=10612" + "&sign=" + MakeSign("fn=10612");
                this.submit.Encoding = Encoding.UTF8;

                responseString = this.submit.Submit();
                JObject aaa = JObject.Parse(responseString);
                if (aaa["retcode"].Value<String>() != "000")
                    throw new Exception(aaa["retmsg"].Value<String>());
            }
        }
        
    }
}
