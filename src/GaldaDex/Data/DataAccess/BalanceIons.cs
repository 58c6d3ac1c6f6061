using System;
using System.Linq;
using System.Data;
using System.Collections;

namespace GaldaDex
{
    /// <summary>
    /// Holds the state for one ion-balance pass. It does no calculation itself, so every value is
    /// only what a caller last assigned. Table and list members are handed out by reference, so
    /// edits made through a getter change this object.
    /// </summary>
    public class BalanceIons
    {
        /// <summary>
        /// Total Anions
        /// </summary>
        private double sumAnions = 0;

        /// <summary>
        /// Total Cations
        /// </summary>
        private double sumCations = 0;

        /// <summary>
        /// DataTable that contains the 'Water' properties
        /// </summary>
        private DataTable dtWater = new DataTable();

        /// <summary>
        /// DataTable that contains properties for ions in molal 
        /// </summary>
        private DataTable ionLibraryMolal = new DataTable();

        /// <summary>
        /// DataTable that contains projets units 
        /// </summary>
        private DataTable projectUnits = new DataTable();

        /// <summary>
        /// Represents recovery (ex 85%)
        /// </summary>
        private float recovery;

        /// <summary>
        /// Represents Temperature
        /// </summary>
        private float temp = 0;

        /// <summary>
        /// Represents pH
        /// </summary>
        private float pH = 0;

        /// <summary>
        /// Represents alkalinity
        /// </summary>
        private double alkalinity = 0;

        /// <summary>
        /// Represents unit in C or F
        /// </summary>
        private short tempUnit;

        /// <summary>
        /// Value that indicates of the feed water is already balance or not 
        /// (sum of cations = 0 or less than desirable error)
        /// </summary>
        private bool isbalanced = false;


        /// <summary>
        /// Represents number of columns for output data
        /// </summary>
        private int coloumn = 0;

        /// <summary>
        /// Represents an initial guess for density
        /// </summary>
        private double gessDesnsity = 0;

        /// <summary>
        /// Normality of solution
        /// </summary>
        private double wtSolute = 0;

        /// <summary>
        /// Represents the final IS after IS calculation 
        /// </summary>
        private double finalIS = 0;

        /// <summary>
        /// Represents the TDS value calculated from step one 
        /// </summary>
        private double tds = 0;

        /// <summary>
        /// ArrayList that contains StiffDavis and Langelier
        /// </summary>
        private ArrayList calcSaturation = new ArrayList();

        /// <summary>
        /// Boolean value which indicates if ion is Sbalance using NA or CL
        /// </summary>
        private bool isNa = false;

        /// <summary>
        /// Nothing here sets this flag. It stays false until a caller assigns it.
        /// </summary>
        public bool IsNa
        {
            get { return isNa; }
            set { isNa = value; }
        }
        /// <summary>
        /// Temperature unit
        /// </summary>
        public short TempUnit
        {
            get { return tempUnit; }
            set { tempUnit = value; }
        }
        /// <summary>
        /// ArrayList calcSaturation
        /// </summary>
        public ArrayList CalcSaturation
        {
            // Returns the same list instance, so items added by one holder are seen by every other
            // holder. Assigning null is stored as is.
            get { return calcSaturation; }
            set { calcSaturation = value; }
        }
        /// <summary>
        /// Temperature
        /// </summary>
        public float Temp
        {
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
        /// Recovery
        /// </summary>
        public float Recovery
        {
            get { return recovery; }
            set { recovery = value; }
        }

        /// <summary>
        /// 'SumCations' - Sum Cations
        /// </summary>
        public double SumCations
        {
            get { return sumCations; }
            set { sumCations = value; }
        }

        /// <summary>
        /// 'SumAnions' - Sum Anions
        /// </summary>
        public double SumAnions
        {
            get { return sumAnions; }
            set { sumAnions = value; }
        }

        /// <summary>
        /// 'Alkalinity'
        /// </summary>
        public double Alkalinity
        {
            get { return alkalinity; }
            set { alkalinity = value; }
        }

        /// <summary>
        /// DataTable that contains the 'Water' properties
        /// </summary>
        public DataTable DtWater
        {
            // Starts as an empty table and is not null unless null is assigned. The getter returns
            // the live table, not a copy.
            get { return dtWater; }
            set { dtWater = value; }
        }

        public DataTable IonLibraryMolal
        {
            get { return ionLibraryMolal; }
            set { ionLibraryMolal = value; }
        }

        /// <summary>
        /// Defaults to false. Nothing here derives it from SumCations or SumAnions, so the flag and
        /// the sums can disagree.
        /// </summary>
        public bool Isbalanced
        {
            get { return isbalanced; }
            set { isbalanced = value; }
        }

        /// <summary>
        /// A plain count with no bounds check, so zero and negative values are stored unchanged.
        /// </summary>
        public int Coloumn
        {
            get { return coloumn; }
            set { coloumn = value; }
        }

        public double GessDesnsity
        {
            get { return gessDesnsity; }
            set { gessDesnsity = value; }
        }

        public double WtSolute
        {
            get { return wtSolute; }
            set { wtSolute = value; }
        }

        public double FinalIS
        {
            get { return finalIS; }
            set { finalIS = value; }
        }
        public double Tds
        {
            get { return tds; }
            set { tds = value; }
        }

        public DataTable ProjectUnits
        {
            get { return projectUnits; }
            set { projectUnits = value; }
        }
    }
}
