/*
 * Pushes export-refund declaration data from `DataTable` rows and plain values to a remote service
 * as JSON, and reads one report back. Every method fills the shared `this.submit` object and posts
 * it. Each call clears its parameters, adds one unnamed parameter holding the JSON text, and sets
 * method, URL and encoding. It then submits and parses the reply. A reply whose `retcode` is not
 * "000" becomes an `Exception` carrying `retmsg`. The detail uploads split rows into batches of
 * `UpperLimitNumber`, one request per batch, while `UploadDzxx` sends every row in a single
 * request.
 */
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
            // The batch count is the row count divided by `UpperLimitNumber`, rounded up. For
            // example, 25 rows with a limit of 10 gives 25 % 10 = 5, so 25 / 10 + 1 = 3 batches.
            // An empty table gives 0 batches and no request at all. A limit of 0 makes the `%`
            // throw `DivideByZeroException`.
            if (data.Rows.Count % this.UpperLimitNumber == 0)
                count = data.Rows.Count / this.UpperLimitNumber;
            else
                count = data.Rows.Count / this.UpperLimitNumber + 1;
            // Each batch is posted before the next is built. If a batch fails, the exception stops
            // the loop, but batches already posted stay sent.
            for (int j = 0; j < count; ++j )
            {
                String responseString = "";
                // `i` restarts at -1 in every batch, so `rowid__` reads "-1", "-2", … inside each
                // request rather than continuing across batches.
                int i = -1;
                JArray jsonArray = new JArray();
                // Batch `j` covers indexes `j*limit` up to `(j+1)*limit - 1`. The break below ends
                // the last, partial batch; with 25 rows and limit 10, batch 2 stops after index
                // 24.
                for (int k = j * this.UpperLimitNumber; k < (j + 1) * this.UpperLimitNumber; ++k)
                {
                    if (k >= data.Rows.Count)
                        break;
                    DataRow dr = data.Rows[k];
                    JObject rowObject = new JObject();


                    rowObject["rowid__"] = i.ToString();
                    rowObject["id"] = "";
                    //序号
                    rowObject["xh"] = int.Parse((String)dr["sbxh"]).ToString();
                    // Every `(String)` cast needs the column to hold a string. A `DBNull` or other
                    // type throws `InvalidCastException` and aborts the whole upload from this
                    // batch on.
                    rowObject["hgbgdh"] = (String)dr["ckbgdh"];
                    rowObject["dlckhwzm"] = (String)dr["dlckhwzmhm"];
                    rowObject["fphm"] = (String)dr["ckfph"];
                    // Any time part of `ckrq1` is dropped; only the day is sent, in yyyy-MM-dd
                    // form.
                    rowObject["ckrq"] = Convert.ToDateTime(dr["ckrq1"]).ToString("yyyy-MM-dd");
                    rowObject["spmc"] = (String)dr["sbhgspmc"];
                    rowObject["hbzl_dm"] = (String)dr["cjhbzmDm"];
                    rowObject["hlv_yb"] = (String)dr["cjhbhl"];
                    rowObject["hlv_usd"] = (String)dr["myhl"];
                    // When `jljgszch` is empty, the three fields are sent as empty strings and
                    // their source columns are never read. Otherwise they are copied from
                    // `tzhjhfpl`, `jljgbsjkljzcjsjg` and `gngjmsycljg`.
                    if ((String)dr["jljgszch"] == "")
                    {
                        rowObject["fplv_jh"] = "";
                        rowObject["je_bslj"] = "";
                        rowObject["je_msycl"] = "";
                    }
                    else
                    {
                        rowObject["fplv_jh"] = (String)dr["tzhjhfpl"];
                        rowObject["je_bslj"] = (String)dr["jljgbsjkljzcjsjg"];
                        rowObject["je_msycl"] = (String)dr["gngjmsycljg"];
                    }
                    rowObject["jckhth"] = (String)dr["ckhth"];
                    rowObject["ckywlx"] = (String)dr["cktmsywlxdmjh"];
                    rowObject["ywlxmc"] = (String)dr["cktmsywlxmcjh"];
                    rowObject["mdtxse_hw_yb"] = (String)dr["cjzj"];
                    rowObject["mdtxse_hw"] = (String)dr["rmblaj"];
                    rowObject["mdtxse_hw_usd"] = (String)dr["mylaj"];
                    rowObject["spdm"] = (String)dr["ckspDm"];
                    rowObject["jldw"] = (String)dr["hgjldwmc"];
                    rowObject["sl"] = (String)dr["cksl"];
                    rowObject["mdtse_hw"] = (String)dr["mdtse"];
                    rowObject["ztsce_hw"] = (String)dr["mdtsbdmzhdkse"];
                    rowObject["zslv"] = (String)dr["zssl"];
                    rowObject["tslv"] = (String)dr["tsl"];
                    rowObject["gnqyfs_dm"] = (String)dr["gnqyfsDm"];
                    rowObject["hgzsrzqylx_dm"] = (String)dr["hgzsrzqylxDm"];
                    rowObject["bz"] = (String)dr["bz"];
                    rowObject["jgmysch"] = (String)dr["jljgszch"];
                    rowObject["spdm_sb"] = (String)dr["sbspDm"];
                    rowObject["sbcmname"] = (String)dr["sbspmc"];
                    // These two codes are the same for every row; `sbbdm` must match the `sbbdm`
                    // in the `svc_10016` object built after the loop.
                    rowObject["sbywb_dm"] = "A0305001";
                    rowObject["sbbdm"] = "mdts_mxb";
                    // `GetUniqueCode` receives the same negative index that was written to
                    // `rowid__`, so each row in a batch gets its own value.
                    rowObject["uniquecode__"] = this.GetUniqueCode(i);
                    rowObject["sbid"] = sbid;

                    jsonArray.Add(rowObject);
                    --i;
                }
                // Payload shape: `svc_10146` holds this batch's rows, and `svc_10016` holds one
                // object linking them to `hwckid` and `sbid`. The link object is repeated in every
                // batch.
                JObject fatherJsonObject = new JObject();
                fatherJsonObject.Add("svc_10146", jsonArray);
                JObject jsonObject = new JObject();
                jsonObject["sbbdm"] = "mdts_mxb";
                jsonObject["id"] = hwckid;
                jsonObject["sbid"] = sbid;
                fatherJsonObject.Add("svc_10016", new JArray { jsonObject });

                // `submit` is shared by every method here. Clearing first keeps the previous
                // request's JSON from being sent along with this one.
                this.submit.Parameters.Clear();
                this.submit.Parameters.Add(new Parameter("", fatherJsonObject.ToString()));

                this.submit.Method = "POST";

                // The `sign` query value is computed by `MakeSign` from the same "fn=…" text that
                // is in the URL, so both must change together.
                this.submit.ActionPageString = this.Address + "core/fnService.srv?fn=10248" + "&sign=" + MakeSign("fn=10248");
                this.submit.Encoding = Encoding.UTF8;

                responseString = this.submit.Submit();
                // The reply must be JSON with a `retcode` string. A missing `retcode` throws
                // `NullReferenceException`, and a non-JSON body throws from `JObject.Parse`.
                JObject responseJson = JObject.Parse(responseString);
                if (responseJson["retcode"].Value<String>() != "000")
                    throw new Exception(responseJson["retmsg"].Value<String>());
            }
        }

        /// <summary>
        /// 获取单个退税申报中退税明细的数据,上传到电子退税系统中
        /// </summary>
        /// <param name="sbid">退税申报表的id</param>
        /// <param name="data">退税申报表中判断退税明细报文</param>
        public void UploadHwck1(String sbid, String hwckid, DataTable data)
        {
            // Batching, `rowid__`/`uniquecode__` numbering, payload keys and the endpoint are the
            // same as in `UploadHwck`. Only the source column names and some output fields differ.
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
                for (int k = j * this.UpperLimitNumber; k < (j + 1) * this.UpperLimitNumber; ++k)
                {
                    if (k >= data.Rows.Count)
                        break;
                    DataRow dr = data.Rows[k];
                    JObject rowObject = new JObject();

                    rowObject["rowid__"] = i.ToString();
                    rowObject["id"] = "";
                    // This variant reads a different column set and sends fields `UploadHwck` does
                    // not, such as `ckshhxd`, `jzrq`, `ssyear`, `usdhl`, `ybhl` and `ywlx`. Each
                    // column must still hold a string.
                    rowObject["ckshhxd"] = (String)dr["hxdno"];
                    rowObject["sl"] = (String)dr["qnt"];
                    rowObject["jzrq"] = (String)dr["jxsDate"];
                    rowObject["mdtxse_hw"] = (String)dr["rmbAmt"];
                    rowObject["mdtxse_hw_yb"] = (String)dr["ybAmt"];
                    rowObject["spdm_sb"] = (String)dr["sbcmcode"];
                    rowObject["spdm"] = (String)dr["cmcode"];
                    // `sbno` is normalised through `int.Parse` just as `sbxh` is in `UploadHwck`.
                    rowObject["xh"] = int.Parse((String)dr["sbno"]).ToString();
                    rowObject["mdtse_hw"] = (String)dr["tsAmt"];
                    rowObject["ssyear"] = (String)dr["ssYear"];
                    rowObject["tslv"] = (String)dr["tsl"];
                    rowObject["zslv"] = (String)dr["zssl"];
                    // `dzbqbz` and `ysbnyxh` are always sent empty, whatever the row holds.
                    rowObject["dzbqbz"] = "";
                    rowObject["dlckhwzm"] = (String)dr["dlzmno"];
                    rowObject["jldw"] = (String)dr["cmunit"];
                    rowObject["hgbgdh"] = (String)dr["bgdno"];
                    rowObject["jgmysch"] = (String)dr["hgdjcNo"];
                    rowObject["ysbnyxh"] = "";
                    rowObject["ztsce_hw"] = (String)dr["ztsce"];
                    rowObject["bz"] = (String)dr["note"];
                    rowObject["sbcmname"] = (String)dr["sbcmname"];
                    rowObject["spmc"] = (String)dr["cmname"];
                    rowObject["ckywlx"] = (String)dr["ywlxcode"];
                    rowObject["fphm"] = (String)dr["invno"];
                    // `ljdate` is cut to the day and formatted yyyy-MM-dd.
                    rowObject["ckrq"] = Convert.ToDateTime(dr["ljdate"]).ToString("yyyy-MM-dd");

                    rowObject["usdhl"] = (String)dr["usdHl"];
                    rowObject["ybhl"] = (String)dr["ybHl"];
                    rowObject["mdtxse_hw_usd"] = (String)dr["usdAmt"];
                    rowObject["hbzl_dm"] = (String)dr["bicode"];
                    rowObject["ywlx"] = (String)dr["ywlx"];
                    rowObject["sbywb_dm"] = "A0305001";
                    rowObject["sbbdm"] = "mdts_mxb";
                    rowObject["uniquecode__"] = this.GetUniqueCode(i);
                    // Every row carries the same `sbid`, which is also repeated in the `svc_10016`
                    // link object.
                    rowObject["sbid"] = sbid;
                    

                    jsonArray.Add(rowObject);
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
                JObject responseJson = JObject.Parse(responseString);
                if (responseJson["retcode"].Value<String>() != "000")
                    throw new Exception(responseJson["retmsg"].Value<String>());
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
            // This placeholder is always replaced by the reply's map or an exception is thrown
            // first, so callers never receive an empty object from it.
            JObject jobject = new JObject();
            var responseString = "";
            {
                JObject jsonObject = new JObject();
                // `sb_ym` is passed unchanged as `sssq`; no format check is made here.
                jsonObject["sssq"] = sb_ym;

                jsonObject["sbid"] = sbid;

                this.submit.Parameters.Clear();
                this.submit.Parameters.Add(new Parameter("", jsonObject.ToString()));
                
                this.submit.Method = "POST";

                // This endpoint takes no `sign` parameter, unlike the `fnService.srv` calls.
                this.submit.ActionPageString = this.Address + "apps/netRefundYun/netRefundYunAction.do?srv=176";
                this.submit.Encoding = Encoding.UTF8;

                responseString = this.submit.Submit();
                JObject responseJson = JObject.Parse(responseString);
                if (responseJson["retcode"].Value<string>() != "000")
                    throw new Exception(responseJson["retmsg"].Value<string>());
                // If `zzsJson` or its `map` is missing, this throws `NullReferenceException`. If
                // `map` is not a JSON object, the cast throws `InvalidCastException`.
                jobject = (JObject)responseJson["zzsJson"]["map"];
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
            // Blank or whitespace-only amounts become "0.00" so the parses below succeed. A null
            // argument throws on `Trim`, and `dyzzsnssb` is not checked at all.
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

                // Each amount is parsed with the current culture and sent rounded to two decimals.
                // For example, "12.5" becomes "12.50" and "3.456" becomes "3.46".
                jsonObject["bdmdse_lj_jzsy"] = decimal.Parse(zzsbddksqlj).ToString("0.00");
                jsonObject["bdmdse"] = decimal.Parse(zzsbddkbq).ToString("0.00");
                jsonObject["qmldse_zzs"] = decimal.Parse(qmldse).ToString("0.00");
                // The total is summed from the unrounded parsed values and then rounded. For
                // example, 1.004 + 1.004 sends "2.01" while each part is sent as "1.00".
                jsonObject["bdmdse_lj"] = (decimal.Parse(zzsbddksqlj) + decimal.Parse(zzsbddkbq)).ToString("0.00");
                jsonObject["dyzzsnssb"] = dyzzsnssb;

                this.submit.Parameters.Clear();
                this.submit.Parameters.Add(new Parameter("", jsonObject.ToString()));

                this.submit.Method = "POST";

                // This posts to `srv=177`, next to the `srv=176` read in `GetNsbb`, and also has
                // no `sign`.
                this.submit.ActionPageString = this.Address + "apps/netRefundYun/netRefundYunAction.do?srv=177";
                this.submit.Encoding = Encoding.UTF8;

                responseString = this.submit.Submit();
                JObject responseJson = JObject.Parse(responseString);
                if (responseJson["retcode"].Value<string>() != "000")
                    throw new Exception(responseJson["retmsg"].Value<string>());
            }
        }

        /// <summary>
        /// 试算
        /// </summary>
        public void MakeAllHzsbb(String sbid)
        {
            this.CheckLogin(QylxEnum.出口企业);
            var responseString = "";
            {
                // Only `sbid` is sent. Nothing from the reply is returned; a non-"000" `retcode`
                // is the only outcome a caller sees.
                JObject jsonObject = new JObject();
                jsonObject["sbid"] = sbid;

                this.submit.Parameters.Clear();
                this.submit.Parameters.Add(new Parameter("", jsonObject.ToString()));

                this.submit.Method = "POST";

                this.submit.ActionPageString = this.Address + "apps/netRefundYun/netRefundYunAction.do?srv=9";
                this.submit.Encoding = Encoding.UTF8;

                responseString = this.submit.Submit();
                JObject responseJson = JObject.Parse(responseString);
                if (responseJson["retcode"].Value<string>() != "000")
                    throw new Exception(responseJson["retmsg"].Value<string>());
            }
        }

        /// <summary>
        /// 获取单个退税申报中电子信息的数据,上传到电子退税系统中(出口企业)
        /// </summary>
        /// <param name="sbid">退税申报表的id</param>
        /// <param name="data">退税申报表中电子信息的报文</param>
        public void UploadDzxx(String sbid, DataTable data)
        {
            // Unlike the other methods, there is no `CheckLogin` call here, and all rows go out in
            // one request with no `UpperLimitNumber` batching. An empty table still posts an empty
            // `svc_10220` array.
            var responseString = "";
            {
                int i = -1;
                // `xh` counts 1, 2, 3, … while `i` counts -1, -2, -3, …, so both advance together
                // once per row.
                int xh = 1;
                JArray jsonArray = new JArray();
                foreach (DataRow dr in data.Rows)
                {
                    JObject rowObject = new JObject();
                    rowObject["rowid__"] = i.ToString();
                    rowObject["id"] = "";
                    rowObject["xh"] = xh.ToString();
                    // `glh` is set, and `jhpzh` is read from `zyfp_no`, only when `Qylx` is
                    // `申报企业`. Any other type sends `jhpzh` empty and omits `glh`, so `ldlp_no` and
                    // `zyfp_no` are only required in that case.
                    if (this.Qylx == QylxEnum.申报企业)
                    {
                        rowObject["glh"] = (String)dr["ldlp_no"];
                        rowObject["jhpzh"] = (String)dr["zyfp_no"];
                    }
                    else
                    {
                        rowObject["jhpzh"] = "";
                    }
                    // A non-empty `dlzm_no` selects type "03" with that number. Otherwise type
                    // "01" is sent with `bgd_no`. Both columns must be strings even when unused,
                    // because `dlzm_no` is always cast.
                    if ((String)dr["dlzm_no"] != "")
                    {
                        rowObject["dzzl_dm"] = "03";
                        rowObject["dzzl_mc"] = "代理出口货物证明";
                        rowObject["dzhm"] = (String)dr["dlzm_no"];
                    }
                    else
                    {
                        rowObject["dzzl_dm"] = "01";
                        rowObject["dzzl_mc"] = "出口货物报关单";
                        rowObject["dzhm"] = (String)dr["bgd_no"];
                    }
                    // The unboxing cast needs `bgd_flag` to hold exactly an `Int32`; another
                    // numeric type throws. 0 sends "Y", and every other value sends "N".
                    if ((Int32)dr["bgd_flag"] == 0)
                        rowObject["sfwxxflag"] = "Y";
                    else
                        rowObject["sfwxxflag"] = "N";
                    rowObject["ckrq"] = Convert.ToDateTime(dr["lj_date"]).ToString("yyyy-MM-dd");
                    rowObject["bz"] = (String)dr["note"];
                    // Rows here carry `sbywb_dm` but no `sbbdm`, and no `svc_10016` link object is
                    // added below.
                    rowObject["sbywb_dm"] = "A0402001";
                    rowObject["uniquecode__"] = this.GetUniqueCode(i);
                    rowObject["sbid"] = sbid;
                    
                    jsonArray.Add(rowObject);
                    --i;
                    ++xh;
                }
                JObject fatherJsonObject = new JObject();
                fatherJsonObject.Add("svc_10220", jsonArray);
                this.submit.Parameters.Clear();
                this.submit.Parameters.Add(new Parameter("", fatherJsonObject.ToString()));

                this.submit.Method = "POST";

                // This request goes to `fn=10342`, and the sign is made from that same text.
                this.submit.ActionPageString = this.Address + "core/fnService.srv?fn=10342" + "&sign=" + MakeSign("fn=10342");
                this.submit.Encoding = Encoding.UTF8;

                responseString = this.submit.Submit();
                JObject responseJson = JObject.Parse(responseString);
                if (responseJson["retcode"].Value<String>() != "000")
                    throw new Exception(responseJson["retmsg"].Value<String>());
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
            // `CheckLogin` is called with `申报企业`, where the other upload methods use `出口企业`.
            // Batching follows the same ceiling division as `UploadHwck`.
            this.CheckLogin(QylxEnum.申报企业);
            int count = 0;
            if (data.Rows.Count % this.UpperLimitNumber == 0)
                count = data.Rows.Count / this.UpperLimitNumber;
            else
                count = data.Rows.Count / this.UpperLimitNumber + 1;
            for (int j = 0; j < count; ++j)
            {
                String responseString = "";
                // Row numbering restarts at -1 for each batch, as in `UploadHwck`.
                int i = -1;
                JArray jsonArray = new JArray();
                for (int k = j * this.UpperLimitNumber; k < (j + 1) * this.UpperLimitNumber; ++k)
                {
                    if (k >= data.Rows.Count)
                        break;
                    DataRow dr = data.Rows[k];
                    JObject rowObject = new JObject();


                    rowObject["rowid__"] = i.ToString();
                    rowObject["id"] = "";
                    //序号
                    rowObject["xh"] = int.Parse((String)dr["sbxh"]).ToString();
                    //委托单位统一社会信用代码
                    rowObject["sc_nsrsbh"] = (String)dr["wtdbtsscqynsrsbh"];
                    rowObject["hgbgdh"] = (String)dr["ckbgdh"];
                    // Both `ckrq1` and `kprq` are reduced to yyyy-MM-dd, and either one must be
                    // convertible by `Convert.ToDateTime`.
                    rowObject["ckrq"] = Convert.ToDateTime(dr["ckrq1"]).ToString("yyyy-MM-dd");
                    rowObject["spdm"] = (String)dr["ckspDm"];
                    rowObject["spdm_sb"] = (String)dr["sbspDm"];
                    rowObject["spmc"] = (String)dr["hgspmc"];
                    rowObject["sbcmname"] = (String)dr["sbspmc"];
                    rowObject["jldw"] = (String)dr["hgjldwmc"];
                    rowObject["sl"] = (String)dr["cksl"];
                    //退免税实际销售额 = 美元离岸价
                    rowObject["tmsxse_usd"] = (String)dr["mylaj"];
                    rowObject["jhpzh"] = (String)dr["dbtswspzhm"];
                    rowObject["kprq"] = Convert.ToDateTime(dr["kprq"]).ToString("yyyy-MM-dd");
                    rowObject["je_jh"] = (String)dr["jsje"];
                    rowObject["zslv"] = (String)dr["zssl"];
                    rowObject["tslv"] = (String)dr["tsl"];
                    rowObject["dqytse"] = (String)dr["tse"];
                    rowObject["ckywlx"] = (String)dr["cktmsywlxdmjh"];
                    rowObject["ywlx"] = (String)dr["cktmsywlxmcjh"];
                    rowObject["hwlxcode"] = (String)dr["dbtsywlxDm"];
                    rowObject["hwlx"] = (String)dr["dbtsywlxmc"];
                    rowObject["gnqyfs_dm"] = (String)dr["gnqyfsDm"];
                    rowObject["hgzsrzqylx_dm"] = (String)dr["hgzsrzqylxDm"];
                    rowObject["bz"] = (String)dr["bz"];
                    // `sbbdm` "dbtsmx" must match the value in the `svc_10016` link object, which
                    // ties these rows to `dbtssbbid`.
                    rowObject["sbbdm"] = "dbtsmx";
                    rowObject["sbywb_dm"] = "A0310001";
                    rowObject["uniquecode__"] = this.GetUniqueCode(i);
                    rowObject["sbid"] = sbid;


                    jsonArray.Add(rowObject);
                    --i;
                }
                JObject fatherJsonObject = new JObject();
                // Rows go under `svc_10347`, not the `svc_10146` key used by `UploadHwck`.
                fatherJsonObject.Add("svc_10347", jsonArray);
                JObject jsonObject = new JObject();
                jsonObject["sbbdm"] = "dbtsmx";
                jsonObject["id"] = dbtssbbid;
                jsonObject["sbid"] = sbid;
                fatherJsonObject.Add("svc_10016", new JArray { jsonObject });

                this.submit.Parameters.Clear();
                this.submit.Parameters.Add(new Parameter("", fatherJsonObject.ToString()));

                this.submit.Method = "POST";

                // This request goes to `fn=10612`, with the sign built from the same "fn=10612"
                // text; both must change together.
                this.submit.ActionPageString = this.Address + "core/fnService.srv?fn=10612" + "&sign=" + MakeSign("fn=10612");
                this.submit.Encoding = Encoding.UTF8;

                responseString = this.submit.Submit();
                JObject responseJson = JObject.Parse(responseString);
                // A rejected batch throws with `retmsg`, and batches after it are never sent.
                if (responseJson["retcode"].Value<String>() != "000")
                    throw new Exception(responseJson["retmsg"].Value<String>());
            }
        }
        
    }
}
