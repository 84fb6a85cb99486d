/*
 * Builds a fixed-layout weight report table from three source tables in the input DataSet.
 * FormatMonthReporter reads MIDMMSMR3, SUMMMSMR3 and MMSMR3 purely by row position and copies four
 * weight figures per row into a new table named mmsmr3, in a set order. Section and subtotal rows
 * come from MIDMMSMR3 and SUMMMSMR3, and the indented detail rows under them come from MMSMR3 in
 * sequence. Some rows are written with constant zeros. The new table is appended to the caller's
 * second DataSet, so the output layout depends on the row order of the sources, not on any keys in
 * them.
 */
using System;
using System.Data;

namespace BL
{
    /// <summary>
    /// Has no fields, and its single method is static, so it is called without creating an
    /// instance.
    /// </summary>
    public class FormatRpt
    {
        /// <summary>
        /// ds must hold MIDMMSMR3 with at least 11 rows, SUMMMSMR3 with at least 10 rows and MMSMR3
        /// with at least 44 rows. Each needs the columns mon_weight, season_weight, year_weight and
        /// lastyear_weight, and MMSMR3 also needs sg_sign. A missing table, row or column makes an
        /// indexer throw partway through. dsFinal is only touched at the very end, so it is left
        /// unchanged in that case.
        /// </summary>
        public static DataSet FormatMonthReporter(DataSet ds,DataSet dsFinal)
        {
            #region 格式化月报
            // Output schema: SG_SIGN holds the row label, ST_NO holds a constant, and the four
            // double columns mirror the lowercase mon_weight, season_weight, year_weight and
            // lastyear_weight columns of the sources.
            DataTable dtFinal = new DataTable("mmsmr3");
            dtFinal.Columns.Add("SG_SIGN", typeof(string));
            dtFinal.Columns.Add("ST_NO", typeof(string));
            dtFinal.Columns.Add("MON_WEIGHT", typeof(double));
            dtFinal.Columns.Add("SEASON_WEIGHT", typeof(double));
            dtFinal.Columns.Add("YEAR_WEIGHT", typeof(double));
            dtFinal.Columns.Add("LASTYEAR_WEIGHT", typeof(double));
            // The first output row is a top heading whose four figures are fixed at zero rather
            // than read from any source table.
            DataRow drNew1 = dtFinal.NewRow();
            drNew1["SG_SIGN"] = "钢";
            // ST_NO receives the literal "t" in every output row, fixed and detail alike; nothing
            // in the sources is read for it.
            drNew1["ST_NO"] = "t";
            drNew1["MON_WEIGHT"] = 0;
            drNew1["SEASON_WEIGHT"] = 0;
            drNew1["YEAR_WEIGHT"] = 0;
            drNew1["LASTYEAR_WEIGHT"] = 0;
            // Rows are added in the order they are built, and that order is the report layout;
            // nothing later sorts or re-indexes dtFinal, so moving a block of code moves it in the
            // report.
            dtFinal.Rows.Add(drNew1);
            DataRow drNew2 = dtFinal.NewRow();
            drNew2["SG_SIGN"] = "一、按化学成分分";
            drNew2["ST_NO"] = "t";
            drNew2["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[9]["mon_weight"].ToString());
            drNew2["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[9]["season_weight"].ToString());
            drNew2["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[9]["year_weight"].ToString());
            drNew2["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[9]["lastyear_weight"].ToString());
            dtFinal.Rows.Add(drNew2);
            // MIDMMSMR3 is read out of order: the section total above uses its row 9, this group
            // total uses row 6 and the next subgroup uses row 0. Reordering that table's rows
            // therefore silently moves figures under different labels without any error.
            DataRow drNew3 = dtFinal.NewRow();
            drNew3["SG_SIGN"] = "1、非合金钢";
            drNew3["ST_NO"] = "t";
            drNew3["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[6]["mon_weight"].ToString());
            drNew3["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[6]["season_weight"].ToString());
            drNew3["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[6]["year_weight"].ToString());
            drNew3["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[6]["lastyear_weight"].ToString());
            dtFinal.Rows.Add(drNew3);
            DataRow drNew4 = dtFinal.NewRow();
            drNew4["SG_SIGN"] = "1.1 普通质量非合金钢";
            drNew4["ST_NO"] = "t";
            // Subgroup rows at this level come from MIDMMSMR3 rows 0, 1, 2, 3 and 4 in turn, while
            // the three numbered group totals come from rows 6, 7 and 8.
            drNew4["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[0]["mon_weight"].ToString());
            drNew4["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[0]["season_weight"].ToString());
            drNew4["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[0]["year_weight"].ToString());
            drNew4["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[0]["lastyear_weight"].ToString());
            dtFinal.Rows.Add(drNew4);
            DataRow drNew5 = dtFinal.NewRow();
            drNew5["SG_SIGN"] = "1.1.1一般用途碳素结构钢";
            drNew5["ST_NO"] = "t";
            // SUMMMSMR3 is consumed in ascending order, one row per third-level heading: row 0
            // here, then 1 through 9 further down, ending at the 3.2 heading.
            drNew5["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[0]["mon_weight"].ToString());
            drNew5["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[0]["season_weight"].ToString());
            drNew5["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[0]["year_weight"].ToString());
            drNew5["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[0]["lastyear_weight"].ToString());
            dtFinal.Rows.Add(drNew5);
            // Declared outside the loop and reassigned each pass; every pass still calls NewRow,
            // so each added row is a distinct object.
            DataRow drNew6;
            // Loop counters here are 1-based positions in the output table, and subtracting an
            // offset gives the MMSMR3 row: output rows 6 to 8 take MMSMR3 rows 0 to 2. The offset
            // is one more than the number of rows written so far that did not come from MMSMR3
            // (five here). Inserting or removing a fixed row before any loop means shifting its
            // bounds and its offset together.
            for (int i = 6; i <= 8; i++)
            {
                drNew6 = dtFinal.NewRow();
                // Twelve leading spaces indent the detail label under its heading; the fixed
                // labels carry their own leading spaces for the same visual nesting.
                drNew6["SG_SIGN"] = "            " + ds.Tables["MMSMR3"].Rows[i - 6]["sg_sign"].ToString();
                drNew6["ST_NO"] = "t";
                // The label and the figures of a detail row come from the same MMSMR3 row, so each
                // detail label always stays paired with its own numbers.
                drNew6["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 6]["mon_weight"].ToString());
                drNew6["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 6]["season_weight"].ToString());
                drNew6["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 6]["year_weight"].ToString());
                drNew6["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 6]["lastyear_weight"].ToString());
                dtFinal.Rows.Add(drNew6);
            }
            DataRow drNew7 = dtFinal.NewRow();
            drNew7["SG_SIGN"] = "1.2 优质非合金钢";
            drNew7["ST_NO"] = "t";
            // MIDMMSMR3 row 1 supplies this second subgroup of the first group.
            drNew7["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[1]["mon_weight"].ToString());
            drNew7["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[1]["season_weight"].ToString());
            drNew7["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[1]["year_weight"].ToString());
            drNew7["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[1]["lastyear_weight"].ToString());
            dtFinal.Rows.Add(drNew7);
            DataRow drNew8 = dtFinal.NewRow();
            drNew8["SG_SIGN"] = "1.2.1优质碳素结构钢";
            drNew8["ST_NO"] = "t";
            drNew8["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[1]["mon_weight"].ToString());
            drNew8["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[1]["season_weight"].ToString());
            drNew8["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[1]["year_weight"].ToString());
            drNew8["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[1]["lastyear_weight"].ToString());
            dtFinal.Rows.Add(drNew8);
            // These are output rows 11 to 14. The offset grows to 8 because drNew7 and drNew8 were
            // added since the last loop, so MMSMR3 rows 3 to 6 are read and the sequence continues
            // straight on from row 2.
            for (int i = 11; i <= 14; i++)
            {
                DataRow drNew9 = dtFinal.NewRow();
                drNew9["SG_SIGN"] = "            " + ds.Tables["MMSMR3"].Rows[i - 8]["sg_sign"].ToString();
                drNew9["ST_NO"] = "t";
                drNew9["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 8]["mon_weight"].ToString());
                drNew9["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 8]["season_weight"].ToString());
                drNew9["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 8]["year_weight"].ToString());
                drNew9["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 8]["lastyear_weight"].ToString());
                dtFinal.Rows.Add(drNew9);
            }
            // This heading has no source figures and is written with zeros, but it still occupies
            // output row 15, which is why the next loop's offset counts it.
            DataRow drNew10 = dtFinal.NewRow();
            drNew10["SG_SIGN"] = "1.2.2电工用非合金钢";
            drNew10["ST_NO"] = "t";
            drNew10["MON_WEIGHT"] = 0;
            drNew10["SEASON_WEIGHT"] = 0;
            drNew10["YEAR_WEIGHT"] = 0;
            drNew10["LASTYEAR_WEIGHT"] = 0;
            dtFinal.Rows.Add(drNew10);
            DataRow drNew11 = dtFinal.NewRow();
            drNew11["SG_SIGN"] = "1.2.3其它优质非合金钢";
            drNew11["ST_NO"] = "t";
            // SUMMMSMR3 row 2 feeds this heading, keeping that table's ascending order even though
            // a zero-filled row sits between this heading and the previous one.
            drNew11["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[2]["mon_weight"].ToString());
            drNew11["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[2]["season_weight"].ToString());
            drNew11["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[2]["year_weight"].ToString());
            drNew11["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[2]["lastyear_weight"].ToString());
            dtFinal.Rows.Add(drNew11);
            // 17 and 18 minus 10 give MMSMR3 rows 7 and 8, directly after the rows 3 to 6 used
            // above.
            for (int i = 17; i <= 18; i++)
            {
                DataRow drNew12 = dtFinal.NewRow();
                drNew12["SG_SIGN"] = "            " + ds.Tables["MMSMR3"].Rows[i - 10]["sg_sign"].ToString();
                drNew12["ST_NO"] = "t";
                drNew12["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 10]["mon_weight"].ToString());
                drNew12["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 10]["season_weight"].ToString());
                drNew12["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 10]["year_weight"].ToString());
                drNew12["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 10]["lastyear_weight"].ToString());
                dtFinal.Rows.Add(drNew12);
            }
            DataRow drNew13 = dtFinal.NewRow();
            drNew13["SG_SIGN"] = "2、低合金钢";
            drNew13["ST_NO"] = "t";
            // MIDMMSMR3 row 7 feeds the second numbered group total.
            drNew13["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[7]["mon_weight"].ToString());
            drNew13["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[7]["season_weight"].ToString());
            drNew13["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[7]["year_weight"].ToString());
            drNew13["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[7]["lastyear_weight"].ToString());
            dtFinal.Rows.Add(drNew13);
            DataRow drNew14 = dtFinal.NewRow();
            drNew14["SG_SIGN"] = "2.1 普通质量低合金钢";
            drNew14["ST_NO"] = "t";
            // MIDMMSMR3 row 2 feeds the first subgroup of the second group.
            drNew14["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[2]["mon_weight"].ToString());
            drNew14["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[2]["season_weight"].ToString());
            drNew14["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[2]["year_weight"].ToString());
            drNew14["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[2]["lastyear_weight"].ToString());
            dtFinal.Rows.Add(drNew14);
            DataRow drNew15 = dtFinal.NewRow();
            drNew15["SG_SIGN"] = "2.1.1一般低合金结构钢";
            drNew15["ST_NO"] = "t";
            drNew15["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[3]["mon_weight"].ToString());
            drNew15["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[3]["season_weight"].ToString());
            drNew15["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[3]["year_weight"].ToString());
            drNew15["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[3]["lastyear_weight"].ToString());
            dtFinal.Rows.Add(drNew15);
            // 22 to 24 minus 13 read MMSMR3 rows 9 to 11; the offset of 13 counts the twelve fixed
            // rows added so far plus one.
            for (int i = 22; i <= 24; i++)
            {
                DataRow drNew16 = dtFinal.NewRow();
                drNew16["SG_SIGN"] = "            " + ds.Tables["MMSMR3"].Rows[i - 13]["sg_sign"].ToString();
                drNew16["ST_NO"] = "t";
                drNew16["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 13]["mon_weight"].ToString());
                drNew16["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 13]["season_weight"].ToString());
                drNew16["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 13]["year_weight"].ToString());
                drNew16["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 13]["lastyear_weight"].ToString());
                dtFinal.Rows.Add(drNew16);
            }
            // Another zero-filled heading; together with drNew18 and drNew19 it raises the next
            // loop's offset from 13 to 16.
            DataRow drNew17 = dtFinal.NewRow();
            drNew17["SG_SIGN"] = "2.1.2低合金钢筋钢";
            drNew17["ST_NO"] = "t";
            drNew17["MON_WEIGHT"] = 0;
            drNew17["SEASON_WEIGHT"] = 0;
            drNew17["YEAR_WEIGHT"] = 0;
            drNew17["LASTYEAR_WEIGHT"] = 0;
            dtFinal.Rows.Add(drNew17);
            DataRow drNew18 = dtFinal.NewRow();
            drNew18["SG_SIGN"] = "2.2优质低合金钢";
            drNew18["ST_NO"] = "t";
            // MIDMMSMR3 row 3 feeds the second subgroup of the second group.
            drNew18["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[3]["mon_weight"].ToString());
            drNew18["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[3]["season_weight"].ToString());
            drNew18["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[3]["year_weight"].ToString());
            drNew18["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[3]["lastyear_weight"].ToString());
            dtFinal.Rows.Add(drNew18);
            DataRow drNew19 = dtFinal.NewRow();
            drNew19["SG_SIGN"] = "2.2.1优质低合金结构钢";
            drNew19["ST_NO"] = "t";
            drNew19["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[4]["mon_weight"].ToString());
            drNew19["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[4]["season_weight"].ToString());
            drNew19["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[4]["year_weight"].ToString());
            drNew19["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[4]["lastyear_weight"].ToString());
            dtFinal.Rows.Add(drNew19);
            // This is the longest fixed detail block: output rows 28 to 35 read MMSMR3 rows 12 to
            // 19.
            for (int i = 28; i <= 35; i++)
            {
                DataRow drNew20 = dtFinal.NewRow();
                drNew20["SG_SIGN"] = "            " + ds.Tables["MMSMR3"].Rows[i - 16]["sg_sign"].ToString();
                drNew20["ST_NO"] = "t";
                drNew20["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 16]["mon_weight"].ToString());
                drNew20["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 16]["season_weight"].ToString());
                drNew20["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 16]["year_weight"].ToString());
                drNew20["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 16]["lastyear_weight"].ToString());
                dtFinal.Rows.Add(drNew20);
            }
            DataRow drNew21 = dtFinal.NewRow();
            drNew21["SG_SIGN"] = "2.2.2低合金耐候钢";
            drNew21["ST_NO"] = "t";
            // SUMMMSMR3 row 5 feeds this heading, which takes the output position just before the
            // next loop's first row.
            drNew21["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[5]["mon_weight"].ToString());
            drNew21["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[5]["season_weight"].ToString());
            drNew21["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[5]["year_weight"].ToString());
            drNew21["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[5]["lastyear_weight"].ToString());
            dtFinal.Rows.Add(drNew21);
            // 37 and 38 minus 17 give MMSMR3 rows 20 and 21.
            for (int i = 37; i <= 38; i++)
            {
                DataRow drNew22 = dtFinal.NewRow();
                drNew22["SG_SIGN"] = "            " + ds.Tables["MMSMR3"].Rows[i - 17]["sg_sign"].ToString();
                drNew22["ST_NO"] = "t";
                drNew22["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 17]["mon_weight"].ToString());
                drNew22["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 17]["season_weight"].ToString());
                drNew22["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 17]["year_weight"].ToString());
                drNew22["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 17]["lastyear_weight"].ToString());
                dtFinal.Rows.Add(drNew22);
            }
            DataRow drNew23 = dtFinal.NewRow();
            drNew23["SG_SIGN"] = "2.2.3输油、输气管线用低合金钢";
            drNew23["ST_NO"] = "t";
            // SUMMMSMR3 row 6 feeds this heading.
            drNew23["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[6]["mon_weight"].ToString());
            drNew23["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[6]["season_weight"].ToString());
            drNew23["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[6]["year_weight"].ToString());
            drNew23["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[6]["lastyear_weight"].ToString());
            dtFinal.Rows.Add(drNew23);
            // 40 to 45 minus 18 give MMSMR3 rows 22 to 27.
            for (int i = 40; i <= 45; i++)
            {
                DataRow drNew24 = dtFinal.NewRow();
                drNew24["SG_SIGN"] = "            " + ds.Tables["MMSMR3"].Rows[i - 18]["sg_sign"].ToString();
                drNew24["ST_NO"] = "t";
                drNew24["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 18]["mon_weight"].ToString());
                drNew24["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 18]["season_weight"].ToString());
                drNew24["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 18]["year_weight"].ToString());
                drNew24["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 18]["lastyear_weight"].ToString());
                dtFinal.Rows.Add(drNew24);
            }
            DataRow drNew25 = dtFinal.NewRow();
            drNew25["SG_SIGN"] = "2.2.4其他优质低合金钢（船板用钢）";
            drNew25["ST_NO"] = "t";
            // SUMMMSMR3 row 7 feeds this heading.
            drNew25["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[7]["mon_weight"].ToString());
            drNew25["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[7]["season_weight"].ToString());
            drNew25["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[7]["year_weight"].ToString());
            drNew25["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[7]["lastyear_weight"].ToString());
            dtFinal.Rows.Add(drNew25);
            // 47 to 51 minus 19 give MMSMR3 rows 28 to 32.
            for (int i = 47; i <= 51; i++)
            {
                DataRow drNew26 = dtFinal.NewRow();
                drNew26["SG_SIGN"] = "            " + ds.Tables["MMSMR3"].Rows[i - 19]["sg_sign"].ToString();
                drNew26["ST_NO"] = "t";
                drNew26["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 19]["mon_weight"].ToString());
                drNew26["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 19]["season_weight"].ToString());
                drNew26["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 19]["year_weight"].ToString());
                drNew26["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 19]["lastyear_weight"].ToString());
                dtFinal.Rows.Add(drNew26);
            }
            DataRow drNew27 = dtFinal.NewRow();
            drNew27["SG_SIGN"] = "3、合金钢（不含不锈钢）";
            drNew27["ST_NO"] = "t";
            // MIDMMSMR3 row 8 feeds the third numbered group total.
            drNew27["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[8]["mon_weight"].ToString());
            drNew27["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[8]["season_weight"].ToString());
            drNew27["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[8]["year_weight"].ToString());
            drNew27["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[8]["lastyear_weight"].ToString());
            dtFinal.Rows.Add(drNew27);
            DataRow drNew28 = dtFinal.NewRow();
            drNew28["SG_SIGN"] = "3.1 优质合金钢";
            drNew28["ST_NO"] = "t";
            // MIDMMSMR3 row 4 feeds the only subgroup of the third group that is read from
            // MIDMMSMR3.
            drNew28["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[4]["mon_weight"].ToString());
            drNew28["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[4]["season_weight"].ToString());
            drNew28["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[4]["year_weight"].ToString());
            drNew28["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[4]["lastyear_weight"].ToString());
            dtFinal.Rows.Add(drNew28);
            DataRow drNew29 = dtFinal.NewRow();
            drNew29["SG_SIGN"] = "3.1.1合金结构钢";
            drNew29["ST_NO"] = "t";
            // SUMMMSMR3 row 8 feeds this heading.
            drNew29["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[8]["mon_weight"].ToString());
            drNew29["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[8]["season_weight"].ToString());
            drNew29["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[8]["year_weight"].ToString());
            drNew29["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[8]["lastyear_weight"].ToString());
            dtFinal.Rows.Add(drNew29);
            // 55 to 60 minus 22 give MMSMR3 rows 33 to 38.
            for (int i = 55; i <= 60; i++)
            {
                DataRow drNew30 = dtFinal.NewRow();
                drNew30["SG_SIGN"] = "            " + ds.Tables["MMSMR3"].Rows[i - 22]["sg_sign"].ToString();
                drNew30["ST_NO"] = "t";
                drNew30["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 22]["mon_weight"].ToString());
                drNew30["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 22]["season_weight"].ToString());
                drNew30["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 22]["year_weight"].ToString());
                drNew30["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 22]["lastyear_weight"].ToString());
                dtFinal.Rows.Add(drNew30);
            }
            DataRow drNew31 = dtFinal.NewRow();
            drNew31["SG_SIGN"] = "3.2 半工艺电工钢";
            drNew31["ST_NO"] = "t";
            // This second-level heading takes its figures from SUMMMSMR3 row 9, the last row of
            // that table read here, rather than from MIDMMSMR3 like the other second-level
            // headings.
            drNew31["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[9]["mon_weight"].ToString());
            drNew31["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[9]["season_weight"].ToString());
            drNew31["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[9]["year_weight"].ToString());
            drNew31["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["SUMMMSMR3"].Rows[9]["lastyear_weight"].ToString());
            dtFinal.Rows.Add(drNew31);
            // 62 to 66 minus 23 give MMSMR3 rows 39 to 43. After this loop, MMSMR3 rows 0 to 43
            // have each been used exactly once and in order, and this is the highest index that
            // must exist.
            for (int i = 62; i <= 66; i++)
            {
                DataRow drNew32 = dtFinal.NewRow();
                drNew32["SG_SIGN"] = "            " + ds.Tables["MMSMR3"].Rows[i - 23]["sg_sign"].ToString();
                drNew32["ST_NO"] = "t";
                drNew32["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 23]["mon_weight"].ToString());
                drNew32["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 23]["season_weight"].ToString());
                drNew32["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 23]["year_weight"].ToString());
                drNew32["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i - 23]["lastyear_weight"].ToString());
                dtFinal.Rows.Add(drNew32);
            }
            DataRow drNew33 = dtFinal.NewRow();
            drNew33["SG_SIGN"] = "二、按状态分";
            drNew33["ST_NO"] = "t";
            // MIDMMSMR3 row 10 feeds this section total. The same row is read again for drNew51
            // below, so those two output rows always show identical figures.
            drNew33["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[10]["mon_weight"].ToString());
            drNew33["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[10]["season_weight"].ToString());
            drNew33["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[10]["year_weight"].ToString());
            drNew33["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[10]["lastyear_weight"].ToString());
            dtFinal.Rows.Add(drNew33);
            // Four zero-filled labels with growing indentation follow; none of them reads a source
            // table.
            DataRow drNew46 = dtFinal.NewRow();
            drNew46["SG_SIGN"] = "  炼钢产品（钢坯）";
            drNew46["ST_NO"] = "t";
            drNew46["MON_WEIGHT"] = 0;
            drNew46["SEASON_WEIGHT"] = 0;
            drNew46["YEAR_WEIGHT"] = 0;
            drNew46["LASTYEAR_WEIGHT"] = 0;
            dtFinal.Rows.Add(drNew46);
            DataRow drNew47 = dtFinal.NewRow();
            drNew47["SG_SIGN"] = "    连铸坯";
            drNew47["ST_NO"] = "t";
            drNew47["MON_WEIGHT"] = 0;
            drNew47["SEASON_WEIGHT"] = 0;
            drNew47["YEAR_WEIGHT"] = 0;
            drNew47["LASTYEAR_WEIGHT"] = 0;
            dtFinal.Rows.Add(drNew47);
            DataRow drNew48 = dtFinal.NewRow();
            drNew48["SG_SIGN"] = "      板坯";
            drNew48["ST_NO"] = "t";
            drNew48["MON_WEIGHT"] = 0;
            drNew48["SEASON_WEIGHT"] = 0;
            drNew48["YEAR_WEIGHT"] = 0;
            drNew48["LASTYEAR_WEIGHT"] = 0;
            dtFinal.Rows.Add(drNew48);
            DataRow drNew49 = dtFinal.NewRow();
            drNew49["SG_SIGN"] = "        厚板坯";
            drNew49["ST_NO"] = "t";
            drNew49["MON_WEIGHT"] = 0;
            drNew49["SEASON_WEIGHT"] = 0;
            drNew49["YEAR_WEIGHT"] = 0;
            drNew49["LASTYEAR_WEIGHT"] = 0;
            dtFinal.Rows.Add(drNew49);
            DataRow drNew51 = dtFinal.NewRow();
            drNew51["SG_SIGN"] = "          连铸坯按形状分";
            drNew51["ST_NO"] = "t";
            // The figures here repeat the section total above, because both come from MIDMMSMR3
            // row 10.
            drNew51["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[10]["mon_weight"].ToString());
            drNew51["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[10]["season_weight"].ToString());
            drNew51["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[10]["year_weight"].ToString());
            drNew51["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MIDMMSMR3"].Rows[10]["lastyear_weight"].ToString());
            dtFinal.Rows.Add(drNew51);
            // Every MMSMR3 row from 44 onward is appended here, so this is the only block whose
            // length follows the data. For example, with 50 rows in MMSMR3, cnt1 is 6 and rows 44
            // to 49 are written. The earlier loops already read row 43, so Count is at least 44 by
            // this point and cnt1 cannot be negative; with exactly 44 rows the loop writes
            // nothing.
            int cnt1 = ds.Tables["MMSMR3"].Rows.Count - 44;
            for (int i = 0; i < cnt1; i++)
            {
                DataRow dr44 = dtFinal.NewRow();
                // Detail rows here use the same twelve-space indent as the earlier blocks and take
                // label and figures from the same source row.
                dr44["SG_SIGN"] = "            " + ds.Tables["MMSMR3"].Rows[i + 44]["sg_sign"].ToString();
                dr44["ST_NO"] = "t";
                dr44["MON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i + 44]["mon_weight"].ToString());
                dr44["SEASON_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i + 44]["season_weight"].ToString());
                dr44["YEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i + 44]["year_weight"].ToString());
                dr44["LASTYEAR_WEIGHT"] = Convert.ToDouble(ds.Tables["MMSMR3"].Rows[i + 44]["lastyear_weight"].ToString());
                dtFinal.Rows.Add(dr44);
            }
            // The closing sections are all constant: three top headings and two indented labels,
            // each with every figure set to zero. They always appear after the variable-length
            // block, so their output positions shift with the MMSMR3 row count.
            DataRow drNew55 = dtFinal.NewRow();
            drNew55["SG_SIGN"] = "三、按脱氧程度分";
            drNew55["ST_NO"] = "t";
            drNew55["MON_WEIGHT"] = 0;
            drNew55["SEASON_WEIGHT"] = 0;
            drNew55["YEAR_WEIGHT"] = 0;
            drNew55["LASTYEAR_WEIGHT"] = 0;
            dtFinal.Rows.Add(drNew55);
            DataRow drNew56 = dtFinal.NewRow();
            drNew56["SG_SIGN"] = "        镇静钢";
            drNew56["ST_NO"] = "t";
            drNew56["MON_WEIGHT"] = 0;
            drNew56["SEASON_WEIGHT"] = 0;
            drNew56["YEAR_WEIGHT"] = 0;
            drNew56["LASTYEAR_WEIGHT"] = 0;
            dtFinal.Rows.Add(drNew56);
            DataRow drNew61 = dtFinal.NewRow();
            drNew61["SG_SIGN"] = "四、按冶炼方法分";
            drNew61["ST_NO"] = "t";
            drNew61["MON_WEIGHT"] = 0;
            drNew61["SEASON_WEIGHT"] = 0;
            drNew61["YEAR_WEIGHT"] = 0;
            drNew61["LASTYEAR_WEIGHT"] = 0;
            dtFinal.Rows.Add(drNew61);
            DataRow drNew62 = dtFinal.NewRow();
            drNew62["SG_SIGN"] = "        复合吹炼转炉钢";
            drNew62["ST_NO"] = "t";
            drNew62["MON_WEIGHT"] = 0;
            drNew62["SEASON_WEIGHT"] = 0;
            drNew62["YEAR_WEIGHT"] = 0;
            drNew62["LASTYEAR_WEIGHT"] = 0;
            dtFinal.Rows.Add(drNew62);
            DataRow drNew63 = dtFinal.NewRow();
            drNew63["SG_SIGN"] = "五、二次冶金钢";
            drNew63["ST_NO"] = "t";
            drNew63["MON_WEIGHT"] = 0;
            drNew63["SEASON_WEIGHT"] = 0;
            drNew63["YEAR_WEIGHT"] = 0;
            drNew63["LASTYEAR_WEIGHT"] = 0;
            dtFinal.Rows.Add(drNew63);
            // The table is attached only after every row is built, so an exception anywhere above
            // leaves dsFinal as it was. DataTableCollection.Add rejects a second table with the
            // same name, so passing a dsFinal that already holds an mmsmr3 table throws a
            // DuplicateNameException here.
            dsFinal.Tables.Add(dtFinal);
            // The caller's own DataSet is returned rather than a copy, so the argument and the
            // return value are the same object.
            return dsFinal;
            #endregion
        }
    }
}
