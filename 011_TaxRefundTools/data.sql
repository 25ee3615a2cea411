-- The local database (data.mdb) of TaxRefundTools, as a SQLite script. The Access stand-in
-- (stubs/AccessDatabase) runs it when the configured database file does not exist. It holds only
-- the tables, columns and views the code reads and writes; dates are stored as
-- 'yyyy-MM-dd HH:mm:ss', the form the code's Access SQL writes them in.
create table information(name text, value text);
insert into information(name, value) values('version', '1.0.22.0520');

-- code tables
create table bicode(code text, name text, shortname text, enname text);
-- the currency the code names by its code (502, the USD rates) and that the screens select by default
insert into bicode(code, name, shortname) values('502', '美元', 'USD');
create table bicode_sub(cpcode text, sb_ym text, code text, hl double);
create table bzcode(code text, name text);
create table cjcode(code text, name text);
create table dqcode(code text, name text);
create table dwcode(code text, name text, enname text);
create table gbcode(code text, name text, enname text);
create table gbcode_wg(code text, name text);
create table gkcode(code text, name text);
create table jhcode(code text, name text);
create table kacode(code text, name text, enname text);
create table tdcode(code text, name text);
create table yscode(code text, name text);
create table ywlx(code text, name text);
create table cmcode(code text, st_date datetime, end_date datetime, name text, dwcode text, unit text, bcflag text,
    sz text, zssl_set text, clde double, cjdl double, tsl double, tsflag text);
create table cmcode_kz(cpcode text, code text, enname text, ywlxcode text);
create table swcmcode(code text, name text, fullname text);
create table ghqyxx(cpcode text, nsrsbh text, nsrmc text, swjgmc text);

-- business tables
create table bgd(cpcode text, bsm text, bgd_no text, hxd_no text, hgdjc_no text, lj_date datetime, jz_date datetime,
    kacode text, ht_no text, yd_no text, consignee text, gbcode text, hzdwdqdm text, tdcode text, cjcode text,
    yscode text, ysname text, cmcode text, hgcmname text, dwcode text, bg_qnt double, dwcode2 text, bg_qnt2 double,
    dwcode3 text, bg_qnt3 double, bicode text, yf_amt double, bf_amt double, zf_amt double, yb_amt double,
    usd_amt double, tradeCode text, ownerCode text, inv_no text default '');
create table zyfp(cpcode text, zyfp_no text, xfswsbh text, kprq datetime, je double, se double,
    sb_je double default 0, sb_se double default 0);
create table hxd(cpcode text, hxd_no text, ld_date datetime, dz_user text, memo text,
    op_date datetime default (datetime('now', 'localtime')));
create table cksh(cpcode text, sb_no text, busicode text, sb_date datetime, sh_date datetime, fh_user text,
    gbcode text, jhfsname text, bicode text, yb_amt double, sb_yb_amt double default 0);
create table tssb(ID integer primary key, cpcode text, bsm text, sb_ym text, sb_pc text, ldlp_no text,
    jxs_date datetime, hgdjc_no text, htxy_no text, inv_no text, dlzm_no text, yqshzm_no text, note text,
    salesMan text, yb_hl double, usd_hl double, err_lev text default '', sb_flag int default 0, bgdxx_flag int,
    rzxx_flag int, jhxx_flag int, bd_date datetime, op_date datetime default (datetime('now', 'localtime')));
create table tssb_jh(ID integer primary key, cpcode text, bsm text, bgd_no text, cmcode text, sz text, zyfp_no text,
    fp_flag text, qnt double, amt double, se double, note text, swcmcode text, swcmname text);
create table tssb_ck(ID integer primary key, cpcode text, bsm text, bgd_no text, cmcode text, qnt double, note text,
    sb_flag int, ywlxcode text, ywlx text);
create table tssb_sh(ID integer primary key, cpcode text, bsm text, bgd_no text, sb_no text, busicode text,
    srpz_no text, yb_amt double, yb_hl double, note text);
create table hwck(ID integer primary key, hwck_ID text, cpcode text, bsm text, sb_ym text, lj_date datetime,
    jxs_date datetime, ss_year text, hgdjc_no text, inv_no text, dzbq_flag text, jhfpl double, bicode text,
    yb_hl double, usd_hl double, note text, sb_flag int default 0, bgdxx_flag int, bd_date datetime,
    op_date datetime default (datetime('now', 'localtime')));
create table hwck_sub(ID integer primary key, hwck_ID text, bgd_no text, hxd_no text, dlzm_no text,
    cmcode text, qnt double, yb_amt double, sb_flag int, ywlxcode text, ywlx text);
create table hwck_cj(ID integer primary key, hwck_ID text, ysb_ym text, ysb_no text);
create table ckfp(ID integer primary key, ckfp_ID text, cpcode text, bsm text, sb_ym text, lj_date datetime,
    jxs_date datetime, ss_year text, hgdjc_no text, inv_no text, dzbq_flag text, jhfpl double, bicode text,
    yb_hl double, usd_hl double, note text, gfnsrmc text, gfnsrsbh text, gfdzdh text, gfyhzh text,
    sb_flag int default 0, bgdxx_flag int, bd_date datetime, op_date datetime default (datetime('now', 'localtime')));
create table ckfp_sub(ID integer primary key, ckfp_ID text, bgd_no text, hxd_no text, dlzm_no text, swcmcode text,
    hgcmname text, cmcode text, qnt double, yb_amt double, sb_flag int, ywlxcode text, ywlx text);
create table qqsq_sc(cpcode text, bsm text, sb_ym text, dzsq_flag text, note text, sb_flag int default 0,
    op_date datetime default (datetime('now', 'localtime')));
create table qqsq_sub_sc(cpcode text, bsm text, ysb_ym text, ysb_no text, bgd_no text, hxd_no text, dlzm_no text);
create table bbgd(cpcode text, bsm text, ss_ym text, no text, reason text, inv_no text, yb_hl double, usd_hl double,
    note text, sb_flag int default 0, op_date datetime default (datetime('now', 'localtime')));
create table bbgd_sub(cpcode text, bsm text, bgd_no text, cmcode text, qnt double);

-- views (Access saved queries)
create view v_bgdmx as select bgd.*,
    ifnull((select name from cmcode where cmcode.code = bgd.cmcode and bgd.lj_date >= st_date and bgd.lj_date <= end_date), '') as cmname,
    ifnull((select name from dwcode where dwcode.code = bgd.dwcode), '') as dwname,
    ifnull((select name from dwcode where dwcode.code = bgd.dwcode2), '') as dwname2,
    ifnull((select name from dwcode where dwcode.code = bgd.dwcode3), '') as dwname3
  from bgd;
create view v_hxd as select hxd.*, bgd.lj_date from hxd left join bgd
    on bgd.rowid = (select min(rowid) from bgd where bgd.cpcode = hxd.cpcode and bgd.hxd_no = hxd.hxd_no);
create view v_tssb_cd as select tssb.cpcode, tssb.bsm, tssb_ck.bgd_no, bgd.hxd_no, bgd.lj_date, tssb_ck.cmcode,
    cmcode.name as cmname, bgd.hgcmname, cmcode.unit as cmunit,
    case cmcode.unit when bgd.dwname then bgd.bg_qnt when bgd.dwname2 then bgd.bg_qnt2 when bgd.dwname3 then bgd.bg_qnt3
      else tssb_ck.qnt end as qnt,
    tssb_ck.qnt as ck_qnt, bgd.usd_amt, tssb.usd_hl, tssb.sb_ym, tssb.sb_pc, tssb.ldlp_no, tssb.hgdjc_no, bgd.ht_no,
    tssb.htxy_no, tssb.inv_no, tssb.dlzm_no, tssb.yqshzm_no, tssb_ck.note, tssb_ck.ywlxcode, tssb_ck.ywlx
  from ((tssb inner join tssb_ck on tssb.cpcode = tssb_ck.cpcode and tssb.bsm = tssb_ck.bsm)
    inner join v_bgdmx as bgd on bgd.cpcode = tssb_ck.cpcode and bgd.bsm = tssb_ck.bsm and bgd.bgd_no = tssb_ck.bgd_no)
    inner join cmcode on cmcode.code = tssb_ck.cmcode and bgd.lj_date >= cmcode.st_date and bgd.lj_date <= cmcode.end_date;
create view v_tsjhb_cd as select tssb_jh.ID, tssb.cpcode, tssb.bsm, tssb_jh.bgd_no, tssb_jh.cmcode, cmcode.name as cmname,
    bgd.hgcmname, tssb_jh.swcmcode, tssb_jh.swcmname, cmcode.unit as cmunit, cmcode.tsl, cmcode.clde, cmcode.cjdl,
    bgd.lj_date, tssb.sb_ym, tssb.sb_pc, tssb.ldlp_no, tssb_jh.sz, tssb_jh.zyfp_no, zyfp.xfswsbh as ghfns_no,
    zyfp.kprq as kpdate, tssb_jh.fp_flag, tssb_jh.qnt, tssb_jh.amt, tssb_jh.se, tssb_jh.note,
    ifnull((select ywlxcode from tssb_ck where tssb_ck.cpcode = tssb_jh.cpcode and tssb_ck.bsm = tssb_jh.bsm and tssb_ck.bgd_no = tssb_jh.bgd_no), '') as ywlxcode,
    ifnull((select ywlx from tssb_ck where tssb_ck.cpcode = tssb_jh.cpcode and tssb_ck.bsm = tssb_jh.bsm and tssb_ck.bgd_no = tssb_jh.bgd_no), '') as ywlx
  from (((tssb inner join tssb_jh on tssb.cpcode = tssb_jh.cpcode and tssb.bsm = tssb_jh.bsm)
    inner join bgd on bgd.cpcode = tssb_jh.cpcode and bgd.bsm = tssb_jh.bsm and bgd.bgd_no = tssb_jh.bgd_no)
    inner join cmcode on cmcode.code = tssb_jh.cmcode and bgd.lj_date >= cmcode.st_date and bgd.lj_date <= cmcode.end_date)
    left join zyfp on zyfp.cpcode = tssb_jh.cpcode and zyfp.zyfp_no = tssb_jh.zyfp_no;
