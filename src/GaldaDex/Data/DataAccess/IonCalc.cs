using System.Data;
using System.Collections;

namespace GaldaDex
{
    /// <summary>
    /// Carries inputs and results between ion calculation steps. Row and Col are plain indexes with
    /// no bounds check against DtWater.
    /// </summary>
    public class IonCalc
    {
        /// <summary>
        /// Unlike col, row has no initializer, but as a field it still defaults to 0.
        /// </summary>
        private int row;
        private int col = 0;
        private float recovery;
        private float pH;

        /// <summary>
        /// DataTable 
        /// </summary>
        private DataTable dtWater = new DataTable();
        /// <summary>
        /// Represents Column
        /// </summary>
        public int Col
        {
            get { return col; }
            set { col = value; }
        }
        /// <summary>
        /// Represents Row
        /// </summary>
        public int Row
        {
            get { return row; }
            set { row = value; }
        }
        /// <summary>
        /// DataTable that contains 'Water'
        /// </summary>
        public DataTable DtWater
        {
            get { return dtWater; }
            set { dtWater = value; }
        }

        /// <summary>
        /// Temperature
        /// </summary>
        private string temp = string.Empty;
        /// <summary>
        /// Temperature
        /// </summary>
        public string Temp
        {
            // Kept as text, unlike the float PH and Recovery. It starts as an empty string, so
            // callers must parse it, and parsing it before it is set fails.
            get { return temp; }
            set { temp = value; }
        }
        /// <summary>
        /// pH
        /// </summary>
        public float PH
        {
            get { return pH; }
            set { pH = value; }
        }
        /// <summary>
        /// ArrayList calcSaturation
        /// </summary>
        private ArrayList calcSaturation = new ArrayList();
        /// <summary>
        /// ArrayList calcSaturation
        /// </summary>
        public ArrayList CalcSaturation
        {
            get { return calcSaturation; }
            set { calcSaturation = value; }
        }

        public float Recovery
        {
            get { return recovery; }
            set { recovery = value; }
        }

        private DataTable projectUnits = new DataTable();


        /// <summary>
        /// DataTable that contains projet units
        /// </summary>
        public DataTable ProjectUnits
        {
            get { return projectUnits; }
            set { projectUnits = value; }
        }

    }
}
