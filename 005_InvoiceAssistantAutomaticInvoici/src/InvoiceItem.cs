namespace InvoiceAssistant.AutomaticInvoicing
{
    using System;

    /// <summary>
    /// 商品信息
    /// </summary>
    /// <remarks>商品信息</remarks>
    /// <example>
    /// <code>
    /// //创建发票项目
    ///Invoice invoice = new Invoice();
    ///InvoiceItem item = new InvoiceItem();
    ///item.Spmc = "*服务*代理费";
    ///item.Jldw = "年";
    ///item.Dj = 30.38M;
    ///item.Sl = 2.00M;
    ///item.Je = 60.76M;
    ///item.Slv = 0.17M;
    ///item.Se = Math.Round(item.Je * item.Slv, 2, MidpointRounding.AwayFromZero);
    ///invoice.Spxx.Add(item);
    ///
    ///item = new InvoiceItem();
    ///item.Spmc = "*服务*代理费";
    ///item.Jldw = "年";
    ///item.Dj = 30.38M;
    ///item.Sl = 2.00M;
    ///item.Je = 60.76M;
    ///item.Slv = 0.06M;
    ///item.Se = Math.Round(item.Je * item.Slv, 2, MidpointRounding.AwayFromZero);
    ///invoice.Spxx.Add(item);
    /// </code>
    /// </example>
    public class InvoiceItem
    {
        /// <summary>
        /// Row kind 0 is a normal row, 1 a discount row and 2 a discounted row.
        /// </summary>
        private string fphxz = "0"; //发票行性质 0正常行 1折扣行 2被折扣行
        private string spmc = ""; //商品名称 * 
        private string ggxh = ""; //规格型号 * 
        private string jldw = ""; //计量单位 * 
        private string spbm = "";//商品编码
        private string spbmjc = "";//商品编码简称
        private string spbmmc = "";//商品编码名称
        private string qyspbm = ""; //企业商品编码 * 
        private string syyhzcbz = ""; //使用优惠政策标志
        private string lslbz = ""; //零税率标志,1 免税;2 不征收；3 普通零税率
        private string yhzcsm = ""; //优惠政策说明
        private string cpybz = "0"; //成品油标志
        private decimal dj = 0M; //单价 
        private decimal sl = 0M; //数量 
        private decimal je = 0.00M; //金额 * 
        /// <summary>
        /// This 0.13 initialiser is always replaced by the 0.17 set in the constructor, so a new
        /// item has a rate of 0.17.
        /// </summary>
        private decimal slv = 0.13M; //税率 * 
        private decimal se = 0.00M; //税额 * 
        private decimal kce = 0M;//扣除额

        /// <summary>
        /// 构造函数
        /// </summary>
        public InvoiceItem()
        {
            this.fphxz = "0";
            this.spmc = "";
            this.ggxh = "";
            this.jldw = "";
            this.spbm = "";
            this.qyspbm = "";
            this.syyhzcbz = "";
            this.yhzcsm = "";
            this.dj = 0M;
            this.sl = 0M;
            // Callers that leave the rate untouched get 0.17; the OFD reader sets it on every
            // taxed row and zero on masked rows.
            this.slv = 0.17M;
        }

        /// <summary>
        /// 发票行性质 0正常行 1折扣行 2被折扣行
        /// </summary>
        /// <remarks>发票行性质(0正常行,1折扣行,2被折扣行)</remarks>
        public string Fphxz
        {
            set { fphxz = value; }
            get { return fphxz; }
        }

        /// <summary>
        /// 商品名称
        /// </summary>
        /// <remarks>商品名称</remarks>
        public string Spmc
        {
            set { spmc = value; }
            get
            {
                return spmc;
            }
        }

        /// <summary>
        /// 规格型号
        /// </summary>
        /// <remarks>规格型号</remarks>
        public string Ggxh
        {
            set { ggxh = value; }
            get { return ggxh; }
        }

        /// <summary>
        /// 计量单位
        /// </summary>
        /// <remarks>计量单位</remarks>
        public string Jldw
        {
            set { jldw = value; }
            get { return jldw; }
        }

        /// <summary>
        /// 商品编码
        /// </summary>
        /// <remarks>商品编码</remarks>
        public string Spbm
        {
            // The code is right-padded with zeros to 19 characters, for example 1010101 becomes
            // 1010101000000000000; longer values are kept whole and null throws.
            set { spbm = value.PadRight(19, '0'); }
            get { return spbm; }
        }
        /// <summary>
        /// 商品编码简称
        /// </summary>
        /// <remarks>商品编码简称</remarks>
        public string Spbmjc
        {
            set { spbmjc = value; }
            get { return spbmjc; }
        }
        /// <summary>
        /// 商品编码名称
        /// </summary>
        /// <remarks>商品编码名称</remarks>
        public string Spbmmc
        {
            set { spbmmc = value; }
            get { return spbmmc; }
        }

        /// <summary>
        /// 企业商品编码
        /// </summary>
        /// <remarks>企业商品编码</remarks>
        public string Qyspbm
        {
            set { qyspbm = value; }
            get { return qyspbm; }
        }

        /// <summary>
        /// 使用优惠政策标志
        /// </summary>
        /// <remarks>是否使用优惠政策,1是,0否</remarks>
        public string Syyhzcbz
        {
            set { syyhzcbz = value; }
            get { return syyhzcbz; }
        }

        /// <summary>
        /// 零税率标志,1 免税;2 不征收；3 普通零税率
        /// </summary>
        /// <remarks>零税率标志,1 免税;2 不征收；3 普通零税率</remarks>
        public string Lslbz
        {
            set { lslbz = value; }
            get { return lslbz; }
        }

        /// <summary>
        /// 优惠政策说明
        /// </summary>
        /// <remarks>优惠政策说明 使用零税率时，必须指定统一代码中相应的优惠政策（是、免税；是、不征收）</remarks>
        public string Yhzcsm
        {
            set { yhzcsm = value; }
            get { return yhzcsm; }
        }

        /// <summary>
        /// 成品油标志
        /// </summary>
        /// <remarks>是否成品油,1是,0否</remarks>
        public string Cpybz
        {
            set { cpybz = value; }
            get { return cpybz; }
        }

        /// <summary>
        /// 单价
        /// </summary>
        /// <remarks>单价</remarks>
        public decimal Dj
        {
            set { dj = value; }
            get { return dj; }
        }

        /// <summary>
        /// 数量
        /// </summary>
        /// <remarks>数量</remarks>
        public decimal Sl
        {
            set { sl = value; }
            get { return sl; }
        }

        /// <summary>
        /// 金额
        /// </summary>
        /// <remarks>金额</remarks>
        public decimal Je
        {
            // Rounding on set keeps the amount at two places, away from zero, so 2.345 is stored
            // as 2.35.
            set { je = Math.Round(value, 2, MidpointRounding.AwayFromZero); }
            get { return je; }
        }

        /// <summary>
        /// 税率
        /// </summary>
        /// <remarks>税率</remarks>
        public decimal Slv
        {
            set { slv = value; }
            get { return slv; }
        }
        /// <summary>
        /// 税额
        /// </summary>
        /// <remarks>税额</remarks>
        public decimal Se
        {
            // Tax rounds the same way, so 0.125 is stored as 0.13 rather than banker's 0.12.
            set { se = Math.Round(value, 2, MidpointRounding.AwayFromZero); }
            get { return se; }
        }

        /// <summary>
        /// 扣除额
        /// </summary>
        /// <remarks>扣除额</remarks>
        public decimal Kce
        {
            set { kce = value; }
            get { return kce; }
        }
    }
}
