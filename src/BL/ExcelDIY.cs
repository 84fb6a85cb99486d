/*
 * Builds a two-sheet XLS daily report with GemBox.Spreadsheet and then opens it. CreatDayReport
 * first draws the fixed layout of both sheets: labels, merged ranges, borders, column widths and
 * row heights. It then turns the EIInfo input into a DataSet. FillDataToExcel writes the numbers
 * and formulas into the first sheet, and FillSGSignDataToExcel writes the per-steel-grade table
 * into the second. Every value lands at a hard-coded cell address, so the layout and the two fill
 * methods must agree row for row and column for column. The workbook is saved under a fixed
 * relative name and handed to TryToDisplayGeneratedFile.
 */
namespace BL
{
    using EI;
    using GemBox.Spreadsheet;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Stateless holder for static methods; every style, worksheet and DataSet lives in local
    /// variables of CreatDayReport and is passed down by argument.
    /// </summary>
    public class ExcelDIY
    {
        /// <summary>
        /// Opens a saved report by passing its path to Process.Start. Any exception from the start
        /// attempt shows the same "file with this name is already open" message box instead of
        /// propagating, so the caller never sees the real cause.
        /// </summary>
        public static void TryToDisplayGeneratedFile(string fileName)
        {
            try
            {
                // The path is used exactly as given; for CreatDayReport it is a bare file name, so
                // it resolves against the process's current working directory.
                System.Diagnostics.Process.Start(fileName);
            }
            catch (Exception)
            {
                MessageBox.Show("同名文件已经打开，请关闭后再生成！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// 生成210转炉厂日报
        /// </summary>
        /// <param name="inBlock"></param>
        /// <param name="RptDate"></param>
        public static void CreatDayReport(EIInfo inBlock, string RptDate)
        {
            //日报头标题数据样式
            CellStyle mStyle1 = new CellStyle();
            mStyle1.WrapText = true;                                                        //单元格文字自动换行
            mStyle1.HorizontalAlignment = GemBox.Spreadsheet.HorizontalAlignmentStyle.Center;   //设置文字水平居中对齐
            mStyle1.VerticalAlignment = GemBox.Spreadsheet.VerticalAlignmentStyle.Center;      //设置文字竖直居中对齐
            // Weight 700 is bold and 400 is normal. GemBox font sizes are in twentieths of a
            // point, so 450 gives a 22.5-point title and the 200 used by every other style gives
            // 10 points.
            mStyle1.Font.Weight = 700;
            mStyle1.Font.Size = 450;
            //带边框的数字和文本样式
            CellStyle mStyle2 = new CellStyle();
            mStyle2.WrapText = true;                                                        //单元格文字自动换行
            mStyle2.HorizontalAlignment = GemBox.Spreadsheet.HorizontalAlignmentStyle.Left;    //设置文字水平居左对齐
            mStyle2.VerticalAlignment = GemBox.Spreadsheet.VerticalAlignmentStyle.Center;      //设置文字竖直居中对齐
            mStyle2.Font.Weight = 400;
            mStyle2.Font.Size = 200;
            // Of the eight styles, mStyle2, 4, 5, 6 and 7 carry a thin black outside border.
            // mStyle1, 3 and 8 have none, so the big title, the date line and the left label in
            // the second row stay unframed.
            mStyle2.Borders.SetBorders(MultipleBorders.Outside, System.Drawing.Color.Black, LineStyle.Thin);
            //日报头一般数字和文本及标题文字样式
            CellStyle mStyle3 = new CellStyle();
            mStyle3.WrapText = true;                                                        //单元格文字自动换行
            mStyle3.HorizontalAlignment = GemBox.Spreadsheet.HorizontalAlignmentStyle.Center;   //设置文字水平居中对齐
            mStyle3.VerticalAlignment = GemBox.Spreadsheet.VerticalAlignmentStyle.Center;      //设置文字竖直居中对齐
            mStyle3.Font.Weight = 700;
            mStyle3.Font.Size = 200;
            //日报头22个表名标题样式
            CellStyle mStyle4 = new CellStyle();
            mStyle4.WrapText = true;                                                        //单元格文字自动换行
            mStyle4.HorizontalAlignment = GemBox.Spreadsheet.HorizontalAlignmentStyle.Center;   //设置文字水平居中对齐
            mStyle4.VerticalAlignment = GemBox.Spreadsheet.VerticalAlignmentStyle.Center;      //设置文字竖直居中对齐
            mStyle4.Font.Weight = 700;
            mStyle4.Font.Size = 200;
            mStyle4.Borders.SetBorders(MultipleBorders.Outside, System.Drawing.Color.Black, LineStyle.Thin);
            //带边框的数据格子样式
            CellStyle mStyle5 = new CellStyle();
            mStyle5.WrapText = true;                                                        //单元格文字自动换行
            // This right-aligned, bordered, normal-weight style is what the empty value cells
            // receive, so the numbers FillDataToExcel writes later line up on the right.
            mStyle5.HorizontalAlignment = GemBox.Spreadsheet.HorizontalAlignmentStyle.Right;   //设置文字水平居右对齐
            mStyle5.VerticalAlignment = GemBox.Spreadsheet.VerticalAlignmentStyle.Center;      //设置文字竖直居中对齐
            mStyle5.Font.Weight = 400;
            mStyle5.Font.Size = 200;
            mStyle5.Borders.SetBorders(MultipleBorders.Outside, System.Drawing.Color.Black, LineStyle.Thin);
            //中间标题样式
            CellStyle mStyle6 = new CellStyle();
            mStyle6.WrapText = true;                                                        //单元格文字自动换行
            mStyle6.HorizontalAlignment = GemBox.Spreadsheet.HorizontalAlignmentStyle.Center;   //设置文字水平居中对齐
            mStyle6.VerticalAlignment = GemBox.Spreadsheet.VerticalAlignmentStyle.Center;      //设置文字竖直居中对齐
            mStyle6.Font.Weight = 400;
            mStyle6.Font.Size = 200;
            mStyle6.Borders.SetBorders(MultipleBorders.Outside, System.Drawing.Color.Black, LineStyle.Thin);
            //单位样式
            CellStyle mStyle7 = new CellStyle();
            mStyle7.WrapText = true;                                                        //单元格文字自动换行
            // Right alignment here pushes unit text such as "t", "天" or "%" against the right edge
            // of its cell, next to the number cell on its left.
            mStyle7.HorizontalAlignment = GemBox.Spreadsheet.HorizontalAlignmentStyle.Right;   //设置文字水平居右对齐
            mStyle7.VerticalAlignment = GemBox.Spreadsheet.VerticalAlignmentStyle.Center;      //设置文字竖直居中对齐
            mStyle7.Font.Weight = 400;
            mStyle7.Font.Size = 200;
            mStyle7.Borders.SetBorders(MultipleBorders.Outside, System.Drawing.Color.Black, LineStyle.Thin);
            //表头炉号及单位样式
            CellStyle mStyle8 = new CellStyle();
            // Bold and left-aligned with no border; it is used only for the plain label at the
            // start of row 2 on both sheets.
            mStyle8.WrapText = true;
            mStyle8.HorizontalAlignment = GemBox.Spreadsheet.HorizontalAlignmentStyle.Left;
            mStyle8.VerticalAlignment = GemBox.Spreadsheet.VerticalAlignmentStyle.Center;
            mStyle8.Font.Weight = 700;
            mStyle8.Font.Size = 200;

            //日报数据
            ExcelFile ef = new ExcelFile();
            ExcelWorksheet ws1 = ef.Worksheets.Add("日报");
            //各种钢种产量
            ExcelWorksheet ws2 = ef.Worksheets.Add("各种钢种产量");
            // Column widths are in 1/256 of a character width: 1024 is 4 characters, 2304 is 9,
            // and the 2160 in the loop below is about 8.4 characters.
            ws1.Columns[0].Width = 1024;//设置第一列宽度
            ws1.Columns[1].Width = 2304;//设置第二列宽度
            // Covers zero-based column indices 2 through 33 inclusive; the layout itself reaches
            // index 32, which is column AG.
            for (int iLoop = 2; iLoop <= 33; iLoop++)
            {                    //设置每列的宽度
                ws1.Columns[iLoop].Width = 2160;
            }
            // Row heights are in twips (1/20 point), so 360 is 18 points. Zero-based rows 2..41
            // are sheet rows 3 to 42, the whole grid below the title and date lines.
            for (int iReLoop = 2; iReLoop < 42; iReLoop++)
            {                //设置行高
                ws1.Rows[iReLoop].Height = 360;
            }

            // Two addressing schemes mix throughout. Cells["..."] takes one-based A1 notation,
            // while GetSubrangeAbsolute takes zero-based (firstRow, firstColumn, lastRow,
            // lastColumn). For example, "A3" is the same cell as (2, 0), and
            // GetSubrangeAbsolute(2, 0, 5, 0) is A3:A6.
            ws1.Cells["A1"].Value = "210转炉厂生产日报表";
            // Merges A1 through AG1 (indices 0..32), so the title is centred across the full width
            // of the grid.
            ws1.Cells.GetSubrangeAbsolute(0, 0, 0, 32).Merged = true;                       //合并第一行的单元格
            ws1.Cells.GetSubrangeAbsolute(0, 0, 0, 32).Style = mStyle1;
            // 768 twips is 38.4 points, tall enough for the 22.5-point title font.
            ws1.Rows[0].Height = 768;                      //设置第一行高度

            // Row 2 carries this label on the left (A2:E2) and the report date on the right
            // (J2:AA2, set further down).
            ws1.Cells["A2"].Value = "冶炼炉号:";
            ws1.Cells.GetSubrangeAbsolute(1, 0, 1, 4).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(1, 0, 1, 4).Style = mStyle8;
            // The four vertical labels in column A split the grid into bands: rows 3-6
            // plan/progress header, 7-18 hot-metal/desulfurization/converter, 19-30
            // refining/quality, and 31-42 continuous casting.
            ws1.Cells["A3"].Value = "生   产   计   划";
            ws1.Cells.GetSubrangeAbsolute(2, 0, 5, 0).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(2, 0, 5, 0).Style = mStyle4;
            ws1.Cells["A7"].Value = "混铁炉";
            ws1.Cells.GetSubrangeAbsolute(6, 0, 17, 0).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 0, 17, 0).Style = mStyle4;
            ws1.Cells["A19"].Value = "精   炼";
            ws1.Cells.GetSubrangeAbsolute(18, 0, 29, 0).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(18, 0, 29, 0).Style = mStyle4;
            ws1.Cells["A31"].Value = "连   铸";
            ws1.Cells.GetSubrangeAbsolute(30, 0, 41, 0).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(30, 0, 41, 0).Style = mStyle4;

            // The four plan labels each span B:C. Their values go into the merged D:E cells of the
            // same rows (D3..D6), which FillDataToExcel takes from the HEAD table.
            ws1.Cells["B3"].Value = "月计划产量:";
            ws1.Cells.GetSubrangeAbsolute(2, 1, 2, 2).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(2, 1, 2, 2).Style = mStyle2;
            ws1.Cells["B4"].Value = "日计划产量:";
            ws1.Cells.GetSubrangeAbsolute(3, 1, 3, 2).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(3, 1, 3, 2).Style = mStyle2;
            ws1.Cells["B5"].Value = "横班月计划产量:";
            ws1.Cells.GetSubrangeAbsolute(4, 1, 4, 2).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(4, 1, 4, 2).Style = mStyle2;
            ws1.Cells["B6"].Value = "横班日计划产量:";
            ws1.Cells.GetSubrangeAbsolute(5, 1, 5, 2).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(5, 1, 5, 2).Style = mStyle2;
            // B7:B8 is an empty merged header cell above the shift labels.
            ws1.Cells.GetSubrangeAbsolute(6, 1, 7, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 1, 7, 1).Style = mStyle6;

            // Each band repeats one row pattern: four shift rows (甲乙丙丁) for the day, a
            // day-subtotal row, four shift rows for the month, and a month-subtotal row. Here that
            // is rows 9-12, 13, 14-17 and 18. FillDataToExcel maps those rows to data-table rows
            // 0-3 and 4-7, so moving a label row also means changing that arithmetic.
            ws1.Cells["B9"].Value = "甲";
            ws1.Cells.GetSubrangeAbsolute(8, 1, 8, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(8, 1, 8, 1).Style = mStyle6;
            ws1.Cells["B10"].Value = "乙";
            ws1.Cells.GetSubrangeAbsolute(9, 1, 9, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(9, 1, 9, 1).Style = mStyle6;
            ws1.Cells["B11"].Value = "丙";
            ws1.Cells.GetSubrangeAbsolute(10, 1, 10, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(10, 1, 10, 1).Style = mStyle6;
            ws1.Cells["B12"].Value = "丁";
            ws1.Cells.GetSubrangeAbsolute(11, 1, 11, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(11, 1, 11, 1).Style = mStyle6;
            ws1.Cells["B13"].Value = "本日小计";
            ws1.Cells.GetSubrangeAbsolute(12, 1, 12, 2).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(12, 1, 12, 2).Style = mStyle2;
            ws1.Cells["B14"].Value = "甲";
            ws1.Cells.GetSubrangeAbsolute(13, 1, 13, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(13, 1, 13, 1).Style = mStyle6;
            ws1.Cells["B15"].Value = "乙";
            ws1.Cells.GetSubrangeAbsolute(14, 1, 14, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(14, 1, 14, 1).Style = mStyle6;
            ws1.Cells["B16"].Value = "丙";
            ws1.Cells.GetSubrangeAbsolute(15, 1, 15, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(15, 1, 15, 1).Style = mStyle6;
            ws1.Cells["B17"].Value = "丁";
            ws1.Cells.GetSubrangeAbsolute(16, 1, 16, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(16, 1, 16, 1).Style = mStyle6;
            ws1.Cells["B18"].Value = "本月小计";
            ws1.Cells.GetSubrangeAbsolute(17, 1, 17, 2).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(17, 1, 17, 2).Style = mStyle2;
            // B19:B20 and C19:C20 are empty two-row header cells for the refining band, matching
            // the two-line headers of the other columns in rows 19-20.
            ws1.Cells.GetSubrangeAbsolute(18, 1, 19, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(18, 1, 19, 1).Style = mStyle6;
            ws1.Cells.GetSubrangeAbsolute(18, 2, 19, 2).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(18, 2, 19, 2).Style = mStyle6;
            ws1.Cells["B21"].Value = "甲";
            ws1.Cells.GetSubrangeAbsolute(20, 1, 20, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(20, 1, 20, 1).Style = mStyle6;
            ws1.Cells["B22"].Value = "乙";
            ws1.Cells.GetSubrangeAbsolute(21, 1, 21, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(21, 1, 21, 1).Style = mStyle6;
            ws1.Cells["B23"].Value = "丙";
            ws1.Cells.GetSubrangeAbsolute(22, 1, 22, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(22, 1, 22, 1).Style = mStyle6;
            ws1.Cells["B24"].Value = "丁";
            ws1.Cells.GetSubrangeAbsolute(23, 1, 23, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(23, 1, 23, 1).Style = mStyle6;
            ws1.Cells["B25"].Value = "本日小计";
            ws1.Cells.GetSubrangeAbsolute(24, 1, 24, 2).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(24, 1, 24, 2).Style = mStyle2;
            ws1.Cells["B26"].Value = "甲";
            ws1.Cells.GetSubrangeAbsolute(25, 1, 25, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(25, 1, 25, 1).Style = mStyle6;
            ws1.Cells["B27"].Value = "乙";
            ws1.Cells.GetSubrangeAbsolute(26, 1, 26, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(26, 1, 26, 1).Style = mStyle6;
            ws1.Cells["B28"].Value = "丙";
            ws1.Cells.GetSubrangeAbsolute(27, 1, 27, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(27, 1, 27, 1).Style = mStyle6;
            ws1.Cells["B29"].Value = "丁";
            ws1.Cells.GetSubrangeAbsolute(28, 1, 28, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(28, 1, 28, 1).Style = mStyle6;
            ws1.Cells["B30"].Value = "本月小计";
            ws1.Cells.GetSubrangeAbsolute(29, 1, 29, 2).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(29, 1, 29, 2).Style = mStyle2;
            // B31:B32 is the empty two-row header cell for the casting band.
            ws1.Cells.GetSubrangeAbsolute(30, 1, 31, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(30, 1, 31, 1).Style = mStyle6;
            ws1.Cells["B33"].Value = "甲";
            ws1.Cells.GetSubrangeAbsolute(32, 1, 32, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(32, 1, 32, 1).Style = mStyle6;
            ws1.Cells["B34"].Value = "乙";
            ws1.Cells.GetSubrangeAbsolute(33, 1, 33, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(33, 1, 33, 1).Style = mStyle6;
            ws1.Cells["B35"].Value = "丙";
            ws1.Cells.GetSubrangeAbsolute(34, 1, 34, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(34, 1, 34, 1).Style = mStyle6;
            ws1.Cells["B36"].Value = "丁";
            ws1.Cells.GetSubrangeAbsolute(35, 1, 35, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(35, 1, 35, 1).Style = mStyle6;
            // In the casting band the subtotal labels in B37 and B42 cover column B only, because
            // column C holds casting counts on those rows (C37 and C42 get SUM formulas).
            ws1.Cells["B37"].Value = "本日小计";
            ws1.Cells.GetSubrangeAbsolute(36, 1, 36, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(36, 1, 36, 1).Style = mStyle6;
            ws1.Cells["B38"].Value = "甲";
            ws1.Cells.GetSubrangeAbsolute(37, 1, 37, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(37, 1, 37, 1).Style = mStyle6;
            ws1.Cells["B39"].Value = "乙";
            ws1.Cells.GetSubrangeAbsolute(38, 1, 38, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(38, 1, 38, 1).Style = mStyle6;
            ws1.Cells["B40"].Value = "丙";
            ws1.Cells.GetSubrangeAbsolute(39, 1, 39, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(39, 1, 39, 1).Style = mStyle6;
            ws1.Cells["B41"].Value = "丁";
            ws1.Cells.GetSubrangeAbsolute(40, 1, 40, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(40, 1, 40, 1).Style = mStyle6;
            ws1.Cells["B42"].Value = "本月小计";
            ws1.Cells.GetSubrangeAbsolute(41, 1, 41, 1).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(41, 1, 41, 1).Style = mStyle6;
            // C7:C8 is the empty header above the 本日/本月 labels in column C.
            ws1.Cells.GetSubrangeAbsolute(6, 2, 7, 2).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 2, 7, 2).Style = mStyle6;
            // iLoop is the one-based sheet row used in the A1 address, and iReLoop is the same row
            // zero-based for GetSubrangeAbsolute. For example, iLoop 9 writes C9 and styles row
            // index 8.
            for (int iLoop = 9; iLoop < 13; iLoop++)
            {
                int iReLoop = iLoop - 1;
                ws1.Cells["C" + iLoop].Value = "本日";
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 2, iReLoop, 2).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 2, iReLoop, 2).Style = mStyle6;
            }
            // Same pattern for the monthly shift rows 14-17, skipping the day-subtotal row 13,
            // which is merged across B:C.
            for (int iLoop = 14; iLoop < 18; iLoop++)
            {
                int iReLoop = iLoop - 1;
                ws1.Cells["C" + iLoop].Value = "本月";
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 2, iReLoop, 2).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 2, iReLoop, 2).Style = mStyle6;
            }
            for (int iLoop = 21; iLoop < 25; iLoop++)
            {
                int iReLoop = iLoop - 1;
                ws1.Cells["C" + iLoop].Value = "本日";
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 2, iReLoop, 2).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 2, iReLoop, 2).Style = mStyle6;
            }
            for (int iLoop = 26; iLoop < 30; iLoop++)
            {
                int iReLoop = iLoop - 1;
                ws1.Cells["C" + iLoop].Value = "本月";
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 2, iReLoop, 2).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 2, iReLoop, 2).Style = mStyle6;
            }
            // The casting header pairs a title spanning three columns in row 31 with a "1#机 / 2#机
            // / 合计" line in row 32. FillDataToExcel follows that triple: for example, C holds
            // machine 1, D machine 2, and E = SUM(C:D).
            ws1.Cells["C31"].Value = "开浇次数";
            ws1.Cells.GetSubrangeAbsolute(30, 2, 30, 4).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(30, 2, 30, 4).Style = mStyle6;
            ws1.Cells["C32"].Value = "1#机";
            ws1.Cells.GetSubrangeAbsolute(31, 2, 31, 2).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(31, 2, 31, 2).Style = mStyle6;
            // D9:E18 are merged value cells. Of these, only D13 and D18 receive values, the
            // previous and current hot-metal stock.
            for (int i = 8; i < 18; i++)
            {
                ws1.Cells.GetSubrangeAbsolute(i, 3, i, 4).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(i, 3, i, 4).Style = mStyle5;
            }
            ws1.Cells["D7"].Value = "铁水昨日库存量";
            ws1.Cells.GetSubrangeAbsolute(6, 3, 7, 4).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 3, 7, 4).Style = mStyle6;
            // D3:E6 receive the four plan figures from the HEAD table.
            for (int i = 2; i < 6; i++)
            {
                ws1.Cells.GetSubrangeAbsolute(i, 3, i, 4).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(i, 3, i, 4).Style = mStyle5;
            }
            // D19:I19 spans the refining-count header. Row 20 below it names LF (D), RH (E), LF+RH
            // (F:G) and 合计 (H:I), which are the columns FillDataToExcel writes for each shift row.
            ws1.Cells["D19"].Value = "冶炼炉数";
            ws1.Cells.GetSubrangeAbsolute(18, 3, 18, 8).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(18, 3, 18, 8).Style = mStyle6;
            ws1.Cells["D20"].Value = "LF";
            ws1.Cells.GetSubrangeAbsolute(19, 3, 19, 3).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(19, 3, 19, 3).Style = mStyle6;
            // Refining counts for LF are single cells D21..D30; the RH cells in column E are
            // styled the same way below.
            for (int i = 20; i < 30; i++)
            {
                ws1.Cells.GetSubrangeAbsolute(i, 3, i, 3).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(i, 3, i, 3).Style = mStyle5;
            }
            ws1.Cells["D32"].Value = "2#机";
            ws1.Cells.GetSubrangeAbsolute(31, 3, 31, 3).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(31, 3, 31, 3).Style = mStyle6;

            ws1.Cells["E20"].Value = "RH";
            ws1.Cells.GetSubrangeAbsolute(19, 4, 19, 4).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(19, 4, 19, 4).Style = mStyle6;
            for (int i = 20; i < 30; i++)
            {
                ws1.Cells.GetSubrangeAbsolute(i, 4, i, 4).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(i, 4, i, 4).Style = mStyle5;
            }
            ws1.Cells["E32"].Value = "合计";
            ws1.Cells.GetSubrangeAbsolute(31, 4, 31, 4).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(31, 4, 31, 4).Style = mStyle6;

            // i is zero-based here, so i + 1 builds the A1 row: i = 2 writes "t" into F3.
            for (int i = 2; i < 6; i++)
            {
                ws1.Cells["F" + (i + 1).ToString()].Value = "t";
                ws1.Cells.GetSubrangeAbsolute(i, 5, i, 5).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(i, 5, i, 5).Style = mStyle7;
            }
            ws1.Cells["F7"].Value = "铁水收入量";
            // F7:G8 heads the hot-metal received column. Its values sit in the merged F:G cells of
            // rows 9-18, written into F.
            ws1.Cells.GetSubrangeAbsolute(6, 5, 7, 6).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 5, 7, 6).Style = mStyle6;
            for (int i = 8; i < 18; i++)
            {
                ws1.Cells.GetSubrangeAbsolute(i, 5, i, 6).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(i, 5, i, 6).Style = mStyle5;
            }
            ws1.Cells["F20"].Value = "LF+RH双联";
            ws1.Cells.GetSubrangeAbsolute(19, 5, 19, 6).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(19, 5, 19, 6).Style = mStyle6;
            for (int i = 20; i < 30; i++)
            {
                ws1.Cells.GetSubrangeAbsolute(i, 5, i, 6).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(i, 5, i, 6).Style = mStyle5;
            }
            // F31:H31 heads the tapped-heats triple: F machine 1, G machine 2, H 合计.
            ws1.Cells["F31"].Value = "拉钢炉数";
            ws1.Cells.GetSubrangeAbsolute(30, 5, 30, 7).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(30, 5, 30, 7).Style = mStyle6;
            ws1.Cells["F32"].Value = "1#机";
            ws1.Cells.GetSubrangeAbsolute(31, 5, 31, 5).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(31, 5, 31, 5).Style = mStyle6;

            ws1.Cells["G3"].Value = "实   际   进   度";
            ws1.Cells.GetSubrangeAbsolute(2, 6, 5, 6).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(2, 6, 5, 6).Style = mStyle4;
            ws1.Cells["G32"].Value = "2#机";
            ws1.Cells.GetSubrangeAbsolute(31, 6, 31, 6).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(31, 6, 31, 6).Style = mStyle6;

            ws1.Cells["H3"].Value = "本月产钢：";
            ws1.Cells.GetSubrangeAbsolute(2, 7, 2, 8).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(2, 7, 2, 8).Style = mStyle2;
            ws1.Cells["H4"].Value = "平均日产：";
            ws1.Cells.GetSubrangeAbsolute(3, 7, 3, 8).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(3, 7, 3, 8).Style = mStyle2;
            ws1.Cells["H5"].Value = "实际入库：";
            ws1.Cells.GetSubrangeAbsolute(4, 7, 4, 8).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(4, 7, 4, 8).Style = mStyle2;
            ws1.Cells["H6"].Value = "钢产盈亏：";
            ws1.Cells.GetSubrangeAbsolute(5, 7, 5, 8).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(5, 7, 5, 8).Style = mStyle2;
            // H7:I8 heads hot-metal sent out. H9..H12 and H14..H17 get values from S1, and H13/H18
            // get SUM formulas.
            ws1.Cells["H7"].Value = "铁水出站量";
            ws1.Cells.GetSubrangeAbsolute(6, 7, 7, 8).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 7, 7, 8).Style = mStyle6;
            for (int i = 8; i < 18; i++)
            {
                ws1.Cells.GetSubrangeAbsolute(i, 7, i, 8).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(i, 7, i, 8).Style = mStyle5;
            }
            ws1.Cells["H20"].Value = "合计";
            ws1.Cells.GetSubrangeAbsolute(19, 7, 19, 8).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(19, 7, 19, 8).Style = mStyle6;
            for (int i = 20; i < 30; i++)
            {
                ws1.Cells.GetSubrangeAbsolute(i, 7, i, 8).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(i, 7, i, 8).Style = mStyle5;
            }
            ws1.Cells["H32"].Value = "合计";
            ws1.Cells.GetSubrangeAbsolute(31, 7, 31, 7).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(31, 7, 31, 7).Style = mStyle6;

            // I31:K31 heads the single-ladle-heats triple (I, J, K).
            ws1.Cells["I31"].Value = "单包拉钢炉数";
            ws1.Cells.GetSubrangeAbsolute(30, 8, 30, 10).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(30, 8, 30, 10).Style = mStyle6;
            ws1.Cells["I32"].Value = "1#机";
            ws1.Cells.GetSubrangeAbsolute(31, 8, 31, 8).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(31, 8, 31, 8).Style = mStyle6;

            // The date text is written exactly as received, with no parsing, and centred across
            // J2:AA2.
            ws1.Cells["J2"].Value = RptDate;
            ws1.Cells.GetSubrangeAbsolute(1, 9, 1, 26).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(1, 9, 1, 26).Style = mStyle3;
            // J3:K6 hold the four actual-progress values from HEAD (month_wt, avgday_wt, in_wt,
            // actprofit_wt).
            for (int i = 3; i < 7; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 9, iReLoop, 10).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 9, iReLoop, 10).Style = mStyle5;
            }
            // J7:J8 heads hot-metal stock. J9..J18 use the centred style; only J13 and J18 receive
            // formulas (stock = previous + received − sent out).
            ws1.Cells["J7"].Value = "铁水库存量";
            ws1.Cells.GetSubrangeAbsolute(6, 9, 7, 9).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 9, 7, 9).Style = mStyle6;
            for (int i = 9; i < 19; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 9, iReLoop, 9).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 9, iReLoop, 9).Style = mStyle6;
            }
            // J19:K20 heads returned molten steel in the refining band, with merged J:K value
            // cells in rows 21-30.
            ws1.Cells["J19"].Value = "回炉钢水量t";
            ws1.Cells.GetSubrangeAbsolute(18, 9, 19, 10).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(18, 9, 19, 10).Style = mStyle6;
            for (int i = 21; i < 31; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 9, iReLoop, 10).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 9, iReLoop, 10).Style = mStyle5;
            }
            ws1.Cells["J32"].Value = "2#机";
            ws1.Cells.GetSubrangeAbsolute(31, 9, 31, 9).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(31, 9, 31, 9).Style = mStyle6;

            // The vertical label K7:K18 marks the desulfurization block, whose data columns run
            // from N to U in rows 9-18.
            ws1.Cells["K7"].Value = "脱     硫";
            ws1.Cells.GetSubrangeAbsolute(6, 10, 17, 10).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 10, 17, 10).Style = mStyle4;

            ws1.Cells["K32"].Value = "合计";
            ws1.Cells.GetSubrangeAbsolute(31, 10, 31, 10).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(31, 10, 31, 10).Style = mStyle6;

            for (int i = 3; i < 7; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells["L" + i].Value = "t";
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 11, iReLoop, 11).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 11, iReLoop, 11).Style = mStyle7;
            }
            // L7:L8 is empty; L9..L18 repeat the shift and subtotal labels for the desulfurization
            // block, with 本日/本月 in column M.
            ws1.Cells.GetSubrangeAbsolute(6, 11, 7, 11).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 11, 7, 11).Style = mStyle6;
            ws1.Cells["L9"].Value = "甲";
            ws1.Cells.GetSubrangeAbsolute(8, 11, 8, 11).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(8, 11, 8, 11).Style = mStyle6;
            ws1.Cells["L10"].Value = "乙";
            ws1.Cells.GetSubrangeAbsolute(9, 11, 9, 11).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(9, 11, 9, 11).Style = mStyle6;
            ws1.Cells["L11"].Value = "丙";
            ws1.Cells.GetSubrangeAbsolute(10, 11, 10, 11).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(10, 11, 10, 11).Style = mStyle6;
            ws1.Cells["L12"].Value = "丁";
            ws1.Cells.GetSubrangeAbsolute(11, 11, 11, 11).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(11, 11, 11, 11).Style = mStyle6;
            ws1.Cells["L13"].Value = "本日小计";
            ws1.Cells.GetSubrangeAbsolute(12, 11, 12, 12).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(12, 11, 12, 12).Style = mStyle2;
            ws1.Cells["L14"].Value = "甲";
            ws1.Cells.GetSubrangeAbsolute(13, 11, 13, 11).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(13, 11, 13, 11).Style = mStyle6;
            ws1.Cells["L15"].Value = "乙";
            ws1.Cells.GetSubrangeAbsolute(14, 11, 14, 11).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(14, 11, 14, 11).Style = mStyle6;
            ws1.Cells["L16"].Value = "丙";
            ws1.Cells.GetSubrangeAbsolute(15, 11, 15, 11).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(15, 11, 15, 11).Style = mStyle6;
            ws1.Cells["L17"].Value = "丁";
            ws1.Cells.GetSubrangeAbsolute(16, 11, 16, 11).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(16, 11, 16, 11).Style = mStyle6;
            ws1.Cells["L18"].Value = "本月小计";
            ws1.Cells.GetSubrangeAbsolute(17, 11, 17, 12).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(17, 11, 17, 12).Style = mStyle2;

            // L19:L30 labels the quality block. Its columns are M/N for labels, O:P returned, Q:R
            // scrap and S:T pass rate.
            ws1.Cells["L19"].Value = "质      量      情      况";
            ws1.Cells.GetSubrangeAbsolute(18, 11, 29, 11).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(18, 11, 29, 11).Style = mStyle4;
            // L31:N31 heads the accident-stop triple (L, M, N).
            ws1.Cells["L31"].Value = "事故停浇";
            ws1.Cells.GetSubrangeAbsolute(30, 11, 30, 13).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(30, 11, 30, 13).Style = mStyle6;
            ws1.Cells["L32"].Value = "1#机";
            ws1.Cells.GetSubrangeAbsolute(31, 11, 31, 11).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(31, 11, 31, 11).Style = mStyle6;


            // M3:M6 labels annual-plan progress. Its labels are in N:O, its values in P:Q (from
            // HEAD) and its units in column R.
            ws1.Cells["M3"].Value = "年度计划完成情况";
            ws1.Cells.GetSubrangeAbsolute(2, 12, 5, 12).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(2, 12, 5, 12).Style = mStyle4;
            ws1.Cells.GetSubrangeAbsolute(6, 12, 7, 12).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 12, 7, 12).Style = mStyle6;
            for (int i = 9; i < 13; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells["M" + i].Value = "本日";
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 12, iReLoop, 12).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 12, iReLoop, 12).Style = mStyle6;
            }
            for (int i = 14; i < 18; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells["M" + i].Value = "本月";
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 12, iReLoop, 12).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 12, iReLoop, 12).Style = mStyle6;
            }
            // M19:M20 is empty. In rows 21-24 and 26-29 the shift names in column M are styled but
            // not merged, and the subtotals span M:N.
            ws1.Cells.GetSubrangeAbsolute(18, 12, 19, 12).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(18, 12, 19, 12).Style = mStyle6;
            ws1.Cells["M21"].Value = "甲";
            ws1.Cells.GetSubrangeAbsolute(20, 12, 20, 12).Style = mStyle6;
            ws1.Cells["M22"].Value = "乙";
            ws1.Cells.GetSubrangeAbsolute(21, 12, 21, 12).Style = mStyle6;
            ws1.Cells["M23"].Value = "丙";
            ws1.Cells.GetSubrangeAbsolute(22, 12, 22, 12).Style = mStyle6;
            ws1.Cells["M24"].Value = "丁";
            ws1.Cells.GetSubrangeAbsolute(23, 12, 23, 12).Style = mStyle6;
            ws1.Cells["M25"].Value = "本日小计";
            ws1.Cells.GetSubrangeAbsolute(24, 12, 24, 13).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(24, 12, 24, 13).Style = mStyle2;
            ws1.Cells["M26"].Value = "甲";
            ws1.Cells.GetSubrangeAbsolute(25, 12, 25, 12).Style = mStyle6;
            ws1.Cells["M27"].Value = "乙";
            ws1.Cells.GetSubrangeAbsolute(26, 12, 26, 12).Style = mStyle6;
            ws1.Cells["M28"].Value = "丙";
            ws1.Cells.GetSubrangeAbsolute(27, 12, 27, 12).Style = mStyle6;
            ws1.Cells["M29"].Value = "丁";
            ws1.Cells.GetSubrangeAbsolute(28, 12, 28, 12).Style = mStyle6;
            ws1.Cells["M30"].Value = "本月小计";
            ws1.Cells.GetSubrangeAbsolute(29, 12, 29, 13).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(29, 12, 29, 13).Style = mStyle2;
            ws1.Cells["M32"].Value = "2#机";
            ws1.Cells.GetSubrangeAbsolute(31, 12, 31, 12).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(31, 12, 31, 12).Style = mStyle6;

            ws1.Cells["N3"].Value = "年计划产量";
            ws1.Cells.GetSubrangeAbsolute(2, 13, 2, 14).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(2, 13, 2, 14).Style = mStyle2;
            ws1.Cells["N4"].Value = "至上月止产量";
            ws1.Cells.GetSubrangeAbsolute(3, 13, 3, 14).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(3, 13, 3, 14).Style = mStyle2;
            ws1.Cells["N5"].Value = "本日止实际产量";
            ws1.Cells.GetSubrangeAbsolute(4, 13, 4, 14).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(4, 13, 4, 14).Style = mStyle2;
            ws1.Cells["N6"].Value = "钢产盈亏";
            ws1.Cells.GetSubrangeAbsolute(5, 13, 5, 14).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(5, 13, 5, 14).Style = mStyle2;

            // N7:O8 heads weight before desulfurization. The merged N:O cells of rows 9-18 take
            // start_wt in N, with N13/N18 summed later.
            ws1.Cells["N7"].Value = "脱硫前重量";
            ws1.Cells.GetSubrangeAbsolute(6, 13, 7, 14).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 13, 7, 14).Style = mStyle6;
            for (int i = 9; i < 19; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 13, iReLoop, 14).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 13, iReLoop, 14).Style = mStyle6;
            }
            // N19:N20 is empty; N21..N24 and N26..N29 carry 本日/本月 next to the shift names in
            // column M.
            ws1.Cells.GetSubrangeAbsolute(18, 13, 19, 13).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(18, 13, 19, 13).Style = mStyle6;
            for (int i = 21; i < 25; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells["N" + i].Value = "本日";
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 13, iReLoop, 13).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 13, iReLoop, 13).Style = mStyle6;
            }
            for (int i = 26; i < 30; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells["N" + i].Value = "本月";
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 13, iReLoop, 13).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 13, iReLoop, 13).Style = mStyle6;
            }
            ws1.Cells["N32"].Value = "合计";
            ws1.Cells.GetSubrangeAbsolute(31, 13, 31, 13).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(31, 13, 31, 13).Style = mStyle6;

            // O19:P20 heads returned steel; O21:P30 are merged value cells whose O totals (O25,
            // O30) are SUM formulas.
            ws1.Cells["O19"].Value = "回炉";
            ws1.Cells.GetSubrangeAbsolute(18, 14, 19, 15).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(18, 14, 19, 15).Style = mStyle6;
            for (int i = 21; i < 31; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 14, iReLoop, 15).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 14, iReLoop, 15).Style = mStyle5;
            }
            // O31:T31 heads total casting output. Row 32 splits it into O:P machine 1, Q:R machine
            // 2 and S:T 合计, the pairs merged for rows 33-42 further down.
            ws1.Cells["O31"].Value = "合计产量";
            ws1.Cells.GetSubrangeAbsolute(30, 14, 30, 19).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(30, 14, 30, 19).Style = mStyle6;
            ws1.Cells["O32"].Value = "1#机";
            ws1.Cells.GetSubrangeAbsolute(31, 14, 31, 15).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(31, 14, 31, 15).Style = mStyle6;

            // P3:Q6 hold the annual figures from HEAD (planwt_year, monthbefore_wt,
            // todaybefore_wt, planprofit_wt).
            for (int i = 3; i < 7; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 15, iReLoop, 16).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 15, iReLoop, 16).Style = mStyle5;
            }
            // P7:Q8 heads weight after desulfurization; the merged P:Q cells of rows 9-18 take
            // end_wt in P.
            ws1.Cells["P7"].Value = "脱硫后重量";
            ws1.Cells.GetSubrangeAbsolute(6, 15, 7, 16).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 15, 7, 16).Style = mStyle6;
            for (int i = 9; i < 19; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 15, iReLoop, 16).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 15, iReLoop, 16).Style = mStyle5;
            }
            // Q19:R20 heads scrap weight; Q21:R30 are merged, and Q takes notpass_weight from the
            // QM table.
            ws1.Cells["Q19"].Value = "废品";
            ws1.Cells.GetSubrangeAbsolute(18, 16, 19, 17).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(18, 16, 19, 17).Style = mStyle6;
            for (int i = 21; i < 31; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 16, iReLoop, 17).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 16, iReLoop, 17).Style = mStyle5;
            }
            ws1.Cells["Q32"].Value = "2#机";
            ws1.Cells.GetSubrangeAbsolute(31, 16, 31, 17).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(31, 16, 31, 17).Style = mStyle6;

            // R3..R6 are unit cells for the P3:Q6 values; they are styled but not merged.
            ws1.Cells["R3"].Value = "t";
            ws1.Cells["R4"].Value = "t";
            ws1.Cells["R5"].Value = "t";
            ws1.Cells["R6"].Value = "t";
            ws1.Cells.GetSubrangeAbsolute(2, 17, 2, 17).Style = mStyle7;
            ws1.Cells.GetSubrangeAbsolute(3, 17, 3, 17).Style = mStyle7;
            ws1.Cells.GetSubrangeAbsolute(4, 17, 4, 17).Style = mStyle7;
            ws1.Cells.GetSubrangeAbsolute(5, 17, 5, 17).Style = mStyle7;
            // R7:R8 heads iron loss; R9..R18 are single cells, with R set to the formula =P−N for
            // each shift row.
            ws1.Cells["R7"].Value = "铁损";
            ws1.Cells.GetSubrangeAbsolute(6, 17, 7, 17).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 17, 7, 17).Style = mStyle6;
            for (int i = 9; i < 19; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 17, iReLoop, 17).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 17, iReLoop, 17).Style = mStyle5;
            }

            // S3:T6 label the remaining-plan figures, whose values go into U3:V6 and whose units
            // go into W3:W6.
            ws1.Cells["S3"].Value = "剩余天数";
            ws1.Cells.GetSubrangeAbsolute(2, 18, 2, 19).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(2, 18, 2, 19).Style = mStyle2;
            ws1.Cells["S4"].Value = "剩余产量";
            ws1.Cells.GetSubrangeAbsolute(3, 18, 3, 19).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(3, 18, 3, 19).Style = mStyle2;
            ws1.Cells["S5"].Value = "日平均需完成产量";
            ws1.Cells.GetSubrangeAbsolute(4, 18, 4, 19).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(4, 18, 4, 19).Style = mStyle2;
            ws1.Cells["S6"].Value = "至本日止坯合格率";
            ws1.Cells.GetSubrangeAbsolute(5, 18, 5, 19).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(5, 18, 5, 19).Style = mStyle2;
            // S7:S8 heads the hot-metal compliance rate; S9..S18 are styled single cells.
            ws1.Cells["S7"].Value = "铁水达标率%";
            ws1.Cells.GetSubrangeAbsolute(6, 18, 7, 18).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 18, 7, 18).Style = mStyle6;
            for (int i = 9; i < 19; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 18, iReLoop, 18).Style = mStyle5;
            }
            // S19:T20 heads the pass rate; S21:T30 are merged, and S takes pass_percent from QM.
            ws1.Cells["S19"].Value = "合格率%";
            ws1.Cells.GetSubrangeAbsolute(18, 18, 19, 19).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(18, 18, 19, 19).Style = mStyle6;
            for (int i = 21; i < 31; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 18, iReLoop, 19).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 18, iReLoop, 19).Style = mStyle5;
            }
            ws1.Cells["S32"].Value = "合计";
            ws1.Cells.GetSubrangeAbsolute(31, 18, 31, 19).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(31, 18, 31, 19).Style = mStyle6;

            // T7:T8 heads the desulfurized ladle count, written as integers into T9..T17.
            ws1.Cells["T7"].Value = "脱硫罐数";
            ws1.Cells.GetSubrangeAbsolute(6, 19, 7, 19).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 19, 7, 19).Style = mStyle6;
            for (int i = 9; i < 19; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 19, iReLoop, 19).Style = mStyle5;
            }
            // U3:V6 hold the remaining-plan values from HEAD (remaindays, remain_wt, dyasneed_wt,
            // todaybefore_passpercent).
            for (int i = 3; i < 7; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 20, iReLoop, 21).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 20, iReLoop, 21).Style = mStyle5;
            }
            // U7:U8 heads the desulfurization ratio; each U cell becomes round(T/AA, 2), the ladle
            // count divided by the converter heat total.
            ws1.Cells["U7"].Value = "脱硫率%";
            ws1.Cells.GetSubrangeAbsolute(6, 20, 7, 20).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 20, 7, 20).Style = mStyle6;
            for (int i = 9; i < 19; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 20, iReLoop, 20).Style = mStyle5;
            }

            // U19:U30 labels the free-text area that follows in V19:AG30.
            ws1.Cells["U19"].Value = "重 要 事 项";
            ws1.Cells.GetSubrangeAbsolute(18, 20, 29, 20).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(18, 20, 29, 20).Style = mStyle4;
            // U31:W31 heads the casting pass-rate triple. U and V get per-machine values, and W
            // gets their weight-averaged combination.
            ws1.Cells["U31"].Value = "合格率% ";
            ws1.Cells.GetSubrangeAbsolute(30, 20, 30, 22).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(30, 20, 30, 22).Style = mStyle6;
            ws1.Cells["U32"].Value = "1#机";
            ws1.Cells.GetSubrangeAbsolute(31, 20, 31, 20).Style = mStyle6;

            // The vertical label V7:V18 marks the converter block, whose data columns run from Y
            // to AG in rows 9-18.
            ws1.Cells["V7"].Value = "转     炉";
            ws1.Cells.GetSubrangeAbsolute(6, 21, 17, 21).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 21, 17, 21).Style = mStyle4;

            // V19:AG30 is one large merged cell spanning 12 rows by 12 columns; no code here
            // writes into it.
            ws1.Cells.GetSubrangeAbsolute(18, 21, 29, 32).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(18, 21, 29, 32).Style = mStyle6;
            ws1.Cells["V32"].Value = "2#机";
            ws1.Cells.GetSubrangeAbsolute(31, 21, 31, 21).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(31, 21, 31, 21).Style = mStyle6;

            // Unit cells for the remaining-plan values: days, tonnes, tonnes and percent.
            ws1.Cells["W3"].Value = "天";
            ws1.Cells.GetSubrangeAbsolute(2, 22, 2, 22).Style = mStyle7;
            ws1.Cells["W4"].Value = "t";
            ws1.Cells.GetSubrangeAbsolute(3, 22, 3, 22).Style = mStyle7;
            ws1.Cells["W5"].Value = "t";
            ws1.Cells.GetSubrangeAbsolute(4, 22, 4, 22).Style = mStyle7;
            ws1.Cells["W6"].Value = "%";
            ws1.Cells.GetSubrangeAbsolute(5, 22, 5, 22).Style = mStyle7;
            ws1.Cells.GetSubrangeAbsolute(6, 22, 7, 22).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 22, 7, 22).Style = mStyle6;
            // W9..W18 repeat the shift labels for the converter block; the subtotals span W:X, and
            // 本日/本月 sit in column X.
            ws1.Cells["W9"].Value = "甲";
            ws1.Cells.GetSubrangeAbsolute(8, 22, 8, 22).Style = mStyle6;
            ws1.Cells["W10"].Value = "乙";
            ws1.Cells.GetSubrangeAbsolute(9, 22, 9, 22).Style = mStyle6;
            ws1.Cells["W11"].Value = "丙";
            ws1.Cells.GetSubrangeAbsolute(10, 22, 10, 22).Style = mStyle6;
            ws1.Cells["W12"].Value = "丁";
            ws1.Cells.GetSubrangeAbsolute(11, 22, 11, 22).Style = mStyle6;
            ws1.Cells["W13"].Value = "本日小计";
            ws1.Cells.GetSubrangeAbsolute(12, 22, 12, 23).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(12, 22, 12, 23).Style = mStyle2;
            ws1.Cells["W14"].Value = "甲";
            ws1.Cells.GetSubrangeAbsolute(13, 22, 13, 22).Style = mStyle6;
            ws1.Cells["W15"].Value = "乙";
            ws1.Cells.GetSubrangeAbsolute(14, 22, 14, 22).Style = mStyle6;
            ws1.Cells["W16"].Value = "丙";
            ws1.Cells.GetSubrangeAbsolute(15, 22, 15, 22).Style = mStyle6;
            ws1.Cells["W17"].Value = "丁";
            ws1.Cells.GetSubrangeAbsolute(16, 22, 16, 22).Style = mStyle6;
            ws1.Cells["W18"].Value = "本月小计";
            ws1.Cells.GetSubrangeAbsolute(17, 22, 17, 23).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(17, 22, 17, 23).Style = mStyle2;

            ws1.Cells["W32"].Value = "合计";
            ws1.Cells.GetSubrangeAbsolute(31, 22, 31, 22).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(31, 22, 31, 22).Style = mStyle6;

            // X3:X6 labels the per-shift converter profit. The shift names are in Y3..Y6, the
            // values in Z3..Z6 and the units in AA3..AA6.
            ws1.Cells["X3"].Value = "炉前盈亏";
            ws1.Cells.GetSubrangeAbsolute(2, 23, 5, 23).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(2, 23, 5, 23).Style = mStyle4;
            ws1.Cells.GetSubrangeAbsolute(6, 23, 7, 23).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 23, 7, 23).Style = mStyle6;
            for (int i = 9; i < 13; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells["X" + i].Value = "本日";
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 23, iReLoop, 23).Style = mStyle6;
            }
            for (int i = 14; i < 18; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells["X" + i].Value = "本月";
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 23, iReLoop, 23).Style = mStyle6;
            }

            // X31:Z31 heads the cut-to-length-rate triple. X and Y get per-machine values, and Z
            // gets the weight-averaged combination.
            ws1.Cells["X31"].Value = "定尺率% ";
            ws1.Cells.GetSubrangeAbsolute(30, 23, 30, 25).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(30, 23, 30, 25).Style = mStyle6;
            ws1.Cells["X32"].Value = "1#机";
            ws1.Cells.GetSubrangeAbsolute(31, 23, 31, 23).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(31, 23, 31, 23).Style = mStyle6;

            ws1.Cells["Y3"].Value = "甲：";
            ws1.Cells.GetSubrangeAbsolute(2, 24, 2, 24).Style = mStyle2;
            ws1.Cells["Y4"].Value = "乙：";
            ws1.Cells.GetSubrangeAbsolute(3, 24, 3, 24).Style = mStyle2;
            ws1.Cells["Y5"].Value = "丙：";
            ws1.Cells.GetSubrangeAbsolute(4, 24, 4, 24).Style = mStyle2;
            ws1.Cells["Y6"].Value = "丁：";
            ws1.Cells.GetSubrangeAbsolute(5, 24, 5, 24).Style = mStyle2;

            // Y7:AA7 heads heat counts, split into Y8 furnace 1, Z8 furnace 2 and AA8 合计; the same
            // columns receive b1_count, b2_count and their SUM.
            ws1.Cells["Y7"].Value = "冶炼炉数";
            ws1.Cells.GetSubrangeAbsolute(6, 24, 6, 26).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 24, 6, 26).Style = mStyle6;
            ws1.Cells["Y8"].Value = "1#炉";
            ws1.Cells.GetSubrangeAbsolute(7, 24, 7, 24).Style = mStyle6;
            ws1.Cells["Y32"].Value = "2#机";
            ws1.Cells.GetSubrangeAbsolute(31, 24, 31, 24).Style = mStyle6;
            // Z3..AA6 are styled as single cells; the loop below writes the unit text into
            // AA3..AA6 and styles that column again.
            for (int i = 3; i < 7; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 25, iReLoop, 26).Style = mStyle5;
            }
            ws1.Cells["Z8"].Value = "2#炉";
            ws1.Cells.GetSubrangeAbsolute(7, 25, 7, 25).Style = mStyle6;
            ws1.Cells["Z32"].Value = "合计";
            ws1.Cells.GetSubrangeAbsolute(31, 25, 31, 25).Style = mStyle6;
            for (int i = 3; i < 7; i++)
            {
                ws1.Cells["AA" + i].Value = "t";
                int iReLoop = i - 1;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 26, iReLoop, 26).Style = mStyle5;
            }
            ws1.Cells["AA8"].Value = "合计";
            ws1.Cells.GetSubrangeAbsolute(7, 26, 7, 26).Style = mStyle6;
            // AA31:AD31 heads warehoused output. AA gets machine 1, AB machine 2 and AC:AD (merged
            // per row) their sum.
            ws1.Cells["AA31"].Value = "入库产量";
            ws1.Cells.GetSubrangeAbsolute(30, 26, 30, 29).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(30, 26, 30, 29).Style = mStyle6;
            ws1.Cells["AA32"].Value = "1#机";
            ws1.Cells.GetSubrangeAbsolute(31, 26, 31, 26).Style = mStyle6;

            // AB3:AB6 labels casting profit per shift, with shift names in AC3..AC6, values in
            // AD3..AD6 and units in AE3..AE6.
            ws1.Cells["AB3"].Value = "连铸盈亏";
            ws1.Cells.GetSubrangeAbsolute(2, 27, 5, 27).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(2, 27, 5, 27).Style = mStyle4;

            // AB7:AD7 heads converter output in tonnes: AB8 furnace 1, AC8 furnace 2, AD8 合计.
            ws1.Cells["AB7"].Value = "产量（t）";
            ws1.Cells.GetSubrangeAbsolute(6, 27, 6, 29).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 27, 6, 29).Style = mStyle6;
            ws1.Cells["AB8"].Value = "1#炉";
            ws1.Cells.GetSubrangeAbsolute(7, 27, 7, 27).Style = mStyle6;
            ws1.Cells["AB32"].Value = "2#机";
            ws1.Cells.GetSubrangeAbsolute(31, 27, 31, 27).Style = mStyle6;

            ws1.Cells["AC3"].Value = "甲：";
            ws1.Cells.GetSubrangeAbsolute(2, 28, 2, 28).Style = mStyle2;
            ws1.Cells["AC4"].Value = "乙：";
            ws1.Cells.GetSubrangeAbsolute(3, 28, 3, 28).Style = mStyle2;
            ws1.Cells["AC5"].Value = "丙：";
            ws1.Cells.GetSubrangeAbsolute(4, 28, 4, 28).Style = mStyle2;
            ws1.Cells["AC6"].Value = "丁：";
            ws1.Cells.GetSubrangeAbsolute(5, 28, 5, 28).Style = mStyle2;

            ws1.Cells["AC8"].Value = "2#炉";
            ws1.Cells.GetSubrangeAbsolute(7, 28, 7, 28).Style = mStyle6;
            ws1.Cells["AC32"].Value = "合计";
            ws1.Cells.GetSubrangeAbsolute(31, 28, 31, 29).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(31, 28, 31, 29).Style = mStyle6;
            for (int i = 3; i < 7; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 29, iReLoop, 29).Style = mStyle5;
            }
            ws1.Cells["AD8"].Value = "合计";
            ws1.Cells.GetSubrangeAbsolute(7, 29, 7, 29).Style = mStyle6;

            for (int i = 3; i < 7; i++)
            {
                ws1.Cells["AE" + i].Value = "t";
                int iReLoop = i - 1;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 30, iReLoop, 30).Style = mStyle5;
            }
            // AE7:AE8 heads average output per heat. The shift rows take avg_weight directly, and
            // AE13/AE18 are computed as AD/AA.
            ws1.Cells["AE7"].Value = "平均炉产量t/炉";
            ws1.Cells.GetSubrangeAbsolute(6, 30, 7, 30).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 30, 7, 30).Style = mStyle6;
            // AE31:AG31 heads the cast-return triple: AE machine 1, AF machine 2, AG sum.
            ws1.Cells["AE31"].Value = "开浇返回（炉）";
            ws1.Cells.GetSubrangeAbsolute(30, 30, 30, 32).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(30, 30, 30, 32).Style = mStyle6;
            ws1.Cells["AE32"].Value = "1#机";
            ws1.Cells.GetSubrangeAbsolute(31, 30, 31, 30).Style = mStyle6;

            // AF3:AG6 pairs two loss labels with "t" unit rows. FillDataToExcel later writes AF4
            // and AF6, and that number replaces the "t" text placed here.
            ws1.Cells["AF3"].Value = "钢损本日：";
            ws1.Cells.GetSubrangeAbsolute(2, 31, 2, 32).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(2, 31, 2, 32).Style = mStyle2;
            ws1.Cells["AF4"].Value = "t";
            ws1.Cells.GetSubrangeAbsolute(3, 31, 3, 32).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(3, 31, 3, 32).Style = mStyle7;
            ws1.Cells["AF5"].Value = "钢损累计：";
            ws1.Cells.GetSubrangeAbsolute(4, 31, 4, 32).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(4, 31, 4, 32).Style = mStyle2;
            ws1.Cells["AF6"].Value = "t";
            ws1.Cells.GetSubrangeAbsolute(5, 31, 5, 32).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(5, 31, 5, 32).Style = mStyle7;

            // AF7:AF8 and AG7:AG8 head the last two converter columns; only AG receives data
            // (iron_weight).
            ws1.Cells["AF7"].Value = "回炉钢水量t";
            ws1.Cells.GetSubrangeAbsolute(6, 31, 7, 31).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 31, 7, 31).Style = mStyle6;
            ws1.Cells["AF32"].Value = "2#机";
            ws1.Cells.GetSubrangeAbsolute(31, 31, 31, 31).Style = mStyle6;

            ws1.Cells["AG7"].Value = "铁水入炉量t/炉";
            ws1.Cells.GetSubrangeAbsolute(6, 32, 7, 32).Merged = true;
            ws1.Cells.GetSubrangeAbsolute(6, 32, 7, 32).Style = mStyle6;
            ws1.Cells["AG32"].Value = "合计";
            ws1.Cells.GetSubrangeAbsolute(31, 32, 31, 32).Style = mStyle6;

            // j is one-based like iLoop above, so jReLoop 24..32 styles columns Y..AG of rows 9-18
            // as bordered value cells.
            for (int i = 9; i < 19; i++)
            {
                int iReLoop = i - 1;
                for (int j = 25; j < 34; j++)
                {
                    int jReLoop = j - 1;
                    ws1.Cells.GetSubrangeAbsolute(iReLoop, jReLoop, iReLoop, jReLoop).Style = mStyle5;
                }
            }

            // Rows 33-42 (indices 32-41) get bordered single cells across columns C..N (j 3..14
            // becomes indices 2..13).
            for (int i = 33; i < 43; i++)
            {
                int iReLoop = i - 1;
                for (int j = 3; j < 15; j++)
                {
                    int jReLoop = j - 1;
                    ws1.Cells.GetSubrangeAbsolute(iReLoop, jReLoop, iReLoop, jReLoop).Style = mStyle5;
                }
            }
            // In each casting row, O:P, Q:R, S:T and AC:AD are merged, matching the paired headers
            // in row 32.
            for (int i = 33; i < 43; i++)
            {
                int iReLoop = i - 1;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 14, iReLoop, 15).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 14, iReLoop, 15).Style = mStyle5;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 16, iReLoop, 17).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 16, iReLoop, 17).Style = mStyle5;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 18, iReLoop, 19).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 18, iReLoop, 19).Style = mStyle5;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 28, iReLoop, 29).Merged = true;
                ws1.Cells.GetSubrangeAbsolute(iReLoop, 28, iReLoop, 29).Style = mStyle5;
            }

            // Columns U..AB (indices 20..27) of the casting rows are styled as single bordered
            // cells.
            for (int i = 33; i < 43; i++)
            {
                int iReLoop = i - 1;
                for (int j = 21; j < 29; j++)
                {
                    int jReLoop = j - 1;
                    ws1.Cells.GetSubrangeAbsolute(iReLoop, jReLoop, iReLoop, jReLoop).Style = mStyle5;
                }
            }

            // Columns AE..AG (indices 30..32) of the casting rows are styled last, finishing the
            // bordered casting grid.
            for (int i = 33; i < 43; i++)
            {
                int iReLoop = i - 1;
                for (int j = 31; j < 34; j++)
                {
                    int jReLoop = j - 1;
                    ws1.Cells.GetSubrangeAbsolute(iReLoop, jReLoop, iReLoop, jReLoop).Style = mStyle5;
                }
            }

            //各种钢种产量
            ws2.Cells["A1"].Value = "210转炉厂产量日报表";
            // The second sheet's title spans A1:X1 (indices 0..23), the full width of its two
            // side-by-side tables.
            ws2.Cells.GetSubrangeAbsolute(0, 0, 0, 23).Merged = true;//合并第一行的单元格
            ws2.Cells.GetSubrangeAbsolute(0, 0, 0, 23).Style = mStyle1;
            ws2.Rows[0].Height = 768;                      //设置第一行高度

            // A2:C2 holds a left label with the unbordered bold style, matching A2 on the first
            // sheet.
            ws2.Cells["A2"].Value = "单位：210转炉厂";
            ws2.Cells.GetSubrangeAbsolute(1, 0, 1, 2).Merged = true;
            ws2.Cells.GetSubrangeAbsolute(1, 0, 1, 2).Style = mStyle8;
            // The date spans I2:O2 on this sheet.
            ws2.Cells["I2"].Value = RptDate;
            ws2.Cells.GetSubrangeAbsolute(1, 8, 1, 14).Merged = true;
            ws2.Cells.GetSubrangeAbsolute(1, 8, 1, 14).Style = mStyle3;

            // The sheet holds two mirrored tables, B..L on the left and N..X on the right. A3:A4
            // and M3:M4 are empty merged cells in front of each.
            ws2.Cells.GetSubrangeAbsolute(2, 0, 3, 0).Merged = true;
            ws2.Cells.GetSubrangeAbsolute(2, 0, 3, 0).Style = mStyle6;
            ws2.Cells.GetSubrangeAbsolute(2, 12, 3, 12).Merged = true;
            ws2.Cells.GetSubrangeAbsolute(2, 12, 3, 12).Style = mStyle6;

            // Each table starts with a grade-name column spanning the two header rows (B3:B4 and
            // N3:N4).
            ws2.Cells["B3"].Value = "钢种";
            ws2.Cells.GetSubrangeAbsolute(2, 1, 3, 1).Merged = true;
            ws2.Cells.GetSubrangeAbsolute(2, 1, 3, 1).Style = mStyle6;
            ws2.Cells["N3"].Value = "钢种";
            ws2.Cells.GetSubrangeAbsolute(2, 13, 3, 13).Merged = true;
            ws2.Cells.GetSubrangeAbsolute(2, 13, 3, 13).Style = mStyle6;
            // In each table, a day group of five columns (four shifts plus 本日小计) sits next to a
            // month group of five (four shifts plus 本月累计). FillSGSignDataToExcel fills the shift
            // columns and sets the subtotal columns to SUM formulas.
            ws2.Cells["C3"].Value = "本日";
            ws2.Cells.GetSubrangeAbsolute(2, 2, 2, 6).Merged = true;
            ws2.Cells.GetSubrangeAbsolute(2, 2, 2, 6).Style = mStyle6;
            ws2.Cells["H3"].Value = "本月";
            ws2.Cells.GetSubrangeAbsolute(2, 7, 2, 11).Merged = true;
            ws2.Cells.GetSubrangeAbsolute(2, 7, 2, 11).Style = mStyle6;
            ws2.Cells["C4"].Value = "甲";
            ws2.Cells.GetSubrangeAbsolute(3, 2, 3, 2).Style = mStyle6;
            ws2.Cells["D4"].Value = "乙";
            ws2.Cells.GetSubrangeAbsolute(3, 3, 3, 3).Style = mStyle6;
            ws2.Cells["E4"].Value = "丙";
            ws2.Cells.GetSubrangeAbsolute(3, 4, 3, 4).Style = mStyle6;
            ws2.Cells["F4"].Value = "丁";
            ws2.Cells.GetSubrangeAbsolute(3, 5, 3, 5).Style = mStyle6;
            ws2.Cells["G4"].Value = "本日小计";
            ws2.Cells.GetSubrangeAbsolute(3, 6, 3, 6).Style = mStyle6;
            ws2.Cells["H4"].Value = "甲";
            ws2.Cells.GetSubrangeAbsolute(3, 7, 3, 7).Style = mStyle6;
            ws2.Cells["I4"].Value = "乙";
            ws2.Cells.GetSubrangeAbsolute(3, 8, 3, 8).Style = mStyle6;
            ws2.Cells["J4"].Value = "丙";
            ws2.Cells.GetSubrangeAbsolute(3, 9, 3, 9).Style = mStyle6;
            ws2.Cells["K4"].Value = "丁";
            ws2.Cells.GetSubrangeAbsolute(3, 10, 3, 10).Style = mStyle6;
            ws2.Cells["L4"].Value = "本月累计";
            ws2.Cells.GetSubrangeAbsolute(3, 11, 3, 11).Style = mStyle6;

            // The right-hand table repeats the same day/month headers in O..X, for rows that
            // overflow the left table.
            ws2.Cells["O3"].Value = "本日";
            ws2.Cells.GetSubrangeAbsolute(2, 14, 2, 18).Merged = true;
            ws2.Cells.GetSubrangeAbsolute(2, 14, 2, 18).Style = mStyle6;
            ws2.Cells["T3"].Value = "本月";
            ws2.Cells.GetSubrangeAbsolute(2, 19, 2, 23).Merged = true;
            ws2.Cells.GetSubrangeAbsolute(2, 19, 2, 23).Style = mStyle6;
            ws2.Cells["O4"].Value = "甲";
            ws2.Cells.GetSubrangeAbsolute(3, 14, 3, 14).Style = mStyle6;
            ws2.Cells["P4"].Value = "乙";
            ws2.Cells.GetSubrangeAbsolute(3, 15, 3, 15).Style = mStyle6;
            ws2.Cells["Q4"].Value = "丙";
            ws2.Cells.GetSubrangeAbsolute(3, 16, 3, 16).Style = mStyle6;
            ws2.Cells["R4"].Value = "丁";
            ws2.Cells.GetSubrangeAbsolute(3, 17, 3, 17).Style = mStyle6;
            ws2.Cells["S4"].Value = "本日小计";
            ws2.Cells.GetSubrangeAbsolute(3, 18, 3, 18).Style = mStyle6;
            ws2.Cells["T4"].Value = "甲";
            ws2.Cells.GetSubrangeAbsolute(3, 19, 3, 19).Style = mStyle6;
            ws2.Cells["U4"].Value = "乙";
            ws2.Cells.GetSubrangeAbsolute(3, 20, 3, 20).Style = mStyle6;
            ws2.Cells["V4"].Value = "丙";
            ws2.Cells.GetSubrangeAbsolute(3, 21, 3, 21).Style = mStyle6;
            ws2.Cells["W4"].Value = "丁";
            ws2.Cells.GetSubrangeAbsolute(3, 22, 3, 22).Style = mStyle6;
            ws2.Cells["X4"].Value = "本月累计";
            ws2.Cells.GetSubrangeAbsolute(3, 23, 3, 23).Style = mStyle6;

            // Sets the height of zero-based rows 1..3 (sheet rows 2-4) to 18 points.
            for (int iLoop = 2; iLoop < 5; iLoop++)
                ws2.Rows[iLoop - 1].Height = 360;

            // Sheet rows 5 to 74 (70 rows) become bordered value rows. That is exactly the 70 rows
            // the left table takes before FillSGSignDataToExcel moves to the right table. The
            // column width of 2560 (10 characters) is set again on every row pass, with the same
            // value each time.
            for (int i = 5; i < 75; i++)
            {
                int iReLoop = i - 1;
                ws2.Rows[iReLoop].Height = 360;
                for (int j = 1; j < 25; j++)
                {
                    int jReLoop = j - 1;
                    ws2.Columns[jReLoop].Width = 2560;                    //设置每列的宽度
                    ws2.Cells.GetSubrangeAbsolute(iReLoop, jReLoop, iReLoop, jReLoop).Style = mStyle5;
                }
            }


            // All report data passes through this DataSet. Its tables are looked up by name (S1,
            // S2, BOF, LFRH, QM, CC, HEAD, BOF_SIGN), and a missing table or too few rows throws
            // out of CreatDayReport before anything is saved.
            DataSet ds = new DataSet();

            // Fills ds from the input block; the table and column names used by the fill methods
            // come from this conversion.
            FormatDS.EIConvertToDS(inBlock, ref ds);
            // Runs before the fill methods, which parse most values from their string form with
            // Convert. An empty string there raises FormatException.
            FormatDS.FillNullToDS(ref ds, TypeCode.Double);
            // Values and formulas are written only after the layout is complete, so they land in
            // cells that already carry their styles and merges.
            FillDataToExcel(ref ws1, ds);
            FillSGSignDataToExcel(ref ws2, ds);

            // A fixed relative name, so each run overwrites the previous report in the current
            // working directory.
            string fileName = "210转炉厂日报.xls";
            try
            {
                // SaveXls fails, for example, when the spreadsheet program still holds the file
                // open; every exception is caught and reported with the same message.
                ef.SaveXls(fileName);
            }
            catch (Exception)
            {
                MessageBox.Show("同名文件已经打开，请关闭后再生成！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Returning here skips the attempt to open a file that was not written.
                return;
            }
            // The file is opened only after a successful save.
            TryToDisplayGeneratedFile(fileName);
        }

        /// <summary>
        /// Writes the numbers and formulas of the first sheet. In each band, the four daily shift
        /// rows read table rows 0-3 and the four monthly shift rows read rows 4-7. Subtotal rows
        /// and derived ratios become spreadsheet formulas, so the workbook recalculates them on
        /// open. Every cell address is hard-coded to the grid built in CreatDayReport.
        /// </summary>
        public static void FillDataToExcel(ref ExcelWorksheet ws, DataSet ds)
        {
            int iCount = 0;

            #region//铁水量统计
            // Hot-metal section: S1 must hold at least 8 rows. Rows 0-3 are today's shifts, 4-7
            // the month's shifts, and rows 0 and 4 also carry the stock figures.
            for (int iRow = 9; iRow <= 18; iRow++)
            {
                iCount = 0;

                if (iRow >= 9 && iRow <= 12)
                {
                    // Daily shift rows: sheet rows 9..12 map to table rows 0..3, so iRow 11 reads
                    // row 2.
                    iCount = iRow - 9;

                    // Received weight goes to F and sent-out weight to H; each value is parsed
                    // from its string form.
                    ws.Cells["F" + iRow].Value = Convert.ToDouble(ds.Tables["S1"].Rows[iCount]["in_ironweight"].ToString());
                    ws.Cells["H" + iRow].Value = Convert.ToDouble(ds.Tables["S1"].Rows[iCount]["out_ironweight"].ToString());
                }
                else if (iRow == 13)
                {
                    // Row 13 is the day subtotal. Previous stock comes from table row 0, and
                    // received/sent-out become SUMs of the four shift cells above.
                    ws.Cells["D13"].Value = Convert.ToDouble(ds.Tables["S1"].Rows[0]["last_ironweight"].ToString());
                    ws.Cells["F13"].Formula = "=SUM(F9:F12)";
                    ws.Cells["H13"].Formula = "=SUM(H9:H12)";
                }
                else if (iRow >= 14 && iRow <= 17)
                {
                    // Monthly shift rows: sheet rows 14..17 map to table rows 4..7, so iRow 15
                    // reads row 5.
                    iCount = iRow - 10;

                    ws.Cells["F" + iRow].Value = Convert.ToDouble(ds.Tables["S1"].Rows[iCount]["in_ironweight"].ToString());
                    ws.Cells["H" + iRow].Value = Convert.ToDouble(ds.Tables["S1"].Rows[iCount]["out_ironweight"].ToString());
                }
                else if (iRow == 18)
                {
                    // Row 18 is the month subtotal. Current stock comes from table row 4, which
                    // also feeds the J18 balance formula.
                    ws.Cells["D18"].Value = Convert.ToDouble(ds.Tables["S1"].Rows[4]["now_ironweight"].ToString());
                    ws.Cells["F18"].Formula = "=SUM(F14:F17)";
                    ws.Cells["H18"].Formula = "=SUM(H14:H17)";
                }
            }
            #endregion

            #region//脱硫统计
            // Desulfurization section from table S2. The loop stops at 17 because the row-18
            // totals are written as formulas further down.
            for (int iRow = 9; iRow <= 17; iRow++)
            {
                iCount = 0;
                if (iRow >= 9 && iRow <= 12)
                {
                    iCount = iRow - 9;
                }
                else if (iRow >= 14 && iRow <= 17)
                {
                    iCount = iRow - 10;
                }
                // Row 13 is skipped; its iCount of 0 is never used, and its totals are written in
                // the formula section.
                if (iRow != 13)
                {
                    ws.Cells["N" + iRow].Value = Convert.ToDouble(ds.Tables["S2"].Rows[iCount]["start_wt"].ToString());
                    ws.Cells["P" + iRow].Value = Convert.ToDouble(ds.Tables["S2"].Rows[iCount]["end_wt"].ToString());
                    ws.Cells["T" + iRow].Value = Convert.ToInt32(ds.Tables["S2"].Rows[iCount]["s_count"].ToString());

                    // Iron loss = weight after − weight before. For example, N9 = 1000 and P9 =
                    // 985 give −15.
                    ws.Cells["R" + iRow].Formula = "=P" + iRow + "- N" + iRow;
                    // The ratio divides the ladle count by AA, the converter heat total written by
                    // the next loop as SUM(Y:Z). For example, T9 = 30 and AA9 = 40 give 0.75. If
                    // AA is 0, the cell shows a division error.
                    ws.Cells["U" + iRow].Formula = "=round(T" + iRow + "/AA" + iRow + ",2)";
                }
            }
            #endregion

            #region//转炉统计
            // Converter section from table BOF, using the same row mapping: 9-12 to rows 0-3 and
            // 14-17 to rows 4-7.
            for (int iRow = 9; iRow <= 17; iRow++)
            {
                iCount = 0;
                if (iRow >= 9 && iRow <= 12)
                {
                    iCount = iRow - 9;
                }
                else if (iRow >= 14 && iRow <= 17)
                {
                    iCount = iRow - 10;
                }
                if (iRow != 13)
                {
                    // Heat counts are parsed as integers; a fractional string in b1_count or
                    // b2_count raises FormatException.
                    ws.Cells["Y" + iRow].Value = Convert.ToInt32(ds.Tables["BOF"].Rows[iCount]["b1_count"].ToString());
                    ws.Cells["Z" + iRow].Value = Convert.ToInt32(ds.Tables["BOF"].Rows[iCount]["b2_count"].ToString());
                    ws.Cells["AB" + iRow].Value = Convert.ToDouble(ds.Tables["BOF"].Rows[iCount]["b1_weight"].ToString());
                    ws.Cells["AC" + iRow].Value = Convert.ToDouble(ds.Tables["BOF"].Rows[iCount]["b2_weight"].ToString());
                    ws.Cells["AE" + iRow].Value = Convert.ToDouble(ds.Tables["BOF"].Rows[iCount]["avg_weight"].ToString());
                    ws.Cells["AG" + iRow].Value = Convert.ToDouble(ds.Tables["BOF"].Rows[iCount]["iron_weight"].ToString());

                    // AA is total heats (furnace 1 + 2) and AD total output weight. Both feed the
                    // average and weighted formulas for rows 13 and 18.
                    ws.Cells["AA" + iRow].Formula = "=SUM(Y" + iRow + ":Z" + iRow + ")";
                    ws.Cells["AD" + iRow].Formula = "=SUM(AB" + iRow + ":AC" + iRow + ")";
                }
            }
            #endregion

            #region//精炼统计
            // Refining section from table LFRH. Sheet rows 21-24 map to rows 0-3 and 26-29 to rows
            // 4-7 (iRow 26 reads row 4); row 25 is the day subtotal.
            for (int iRow = 21; iRow <= 29; iRow++)
            {
                iCount = 0;
                if (iRow >= 21 && iRow <= 24)
                {
                    iCount = iRow - 21;
                }
                else if (iRow >= 26 && iRow <= 29)
                {
                    iCount = iRow - 22;
                }
                if (iRow != 25)
                {
                    ws.Cells["D" + iRow].Value = Convert.ToInt32(ds.Tables["LFRH"].Rows[iCount]["lf_count"].ToString());
                    ws.Cells["E" + iRow].Value = Convert.ToInt32(ds.Tables["LFRH"].Rows[iCount]["rh_count"].ToString());
                    ws.Cells["F" + iRow].Value = Convert.ToInt32(ds.Tables["LFRH"].Rows[iCount]["lfrh_count"].ToString());
                    // The 合计 column sums LF and RH counts only (D:E); the LF+RH duplex count in F
                    // is not included.
                    ws.Cells["H" + iRow].Formula = "=SUM(D" + iRow + ":E" + iRow + ")";
                }
            }
            #endregion

            #region//质检
            // Quality section from table QM, with the same 21-24 / 26-29 row mapping as refining.
            for (int iRow = 21; iRow <= 29; iRow++)
            {
                iCount = 0;
                if (iRow >= 21 && iRow <= 24)
                {
                    iCount = iRow - 21;
                }
                else if (iRow >= 26 && iRow <= 29)
                {
                    iCount = iRow - 22;
                }
                if (iRow != 25)
                {
                    // Scrap weight goes to Q and pass percent to S; the S values are later
                    // weighted by casting output in S25 and S30.
                    ws.Cells["Q" + iRow].Value = Convert.ToDouble(ds.Tables["QM"].Rows[iCount]["notpass_weight"].ToString());
                    ws.Cells["S" + iRow].Value = Convert.ToDouble(ds.Tables["QM"].Rows[iCount]["pass_percent"].ToString());
                }
            }
            #endregion

            #region//连铸统计
            // Casting section from table CC. Sheet rows 33-36 map to rows 0-3 and 38-41 to rows
            // 4-7 (iRow 38 reads row 4); rows 37 and 42 are subtotals.
            for (int iRow = 33; iRow <= 41; iRow++)
            {
                iCount = 0;
                if (iRow >= 33 && iRow <= 36)
                {
                    iCount = iRow - 33;
                }
                else if (iRow >= 38 && iRow <= 41)
                {
                    iCount = iRow - 34;
                }
                if (iRow != 37)
                {
                    // Cast counts go to C/D and tapped heats to F/G, one column per machine.
                    ws.Cells["C" + iRow].Value = Convert.ToDouble(ds.Tables["CC"].Rows[iCount]["c1_castcount"].ToString());
                    ws.Cells["D" + iRow].Value = Convert.ToDouble(ds.Tables["CC"].Rows[iCount]["c2_castcount"].ToString());
                    ws.Cells["F" + iRow].Value = Convert.ToDouble(ds.Tables["CC"].Rows[iCount]["c1_slabcount"].ToString());
                    ws.Cells["G" + iRow].Value = Convert.ToDouble(ds.Tables["CC"].Rows[iCount]["c2_slabcount"].ToString());
                    // Per-machine output weight goes to O and Q; the same two values are written
                    // again into AA and AB below for the warehoused-output triple.
                    ws.Cells["O" + iRow].Value = Convert.ToDouble(ds.Tables["CC"].Rows[iCount]["c1_weight"].ToString());
                    ws.Cells["Q" + iRow].Value = Convert.ToDouble(ds.Tables["CC"].Rows[iCount]["c2_weight"].ToString());

                    // Per-machine pass percent goes to U/V and cut-to-length percent to X/Y; the
                    // formula section weights both by O and Q.
                    ws.Cells["U" + iRow].Value = Convert.ToDouble(ds.Tables["CC"].Rows[iCount]["c1_passpercent"].ToString());
                    ws.Cells["V" + iRow].Value = Convert.ToDouble(ds.Tables["CC"].Rows[iCount]["c2_passpercent"].ToString());

                    ws.Cells["X" + iRow].Value = Convert.ToDouble(ds.Tables["CC"].Rows[iCount]["c1_mixpercent"].ToString());
                    ws.Cells["Y" + iRow].Value = Convert.ToDouble(ds.Tables["CC"].Rows[iCount]["c2_mixpercent"].ToString());

                    ws.Cells["AA" + iRow].Value = Convert.ToDouble(ds.Tables["CC"].Rows[iCount]["c1_weight"].ToString());
                    ws.Cells["AB" + iRow].Value = Convert.ToDouble(ds.Tables["CC"].Rows[iCount]["c2_weight"].ToString());

                    ws.Cells["AE" + iRow].Value = Convert.ToDouble(ds.Tables["CC"].Rows[iCount]["c1_castreturncount"].ToString());
                    ws.Cells["AF" + iRow].Value = Convert.ToDouble(ds.Tables["CC"].Rows[iCount]["c2_castreturncount"].ToString());


                    // Per-row totals of the machine pairs: E = C + D casts, H = F + G heats.
                    ws.Cells["E" + iRow].Formula = "=SUM(C" + iRow + ":D" + iRow + ")";
                    ws.Cells["H" + iRow].Formula = "=SUM(F" + iRow + ":G" + iRow + ")";


                    // The range O:Q also covers P, which is part of the merged O:P cell and gets
                    // no value, so the total is O plus Q. For example, 1200 and 800 give 2000.
                    ws.Cells["S" + iRow].Formula = "=SUM(O" + iRow + ":Q" + iRow + ")";

                    // AC totals warehoused output, and AG totals cast returns, for each shift row.
                    ws.Cells["AC" + iRow].Formula = "=SUM(AA" + iRow + ":AB" + iRow + ")";

                    ws.Cells["AG" + iRow].Formula = "=SUM(AE" + iRow + ":AF" + iRow + ")";

                }
            }
            #endregion

            #region//值班长记录
            ws.Cells["D3"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["planwt_month"]);
            ws.Cells["D4"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["planwt_today"]);
            ws.Cells["D5"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["avgplanwt_month"]);
            ws.Cells["D6"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["avgplanwt_today"]);
            ws.Cells["J3"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["month_wt"]);
            ws.Cells["J4"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["avgday_wt"]);
            ws.Cells["J5"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["in_wt"]);
            ws.Cells["J6"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["actprofit_wt"]);
            ws.Cells["P3"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["planwt_year"]);
            ws.Cells["P4"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["monthbefore_wt"]);
            ws.Cells["P5"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["todaybefore_wt"]);
            ws.Cells["P6"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["planprofit_wt"]);
            // Remaining-plan values fill U3..U6, next to their labels in S:T and their units in
            // column W.
            ws.Cells["U3"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["remaindays"]);
            ws.Cells["U4"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["remain_wt"]);
            ws.Cells["U5"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["dyasneed_wt"]);
            ws.Cells["U6"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["todaybefore_passpercent"]);
            // Z3..Z6 are converter profit for shifts 甲, 乙, 丙, 丁 in that order, matching the labels
            // in Y3..Y6. AD3..AD6 follow the same order for casting.
            ws.Cells["Z3"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["profit_wt1"]);
            ws.Cells["Z4"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["profit_wt2"]);
            ws.Cells["Z5"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["profit_wt3"]);
            ws.Cells["Z6"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["profit_wt4"]);
            ws.Cells["AD3"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["profit_ccwt1"]);
            ws.Cells["AD4"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["profit_ccwt2"]);
            ws.Cells["AD5"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["profit_ccwt3"]);
            ws.Cells["AD6"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["profit_ccwt4"]);
            // These overwrite the "t" unit text that CreatDayReport placed in AF4 and AF6.
            ws.Cells["AF4"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["todayprofit_wt"]);
            ws.Cells["AF6"].Value = Convert.ToDouble(ds.Tables["HEAD"].Rows[0]["totalprofit_wt"]);
            #endregion

            #region//公式填充

            //铁水统计公式
            ws.Cells["J13"].Formula = "=D13+F13-H13";
            // Hot-metal balance for J13 and J18: stock = previous stock + received − sent out. For
            // example, D13 = 500, F13 = 3000 and H13 = 2800 give 700.
            ws.Cells["J18"].Formula = "=D18+F18-H18";

            //转炉统计公式
            ws.Cells["Y13"].Formula = "=SUM(Y9:Y12)";
            // Converter day totals: each column sums its four shift rows 9-12, and AA13 is the
            // heat total used by the ratio formulas.
            ws.Cells["Z13"].Formula = "=SUM(Z9:Z12)";
            ws.Cells["AA13"].Formula = "=SUM(AA9:AA12)";
            ws.Cells["AB13"].Formula = "=SUM(AB9:AB12)";
            ws.Cells["AC13"].Formula = "=SUM(AC9:AC12)";
            ws.Cells["AD13"].Formula = "=SUM(AD9:AD12)";
            // Average output per heat = total weight / total heats, rounded to 3 decimals. For
            // example, 8400 / 40 gives 210.000.
            ws.Cells["AE13"].Formula = "=round(AD13/AA13,3)";
            // Iron charge per heat is averaged by heat count, not by a plain mean. For example,
            // AA9 = 10 at 190 and AA10 = 30 at 200, with the other shifts zero, give (1900 + 6000)
            // / 40 = 197.5.
            ws.Cells["AG13"].Formula = "=ROUND((AG9*AA9+AA10*AG10+AA11*AG11+AA12*AG12)/AA13,3)";

            ws.Cells["Y18"].Formula = "=SUM(Y14:Y17)";
            ws.Cells["Z18"].Formula = "=SUM(Z14:Z17)";
            ws.Cells["AA18"].Formula = "=SUM(AA14:AA17)";
            ws.Cells["AB18"].Formula = "=SUM(AB14:AB17)";
            ws.Cells["AC18"].Formula = "=SUM(AC14:AC17)";
            ws.Cells["AD18"].Formula = "=SUM(AD14:AD17)";
            ws.Cells["AE18"].Formula = "=round(AD18/AA18,3)";
            // The monthly version of the same weighted average over rows 14-17, divided by the
            // monthly heat total AA18.
            ws.Cells["AG18"].Formula = "=ROUND((AG14*AA14+AA15*AG15+AA16*AG16+AA17*AG17)/AA18,3)";

            //脱硫
            ws.Cells["N13"].Formula = "=SUM(N9:N12)";
            // Desulfurization totals sum the shift rows 9-12; U13 then divides the summed ladle
            // count by AA13, like the per-row ratios.
            ws.Cells["P13"].Formula = "=SUM(P9:P12)";
            ws.Cells["R13"].Formula = "=SUM(R9:R12)";
            ws.Cells["T13"].Formula = "=SUM(T9:T12)";
            ws.Cells["U13"].Formula = "=ROUND(T13/AA13,2)";

            ws.Cells["N18"].Formula = "=SUM(N14:N17)";
            ws.Cells["P18"].Formula = "=SUM(P14:P17)";
            ws.Cells["R18"].Formula = "=SUM(R14:R17)";
            ws.Cells["T18"].Formula = "=SUM(T14:T17)";
            // The monthly ratio uses the monthly totals T18 and AA18.
            ws.Cells["U18"].Formula = "=ROUND(T18/AA18,2)";

            //精炼
            ws.Cells["D25"].Formula = "=SUM(D21:D24)";
            // Refining day and month totals over rows 21-24 and 26-29, including the H 合计 column.
            ws.Cells["E25"].Formula = "=SUM(E21:E24)";
            ws.Cells["F25"].Formula = "=SUM(F21:F24)";
            ws.Cells["H25"].Formula = "=SUM(H21:H24)";

            ws.Cells["D30"].Formula = "=SUM(D26:D29)";
            ws.Cells["E30"].Formula = "=SUM(E26:E29)";
            ws.Cells["F30"].Formula = "=SUM(F26:F29)";
            ws.Cells["H30"].Formula = "=SUM(H26:H29)";

            //质检
            ws.Cells["Q25"].Formula = "=SUM(Q21:Q24)";
            // Returned and scrap totals for the day; O21..O24 are never written by this method, so
            // O25 sums whatever the sheet holds there.
            ws.Cells["O25"].Formula = "=SUM(O21:O24)";
            // The day pass rate is weighted by each shift's casting output in S33..S36 and divided
            // by their total S37. For example, 99% on 1500 t and 97% on 500 t give 98.5.
            ws.Cells["S25"].Formula = "=ROUND((S21*S33+S22*S34+S23*S35+S24*S36)/S37,2)";

            ws.Cells["O30"].Formula = "=SUM(O26:O29)";
            ws.Cells["Q30"].Formula = "=SUM(Q26:Q29)";
            // The monthly pass rate uses the monthly casting rows 38-41 and total S42 as weights.
            ws.Cells["S30"].Formula = "=ROUND((S26*S38+S27*S39+S28*S40+S29*S41)/S42,2)";

            //连铸
            ws.Cells["C37"].Formula = "=SUM(C33:C36)";
            // Casting subtotals sum the four shift rows; E37, H37, S37, AC37 and AG37 then add the
            // two machine subtotals, which equals summing their per-row totals.
            ws.Cells["D37"].Formula = "=SUM(D33:D36)";
            ws.Cells["E37"].Formula = "=SUM(C37:D37)";
            ws.Cells["F37"].Formula = "=SUM(F33:F36)";
            ws.Cells["G37"].Formula = "=SUM(G33:G36)";
            ws.Cells["H37"].Formula = "=SUM(F37:G37)";
            ws.Cells["I37"].Formula = "=SUM(I33:I36)";
            ws.Cells["J37"].Formula = "=SUM(J33:J36)";
            ws.Cells["K37"].Formula = "=SUM(K33:K36)";
            ws.Cells["L37"].Formula = "=SUM(L33:L36)";
            ws.Cells["M37"].Formula = "=SUM(M33:M36)";
            ws.Cells["N37"].Formula = "=SUM(N33:N36)";
            ws.Cells["O37"].Formula = "=SUM(O33:O36)";
            ws.Cells["Q37"].Formula = "=SUM(Q33:Q36)";
            // S37 relies on the same O:Q range as the per-row totals, so it is O37 plus Q37.
            ws.Cells["S37"].Formula = "=SUM(O37:Q37)";
            ws.Cells["AA37"].Formula = "=SUM(AA33:AA36)";
            ws.Cells["AB37"].Formula = "=SUM(AB33:AB36)";
            ws.Cells["AC37"].Formula = "=SUM(AA37:AB37)";
            ws.Cells["AE37"].Formula = "=SUM(AE33:AE36)";
            ws.Cells["AF37"].Formula = "=SUM(AF33:AF36)";
            ws.Cells["AG37"].Formula = "=SUM(AE37:AF37)";

            ws.Cells["C42"].Formula = "=SUM(C38:C41)";
            ws.Cells["D42"].Formula = "=SUM(D38:D41)";
            ws.Cells["E42"].Formula = "=SUM(C42:D42)";
            ws.Cells["F42"].Formula = "=SUM(F38:F41)";
            ws.Cells["G42"].Formula = "=SUM(G38:G41)";
            ws.Cells["H42"].Formula = "=SUM(F42:G42)";
            ws.Cells["I42"].Formula = "=SUM(I38:I41)";
            ws.Cells["J42"].Formula = "=SUM(J38:J41)";
            ws.Cells["K42"].Formula = "=SUM(K38:K41)";
            ws.Cells["L42"].Formula = "=SUM(L38:L41)";
            ws.Cells["M42"].Formula = "=SUM(M38:M41)";
            ws.Cells["N42"].Formula = "=SUM(N38:N41)";
            ws.Cells["O42"].Formula = "=SUM(O38:O41)";
            ws.Cells["Q42"].Formula = "=SUM(Q38:Q41)";
            ws.Cells["S42"].Formula = "=SUM(O42:Q42)";
            ws.Cells["AA42"].Formula = "=SUM(AA38:AA41)";
            ws.Cells["AB42"].Formula = "=SUM(AB38:AB41)";
            ws.Cells["AC42"].Formula = "=SUM(AA42:AB42)";
            ws.Cells["AE42"].Formula = "=SUM(AE38:AE41)";
            ws.Cells["AF42"].Formula = "=SUM(AF38:AF41)";
            ws.Cells["AG42"].Formula = "=SUM(AE42:AF42)";

            // Combined pass rate per row, weighted by each machine's output. For example, U33 = 99
            // on O33 = 1200 and V33 = 98 on Q33 = 800 give (118800 + 78400) / 2000 = 98.6. A row
            // with zero output shows a division error.
            ws.Cells["W33"].Formula = "=round((U33*O33+V33*Q33)/S33,2)";
            ws.Cells["W34"].Formula = "=round((U34*O34+V34*Q34)/S34,2)";
            ws.Cells["W35"].Formula = "=round((U35*O35+V35*Q35)/S35,2)";
            ws.Cells["W36"].Formula = "=round((U36*O36+V36*Q36)/S36,2)";
            ws.Cells["W37"].Formula = "=round((U37*O37+V37*Q37)/S37,2)";
            ws.Cells["W38"].Formula = "=round((U38*O38+V38*Q38)/S38,2)";
            ws.Cells["W39"].Formula = "=round((U39*O39+V39*Q39)/S39,2)";
            ws.Cells["W40"].Formula = "=round((U40*O40+V40*Q40)/S40,2)";
            ws.Cells["W41"].Formula = "=round((U41*O41+V41*Q41)/S41,2)";
            ws.Cells["W42"].Formula = "=round((U42*O42+V42*Q42)/S42,2)";

            // Cut-to-length rate combined in the same way from X and Y, weighted by O and Q and
            // divided by S.
            ws.Cells["Z33"].Formula = "=round((X33*O33+Y33*Q33)/S33,2)";
            ws.Cells["Z34"].Formula = "=round((X34*O34+Y34*Q34)/S34,2)";
            ws.Cells["Z35"].Formula = "=round((X35*O35+Y35*Q35)/S35,2)";
            ws.Cells["Z36"].Formula = "=round((X36*O36+Y36*Q36)/S36,2)";
            ws.Cells["Z37"].Formula = "=round((X37*O37+Y37*Q37)/S37,2)";
            ws.Cells["Z38"].Formula = "=round((X38*O38+Y38*Q38)/S38,2)";
            ws.Cells["Z39"].Formula = "=round((X39*O39+Y39*Q39)/S39,2)";
            ws.Cells["Z40"].Formula = "=round((X40*O40+Y40*Q40)/S40,2)";
            ws.Cells["Z41"].Formula = "=round((X41*O41+Y41*Q41)/S41,2)";
            ws.Cells["Z42"].Formula = "=round((X42*O42+Y42*Q42)/S42,2)";

            // Machine 1's subtotal pass rate is the output-weighted average of its four shift
            // rates, not their sum.
            ws.Cells["U37"].Formula = "=round((U33*O33+U34*O34+U35*O35+U36*O36)/O37,2)";
            ws.Cells["U42"].Formula = "=round((U38*O38+U39*O39+U40*O40+U41*O41)/O42,2)";

            // Machine 2's subtotal pass rate, weighted by column Q.
            ws.Cells["V37"].Formula = "=round((V33*Q33+V34*Q34+V35*Q35+V36*Q36)/Q37,2)";
            ws.Cells["V42"].Formula = "=round((V38*Q38+V39*Q39+V40*Q40+V41*Q41)/Q42,2)";

            // Machine 1's cut-to-length subtotal rates, weighted by O, for the day and month
            // groups.
            ws.Cells["X37"].Formula = "=ROUND((X33*O33+X34*O34+X35*O35+X36*O36)/O37,2)";
            ws.Cells["X42"].Formula = "=ROUND((X38*O38+X39*O39+X40*O40+X41*O41)/O42,2)";

            // Machine 2's cut-to-length subtotal rates, weighted by Q.
            ws.Cells["Y37"].Formula = "=ROUND((Y33*Q33+Y34*Q34+Y35*Q35+Y36*Q36)/Q37,2)";
            ws.Cells["Y42"].Formula = "=ROUND((Y38*Q38+Y39*Q39+Y40*Q40+Y41*Q41)/Q42,2)";
            #endregion

        }

        /// <summary>
        /// Lists the BOF_SIGN rows on the second sheet, one grade per row. Column 0 is the grade
        /// name, columns 1-4 are the four shifts for the day and columns 5-8 the four shifts for
        /// the month. Each written row also gets a day and a month SUM formula.
        /// </summary>
        public static void FillSGSignDataToExcel(ref ExcelWorksheet ws, DataSet ds)
        {
            // Zero rows leave the table body empty; the headers drawn by CreatDayReport remain.
            int iTotalCount = ds.Tables["BOF_SIGN"].Rows.Count;
            for (int iCount = 0; iCount < iTotalCount; iCount++)
            {
                // The first 70 rows fill the left table at sheet rows 5..74, the bordered range
                // prepared in CreatDayReport.
                if (iCount < 70)
                {
                    // iCount + 5 converts the zero-based table row into a sheet row below the two
                    // header rows, so iCount 0 lands on row 5.
                    ws.Cells["B" + (iCount + 5).ToString()].Value = ds.Tables["BOF_SIGN"].Rows[iCount][0].ToString();
                    // Fields 1-4 are parsed from text; an empty string raises FormatException and
                    // stops the whole report.
                    ws.Cells["C" + (iCount + 5).ToString()].Value = Convert.ToDouble(ds.Tables["BOF_SIGN"].Rows[iCount][1].ToString());
                    ws.Cells["D" + (iCount + 5).ToString()].Value = Convert.ToDouble(ds.Tables["BOF_SIGN"].Rows[iCount][2].ToString());
                    ws.Cells["E" + (iCount + 5).ToString()].Value = Convert.ToDouble(ds.Tables["BOF_SIGN"].Rows[iCount][3].ToString());
                    ws.Cells["F" + (iCount + 5).ToString()].Value = Convert.ToDouble(ds.Tables["BOF_SIGN"].Rows[iCount][4].ToString());
                    // Fields 5-8 go to H..K, skipping G, which holds the day subtotal formula.
                    ws.Cells["H" + (iCount + 5).ToString()].Value = Convert.ToDouble(ds.Tables["BOF_SIGN"].Rows[iCount][5].ToString());
                    ws.Cells["I" + (iCount + 5).ToString()].Value = Convert.ToDouble(ds.Tables["BOF_SIGN"].Rows[iCount][6].ToString());
                    ws.Cells["J" + (iCount + 5).ToString()].Value = Convert.ToDouble(ds.Tables["BOF_SIGN"].Rows[iCount][7].ToString());
                    ws.Cells["K" + (iCount + 5).ToString()].Value = Convert.ToDouble(ds.Tables["BOF_SIGN"].Rows[iCount][8].ToString());

                    // G sums the four day-shift cells and L the four month-shift cells of the same
                    // row.
                    ws.Cells["G" + (iCount + 5).ToString()].Formula = "=SUM(C" + (iCount + 5) + ":F" + (iCount + 5) + ")";
                    ws.Cells["L" + (iCount + 5).ToString()].Formula = "=SUM(H" + (iCount + 5) + ":K" + (iCount + 5) + ")";
                }
                else
                {
                    // Overflow rows move to the right table starting again at sheet row 5, because
                    // iCount − 65 maps 70 to 5 and 139 to 74. From index 140 on, rows fall below
                    // row 74, outside the bordered range.
                    ws.Cells["N" + (iCount - 65).ToString()].Value = ds.Tables["BOF_SIGN"].Rows[iCount][0].ToString();
                    ws.Cells["O" + (iCount - 65).ToString()].Value = Convert.ToDouble(ds.Tables["BOF_SIGN"].Rows[iCount][1].ToString());
                    ws.Cells["P" + (iCount - 65).ToString()].Value = Convert.ToDouble(ds.Tables["BOF_SIGN"].Rows[iCount][2].ToString());
                    ws.Cells["Q" + (iCount - 65).ToString()].Value = Convert.ToDouble(ds.Tables["BOF_SIGN"].Rows[iCount][3].ToString());
                    ws.Cells["R" + (iCount - 65).ToString()].Value = Convert.ToDouble(ds.Tables["BOF_SIGN"].Rows[iCount][4].ToString());
                    ws.Cells["T" + (iCount - 65).ToString()].Value = Convert.ToDouble(ds.Tables["BOF_SIGN"].Rows[iCount][5].ToString());
                    ws.Cells["U" + (iCount - 65).ToString()].Value = Convert.ToDouble(ds.Tables["BOF_SIGN"].Rows[iCount][6].ToString());
                    ws.Cells["V" + (iCount - 65).ToString()].Value = Convert.ToDouble(ds.Tables["BOF_SIGN"].Rows[iCount][7].ToString());
                    ws.Cells["W" + (iCount - 65).ToString()].Value = Convert.ToDouble(ds.Tables["BOF_SIGN"].Rows[iCount][8].ToString());

                    // The right table's subtotals mirror the left: S sums O..R (day) and X sums
                    // T..W (month).
                    ws.Cells["S" + (iCount - 65).ToString()].Formula = "=SUM(O" + (iCount - 65) + ":R" + (iCount - 65) + ")";
                    ws.Cells["X" + (iCount - 65).ToString()].Formula = "=SUM(T" + (iCount - 65) + ":W" + (iCount - 65) + ")";
                }
            }
        }
    }
}
