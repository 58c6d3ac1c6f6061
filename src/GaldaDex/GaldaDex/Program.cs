/*
 * Command-line calculator that reads a JSON request from data/input.txt beside the executable,
 * runs the operation picked by the first argument, and writes the JSON result to data/output.txt
 * and to the console. Most operations deserialize a request, load its ion rows and project unit
 * rows into the static WinflowsData tables, set the static UnitHelper unit codes from the first
 * unit row, and run Utilities calculations. They then serialize the updated request back. Because
 * these tables and settings are process-wide statics, each operation has to fill them before
 * calculating, and the fill helpers clear old rows first.
 */
using System;
using System.Data;
using WinflowsCalcDLL.Utility;
using WinflowsCalcDLL.Data;
using Newtonsoft.Json;
using System.IO;

namespace GaldaDex
{
    class Program
    {
        /// <summary>
        /// Sets the shared UnitHelper decimal separator to "." before converting, so the conversion
        /// does not depend on the machine culture; the setting stays in place for all later
        /// UnitHelper calls in the process.
        /// </summary>
        static double ToIntTemp(double temp, short nInUnits)
        {
            UnitHelper.strDecimal = ".";
            return UnitHelper.ToIntTemp(temp, nInUnits);
        }

        /// <summary>
        /// Copies the first nine columns of dt into the shared WAComposition table by position, not
        /// by name, so dt's column order must match WAComposition. Column 0 becomes an int, columns
        /// 1 to 3 strings, column 4 a float and columns 5 to 8 doubles. A DBNull cell becomes 0 or
        /// "", so a row whose column 4 is null is stored with 0.0f. A source table with fewer than
        /// nine columns throws on the indexer.
        /// </summary>
        private static void FillWAComposition(DataTable dt)
        {
            // Clearing first keeps rows from an earlier call from piling up, since the table is
            // static and shared.
            WinflowsData.WAComposition.Rows.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                WinflowsData.WAComposition.Rows.Add(new object[]{
                    dr[0] == DBNull.Value ? 0 : Convert.ToInt32(dr[0]),
                    dr[1] == DBNull.Value ? "" : dr[1].ToString(),
                    dr[2] == DBNull.Value ? "" : dr[2].ToString(),
                    dr[3] == DBNull.Value ? "" : dr[3].ToString(),
                    dr[4] == DBNull.Value ? 0.0f : Convert.ToSingle(dr[4]),
                    dr[5] == DBNull.Value ? 0.0 : Convert.ToDouble(dr[5]),
                    dr[6] == DBNull.Value ? 0.0 : Convert.ToDouble(dr[6]),
                    dr[7] == DBNull.Value ? 0.0 : Convert.ToDouble(dr[7]),
                    dr[8] == DBNull.Value ? 0.0 : Convert.ToDouble(dr[8])});
            }
        }

        /// <summary>
        /// Copies six columns by position into the shared ProjectUnits table as strings, with
        /// DBNull turned into "". Callers then read PressUnit, TempUnit and the other unit columns
        /// by name and convert them to Int16.
        /// </summary>
        private static void FillProjectUnits(DataTable dt)
         {
             WinflowsData.ProjectUnits.Rows.Clear();            
            foreach (DataRow dr in dt.Rows)
             {
                 WinflowsData.ProjectUnits.Rows.Add(new object[]{
                    dr[0] == DBNull.Value ? "" : dr[0].ToString(),
                    dr[1] == DBNull.Value ? "" : dr[1].ToString(),
                    dr[2] == DBNull.Value ? "" : dr[2].ToString(),
                    dr[3] == DBNull.Value ? "" : dr[3].ToString(),
                    dr[4] == DBNull.Value ? "" : dr[4].ToString(),
                    dr[5] == DBNull.Value ? "" : dr[5].ToString()});
            }         
         }
        /// <summary>
        /// Returns an empty string when the input file does not exist instead of throwing, so the
        /// missing-file case reaches the operation's deserializer.
        /// </summary>
        static string ReadInputFile()
        {
            string jsonInput = string.Empty;
            string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "input.txt");
            if (File.Exists(filePath))
            {
                using (StreamReader sr = new StreamReader(filePath))
                {
                    jsonInput = sr.ReadToEnd();
                }
            }
            return jsonInput;
        }
        /// <summary>
        /// Overwrites any existing output file; the data folder must already exist, or
        /// File.WriteAllText throws.
        /// </summary>
        static void WriteOutputFile(string data)
        {
            string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "output.txt");            
                File.WriteAllText(filePath, data);            
        }
        /// <summary>
        /// Builds the default feed payload without reading the request. The composition comes from
        /// FillIonComposition(true, 0, 0), the ion library list is chosen by the Category that a
        /// new LoadFeedData already holds, and the feed sources are copied from MasterData.
        /// </summary>
        static string loadFeedDefaults()
        {
            string jsonResponse = string.Empty;
            LoadFeedData feedData = new LoadFeedData();
            try
            {
                DAL dal = new DAL();

                feedData.WAComposition = dal.FillIonComposition(true, 0, 0);
                feedData.CustomIonLibrary = dal.FillIonLibraryCombo(feedData.Category); 
                feedData.FeedSource = MasterData.FeedSource.Copy();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                // Serialization in finally also runs when an error is rethrown, but the rethrow
                // skips the return, so the caller only gets JSON on success.
                jsonResponse = JsonConvert.SerializeObject(feedData);
            }
            return jsonResponse;
        }
        /// <summary>
        /// Loads the ion composition for a project or library from the data layer, recalculates
        /// every row at the requested temperature, computes saturation, and returns the request
        /// with DtIons and CalcSaturation filled in.
        /// </summary>
        static string loadWaterIons(string jsonInput)
        {
           DAL dal = new DAL();
           UpdateIons requestData = JsonConvert.DeserializeObject<UpdateIons>(jsonInput);
            int i = 0;
            try
            {
                FillProjectUnits(requestData.ProjectUnits);
                // Only the first unit row is used; with no rows the UnitHelper codes keep whatever
                // values they already had.
                if (WinflowsData.ProjectUnits.Rows.Count > 0)
                {
                    UnitHelper.PresUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["PressUnit"]);
                    UnitHelper.TempUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["TempUnit"]);
                    UnitHelper.FlowUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["FlowUnit"]);
                    UnitHelper.FluxUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["FluxUnit"]);
                    UnitHelper.PowerUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["PowerUnit"]);
                    UnitHelper.VolumeUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["VolumeUnit"]);
                }

                FillWAComposition(dal.FillIonComposition(requestData.IsNew, requestData.ProjectNum, requestData.IonLibraryId));

                // UpdateRowValues addresses rows by index, so i counts the rows alongside the
                // foreach; each row's column 5 is recomputed using the request temperature passed
                // as a string.
                foreach (DataRow dr in WinflowsData.WAComposition.Rows)
                {
                    Utilities.UpdateRowValues(i, 5, WinflowsData.WAComposition, requestData.Temperature.ToString());
                    i++;
                }

                // Recovery is read through Utilities.GetValue and narrowed to Int16 before the
                // saturation calculation; the final argument is passed as 0.
                requestData.CalcSaturation = Utilities.CalculateSaturation(
                    WinflowsData.WAComposition, requestData.Temperature, requestData.PH,
                               Convert.ToInt16(Utilities.GetValue(requestData.Recovery)),0);

                // CopyToDataTable throws InvalidOperationException when the sequence is empty, so
                // a composition with no rows ends in the catch block.
                requestData.DtIons = WinflowsData.WAComposition.AsEnumerable().CopyToDataTable();
            }
            catch (Exception ex)
            {
                // The log is appended under a bin folder beside the executable; AppendText creates
                // the file but not the folder.
                string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bin", "log.txt");
                using(StreamWriter sw = new FileInfo(filePath).AppendText())
			    {
                    sw.WriteLine("GetIonCompAndSaturation Exception : " + ex.Message + " DateTime :" + string.Format("{0:F}", DateTime.Now));
			    }

                throw new Exception(ex.Message);
            }
            string jsonResponse = JsonConvert.SerializeObject(requestData);

            return jsonResponse;
        }

        /// <summary>
        /// Balances a feed's ion composition. It loads the posted ions and units, computes molal
        /// values together with density, solute weight, finalIS and TDS, refreshes stream data, and
        /// returns all of these with saturation and the updated ion table.
        /// </summary>
        static string balanceIons(string jsonInput)
        {
            string jsonResponse = string.Empty;
            //** Data returned by Feed component includes Ion composition, project units and other variables.. the below call extracts the data from the json input string.
            FeedData feedData = JsonConvert.DeserializeObject<FeedData>(jsonInput);
            try
            {
                double guessDensity = 0, wtSolute = 0, finalIS = 0;
                double tds = 0;

                // Both shared tables and the unit codes must be filled before
                // CalculateMolalForIons, which reads WinflowsData.WAComposition and depends on the
                // unit settings.
                FillWAComposition(feedData.Ions);
                FillProjectUnits(feedData.ProjectUnits);
                if (WinflowsData.ProjectUnits.Rows.Count > 0)
                {
                    UnitHelper.PresUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["PressUnit"]);
                    UnitHelper.TempUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["TempUnit"]);
                    UnitHelper.FlowUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["FlowUnit"]);
                    UnitHelper.FluxUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["FluxUnit"]);
                    UnitHelper.PowerUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["PowerUnit"]);
                    UnitHelper.VolumeUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["VolumeUnit"]);
                }
                // The temperature is first passed through ToIntTemp using the request's own
                // TempUnit and narrowed to float. The saturation call below takes the unconverted
                // feedData.Temp.
                Utilities.CalculateMolalForIons(WinflowsData.WAComposition,
                                                 (float)ToIntTemp(feedData.Temp, feedData.TempUnit), feedData.PH,
                                                 feedData.Alkalinity, false, 5, out guessDensity, out wtSolute, out finalIS, out tds);
                Utilities.UpdateStreamData();

                // The molal library is copied after UpdateStreamData, so the response holds the
                // values as they stand after that refresh, detached from the static master table.
                feedData.IonLibraryMolal = MasterData.IonLibraryMolal.Copy();

                feedData.GessDesnsity = guessDensity;
                feedData.WtSolute = wtSolute;
                feedData.FinalIS = finalIS;
                feedData.Tds = tds;
                feedData.CalcSaturation = Utilities.CalculateSaturation(WinflowsData.WAComposition, feedData.Temp, feedData.PH,
                        Convert.ToInt16(Utilities.GetValue(feedData.Recovery)),0);
                

                feedData.Ions = WinflowsData.WAComposition.AsEnumerable().CopyToDataTable();
            }
            catch (Exception ex)
            {

                string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bin", "log.txt");
                using (StreamWriter sw = new FileInfo(filePath).AppendText())
                {
                    sw.WriteLine("Balance Exception : " + ex.Message + " DateTime :" + string.Format("{0:F}", DateTime.Now));
                }

                throw new Exception(ex.Message);
            }
            finally
            {
                jsonResponse = JsonConvert.SerializeObject(feedData);
            }
            return jsonResponse;
        }


        /// <summary>
        /// Raises chloride or sodium to balance the posted water analysis, then reruns the molal,
        /// saturation and TDS calculations on the adjusted rows.
        /// </summary>
        static string addChemicalCompound(string jsonInput)
        {
            double guessDensity = 0, wtSolute = 0, finalIS = 0;
            double tds = 0;
            BalanceIons requestData = JsonConvert.DeserializeObject<BalanceIons>(jsonInput);
            try
            {
                FillProjectUnits(requestData.ProjectUnits);
                if (WinflowsData.ProjectUnits.Rows.Count > 0)
                {
                    UnitHelper.PresUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["PressUnit"]);
                    UnitHelper.TempUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["TempUnit"]);
                    UnitHelper.FlowUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["FlowUnit"]);
                    UnitHelper.FluxUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["FluxUnit"]);
                    UnitHelper.PowerUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["PowerUnit"]);
                    UnitHelper.VolumeUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["VolumeUnit"]);
                }



                // When IsNa is false only the row named exactly "Chloride (Cl)" is changed, and
                // when it is true only "Sodium (Na)". AddCl and AddNa receive the cation and anion
                // sums in opposite orders. Rows are changed and recomputed in the request's own
                // DtWater, at column 6, before being copied into the shared table.
                for (int i = 0; i < requestData.DtWater.Rows.Count; i++)
                {
                    if (!requestData.IsNa)
                    {
                        if (requestData.DtWater.Rows[i]["ion"].ToString().Equals("Chloride (Cl)"))//anions
                        {
                            requestData.DtWater.Rows[i]["meq/l"] = Utilities.AddCl(Utilities.GetValue(requestData.DtWater.Rows[i]["meq/l"]), requestData.SumCations, requestData.SumAnions);
                            Utilities.UpdateRowValues(i, 6, requestData.DtWater, requestData.Temp.ToString());
                        }
                    }
                    else
                    {
                        if (requestData.DtWater.Rows[i]["ion"].ToString().Equals("Sodium (Na)")) //cations
                        {
                            requestData.DtWater.Rows[i]["meq/l"] = Utilities.AddNa(Utilities.GetValue(requestData.DtWater.Rows[i]["meq/l"]), requestData.SumAnions, requestData.SumCations);
                            Utilities.UpdateRowValues(i, 6, requestData.DtWater, requestData.Temp.ToString());
                        }
                    }
                }

                // The shared composition is loaded only after the adjustment, so the calculations
                // below see the balanced values.
                FillWAComposition(requestData.DtWater);

                Utilities.CalculateMolalForIons(WinflowsData.WAComposition,
                                                        (float)ToIntTemp(requestData.Temp, requestData.TempUnit), requestData.PH,
                                                        requestData.Alkalinity, false, 5, out guessDensity, out wtSolute, out finalIS, out tds);

                Utilities.UpdateStreamData();
                requestData.IonLibraryMolal = MasterData.IonLibraryMolal.Copy();
                requestData.GessDesnsity = guessDensity;
                requestData.WtSolute = wtSolute;
                requestData.FinalIS = finalIS;
                requestData.Tds = tds;
                requestData.CalcSaturation = Utilities.CalculateSaturation(WinflowsData.WAComposition, requestData.Temp, requestData.PH,
                     Convert.ToInt16(Utilities.GetValue(requestData.Recovery)),0);

                // This replaces the Tds set from CalculateMolalForIons a few steps earlier with
                // the value CalculateTDS derives from the composition's column 5.
                requestData.Tds =Utilities.CalculateTDS(WinflowsData.WAComposition, 5);


            }
            catch (Exception ex)
            {
                // This operation and the two below log under a Temp folder, not bin.
                string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp", "log.txt");
                using (StreamWriter sw = new FileInfo(filePath).AppendText())
                {
                    sw.WriteLine("AddSodiumChloride Exception : " + ex.Message + " DateTime :" + string.Format("{0:F}", DateTime.Now));
                }
                throw new Exception(ex.Message);
            }
            string jsonResponse = JsonConvert.SerializeObject(requestData);
            return jsonResponse;

        }
        /// <summary>
        /// Recalculates one edited cell of the posted water table, identified by Row and Col, then
        /// returns the updated table and a fresh saturation result.
        /// </summary>
        static string updateFeedTable(string jsonInput)
        {
            IonCalc requestData = JsonConvert.DeserializeObject<IonCalc>(jsonInput);
            try
            {
                FillProjectUnits(requestData.ProjectUnits);
                FillWAComposition(requestData.DtWater);


                if (WinflowsData.ProjectUnits.Rows.Count > 0)
                {
                    UnitHelper.PresUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["PressUnit"]);
                    UnitHelper.TempUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["TempUnit"]);
                    UnitHelper.FlowUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["FlowUnit"]);
                    UnitHelper.FluxUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["FluxUnit"]);
                    UnitHelper.PowerUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["PowerUnit"]);
                    UnitHelper.VolumeUnit = Convert.ToInt16(WinflowsData.ProjectUnits.Rows[0]["VolumeUnit"]);
                }
                // Temp is passed here as it stands, and later converted with Convert.ToSingle for
                // the saturation call.
                Utilities.UpdateRowValues(requestData.Row, requestData.Col, WinflowsData.WAComposition, requestData.Temp);



                // The returned table is copied before the saturation step, which reads the shared
                // table and does not change this copy.
                requestData.DtWater = WinflowsData.WAComposition.AsEnumerable().CopyToDataTable();

                requestData.CalcSaturation = Utilities.CalculateSaturation(
                                                WinflowsData.WAComposition, Convert.ToSingle(requestData.Temp), requestData.PH,
                                               Convert.ToInt16(Utilities.GetValue(requestData.Recovery)),0);
            }
            catch (Exception ex)
            {

                string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp", "log.txt");
                using (StreamWriter sw = new FileInfo(filePath).AppendText())
                {
                    sw.WriteLine("UpdateRowValues Exception : " + ex.Message + " DateTime :" + string.Format("{0:F}", DateTime.Now));
                }
                throw new Exception(ex.Message);
            }
            string jsonResponse = JsonConvert.SerializeObject(requestData);
            return jsonResponse;
        }

        /// <summary>
        /// Rescales every ion concentration and the alkalinity from the old TDS to the new one.
        /// Project units are not loaded here, so the recalculation uses whatever unit codes
        /// UnitHelper already holds.
        /// </summary>
        static string calculateTDS(string jsonInput)
        {
            TDSCalc requestData = JsonConvert.DeserializeObject<TDSCalc>(jsonInput);
            int rowNum = 0;
            try
            {
                FillWAComposition(requestData.DtWater);

                foreach (DataRow dr in WinflowsData.WAComposition.Rows)
                {
                    // Each mg/l value is rescaled by GetTDS and then column 5 of that row is
                    // recomputed; rowNum tracks the row index that UpdateRowValues needs.
                    dr["mg/l"] = Utilities.GetTDS(dr["mg/l"].ToString(), requestData.TdsNew, requestData.TdsOld);
                    Utilities.UpdateRowValues(rowNum, 5, WinflowsData.WAComposition, requestData.Temp);
                    rowNum++;
                }

                // The rescaled alkalinity is parsed back through GetValue and stored as text with
                // two decimals.
                requestData.Alkalinity = Utilities.GetValue(Utilities.GetAlkalinity(requestData.Alkalinity, requestData.TdsNew, requestData.TdsOld)).ToString("0.00");
                requestData.DtWater = WinflowsData.WAComposition.AsEnumerable().CopyToDataTable();
            }
            catch (Exception ex)
            {
                string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp", "log.txt");
                using (StreamWriter sw = new FileInfo(filePath).AppendText())
                {
                    sw.WriteLine("CalculateTDS Exception : " + ex.Message + " DateTime :" + string.Format("{0:F}", DateTime.Now));
                }
                throw new Exception(ex.Message);
            }
            string jsonResponse = JsonConvert.SerializeObject(requestData);
            return jsonResponse;
        }
        /// <summary>
        /// Maps the first argument to an operation: 0 defaults, 1 load ions, 2 balance, 3 add
        /// compound, 4 update a cell, 5 rescale TDS. With no argument or an unknown number, nothing
        /// is written to output.txt and an empty line is printed. A non-numeric argument makes
        /// Convert.ToInt32 throw.
        /// </summary>
        static void Main(string[] args)
        {
            // The input file is read before dispatch, even for action 0, which ignores it.
            string jsonInput=ReadInputFile();
            string jsonResponse = string.Empty;
            if (args.Length > 0)
            {
                int action = Convert.ToInt32(args[0]);
                switch (action)
                {
                    case 1:
                        jsonResponse=loadWaterIons(jsonInput);
                        WriteOutputFile(jsonResponse);
                        break;
                    case 0:
                        jsonResponse=loadFeedDefaults();
                        WriteOutputFile(jsonResponse);
                        break;
                    case 2:
                        jsonResponse = balanceIons(jsonInput);
                        WriteOutputFile(jsonResponse);
                        break;
                    case 3:
                        jsonResponse = addChemicalCompound(jsonInput);
                        WriteOutputFile(jsonResponse);
                        break;
                    case 4:
                        jsonResponse = updateFeedTable(jsonInput);
                        WriteOutputFile(jsonResponse);
                        break;
                    case 5:
                        jsonResponse = calculateTDS(jsonInput);
                        WriteOutputFile(jsonResponse);
                        break;
                }
            }
            Console.WriteLine(jsonResponse);
            // Exits with code 0 whenever this line is reached; an exception thrown by an operation
            // never gets here and ends the process as unhandled.
            Environment.Exit(0);
        }
    }
}
