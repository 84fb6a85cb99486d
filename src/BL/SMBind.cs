/*
 * Fills EF combo boxes with fixed code and description lists, builds a slab-code table as an
 * EIInfo, and gives EFGrid code columns bracketed display text. It also converts weight columns
 * between kilograms and tons in EIInfo blocks and DataSets, and colors grid columns and cells.
 * Every method is static and keeps no state between calls: each call builds new DataTables or
 * Hashtables and writes them onto the control, grid or block it is given, so calls can come in any
 * order and can be repeated. The two EIInfo converters choose which columns to rewrite from a
 * switch on the upper-cased form name and rewrite matching cells in place, and they share most of
 * their form names and columns. A kilogram value sent to tons and back returns to its start, apart
 * from the three-decimal rounding applied on the way to tons. MyRound serves the ton conversion,
 * and CompareDate serves the time-based cell coloring.
 */
using System;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using C1.Win.C1FlexGrid;
using EI;
using EF;


namespace BL
{
    /// <summary>
    /// Summary description for SMBind.
    /// </summary>
    public static class SMBind
    {
        /// <summary>
        /// 练钢实绩采集方式
        /// </summary>
        static public void pract_coll_mode(ref EF.EFComboBox oc)
        {
            // Builds a two-column table: the code column becomes the combo's selected value and
            // the desc column is the text the user sees. The list starts with a row whose code and
            // text are both a single space, which gives the user a blank choice ahead of the real
            // codes 0 and 1. The same table shape and binding steps recur in every combo method
            // below.
            DataTable dt = new DataTable();
            dt.Columns.Add("code", typeof(string));
            dt.Columns.Add("desc", typeof(string));

            DataRow dr;

            dr = dt.NewRow();
            dr["code"] = " ";
            dr["desc"] = " ";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "0";
            dr["desc"] = "画面录入";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "1";
            dr["desc"] = "电文接收";
            dt.Rows.Add(dr);

            // Bind the table first, then name the display and value columns. DropDownList stops
            // free typing, so the value read back is always one of the codes in the table, the
            // single-space blank included.
            oc.DataSource = dt;
            oc.DisplayMember = "desc";
            oc.ValueMember = "code";
            oc.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        /// <summary>
        /// 物料回退原因
        /// </summary>
        static public void backcause(ref EF.EFComboBox oc)
        {
            // Unlike most lists here, this one has no blank row, so only the codes 1 to 4 can be
            // chosen. Each description repeats its code as a prefix, so the digit also shows in
            // the dropdown.
            DataTable dt = new DataTable();
            dt.Columns.Add("code", typeof(string));
            dt.Columns.Add("desc", typeof(string));

            DataRow dr;

            dr = dt.NewRow();
            dr["code"] = "1";
            dr["desc"] = "1-质量原因";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "2";
            dr["desc"] = "2-需要返修";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "3";
            dr["desc"] = "3-规格疑议";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "4";
            dr["desc"] = "4-重量疑议";
            dt.Rows.Add(dr);

            // The binding matches the other combo methods: code is the value, desc is the text,
            // and the list is pick-only.
            oc.DataSource = dt;
            oc.DisplayMember = "desc";
            oc.ValueMember = "code";
            oc.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        /// <summary>
        /// 装水方式
        /// </summary>
        static public void hot_charge_flag(ref EF.EFComboBox oc)
        {
            // A blank row comes first, then codes 0, 1 and 2. ConvertToChar gives a grid column
            // named hot_charge_flag a map with the same three codes in bracketed form, so adding a
            // code here means adding it there too if grids should show it.
            DataTable dt = new DataTable();
            dt.Columns.Add("code", typeof(string));
            dt.Columns.Add("desc", typeof(string));

            DataRow dr;

            dr = dt.NewRow();
            dr["code"] = " ";
            dr["desc"] = " ";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "0";
            dr["desc"] = "0-冷装";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "1";
            dr["desc"] = "1-热装";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "2";
            dr["desc"] = "2-直接热装";
            dt.Rows.Add(dr);

            oc.DataSource = dt;
            oc.DisplayMember = "desc";
            oc.ValueMember = "code";
            oc.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        /// <summary>
        /// 送水方式
        /// </summary>
        static public void hot_send_flag(ref EF.EFComboBox oc)
        {
            // Same shape as hot_charge_flag: a blank row, then 0, 1 and 2. ConvertToChar's
            // hot_send_flag map uses the same codes, so the combo and the grid stay aligned only
            // while both lists match.
            DataTable dt = new DataTable();
            dt.Columns.Add("code", typeof(string));
            dt.Columns.Add("desc", typeof(string));

            DataRow dr;

            dr = dt.NewRow();
            dr["code"] = " ";
            dr["desc"] = " ";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "0";
            dr["desc"] = "0-冷送";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "1";
            dr["desc"] = "1-热送";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "2";
            dr["desc"] = "2-必须热送";
            dt.Rows.Add(dr);

            oc.DataSource = dt;
            oc.DisplayMember = "desc";
            oc.ValueMember = "code";
            oc.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        /// <summary>
        /// 流向
        /// </summary>
        static public void slab_dest(ref EF.EFComboBox oc)
        {
            // The codes are two digits and not consecutive (11 and 20), and they are stored as
            // strings. A saved value must therefore be compared as "11", not as a number or a
            // single digit. ConvertToChar maps the same two codes for a slab_dest grid column,
            // with shorter text.
            DataTable dt = new DataTable();
            dt.Columns.Add("code", typeof(string));
            dt.Columns.Add("desc", typeof(string));

            DataRow dr;

            dr = dt.NewRow();
            dr["code"] = " ";
            dr["desc"] = " ";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "11";
            dr["desc"] = "11-热轧厂";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "20";
            dr["desc"] = "20-钢坯外供";
            dt.Rows.Add(dr);

            oc.DataSource = dt;
            oc.DisplayMember = "desc";
            oc.ValueMember = "code";
            oc.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        /// <summary>
        /// 输送方式
        /// </summary>
        static public void take_send_div(ref EF.EFComboBox oc)
        {
            // A blank row comes first, then the five codes 1 to 5. ConvertToChar shows the same
            // five codes under the grid column carry_div, not under take_send_div, so a grid
            // column bearing this method's name gets no display map there.
            DataTable dt = new DataTable();
            dt.Columns.Add("code", typeof(string));
            dt.Columns.Add("desc", typeof(string));

            DataRow dr;

            dr = dt.NewRow();
            dr["code"] = " ";
            dr["desc"] = " ";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "1";
            dr["desc"] = "1-热装（HCR）";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "2";
            dr["desc"] = "2-直轧（HDR）";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "3";
            dr["desc"] = "3-直装（DHCR）";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "4";
            dr["desc"] = "4-热轧下线（CCR1）";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "5";
            dr["desc"] = "5-炼钢下线(CCR2)";
            dt.Rows.Add(dr);

            oc.DataSource = dt;
            oc.DisplayMember = "desc";
            oc.ValueMember = "code";
            oc.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        /// <summary>
        /// 生产班次
        /// </summary>
        static public void prod_shift_no(ref EF.EFComboBox oc)
        {
            // Three shift codes, 1 to 3, follow the blank row. ConvertToChar applies the same
            // three codes to the grid columns prod_shift_no, hold_shift_no and rel_shift_no.
            DataTable dt = new DataTable();
            dt.Columns.Add("code", typeof(string));
            dt.Columns.Add("desc", typeof(string));

            DataRow dr;

            dr = dt.NewRow();
            dr["code"] = " ";
            dr["desc"] = " ";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "1";
            dr["desc"] = "白";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "2";
            dr["desc"] = "中";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "3";
            dr["desc"] = "晚";
            dt.Rows.Add(dr);
            
            oc.DataSource = dt;
            oc.DisplayMember = "desc";
            oc.ValueMember = "code";
            oc.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        /// <summary>
        /// 生产组别
        /// </summary>
        static public void prod_shift_group(ref EF.EFComboBox oc)
        {
            // Four group codes, 1 to 4, follow the blank row. They match the prod_shift_group map
            // in ConvertToChar.
            DataTable dt = new DataTable();
            dt.Columns.Add("code", typeof(string));
            dt.Columns.Add("desc", typeof(string));

            DataRow dr;

            dr = dt.NewRow();
            dr["code"] = " ";
            dr["desc"] = " ";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "1";
            dr["desc"] = "甲";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "2";
            dr["desc"] = "乙";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "3";
            dr["desc"] = "丙";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "4";
            dr["desc"] = "丁";
            dt.Rows.Add(dr);
            
            oc.DataSource = dt;
            oc.DisplayMember = "desc";
            oc.ValueMember = "code";
            oc.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        /// <summary>
        /// 常规质检-判断结果
        /// </summary>
        static public void quality_judge_result(ref EF.EFComboBox oc)
        {
            // The codes run from 1 to 6 with no 0. Codes 1 to 4 carry the same texts as in
            // defect_judge, but 5 and 6 here mean something different from defect_judge's 6, so
            // the two lists cannot be swapped for each other.
            DataTable dt = new DataTable();
            dt.Columns.Add("code", typeof(string));
            dt.Columns.Add("desc", typeof(string));

            DataRow dr;

            dr = dt.NewRow();
            dr["code"] = " ";
            dr["desc"] = " ";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "1";
            dr["desc"] = "合格";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "2";
            dr["desc"] = "长度异常";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "3";
            dr["desc"] = "报废";
            dt.Rows.Add(dr);
            
            dr = dt.NewRow();
            dr["code"] = "4";
            dr["desc"] = "断面异常";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "5";
            dr["desc"] = "请求外板坯";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "6";
            dr["desc"] = "要更生切割";
            dt.Rows.Add(dr);

            oc.DataSource = dt;
            oc.DisplayMember = "desc";
            oc.ValueMember = "code";
            oc.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        /// <summary>
        /// 成品标记
        /// </summary>
        static public void product_flag(ref EF.EFComboBox oc)
        {
            // Codes 0, 1 and 2 follow the blank row. The code 0 is a real choice here, distinct
            // from the single-space blank.
            DataTable dt = new DataTable();
            dt.Columns.Add("code", typeof(string));
            dt.Columns.Add("desc", typeof(string));

            DataRow dr;

            dr = dt.NewRow();
            dr["code"] = " ";
            dr["desc"] = " ";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "0";
            dr["desc"] = "在制品";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "1";
            dr["desc"] = "成品";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "2";
            dr["desc"] = "产成品";
            dt.Rows.Add(dr);
            
            oc.DataSource = dt;
            oc.DisplayMember = "desc";
            oc.ValueMember = "code";
            oc.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        /// <summary>
        /// 累计封锁-机组代码
        /// </summary>
        static public void whole_backlog_code(ref EF.EFComboBox oc)
        {
            // The codes are letter-digit pairs (A1, then H0 to H3), not numbers. Rows are listed
            // in the order the dropdown shows them, not sorted by code.
            DataTable dt = new DataTable();
            dt.Columns.Add("code", typeof(string));
            dt.Columns.Add("desc", typeof(string));

            DataRow dr;

            dr = dt.NewRow();
            dr["code"] = " ";
            dr["desc"] = " ";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "A1";
            dr["desc"] = "第二炼钢厂";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "H0";
            dr["desc"] = "取样打包";
            dt.Rows.Add(dr);
            
            dr = dt.NewRow();
            dr["code"] = "H1";
            dr["desc"] = "热轧轧机";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "H2";
            dr["desc"] = "平整/分卷";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "H3";
            dr["desc"] = "横切";
            dt.Rows.Add(dr);
           
            oc.DataSource = dt;
            oc.DisplayMember = "desc";
            oc.ValueMember = "code";
            oc.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        /// <summary>
        /// 累计封锁-返修标识
        /// </summary>
        static public void repairflag(ref EF.EFComboBox oc)
        {
            // A blank row comes first, then 0 and 1. Because the blank has code " ", a caller can
            // tell "not chosen" from "0".
            DataTable dt = new DataTable();
            dt.Columns.Add("code", typeof(string));
            dt.Columns.Add("desc", typeof(string));

            DataRow dr;

            dr = dt.NewRow();
            dr["code"] = " ";
            dr["desc"] = " ";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "0";
            dr["desc"] = "不返修";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "1";
            dr["desc"] = "返修";
            dt.Rows.Add(dr);
            
            oc.DataSource = dt;
            oc.DisplayMember = "desc";
            oc.ValueMember = "code";
            oc.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        /// <summary>
        /// 材料来源-材料的状态
        /// </summary>
        static public void mat_origin_code(ref EF.EFComboBox oc)
        {
            // The codes are 1, 2, 3 and 5; no row has code 4, so a stored value of 4 matches no
            // item in this list.
            DataTable dt = new DataTable();
            dt.Columns.Add("code", typeof(string));
            dt.Columns.Add("desc", typeof(string));

            DataRow dr;

            dr = dt.NewRow();
            dr["code"] = " ";
            dr["desc"] = " ";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "1";
            dr["desc"] = "外购";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "2";
            dr["desc"] = "机组产出";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "3";
            dr["desc"] = "回退";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "5";
            dr["desc"] = "清盘库";
            dt.Rows.Add(dr);


            oc.DataSource = dt;
            oc.DisplayMember = "desc";
            oc.ValueMember = "code";
            oc.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        /// <summary>
        /// 材料的状态
        /// </summary>
        static public void mat_status(ref EF.EFComboBox oc)
        {
            // The status codes are 20 to 24 plus 29. They are the same six codes, with the same
            // wording, as ConvertToChar's mat_status map, which shows them in brackets instead of
            // with a dash.
            DataTable dt = new DataTable();
            dt.Columns.Add("code", typeof(string));
            dt.Columns.Add("desc", typeof(string));

            DataRow dr;

            dr = dt.NewRow();
            dr["code"] = " ";
            dr["desc"] = " ";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "20";
            dr["desc"] = "20-材料等待";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "21";
            dr["desc"] = "21-管理封锁";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "22";
            dr["desc"] = "22-质量封锁";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "23";
            dr["desc"] = "23-可编计划状态";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "24";
            dr["desc"] = "24-已编计划状态";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "29";
            dr["desc"] = "29-材料无PO单";
            dt.Rows.Add(dr);

            oc.DataSource = dt;
            oc.DisplayMember = "desc";
            oc.ValueMember = "code";
            oc.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        /// <summary>
        /// 手动封锁状态
        /// </summary>
        static public void holdflag(ref EF.EFComboBox oc)
        {
            // There is no blank row, so one of 0, 1 or 2 is always chosen. Code 0 stands for the
            // unblocked state, and 1 and 2 match the texts of mat_status codes 21 and 22.
            DataTable dt = new DataTable();
            dt.Columns.Add("code", typeof(string));
            dt.Columns.Add("desc", typeof(string));

            DataRow dr;

            dr = dt.NewRow();
            dr["code"] = "0";
            dr["desc"] = "未封锁";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "1";
            dr["desc"] = "管理封锁";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "2";
            dr["desc"] = "质量封锁";
            dt.Rows.Add(dr);

            oc.DataSource = dt;
            oc.DisplayMember = "desc";
            oc.ValueMember = "code";
            oc.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        /// <summary>
        /// 调宽标志
        /// </summary>
        static public void width_change_flag(ref EF.EFComboBox oc)
        {
            // The list has only two rows, 0 and 1, and no blank, so the combo always holds one of
            // the two codes.
            DataTable dt = new DataTable();
            dt.Columns.Add("code", typeof(string));
            dt.Columns.Add("desc", typeof(string));

            DataRow dr;

            dr = dt.NewRow();
            dr["code"] = "0";
            dr["desc"] = "不调宽";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "1";
            dr["desc"] = "调宽";
            dt.Rows.Add(dr);

            oc.DataSource = dt;
            oc.DisplayMember = "desc";
            oc.ValueMember = "code";
            oc.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        /// <summary>
        /// 判定结果
        /// </summary>
        static public void defect_judge(ref EF.EFComboBox oc)
        {
            // After the blank row come codes 0 to 4 and 6 to 9; no row has 5. The nine real codes
            // and texts match ConvertToChar's defect_judge map entry for entry.
            DataTable dt = new DataTable();
            dt.Columns.Add("code", typeof(string));
            dt.Columns.Add("desc", typeof(string));

            DataRow dr;

            dr = dt.NewRow();
            dr["code"] = " ";
            dr["desc"] = " ";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "0";
            dr["desc"] = "结果未输入";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "1";
            dr["desc"] = "合格";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "2";
            dr["desc"] = "长度异常";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "3";
            dr["desc"] = "报废";
            dt.Rows.Add(dr);
            
            dr = dt.NewRow();
            dr["code"] = "4";
            dr["desc"] = "断面异常";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "6";
            dr["desc"] = "要更生切断";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "7";
            dr["desc"] = "要更新清理";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "8";
            dr["desc"] = "要机清";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "9";
            dr["desc"] = "其它保留";
            dt.Rows.Add(dr);
            
            oc.DataSource = dt;
            oc.DisplayMember = "desc";
            oc.ValueMember = "code";
            oc.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        /// <summary>
        /// 机械判定
        /// </summary>
        static public void MESZSP(ref EF.EFComboBox oc)
        {
            // The first two rows both carry the single-space code and differ only in their text.
            // Choosing either one reads back the same value, and ConvertToChar's meszsp map shows
            // that code with the second row's text.
            DataTable dt = new DataTable();
            dt.Columns.Add("code", typeof(string));
            dt.Columns.Add("desc", typeof(string));

            DataRow dr;

            dr = dt.NewRow();
            dr["code"] = " ";
            dr["desc"] = " ";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = " ";
            dr["desc"] = "未判";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "0";
            dr["desc"] = "不合格";
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr["code"] = "1";
            dr["desc"] = "合格";
            dt.Rows.Add(dr);

            oc.DataSource = dt;
            oc.DisplayMember = "desc";
            oc.ValueMember = "code";
            oc.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        /// <summary>
        /// 自定义四舍五入处理
        /// </summary>
        public static double MyRound( double value, int decimals )
        {
            // Negative and non-negative values take the same call: round to the given number of
            // decimals with halves going away from zero. For example, 0.5 to 0 places gives 1 and
            // -0.5 gives -1, where Math.Round's default half-to-even rule gives 0 for both. The
            // converters call it with 3 decimals on kg/1000, so 12345 kg becomes 12.345.
            if (value < 0)
                return Math.Round(value, decimals, MidpointRounding.AwayFromZero); 
            else 
                return Math.Round( value, decimals, MidpointRounding.AwayFromZero );
        }




        /// <summary>
        /// 板坯代码
        /// </summary>
        static public EIInfo GetSlabCode()
        {
            // Builds a new EIInfo on each call, so callers may change the result freely. Block 1
            // is named MMSM with two columns, code and desc, and rows and columns are both counted
            // from 1. Nine rows follow in alphabetical order of the single-letter code: A, B, C,
            // D, M, R, S, T, Y.
            EIInfo info = new EIInfo();

            // The block name and the column names must be set before the values below, which refer
            // to columns by their 1-based position: column 1 holds the code and column 2 the
            // description.
            info.SetBlkName(1, "MMSM");
            info.SetColName(1, "code");
            info.SetColName(2, "desc");

            //A
            info.SetColVal(1, 1, "A");
            info.SetColVal(1, 2, "T坯前第一块板坯");
            //B
            info.SetColVal(2, 1, "B");
            info.SetColVal(2, 2, @"连连铸或单炉浇注时最初浇注的板坯,有中间包交换时，RB点后一炉的第一块板坯");
            //C
            info.SetColVal(3, 1, "C");
            info.SetColVal(3, 2, "B坯后第一块板坯");
            //D
            info.SetColVal(4, 1, "D");
            info.SetColVal(4, 2, "B坯后第二块板坯");
            //M
            info.SetColVal(5, 1, "M");
            // The description of M defines it by exclusion, as any slab that is none of B, T, S or
            // R. Adding a new slab code may therefore also call for changing this text.
            info.SetColVal(5, 2, "每一炉中间部的板坯，即上述B、T、S、R以外者");
            //R
            info.SetColVal(6, 1, "R");
            info.SetColVal(6, 2, "连连铸前面浇注炉的最后一块板坯中“T”以外的板坯");
            //S
            info.SetColVal(7, 1, "S");
            info.SetColVal(7, 2, "连连铸后续浇注炉的最初一块板坯中“B”以外的板坯");
            //T
            info.SetColVal(8, 1, "T");
            info.SetColVal(8, 2, "连连铸或单炉浇注时最终浇注的板坯，有中间包交换时，RB点前一炉的最后一块板坯");
            //Y
            info.SetColVal(9, 1, "Y");
            info.SetColVal(9, 2, "双浇坯");

            return info;
        }
        private static bool CompareDate(string today, string writeDate)
        {
            // Both strings are parsed with Convert.ToDateTime under the current culture, so they
            // must be in a form that culture accepts; otherwise a FormatException is thrown. The
            // result is true only when today is strictly earlier than writeDate, and equal times
            // give false.
            DateTime dt1 = Convert.ToDateTime(today);
            DateTime dt2 = Convert.ToDateTime(writeDate);

            if (dt1 >= dt2)
                return false;
            else
                return true;
        } 
        /// <summary>
        /// 将输出转换为中文
        /// </summary>
        public static void ConvertToChar(ref EFGrid oc)
        {
            // Walks every column of the grid and matches its lower-cased name against the fixed
            // names below. Each match gets a fresh Hashtable as its DataMap, so a cell still holds
            // the raw code (for example "21") while the grid shows the bracketed text. Columns
            // with other names are left as they are. Calling this again just replaces the maps
            // with equal new ones.
            for (int fi = 0; fi < oc.Cols.Count; fi++)
            {
                string colName = oc.Cols[fi].Name.ToLower();

                Hashtable hs;

                // The branches are exclusive, so a column gets at most one map. The map is then
                // assigned through Cols with the literal name, not through the index fi.
                if (colName == "pract_coll_mode")
                {
                    hs = new Hashtable();
                    hs.Add("0", "[0]画面录入");
                    hs.Add("1", "[1]电文接收");
                    oc.Cols["pract_coll_mode"].DataMap = hs;
                }
                else if (colName == "slab_dest")
                {
                    hs = new Hashtable();
                    hs.Add("11", "[11]热轧");
                    hs.Add("20", "[20]外供");
                    oc.Cols["slab_dest"].DataMap = hs;
                }
                else if (colName == "mat_status")
                {
                    hs = new Hashtable();
                    hs.Add("20", "[20]材料等待");
                    hs.Add("21", "[21]管理封锁");
                    hs.Add("22", "[22]质量封锁");
                    hs.Add("23", "[23]可编计划状态");
                    hs.Add("24", "[24]已编计划状态");
                    hs.Add("29", "[29]材料无PO单");
                    oc.Cols["mat_status"].DataMap = hs;
                }
                else if (colName == "prod_shift_no")
                {
                    hs = new Hashtable();
                    hs.Add("1", "[1]白");
                    hs.Add("2", "[2]中");
                    hs.Add("3", "[3]晚");
                    oc.Cols["prod_shift_no"].DataMap = hs;
                }
                else if (colName == "prod_shift_group")
                {
                    hs = new Hashtable();
                    hs.Add("1", "[1]甲");
                    hs.Add("2", "[2]乙");
                    hs.Add("3", "[3]丙");
                    hs.Add("4", "[4]丁");
                    oc.Cols["prod_shift_group"].DataMap = hs;
                }
                else if (colName == "hold_shift_no")
                {
                    hs = new Hashtable();
                    hs.Add("1", "[1]白");
                    hs.Add("2", "[2]中");
                    hs.Add("3", "[3]晚");
                    oc.Cols["hold_shift_no"].DataMap = hs;
                }
                else if (colName == "rel_shift_no")
                {
                    hs = new Hashtable();
                    hs.Add("1", "[1]白");
                    hs.Add("2", "[2]中");
                    hs.Add("3", "[3]晚");
                    oc.Cols["rel_shift_no"].DataMap = hs;
                }
                else if (colName == "in_out_type")
                {
                    hs = new Hashtable();
                    hs.Add("1", "[1]入库");
                    hs.Add("2", "[2]出库");
                    oc.Cols["in_out_type"].DataMap = hs;
                }
                else if (colName == "slab_return_code")
                {
                    hs = new Hashtable();
                    hs.Add("H1", "[H1]热轧逆送");
                    oc.Cols["slab_return_code"].DataMap = hs;
                }
                else if (colName == "stock_no")
                {
                    // The keys are three-character area codes, and they must match the stored
                    // strings exactly, case included, since Hashtable lookups on strings are
                    // case-sensitive.
                    hs = new Hashtable();
                    hs.Add("H00", "[H00]热轧库区");
                    hs.Add("S00", "[S00]炼钢库区");
                    oc.Cols["stock_no"].DataMap = hs;
                }
                else if (colName == "stock_pl_no")
                {
                    // The location keys are five characters long and mix letters and digits. Only
                    // these three locations get text; other location values have no entry in the
                    // map.
                    hs = new Hashtable();
                    hs.Add("00000", "[00000]出库库位");
                    hs.Add("X0000", "[X0000]不明区");
                    hs.Add("B0101", "[B0101]辊道");
                    oc.Cols["stock_pl_no"].DataMap = hs;
                }
                else if (colName == "meszsp")
                {
                    // The key is a single space, matching the blank code that the MESZSP combo
                    // stores, so a stored space shows as the not-yet-judged text.
                    hs = new Hashtable();
                    hs.Add(" ", "[ ]未判");
                    hs.Add("0", "[0]不合格");
                    hs.Add("1", "[1]合格");
                    oc.Cols["meszsp"].DataMap = hs;
                }
                else if (colName == "complex_decide_code")
                {
                    // The keys mix digits and letters (0, 1, 4, A, G, M) and have no counterpart
                    // combo method in this class.
                    hs = new Hashtable();
                    hs.Add("0", "[0]未判");
                    hs.Add("1", "[1]合格品");
                    hs.Add("4", "[4]废品");
                    hs.Add("A", "[A]待人工处置");
                    hs.Add("G", "[G]改判");
                    hs.Add("M", "[M]返修");
                    oc.Cols["complex_decide_code"].DataMap = hs;
                }
                else if (colName == "defect_judge")
                {
                    // The keys are the same nine codes as the defect_judge combo, without its
                    // blank row. A cell holding a single space has no entry in this map.
                    hs = new Hashtable();
                    hs.Add("0", "[0]结果未输入");
                    hs.Add("1", "[1]合格");
                    hs.Add("2", "[2]长度异常");
                    hs.Add("3", "[3]报废");
                    hs.Add("4", "[4]断面异常");
                    hs.Add("6", "[6]要更生切断");
                    hs.Add("7", "[7]要更新清理");
                    hs.Add("8", "[8]要机清");
                    hs.Add("9", "[9]其它保留");
                    oc.Cols["defect_judge"].DataMap = hs;
                }
                else if (colName == "carry_div")
                {
                    // The keys and texts are those of the take_send_div combo, but they are
                    // attached to the grid column named carry_div.
                    hs = new Hashtable();
                    hs.Add("1", "[1]热装（HCR）");
                    hs.Add("2", "[2]直轧（HDR）");
                    hs.Add("3", "[3]直装（DHCR）");
                    hs.Add("4", "[4]热轧下线（CCR1）");
                    hs.Add("5", "[5]炼钢下线(CCR2)");
                    oc.Cols["carry_div"].DataMap = hs;
                }
                else if (colName == "hot_charge_flag")
                {
                    hs = new Hashtable();
                    hs.Add("0", "[0]冷装");
                    hs.Add("1", "[1]热装");
                    hs.Add("2", "[2]直接热装");
                    oc.Cols["hot_charge_flag"].DataMap = hs;
                }
                else if (colName == "hot_send_flag")
                {
                    hs = new Hashtable();
                    hs.Add("0", "[0]冷送");
                    hs.Add("1", "[1]热送");
                    hs.Add("2", "[2]必须热送");
                    oc.Cols["hot_send_flag"].DataMap = hs;
                }
            }
        }

    
        /// <summary>
        /// 字段单位从千克转化为吨
        /// </summary>
        public static void ConvertKGToTon(ref EIInfo inBlock, string FormName)
        {
            // Converts weights from kilograms to tons in place, but only for the columns listed
            // for the given form name. Each matching cell is read as an integer, divided by 1000
            // and rounded to three places with MyRound, then written back as a string. For
            // example, "12345" becomes "12.345" and "500" becomes "0.5".
            int row;

            // Upper-casing makes the form name case-insensitive, so "mmsm21a1" selects the same
            // case as "MMSM21A1".
            switch (FormName.ToUpper())
            {
                // Every case below uses the same loop: rows run from 1 to inBlock[0].row
                // inclusive, columns from 1 to inBlock[0].col inclusive, and each column name is
                // read with GetColName(1, col). Names are lower- or upper-cased before the
                // compare, so the match ignores case.
                case "MMSM21A1":
                case "MMSM21A2":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToLower() == "hm_weight")
            			    {
            				    // int.Parse accepts only whole-number text, so a cell holding
            				    // "12.5", an empty string or other non-numeric text throws a
            				    // FormatException. Cells converted before the throw stay in tons
            				    // while the rest stay in kilograms. Because field is a double, the
            				    // division keeps the fraction: 1234 / 1000 gives 1.234, not 1.
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "steel_weight")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "scrap_weight")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "ladle_tare_wt")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            		    }
            	    }
                    break;
                // For these two forms only steel_net_weight is converted; every other column in
                // the block is left untouched.
                case "MMSM22A1":
                case "MMSM22A2":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToLower() == "steel_net_weight")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            		    }
            	    }
                    break;
                // ladle_tare_wt appears in this case as in several others, so it is converted
                // whatever form in the list is passed.
                case "MMSM23A1":
                case "MMSM23A2":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToLower() == "begin_net_weight")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "end_net_weight")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "begin_slag_weight")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "ladle_tare_wt")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            		    }
            	    }
                    break;
                case "MMSM24A1":
                case "MMSM24A2":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToLower() == "in_steel_wt")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "out_steel_wt")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "ladle_tare_wt")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            		    }
            	    }
            	    break;
                // This case converts the most columns, eight of them. A weight column added to
                // these forms needs its own branch here and a matching one in ConvertTonToKG, or
                // it will stay in kilograms.
                case "MMSM31A1":
                case "MMSM31A2":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToLower() == "ladle_weight_dep")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "ladle_weight_arr")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "cast_steel_wt")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "td_remain_wt")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "open_td_steel_wt")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "close_td_steel_wt")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "ladle_tare_wt")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "ladle_cover_wt")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            		    }
            	    }
            	    break;
                case "MMSM33A1":
                case "MMSM33A2":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToLower() == "slab_wt_cut")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            		    }
            	    }
                    break;
                // Three form names share one set of seven slab weight columns. The names are
                // compared in upper case here, which matches in the same case-insensitive way as
                // the lower-case compares above.
                case "MMSM01A1":
                case "MMSM01B1":
                case "MMSM34A1":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToUpper() == "SLAB_WT_ORD")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "SLAB_WT")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "SLAB_WT_CAL")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "SLAB_RECUT_WT")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "OTHER_SCRAP_WT")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "HAND_CLEAR_WT")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "SLAB_WT_CUT")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            		    }
            	    }
                    break;
            	// mat_amount is the one converted column for these three forms. It is treated as a
            	// weight like the others: 2500 becomes 2.5.
            	case "MMSM21A3":
            	case "MMSM23A3":
            	case "MMSM24A3":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToLower() == "mat_amount")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            		    }
            	    }
            	    break;
            	case "MMSM18A1":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToUpper() == "IRON_WT")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "POT_WT")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            		    }
            	    }
            	    break;
            	case "MMSM15A1":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
                    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToUpper() == "MIXER_IN_WT")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "MIXER_WT")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "IRON_WT")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            		    }
                    }
            	    break;
            	case "MMSM14A1":
            	case "MMSM14A2":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToUpper() == "FIN_WEIGHT")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "INI_WEIGHT")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "CAO_WT")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            		    }
            	    }
            	    break;
            	case "MMSM11A1":
            	case "MMSM12A1":
            	case "MMSM12A2":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToUpper() == "IRON_WT")
            			    {
            				    field = int.Parse(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, ( MyRound(field/1000, 3) ).ToString() );
            			    }
            		    }
            	    }
            	    break;
                // These four forms appear only in this method, not in ConvertTonToKG, so their
                // SLAB_WT and SLAB_WT_CAL values are converted to tons with no way back through
                // this class.
                case "YMSM01":
                case "YMSM02":
                case "YMSM03":
                case "YMSM04":
                    row = 1;
                    for (; row <= inBlock[0].row; row++)
                    {
                        for (int col = 1; col <= inBlock[0].col; col++)
                        {
                            double field = 0;
                            if (inBlock.GetColName(1, col).ToUpper() == "SLAB_WT")
                            {
                                field = int.Parse(inBlock.GetColVal(row, col).ToString());
                                inBlock.SetColVal(row, col, (MyRound(field / 1000, 3)).ToString());
                            }
                            else if (inBlock.GetColName(1, col).ToUpper() == "SLAB_WT_CAL")
                            {
                                field = int.Parse(inBlock.GetColVal(row, col).ToString());
                                inBlock.SetColVal(row, col, (MyRound(field / 1000, 3)).ToString());
                            }
                        }
                    }
            	    break;
            	// An unknown form name shows a message box and leaves the block unchanged. No
            	// exception is raised, so the caller goes on with values still in kilograms.
            	default:
            		System.Windows.Forms.MessageBox.Show("单位转化为吨时异常，未定义的画面名!");
            		break;
            	}
        }
        /// <summary>
        /// 字段单位从吨转化为千克
        /// </summary>
        public static void ConvertTonToKG(ref EIInfo inBlock, string FormName)
        {
            // Reverses ConvertKGToTon for the listed forms: each matching cell is parsed as a
            // double, multiplied by 1000 and written back as a string. For example, "12.345"
            // becomes "12345". No rounding follows the multiplication, so the text written is
            // whatever the double product formats to.
            int row;

            // The form name is upper-cased, so its case does not matter. Any name not listed below
            // ends in the default branch with a message and no change to the block.
            switch (FormName.ToUpper())
            {
                case "MMSM21A1":
                case "MMSM21A2":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToLower() == "hm_weight")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "steel_weight")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "scrap_weight")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "ladle_tare_wt")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            		    }
            	    }
                    break;
                case "MMSM22A1":
                case "MMSM22A2":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToLower() == "steel_net_weight")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            		    }
            	    }
                    break;
                case "MMSM23A1":
                case "MMSM23A2":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToLower() == "begin_net_weight")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "end_net_weight")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "begin_slag_weight")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "ladle_tare_wt")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            		    }
            	    }
                    break;
                case "MMSM24A1":
                case "MMSM24A2":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToLower() == "in_steel_wt")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "out_steel_wt")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "ladle_tare_wt")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            		    }
            	    }
            	    break;
                // The eight columns here mirror the MMSM31A1/MMSM31A2 case of ConvertKGToTon; the
                // two lists must stay the same for a round trip to restore every column.
                case "MMSM31A1":
                case "MMSM31A2":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToLower() == "ladle_weight_dep")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "ladle_weight_arr")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "cast_steel_wt")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "td_remain_wt")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "open_td_steel_wt")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "close_td_steel_wt")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "ladle_tare_wt")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToLower() == "ladle_cover_wt")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            		    }
            	    }
            	    break;
                case "MMSM33A1":
                case "MMSM33A2":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToLower() == "slab_wt_cut")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            		    }
            	    }
                    break;
            	case "MMSM21A3":
            	case "MMSM23A3":
            	case "MMSM24A3":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToLower() == "mat_amount")
            			    {
            				    // Reading the cell into a local first has the same effect as the
            				    // inline form used in the other cases.
            				    string ss = inBlock.GetColVal(row, col).ToString();
            				    field = System.Convert.ToDouble(ss);
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            		    }
            	    }
            	    break;
                // Mirrors the seven slab weight columns of the matching ConvertKGToTon case, so a
                // block converted to tons for these forms comes back to kilograms here.
                case "MMSM01A1":
                case "MMSM01B1":
                case "MMSM34A1":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToUpper() == "SLAB_WT_ORD")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "SLAB_WT")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "SLAB_WT_CAL")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "SLAB_RECUT_WT")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "OTHER_SCRAP_WT")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "HAND_CLEAR_WT")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "SLAB_WT_CUT")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            		    }
            	    }
                    break;
                case "MMSM18A1":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToUpper() == "IRON_WT")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "POT_WT")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            		    }
            	    }
            	    break;
                case "MMSM15A1":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToUpper() == "MIXER_IN_WT")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "MIXER_WT")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "IRON_WT")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            		    }
            	    }
            	    break;
                case "MMSM14A1":
                case "MMSM14A2":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToUpper() == "FIN_WEIGHT")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "INI_WEIGHT")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            			    else if (inBlock.GetColName(1,col).ToUpper() == "CAO_WT")
            			    {
            				    field = System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            		    }
            	    }
            	    break;
                case "MMSM11A1":
                case "MMSM12A1":
                case "MMSM12A2":
                    row = 1;
            	    for (; row <= inBlock[0].row; row++)
            	    {
            		    for (int col = 1; col <= inBlock[0].col; col++)
            		    {
            			    double field = 0;
            			    if (inBlock.GetColName(1,col).ToUpper() == "IRON_WT")
            			    {
            				    field =  System.Convert.ToDouble(inBlock.GetColVal(row, col).ToString());
            				    inBlock.SetColVal( row, col, (field*1000).ToString() );
            			    }
            		    }
            	    }
            	    break;
            	// Forms handled only in the other direction, such as YMSM01 to YMSM04, also arrive
            	// here and only show the message.
            	default:
            		System.Windows.Forms.MessageBox.Show("单位转化为KG时异常，未定义的画面名!");
            		break;
            }
        }
        /// <summary>
        /// 将DataSet字段单位从KG转化为吨
        /// </summary>
        public static void ConvertKGToTon(ref DataSet ds, string FormName)
        {
            // Handles only the form MMSMR3 and walks every table, row and column of the DataSet.
            // Each of the four weight columns (MON_WEIGHT, SEASON_WEIGHT, YEAR_WEIGHT,
            // LASTYEAR_WEIGHT) is divided by 1000 with no rounding, so 1500 becomes 1.5 and 1234
            // becomes 1.234. The value is stored as a double, not as a string.
            int i;

            switch (FormName.ToUpper())
            {
                case "MMSMR3":
                    i = 0;
            	    for (; i < ds.Tables.Count; i++)
            	    {
            		    for (int j = 0; j < ds.Tables[i].Rows.Count; j++)
            		    {
            			    for (int k = 0; k < ds.Tables[i].Columns.Count; k++)
            			    {
            				    double field = 0;
            				    // For a plain column, DataColumn.ToString returns its name, which
            				    // is then upper-cased so the match ignores case.
            				    if (ds.Tables[i].Columns[k].ToString().ToUpper() == "MON_WEIGHT")
            				    {
            					    field = System.Convert.ToDouble(ds.Tables[i].Rows[j][k].ToString());
            					    ds.Tables[i].Rows[j][k] = field/1000;
            				    }
            				    else if (ds.Tables[i].Columns[k].ToString().ToUpper() == "SEASON_WEIGHT")
            				    {
            					    field = System.Convert.ToDouble(ds.Tables[i].Rows[j][k].ToString());
            					    ds.Tables[i].Rows[j][k] = field/1000;
            				    }
            				    else if (ds.Tables[i].Columns[k].ToString().ToUpper() == "YEAR_WEIGHT")
            				    {
            					    field = System.Convert.ToDouble(ds.Tables[i].Rows[j][k].ToString());
            					    ds.Tables[i].Rows[j][k] = field/1000;
            				    }
            				    else if (ds.Tables[i].Columns[k].ToString().ToUpper() == "LASTYEAR_WEIGHT")
            				    {
            					    field = System.Convert.ToDouble(ds.Tables[i].Rows[j][k].ToString());
            					    ds.Tables[i].Rows[j][k] = field/1000;
            				    }

            				    // AcceptChanges runs after every column of every row, whether or
            				    // not that column was converted. It commits the whole DataSet each
            				    // time, so when the loop ends the converted rows read as unchanged
            				    // and no longer report pending edits.
            				    ds.AcceptChanges();
            			    }
            		    }
            	    }
            	    break;
                // Any form name other than MMSMR3 shows the message and leaves the DataSet
                // unchanged.
                default:
            		System.Windows.Forms.MessageBox.Show("单位转化为吨时异常，未定义的画面名!");
            		break;
            }
        }

        /// <summary>
        /// 修改特定列的颜色
        /// </summary>
        public static void ChangeColor(ref EFGrid efGrid1,Color color)
        {
            // Sets the text color of the whole column named slab_wt_cal, matched after trimming
            // and lower-casing. It applies the same color to every column with that name and does
            // nothing if there is none.
            for (int i = 0; i < efGrid1.Cols.Count; i++)
            {
                if (efGrid1.Cols[i].Name.ToLower().Trim() == "slab_wt_cal")
                {
                    efGrid1.Cols[i].Style.ForeColor = color;
                }
            }
        }

        /// <summary>
        /// 修改特定单元格的前景色
        /// </summary>
        public static void ChangeColor(ref EFGrid efGrid1,int icols,Color color)
        {
            // Rows run from 1 to EFUserRows inclusive. For each row the cell in column icols is
            // colored once the row's slab_cut_time is at least one hour old, measured against the
            // current clock.
            for (int i = 1; i <= efGrid1.EFUserRows; i++)
            {
                string sDateTimeNow;
                string tDateTimeNow;
                string sTime;

                // The current time is read again for each row, so rows checked later in a long
                // loop compare against a slightly later moment.
                DateTime thisDateTime = DateTime.Now;
                sDateTimeNow = thisDateTime.ToString();

                // The cut time is expected as a compact string of at least twelve digits, in year,
                // month, day, hour and minute order, for example ending in "1030" for 10:30. A
                // shorter string makes Substring throw an ArgumentOutOfRangeException.
                tDateTimeNow = efGrid1[i, "slab_cut_time"].ToString();

                // Rebuilds the compact value into "yyyy-MM-dd HH:mm" form so Convert.ToDateTime
                // can parse it. Any seconds in the source string are dropped.
                sTime = tDateTimeNow.Substring(0, 4) + "-" + tDateTimeNow.Substring(4, 2) + "-" + tDateTimeNow.Substring(6, 2) + " " +
                        tDateTimeNow.Substring(8, 2) + ":" + tDateTimeNow.Substring(10, 2);

                thisDateTime = Convert.ToDateTime(sTime);
                // One hour is added to form the threshold: a cut at 10:30 gives 11:30.
                thisDateTime = thisDateTime.AddHours(1);

                // The threshold goes back to text in the current culture's format because
                // CompareDate takes strings and parses them again under the same culture.
                sTime = thisDateTime.ToString();

                // CompareDate is true only while now is earlier than the threshold, so its
                // negation colors the cell when now is at or after the threshold. With a 10:30
                // cut, the cell stays as it is at 11:29 and is colored from 11:30 on. A cell
                // colored earlier is not reset when the condition is false.
                if (!CompareDate(sDateTimeNow, sTime))
                {
                    // Only the single cell at row i, column icols gets the color, through StyleNew
                    // on that cell range; the column's shared style is left alone.
                    efGrid1.GetCellRange(i, icols).StyleNew.ForeColor = color;
                }
            }


        }



    }

}
