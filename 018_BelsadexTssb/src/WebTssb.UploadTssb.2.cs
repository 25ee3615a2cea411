/*
 * Sends the rows of several DataTables to a remote service as JSON over HTTP POST, with one method
 * per kind of table. Each upload method turns every DataRow into a JObject keyed by the service's
 * field names and collects these in a JArray under a key specific to that table. It also adds a
 * one-element array under "svc_10016" that carries sbbdm, id and sbid to tie the rows to their
 * parent record. Four methods split the table into batches of UpperLimitNumber rows and send one
 * request per batch, while UploadCksptzb and UploadCjsbRecords send all rows in one request. Every
 * request goes through the shared submit object and Address, and a reply whose retcode is not
 * "000" is raised as an exception carrying retmsg.
 */
using System;
using System.Text;
using Belsadex.Common;
using System.Data;
using System.Windows.Forms;
using JalteRel.API;
using JalteRel.WinForm;
using Cryp_Ctl;
using Newtonsoft.Json.Linq;

namespace Belsadex.Tssb
{
    public partial class WebTssb
    {
        /// <summary>
        /// 加关税确认函分户表
        /// </summary>
        /// <param name="sbid"></param>
        /// <param name="cksbbid"></param>
        /// <param name="data"></param>
        #region UploadTssb(string sbid, string cksbbid, DataTable data)
        public void UploadTssb(string sbid, string cksbbid, DataTable data)
        {
            // CheckLogin is called before any row is read or any request is built.
            CheckLogin(EnterpriseType.RMNY);
            int IntFlag;
            // IntFlag is the number of batches: the row count divided by UpperLimitNumber, rounded
            // up. With 250 rows and a limit of 100, 250 % 100 is 50, so IntFlag is 250 / 100 + 1 =
            // 3. With 0 rows the remainder is 0 and IntFlag is 0, so nothing is sent.
            // UpperLimitNumber must not be zero, or the % throws DivideByZeroException.
            if (data.Rows.Count % UpperLimitNumber == 0)
                IntFlag = data.Rows.Count / UpperLimitNumber;
            else
                IntFlag = data.Rows.Count / UpperLimitNumber + 1;
            //分批上传
            for (int i = 0; i < IntFlag; i++)
            {
                JObject jsonParam, responseData, JResult;
                string returnValue = "";
                // RowID restarts at -1 in every batch and drops by one per row, so the rows of one
                // request get rowid__ -1, -2, -3 and so on. The numbering repeats in the next
                // batch, and GetUniqueCode receives the same negative value.
                int RowID = -1;
                JArray JAssociate = new JArray();
                //没满上限的时候进行拆分
                for (int j = i * UpperLimitNumber; j < (i + 1) * UpperLimitNumber; j++)
                {
                    // The inner loop spans rows i*UpperLimitNumber to (i+1)*UpperLimitNumber - 1.
                    // This break ends it early in a partly filled last batch, for example after
                    // rows 200 to 249 of 250 when the limit is 100.
                    if (j >= data.Rows.Count) break;
                    var Row = data.Rows[j];
                    //初始化用来装存储每一条信息的对象
                    jsonParam = new JObject();
                    jsonParam["rowid__"] = RowID.ToString();
                    jsonParam["id"] = "";
                    // The sequence number is parsed as an integer and written back as a string, so
                    // "007" is sent as "7". A non-numeric sbxh throws FormatException, and a cell
                    // that is not a string makes the cast throw InvalidCastException, which stops
                    // this batch and all later ones.
                    jsonParam["xh"] = int.Parse((string)Row["sbxh"]).ToString();
                    jsonParam["glh"] = (string)Row["glh"];
                    //报关单商品发票号码
                    jsonParam["fphm"] = (string)Row["ckfph"];
                    jsonParam["hgbgdh"] = (string)Row["ckbgdh"];
                    jsonParam["dlckhwzm"] = (string)Row["dlzmh"];
                    // The date is converted with Convert.ToDateTime and sent as text in yyyy-MM-dd
                    // form, whatever type or format the column stores.
                    jsonParam["ckrq"] = Convert.ToDateTime(Row["ckrq1"]).ToString("yyyy-MM-dd");
                    jsonParam["spdm"] = (string)Row["ckspDm"];
                    //报关单申报商品编码
                    jsonParam["spdm_sb"] = (string)Row["sbspDm"];
                    //报关单申报商品名称
                    jsonParam["spmc_sb"] = (string)Row["sbspmc"];
                    jsonParam["spmc"] = (string)Row["sbhgspmc"];
                    jsonParam["jldw"] = (string)Row["hgjldwmc"];
                    jsonParam["sl"] = (string)Row["cksl"];
                    //成交总价
                    jsonParam["tmsxse_usd"] = (string)Row["mylaj"];
                    //业务类型代码
                    jsonParam["ckywlx"] = (string)Row["cktmsywlxdmjh"];
                    //业务类型名称
                    jsonParam["ywlxmc"] = (string)Row["cktmsywlxmcjh"];
                    jsonParam["gnqyfs_dm"] = (string)Row["gnqyfsDm"];
                    jsonParam["hgzsrzqylx_dm"] = (string)Row["hgzsrzqylxDm"];
                    jsonParam["bz"] = (string)Row["bz"];
                    // sbbdm and sbywb_dm are the same for every row of this method, and the same
                    // sbbdm is repeated in the svc_10016 object that names the parent record.
                    jsonParam["sbbdm"] = "ckmx";
                    jsonParam["sbywb_dm"] = "A0301001";
                    jsonParam["uniquecode__"] = GetUniqueCode(RowID);
                    jsonParam["sbid"] = sbid;
                    // JAssociate holds each row object, so jsonParam can be reassigned for the
                    // next row, and later for the svc_10016 object, without changing what was
                    // already added.
                    JAssociate.Add(jsonParam);
                    RowID--;
                }
                responseData = new JObject();
                // The body is one JSON object: the detail rows under svc_10020 and, under
                // svc_10016, a single object giving sbbdm, id (taken from cksbbid) and sbid.
                responseData.Add("svc_10020", JAssociate);
                jsonParam = new JObject();
                jsonParam["sbbdm"] = "ckmx";
                jsonParam["id"] = cksbbid;
                jsonParam["sbid"] = sbid;
                responseData.Add("svc_10016", new JArray() { jsonParam });
                ((System.Collections.CollectionBase)submit.Parameters).Clear();
                submit.Parameters.Add(new Parameter("", responseData.ToString()));
                submit.Method = "POST";
                submit.Encoding = System.Text.Encoding.UTF8;
                // Method, encoding and target are set again on every pass because the same submit
                // object serves the other upload methods too, and they use other fn values.
                submit.ActionPageString = Address + "core/fnService.srv?fn=10030";
                returnValue = submit.Submit();
                JResult = JObject.Parse(returnValue);
                // Submit's reply is parsed as JSON, and any retcode other than "000" throws with
                // the server's retmsg. This method makes no call to undo batches already sent, so
                // a failure in batch 3 leaves batches 1 and 2 posted.
                if (JResult["retcode"].Value<string>() != "000") throw new Exception(JResult["retmsg"].Value<string>());
            }
        }

        #endregion

        /// <summary>
        /// 加关税确认函分户表（报关单字段不同的版本）
        /// </summary>
        /// <param name="sbid"></param>
        /// <param name="cksbbid"></param>
        /// <param name="data"></param>
        #region UploadTssb1(string sbid, string cksbbid, DataTable data)
        public void UploadTssb1(string sbid, string cksbbid, DataTable data)
        {
            // The batching matches UploadTssb: 101 rows with a limit of 100 give IntFlag 2, and
            // the second request carries one row.
            CheckLogin(EnterpriseType.RMNY);
            int IntFlag;
            if (data.Rows.Count % UpperLimitNumber == 0)
                IntFlag = data.Rows.Count / UpperLimitNumber;
            else
                IntFlag = data.Rows.Count / UpperLimitNumber + 1;
            //分批上传
            for (int i = 0; i < IntFlag; i++)
            {
                JObject jsonParam, responseData, JResult;
                string returnValue = "";
                int RowID = -1;
                JArray JAssociate = new JArray();
                //没满上限的时候进行拆分
                for (int j = i * UpperLimitNumber; j < (i + 1) * UpperLimitNumber; j++)
                {
                    if (j >= data.Rows.Count) break;
                    var Row = data.Rows[j];
                    //初始化用来装存储每一条信息的对象
                    jsonParam = new JObject();
                    jsonParam["rowid__"] = RowID.ToString();
                    jsonParam["id"] = "";
                    // This variant reads another column layout (dlzmno, bgdno, note and so on).
                    // Besides the shared fields it also sends ckshhxd, tse_xfs, tse_zzs, je_jh,
                    // tslv, ywlx, sbcmname, tmsxse, hgdjcno and an empty dzbqbz, and it leaves out
                    // spmc_sb, ywlxmc, gnqyfs_dm and hgzsrzqylx_dm. A column missing from the
                    // table makes the indexer throw ArgumentException.
                    jsonParam["dlckhwzm"] = (string)Row["dlzmno"];
                    jsonParam["hgbgdh"] = (string)Row["bgdno"];
                    jsonParam["bz"] = (string)Row["note"];
                    jsonParam["ckshhxd"] = (string)Row["hxdno"];
                    jsonParam["jldw"] = (string)Row["cmunit"];
                    jsonParam["tse_xfs"] = (string)Row["xfstsamt"];
                    jsonParam["ywlx"] = (string)Row["ywlx"];
                    jsonParam["ckywlx"] = (string)Row["ywlxcode"];
                    jsonParam["sbcmname"] = (string)Row["sbcmname"];
                    jsonParam["je_jh"] = (string)Row["ckjhamt"];
                    jsonParam["tse_zzs"] = (string)Row["zzstsamt"];
                    jsonParam["tslv"] = (string)Row["tsl"];
                    jsonParam["sl"] = (string)Row["qnt"];
                    // sbno passes through int.Parse like sbxh in UploadTssb, so leading zeros are
                    // dropped and a non-integer aborts the upload.
                    jsonParam["xh"] = int.Parse((string)Row["sbno"]).ToString();
                    jsonParam["dzbqbz"] = "";
                    jsonParam["glh"] = (string)Row["ldlpno"];
                    // ljdate is reformatted to yyyy-MM-dd the same way ckrq1 is in UploadTssb.
                    jsonParam["ckrq"] = Convert.ToDateTime(Row["ljdate"]).ToString("yyyy-MM-dd");
                    jsonParam["spdm_sb"] = (string)Row["sbcmcode"];
                    jsonParam["spmc"] = (string)Row["cmname"];
                    jsonParam["spdm"] = (string)Row["cmcode"];
                    jsonParam["fphm"] = (string)Row["invno"];
                    jsonParam["tmsxse_usd"] = (string)Row["usdamt"];
                    jsonParam["tmsxse"] = (string)Row["rmbamt"];
                    jsonParam["hgdjcno"] = (string)Row["hgdjcno"];
                    jsonParam["sbbdm"] = "ckmx";
                    jsonParam["sbywb_dm"] = "A0301001";
                    jsonParam["uniquecode__"] = GetUniqueCode(RowID);
                    jsonParam["sbid"] = sbid;
                    JAssociate.Add(jsonParam);
                    RowID--;
                }
                responseData = new JObject();
                // The key svc_10020, the sbbdm "ckmx" and fn=10030 are the same as in UploadTssb,
                // so both variants post to the same endpoint with the same body shape. Only the
                // source columns and the field set differ.
                responseData.Add("svc_10020", JAssociate);
                jsonParam = new JObject();
                jsonParam["sbbdm"] = "ckmx";
                jsonParam["id"] = cksbbid;
                jsonParam["sbid"] = sbid;
                responseData.Add("svc_10016", new JArray() { jsonParam });
                ((System.Collections.CollectionBase)submit.Parameters).Clear();
                submit.Parameters.Add(new Parameter("", responseData.ToString()));
                submit.Method = "POST";
                submit.Encoding = System.Text.Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10030";
                returnValue = submit.Submit();
                JResult = JObject.Parse(returnValue);
                // A failed batch throws here, and earlier batches stay sent, as in UploadTssb.
                if (JResult["retcode"].Value<string>() != "000") throw new Exception(JResult["retmsg"].Value<string>());
            }
        }

        #endregion

        /// <summary>
        /// 获取进项表（当前返回null）
        /// </summary>
        /// <param name="sbid"></param>
        /// <returns></returns>
        #region public DataTable GetTsjhbTable(string sbid)
        public DataTable GetTsjhbTable(string sbid)
        {
            CheckLogin(EnterpriseType.RMNY);
            return null;
        }

        #endregion

        /// <summary>
        /// 上传加关税确认函进项表
        /// </summary>
        /// <param name="sbid"></param>
        /// <param name="jhsbbid"></param>
        /// <param name="data"></param>
        #region UploadTsjhb(string sbid, string jhsbbid, DataTable data)
        public void UploadTsjhb(string sbid, string jhsbbid, DataTable data)
        {
            // The login check and the rounded-up batch count follow the same pattern as
            // UploadTssb.
            CheckLogin(EnterpriseType.RMNY);
            int IntFlag;
            if (data.Rows.Count % UpperLimitNumber == 0)
                IntFlag = data.Rows.Count / UpperLimitNumber;
            else
                IntFlag = data.Rows.Count / UpperLimitNumber + 1;

            for (int i = 0; i < IntFlag; i++)
            {
                JObject jsonParam, responseData, JResult;
                string returnValue = "";
                int RowID = -1;
                JArray JAssociate = new JArray();
                //没满上限的时候进行拆分
                for (int j = i * UpperLimitNumber; j < (i + 1) * UpperLimitNumber; j++)
                {
                    // The same guard ends the last, partly filled batch once j reaches the row
                    // count.
                    if (j >= data.Rows.Count) break;
                    var Row = data.Rows[j];
                    //初始化用来装存储每一条信息的对象
                    jsonParam = new JObject();
                    jsonParam["rowid__"] = RowID.ToString();
                    jsonParam["id"] = "";
                    jsonParam["xh"] = int.Parse((string)Row["sbxh"]).ToString();
                    jsonParam["glh"] = (string)Row["glh"];
                    // The table's column sz is sent as sz_dm, and kprq below is reformatted to
                    // yyyy-MM-dd.
                    jsonParam["sz_dm"] = (string)Row["sz"];
                    jsonParam["jhpzh"] = (string)Row["jhpzh"];
                    jsonParam["kprq"] = Convert.ToDateTime(Row["kprq"]).ToString("yyyy-MM-dd");
                    jsonParam["spdm"] = (string)Row["ckspDm"];
                    jsonParam["spmc"] = (string)Row["sbhgspmc"];
                    jsonParam["jldw"] = (string)Row["hgjldwmc"];
                    // Here the column sl is the quantity, while the rate field zslv comes from the
                    // column zssl. UploadTsjhbAlternate maps these columns differently.
                    jsonParam["sl"] = (string)Row["sl"];
                    jsonParam["je_jh"] = (string)Row["jsje"];
                    jsonParam["zslv"] = (string)Row["zssl"];
                    jsonParam["tslv"] = (string)Row["tsl"];
                    jsonParam["dqytse"] = (string)Row["tse"];
                    jsonParam["ghfnsrsbh"] = (string)Row["ghfnsrsbh1"];
                    jsonParam["pzzldm"] = (string)Row["cktmspzlxDm"];
                    jsonParam["bz"] = (string)Row["bz"];
                    // Rows of this table use sbbdm "jhmx", and the svc_10016 object repeats it.
                    jsonParam["sbbdm"] = "jhmx";
                    jsonParam["sbywb_dm"] = "A0301001";
                    jsonParam["uniquecode__"] = GetUniqueCode(RowID);
                    jsonParam["sbid"] = sbid;
                    JAssociate.Add(jsonParam);
                    RowID--;
                }
                responseData = new JObject();
                // These rows go under svc_10013 and are posted to fn=10025, and the svc_10016
                // object names the parent record by jhsbbid.
                responseData.Add("svc_10013", JAssociate);
                jsonParam = new JObject();
                jsonParam["sbbdm"] = "jhmx";
                jsonParam["id"] = jhsbbid;
                jsonParam["sbid"] = sbid;
                responseData.Add("svc_10016", new JArray() { jsonParam });
                ((System.Collections.CollectionBase)submit.Parameters).Clear();
                submit.Parameters.Add(new Parameter("", responseData.ToString()));
                submit.Method = "POST";
                submit.Encoding = System.Text.Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10025";
                returnValue = submit.Submit();
                JResult = JObject.Parse(returnValue);
                // A retcode other than "000" throws with retmsg, and batches already posted remain
                // sent.
                if (JResult["retcode"].Value<string>() != "000") throw new Exception(JResult["retmsg"].Value<string>());
            }
        }

        #endregion

        /// <summary>
        /// 上传加关税确认进项表
        /// </summary>
        /// <param name="sbid"></param>
        /// <param name="jhsbbid"></param>
        /// <param name="data"></param>
        #region UploadTsjhbAlternate(string sbid, string jhsbbid, DataTable data)
        public void UploadTsjhbAlternate(string sbid, string jhsbbid, DataTable data)
        {
            // The batching is the same as UploadTsjhb: the row count over UpperLimitNumber,
            // rounded up, and zero rows send nothing.
            CheckLogin(EnterpriseType.RMNY);
            int IntFlag;
            if (data.Rows.Count % UpperLimitNumber == 0)
                IntFlag = data.Rows.Count / UpperLimitNumber;
            else
                IntFlag = data.Rows.Count / UpperLimitNumber + 1;
            //分批上传
            for (int i = 0; i < IntFlag; i++)
            {
                JObject jsonParam, responseData, JResult;
                string returnValue = "";
                int RowID = -1;
                JArray JAssociate = new JArray();

                //没满上限的时候进行拆分
                for (int j = i * UpperLimitNumber; j < (i + 1) * UpperLimitNumber; j++)
                {
                    if (j >= data.Rows.Count) break;
                    var Row = data.Rows[j];
                    //初始化用来装存储每一条信息的对象
                    jsonParam = new JObject();
                    jsonParam["rowid__"] = RowID.ToString();
                    jsonParam["id"] = "";
                    // This fills the UploadTsjhb fields from another column layout. It adds ywlx,
                    // ckywlx and se_jh, sends ghfnsno in place of ghfnsrsbh, and sends no pzzldm.
                    jsonParam["ywlx"] = (string)Row["ywlx"];
                    jsonParam["jldw"] = (string)Row["cmunit"];
                    jsonParam["ckywlx"] = (string)Row["ywlxcode"];
                    jsonParam["bz"] = (string)Row["note"];
                    jsonParam["xh"] = int.Parse((string)Row["sbno"]).ToString();
                    jsonParam["dqytse"] = (string)Row["tsamt"];
                    jsonParam["tslv"] = (string)Row["tsl"];
                    jsonParam["spmc"] = (string)Row["cmname"];
                    // kpdate is converted and sent as yyyy-MM-dd in kprq.
                    jsonParam["kprq"] = Convert.ToDateTime(Row["kpdate"]).ToString("yyyy-MM-dd");
                    jsonParam["spdm"] = (string)Row["cmcode"];
                    jsonParam["sz_dm"] = (string)Row["sz"];
                    jsonParam["se_jh"] = (string)Row["se"];
                    jsonParam["ghfnsno"] = (string)Row["ghfnsno"];
                    // The voucher field jhpzh is read from the column zyfpno here rather than from
                    // jhpzh.
                    jsonParam["jhpzh"] = (string)Row["zyfpno"];
                    jsonParam["je_jh"] = (string)Row["amt"];
                    // The quantity comes from qnt, while the column named sl feeds zslv two lines
                    // below. This is the reverse of UploadTsjhb, where sl is the quantity, so the
                    // two methods cannot take the same table.
                    jsonParam["sl"] = (string)Row["qnt"];
                    jsonParam["glh"] = (string)Row["ldlpno"];
                    jsonParam["zslv"] = (string)Row["sl"];
                    jsonParam["sbbdm"] = "jhmx";
                    jsonParam["sbywb_dm"] = "A0301001";
                    jsonParam["uniquecode__"] = GetUniqueCode(RowID);
                    jsonParam["sbid"] = sbid;
                    JAssociate.Add(jsonParam);
                    RowID--;
                }
                responseData = new JObject();
                // The keys, sbbdm and fn=10025 match UploadTsjhb, so both methods post the same
                // body shape to the same endpoint.
                responseData.Add("svc_10013", JAssociate);
                jsonParam = new JObject();
                jsonParam["sbbdm"] = "jhmx";
                jsonParam["id"] = jhsbbid;
                jsonParam["sbid"] = sbid;
                responseData.Add("svc_10016", new JArray() { jsonParam });
                ((System.Collections.CollectionBase)submit.Parameters).Clear();
                submit.Parameters.Add(new Parameter("", responseData.ToString()));
                submit.Method = "POST";
                submit.Encoding = System.Text.Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10025";
                returnValue = submit.Submit();
                JResult = JObject.Parse(returnValue);
                // A non-"000" retcode throws with retmsg and stops the remaining batches.
                if (JResult["retcode"].Value<string>() != "000") throw new Exception(JResult["retmsg"].Value<string>());
            }
        }

        #endregion

        /// <summary>
        /// 上传税款商品调整表
        /// </summary>
        /// <param name="sbid"></param>
        /// <param name="cksptzbid"></param>
        /// <param name="data"></param>
        #region UploadCksptzb(string sbid, string cksptzbid, DataTable data)
        public void UploadCksptzb(string sbid, string cksptzbid, DataTable data)
        {
            // All rows go out in a single request with no batching. An empty table still sends one
            // request whose svc_10029 array is empty.
            JObject jsonParam, responseData, JResult;
            string returnValue = "";
            int RowID = -1;
            JArray JAssociate = new JArray();
            // RowID is not reset inside the loop because there is only one request, so n rows get
            // rowid__ -1 through -n.
            foreach (DataRow Row in data.Rows)
            {
                //初始化用来装存储每一条信息的对象
                jsonParam = new JObject();
                jsonParam["rowid__"] = RowID.ToString();
                jsonParam["id"] = "";
                jsonParam["hgbgdh"] = (string)Row["ckbgdh"];
                jsonParam["dlckhwzm"] = (string)Row["dlckhwzmhm"];
                // bgrq and ckrq are copied as the stored strings without going through
                // Convert.ToDateTime as in the other methods, so they are sent exactly as the
                // table holds them.
                jsonParam["bgrq"] = (string)Row["hgckhwbgdsbrq"];
                jsonParam["ckrq"] = (string)Row["ckrq1"];
                jsonParam["spdm"] = (string)Row["ckspDm"];
                jsonParam["spmc"] = (string)Row["sbhgspmc"];
                jsonParam["tslv"] = (string)Row["tsl"];
                // Each row carries the old spdm, spmc and tslv next to their _new counterparts,
                // which are read from the tzh-prefixed columns.
                jsonParam["spdm_new"] = (string)Row["tzhckspDm"];
                jsonParam["spmc_new"] = (string)Row["tzhhgspmc"];
                jsonParam["tslv_new"] = (string)Row["tzhtsl"];
                jsonParam["bz"] = (string)Row["bz"];
                // sbxh is normalised through int.Parse, so "012" becomes "12" and a non-integer
                // throws before anything is sent.
                jsonParam["xh"] = int.Parse((string)Row["sbxh"]).ToString();
                jsonParam["sbbdm"] = "cksptz";
                jsonParam["sbywb_dm"] = "A0301001";
                jsonParam["uniquecode__"] = GetUniqueCode(RowID);
                jsonParam["sbid"] = sbid;
                JAssociate.Add(jsonParam);
                RowID--;
            }
            responseData = new JObject();
            // The adjustment rows go under svc_10029 with sbbdm "cksptz" and are posted to
            // fn=10090, and the parent record is named by cksptzbid.
            responseData.Add("svc_10029", JAssociate);
            jsonParam = new JObject();
            jsonParam["sbbdm"] = "cksptz";
            jsonParam["id"] = cksptzbid;
            jsonParam["sbid"] = sbid;
            responseData.Add("svc_10016", new JArray() { jsonParam });
            ((System.Collections.CollectionBase)submit.Parameters).Clear();
            submit.Parameters.Add(new Parameter("", responseData.ToString()));
            submit.Method = "POST";
            submit.Encoding = System.Text.Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10090";
            returnValue = submit.Submit();
            JResult = JObject.Parse(returnValue);
            // Because there is only one request, a non-"000" retcode means none of the rows went
            // through this call.
            if (JResult["retcode"].Value<string>() != "000") throw new Exception(JResult["retmsg"].Value<string>());
        }

        #endregion

        /// <summary>
        /// 上传差价申报
        /// </summary>
        /// <param name="sbid"></param>
        /// <param name="cjsbbid"></param>
        /// <param name="data"></param>
        #region UploadCjsbRecords(string sbid, string cjsbbid, DataTable data)
        public void UploadCjsbRecords(string sbid, string cjsbbid, DataTable data)
        {
            // As in UploadCksptzb, every row goes in one request after the login check, and an
            // empty table still sends an empty svc_10037 array.
            CheckLogin(EnterpriseType.RMNY);
            JObject jsonParam, responseData, JResult;
            string returnValue = "";
            int RowID = -1;
            JArray JAssociate = new JArray();
            // Apart from the fixed and linking fields, each row sends only sbtype, bz (from note),
            // glh (from yldlpno) and xh (from sbno, parsed as an integer).
            foreach (DataRow Row in data.Rows)
            {
                //初始化用来装存储每一条信息的对象
                jsonParam = new JObject();
                jsonParam["rowid__"] = RowID.ToString();
                jsonParam["id"] = "";
                jsonParam["sbtype"] = (string)Row["sbtype"];
                jsonParam["bz"] = (string)Row["note"];
                jsonParam["glh"] = (string)Row["yldlpno"];
                jsonParam["xh"] = int.Parse((string)Row["sbno"]).ToString();
                jsonParam["sbbdm"] = "cjsb";
                jsonParam["sbywb_dm"] = "A0301001";
                jsonParam["uniquecode__"] = GetUniqueCode(RowID);
                jsonParam["sbid"] = sbid;
                JAssociate.Add(jsonParam);
                RowID--;
            }
            responseData = new JObject();
            // The rows go under svc_10037 with sbbdm "cjsb" and are posted to fn=10101, and
            // svc_10016 names the parent record by cjsbbid.
            responseData.Add("svc_10037", JAssociate);
            jsonParam = new JObject();
            jsonParam["sbbdm"] = "cjsb";
            jsonParam["id"] = cjsbbid;
            jsonParam["sbid"] = sbid;
            responseData.Add("svc_10016", new JArray() { jsonParam });
            ((System.Collections.CollectionBase)submit.Parameters).Clear();
            submit.Parameters.Add(new Parameter("", responseData.ToString()));
            submit.Method = "POST";
            submit.Encoding = System.Text.Encoding.UTF8;
            submit.ActionPageString = Address + "core/fnService.srv?fn=10101";
            returnValue = submit.Submit();
            JResult = JObject.Parse(returnValue);
            // A retcode other than "000" throws with the server's retmsg, so callers see the
            // service's message as the exception text.
            if (JResult["retcode"].Value<string>() != "000") throw new Exception(JResult["retmsg"].Value<string>());
        }

        #endregion
    }
}
