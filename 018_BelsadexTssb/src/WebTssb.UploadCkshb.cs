/*
 * Turns DataTable rows into JSON detail records and posts them to numbered fn endpoints under
 * Address, using the shared submit object, with each URL signed by MakeSign over its fn query.
 * Each upload method copies named columns into one JObject per row. It tags each row with a
 * rowid__ that counts down from -1 and a GetUniqueCode value, puts the list under a svc_ key, and
 * adds a svc_10016 entry that carries the form id and sbid. Every call rewrites submit's
 * parameters, method, encoding and URL, so calls on one instance must not overlap. Every response
 * is parsed, and any retcode other than "000" is thrown as an exception that carries retmsg.
 */
using Newtonsoft.Json.Linq;
using System;
using Belsadex.Service;
using System.Linq;
using System.Data;
using System.Text;
using System.Data.Common;
using Belsadex.Common;
using System.Security.Cryptography;

namespace Belsadex.Tssb
{
    public partial class WebTssb
    {
        /// <summary>
        /// Sends the rows in batches of at most UpperLimitNumber, one POST per batch, so
        /// UpperLimitNumber must be greater than zero. It checks the login kind before any request
        /// is built. Zero rows give zero batches, and nothing is sent.
        /// </summary>
        public void UploadTsjhb1(string sbid, string jhsbbid, DataTable data)
        {
            CheckLogin(QylxEnum.生产企业);
            int batch_num = 0;

            // Rounds the batch count up: with a limit of 500 and 1201 rows, 1201 % 500 is 201, so
            // batch_num is 1201 / 500 + 1 = 3, and the batches hold 500, 500 and 201 rows.
            if (data.Rows.Count % UpperLimitNumber == 0)
                batch_num = data.Rows.Count / UpperLimitNumber;
            else
                batch_num = data.Rows.Count / UpperLimitNumber + 1;

            for (int m = 0; m < batch_num; m++)
            {
                JObject mx;
                JObject jsonObj,bb;
                string responseContent = "";
                // rowid is declared inside the batch loop, so every batch restarts at -1 and the
                // rowid__ values repeat from batch to batch.
                int rowid = -1;
                JArray mxlist = new JArray();                    
                // Batch m covers indexes m*limit up to (m+1)*limit - 1; for m = 2 with a limit of
                // 500 that is 1000 to 1499.
                for (int k = m * UpperLimitNumber; k < (m + 1) * UpperLimitNumber; k++)
                {
                    // Ends the last, partial batch at the end of the table; with 1201 rows the
                    // third batch stops after index 1200.
                    if (k >= data.Rows.Count) break;
                    DataRow dr = data.Rows[k];

                    mx = new JObject();
                    mx["rowid__"] = rowid.ToString();
                    mx["id"] = "";
                    // Each (string) cast needs a string-typed column; a DBNull cell throws
                    // InvalidCastException and aborts the whole upload.
                    mx["ywlx"] = (string)dr["ywlx"];
                    mx["jldw"] = (string)dr["cmunit"];
                    mx["ckywlx"] = (string)dr["ywlxcode"];
                    mx["bz"] = (string)dr["note"];
                    // Round-trips sbno through int to strip leading zeros, so "007" is sent as
                    // "7"; text that is not an integer throws FormatException.
                    mx["xh"] = int.Parse((string)dr["sbno"]).ToString();
                    mx["dqytse"] = (string)dr["tsamt"];
                    mx["tslv"] = (string)dr["tsl"];
                    mx["spmc"] = (string)dr["cmname"];
                    // Unlike the other fields, kpdate is converted to a date and re-formatted, so
                    // the service always receives yyyy-MM-dd whatever form the cell held.
                    mx["kprq"] = Convert.ToDateTime(dr["kpdate"]).ToString("yyyy-MM-dd");
                    mx["spdm"] = (string)dr["cmcode"];
                    mx["sz_dm"] = (string)dr["sz"];
                    mx["se_jh"] = (string)dr["se"];
                    mx["ghfnsno"] = (string)dr["ghfnsno"];
                    mx["jhpzh"] = (string)dr["zyfpno"];
                    mx["je_jh"] = (string)dr["amt"];
                    mx["sl"] = (string)dr["qnt"];
                    mx["glh"] = (string)dr["ldlpno"];
                    mx["zslv"] = (string)dr["sl"];
                    mx["sbbdm"] = "jhmx";
                    mx["sbywb_dm"] = "A0301001";
                    mx["uniquecode__"] = GetUniqueCode(rowid);
                    mx["sbid"] = sbid;

                    mxlist.Add(mx);
                    // Decrements after each row, giving -1, -2, -3… within the batch; the same
                    // value feeds GetUniqueCode above.
                    rowid--;
                }
                bb = new JObject();
                bb.Add("svc_10013", mxlist);

                jsonObj = new JObject();
                jsonObj["sbbdm"] = "jhmx";
                jsonObj["id"] = jhsbbid;
                jsonObj["sbid"] = sbid;

                // The svc_10016 array holds one header object that ties this batch's details to
                // the form id jhsbbid and sbid.
                bb.Add("svc_10016", new JArray() { jsonObj });
                // submit is a shared field, so its old parameters are cleared first; the JSON body
                // is then added as a single unnamed parameter.
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", bb.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                // The fn value passed to MakeSign matches the one in the query string; changing
                // the endpoint means changing both.
                submit.ActionPageString = Address + "core/fnService.srv?fn=10025&sign=" + MakeSign("fn=10025");
                responseContent = submit.Submit();
                JObject ret = JObject.Parse(responseContent);
                // A failing batch throws at once, so later batches are not sent and earlier ones
                // are not undone by this method.
                if (ret["retcode"].Value<string>() != "000") throw new Exception(ret["retmsg"].Value<string>());
            }
        }

        /// <summary>
        /// Sends every row in a single request under svc_10029, however many rows there are, and
        /// makes no CheckLogin call before posting.
        /// </summary>
        public void UploadCksptzb(string sbid, string cksptzbid, DataTable data)
        {
            JObject mx;
            JObject jsonObj, ret;
            string responseContent = "";
            int rowid = -1;
            JArray mxlist = new JArray();
            foreach (DataRow dr in data.Rows)
            {
                mx = new JObject();
                mx["rowid__"] = rowid.ToString();
                mx["id"] = "";
                mx["hgbgdh"] = (string)dr["ckbgdh"];
                mx["dlckhwzm"] = (string)dr["dlckhwzmhm"];
                // Both dates are passed through as stored strings, with no parsing or
                // re-formatting as in UploadTsjhb1.
                mx["bgrq"] = (string)dr["hgckhwbgdsbrq"];
                mx["ckrq"] = (string)dr["ckrq1"];
                mx["spdm"] = (string)dr["ckspDm"];
                mx["spmc"] = (string)dr["sbhgspmc"];
                mx["tslv"] = (string)dr["tsl"];
                mx["spdm_new"] = (string)dr["tzhckspDm"];
                mx["spmc_new"] = (string)dr["tzhhgspmc"];
                mx["tslv_new"] = (string)dr["tzhtsl"];
                mx["bz"] = (string)dr["bz"];
                // sbxh is normalized through int.Parse, so a non-numeric value throws before
                // anything is posted.
                mx["xh"] = int.Parse((string)dr["sbxh"]).ToString();
                mx["sbbdm"] = "cksptz";
                mx["sbywb_dm"] = "A0301001";
                mx["uniquecode__"] = GetUniqueCode(rowid);
                mx["sbid"] = sbid;

                mxlist.Add(mx);
                rowid--;
            }
            ret = new JObject();
            ret.Add("svc_10029", mxlist);

            jsonObj = new JObject();
            jsonObj["sbbdm"] = "cksptz";
            jsonObj["id"] = cksptzbid;
            jsonObj["sbid"] = sbid;

            // The header entry uses the same svc_10016 key as the other uploads, with sbbdm
            // "cksptz" matching the detail rows.
            ret.Add("svc_10016", new JArray() { jsonObj });
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", ret.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10090&sign=" + MakeSign("fn=10090");
            responseContent = submit.Submit();
            JObject obj = JObject.Parse(responseContent);
            if (obj["retcode"].Value<string>() != "000") throw new Exception(obj["retmsg"].Value<string>());
        }
        
        /// <summary>
        /// Checks the login kind first, then posts every row under svc_10037 to fn 10101 in one
        /// request.
        /// </summary>
        public void UploadCjsb(string sbid, string cjsbbid, DataTable data)
        {
            CheckLogin(QylxEnum.生产企业);
            JObject mx;
            JObject jsonObj, ret;
            string responseContent = "";
            int rowid = -1;
            JArray mxlist = new JArray();
            foreach (DataRow dr in data.Rows)
            {
                mx = new JObject();
                mx["rowid__"] = rowid.ToString();
                mx["id"] = "";
                // Only four columns are read per row; the rest of each record is fixed text, sbid
                // and the row counters.
                mx["sbtype"] = (string)dr["wmqytzsblxDm"];
                mx["bz"] = (string)dr["bz"];
                mx["glh"] = (string)dr["yglh"];
                mx["xh"] = int.Parse((string)dr["sbxh"]).ToString();
                mx["sbbdm"] = "cjsb";
                mx["sbywb_dm"] = "A0301001";
                mx["uniquecode__"] = GetUniqueCode(rowid);
                mx["sbid"] = sbid;

                mxlist.Add(mx);
                rowid--;
            }
            ret = new JObject();
            ret.Add("svc_10037", mxlist);

            jsonObj = new JObject();
            jsonObj["sbbdm"] = "cjsb";
            jsonObj["id"] = cjsbbid;
            jsonObj["sbid"] = sbid;

            ret.Add("svc_10016", new JArray() { jsonObj });
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", ret.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10101&sign=" + MakeSign("fn=10101");
            responseContent = submit.Submit();
            JObject obj = JObject.Parse(responseContent);
            if (obj["retcode"].Value<string>() != "000") throw new Exception(obj["retmsg"].Value<string>());
        }

        /// <summary>
        /// Posts every row under svc_10513 to fn 10875 in one request. Which set of fields each
        /// record gets depends on the stshqkyy column.
        /// </summary>
        public void UploadCkshb(string sbid, string ckshbid, DataTable data)
        {
            JObject mx;
            JObject jsonObj, ret;
            string responseContent = "";
            int rowid = -1;
            JArray mxlist = new JArray();
            foreach (DataRow dr in data.Rows)
            {
                mx = new JObject();
                mx["rowid__"] = rowid.ToString();
                mx["id"] = "";
                mx["xh"] = int.Parse((string)dr["sbxh"]).ToString();
                mx["hgbgdh"] = (string)dr["ckbgdh"];
                mx["dlckhwzm"] = (string)dr["dlckhwzmhm"];
                mx["fphm"] = (string)dr["ckfph"];
                mx["hbzl_dm"] = (string)dr["cjhbzmDm"];
                mx["mdtxse_yb"] = (string)dr["cjzj"];
                mx["mdtxse"] = (string)dr["ckxsermb"];
                // An empty stshqkyy marks the record with shorstsh "1" and blanks the five st_
                // fields; any other value sets "0" and copies them from their columns. A DBNull in
                // stshqkyy throws at this cast.
                if ((string)dr["stshqkyy"] == "")
                {
                    // The sh_ fields, jckhth and bz are copied the same way in both branches; only
                    // shorstsh and the st_ fields differ.
                    mx["shorstsh"] = "1";
                    mx["sh_rq"] = (string)dr["ckshrq"];
                    mx["sh_pzhm"] = (string)dr["pzhm2"];
                    mx["sh_hbzl_dm"] = (string)dr["ckshhbzmDm"];
                    mx["sh_pzzje"] = (string)dr["yshqkpzzje"];
                    mx["sh_je_yb"] = (string)dr["ckshje"];
                    mx["sh_je_rmb"] = (string)dr["ckshjermb"];
                    mx["sh_fhr"] = (string)dr["fhr"];
                    mx["sh_fjksfhyy"] = (string)dr["fjksfhyy"];
                    // The st_ keys are still sent, as empty strings, so every record carries the
                    // same set of keys.
                    mx["st_yydm"] = "";
                    mx["st_yysm"] = "";
                    mx["st_jzclzl"] = "";
                    mx["st_je_rmb"] = "";
                    mx["st_htydrq"] = "";
                    mx["jckhth"] = (string)dr["stshqkckhth"];
                    mx["bz"] = (string)dr["bz"];
                }
                else
                {
                    // Non-empty stshqkyy supplies st_yydm, and its companion columns fill the
                    // remaining st_ fields.
                    mx["shorstsh"] = "0";
                    mx["sh_rq"] = (string)dr["ckshrq"];
                    mx["sh_pzhm"] = (string)dr["pzhm2"];
                    mx["sh_hbzl_dm"] = (string)dr["ckshhbzmDm"];
                    mx["sh_pzzje"] = (string)dr["yshqkpzzje"];
                    mx["sh_je_yb"] = (string)dr["ckshje"];
                    mx["sh_je_rmb"] = (string)dr["ckshjermb"];
                    mx["sh_fhr"] = (string)dr["fhr"];
                    mx["sh_fjksfhyy"] = (string)dr["fjksfhyy"];
                    mx["st_yydm"] = (string)dr["stshqkyy"];
                    mx["st_yysm"] = (string)dr["stshqkyyjtsm"];
                    mx["st_jzclzl"] = (string)dr["stshqkjzclzl"];
                    mx["st_je_rmb"] = (string)dr["stshqkzrmbje"];
                    mx["st_htydrq"] = (string)dr["stshqkhtydqbshzzrq"];
                    mx["jckhth"] = (string)dr["stshqkckhth"];
                    mx["bz"] = (string)dr["bz"];
                }
                mx["sbbdm"] = "shqk";
                mx["sbywb_dm"] = "A0301001";
                mx["uniquecode__"] = GetUniqueCode(rowid);
                mx["sbid"] = sbid;
                
                mxlist.Add(mx);
                rowid--;
            }
            ret = new JObject();
            ret.Add("svc_10513", mxlist);

            jsonObj = new JObject();
            jsonObj["sbbdm"] = "shqk";
            jsonObj["id"] = ckshbid;
            jsonObj["sbid"] = sbid;

            ret.Add("svc_10016", new JArray() { jsonObj });
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", ret.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10875&sign=" + MakeSign("fn=10875");
            responseContent = submit.Submit();
            JObject obj = JObject.Parse(responseContent);
            if (obj["retcode"].Value<string>() != "000") throw new Exception(obj["retmsg"].Value<string>());
        }

        /// <summary>
        /// Same flow as UploadCkshb but reads a different column layout and sends no branch on any
        /// field: every row becomes one record under svc_10026, posted to fn 10086.
        /// </summary>
        public void UploadCkshb1(string sbid, string ckshbid, DataTable data)
        {
            JObject mx;
            JObject jsonObj, ret;
            string responseContent = "";
            int rowid = -1;
            JArray mxlist = new JArray();
            foreach (DataRow dr in data.Rows)
            {
                mx = new JObject();
                mx["rowid__"] = rowid.ToString();
                mx["id"] = "";
                // The row number comes from sbno here rather than sbxh, and is normalized to an
                // integer string the same way.
                mx["xh"] = int.Parse((string)dr["sbno"]).ToString();
                mx["hgbgdh"] = (string)dr["bgdno"];
                mx["fphm"] = (string)dr["invno"];
                // Dates such as jxsdate and shdate are sent as the stored strings, without
                // re-formatting.
                mx["jzrq"] = (string)dr["jxsdate"];
                mx["hbzl_dm"] = (string)dr["bicode"];
                mx["mdtxse_yb"] = (string)dr["ybamt"];
                mx["hlv_yb"] = (string)dr["ybhl"];
                mx["mdtxse"] = (string)dr["rmbamt"];
                mx["skpzhm"] = (string)dr["srpzno"];
                mx["skrq"] = (string)dr["shdate"];
                mx["shjsfs"] = (string)dr["jhtype"];
                mx["shyhdm"] = (string)dr["bkcode"];
                mx["shyhbh"] = (string)dr["busicode"];
                mx["hbzl_dm_sk"] = (string)dr["shbicode"];
                mx["je_sk_yb"] = (string)dr["shybamt"];
                mx["hlv_sk_yb"] = (string)dr["shybhl"];
                mx["je_sk_rmb"] = (string)dr["shrmbamt"];
                mx["dfdwmc"] = (string)dr["fhuser"];
                mx["dfdwgj"] = (string)dr["fhaddr"];
                mx["fjksfhyy"] = (string)dr["fjksfhyy"];
                mx["fjkgjfhyy"] = (string)dr["fjkdfhyy"];
                mx["bz"] = (string)dr["note"];
                mx["sbbdm"] = "shsb";
                mx["sbywb_dm"] = "A0301001";
                mx["uniquecode__"] = GetUniqueCode(rowid);
                mx["sbid"] = sbid;

                mxlist.Add(mx);
                rowid--;
            }
            ret = new JObject();
            ret.Add("svc_10026", mxlist);

            jsonObj = new JObject();
            jsonObj["sbbdm"] = "shsb";
            jsonObj["id"] = ckshbid;
            jsonObj["sbid"] = sbid;

            // The header's id is the ckshbid argument, and its sbbdm "shsb" matches the detail
            // rows.
            ret.Add("svc_10016", new JArray() { jsonObj });
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", ret.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10086&sign=" + MakeSign("fn=10086");
            responseContent = submit.Submit();
            JObject obj = JObject.Parse(responseContent);
            if (obj["retcode"].Value<string>() != "000") throw new Exception(obj["retmsg"].Value<string>());
        }

        /// <summary>
        /// Checks the login kind, then posts only the sbid to a different path, selected by srv=129
        /// rather than a signed fn query; it returns nothing and throws on a non-"000" retcode.
        /// </summary>
        public void DataLdlpCheck(string sbid)
        {
            CheckLogin(QylxEnum.生产企业);
            JObject jsonAll;
            string responseContent = "";

            jsonAll = new JObject();
            jsonAll["sbid"] = sbid;
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jsonAll.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=129";
            responseContent = submit.Submit();
            JObject obj = JObject.Parse(responseContent);
            if (obj["retcode"].Value<string>() != "000") throw new Exception(obj["retmsg"].Value<string>());
        }

        /// <summary>
        /// Makes two requests in a fixed order: fn 10099 with sbid under svc_10036, then fn 10093.
        /// The second is built only after the first has returned "000", because a failure throws
        /// before it.
        /// </summary>
        public void MakeTshzb(string sbid)
        {
            CheckLogin(QylxEnum.生产企业);
            JObject jsonObj = new JObject();           
            JObject jsonAll;
            string responseContent = "";


            jsonObj["sbid"] = sbid;
            jsonAll = new JObject();           
            jsonAll.Add("svc_10036", new JArray() { jsonObj });
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jsonAll.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10099&sign=" + MakeSign("fn=10099") ;
            responseContent = submit.Submit();
            JObject ret = JObject.Parse(responseContent);
            if (ret["retcode"].Value<string>() != "000") throw new Exception(ret["retmsg"].Value<string>());

            // The second body is rebuilt from fresh objects, again carrying sbid under svc_10036.
            jsonObj = new JObject();
            jsonObj["sbid"] = sbid;
            jsonAll = new JObject();
            jsonAll.Add("svc_10036", new JArray() { jsonObj });
            // jsonObj is reassigned after being placed in the svc_10036 array, so that array keeps
            // the sbid-only object while svc_10018 gets a new one that also has sbbdm "sbhz".
            jsonObj = new JObject();
            jsonObj["sbid"] = sbid;
            jsonObj["sbbdm"] = "sbhz";
            jsonAll.Add("svc_10018", new JArray() { jsonObj });
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jsonAll.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10093&sign=" + MakeSign("fn=10093"); 
            responseContent = submit.Submit();
            ret = JObject.Parse(responseContent);
            // A failure here throws after the fn 10099 request has already been sent; that request
            // is not undone by this method.
            if (ret["retcode"].Value<string>() != "000") throw new Exception(ret["retmsg"].Value<string>());
        }
    }
}
