/*
 * Copies an EIInfo's blocks into a DataSet with one table of string columns per block.
 * FillNullToDS can then replace blank cells in every table with 0 or a single space.
 */
using System;
using System.Linq;
using System.Data;

using EI;

namespace BL
{
    public class FormatDS
    {
        public static void EIConvertToDS(EIInfo inBlock,ref DataSet ds)
        {
            for (int i = 0; i < inBlock.blk_count; i++)
            {
                string tblName = inBlock.GetBlkName(i+1).ToString();
                // Block names are fetched 1-based while i is 0-based, so an unnamed first block
                // becomes "Table0".
                if (tblName.Trim().Length == 0) tblName = "Table" + i.ToString();
                DataTable tbl = new DataTable(tblName);                

                for (int j = 1; j <=inBlock[i].row; j++)
                {
                    DataRow dr = tbl.NewRow();
                    for (int k = 1; k <=inBlock[i].col; k++)
                    {
                        string columnName = inBlock.GetColName(i+1,k).ToString();
                        // Columns are created only while the first row is built, so a block with
                        // zero rows yields a table with no columns.
                        if (j <= 1)
                        {
                            // Duplicate column names share one column, and the later column's
                            // value overwrites the earlier one in each row.
                            if (!tbl.Columns.Contains(columnName))
                                tbl.Columns.Add(columnName, typeof(string));
                        }
                        string columnVal = inBlock.GetColVal(j,k).ToString();
                        dr[columnName] = columnVal;
                    }
                    tbl.Rows.Add(dr);
                    tbl.AcceptChanges();
                }

                ds.Tables.Add(tbl);
            }
        }

        public static void FillNullToDS(ref DataSet ds,TypeCode typecode)
        {
            for (int i = 0; i < ds.Tables.Count; i++)
            {
                for (int u = 0; u < ds.Tables[i].Rows.Count; u++)
                {
                    for (int j = 0; j < ds.Tables[i].Columns.Count; j++)
                    {
                        string colVal = ds.Tables[i].Rows[u][j].ToString();

                        // Null cells count as blank here, as do whitespace-only cells, because a
                        // null value gives an empty string.
                        if (string.IsNullOrEmpty(colVal.Trim()))
                        {
                            // Any other type code leaves blank cells unchanged.
                            if (typecode == TypeCode.Double)
                                ds.Tables[i].Rows[u][j] = 0;
                            else if (typecode == TypeCode.String)
                                ds.Tables[i].Rows[u][j] = " ";
                        }
                    }
                }

                ds.Tables[i].AcceptChanges();
            }

            ds.AcceptChanges();
        }

    }
}
