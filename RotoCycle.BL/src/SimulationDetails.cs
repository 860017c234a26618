/*
 * Turns the per-arm cycle records held in a DataHolder into report data, then into an HTML page.
 * LoadSimulationDetail sums each arm's recorded time per stage over all its cycles, derives
 * per-stage totals and utilization, and stores the resulting grid on dh.ACSL.SM.SDGL as well as
 * returning it. PrintSimulation reads that stored grid together with the machine settings, the
 * per-arm settings and the Module arrays startpos and action. It lays everything out as five
 * DataTables merged into one DataSet, so LoadSimulationDetail must run first on the same holder.
 * CreateHtmlSimulation reads that DataSet's tables by position and returns one HTML string, so the
 * merge order in PrintSimulation and the order it reads must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using RotoCycle.Model;
using RotoCycle.Helper;

namespace RotoCycle.BL
{
    /// <summary>
    /// Holds no state of its own; the only state shared between calls lives in the DataHolder
    /// passed by ref and in the static Module arrays.
    /// </summary>
    public static class SimulationDetails
    {
        #region Fill Simulation Details Grid
        /// <summary>
        /// Builds one grid row for each of 18 stages, with up to four per-arm columns, a Time
        /// column and a utilization value. dh.MT.NumberArm sets how many arms are summed, and
        /// dh.ACSL is indexed from 1 by arm. Record is indexed from 1 for both cycles and stages,
        /// and dh.MT.Period is the divisor for utilization. The grid is both returned and written
        /// to dh.ACSL.SM.SDGL, replacing any grid already stored there.
        /// </summary>
        public static SimulationDetail_GridList LoadSimulationDetail(ref DataHolder dh)
        {

            double numerator = 0;
            double grandTotal = 0;

            // Indexed as [stage, arm - 1]: stages run 0 to 17, while arms are stored zero-based,
            // so arm a lives in column a - 1.
            double[,] armCycleTotals;
            SimulationDetail_GridList SDGridList = new SimulationDetail_GridList();

            armCycleTotals = new double[18, dh.MT.NumberArm];

            int arm_count;

            // The list gets exactly 18 rows before any totals exist, so the later loops can index
            // SDGridList[0] to SDGridList[17] directly.
            for (int i = 0; i < 18; i++)
            {
                SimulationDetail_Grid sim_types = new SimulationDetail_Grid();

                if (dh.MT.TypeNumber == -1)
                {
                    // With no machine type there are no stage texts. OText is shared with the
                    // machine list, so it is left as it is and the rows get no description.
                    sim_types.Description = string.Empty;
                }
                else
                {
                    // Uses the row index as the text index, so OText needs at least 18 entries.
                    sim_types.Description = dh.MT.OText[i];
                }

                SDGridList.Add(sim_types);
            }

            #region ArmByArm Compilation Of Sim Details
            // Arms run from 1 because dh.ACSL is indexed by arm number. Every arm up to NumberArm
            // is summed here, even though only four of them get their own grid column.
            for (int a = 1; a <= dh.MT.NumberArm; a++)
            {
                for (int i = 0; i < 18; i++)
                {
                    armCycleTotals[i, a - 1] = 0.0;
                    numerator = 0;
                    // Cycles are read from 1 to dh.ACSL[a].Cycle inclusive, and the stage column
                    // is i + 1, so stage row 0 reads Record column 1. With Cycle at zero the loop
                    // does not run and the stage total stays 0.
                    for (int q = 1; q <= dh.ACSL[a].Cycle; q++)
                    {
                        numerator += dh.ACSL[a].Record[q, i + 1];
                    }

                    // The multiply by 10 and the later divide by 10 cancel, so the stored value is
                    // simply the summed time divided by 60. For example, a numerator of 900 gives
                    // 10 * 900 / 60 = 150, then 150 / 10 = 15. The HTML report labels this column
                    // Time(Mins).
                    grandTotal = 10 * numerator / 60;
                    armCycleTotals[i, a - 1] = (grandTotal) / 10;

                }
            }
            #endregion

            #region Fill Grid List


            #region Arm1
            // Each arm block below copies one column of armCycleTotals into the matching ArmN
            // property. The guard skips a block when the machine has fewer arms, leaving that
            // property at the value a new grid row holds. Arms beyond the fourth have no column of
            // their own and appear only in Time.
            arm_count = 0;
            if (arm_count < dh.MT.NumberArm)
            {
                for (int i = 0; i < 18; i++)
                {

                    SDGridList[i].Arm1 = armCycleTotals[i, arm_count];
                }
            }
            #endregion
            #region Arm2
            // arm_count is advanced before each guard, so the second block reads column 1, the
            // third reads column 2 and the fourth reads column 3.
            arm_count++;
            if (arm_count < dh.MT.NumberArm)
            {
                for (int i = 0; i < 18; i++)
                {

                    SDGridList[i].Arm2 = armCycleTotals[i, arm_count];
                }
            }
            #endregion
            #region Arm3
            arm_count++;
            if (arm_count < dh.MT.NumberArm)
            {
                for (int i = 0; i < 18; i++)
                {

                    SDGridList[i].Arm3 = armCycleTotals[i, arm_count];
                }
            }
            #endregion
            #region Arm4
            arm_count++;
            if (arm_count < dh.MT.NumberArm)
            {
                for (int i = 0; i < 18; i++)
                {

                    SDGridList[i].Arm4 = armCycleTotals[i, arm_count];
                }
            }
            #endregion
            #region Cycle
            // For each stage, Time is the sum of all arms' totals, and the multiply and divide by
            // 10 again cancel. For example, arm totals of 15 and 5 for one stage give a Time of
            // 20.
            for (int i = 0; i < 18; i++)
            {
                numerator = 0;
                for (int a = 1; a <= dh.MT.NumberArm; a++)
                {

                    numerator += armCycleTotals[i, a - 1];

                }
                // Each stage's sum is added onto the list's existing TotalTime, so after the loop
                // it has grown by the sum of all 18 Time values.
                SDGridList.TotalTime = SDGridList.TotalTime + numerator;
                SDGridList[i].Time = (10 * numerator) / 10;
                // Works out to 6000 * numerator / Period. With numerator 120 and Period 28800 it
                // gives 60000 * 120 / 28800 = 250, then 250 / 10 = 25. Because this is double
                // arithmetic, a Period of zero yields infinity or NaN rather than an exception.
                SDGridList[i].PercentUtilization = ((60000 * numerator) / dh.MT.Period) / 10;
            }
            #endregion
            #region Assign A Local Variable
            // The null checks come after ACSL has already been indexed above, so they only cover
            // SM. The grid is stored on the holder so that PrintSimulation can read it back from
            // ACSL.SM.SDGL.
            if (dh.ACSL == null) dh.ACSL = new ArmCycleSettingsList();
            if (dh.ACSL.SM == null) dh.ACSL.SM = new RotoCycle.Model.SimulationDetails();
            dh.ACSL.SM.SDGL = SDGridList;
            #endregion

            #endregion

            // Returns the same list object that was just stored on the holder, so changes made
            // through the returned list also show up in later PrintSimulation output.
            return dh.ACSL.SM.SDGL;

        }
        #endregion

        #region Print Simulation
        /// <summary>
        /// Lays out the report as five named tables. PartsperArm and TotalParts are read at indexes
        /// 1 to NumberArm for the arms and at index 0 for the value placed after the last arm, so
        /// each needs at least NumberArm + 1 entries. TimePeriod is written as text beside the
        /// completed-cycle counts. The details table is read from dh.ACSL.SM.SDGL and is not
        /// computed here.
        /// </summary>
        public static DataSet PrintSimulation(ref DataHolder dh, string[] PartsperArm, string[] TotalParts, string TimePeriod)
        {
            DataSet PrintSimulationDataSet = new DataSet();
            // The table names only label the tables inside the DataSet; CreateHtmlSimulation reads
            // the tables by position, not by name.
            DataTable dtSimulationBasic = new DataTable("dtSimulationBasic");
            DataTable dtArmCycleSetting = new DataTable("dtArmCycleSetting");
            DataTable dtArmCycleSummary = new DataTable("dtArmCycleSummary");
            DataTable dtSimulationDetails = new DataTable("dtSimulationDetails");
            DataTable dtArmCycleSummaryDetails = new DataTable("dtArmCycleSummaryDetails");

            // Columns added with only a name are string-typed, so every cell in these tables holds
            // text.
            dtSimulationBasic.Clear();
            dtSimulationBasic.Columns.Add("FileName");
            dtSimulationBasic.Columns.Add("MachineType");
            dtSimulationBasic.Columns.Add("OvenDoor");
            dtSimulationBasic.Columns.Add("CoolerDoor");
            dtSimulationBasic.Columns.Add("ArmMove");
            dtSimulationBasic.Columns.Add("NoOfArms");

            // A single row carries the header values, and CreateHtmlSimulation reads only Rows[0].
            DataRow workRow1 = dtSimulationBasic.NewRow();
            workRow1["FileName"] = dh.FD.Name;
            workRow1["MachineType"] = dh.MT.Type;
            workRow1["OvenDoor"] = (dh.MT.OvenDoor.ToString());
            workRow1["CoolerDoor"] = (dh.MT.CoolDoor.ToString());
            workRow1["ArmMove"] = (dh.MT.ArmMove.ToString());
            workRow1["NoOfArms"] = dh.MT.NumberArm.ToString();

            dtSimulationBasic.Rows.Add(workRow1);

            dtArmCycleSetting.Clear();
            // Column order matters here: the fill loops below write arm i into column index i,
            // with Description at index 0 and NoOfArms at index 5.
            dtArmCycleSetting.Columns.Add("Description");
            dtArmCycleSetting.Columns.Add("Arm1");
            dtArmCycleSetting.Columns.Add("Arm2");
            dtArmCycleSetting.Columns.Add("Arm3");
            dtArmCycleSetting.Columns.Add("Arm4");
            dtArmCycleSetting.Columns.Add("NoOfArms");

            #region New_Code
            DataRow workRow002;
            int noOfRows = dh.MT.IText.Count, row, i;

            // One row per IText entry is created first, with only Description and NoOfArms set, so
            // the blocks below can address rows by index.
            for (int m = 0; m < noOfRows; m++)
            {
                workRow002 = dtArmCycleSetting.NewRow();
                workRow002["Description"] = dh.MT.IText[m];
                workRow002["NoOfArms"] = dh.MT.NumberArm.ToString();
                dtArmCycleSetting.Rows.Add(workRow002);
            }

            // The seven blocks below fill rows 0 to 6 in a fixed order: part name, Oven, Wait,
            // Cool1, Cool2, Demold and Delay. A row's label comes from IText and its values come
            // from this order, so the two line up only when IText follows the same order.
            row = 0;
            if (row < noOfRows + 1)
            {
                for (i = 1; i <= dh.MT.NumberArm; i++)
                {
                    // A null or empty part name is written as an empty string rather than left
                    // unset.
                    dtArmCycleSetting.Rows[row][i] = string.IsNullOrEmpty(dh.ACSL[i].PartName) ? "" : dh.ACSL[i].PartName;

                }
            }
            row++;
            if (row < noOfRows + 1)
            {
                for (i = 1; i <= dh.MT.NumberArm; i++)
                {
                    // Values of zero or below become blank cells, so a stage with no time shows
                    // nothing instead of 0; the blocks that follow use the same rule.
                    dtArmCycleSetting.Rows[row][i] = dh.ACSL[i].Oven > 0 ? dh.ACSL[i].Oven.ToString() : "";

                }
            }
            row++;
            if (row < noOfRows + 1)
            {
                for (i = 1; i <= dh.MT.NumberArm; i++)
                {
                    dtArmCycleSetting.Rows[row][i] = dh.ACSL[i].Wait > 0 ? dh.ACSL[i].Wait.ToString() : "";

                }
            }
            row++;
            if (row < noOfRows + 1)
            {
                for (i = 1; i <= dh.MT.NumberArm; i++)
                {
                    dtArmCycleSetting.Rows[row][i] = dh.ACSL[i].Cool1 > 0 ? dh.ACSL[i].Cool1.ToString() : "";

                }
            }
            row++;
            if (row < noOfRows + 1)
            {
                for (i = 1; i <= dh.MT.NumberArm; i++)
                {
                    dtArmCycleSetting.Rows[row][i] = dh.ACSL[i].Cool2 > 0 ? dh.ACSL[i].Cool2.ToString() : "";

                }
            }
            row++;
            if (row < noOfRows + 1)
            {
                for (i = 1; i <= dh.MT.NumberArm; i++)
                {
                    dtArmCycleSetting.Rows[row][i] = dh.ACSL[i].Demold > 0 ? dh.ACSL[i].Demold.ToString() : "";

                }
            }
            row++;
            if (row < noOfRows + 1)
            {
                for (i = 1; i <= dh.MT.NumberArm; i++)
                {
                    dtArmCycleSetting.Rows[row][i] = dh.ACSL[i].Delay > 0 ? dh.ACSL[i].Delay.ToString() : "";

                }
            }
            #endregion

            // Uses the same column layout as the settings table, so the HTML code renders both
            // tables with one pattern.
            dtArmCycleSummary.Clear();
            dtArmCycleSummary.Columns.Add("Description");
            dtArmCycleSummary.Columns.Add("Arm1");
            dtArmCycleSummary.Columns.Add("Arm2");
            dtArmCycleSummary.Columns.Add("Arm3");
            dtArmCycleSummary.Columns.Add("Arm4");
            dtArmCycleSummary.Columns.Add("NoOfArms");

            #region NEW_CODE_04Mar2019
            // Only four exact Period values produce rows, and each one in the list adds the next
            // row. For example, 86400 gives three rows, filled from Period8hrs, Period12hrs and
            // Period24hrs. Any other Period leaves the table with columns but no rows, and none of
            // the blocks below write anything.
            noOfRows = 0;
            switch (dh.MT.Period)
            {
                case 28800:
                    noOfRows = 1;
                    break;
                case 43200:
                    noOfRows = 2;
                    break;
                case 86400:
                    noOfRows = 3;
                    break;
                case 432000:
                    noOfRows = 4;
                    break;

            }

            DataRow workRow003;

            for (int m = 0; m < noOfRows; m++)
            {
                workRow003 = dtArmCycleSummary.NewRow();
                // Row labels come from Module.ArmCycleSummaryDescription by position, so that
                // array's order must match the Period8hrs, Period12hrs, Period24hrs, Period5days
                // order used below.
                workRow003["Description"] = Module.ArmCycleSummaryDescription[m];
                workRow003["NoOfArms"] = dh.MT.NumberArm.ToString();
                dtArmCycleSummary.Rows.Add(workRow003);
            }

            // These guards compare against noOfRows itself, so a block writes only when its row
            // was created.
            row = 0;
            if (row < noOfRows)
            {
                for (i = 1; i <= dh.MT.NumberArm; i++)
                {
                    dtArmCycleSummary.Rows[row][i] = (dh.ACSL[i].Period8hrs > 0 ? dh.ACSL[i].Period8hrs.ToString() : "");

                }
            }
            row++;
            if (row < noOfRows)
            {
                for (i = 1; i <= dh.MT.NumberArm; i++)
                {
                    dtArmCycleSummary.Rows[row][i] = (dh.ACSL[i].Period12hrs > 0 ? dh.ACSL[i].Period12hrs.ToString() : "");

                }
            }
            row++;
            if (row < noOfRows)
            {
                for (i = 1; i <= dh.MT.NumberArm; i++)
                {
                    dtArmCycleSummary.Rows[row][i] = dh.ACSL[i].Period24hrs > 0 ? dh.ACSL[i].Period24hrs.ToString() : "";

                }
            }
            row++;
            if (row < noOfRows)
            {
                for (i = 1; i <= dh.MT.NumberArm; i++)
                {
                    dtArmCycleSummary.Rows[row][i] = dh.ACSL[i].Period5days > 0 ? dh.ACSL[i].Period5days.ToString() : "";

                }
            }
            #endregion

            dtSimulationDetails.Clear();
            dtSimulationDetails.Columns.Add("Description");
            dtSimulationDetails.Columns.Add("Arm1");
            dtSimulationDetails.Columns.Add("Arm2");
            dtSimulationDetails.Columns.Add("Arm3");
            dtSimulationDetails.Columns.Add("Arm4");
            dtSimulationDetails.Columns.Add("Time");
            dtSimulationDetails.Columns.Add("PercentUtilization");
            dtSimulationDetails.Columns.Add("NoOfArms");



            #region LoadThe18ExtraRows
            DataRow workrow004;
            // Copies the 18 grid rows in order, so the row index here stays in step with the stage
            // rows built by LoadSimulationDetail.
            for (i = 0; i < 18; i++)
            {

                workrow004 = dtSimulationDetails.NewRow();
                workrow004["Description"] = dh.ACSL.SM.SDGL[i].Description;

                // The custom format shows at most one decimal and drops zeros that carry no value,
                // so 12.0 becomes "12" and 0.5 becomes ".5". Values of zero or below are left
                // blank.
                workrow004["Arm1"] = dh.ACSL.SM.SDGL[i].Arm1 > 0.00 ? dh.ACSL.SM.SDGL[i].Arm1.ToString("#######.#") : "";
                workrow004["Arm2"] = dh.ACSL.SM.SDGL[i].Arm2 > 0.00 ? dh.ACSL.SM.SDGL[i].Arm2.ToString("#######.#") : "";
                workrow004["Arm3"] = dh.ACSL.SM.SDGL[i].Arm3 > 0.00 ? dh.ACSL.SM.SDGL[i].Arm3.ToString("#######.#") : "";
                workrow004["Arm4"] = dh.ACSL.SM.SDGL[i].Arm4 > 0.00 ? dh.ACSL.SM.SDGL[i].Arm4.ToString("#######.#") : "";
                workrow004["Time"] = dh.ACSL.SM.SDGL[i].Time > 0.00 ? dh.ACSL.SM.SDGL[i].Time.ToString("#######.#") : "";

                workrow004["PercentUtilization"] = dh.ACSL.SM.SDGL[i].PercentUtilization > 0.00 ? dh.ACSL.SM.SDGL[i].PercentUtilization.ToString("#######.#") : "";
                workrow004["NoOfArms"] = dh.MT.NumberArm.ToString();

                dtSimulationDetails.Rows.Add(workrow004);
            }
            #endregion

            // The columns are named Cycle1 to Cycle4 but are filled per arm here. Column index
            // NumberArm + 1 receives the row's extra value, which lands in CycleAvg only when
            // there are four arms.
            dtArmCycleSummaryDetails.Clear();
            dtArmCycleSummaryDetails.Columns.Add("Description");
            dtArmCycleSummaryDetails.Columns.Add("Cycle1");
            dtArmCycleSummaryDetails.Columns.Add("Cycle2");
            dtArmCycleSummaryDetails.Columns.Add("Cycle3");
            dtArmCycleSummaryDetails.Columns.Add("Cycle4");
            dtArmCycleSummaryDetails.Columns.Add("CycleAvg");
            dtArmCycleSummaryDetails.Columns.Add("NoOfArms");

            #region LoadThe8ExtraColumns

            DataRow workrow005;

            // This first row serves as the arm header for the HTML table. It sets only the arm
            // labels, leaving Description and NoOfArms empty, and a NumberArm outside 1 to 4
            // leaves it entirely blank.
            workrow005 = dtArmCycleSummaryDetails.NewRow();

            if (dh.MT.NumberArm == 1)
                workrow005[1] = "Arm 1";
            else if (dh.MT.NumberArm == 2)
            {
                workrow005[1] = "Arm 1";
                workrow005[2] = "Arm 2";


            }
            else if (dh.MT.NumberArm == 3)
            {
                workrow005[1] = "Arm 1";
                workrow005[2] = "Arm 2";
                workrow005[3] = "Arm 3";
            }
            else if (dh.MT.NumberArm == 4)
            {
                workrow005[1] = "Arm 1";
                workrow005[2] = "Arm 2";
                workrow005[3] = "Arm 3";
                workrow005[4] = "Arm 4";
            }

            dtArmCycleSummaryDetails.Rows.Add(workrow005);


            DataRow workrow006;
            workrow006 = dtArmCycleSummaryDetails.NewRow();

            // The if chain writes PartsperArm[1] through PartsperArm[NumberArm] into columns 1 to
            // NumberArm. For a NumberArm outside 1 to 4, the chain writes nothing.
            workrow006["Description"] = "Parts per Arm";
            workrow006["NoOfArms"] = dh.MT.NumberArm.ToString();
            if (dh.MT.NumberArm == 1)
                workrow006[1] = PartsperArm[1];
            else if (dh.MT.NumberArm == 2)
            {
                workrow006[1] = PartsperArm[1];
                workrow006[2] = PartsperArm[2];


            }
            else if (dh.MT.NumberArm == 3)
            {
                workrow006[1] = PartsperArm[1];
                workrow006[2] = PartsperArm[2];
                workrow006[3] = PartsperArm[3];

            }
            else if (dh.MT.NumberArm == 4)
            {
                workrow006[1] = PartsperArm[1];
                workrow006[2] = PartsperArm[2];
                workrow006[3] = PartsperArm[3];
                workrow006[4] = PartsperArm[4];

            }
            // Puts PartsperArm[0] in the column just after the last arm, so the report shows it
            // beside the arm values. For example, with two arms it lands in Cycle3.
            workrow006[(dh.MT.NumberArm + 1)] = PartsperArm[0];

            dtArmCycleSummaryDetails.Rows.Add(workrow006);

            DataRow workrow007;
            workrow007 = dtArmCycleSummaryDetails.NewRow();
            workrow007["Description"] = "Starting Location";
            workrow007["NoOfArms"] = dh.MT.NumberArm.ToString();

            // Module.startpos is read with the same 1-based arm index. Only the values 1, 4, 7,
            // 10, 13 and 16 map to a name; any other value leaves the cell blank.
            for (i = 1; i <= dh.MT.NumberArm; i++)
            {
                switch (Module.startpos[i])
                {
                    case 1:
                        // TypeNumber + 1 is compared with 9 and 10, the two values that change the
                        // labels. When it equals 9, positions 1 and 4 read Oven 1 and Oven 2
                        // instead of Oven and Wait.
                        if (dh.MT.TypeNumber + 1 == 9)
                            workrow007[i] = "Oven 1";
                        else
                            workrow007[i] = "Oven";
                        break;
                    case 4:
                        if (dh.MT.TypeNumber + 1 == 9)
                            workrow007[i] = "Oven 2";
                        else
                            workrow007[i] = "Wait";
                        break;
                    case 7:
                        workrow007[i] = "Cool 1";
                        break;
                    case 10:
                       // For position 10 the value 10 is checked first, then 9; every other
                       // machine type gets Cool 2.
                       if (dh.MT.TypeNumber + 1 == 10)
                            workrow007[i] = "Demold1";
                        else if (dh.MT.TypeNumber + 1 == 9)
                            workrow007[i] = "Cool 1";
                        else
                            workrow007[i] = "Cool 2";
                        break;
                    case 13:
                        if (dh.MT.TypeNumber + 1 == 10)
                            workrow007[i] = "Demold 2";
                        else
                            workrow007[i] = "Demold";
                        break;
                    case 16:
                        workrow007[i] = "PreOven";
                        break;

                }
            }
            dtArmCycleSummaryDetails.Rows.Add(workrow007);


            DataRow workrow008;
            workrow008 = dtArmCycleSummaryDetails.NewRow();
            workrow008["Description"] = "Ending Locations";
            workrow008["NoOfArms"] = dh.MT.NumberArm.ToString();

            for (i = 1; i <= dh.MT.NumberArm; i++)
            {
                // The action values are grouped in threes: 1 to 3 map like start position 1, 4 to
                // 6 like position 4, and so on up to 16 to 18. Any value outside 1 to 18 leaves
                // the cell blank.
                switch (Module.action[i])
                {
                    case 1:
                    case 2:
                    case 3:
                        if (dh.MT.TypeNumber + 1 == 9)
                            workrow008[i] = "Oven 1";
                        else
                            workrow008[i] = "Oven";
                        break;
                    case 4:
                    case 5:
                    case 6:
                        if (dh.MT.TypeNumber + 1 == 9)
                            workrow008[i] = "Oven 2";
                        else
                            workrow008[i] = "Wait";
                        break;
                    case 7:
                    case 8:
                    case 9:
                        workrow008[i] = "Cool 1";
                        break;
                    case 10:
                    case 11:
                    case 12:
                        // In this group only the value 10 changes the label; a TypeNumber + 1 of 9
                        // keeps Cool 2.
                        if (dh.MT.TypeNumber + 1 == 10)
                            workrow008[i] = "Demold 1";
                        else
                            workrow008[i] = "Cool 2";
                        break;
                    case 13:
                    case 14:
                    case 15:
                        if (dh.MT.TypeNumber + 1 == 10)
                            workrow008[i] = "Demold 2";
                        else
                            workrow008[i] = "Demold";
                        break;
                    case 16:
                    case 17:
                    case 18:
                        workrow008[i] = "PreOven";
                        break;

                }
            }
            // Sets the cell just after the last arm to an empty string, so this row shows nothing
            // there.
            workrow008[(dh.MT.NumberArm + 1)] = "";
            dtArmCycleSummaryDetails.Rows.Add(workrow008);


            DataRow workrow009;
            workrow009 = dtArmCycleSummaryDetails.NewRow();

            workrow009["Description"] = "Total Completed Cycles";
            workrow009["NoOfArms"] = dh.MT.NumberArm.ToString();
            for (int j = 1; j <= dh.MT.NumberArm; j++)
            {
                int TotalCompleteCycles = 0;
                // A cycle counts as completed only when its Record column 1 has reached ArmData[1]
                // and its column 13 is not below ArmData[13]. For example, with ArmData[1] = 300,
                // a cycle whose column 1 holds 250 is not counted, whatever column 13 holds.
                for (i = 1; i <= dh.ACSL[j].Cycle; i++)
                {
                    if ((dh.ACSL[j].Record[i, 1] >= dh.ACSL[j].ArmData[1]) && !((dh.ACSL[j].Record[i, 13] < dh.ACSL[j].ArmData[13])))
                        TotalCompleteCycles++;
                }
                // A count of zero is shown as blank, in line with the other cells.
                workrow009[j] = TotalCompleteCycles > 0 ? TotalCompleteCycles.ToString() : "";
            }
            // The TimePeriod text fills the cell just after the last arm in this row.
            workrow009[(dh.MT.NumberArm + 1)] = TimePeriod;

            dtArmCycleSummaryDetails.Rows.Add(workrow009);


            DataRow workrow010;

            workrow010 = dtArmCycleSummaryDetails.NewRow();
            workrow010["Description"] = "Total Number of Parts";
            workrow010["NoOfArms"] = dh.MT.NumberArm.ToString();

            if (dh.MT.NumberArm == 1)
                workrow010[1] = TotalParts[1];
            else if (dh.MT.NumberArm == 2)
            {
                workrow010[1] = TotalParts[1];
                workrow010[2] = TotalParts[2];
            }
            else if (dh.MT.NumberArm == 3)
            {
                workrow010[1] = TotalParts[1];
                workrow010[2] = TotalParts[2];
                workrow010[3] = TotalParts[3];
            }
            else if (dh.MT.NumberArm == 4)
            {
                workrow010[1] = TotalParts[1];
                workrow010[2] = TotalParts[2];
                workrow010[3] = TotalParts[3];
                workrow010[4] = TotalParts[4];
            }

            // TotalParts follows the same layout as PartsperArm, with index 0 placed after the
            // last arm.
            workrow010[(dh.MT.NumberArm + 1)] = TotalParts[0];


            dtArmCycleSummaryDetails.Rows.Add(workrow010);

            #endregion

            #region Merging Datatables
            // The merge order fixes the contents of Tables[0] through Tables[4], which
            // CreateHtmlSimulation reads by index.
            PrintSimulationDataSet.Merge(dtSimulationBasic);
            PrintSimulationDataSet.Merge(dtArmCycleSetting);
            PrintSimulationDataSet.Merge(dtArmCycleSummary);
            PrintSimulationDataSet.Merge(dtSimulationDetails);
            PrintSimulationDataSet.Merge(dtArmCycleSummaryDetails);
            #endregion

            return PrintSimulationDataSet;
        }
        #endregion

        #region CreateHTMLForPrintOutput
        /// <summary>
        /// Builds the whole report page as one string from the five tables, in the order
        /// PrintSimulation merges them. path goes verbatim into the src attribute of the header
        /// image.
        /// </summary>
        public static string CreateHtmlSimulation(DataSet dsSimulation, string path)
        {
            DataTable _dtSimulationBasic = dsSimulation.Tables[0];
            DataTable _dtArmCycleSetting = dsSimulation.Tables[1];
            DataTable _dtArmCycleSummary = dsSimulation.Tables[2];
            DataTable _dtSimulationDetails = dsSimulation.Tables[3];
            DataTable _dtArmCycleSummaryDetails = dsSimulation.Tables[4];

            // Only the first row of the basic table is read, and an empty table throws here.
            String fileName = _dtSimulationBasic.Rows[0]["FileName"].ToString();
            String machineType = _dtSimulationBasic.Rows[0]["MachineType"].ToString();
            String ovenDoor = _dtSimulationBasic.Rows[0]["OvenDoor"].ToString();
            String coolerDoor = _dtSimulationBasic.Rows[0]["CoolerDoor"].ToString();
            String armMove = _dtSimulationBasic.Rows[0]["ArmMove"].ToString();

            StringBuilder bodyArmCycleSettings = new StringBuilder();

            // counter only marks the first row, so the arm header is written once before it and
            // never again.
            int counter = 0;
            foreach (DataRow row in _dtArmCycleSetting.Rows)
            {

                // The arm header row is written once, before the first data row. Any NoOfArms
                // value other than 1 to 4 writes no header.
                if (counter == 0)
                {
                    if (row["NoOfArms"].ToString() == "1")
                    {
                        bodyArmCycleSettings.Append("<tr><td width='20%'></td><td width='20%' align='Center'>" +
                        "<b>Arm 1</b></td></tr>");
                    }
                    if (row["NoOfArms"].ToString() == "2")
                    {
                        bodyArmCycleSettings.Append("<tr><td width='20%'></td><td width='20%'align='Center'>" +
                        "<b>Arm 1</b></td><td width='20%'align='Center'>" +
                        "<b>Arm 2</b></td></tr>");
                    }
                    if (row["NoOfArms"].ToString() == "3")
                    {
                        bodyArmCycleSettings.Append("<tr><td width='20%'></td><td width='20%' align='Center'>" +
                         "<b>Arm 1</b></td><td width='20%' align='Center'>" +
                         "<b>Arm 2</b></td><td width='20%' align='Center'>" +
                         "<b>Arm 3</b></td></tr>");
                    }
                    if (row["NoOfArms"].ToString() == "4")
                    {
                        bodyArmCycleSettings.Append("<tr><td width='20%'></td><td width='20%' align='Center'>" +
                         "<b>Arm 1</b></td><td width='20%' align='Center'>" +
                         "<b>Arm 2</b></td><td width='20%' align='Center'>" +
                         "<b>Arm 3</b></td><td width='20%' align='Center'>" +
                         "<b>Arm 4</b></td></tr>");
                    }
                }
                // All four arm cells are always written. Cells never set in PrintSimulation render
                // as empty text, so a two-arm machine shows two blank cells.
                bodyArmCycleSettings.Append("<tr><td width='20%'><b>" + row["Description"] + "</b></td><td width='20%' align='Center'>" +
                                              row["Arm1"] + "</td><td width='20%' align='Center'>" +
                                              row["Arm2"] + "</td><td width='20%' align='Center'>" +
                                              row["Arm3"] + "</td><td width='20%' align='Center'>" +
                                              row["Arm4"] + "</td></tr>");
                counter++;
            }

            StringBuilder bodyArmCycleSummary = new StringBuilder();

            // Follows the same header-once pattern as the settings table. With no rows, as when
            // Period matched none of the four values, the table body stays empty.
            int rowNumArmCycleSummary = 0;
            foreach (DataRow row in _dtArmCycleSummary.Rows)
            {
                if (rowNumArmCycleSummary == 0)
                {
                    if (row["NoOfArms"].ToString() == "1")
                    {
                        bodyArmCycleSummary.Append("<tr><td width='20%'></td><td width='20%' align='Center'>" +
                        "<b>Arm 1</b></td></tr>");
                    }
                    if (row["NoOfArms"].ToString() == "2")
                    {
                        bodyArmCycleSummary.Append("<tr><td width='20%'></td><td width='20%' align='Center'>" +
                        "<b>Arm 1</b></td><td width='20%' align='Center'>" +
                        "<b>Arm 2</b></td></tr>");
                    }
                    if (row["NoOfArms"].ToString() == "3")
                    {
                        bodyArmCycleSummary.Append("<tr><td width='20%'></td><td width='20%' align='Center'>" +
                         "<b>Arm 1</b></td><td width='20%' align='Center'>" +
                         "<b>Arm 2</b></td><td width='20%' align='Center'>" +
                         "<b>Arm 3</b></td></tr>");
                    }
                    if (row["NoOfArms"].ToString() == "4")
                    {
                        bodyArmCycleSummary.Append("<tr><td width='20%'></td><td width='20%' align='Center'>" +
                         "<b>Arm 1</b></td><td width='20%' align='Center'>" +
                         "<b>Arm 2</b></td><td width='20%' align='Center'>" +
                         "<b>Arm 3</b></td><td width='20%' align='Center'>" +
                         "<b>Arm 4</b></td></tr>");
                    }
                }
                bodyArmCycleSummary.Append("<tr><td width='20%'><b>" + row["Description"] + "</b></td><td width='20%' align='Center'>" +
                                           row["Arm1"] + "</td><td width='20%' align='Center'>" +
                                           row["Arm2"] + "</td><td width='20%' align='Center'>" +
                                           row["Arm3"] + "</td><td width='20%' align='Center'>" +
                                           row["Arm4"] + "</td></tr>");
                rowNumArmCycleSummary++;
            }

            StringBuilder bodySimulationDetails = new StringBuilder();
            int counter1 = 0;
            // counter2 marks the third row of each group of three: it starts at 2 and steps by 3,
            // so rows 2, 5, 8, 11, 14 and 17 match.
            int counter2 = 2;
            foreach (DataRow row in _dtSimulationDetails.Rows)
            {
                if (counter1 == 0)
                {
                    if (row["NoOfArms"].ToString() == "1")
                    {
                        bodySimulationDetails.Append("<tr><td></td><td align='Center'><b>Arm 1</b></td><td></td>" +
                                                      "<td></td><td></td><td align='Center'><b>Time(Mins)</b></td>" +
                                                      "<td align='Center'><b>(%Utilization)</b></td></tr>");
                    }
                    if (row["NoOfArms"].ToString() == "2")
                    {
                        bodySimulationDetails.Append("<tr><td></td><td align='Center'><b>Arm 1</b></td><td align='Center'><b>Arm 2</b></td>" +
                                                      "<td></td><td></td><td align='Center'><b>Time(Mins)</b></td>" +
                                                      "<td align='Center'><b>(%Utilization)</b></td></tr>");
                    }
                    if (row["NoOfArms"].ToString() == "3")
                    {
                        bodySimulationDetails.Append("<tr><td></td><td align='Center'><b>Arm 1</b></td><td align='Center'><b>Arm 2</b></td>" +
                                                      "<td align='Center'><b>Arm 3</b></td><td></td><td align='Center'><b>Time(Mins)</b></td>" +
                                                       "<td align='Center'><b>(%Utilization)</b></td></tr>");
                    }
                    if (row["NoOfArms"].ToString() == "4")
                    {
                        bodySimulationDetails.Append("<tr><td></td><td align='Center'><b>Arm 1</b></td><td align='Center'><b>Arm 2</b></td>" +
                                                     "<td align='Center'><b>Arm 3</b></td><td align='Center'><b>Arm 4</b></td>" +
                                                     "<td align='Center'><b>Time(Mins)</b></td><td align='Center'><b>(%Utilization)</b></td></tr>");
                    }
                }
                // Five empty rows are appended before rows 0, 3, 6, 9, 12 and 15, splitting the 18
                // stages into six blocks of three. For row 0 they come after the header.
                if ((counter1 % 3) == 0)
                {
                    bodySimulationDetails.Append("<tr></tr>");
                    bodySimulationDetails.Append("<tr></tr>");
                    bodySimulationDetails.Append("<tr></tr>");
                    bodySimulationDetails.Append("<tr></tr>");
                    bodySimulationDetails.Append("<tr></tr>");
                }
                bodySimulationDetails.Append("<tr>");
                // The matched row of each block is indented by 20px and not bold, while the other
                // two rows get bold labels.
                if (counter1 == counter2)
                {
                    bodySimulationDetails.Append("<td ><p style='margin: 0px 0px 0px 20px;'>" + row["Description"] + "</p></td>");
                    counter2 = counter2 + 3;
                }
                else
                {
                    bodySimulationDetails.Append("<td><b>" + row["Description"] + "</b></td>");
                }
                bodySimulationDetails.Append("<td align='Center'><font size='3'>" + row["Arm1"] + "</font></td>" +
                                       "<td align='Center'><font size='3'>" + row["Arm2"] + "</font></td>" +
                                       "<td align='Center'><font size='3'>" + row["Arm3"] + "</font></td>" +
                                       "<td align='Center'><font size='3'>" + row["Arm4"] + "</font></td>" +
                                        "<td align='Center'><font size='3'><i><b>" + row["Time"] + "</b></i></font></td><td align='Center'>" +
                                       "<font size='3'>" + row["PercentUtilization"] + "</font></td></tr>");
                counter1++;
            }
            StringBuilder bodyArmCycleSummaryDetails = new StringBuilder();

            // No header is built here, because the first row from PrintSimulation, with its Arm
            // labels in the Cycle columns, serves as one.
            foreach (DataRow row in _dtArmCycleSummaryDetails.Rows)
            {
                bodyArmCycleSummaryDetails.Append("<tr><td><b>" + row["Description"] + "</b></td>" +
                                            "<td align='Center'>" + row["Cycle1"] + "</td>" +
                                            "<td align='Center'>" + row["Cycle2"] + "</td>" +
                                            "<td align='Center'>" + row["Cycle3"] + "</td>" +
                                            "<td align='Center'>" + row["Cycle4"] + "</td>" +
                                            "<td align='Center'>" + row["CycleAvg"] + "</td></tr>");
            }

            // The footer uses the local machine clock, in 12-hour time with an AM/PM marker.
            String timeNow = System.DateTime.Now.ToString("hh:mm:ss tt MM/dd/yyyy ");

            // The sections appear in this order: file name and machine type, arm settings, door
            // and arm move counts, completed cycles, simulation details, the summary table, and
            // then the footer carrying timeNow.
            return "<!DOCTYPE html><html lang=\"en\"><head/> <title>SimulationReport</title> <meta name=\"viewport\" content=\"width=device-width, initial-scale=1\"><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /><link href=\"//fonts.googleapis.com/css?family=Roboto\" rel=\"stylesheet\"><link href='//fonts.googleapis.com/css?family=Open+Sans:400,300,300italic,400italic,600,600italic,700,700italic,800,800italic' rel='stylesheet' type='text/css'> <style>body {font-size: 15px; font-family: Arial}.header img {float: left;width: 100px;height: 90px; margin: 0px 0px 0px 50px}.header h1 {position: relative;top: 18px;left: 30px; }</style></head><body> <div style='padding: 10px 10px 40px 10px; border-bottom: 2px solid Black; margin: 10px;' class='header'><img src='" + path + "'/><h1>RotoCycle Machine Simulation Summary</h1></div><div style='padding:10px 40px 10px;'><table width = '100%' border ='0'><tr><td><b>File Name</b>&nbsp;&nbsp;&nbsp;&nbsp; " + fileName + "</td><td><b>Machine Type</b> &nbsp;&nbsp;&nbsp;&nbsp;" + machineType + "</td></tr></table><br/><div style='padding: 10px; border: 2px solid Black; margin: 0;'><table width = '100%' border ='0'>" + bodyArmCycleSettings.ToString() + "</table></div><br><div style='padding: 10px; border: 2px solid Black; margin: 0;'><table width = '100%' border ='0'><tr><td><b>Oven Door Move(s) </b>&nbsp;&nbsp;&nbsp;&nbsp;  " + ovenDoor + "</td><td><b>Cooler Door Move(s) </b>&nbsp;&nbsp;&nbsp;&nbsp;" + coolerDoor + "</td><td><b>Arm Move(s)</b>&nbsp;&nbsp;&nbsp;&nbsp;" + armMove + "</td></tr></table></div><br><div style='padding: 10px; border: 2px solid Black; margin: 0;'><table width = '100%' border ='0'><caption ><h3>Completed Cycles</h3></caption>" + bodyArmCycleSummary.ToString() + "</table></div><br/><div style='padding: 10px; border: 2px solid Black; margin: 0;'><table width = '100%' border ='0'><caption><h3>Simulation Details</h3></caption>" + bodySimulationDetails.ToString() + "</table></div><br/><div style='padding: 10px; border: 2px outset Black; margin: 0;'><table width = '80%' border ='0' style='margin: 0px 0px 0px 50px;'>" + bodyArmCycleSummaryDetails.ToString() + "</table></div></div><br/><div class='footer' ><table width = '100%' border ='0'><tr><td font size='2'>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<b>" + timeNow + "</b> </td><td></td><td font size='2' width = '53%'>Distributed Exclusively by Northwind Molding, Inc., USA – Spinline Ltd, UK </td></tr></table></div> </body></html>";
        }
        #endregion
    }
}
