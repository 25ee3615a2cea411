/*
 * Builds JSON request bodies for a set of remote service endpoints and posts them through the
 * shared submit object. Each request clears submit.Parameters, adds one unnamed parameter holding
 * the serialized JSON, sets POST with UTF-8 and a URL built from Address, then parses the reply
 * and throws an Exception carrying retmsg whenever retcode is not "000". Every method overwrites
 * the parameters and URL of the same submit instance, so calls on one WebTssb instance must not
 * overlap. Row uploads number rows with negative rowid__ values starting at -1 and pass each value
 * to GetUniqueCode. Only GetNsbb and DataCheck return data from the reply.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Belsadex.Common;

namespace Belsadex.Tssb
{
    public partial class WebTssb
    {
        /// <summary>
        /// Sends sbid and the period sb_ym (as sssq) to srv=176 and returns the zzsJson.map node of
        /// the reply. The JObject created at the start is replaced by that node, and the returned
        /// object is that node itself, not a copy.
        /// </summary>
        public JObject GetNsbb(string sbid, string sb_ym)//获取年申表
        {
            this.CheckLogin(EnterpriseType.生产企业);
            JObject jo;
            JObject jb, jh;
            string result = "";
            jo = new JObject();
            jh = new JObject();
            jh["sssq"] = sb_ym;
            jh["sbid"] = sbid;
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jh.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = this.Address + "apps/netRefundYun/netRefundYunAction.do?srv=176";
            result = submit.Submit();
            jb = JObject.Parse(result);
            if (jb["retcode"].Value<string>() != "000") throw new Exception(jb["retmsg"].Value<string>());
            jo = (JObject)jb["zzsJson"]["map"];

            return jo;
        }

        public void UploadNsbb(string sbid, string zzsbddksqlj, string zzsbddkbq, string qmldse, string dyzzsnssb)//年申表
        {
            this.CheckLogin(EnterpriseType.生产企业);
            // Blank amounts default to "0.00" so the decimal.Parse calls below succeed. A null
            // argument throws at Trim, and a non-numeric value makes decimal.Parse throw before
            // any request is sent.
            if (zzsbddksqlj.Trim() == "") zzsbddksqlj = "0.00";
            if (zzsbddkbq.Trim() == "") zzsbddkbq = "0.00";
            if (qmldse.Trim() == "") qmldse = "0.00";
            JObject jb, jh;
            string result = "";
            jh = new JObject();
            jh["sbid"] = sbid;
            // Amounts are sent with exactly two decimals, e.g. "12.3" becomes "12.30".
            jh["bdmdse_lj_jzsy"] = decimal.Parse(zzsbddksqlj).ToString("0.00");
            jh["bdmdse"] = decimal.Parse(zzsbddkbq).ToString("0.00");
            jh["qmldse_zzs"] = decimal.Parse(qmldse).ToString("0.00");
            // The cumulative field is the sum of the two parsed inputs rather than a separate
            // argument, e.g. "100.5" and "20" give "120.50".
            jh["bdmdse_lj"] = (decimal.Parse(zzsbddksqlj) + decimal.Parse(zzsbddkbq)).ToString("0.00");
            // Unlike the three amounts, dyzzsnssb gets no default and is sent exactly as passed.
            jh["dyzzsnssb"] = dyzzsnssb;

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jh.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = this.Address + "apps/netRefundYun/netRefundYunAction.do?srv=177";

            result = submit.Submit();
            jb = JObject.Parse(result);
            if (jb["retcode"].Value<string>() != "000") throw new Exception(jb["retmsg"].Value<string>());
        }

        /// <summary>
        /// Posts only sbid to srv=9; the reply carries nothing the caller uses, so success is
        /// simply the absence of an exception.
        /// </summary>
        public void MakeAllSummaryReturn(string sbid)
        {
            this.CheckLogin(EnterpriseType.生产企业);
            JObject jb, jh;
            string result = "";
            jh = new JObject();
            jh["sbid"] = sbid;
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jh.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = this.Address + "apps/netRefundYun/netRefundYunAction.do?srv=9";

            result = submit.Submit();
            jb = JObject.Parse(result);
            if (jb["retcode"].Value<string>() != "000") throw new Exception(jb["retmsg"].Value<string>());
        }

        /// <summary>
        /// Sends all rows of data in one request under svc_10220, with no batching. xh counts up
        /// from 1 while rowid__ counts down from -1, so the third row gets xh "3" and rowid__ "-3".
        /// </summary>
        public void UploadDzxx(string sbid, DataTable data)//电子
        {
            JObject jb, jh, ja;
            string result = "";
            int i = -1;
            int xh = 1;
            JArray jarr = new JArray();
            foreach (DataRow dr in data.Rows)
            {
                jb = new JObject();
                jb["rowid__"] = i.ToString();
                jb["id"] = "";
                jb["xh"] = xh.ToString();
                // The branch depends on the instance's EnterpriseType. In the 报关企业 branch, glh and
                // jhpzh come from ldlp_no and zyfp_no. Otherwise glh is left out and jhpzh is sent
                // empty.
                if (EnterpriseType == EnterpriseType.报关企业)
                {
                    jb["glh"] = (string)dr["ldlp_no"];
                    jb["jhpzh"] = (string)dr["zyfp_no"];
                }
                else//生产企业
                {
                    jb["jhpzh"] = "";
                }
                // A non-empty dlzm_no selects document type 03 with that number, and an empty one
                // selects type 01 with bgd_no. These string casts throw InvalidCastException if
                // the column holds DBNull.
                if ((string)dr["dlzm_no"] != "")
                {
                    jb["dzzl_dm"] = "03";
                    jb["dzzl_mc"] = "代理出口货物证明";
                    jb["dzhm"] = (string)dr["dlzm_no"];
                }
                else
                {
                    jb["dzzl_dm"] = "01";
                    jb["dzzl_mc"] = "出口货物报关单";
                    jb["dzhm"] = (string)dr["bgd_no"];
                }
                // bgd_flag must be stored as an int for this cast; 0 maps to sfwxxflag "Y" and any
                // other value to "N".
                if ((int)dr["bgd_flag"] == 0) jb["sfwxxflag"] = "Y"; else jb["sfwxxflag"] = "N";
                // Convert.ToDateTime accepts either a DateTime or a parsable string in lj_date;
                // the service receives only the date part.
                jb["ckrq"] = Convert.ToDateTime(dr["lj_date"]).ToString("yyyy-MM-dd");
                jb["bz"] = (string)dr["note"];
                jb["sbywb_dm"] = "A0402001";
                jb["uniquecode__"] = GetUniqueCode(i);
                jb["sbid"] = sbid;
                jarr.Add(jb);
                i--;
                xh++;
            }

            jh = new JObject();
            jh.Add("svc_10220", jarr);

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jh.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = this.Address + "core/fnService.srv?fn=10342";

            result = submit.Submit();
            ja = JObject.Parse(result);
            if (ja["retcode"].Value<string>() != "000") throw new Exception(ja["retmsg"].Value<string>());

        }

        /// <summary>
        /// Splits the rows into batches of UpperLimitNumber and posts each batch as a separate
        /// request to fn=10612. A failing batch throws out of the loop, so earlier batches have
        /// already been sent. E.g. 250 rows with a limit of 100 give total 3: rows 0-99, 100-199
        /// and 200-249.
        /// </summary>
        public void UploadDbtssb(string sbid, string dbtssbbid, DataTable data)
        {
            this.CheckLogin(EnterpriseType.报关企业);
            int total = 0;
            // Ceiling division, so a partial last batch still gets a request; an empty table gives
            // total 0 and sends nothing.
            if (data.Rows.Count % UpperLimitNumber == 0) total = data.Rows.Count / UpperLimitNumber;
            else total = data.Rows.Count / UpperLimitNumber + 1;
            for (int i = 0; i < total; i++)
            {
                JObject jb, ji, jg;
                string result = "";
                // k restarts at -1 for every batch, so rowid__ and the unique codes are numbered
                // within each request, not across the whole table.
                int k = -1;
                JArray jarr = new JArray();

                for (int j = i * UpperLimitNumber; j < (i + 1) * UpperLimitNumber; j++)
                {
                    // Ends the last, partial batch once the row index passes the table size.
                    if (j >= data.Rows.Count) break;
                    DataRow dr = data.Rows[j];
                    jb = new JObject();
                    jb["rowid__"] = k.ToString();
                    jb["id"] = "";
                    // sbxh is stored as a string and reparsed as an int, which drops leading
                    // zeros, e.g. "007" becomes "7"; a non-numeric value throws FormatException.
                    jb["xh"] = int.Parse((string)dr["sbxh"]).ToString();
                    jb["sc_nsrsbh"] = (string)dr["wtdbtsscqynsrsbh"];
                    jb["hgbgdh"] = (string)dr["ckbgdh"];
                    jb["ckrq"] = Convert.ToDateTime(dr["ckrq1"]).ToString("yyyy-MM-dd");
                    jb["spdm"] = (string)dr["ckspDm"];
                    jb["spdm_sb"] = (string)dr["sbspDm"];
                    jb["spmc"] = (string)dr["hgspmc"];
                    jb["sbcmname"] = (string)dr["sbspmc"];
                    jb["jldw"] = (string)dr["hgjldwmc"];
                    jb["sl"] = (string)dr["cksl"];
                    jb["tmsxse_usd"] = (string)dr["mylaj"];
                    jb["jhpzh"] = (string)dr["dbtswspzhm"];
                    jb["kprq"] = Convert.ToDateTime(dr["kprq"]).ToString("yyyy-MM-dd");
                    jb["je_jh"] = (string)dr["jsje"];
                    jb["zslv"] = (string)dr["zssl"];
                    jb["tslv"] = (string)dr["tsl"];
                    jb["dqytse"] = (string)dr["tse"];
                    jb["ckywlx"] = (string)dr["cktmsywlxdmjh"];
                    jb["ywlx"] = (string)dr["cktmsywlxmcjh"];
                    jb["hwlxcode"] = (string)dr["dbtsywlxDm"];
                    jb["hwlx"] = (string)dr["dbtsywlxmc"];
                    jb["bz"] = (string)dr["bz"];
                    jb["sbbdm"] = "dbtsmx";
                    jb["sbywb_dm"] = "A0310001";
                    jb["uniquecode__"] = GetUniqueCode(k);
                    jb["sbid"] = sbid;
                    jarr.Add(jb);
                    k--;
                }

                // Every batch repeats the same svc_10016 entry next to its rows, tying the detail
                // rows to table id dbtssbbid under sbid.
                jg = new JObject();
                jg.Add("svc_10347", jarr);
                jb = new JObject();
                jb["sbbdm"] = "dbtsmx";
                jb["id"] = dbtssbbid;
                jb["sbid"] = sbid;
                jg.Add("svc_10016", new JArray(jb));

                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", jg.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = this.Address + "core/fnService.srv?fn=10612";

                result = submit.Submit();
                ji = JObject.Parse(result);
                if (ji["retcode"].Value<string>() != "000") throw new Exception(ji["retmsg"].Value<string>());

            }
        }

        /// <summary>
        /// Same batching, numbering and request as UploadDbtssb, but it reads a different set of
        /// column names and also sends se_jh from the se column.
        /// </summary>
        public void UploadDbtssb1(string sbid, string dbtssbbid, DataTable data)
        {
            this.CheckLogin(EnterpriseType.报关企业);
            int total = 0;
            if (data.Rows.Count % UpperLimitNumber == 0) total = data.Rows.Count / UpperLimitNumber;
            else total = data.Rows.Count / UpperLimitNumber + 1;
            for (int i = 0; i < total; i++)
            {
                JObject jb, ji, jg;
                string result = "";
                int k = -1;
                JArray jarr = new JArray();

                for (int j = i * UpperLimitNumber; j < (i + 1) * UpperLimitNumber; j++)
                {
                    if (j >= data.Rows.Count) break;
                    DataRow dr = data.Rows[j];
                    jb = new JObject();
                    jb["rowid__"] = k.ToString();
                    jb["id"] = "";
                    // sbno must hold a numeric string; it is reparsed so leading zeros are
                    // dropped.
                    jb["xh"] = int.Parse((string)dr["sbno"]).ToString();
                    jb["sc_nsrsbh"] = (string)dr["wtNsrdjNo"];
                    jb["hgbgdh"] = (string)dr["bgdNo"];
                    jb["ckrq"] = Convert.ToDateTime(dr["ljDate"]).ToString("yyyy-MM-dd");
                    jb["spdm"] = (string)dr["cmcode"];
                    jb["spdm_sb"] = (string)dr["sbcmcode"];
                    jb["spmc"] = (string)dr["cmname"];
                    jb["sbcmname"] = (string)dr["sbcmname"];
                    jb["jldw"] = (string)dr["cmunit"];
                    jb["sl"] = (string)dr["qnt"];
                    jb["tmsxse_usd"] = (string)dr["usdamt"];
                    jb["jhpzh"] = (string)dr["zyfpNo"];
                    jb["kprq"] = Convert.ToDateTime(dr["kpdate"]).ToString("yyyy-MM-dd");
                    jb["je_jh"] = (string)dr["amt"];
                    jb["zslv"] = (string)dr["sl"];
                    jb["se_jh"] = (string)dr["se"];
                    jb["tslv"] = (string)dr["tsl"];
                    jb["dqytse"] = (string)dr["tsAmt"];
                    jb["ckywlx"] = (string)dr["ywlxcode"];
                    jb["ywlx"] = (string)dr["ywlx"];
                    jb["hwlxcode"] = (string)dr["hwlxcode"];
                    jb["hwlx"] = (string)dr["hwlx"];
                    jb["bz"] = (string)dr["note"];
                    jb["sbbdm"] = "dbtsmx";
                    jb["sbywb_dm"] = "A0310001";
                    jb["uniquecode__"] = GetUniqueCode(k);
                    jb["sbid"] = sbid;
                    jarr.Add(jb);
                    k--;
                }

                jg = new JObject();
                jg.Add("svc_10347", jarr);
                jb = new JObject();
                jb["sbbdm"] = "dbtsmx";
                jb["id"] = dbtssbbid;
                jb["sbid"] = sbid;
                jg.Add("svc_10016", new JArray(jb));

                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", jg.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = this.Address + "core/fnService.srv?fn=10612";

                result = submit.Submit();
                ji = JObject.Parse(result);
                if (ji["retcode"].Value<string>() != "000") throw new Exception(ji["retmsg"].Value<string>());

            }
        }

        /// <summary>
        /// Sends all rows in one request under svc_10475 to fn=10823, numbering rowid__ from -1
        /// downward; bz is always sent empty.
        /// </summary>
        public void UploadEnterpriseChangeReturn(string sbid, DataTable data)
        {
            JObject jb, ji, jg;
            string result = "";
            int k = -1;
            JArray jarr = new JArray();

            foreach (DataRow dr in data.Rows)
            {
                jb = new JObject();
                jb["rowid__"] = k.ToString();
                jb["id"] = "";
                // The string cast and int.Parse mean sbxh must be a non-null numeric string, or
                // the whole upload throws before anything is sent.
                jb["xh"] = int.Parse((string)dr["sbxh"]).ToString();
                jb["chyydm"] = (string)dr["chyyDm"];
                jb["chywlxdm"] = (string)dr["chywlxDm"];
                jb["chsssq"] = (string)dr["sbchyssq"];
                jb["chsbpc"] = (string)dr["sbchysbpc"];
                jb["chglh"] = (string)dr["yglh"];
                jb["chsbno"] = (string)dr["ysbxh"];
                jb["pzzldm"] = (string)dr["cktmspzlxDm"];
                jb["chpzhm"] = (string)dr["jhpzh"];
                jb["bz"] = "";
                jb["uniquecode__"] = GetUniqueCode(k);
                jb["sbid"] = sbid;
                jarr.Add(jb);
                k--;
            }

            jg = new JObject();
            jg.Add("svc_10475", jarr);

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jg.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = this.Address + "core/fnService.srv?fn=10823";

            result = submit.Submit();
            ji = JObject.Parse(result);
            if (ji["retcode"].Value<string>() != "000") throw new Exception(ji["retmsg"].Value<string>());

        }

        /// <summary>
        /// Asks fn=10160 to check the declaration identified by sbid and returns the ydCnt field of
        /// the first svc_10085 entry in the reply's data.
        /// </summary>
        public int DataCheck(string sbid)
        {
            JObject jb, ji, jh;
            string result = "";
            jb = new JObject();
            jb["id"] = sbid;
            jh = new JObject();
            jh.Add("svc_10085", new JArray(jb));

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jh.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = this.Address + "core/fnService.srv?fn=10160";

            result = submit.Submit();
            ji = JObject.Parse(result);
            if (ji["retcode"].Value<string>() != "000") throw new Exception(ji["retmsg"].Value<string>());
            // If data.svc_10085 is missing or empty, the indexing throws instead of returning a
            // count.
            return ji["data"]["svc_10085"][0]["ydCnt"].Value<int>();
        }

        /// <summary>
        /// Posts sbid with sbtype "YSB" under svc_10005 to fn=10587; nothing from the reply is
        /// returned beyond the retcode check.
        /// </summary>
        public void DataYs(string sbid)
        {
            JObject jb, ji, jh;
            string result = "";
            jb = new JObject();
            jb["id"] = sbid;
            jb["sbtype"] = "YSB";
            jh = new JObject();
            jh.Add("svc_10005", new JArray(jb));

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jh.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = this.Address + "core/fnService.srv?fn=10587";

            result = submit.Submit();
            ji = JObject.Parse(result);
            if (ji["retcode"].Value<string>() != "000") throw new Exception(ji["retmsg"].Value<string>());

        }
    }
}
