/*
 * Holds one invoice's header data and its goods lines as plain get/set properties over private
 * fields: codes, issue date, amounts, buyer and seller details, signatories and flags. No property
 * validates or derives anything, so Je, Se and Jshj are independent values, and whoever fills the
 * object keeps them consistent; AnalysisOFD, for example, sets Jshj to Je + Se. The line items
 * live in Spxx, which is get-only. The constructor creates that collection once, and callers add
 * items to it rather than replace it.
 */
namespace InvoiceAssistant.AutomaticInvoicing
{
    using System;

    /// <summary>
    /// 发票信息
    /// </summary>
    /// <remarks>发票信息</remarks>
    public class Invoice
    {
        /// <summary>
        /// No initializer here; the constructor is the only place this is assigned, so Spxx is
        /// non-null on every constructed Invoice.
        /// </summary>
        private InvoiceItemCollection spxx; //商品信息
        private string fpdm = ""; //发票代码 
        private string fphm = ""; //发票号码 
        private string jym = ""; //校验码 
        /// <summary>
        /// Evaluated when the object is built, so the default is the local date of construction
        /// with a zero time part.
        /// </summary>
        private DateTime kprq = DateTime.Now.Date; //开票日期 
        /// <summary>
        /// Amount, tax and total default to zero and are not tied together; setting one never
        /// updates the others.
        /// </summary>
        private decimal je = 0.00M; //金额 
        private decimal se = 0.00M; //税额 
        private decimal jshj = 0.00M; //价税合计 
        private string djh = ""; //登记号 
        private string gfmc = ""; //购方名称 
        private string gfsh = ""; //购方税号 
        private string gfyhzh = ""; //购方银行账号 
        private string gfdzdh = ""; //购方地址电话 
        private string bz = ""; //备注 
        private string fhr = ""; //复核人 
        private string skr = ""; //收款人 
        private string spbmbbh = ""; //商品编码版本号 
        /// <summary>
        /// Stored as a string code, not a bool, and the default is empty, which matches neither "1"
        /// nor "0" until a caller sets it.
        /// </summary>
        private string hsbz = ""; //含税标志,1是,0否
        private string sgbz = "";//收购标志
        /// <summary>
        /// Kept as a string, so any text is accepted; the "0" default is assigned here and again in
        /// the constructor.
        /// </summary>
        private string kplx = "0";//开票类型

        /// <summary>
        /// 构造函数
        /// </summary>
        public Invoice()
        {
            // Field initializers run before this body, so these assignments store the same empty
            // values. Fields not listed, such as fpdm, fphm, jym, kprq, the amounts, sgbz,
            // xfAddress and xfTel, keep only their initializer values.
            this.djh = "";
            this.gfmc = "";
            this.gfsh = "";
            this.gfyhzh = "";
            this.gfdzdh = "";
            this.bz = "";
            this.fhr = "";
            this.skr = "";
            this.spbmbbh = "";
            this.hsbz = "";
            // Each Invoice gets its own collection, so items added to one invoice never appear in
            // another.
            this.spxx = new InvoiceItemCollection();

            this.xfmc = "";
            this.xfsh = "";
            this.xfyhzh = "";
            this.xfdzdh = "";
            this.kpr = "";
            this.kplx = "0";
        }

        /// <summary>
        /// 发票代码
        /// </summary>
        /// <remarks>发票代码</remarks>
        public string Fpdm
        {
            // Setters store the value as given with no checks, so assigning null makes the getter
            // return null instead of the empty-string default.
            set { fpdm = value; }
            get { return fpdm; }
        }

        /// <summary>
        /// 发票号码
        /// </summary>
        /// <remarks>发票号码</remarks>
        public string Fphm
        {
            set { fphm = value; }
            get { return fphm; }
        }

        /// <summary>
        /// 校验码
        /// </summary>
        /// <remarks>校验码</remarks>
        public string Jym
        {
            set { jym = value; }
            get { return jym; }
        }

        /// <summary>
        /// 开票日期
        /// </summary>
        /// <remarks>开票日期</remarks>
        public DateTime Kprq
        {
            // The full DateTime is kept, including any time part the caller supplies.
            set { kprq = value; }
            get { return kprq; }
        }

        /// <summary>
        /// 金额
        /// </summary>
        /// <remarks>金额</remarks>
        public decimal Je
        {
            // Stored unrounded, unlike InvoiceItem.Je and InvoiceItem.Se, whose setters round to
            // two decimals away from zero.
            set { je = value; }
            get { return je; }
        }

        /// <summary>
        /// 税额
        /// </summary>
        /// <remarks>税额</remarks>
        public decimal Se
        {
            set { se = value; }
            get { return se; }
        }

        /// <summary>
        /// 价税合计
        /// </summary>
        /// <remarks>价税合计</remarks>
        public decimal Jshj
        {
            // Not computed from Je and Se here, so a caller that skips this setter leaves the
            // total at 0.00.
            set { jshj = value; }
            get { return jshj; }
        }

        /// <summary>
        /// 登记号
        /// </summary>
        /// <remarks>登记号</remarks>
        public string Djh
        {
            set { djh = value; }
            get { return djh; }
        }

        /// <summary>
        /// 购方名称
        /// </summary>
        /// <remarks>购方名称</remarks>
        public string Gfmc
        {
            set { gfmc = value; }
            get { return gfmc; }
        }

        /// <summary>
        /// 购方税号
        /// </summary>
        /// <remarks>购方税号</remarks>
        public string Gfsh
        {
            set { gfsh = value; }
            get { return gfsh; }
        }

        /// <summary>
        /// 购方银行账号
        /// </summary>
        /// <remarks>购方银行账号</remarks>
        public string Gfyhzh
        {
            set { gfyhzh = value; }
            get { return gfyhzh; }
        }

        /// <summary>
        /// 购方地址电话
        /// </summary>
        /// <remarks>购方地址电话</remarks>
        public string Gfdzdh
        {
            set { gfdzdh = value; }
            get { return gfdzdh; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        /// <remarks>备注</remarks>
        public string Bz
        {
            set { bz = value; }
            get { return bz; }
        }

        /// <summary>
        /// 复核人
        /// </summary>
        /// <remarks>复核人</remarks>
        public string Fhr
        {
            set { fhr = value; }
            get { return fhr; }
        }

        /// <summary>
        /// 收款人
        /// </summary>
        /// <remarks>收款人</remarks>
        public string Skr
        {
            set { skr = value; }
            get { return skr; }
        }

        /// <summary>
        /// 商品编码版本号
        /// </summary>
        /// <remarks>商品编码版本号</remarks>
        public string Spbmbbh
        {
            set { spbmbbh = value; }
            get { return spbmbbh; }
        }

        /// <summary>
        /// 含税标志
        /// </summary>
        /// <remarks>含税标志,1是,0否</remarks>
        public string Hsbz
        {
            set { hsbz = value; }
            get { return hsbz; }
        }
        
        /// <summary>
        /// 收购标志
        /// </summary>
        /// <remarks>收购标志,0否,1是</remarks>
        public string Sgbz
        {
            set { sgbz = value; }
            get { return sgbz; }
        }

        /// <summary>
        /// 商品信息集合
        /// </summary>
        /// <remarks>商品信息集合</remarks>
        public InvoiceItemCollection Spxx
        {
            // No setter: callers mutate the returned collection in place.
            get { return spxx; }
        }

        /// <summary>
        /// Seller fields are declared here but are initialized and reset the same way as the buyer
        /// fields above.
        /// </summary>
        private string xfmc = ""; //销方名称
        private string xfsh = ""; //销方税号
        private string xfyhzh = ""; //销方银行账号
        private string xfdzdh = ""; //销方地址电话
        private string kpr = ""; //开票人
        private string xfAddress = "";
        private string xfTel = "";

        /// <summary>
        /// 销方名称
        /// </summary>
        /// <remarks>销方名称</remarks>
        public string Xfmc
        {
            set { xfmc = value; }
            get { return xfmc; }
        }

        /// <summary>
        /// 销方税号
        /// </summary>
        /// <remarks>销方税号</remarks>
        public string Xfsh
        {
            set { xfsh = value; }
            get { return xfsh; }
        }

        /// <summary>
        /// 销方银行账号
        /// </summary>
        /// <remarks>销方银行账号</remarks>
        public string Xfyhzh
        {
            set { xfyhzh = value; }
            get { return xfyhzh; }
        }

        /// <summary>
        /// 销方地址电话
        /// </summary>
        /// <remarks>销方地址电话</remarks>
        public string Xfdzdh
        {
            set { xfdzdh = value; }
            get { return xfdzdh; }
        }

        /// <summary>
        /// Independent of Xfdzdh: setting the combined address-and-phone field does not fill
        /// XfAddress or XfTel, and AnalysisOFD sets only Xfdzdh.
        /// </summary>
        public string XfAddress
        {
            get { return xfAddress; }
            set { xfAddress = value; }
        }

        public string XfTel
        {
            get { return xfTel; }
            set { xfTel = value; }
        }

        /// <summary>
        /// 开票人
        /// </summary>
        /// <remarks>开票人</remarks>
        public string Kpr
        {
            set { kpr = value; }
            get { return kpr; }
        }

        /// <summary>
        /// 开票类型
        /// </summary>
        /// <remarks>0 正数发票，1 负数发票</remarks>
        public string Kplx
        {
            set { kplx = value; }
            get { return kplx; }
        }

    }
}
