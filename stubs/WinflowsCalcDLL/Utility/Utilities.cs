// Stand-in for the maker's WinflowsCalcDLL library: the feed-water calculations that GaldaDex calls,
// written from public water-chemistry formulas. Composition tables have the WinflowsData.WAComposition
// layout: 3 charge, 4 mw, 5 mg/l, 6 meq/l, 7 ppm CaCO3, 8 mmol/l.
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using WinflowsCalcDLL.Data;

namespace WinflowsCalcDLL.Utility
{
    public static class Utilities
    {
        /// <summary>
        /// Equivalent weight of CaCO3 (g/eq)
        /// </summary>
        private const double CaCO3EqWeight = 50.04;

        /// <summary>
        /// The molalities of the last CalculateMolalForIons
        /// </summary>
        private static DataTable lastMolal = new DataTable("IonLibraryMolal");

        /// <summary>
        /// A cell, number or text, as a double; empty or DBNull is 0
        /// </summary>
        public static double GetValue(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return 0;
            }
            // a number goes through its shortest text, so that a float mw such as 40.078 stays 40.078
            string text = value is string ? ((string)value).Trim() : Convert.ToString(value, CultureInfo.InvariantCulture);
            return text.Length == 0 ? 0 : double.Parse(text.Replace(UnitHelper.strDecimal, "."), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The concentration of the row was entered in column col; recomputes the other three from it
        /// </summary>
        public static void UpdateRowValues(int row, int col, DataTable dt, string temp)
        {
            DataRow dr = dt.Rows[row];
            double z = Math.Abs(GetValue(dr[3]));
            double mw = GetValue(dr[4]);
            double entered = GetValue(dr[col]);
            double mmol;
            switch (col)
            {
                case 5: mmol = entered / mw; break;
                case 6: mmol = z == 0 ? GetValue(dr[8]) : entered / z; break;
                case 7: mmol = z == 0 ? GetValue(dr[8]) : entered / CaCO3EqWeight / z; break;
                case 8: mmol = entered; break;
                default: return;
            }
            double[] values = { mmol * mw, mmol * z, mmol * z * CaCO3EqWeight, mmol };
            for (int c = 5; c <= 8; c++)
            {
                if (c != col)
                {
                    dr[c] = values[c - 5];
                }
            }
        }

        /// <summary>
        /// The chloride meq/l that balances the charge: the present value plus the anions' shortfall
        /// </summary>
        public static double AddCl(double meqCl, double sumCations, double sumAnions)
        {
            return Math.Max(0, meqCl + sumCations - sumAnions);
        }

        /// <summary>
        /// The sodium meq/l that balances the charge: the present value plus the cations' shortfall
        /// </summary>
        public static double AddNa(double meqNa, double sumAnions, double sumCations)
        {
            return Math.Max(0, meqNa + sumAnions - sumCations);
        }

        /// <summary>
        /// TDS (mg/l), density (kg/l), solute mass fraction, ionic strength and each ion's molality (mol/kg water)
        /// from the mg/l in column col
        /// </summary>
        public static void CalculateMolalForIons(DataTable dt, float tempC, float pH, double alkalinity, bool flag, int col,
            out double guessDensity, out double wtSolute, out double finalIS, out double tds)
        {
            tds = CalculateTDS(dt, col);
            // pure water (Thiesen's formula) plus about 0.73 kg/m3 for each g/l of dissolved salts
            double water = 1.0 - (tempC + 288.9414) / (508929.2 * (tempC + 68.12963)) * Math.Pow(tempC - 3.9863, 2);
            guessDensity = water + 0.00073 * tds / 1000.0;
            wtSolute = tds / 1.0e6 / guessDensity;
            double kgWater = guessDensity - tds / 1.0e6;
            lastMolal = new DataTable("IonLibraryMolal");
            lastMolal.Columns.Add("ion", typeof(string));
            lastMolal.Columns.Add("molality", typeof(double));
            finalIS = 0;
            foreach (DataRow dr in dt.Rows)
            {
                double molality = GetValue(dr[col]) / GetValue(dr[4]) / 1000.0 / kgWater;
                double z = GetValue(dr[3]);
                finalIS += 0.5 * molality * z * z;
                lastMolal.Rows.Add(dr[1].ToString(), molality);
            }
        }

        /// <summary>
        /// Hands the molalities of the last CalculateMolalForIons to MasterData.IonLibraryMolal
        /// </summary>
        public static void UpdateStreamData()
        {
            MasterData.IonLibraryMolal = lastMolal;
        }

        /// <summary>
        /// Stiff &amp; Davis and Langelier indices, in that order, of the concentrate at recovery (%);
        /// temp is in UnitHelper.TempUnit
        /// </summary>
        public static ArrayList CalculateSaturation(DataTable dt, float temp, float pH, int recovery, int n)
        {
            double cf = 1.0 / (1.0 - recovery / 100.0);
            double tempC = UnitHelper.ToIntTemp(temp, UnitHelper.TempUnit);
            double tempK = tempC + 273.15;
            double tds = 0, caCaCO3 = 0, alkCaCO3 = 0, ionicStrength = 0;
            foreach (DataRow dr in dt.Rows)
            {
                double z = GetValue(dr[3]);
                double molar = GetValue(dr[5]) * cf / GetValue(dr[4]) / 1000.0;
                double asCaCO3 = molar * Math.Abs(z) * CaCO3EqWeight * 1000.0;
                tds += GetValue(dr[5]) * cf;
                ionicStrength += 0.5 * molar * z * z;
                string symbol = dr[2].ToString();
                if (symbol == "Ca")
                {
                    caCaCO3 = asCaCO3;
                }
                else if (symbol == "HCO3" || symbol == "CO3")
                {
                    alkCaCO3 += asCaCO3;
                }
            }
            // the concentrate keeps the feed's CO2 while its bicarbonate rises by cf
            double pHc = pH + Math.Log10(cf);

            // Langelier: pHs = (9.3 + A + B) - (C + D)
            double pHs = (9.3 + (Math.Log10(tds) - 1.0) / 10.0 + (34.55 - 13.12 * Math.Log10(tempK)))
                         - (Math.Log10(caCaCO3) - 0.4 + Math.Log10(alkCaCO3));
            double langelier = pHc - pHs;

            // Stiff & Davis: pH - pCa - pAlk - K, K = pK2 - pKsp (calcite, Plummer & Busenberg) + Davies' activity term
            double pCa = -Math.Log10(caCaCO3 / (2.0 * CaCO3EqWeight * 1000.0));
            double pAlk = -Math.Log10(alkCaCO3 / (CaCO3EqWeight * 1000.0));
            double logK2 = -107.8871 - 0.03252849 * tempK + 5151.79 / tempK + 38.92561 * Math.Log10(tempK) - 563713.9 / (tempK * tempK);
            double logKsp = -171.9065 - 0.077993 * tempK + 2839.319 / tempK + 71.595 * Math.Log10(tempK);
            double a = 0.4883 + 8.074e-4 * tempC;
            double sqrtIS = Math.Sqrt(ionicStrength);
            double k = logKsp - logK2 + 5.0 * a * (sqrtIS / (1.0 + sqrtIS) - 0.3 * ionicStrength);
            double stiffDavis = pHc - pCa - pAlk - k;

            return new ArrayList { Math.Round(stiffDavis, 2), Math.Round(langelier, 2) };
        }

        /// <summary>
        /// The sum of column col over the rows
        /// </summary>
        public static double CalculateTDS(DataTable dt, int col)
        {
            double sum = 0;
            foreach (DataRow dr in dt.Rows)
            {
                sum += GetValue(dr[col]);
            }
            return sum;
        }

        /// <summary>
        /// The mg/l rescaled by tdsNew/tdsOld
        /// </summary>
        public static double GetTDS(string mgl, double tdsNew, double tdsOld)
        {
            return GetValue(mgl) * tdsNew / tdsOld;
        }

        /// <summary>
        /// The alkalinity rescaled by tdsNew/tdsOld
        /// </summary>
        public static double GetAlkalinity(string alkalinity, double tdsNew, double tdsOld)
        {
            return GetTDS(alkalinity, tdsNew, tdsOld);
        }
    }
}
