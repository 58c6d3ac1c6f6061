// Stand-in for the maker's WinflowsCalcDLL library: the working tables that GaldaDex fills and reads.
using System.Data;

namespace WinflowsCalcDLL.Data
{
    public static class WinflowsData
    {
        private static readonly DataTable wAComposition = NewComposition();
        private static readonly DataTable projectUnits = NewProjectUnits();

        /// <summary>
        /// The feed-water composition: one row per ion, concentrations in columns 5-8
        /// </summary>
        public static DataTable WAComposition
        {
            get { return wAComposition; }
        }

        /// <summary>
        /// The project's unit codes, one text column per quantity
        /// </summary>
        public static DataTable ProjectUnits
        {
            get { return projectUnits; }
        }

        private static DataTable NewComposition()
        {
            DataTable dt = new DataTable("WAComposition");
            dt.Columns.Add("id", typeof(int));
            dt.Columns.Add("ion", typeof(string));
            dt.Columns.Add("symbol", typeof(string));
            dt.Columns.Add("charge", typeof(string));
            dt.Columns.Add("mw", typeof(float));
            dt.Columns.Add("mg/l", typeof(double));
            dt.Columns.Add("meq/l", typeof(double));
            dt.Columns.Add("ppm CaCO3", typeof(double));
            dt.Columns.Add("mmol/l", typeof(double));
            return dt;
        }

        private static DataTable NewProjectUnits()
        {
            DataTable dt = new DataTable("ProjectUnits");
            foreach (string name in new[] { "PressUnit", "TempUnit", "FlowUnit", "FluxUnit", "PowerUnit", "VolumeUnit" })
            {
                dt.Columns.Add(name, typeof(string));
            }
            return dt;
        }
    }
}
