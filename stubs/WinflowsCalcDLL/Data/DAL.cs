// Stand-in for the maker's WinflowsCalcDLL library: DAL stands in for the maker's database.
// Its ions and ion libraries live in this file. It keeps no saved projects, so a saved project
// (isNew false) reads as its ion library.
using System;
using System.Data;
using System.Linq;
using WinflowsCalcDLL.Utility;

namespace WinflowsCalcDLL.Data
{
    public class DAL
    {
        /// <summary>
        /// The ions of every composition: name, symbol, signed valence, molecular weight (g/mol)
        /// </summary>
        private static readonly (string Ion, string Symbol, string Charge, float Mw)[] ions =
        {
            ("Calcium (Ca)", "Ca", "2", 40.078f),
            ("Magnesium (Mg)", "Mg", "2", 24.305f),
            ("Sodium (Na)", "Na", "1", 22.990f),
            ("Potassium (K)", "K", "1", 39.098f),
            ("Ammonium (NH4)", "NH4", "1", 18.038f),
            ("Barium (Ba)", "Ba", "2", 137.327f),
            ("Strontium (Sr)", "Sr", "2", 87.62f),
            ("Bicarbonate (HCO3)", "HCO3", "-1", 61.017f),
            ("Carbonate (CO3)", "CO3", "-2", 60.009f),
            ("Sulfate (SO4)", "SO4", "-2", 96.06f),
            ("Chloride (Cl)", "Cl", "-1", 35.453f),
            ("Fluoride (F)", "F", "-1", 18.998f),
            ("Nitrate (NO3)", "NO3", "-1", 62.004f),
            ("Silica (SiO2)", "SiO2", "0", 60.084f),
        };

        /// <summary>
        /// The ion libraries: id, category (1 standard), name, mg/l of each ion above in its order.
        /// Id 0 is the default feed water of a new feed.
        /// </summary>
        private static readonly (int Id, int Category, string Name, double[] MgL)[] libraries =
        {
            (0, 0, "Default feed water", new double[] { 40, 12, 100, 4, 0, 0, 0, 146.3, 0, 60, 130, 0, 5, 15 }),
            (1, 1, "Sea water (standard)", new double[] { 410, 1310, 10900, 390, 0, 0.05, 13, 140, 0, 2740, 19700, 1.4, 0, 1 }),
            (2, 1, "Brackish well water", new double[] { 120, 40, 280, 8, 0, 0.1, 1, 300, 0, 250, 400, 0.5, 10, 25 }),
            (3, 1, "Surface water", new double[] { 40, 10, 23, 3, 0, 0.05, 0.2, 130, 0, 40, 30, 0.2, 5, 8 }),
        };

        public DataTable FillIonComposition(bool isNew, int projectNum, int ionLibraryId)
        {
            var library = libraries.FirstOrDefault(l => l.Id == ionLibraryId);
            if (library.MgL == null)
            {
                throw new ArgumentException("No ion library with id " + ionLibraryId);
            }
            DataTable dt = WinflowsData.WAComposition.Clone();
            for (int i = 0; i < ions.Length; i++)
            {
                dt.Rows.Add(i + 1, ions[i].Ion, ions[i].Symbol, ions[i].Charge, ions[i].Mw, library.MgL[i], 0.0, 0.0, 0.0);
                Utilities.UpdateRowValues(i, 5, dt, string.Empty);
            }
            return dt;
        }

        public DataTable FillIonLibraryCombo(int category)
        {
            DataTable dt = new DataTable("IonLibrary");
            dt.Columns.Add("id", typeof(int));
            dt.Columns.Add("name", typeof(string));
            foreach (var library in libraries.Where(l => l.Category == category))
            {
                dt.Rows.Add(library.Id, library.Name);
            }
            return dt;
        }
    }
}
