/*
 * Queries a remote declaration service for refund, filed and attachment records and returns each
 * result as a DataTable. Every method fills the shared submit object: it clears its parameters,
 * adds one JSON body, sets POST and UTF-8, and points it at Address plus an endpoint query signed
 * by MakeSign over that same query fragment. A reply whose retcode is not "000" throws an
 * exception carrying retmsg; otherwise the rows under data are copied field by field into table
 * columns. GetYtsSbList and the two private lists request pages until the reported total is
 * reached, while GetZssbSbList and GetAttDocList read only the first page. GetSbList calls
 * CheckLogin before it picks a list by Qylx.
 */
using System;
using System.Text;
using Belsadex.Common;
using JalteRel;
using System.Data;
using Belsadex.Service;
using Newtonsoft.Json.Linq;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 网上申报类
    /// </summary>
    public partial class WebTssb
    {
        #region "申报缴款"

        /// <summary>
        /// 获取应退税的申报列表
        /// </summary>
        /// <param name="sbywb_dm">申报业务代码</param>
        /// <param name="count">查询数</param>
        /// <returns></returns>
        public DataTable GetYtsSbList(string sbywb_dm, int count)
        {
            // The result table is built before any request, so a negative count still returns it,
            // empty, with all seven string columns in place.
            DataTable dt = new DataTable();
            dt.Columns.Add("lcslid", typeof(string));
            dt.Columns.Add("firing", typeof(string));
            dt.Columns.Add("finish_date", typeof(string));
            dt.Columns.Add("lc_id", typeof(string));
            dt.Columns.Add("lc_name", typeof(string));
            dt.Columns.Add("sb_ym", typeof(string));
            dt.Columns.Add("sb_pc", typeof(string));

            dt.AcceptChanges();


            // Only an empty code is replaced, and the replacement depends on Qylx: 出口企业 gets
            // A0301001 and every other type gets A0305001.
            if (sbywb_dm == "")
            {
                if (Qylx == QylxEnum.出口企业)
                    sbywb_dm = "A0301001";
                else
                    sbywb_dm = "A0305001";
            }

            JObject jo,jop, jpa;
            string strResult = "";
            int i = 1;
            int pagesize = 1;
            // A negative count returns before any request. A count of 0 never reaches the count ==
            // 1 exit below, because it drops to -1, -2 and so on, so every kept row on every page
            // is collected.
            if (count < 0)
                return dt;
            // Because this is a do-while, page 1 is always requested. After each reply, pagesize
            // is overwritten with the reply's total, and the loop runs while the page number i is
            // at most that value. The total is therefore used as a page count: a total of 3
            // requests pages 1, 2 and 3.
            do
            {

                jpa = new JObject();
                // Each page asks for 20 rows in ascending order with no sort column, and the
                // business code is sent as lc_id.
                jpa["pageno__"] = i.ToString();
                jpa["pagesize__"] = "20";
                jpa["sortname__"] = "";
                jpa["sortorder__"] = "asc";
                jpa["lc_id"] = sbywb_dm;
                jop = new JObject();

                // The body is an object with one key, svc_10412, holding a one-element array of
                // the paging fields. The reply is read back under the same key at
                // data.svc_10412[0].
                jop.Add("svc_10412", new JArray { jpa });

                // submit is shared by all methods here. Clearing it first keeps parameters from an
                // earlier call out of this body.
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", jop.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                // The value passed to MakeSign must match the fn value in the URL. Here both are
                // fn=10722.
                submit.ActionPageString = Address + "core/fnService.srv?fn=10722&sign=" + MakeSign("fn=10722");
                strResult = submit.Submit();

                jo = JObject.Parse(strResult);
                // A failing page throws away every row already collected, because the table is
                // never returned.
                if (jo["retcode"].Value<string>() != "000")
                    throw new Exception(jo["retmsg"].Value<string>());

                pagesize = jo["data"]["svc_10412"][0]["total"].Value<int>();
                JArray items = (JArray)jo["data"]["svc_10412"][0]["rows"];

                for (int ss = 0; ss < items.Count; ss++)
                {
                    // Rows with a blank finish date are skipped before any row is built. They do
                    // not count toward the limit.
                    if (items[ss]["gc_ywlc_info_his_finish_date"].Value<string>().Trim() == "")
                        continue;

                    DataRow dr = dt.NewRow();
                    dr["lcslid"] = items[ss]["gc_ywlc_info_his_lcslid"].Value<string>();
                    dr["firing"] = items[ss]["gc_ywlc_info_his_firing"].Value<string>();
                    dr["finish_date"] = items[ss]["gc_ywlc_info_his_finish_date"].Value<string>();
                    dr["lc_id"] = items[ss]["gc_ywlc_info_his_lc_id"].Value<string>();
                    dr["lc_name"] = items[ss]["gc_ywlc_info_his_lc_name"].Value<string>();
                    dr["sb_ym"] = items[ss]["gc_ywlc_info_his_sb_ym"].Value<string>();
                    dr["sb_pc"] = items[ss]["gs_ywlc_info_his_sb_pc"].Value<string>();
                    dt.Rows.Add(dr);
                    // A count of 1 means this row fills the requested number, so the method
                    // returns at once. With count = 2, the first kept row lowers count to 1, and
                    // the second kept row returns a two-row table without requesting further
                    // pages.
                    if (count == 1)
                        return dt;

                    count--;

                }

                i++;
            } while (i <= pagesize);

            return dt;
        }

        /// <summary>
        /// 获取应退税申报ID
        /// </summary>
        /// <param name="sbywb_dm">申报业务代码</param>
        /// <param name="sb_ym">申报月份</param>
        /// <param name="sb_pc">申报批次</param>
        /// <returns></returns>
        public string GetYtsSbid(string sbywb_dm, string sb_ym, string sb_pc)
        {
            // Only the first row of this three-argument lookup is used. If it has no rows, no
            // refund request is sent.
            DataTable dt = GetYtsSbList(sbywb_dm, sb_ym, sb_pc);

            if (dt.Rows.Count > 0)
            {
                JObject jo, jop;
                string strResult = "";
                jop = new JObject();

                submit.Parameters.Clear();
                DataRow dr = dt.Rows[0];
                // The body is a flat object built from the first row's fields plus type "1".
                // Unlike the list queries, it is not wrapped in an svc key.
                jop["lcslid"] = (string)dr["lcslid"];
                jop["lc_id"] = (string)dr["lc_id"];
                jop["sb_ym"] = (string)dr["sb_ym"];
                jop["sb_pc"] = (string)dr["sb_pc"];
                jop["firing"] = (string)dr["firing"];
                jop["type"] = "1";

                submit.Parameters.Add(new Parameter("", jop.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                // This call uses the netRefundYun action with srv=178, and the same fragment is
                // signed.
                submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=178&sign=" + MakeSign("srv=178");
                strResult = submit.Submit();
                jo = JObject.Parse(strResult);
                if (jo["retcode"].Value<string>() != "000")
                    throw new Exception(jo["retmsg"].Value<string>());
                // sbid is read from the top level of the reply, not from under data.
                return jo["sbid"].Value<string>();
            }
            // An empty string means no matching declaration was listed.
            return "";
        }

        /// <summary>
        /// 获取已申报单据
        /// </summary>
        /// <returns></returns>
        public DataTable GetZssbSbList()
        {
             // Only page 1 with 20 rows is requested, and the reply's total is not read, so at
             // most one page of filed records comes back.
             JObject jpa, jo, jop;
             string strResult = "";
             jpa = new JObject();
             jpa["pageno__"] = "1";
             jpa["pagesize__"] = "20";
             jpa["sortname__"] = "";
             jpa["sortorder__"] = "asc";
             jop = new JObject();

             jop.Add("svc_10003", new JArray { jpa });

             submit.Parameters.Clear();
             submit.Parameters.Add(new Parameter("", jop.ToString()));
             submit.Method = "POST";
             submit.Encoding = Encoding.UTF8;
             submit.ActionPageString = Address + "core/fnService.srv?fn=10007&sign=" + MakeSign("fn=10007");
             strResult = submit.Submit();

            // The retcode check comes before the table is built, so a failed reply throws without
            // building a table.
            jo = JObject.Parse(strResult);       
             if (jo["retcode"].Value<string>()!="000")
                 throw new Exception(jo["retmsg"].Value<string>());

            
        
         
           DataTable dt=new DataTable ();
           dt.Columns.Add("id",typeof(string));
           dt.Columns.Add("sbywb_dm",typeof(string));
           dt.Columns.Add("sbywb_mc",typeof(string));
           dt.Columns.Add("sb_ym",typeof(string));
           dt.Columns.Add("sb_pc",typeof(string));
           // ytse is the only decimal column. When the source string is empty the cell stays
           // DBNull, and otherwise Convert.ToDecimal parses it.
           dt.Columns.Add("ytse",typeof(decimal));
           dt.Columns.Add("sbrq",typeof(string));
           dt.Columns.Add("fkrq",typeof(string));
           dt.Columns.Add("fkxx",typeof(string));

           dt.Columns.Add("sbzt_dm",typeof(string));
           dt.Columns.Add("sbzt_mc", typeof(string));
           dt.Columns.Add("lzhj", typeof(string));
         
           dt.AcceptChanges();
         

       
           JArray items = (JArray)jo["data"]["svc_10003"][0]["rows"];

          for(int i=0;i<items.Count ;i++)
          {
              DataRow dr=dt.NewRow();
              dr["id"] =items[i]["sbgz_sb_sbxx_hz_id"].Value<string>();
              dr["sbywb_dm"] = items[i]["sbgz_sb_sbxx_hz_sbywb_dm"].Value<string>();
              // The name columns are filled by passing the code to GetSbywb_mc, and later to
              // GetSbzt_mc, so each row carries both code and display name.
              dr["sbywb_mc"] = GetSbywb_mc(items[i]["sbgz_sb_sbxx_hz_sbywb_dm"].Value<string>());

              // The tax period field sssq is stored in the sb_ym column.
              dr["sb_ym"] = items[i]["sbgz_sb_sbxx_hz_sssq"].Value<string>();
              dr["sb_pc"] = items[i]["sbgz_sb_sbxx_hz_sbpc"].Value<string>();

              if (items[i]["sbgz_sb_sbxx_hz_sbtmse"].Value<string>() != "")
                  dr["ytse"] = Convert.ToDecimal(items[i]["sbgz_sb_sbxx_hz_sbtmse"].Value<string>());
              dr["sbrq"] = items[i]["sbgz_sb_sbxx_hz_sbrq"].Value<string>();
              dr["fkrq"] = items[i]["sbgz_sb_sbxx_hz_fkrq"].Value<string>();
              dr["fkxx"] = items[i]["sbgz_sb_sbxx_hz_fkxx"].Value<string>();

              dr["sbzt_dm"] = items[i]["sbgz_sb_sbxx_hz_sbzt_dm"].Value<string>();
              dr["sbzt_mc"] = GetSbzt_mc(items[i]["sbgz_sb_sbxx_hz_sbzt_dm"].Value<string>());
              dr["lzhj"] = items[i]["sbgz_sb_sbxx_hz_lzhj"].Value<string>();
              dt.Rows.Add(dr);
          }


            return dt;
        }


        /// <summary>
        /// 获取已申报单据
        /// </summary>
        /// <returns></returns>
        private DataTable GetSbList_WM()
        {
            // Collects every page of filed records from fn=10006 into one table with eight string
            // columns. Row fields use the sblr_ prefix rather than the sbgz_ prefix used by
            // GetZssbSbList.
            JObject jpa, jo, jop;
            string strResult = "";
            DataTable dt = new DataTable();
            dt.Columns.Add("id", typeof(string));
            dt.Columns.Add("sbywb_dm", typeof(string));
            dt.Columns.Add("sbywb_mc", typeof(string));
            dt.Columns.Add("sb_ym", typeof(string));
            dt.Columns.Add("sb_pc", typeof(string));
            dt.Columns.Add("cjrq", typeof(string));
            dt.Columns.Add("fkrq", typeof(string));
            dt.Columns.Add("fkxx", typeof(string));



            dt.AcceptChanges();

            // The pager starts at page 1 with a total of 1, so one request is made even before the
            // real total is known.
            int page = 1;
            int totalpage = 1;
            do
            {
                jpa = new JObject();
                jpa["pageno__"] = page.ToString();
                jpa["pagesize__"] = "20";
                jpa["sortname__"] = "";
                jpa["sortorder__"] = "asc";
                jop = new JObject();

                jop.Add("svc_10002", new JArray { jpa });

                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", jop.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10006&sign=" + MakeSign("fn=10006");
                strResult = submit.Submit();

                jo = JObject.Parse(strResult);
                if (jo["retcode"].Value<string>() != "000")
                    throw new Exception(jo["retmsg"].Value<string>());

                // As in GetYtsSbList, the reply's total bounds the page number: a total of 2
                // requests pages 1 and 2, then stops.
                totalpage = jo["data"]["svc_10002"][0]["total"].Value<int>();
                JArray items = (JArray)jo["data"]["svc_10002"][0]["rows"];

                for (int i = 0; i < items.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["id"] = items[i]["sblr_sb_sbxx_hz_id"].Value<string>();
                    dr["sbywb_dm"] = items[i]["sblr_sb_sbxx_hz_sbywb_dm"].Value<string>();
                    dr["sbywb_mc"] = GetSbywb_mc(items[i]["sblr_sb_sbxx_hz_sbywb_dm"].Value<string>());

                    dr["sb_ym"] = items[i]["sblr_sb_sbxx_hz_sssq"].Value<string>();
                    dr["sb_pc"] = items[i]["sblr_sb_sbxx_hz_sbpc"].Value<string>();
                    dr["cjrq"] = items[i]["sblr_sb_sbxx_hz_cjrq"].Value<string>();
                    dr["fkrq"] = items[i]["sblr_sb_sbxx_hz_fkrq"].Value<string>();
                    dr["fkxx"] = items[i]["sblr_sb_sbxx_hz_fkxx"].Value<string>();

                    dt.Rows.Add(dr);
                }

                // The page number advances after every reply, including a reply with no rows, so
                // the loop ends only through total or an exception.
                page++;
            } while (page <= totalpage);

            return dt;
        }

        /// <summary>
        /// Sends the same fn=10006 paged request and builds the same eight-column table as
        /// GetSbList_WM. Only the caller's choice by Qylx decides which of the two runs.
        /// </summary>
        private DataTable GetSbList_SC()
        {
            JObject jpa, jo, jop;
            string strResult = "";
            DataTable dt = new DataTable();
            dt.Columns.Add("id", typeof(string));
            dt.Columns.Add("sbywb_dm", typeof(string));
            dt.Columns.Add("sbywb_mc", typeof(string));
            dt.Columns.Add("sb_ym", typeof(string));
            dt.Columns.Add("sb_pc", typeof(string));
            dt.Columns.Add("cjrq", typeof(string));
            dt.Columns.Add("fkrq", typeof(string));
            dt.Columns.Add("fkxx", typeof(string));



            dt.AcceptChanges();

            int page = 1;
            int totalpage = 1;
            do
            {
                jpa = new JObject();
                jpa["pageno__"] = page.ToString();
                jpa["pagesize__"] = "20";
                jpa["sortname__"] = "";
                jpa["sortorder__"] = "asc";
                jop = new JObject();

                jop.Add("svc_10002", new JArray { jpa });

                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", jop.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10006&sign=" + MakeSign("fn=10006");
                strResult = submit.Submit();

                jo = JObject.Parse(strResult);
                if (jo["retcode"].Value<string>() != "000")
                    throw new Exception(jo["retmsg"].Value<string>());

                // totalpage comes from each reply, so a later page reporting a smaller total can
                // end the loop early.
                totalpage = jo["data"]["svc_10002"][0]["total"].Value<int>();
                JArray items = (JArray)jo["data"]["svc_10002"][0]["rows"];

                for (int i = 0; i < items.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["id"] = items[i]["sblr_sb_sbxx_hz_id"].Value<string>();
                    dr["sbywb_dm"] = items[i]["sblr_sb_sbxx_hz_sbywb_dm"].Value<string>();
                    dr["sbywb_mc"] = GetSbywb_mc(items[i]["sblr_sb_sbxx_hz_sbywb_dm"].Value<string>());

                    dr["sb_ym"] = items[i]["sblr_sb_sbxx_hz_sssq"].Value<string>();
                    dr["sb_pc"] = items[i]["sblr_sb_sbxx_hz_sbpc"].Value<string>();
                    dr["cjrq"] = items[i]["sblr_sb_sbxx_hz_cjrq"].Value<string>();
                    dr["fkrq"] = items[i]["sblr_sb_sbxx_hz_fkrq"].Value<string>();
                    dr["fkxx"] = items[i]["sblr_sb_sbxx_hz_fkxx"].Value<string>();

                    dt.Rows.Add(dr);
                }

                page++;
            } while (page <= totalpage);

            return dt;
        }

        /// <summary>
        /// 获取已申报单据
        /// </summary>
        /// <returns></returns>
        public DataTable GetSbList()
        {
            // CheckLogin runs with the current Qylx before any list request is sent.
            CheckLogin(Qylx);
            // 出口企业 goes to GetSbList_WM, and every other enterprise type goes to GetSbList_SC.
            if (Qylx==QylxEnum .出口企业)
                return GetSbList_WM();
            else
                return GetSbList_SC(); 
        }

        /// <summary>
        /// 获取附加文件列表
        /// </summary>
        /// <param name="sbid"></param>
        /// <returns></returns>
        public DataTable GetAttDocList(string sbid)
        {

            JObject jpa, jo, jop;
            string strResult = "";
            jpa = new JObject();
            jpa["pageno__"] = "1";
            jpa["pagesize__"] = "20";
            jpa["sortname__"] = "";
            jpa["sortorder__"] = "asc";
            // busitype "sbxx" with busikey set to the declaration id limits the listing to that
            // declaration's attachments. Only the first 20 are requested.
            jpa["busitype"] = "sbxx";
            jpa["busikey"] = sbid;
            jop = new JObject();

            jop.Add("svc_10007", new JArray { jpa });

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jop.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            // fn=10012 is both the endpoint query and the signed fragment for the attachment
            // listing.
            submit.ActionPageString = Address + "core/fnService.srv?fn=10012&sign=" + MakeSign("fn=10012");
            strResult = submit.Submit();

            jo = JObject.Parse(strResult);
            if (jo["retcode"].Value<string>() != "000")
                throw new Exception(jo["retmsg"].Value<string>());




            // Every attachment column, including filesize and issign, is stored as a string
            // exactly as returned.
            DataTable dt = new DataTable();
            dt.Columns.Add("id", typeof(string));
            dt.Columns.Add("fmcode", typeof(string));
            dt.Columns.Add("nsrdzdah", typeof(string));
            dt.Columns.Add("busikey", typeof(string));
            dt.Columns.Add("busitype", typeof(string));
            dt.Columns.Add("filepath", typeof(string));
            dt.Columns.Add("rootpath", typeof(string));
            dt.Columns.Add("filesize", typeof(string));
            dt.Columns.Add("issign", typeof(string));
            dt.Columns.Add("title", typeof(string));
            dt.Columns.Add("note", typeof(string));
            dt.AcceptChanges();

            // Rows are read from data.svc_10007[0].rows, which matches the svc_10007 key sent in
            // the body.
            JArray items = (JArray)jo["data"]["svc_10007"][0]["rows"];

            for (int i = 0; i < items.Count; i++)
            {
                DataRow dr = dt.NewRow();
                // Each doc_fileinfo_ field is copied into the column of the same name without its
                // prefix, so rows keep the reply's order.
                dr["id"] = items[i]["doc_fileinfo_id"].Value<string>();
                dr["fmcode"] = items[i]["doc_fileinfo_fmcode"].Value<string>();
                dr["nsrdzdah"] = items[i]["doc_fileinfo_nsrdzdah"].Value<string>();
                dr["busikey"] = items[i]["doc_fileinfo_busikey"].Value<string>();
                dr["busitype"] = items[i]["doc_fileinfo_busitype"].Value<string>();
                dr["filepath"] = items[i]["doc_fileinfo_filepath"].Value<string>();
                dr["rootpath"] = items[i]["doc_fileinfo_rootpath"].Value<string>();
                dr["filesize"] = items[i]["doc_fileinfo_filesize"].Value<string>();
                dr["issign"] = items[i]["doc_fileinfo_issign"].Value<string>();
                dr["title"] = items[i]["doc_fileinfo_title"].Value<string>();
                dr["note"] = items[i]["doc_fileinfo_note"].Value<string>();

                dt.Rows.Add(dr);
            }

            return dt;
        }

        #endregion
    }

}
