// Stand-in for the maker's WinflowsCalcDLL library: the master lists a user picks from, and the last molalities.
using System.Data;

namespace WinflowsCalcDLL.Data
{
    public static class MasterData
    {
        private static readonly DataTable feedSource = NewFeedSource();
        private static DataTable ionLibraryMolal = new DataTable("IonLibraryMolal");

        /// <summary>
        /// The feed-water sources (id, name)
        /// </summary>
        public static DataTable FeedSource
        {
            get { return feedSource; }
        }

        /// <summary>
        /// Each ion's molality (mol/kg water) from the last calculation (ion, molality)
        /// </summary>
        public static DataTable IonLibraryMolal
        {
            get { return ionLibraryMolal; }
            set { ionLibraryMolal = value; }
        }

        private static DataTable NewFeedSource()
        {
            DataTable dt = new DataTable("FeedSource");
            dt.Columns.Add("id", typeof(int));
            dt.Columns.Add("name", typeof(string));
            dt.Rows.Add(1, "Well Water");
            dt.Rows.Add(2, "Surface Water");
            dt.Rows.Add(3, "Sea Water");
            dt.Rows.Add(4, "Waste Water");
            return dt;
        }
    }
}
