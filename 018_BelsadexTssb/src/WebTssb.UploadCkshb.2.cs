/*
 * Builds JSON requests from DataTable rows and posts them to the server at Address, throwing when
 * the reply's retcode is not "000". UploadCkshb and UploadCkshb1 turn each row of a detail table
 * into one record under "svc_10026". They differ in their source column names and in a few of the
 * fields they send. DataLdlpCheck and MakeTshzb send only records keyed by sbid, while UploadTshzb
 * sends the first row of a summary table. Every upload also attaches a "svc_10016" record naming
 * sbid and a table id. Every method reuses the shared submit object, clearing its parameters and
 * resetting method, encoding and URL before each post.
 */
using System;
using System.Text;
using System.Data;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Belsadex.Common;
using System.Security.Cryptography.X509Certificates;
using JalteRel.Core;
using JalteRel.Core.API;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Web;
namespace Belsadex.Tssb
{
    public partial class WebTssb
    {
       /// <summary>
       /// Fills one JSON record per DataRow, wraps the records with a header record and posts them
       /// once. A retcode other than "000" becomes an exception carrying retmsg. Every column read
       /// is cast straight to string, so a DBNull or non-string cell throws InvalidCastException
       /// before anything is sent.
       /// </summary>
       public void UploadCkshb(string sbid, string ckshbid, DataTable data)
       {
           string html = "";
           JObject obj1;
           // Row counter that starts at -1 and decreases per row, so three rows get rowid__ "-1",
           // "-2" and "-3". The same value is passed to GetUniqueCode for each row.
           int i = -1;
           JArray json = new JArray();
           foreach (DataRow obj in data.Rows)
           { 
                  obj1 = new JObject();
                  obj1["rowid__"] = i.ToString();
                  obj1["id"] = "";
                  // Round-trips through int to drop leading zeros, so "007" becomes "7". An empty
                  // or non-numeric sbxh throws FormatException.
                  obj1["xh"] = int.Parse((string)obj["sbxh"]).ToString();
                  obj1["hgbgdh"] = (string)obj["ckbgdh"];
                  obj1["dlckhwzm"] = "";
                  obj1["fphm"] = (string)obj["ckfph"] ;
                  obj1["jzrq"] = (string)obj["jckxszrq"];
                  obj1["hbzl_dm"] = (string)obj["cjhbzmDm"];
                  obj1["mdtxse_yb"] = (string)obj["cjzj"];
                  obj1["mdtxse"] = (string)obj["ckxsermb"];
                  obj1["skpzhm"] = (string)obj["pzhm2"] ;
                  obj1["skrq"] = (string)obj["ckshrq"];
                  obj1["shjsfs"] = (string)obj["jhfsDm"];
                  obj1["shyhdm"] = (string)obj["jrjgdm"];
                  obj1["shyhbh"] =(string)obj["yhywbh"];
                  obj1["hbzl_dm_sk"] = (string)obj["ckshhbzmDm"];
                  obj1["je_sk_yb"] = (string)obj["ckshje"];
                  obj1["je_sk_rmb"] = (string)obj["ckshjermb"];
                  obj1["dfdwmc"] = (string)obj["fhr"];
                  obj1["dfdwgj"] = (string)obj["fhgjdq"];
                  obj1["fjksfhyy"] = (string)obj["fjksfhyy"];
                  obj1["fjkgjfhyy"] = (string)obj["fjkgjdqfhyy"];
                  obj1["bz"] = (string)obj["bz"];       
                  // These values are the same for every row, and the same "shsb" code appears
                  // again in the header record below.
                  obj1["sbbdm"] = "shsb";
                  obj1["sbywb_dm"] = "A0301001";
                  obj1["uniquecode__"] = GetUniqueCode(i);
                  obj1["sbid"] =sbid;
                  json.Add(obj1);
                  i--;
                  
           }
           // The request body has two arrays: the row records under "svc_10026" and a single
           // header record under "svc_10016" carrying ckshbid as its id. An empty table still
           // posts, with an empty "svc_10026" array.
           JObject json2 = new JObject();
           json2.Add("svc_10026", json);
           obj1= new JObject();
           obj1["sbbdm"] = "shsb";
           obj1["id"] = ckshbid;
           obj1["sbid"] = sbid;
           json2.Add("svc_10016", new JArray(obj1));
           // Clearing first keeps parameters from an earlier call on the shared submit object out
           // of this request. The whole JSON text goes as one parameter with an empty name.
           submit.Parameters.Clear( );
           submit.Parameters.Add(new Parameter("", json2.ToString()));
           submit.Method = "POST";
           submit.Encoding = Encoding.UTF8;
           submit.ActionPageString = this.Address + "core/fnService.srv?fn=10086";
           html = submit.Submit( );
          // The reply must be JSON with a retcode field. Any code other than "000" aborts the
          // call, with the server's retmsg as the exception text.
          JObject obj2 =  JObject.Parse(html);
          if (obj2["retcode"].Value<string>( ) != "000")
          {
              throw new Exception(obj2["retmsg"].Value<string>( ));
          }
       }


       /// <summary>
       /// 全國聯網出口版
       /// </summary>
       public void UploadCkshb1(string sbid, string ckshbid, DataTable data)
       {
           string html = "";
           JObject obj1;
           // Same negative numbering as UploadCkshb: rows get -1, -2 and so on, for both rowid__
           // and GetUniqueCode.
           int i = -1;
           JArray json = new JArray();
           foreach (DataRow obj in data.Rows)
           {
               obj1 = new JObject();
               obj1["rowid__"] = i.ToString ();
               obj1["id"] = "";
               // Same leading-zero stripping as in UploadCkshb, here read from the sbno column.
               obj1["xh"] = int.Parse((string)obj["sbno"]).ToString();
               obj1["hgbgdh"] = (string)obj["bgdno"];
               obj1["fphm"] = (string)obj["invno"];
               obj1["jzrq"] = (string)obj["jxsdate"];
               obj1["hbzl_dm"] = (string)obj["bicode"];
               obj1["mdtxse_yb"] = (string)obj["ybamt"];
               // Only this variant sends hlv_yb and hlv_sk_yb, read from ybhl and shybhl. It
               // leaves out dlckhwzm, which UploadCkshb sends as an empty string.
               obj1["hlv_yb"] = (string)obj["ybhl"];
               obj1["mdtxse"] = (string)obj["rmbamt"];
               obj1["skpzhm"] = (string)obj["srpzno"];
               obj1["skrq"] = (string)obj["shdate"];
               obj1["shjsfs"] = (string)obj["jhtype"];
               obj1["shyhdm"] = (string)obj["bkcode"];
               obj1["shyhbh"] = (string)obj["busicode"];
               obj1["hbzl_dm_sk"] = (string)obj["shbicode"];
               obj1["je_sk_yb"] = (string)obj["shybamt"];
               obj1["hlv_sk_yb"] = (string)obj["shybhl"];
               obj1["je_sk_rmb"] = (string)obj["shrmbamt"];
               obj1["dfdwmc"] = (string)obj["fhuser"];
               obj1["dfdwgj"] = (string)obj["fhaddr"];
               obj1["fjksfhyy"] = (string)obj["fjksfhyy"];
               obj1["fjkgjfhyy"] = (string)obj["fjkdfhyy"];
               obj1["bz"] = (string)obj["note"];
               obj1["sbbdm"] = "shsb";
               obj1["sbywb_dm"] = "A0301001";
               obj1["uniquecode__"] = GetUniqueCode(i);
               obj1["sbid"] = sbid;
               json.Add(obj1);
               i--;

           }
           // Wrapping, posting and the retcode check match UploadCkshb, using the same fn=10086
           // endpoint.
           JObject json2 = new JObject();
           json2.Add("svc_10026", json);
           obj1 = new JObject();
           obj1["sbbdm"] = "shsb";
           obj1["id"] = ckshbid;
           obj1["sbid"] = sbid;
           json2.Add("svc_10016", new JArray(obj1));
           submit.Parameters.Clear();
           submit.Parameters.Add(new Parameter("", json2.ToString()));
           submit.Method = "POST";
           submit.Encoding = Encoding.UTF8;
           submit.ActionPageString = this.Address + "core/fnService.srv?fn=10086";
           html = submit.Submit();
           JObject obj2 = JObject.Parse(html);
           if (obj2["retcode"].Value<string>() != "000")
           {
               throw new Exception(obj2["retmsg"].Value<string>());
           }
       }




        /// <summary>
        /// 數據檢查 --- 連接云帳冊
        /// </summary>
        public void DataLdlpCheck(string sbid)
        {
            // Asks the server to run a check for one sbid. The request body is just {"sbid": ...},
            // and a retcode other than "000" throws with retmsg.
            this.CheckLogin(EnterpriseType.ckqy);

            JObject json;

            json = new JObject();
            json["sbid"] = sbid;

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", json.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            // Unlike the other methods here, this one posts to a path under apps/ rather than to
            // core/fnService.srv.
            submit.ActionPageString = this.Address + "apps/netRefundYun/netRefundYunAction.do?srv=129";
            string html = submit.Submit();
            JObject obj = JObject.Parse(html);
            if (obj["retcode"].Value<string>() != "000")
            {
                throw new Exception(obj["retmsg"].Value<string>());
            }
        }

        /// <summary>
        /// 创建汇总表
        /// </summary>
        public void MakeTshzb(string sbid)
        {
            // Makes two posts in order. The first, to fn=10099, sends sbid under "svc_10036". The
            // second, to fn=10093, sends a new "svc_10036" record together with a "svc_10018"
            // record marked "sbhz".
            this.CheckLogin(EnterpriseType.ckqy);

            JObject json;
            string html ="";
           
                json = new JObject();
                json["sbid"] = sbid;

                JObject json2 = new JObject();
                json2.Add("svc_10036", new JArray(json));
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", json2.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = this.Address + "core/fnService.srv?fn=10099";
                html = submit.Submit();
                JObject obj = JObject.Parse(html);
                // A failure here throws and ends the method, so the second request goes out only
                // after the first returns "000".
                if (obj["retcode"].Value<string>() != "000")
                {
                    throw new Exception(obj["retmsg"].Value<string>());
                }

                json = new JObject();
                json["sbid"] = sbid;
                json2 = new JObject();
                json2.Add("svc_10036", new JArray(json )); 
                // json is reassigned only after the first record has been placed in its array, so
                // the two records stay separate objects in the request.
                json = new JObject();
                json["sbid"] = sbid;
                json["sbbdm"] = "sbhz";
                json2.Add("svc_10018", new JArray(json));


                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", json2.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = this.Address + "core/fnService.srv?fn=10093";
                html = submit.Submit();
                obj = JObject.Parse(html);
                if (obj["retcode"].Value<string>() != "000")
                {
                    throw new Exception(obj["retmsg"].Value<string>());
                } 
        }


        /// <summary>
        /// 上传汇总表
        /// </summary>
        public void UploadTshzb(string sbid, string hzsbbid, DataTable data)
        {
            // Sends the first row of the summary table as one record under "svc_10033" to
            // fn=10094. A "svc_10016" header goes with it, carrying hzsbbid as its id.
            this.CheckLogin(EnterpriseType.ckqy);

            string html = "";
            JObject json;
            JArray json2 = new JArray();
            // The login check still runs. With a null or empty table, nothing is posted and the
            // method returns without error.
            if (data == null || data.Rows.Count == 0) return;
            // Only the first row is read, and any further rows are ignored.
            DataRow row = data.Rows[0];
            json = new JObject();
            json["id"] = "";
            // Each cell is cast directly to string, so every listed column must exist and hold a
            // string. A missing column throws ArgumentException, and a DBNull cell throws
            // InvalidCastException.
            json["zzstsfw"] = (string)row["zzstsfw"];
            json["zzstshw"] = (string)row["zzstshw"];
            json["zzssefw"] = (string)row["zzsSeFw"];
            json["zzssehw"] = (string)row["zzsSeHw"];
            json["amtfw"] = (string)row["amtFw"];
            json["amthw"] = (string)row["amtHw"];
            json["dqckts"] = (string)row["ckjlNum"];
            json["dqckfs"] = (string)row["cksqbNum"];
            json["tmsxse_usd"] = (string)row["ckAmt"];
            json["ckbgds"] = (string)row["bgdNum"];
            json["ckbgds_dl"] = (string)row["dlzmNum"];
            json["shhxds"] = (string)row["hxdNum"];
            json["je_sk_usd"] = (string)row["shAmt"];
            json["yqzmfs"] = (string)row["yqNum"];
            json["qtpzfs"] = (string)row["qtckNum"];
            json["jhmxfs"] = (string)row["jhsqbNum"];
            json["jhmxts"] = (string)row["jhjlNum"];
            json["zzsfps"] = (string)row["zyfpNum"];
            json["xfssps"] = (string)row["zyspNum"];
            json["zzsjks"] = (string)row["zzjkNum"];
            json["xfsjks"] = (string)row["xfjkNum"];
            json["fpsbfs"] = (string)row["fpdNum"];
            json["je_jh"] = (string)row["amt"];
            json["se_jh"] = (string)row["se"];
            json["se_jh_zzs"] = (string)row["zzsSe"];
            json["se_jh_xfs"] = (string)row["xfsse"];
            json["dqytse"] = (string)row["tsAmt"];
            json["tse_zzs"] = (string)row["zzstsamt"];
            json["tse_xfs"] = (string)row["xfstsamt"];
            json["ssts_by"] = (string)row["byssAmt"];
            json["ssts_lj"] = (string)row["bnssAmt"];
            json["ssts_zzs_by"] = (string)row["byzzAmt"];
            json["ssts_zzs_lj"] = (string)row["bnzzAmt"];
            json["ssts_xfs_by"] = (string)row["byxfAmt"];
            json["ssts_xfs_lj"] = (string)row["bnxfAmt"];
            json["dlckfs"] = (string)row["dlckNum"];
            json["dlckts"] = (string)row["dlckRec"];
            json["dljkfs"] = (string)row["dljkNum"];
            // The dljkts value comes from column dljkRec, the import counterpart of dlckRec.
            json["dljkts"] = (string)row["dljkRec"];
            json["lljgmsfs"] = (string)row["lljgNum"];
            json["lljgmsts"] = (string)row["lljgRec"];
            json["lljghxfs"] = (string)row["lljghxNum"];
            json["lljghxts"] = (string)row["lljghxRec"];
            json["ckznxfs"] = (string)row["znxNum"];
            json["ckznxts"] = (string)row["znxRec"];
            json["tyybsfs"] = (string)row["tgbsNum"];
            json["tyybsts"] = (string)row["tgbsRec"];
            json["bbbgdfs"] = (string)row["bbgdNum"];
            json["bbbgdts"] = (string)row["bbgdRec"];
            json["bbhxdfs"] = (string)row["bhxdNum"];
            json["bbhxdts"] = (string)row["bhxdRec"];
            json["bbdlckfs"] = (string)row["bdlzmNum"];
            json["bbdlckts"] = (string)row["bdlzmRec"];
            json["ckhjzmfs"] = (string)row["hjcpNum"];
            json["ckhjzmts"] = (string)row["hjcpRec"];
            json["sbbdm"] = "sbhz";
            json["sbywb_dm"] = "A0301001";
            // The single record passes 1 to GetUniqueCode, where the detail uploads pass their
            // negative row counters.
            json["uniquecode__"] = GetUniqueCode(1);
            json["sbid"] = sbid;
            json2.Add(json);
            // Same two-array layout as the detail uploads: the data record first, then the
            // "svc_10016" header tying it to sbid.
            JObject json3 = new JObject();
            json3.Add("svc_10033", json2);
            json = new JObject();
            json["sbbdm"] = "sbhz";
            json["id"] = hzsbbid;
            json["sbid"] = sbid;
            json3.Add("svc_10016", new JArray(json ));
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", json3.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = this.Address + "core/fnService.srv?fn=10094";
            html = submit.Submit();
            JObject obj = JObject.Parse(html);
            // Same reply check as the other methods: any retcode but "000" throws with retmsg.
            if (obj["retcode"].Value<string>() != "000")
            {
                throw new Exception(obj["retmsg"].Value<string>());
            }
        }
    }
}
