using System.Data;

namespace GaldaDex
{
    /// <summary>
    /// Holds the before and after values of one TDS pass. TdsOld and TdsNew both start at 0, so
    /// comparing them before a run sees two zeros.
    /// </summary>
    public class TDSCalc
    {

        /// <summary>
        /// DataTable that contains the feed water properties
        /// </summary>
        private DataTable dtWater = new DataTable();
        /// <summary>
        /// DataTable that contains the feed water properties
        /// </summary>
        public DataTable DtWater
        {
            get { return dtWater; }
            set { dtWater = value; }
        }

        /// <summary>
        /// Temperature e.g. 25.0
        /// </summary>
        private string temp = string.Empty;
        /// <summary>
        /// Temperature
        /// </summary>
        public string Temp
        {
            get { return temp; }
            set { temp = value; }
        }

        /// <summary>
        /// Initial TDS/EC
        /// </summary>
        private double tdsOld = 0;

        /// <summary>
        /// Final TDS/EC calculated by the algorithm
        /// </summary>
        private double tdsNew = 0;

        /// <summary>
        /// Alkalinity
        /// </summary>
        private string alkalinity = string.Empty;


        /// <summary>
        /// Alkalinity
        /// </summary>
        public string Alkalinity
        {
            // Stored as text, like Temp. It starts empty, and the caller must parse it.
            get { return alkalinity; }
            set { alkalinity = value; }
        }

        public double TdsNew
        {
            get { return tdsNew; }
            set { tdsNew = value; }
        }

        public double TdsOld
        {
            get { return tdsOld; }
            set { tdsOld = value; }
        }
    }
}
