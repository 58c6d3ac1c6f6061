using System.Linq;
using System.Data;
using System.Collections;

namespace GaldaDex
{
    /// <summary>
    /// Input holder for one feed-water run. Tables and the DataSet start empty rather than null, so
    /// callers can read their rows or tables before anything is loaded.
    /// </summary>
    public class FeedData
    {
        /// <summary>
        /// Represents the 'Category' of the data, either standard or customized
        /// </summary>
        private int category = 1;

        /// <summary>
        /// DataTable with the existent libraries
        /// </summary>
        private DataTable customLibrary = new DataTable();

        /// <summary>
        /// DataTable that contains the feed source
        /// </summary>
        private DataTable feedSource = new DataTable();

        /// <summary>
        /// DataTable that contains projets units 
        /// </summary>
        private DataTable projectUnits = new DataTable();

        /// <summary>
        /// DataSet that contains the input properties
        /// </summary>
        private DataSet ds = new DataSet();

        /// <summary>
        /// DataTable that contains the ions
        /// </summary>
        private DataTable ions = new DataTable();

        /// <summary>
        /// DataTable that contains properties for ions in molal 
        /// </summary>
        private DataTable ionLibraryMolal = new DataTable();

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
        /// Assigning replaces the reference. Callers that fetched the table earlier through the
        /// getter still point at the old table.
        /// </summary>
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
        /// <summary>
        /// The DataSet starts with no tables, so indexing Tables by position before one is added
        /// throws.
        /// </summary>
        public DataSet Ds
        {
            get { return ds; }
            set { ds = value; }
        }
        /// <summary>
        /// Stored as a float with no range check, so whatever scale the caller uses passes through
        /// unchanged.
        /// </summary>
        public float Recovery
        {
            get { return recovery; }
            set { recovery = value; }
        }

        public DataTable Ions
        {
            get { return ions; }
            set { ions = value; }
        }

        public DataTable IonLibraryMolal
        {
            get { return ionLibraryMolal; }
            set { ionLibraryMolal = value; }
        }

        public float Temp
        {
            get { return temp; }
            set { temp = value; }
        }

        public float PH
        {
            get { return pH; }
            set { pH = value; }
        }

        public double Alkalinity
        {
            get { return alkalinity; }
            set { alkalinity = value; }
        }
        /// <summary>
        /// Defaults to false and is never computed here. It means only what the caller last set.
        /// </summary>
        public bool Isbalanced
        {
            get { return isbalanced; }
            set { isbalanced = value; }
        }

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
            // Shared by reference, so the same list can end up held by several objects if a caller
            // passes it along.
            get { return calcSaturation; }
            set { calcSaturation = value; }
        }

        public DataTable ProjectUnits
        {
            get { return projectUnits; }
            set { projectUnits = value; }
        }

    }
}
