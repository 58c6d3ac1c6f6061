/*
 * Each test drives the built program as a separate process: it writes a JSON request to
 * data/input.txt under the program directory, starts GaldaDex.dll with an action number, and
 * parses the JSON answer from data/output.txt. The helpers Ion, Units and Water build the request
 * tables, with the Water figures chosen so that units and charges check by hand. The assertions
 * cover unit consistency, TDS and molality, charge balancing, rescaling, the failure log and the
 * Fahrenheit path. Each test overwrites the same two files, so two runs must never overlap.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GaldaDex.Tests
{
    /// <summary>
    /// Runs the built program as the front end does: the request in data/input.txt, the action number,
    /// the answer in data/output.txt. All tests are in this one class, so they run one after another.
    /// </summary>
    public class ActionTests
    {
        /// <summary>
        /// Single throws unless the test assembly carries exactly one ProgramDir metadata
        /// attribute, so a missing attribute fails every test when the class initializes.
        /// </summary>
        private static readonly string programDir = typeof(ActionTests).Assembly
            .GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "ProgramDir").Value;

        private static (int ExitCode, string Error) Run(int action, string request)
        {
            File.WriteAllText(Path.Combine(programDir, "data", "input.txt"), request);
            // The old answer is removed first, so a run that writes nothing cannot pass by reading
            // the previous test's output.
            File.Delete(Path.Combine(programDir, "data", "output.txt"));
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "GaldaDex.dll " + action)
            {
                WorkingDirectory = programDir,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process process = Process.Start(start))
            {
                // Standard error is read asynchronously while standard output is drained, so
                // neither pipe can fill and block the child before WaitForExit.
                var error = process.StandardError.ReadToEndAsync();
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, error.Result);
            }
        }

        private static JObject Answer(int action, string request)
        {
            var (exitCode, error) = Run(action, request);
            // A nonzero exit code fails the test with the program's standard error as the message.
            Assert.True(exitCode == 0, error);
            return JObject.Parse(File.ReadAllText(Path.Combine(programDir, "data", "output.txt")));
        }

        private static JObject Ion(string ion, string symbol, int charge, double mw, double mgl, double meq = 0)
        {
            // The charge goes in as text because the composition table keeps its charge column as
            // a string; id is 1 on every row.
            return new JObject { ["id"] = 1, ["ion"] = ion, ["symbol"] = symbol, ["charge"] = charge.ToString(), ["mw"] = mw,
                ["mg/l"] = mgl, ["meq/l"] = meq, ["ppm CaCO3"] = 0.0, ["mmol/l"] = 0.0 };
        }

        private static JArray Units(int tempUnit)
        {
            // This is a one-row table of unit codes as text; tempUnit 0 means °C and 1 means °F.
            return new JArray(new JObject { ["PressUnit"] = "0", ["TempUnit"] = tempUnit.ToString(), ["FlowUnit"] = "0",
                ["FluxUnit"] = "0", ["PowerUnit"] = "0", ["VolumeUnit"] = "0" });
        }

        /// <summary>
        /// 100 mmol/l NaCl with 1 mmol/l Ca(HCO3)2, meq/l given
        /// </summary>
        private static JArray Water()
        {
            // Each mg/l is chosen to be a whole number of millimoles: Ca 40.078/40.078 = 1 mmol =
            // 2 meq, Na 2299/22.99 = 100, HCO3 2, Cl 100. Cations and anions are therefore both
            // 102 meq/l.
            return new JArray(Ion("Calcium (Ca)", "Ca", 2, 40.078, 40.078, 2.0), Ion("Sodium (Na)", "Na", 1, 22.99, 2299.0, 100.0),
                Ion("Bicarbonate (HCO3)", "HCO3", -1, 61.017, 122.034, 2.0), Ion("Chloride (Cl)", "Cl", -1, 35.453, 3545.3, 100.0));
        }

        private static double Sum(JToken rows, string column, Func<JToken, bool> where)
        {
            return rows.Where(where).Sum(r => (double)r[column]);
        }

        [Fact]
        public void Action0_ReturnsDefaultCompositionWithLibrariesAndSources()
        {
            JObject answer = Answer(0, "");
            Assert.Contains(answer["WAComposition"], r => (string)r["ion"] == "Sodium (Na)" && (double)r["mg/l"] > 0);
            Assert.Contains(answer["WAComposition"], r => (string)r["ion"] == "Chloride (Cl)" && (double)r["meq/l"] > 0);
            Assert.NotEmpty(answer["CustomIonLibrary"]);
            Assert.NotEmpty(answer["FeedSource"]);
        }

        [Fact]
        public void Action1_LoadsLibraryIonsWithConsistentUnitsAndSaturation()
        {
            JObject request = new JObject { ["IsNew"] = true, ["IonLibraryId"] = 1, ["Temperature"] = 25.0, ["PH"] = 8.0,
                ["Recovery"] = 40.0, ["ProjectUnits"] = Units(0) };
            JObject answer = Answer(1, request.ToString());
            Assert.True(Sum(answer["DtIons"], "mg/l", r => true) > 0);
            foreach (JToken row in answer["DtIons"])
            {
                // The expected meq/l is mg/l ÷ mw × |charge|, checked to 6 decimal places on every
                // library row.
                double meq = (double)row["mg/l"] / (double)row["mw"] * Math.Abs((int)row["charge"]);
                Assert.Equal(meq, (double)row["meq/l"], 6);
            }
            // The two saturation values are the Stiff & Davis index and the Langelier index.
            Assert.Equal(2, answer["CalcSaturation"].Count());
            Assert.All(answer["CalcSaturation"], s => Assert.True(double.IsFinite((double)s)));
        }

        [Fact]
        public void Action2_GivesTdsIonicStrengthAndMolalitiesOfTheIons()
        {
            JObject request = new JObject { ["Temp"] = 25.0, ["TempUnit"] = 0, ["PH"] = 7.5, ["Alkalinity"] = 100.0, ["Recovery"] = 0.0,
                ["ProjectUnits"] = Units(0), ["Ions"] = Water() };
            JObject answer = Answer(2, request.ToString());
            // The TDS is the plain sum of the mg/l column: 6006.412.
            Assert.Equal(40.078 + 2299.0 + 122.034 + 3545.3, (double)answer["Tds"], 6);
            JToken[] molal = answer["IonLibraryMolal"].ToArray();
            Assert.Equal(4, molal.Length);
            // Na molality sits just above 0.1 because it is per kg of water. That is about 0.9954
            // kg per litre at 25 °C, which gives about 0.10046.
            Assert.InRange((double)molal[1]["molality"], 0.1, 0.101);
            // Na and Cl are both 100 mmol/l, so their molalities must match.
            Assert.Equal((double)molal[1]["molality"], (double)molal[3]["molality"], 6);
            // Ca counts with z² = 4; the other ions have |z| = 1.
            double ionicStrength = 0.5 * (4 * (double)molal[0]["molality"] + (double)molal[1]["molality"]
                + (double)molal[2]["molality"] + (double)molal[3]["molality"]);
            Assert.Equal(ionicStrength, (double)answer["FinalIS"], 9);
        }

        [Fact]
        public void Action3_AddsChlorideOrSodiumUntilTheChargesBalance()
        {
            foreach (bool isNa in new[] { false, true })
            {
                JArray water = Water();
                // Dropping Cl (or Na) to 90 meq/l leaves a 10 meq/l shortfall against the sums
                // passed below (92 versus 102). The program must raise it back to 100.
                water[isNa ? 1 : 3]["meq/l"] = 90.0;
                JObject request = new JObject { ["IsNa"] = isNa, ["SumCations"] = isNa ? 92.0 : 102.0, ["SumAnions"] = isNa ? 102.0 : 92.0,
                    ["Temp"] = 25.0, ["PH"] = 7.5, ["ProjectUnits"] = Units(0), ["DtWater"] = water };
                JToken rows = Answer(3, request.ToString())["DtWater"];
                double cations = Sum(rows, "meq/l", r => (int)r["charge"] > 0);
                double anions = Sum(rows, "meq/l", r => (int)r["charge"] < 0);
                Assert.Equal(cations, anions, 6);
                JToken added = rows[isNa ? 1 : 3];
                // This equality holds only because Na and Cl both have |charge| 1, so meq/l equals
                // mmol/l.
                Assert.Equal((double)added["meq/l"] * (double)added["mw"], (double)added["mg/l"], 6);
            }
        }

        [Fact]
        public void Action4_EditedMglCellGivesTheMatchingMeq()
        {
            JObject request = new JObject { ["Row"] = 0, ["Col"] = 5, ["Temp"] = "25", ["PH"] = 7.5, ["ProjectUnits"] = Units(0),
                ["DtWater"] = Water() };
            // Row 0 column 5 is the edited Ca mg/l. 100.195 / 40.078 = 2.5 mmol/l, which is 5
            // meq/l at charge 2.
            request["DtWater"][0]["mg/l"] = 100.195;
            JObject answer = Answer(4, request.ToString());
            Assert.Equal(5.0, (double)answer["DtWater"][0]["meq/l"], 9);
            Assert.Equal(2.5, (double)answer["DtWater"][0]["mmol/l"], 9);
            Assert.Equal(2, answer["CalcSaturation"].Count());
        }

        [Fact]
        public void Action5_RescalesEveryMglAndTheAlkalinityToTheNewTds()
        {
            // The ratio is 2500/1000 = 2.5, so Ca becomes 100.195 mg/l (5 meq/l). The alkalinity
            // 120 becomes 300 and is returned as text with two decimals.
            JObject request = new JObject { ["Temp"] = "25", ["TdsOld"] = 1000.0, ["TdsNew"] = 2500.0, ["Alkalinity"] = "120",
                ["DtWater"] = Water() };
            JObject answer = Answer(5, request.ToString());
            JToken[] before = Water().ToArray(), after = answer["DtWater"].ToArray();
            for (int i = 0; i < before.Length; i++)
            {
                Assert.Equal(2.5 * (double)before[i]["mg/l"], (double)after[i]["mg/l"], 9);
            }
            Assert.Equal(5.0, (double)after[0]["meq/l"], 9);
            Assert.Equal("300.00", (string)answer["Alkalinity"]);
        }

        [Fact]
        public void BadRequest_WritesTheLogLineAndFailsWithTheMessage()
        {
            string tempLog = Path.Combine(programDir, "Temp", "log.txt");
            File.Delete(tempLog);
            // An empty request to action 5 is expected to exit nonzero and log to Temp/log.txt.
            var (exitCode, error) = Run(5, "");
            Assert.NotEqual(0, exitCode);
            Assert.Contains("System.Exception: Object reference not set to an instance of an object.", error);
            Assert.StartsWith("CalculateTDS Exception : Object reference not set", File.ReadAllText(tempLog));

            string binLog = Path.Combine(programDir, "bin", "log.txt");
            File.Delete(binLog);
            (exitCode, error) = Run(1, new JObject { ["IonLibraryId"] = 99, ["ProjectUnits"] = Units(0) }.ToString());
            Assert.NotEqual(0, exitCode);
            Assert.Contains("System.Exception: No ion library with id 99", error);
            Assert.StartsWith("GetIonCompAndSaturation Exception : No ion library with id 99", File.ReadAllText(binLog));
        }

        [Fact]
        public void FahrenheitRequest_GivesTheSameResultAsItsCelsiusTwin()
        {
            // (77 − 32) × 5/9 is exactly 25, so both requests describe the same water. Recovery 50
            // gives a concentration factor of 2 for the saturation indices.
            JObject[] answers = new[] { (25.0, 0), (77.0, 1) }.Select(t => Answer(2, new JObject { ["Temp"] = t.Item1,
                ["TempUnit"] = t.Item2, ["PH"] = 7.5, ["Recovery"] = 50.0, ["ProjectUnits"] = Units(t.Item2),
                ["Ions"] = Water() }.ToString())).ToArray();
            // The answer key GessDesnsity is used as the program spells it. Saturation is compared
            // as text, so the rounded values must match digit for digit.
            Assert.Equal((double)answers[0]["GessDesnsity"], (double)answers[1]["GessDesnsity"], 12);
            Assert.Equal(answers[0]["CalcSaturation"].ToString(), answers[1]["CalcSaturation"].ToString());
        }
    }
}
