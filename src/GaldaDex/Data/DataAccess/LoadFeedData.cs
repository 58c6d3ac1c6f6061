/*
 * Holds the feed-water inputs as fields behind plain get/set properties, with no methods or checks
 * of its own. Numbers start at fixed defaults and each DataTable starts as a new empty table, so a
 * new instance can be read without null checks until a caller assigns null.
 */
using System.Data;

namespace GaldaDex
{
    public class LoadFeedData
    {
        private int category = 1;
        private DataTable customLibrary = new DataTable();
        private DataTable feedSource = new DataTable();// the feed source
        private DataTable wAComposition = new DataTable();// the fluid composition
        private DataTable customIonLibrary = new DataTable();

        /// <summary>
        /// These defaults hold until a caller overwrites them. The setters store values exactly as
        /// given, with no range checks, so a negative flow or a pH above 14 is kept unchanged.
        /// </summary>
        private float temperature = 25;
        private float pH = 7;
        private double sDI = 4;
        private double tDS = 25;
        private double flow = 25;
        private double foulingAllowance = .9;
        private double alkalinity = 120;
        private double saltPassage = 5;

        public float Temperature
        {
            get { return temperature; }
            set { temperature = value; }
        }

        public float PH
        {
            get { return pH; }
            set { pH = value; }
        }

        public double SDI
        {
            get { return sDI; }
            set { sDI = value; }
        }

        public double TDS
        {
            get { return tDS; }
            set { tDS = value; }
        }

        public double Flow
        {
            get { return flow; }
            set { flow = value; }
        }

        public double FoulingAllowance
        {
            get { return foulingAllowance; }
            set { foulingAllowance = value; }
        }

        public double Alkalinity
        {
            get { return alkalinity; }
            set { alkalinity = value; }
        }

        public double SaltPassage
        {
            get { return saltPassage; }
            set { saltPassage = value; }
        }

        /// <summary>
        /// Each table setter replaces the reference outright, so assigning null here discards the
        /// empty default table.
        /// </summary>
        public DataTable WAComposition
        {
            get { return wAComposition; }
            set { wAComposition = value; }
        }

        public int Category
        {
            get { return category; }
            set { category = value; }
        }

        public DataTable CustomLibrary
        {
            get { return customLibrary; }
            set { customLibrary = value; }
        }

        public DataTable FeedSource
        {
            get { return feedSource; }
            set { feedSource = value; }
        }

        public DataTable CustomIonLibrary
        {
            get { return customIonLibrary; }
            set { customIonLibrary = value; }
        }
    }
}
