/*
 * Carries the values for an ion update (flags, numbers, a saturation list and two tables), each
 * reached through a get/set property with no logic.
 */
using System.Data;
using System.Collections;

namespace GaldaDex
{
    public class UpdateIons
    {
        /// <summary>
        /// Numeric fields start at zero and IsNew starts at false, so nothing here tells an unset
        /// zero apart from an assigned one.
        /// </summary>
        private bool isNew = false;
        private float temperature = 0;
        private float pH = 0;
        private float recovery = 0;
        private int projectNum = 0;
        private int ionLibraryId = 0;
        /// <summary>
        /// The list and both tables start as new empty objects. The setters swap the reference, so
        /// callers holding the same object see each other's changes until one of them assigns a new
        /// one.
        /// </summary>
        private ArrayList calcSaturation = new ArrayList();

        /// <summary>
        /// DataTable IonsCalc list with Updated ion values
        /// </summary>
        private DataTable dtIons = new DataTable();

        private DataTable projectUnits = new DataTable();


        public DataTable DtIons
        {
            get { return dtIons; }
            set { dtIons = value; }
        }
        public ArrayList CalcSaturation
        {
            get { return calcSaturation; }
            set { calcSaturation = value; }
        }


        public float PH
        {
            get { return pH; }
            set { pH = value; }
        }
        public float Temperature
        {
            get { return temperature; }
            set { temperature = value; }
        }
        public float Recovery
        {
            get { return recovery; }
            set { recovery = value; }
        }

        public int IonLibraryId
        {
            get { return ionLibraryId; }
            set { ionLibraryId = value; }
        }
        public int ProjectNum
        {
            get { return projectNum; }
            set { projectNum = value; }
        }

        public bool IsNew
        {
            get { return isNew; }
            set { isNew = value; }
        }

        public DataTable ProjectUnits
        {
            get { return projectUnits; }
            set { projectUnits = value; }
        }
    }
}
