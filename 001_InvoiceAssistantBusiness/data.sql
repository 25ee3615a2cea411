-- The local database (data.mdb) of the invoice assistant's screens (InvoiceAssistant.Business), as a SQLite
-- script. The Access stand-in (stubs/AccessDatabase) runs it, as data.sql beside the program, when the
-- configured database file does not exist. It holds only the tables, columns and views the screens read and
-- write through Belsadex.Common.Server; dates are stored as 'yyyy-MM-dd HH:mm:ss'.

-- code tables
create table bicode(code text, name text, shortname text, enname text);
create table bicode_sub(cpcode text, sb_ym text, code text, hl double);
create table cjcode(code text, name text);
create table dqcode(code text, name text);
create table dwcode(code text, name text, enname text);
create table gbcode(code text, name text, enname text);
create table gbcode_wg(code text, name text);
create table kacode(code text, name text, enname text);
create table tdcode(code text, name text);
create table ywlx(code text, name text);
create table cmcode(code text, st_date datetime, end_date datetime, name text, dwcode text, unit text, bcflag text,
    sz text, zssl_set text, clde double, cjdl double, tsl double, tsflag text);
create table cmcode_kz(cpcode text, code text, enname text, ywlxcode text);
create table swcmcode(code text, name text, fullname text);
create table stsh_yy(code text, name text);
create table stsh_jzcl(code text, name text);

-- business tables
create table bgd(cpcode text, bsm text, bgd_no text, hxd_no text, hgdjc_no text, lj_date datetime, jz_date datetime,
    kacode text, ht_no text, yd_no text, consignee text, gbcode text, hzdwdqdm text, tdcode text, cjcode text,
    yscode text, ysname text, cmcode text, hgcmname text, dwcode text, bg_qnt double, dwcode2 text, bg_qnt2 double,
    dwcode3 text, bg_qnt3 double, bicode text, yf_amt double, bf_amt double, zf_amt double, yb_amt double,
    usd_amt double, tradeCode text, ownerCode text, inv_no text);
create table cksh(cpcode text, sb_no text, busicode text, sb_date datetime, sh_date datetime, fh_user text,
    gbcode text, jhfsname text, bicode text, yb_amt double, sb_yb_amt double default 0);
create table ckfp(ID integer primary key, ckfp_ID text, cpcode text, bsm text, sb_ym text, lj_date datetime,
    jxs_date datetime, ss_year text, hgdjc_no text, inv_no text, dzbq_flag text, jhfpl double, bicode text,
    yb_hl double, usd_hl double, note text, fpnote text, salesMan text, gfnsrmc text, gfnsrsbh text, gfdzdh text,
    gfyhzh text, sb_flag int default 0, bgdxx_flag int, bd_date datetime, op_date datetime default (datetime('now', 'localtime')));
create table ckfp_sub(ID integer primary key, ckfp_ID text, bgd_no text, hxd_no text, dlzm_no text, swcmcode text,
    hgcmname text, ggxh text, cmcode text, qnt double, yb_amt double, sb_flag int, ywlxcode text, ywlx text);
create table ckfp_sh(ID integer primary key, ckfp_ID text, bgd_no text, sb_no text, busicode text, srpz_no text,
    sh_date datetime, bicode text, sh_yb_amt double, yb_amt double, yb_hl double, fh_user text, fjksfh_yy text,
    stsh_yycd text, stsh_yysm text, stsh_jzclzl text, stsh_jzclmc text, stsh_rmb_amt double, htsh_date datetime,
    ht_no text, note text);
create table InvoiceTitle(ID integer primary key, cpcode text, code text, nsrmc text, nsrsbh text, dzdh text,
    yhzh text, memo text);
create table dzfp_log(ID integer primary key, cpcode text, bsm text, fpqqlsh text, fp_dm text, inv_no text,
    kprq datetime, gfnsrmc text, gfnsrsbh text, je double, se double, invoiceFileUrl text, invoiceImageUrl text,
    statusMsg text, op_date datetime default (datetime('now', 'localtime')));

-- 系统初始化 (DatabaseInitForm) backs data.mdb up and then runs these, in ID order: the business records go,
-- the code tables and customers stay.
create table SoftInit(ID integer primary key, TableName text, CommandText text);
insert into SoftInit(TableName, CommandText) values('报关单', 'delete from bgd'), ('出口收汇', 'delete from cksh'),
    ('出口发票', 'delete from ckfp'), ('出口发票明细', 'delete from ckfp_sub'), ('出口发票收汇', 'delete from ckfp_sh'),
    ('电子发票开票日志', 'delete from dzfp_log');

-- views (Access saved queries)
create view v_bgdmx as select bgd.*,
    ifnull((select name from cmcode where cmcode.code = bgd.cmcode and bgd.lj_date >= st_date and bgd.lj_date <= end_date), '') as cmname,
    ifnull((select name from dwcode where dwcode.code = bgd.dwcode), '') as dwname,
    ifnull((select name from dwcode where dwcode.code = bgd.dwcode2), '') as dwname2,
    ifnull((select name from dwcode where dwcode.code = bgd.dwcode3), '') as dwname3
  from bgd;
