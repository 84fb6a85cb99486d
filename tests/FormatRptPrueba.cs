/*
 * Checks FormatRpt.FormatMonthReporter against a synthetic monthly dataset whose numbers make
 * every sum traceable. Three input tables share one layout: 46 detail rows, the sums of their
 * index groups, and ten mid-level rows plus the sum of the last two detail rows. The output table
 * is inspected for its row count, its headings and its parent totals.
 */
using BL;
using System.Data;
using System.Linq;
using Xunit;

namespace Pruebas
{
    public class FormatRptPrueba
    {
        // Grupos de renglones de MMSMR3 que suma cada renglón de SUMMMSMR3.
        private static readonly int[][] grupos =
        {
            new[] { 0, 2 }, new[] { 3, 6 }, new[] { 7, 8 }, new[] { 9, 11 }, new[] { 12, 19 },
            new[] { 20, 21 }, new[] { 22, 27 }, new[] { 28, 32 }, new[] { 33, 38 }, new[] { 39, 43 }
        };

        /// <summary>
        /// The columns are added without a type, so they hold the values as strings. Row i gets the
        /// weights p, 2p, 3p and 4p.
        /// </summary>
        private static DataTable Tabla(string nombre, params double[] pesos)
        {
            var tabla = new DataTable(nombre);
            foreach (var columna in new[] { "sg_sign", "mon_weight", "season_weight", "year_weight", "lastyear_weight" })
            {
                tabla.Columns.Add(columna);
            }
            for (int i = 0; i < pesos.Length; i++)
            {
                tabla.Rows.Add("acero " + i, pesos[i], 2 * pesos[i], 3 * pesos[i], 4 * pesos[i]);
            }
            return tabla;
        }

        [Fact]
        public void ElReporteMensualSumaCadaGrupoSobreSusRenglones()
        {
            double[] detalle = Enumerable.Range(1, 46).Select(x => (double)x).ToArray();
            // The range is inclusive: Suma(0, 2) = 1 + 2 + 3 = 6, which is the first SUMMMSMR3
            // row.
            double Suma(int desde, int hasta) => detalle.Skip(desde).Take(hasta - desde + 1).Sum();
            var ds = new DataSet();
            ds.Tables.Add(Tabla("MMSMR3", detalle));
            ds.Tables.Add(Tabla("SUMMMSMR3", grupos.Select(g => Suma(g[0], g[1])).ToArray()));
            // The values 100 to 109, then Suma(44, 45) = 45 + 46 = 91.
            ds.Tables.Add(Tabla("MIDMMSMR3", Enumerable.Range(0, 10).Select(x => 100.0 + x).Concat(new[] { Suma(44, 45) }).ToArray()));
            var dsFinal = new DataSet();

            Assert.Same(dsFinal, FormatRpt.FormatMonthReporter(ds, dsFinal));
            var renglones = dsFinal.Tables["mmsmr3"].Rows.Cast<DataRow>().ToList();
            // All 46 detail rows, plus the 33 rows that the report adds.
            Assert.Equal(33 + 46, renglones.Count);
            // 109 is the tenth MIDMMSMR3 value (100 + 9), and 436 is its lastyear weight, 4 × 109.
            Assert.Equal(("一、按化学成分分", 109.0, 436.0), ((string)renglones[1]["SG_SIGN"], (double)renglones[1]["MON_WEIGHT"], (double)renglones[1]["LASTYEAR_WEIGHT"]));
            Assert.Equal("            acero 45", renglones[renglones.Count - 6]["SG_SIGN"]);
            Assert.Equal("五、二次冶金钢", renglones.Last()["SG_SIGN"]);

            for (int i = 0; i < renglones.Count; i++)
            {
                // A row's children are the rows right after it that are indented by twelve spaces.
                // Each unindented row that has children must carry their summed year weight.
                var hijos = renglones.Skip(i + 1).TakeWhile(x => ((string)x["SG_SIGN"]).StartsWith("            ")).ToList();
                if (hijos.Count > 0 && !((string)renglones[i]["SG_SIGN"]).StartsWith(" "))
                {
                    Assert.Equal(hijos.Sum(x => (double)x["YEAR_WEIGHT"]), (double)renglones[i]["YEAR_WEIGHT"]);
                }
            }
        }
    }
}
