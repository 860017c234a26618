/*
 * Turns recorded cycles into the per-stage details grid, the whole-minute summary and the report
 * tables and HTML. All tests start from holders built by Holders, so each expected number can be
 * traced from its formulas.
 */
using System.Data;
using RotoCycle.BL;
using RotoCycle.Model;
using Xunit;

namespace RotoCycle.Tests
{
    public class ReportTests
    {
        // Two arms over 8 h: arm 1 records 3 cycles, arm 2 records 4. Stage 1 takes
        // 3 * 710 + 6 = 2136 s on arm 1 and 4 * 810 + 10 = 3250 s on arm 2.
        private static DataHolder TwoArms()
        {
            return Holders.Recorded(2, 28800);
        }

        [Fact]
        public void DetailsGridGivesEachStagesMinutesTotalAndUse()
        {
            DataHolder dh = TwoArms();

            // The returned list is also stored on the holder, which is checked next.
            SimulationDetail_GridList grid = RotoCycle.BL.SimulationDetails.LoadSimulationDetail(ref dh);

            Assert.Same(grid, dh.ACSL.SM.SDGL);
            Assert.Equal(18, grid.Count);
            Assert.Equal("Step 0", grid[0].Description);
            Assert.Equal(2136 / 60.0, grid[0].Arm1, 6);
            Assert.Equal(3250 / 60.0, grid[0].Arm2, 6);
            Assert.Equal(0, grid[0].Arm3);
            // Stage 1 takes 2136 + 3250 = 5386 s on both arms together, about 89.77 min, and 5386
            // * 100 / 28800 gives a use of about 18.70 %.
            Assert.Equal(5386 / 60.0, grid[0].Time, 6);
            Assert.Equal(5386 * 100.0 / 28800, grid[0].PercentUtilization, 6);
            // Stage 18 reads record column 18.
            Assert.Equal((3 * 880 + 6) / 60.0, grid[17].Arm1, 6);

            // After New there is no machine type: the rows have no text and the machine list's
            // shared texts stay.
            dh.MT.TypeNumber = -1;
            grid = RotoCycle.BL.SimulationDetails.LoadSimulationDetail(ref dh);
            Assert.Equal(string.Empty, grid[0].Description);
            Assert.Equal(2136 / 60.0, grid[0].Arm1, 6);
            Assert.Equal(18, dh.MT.OText.Count);
        }

        [Fact]
        public void SimulationSummaryCountsWholeMinutes()
        {
            DataHolder dh = TwoArms();

            SimulationBL.CalculateSimulationSummary(ref dh);

            SimulationDetail_Grid row = dh.ACSL.SM.SDGL[0];
            Assert.Equal("Step 0", row.Description);
            // Whole minutes are cut, not rounded: 2136 / 60 = 35.6 gives 35, 3250 / 60 gives 54,
            // the total gives 89, and a use of about 18.7 gives 18.
            Assert.Equal(new double[] { 35, 54, 0, 89, 18 }, new[] { row.Arm1, row.Arm2, row.Arm3, row.Time, row.PercentUtilization });
        }

        [Fact]
        public void ReportHoldsFileMachineArmSettingsAndCompletedCycles()
        {
            DataHolder dh = TwoArms();
            // Arm 2's last cycle never reached demould: it is not complete.
            dh.ACSL[2].Record[4, 13] = 0;
            RotoCycle.BL.SimulationDetails.LoadSimulationDetail(ref dh);

            // The Total Number of Parts row shows the second array's index 1 and index 2 as the
            // arm values and its index 0 as the total; the last argument is the period label.
            DataSet ds = RotoCycle.BL.SimulationDetails.PrintSimulation(ref dh, new[] { "6", "2", "4" }, new[] { "18", "6", "12" }, "8 hrs");
            string html = RotoCycle.BL.SimulationDetails.CreateHtmlSimulation(ds, "logo.png");

            Assert.Contains("run.cyc", html);
            Assert.Contains("Turret - 4 Arm - 2 Load/Unload", html);
            Assert.Contains("<img src='logo.png'/>", html);
            // Oven is 10 + a, so 11 and 12.
            Assert.Contains("<b>Oven</b></td><td width='20%' align='Center'>11</td><td width='20%' align='Center'>12</td>", html);
            Assert.Contains("<b>Parts</b></td><td width='20%' align='Center'>Tank 1</td><td width='20%' align='Center'>Tank 2</td>", html);
            Assert.Contains("<b>Total Completed Cycles</b></td><td align='Center'>3</td><td align='Center'>3</td><td align='Center'>8 hrs</td>", html);
            Assert.Contains("<b>Total Number of Parts</b></td><td align='Center'>6</td><td align='Center'>12</td><td align='Center'>18</td>", html);
        }

        [Fact]
        public void CompletedCycleRowsFollowThePeriod()
        {
            DataHolder dh = Holders.Recorded(4, 432000);
            RotoCycle.BL.SimulationDetails.LoadSimulationDetail(ref dh);

            DataTable summary = RotoCycle.BL.SimulationDetails.PrintSimulation(ref dh, new string[5], new string[5], "5 days").Tables[2];

            // A 5-day period gives four rows, 8 hrs to 5 days; arm 1 at 8 hrs is 12 + 1 = 13, and
            // arm 4 at 5 days is 180 + 4 = 184, both held as text.
            Assert.Equal(new object[] { "8 hrs", "12 hrs", "24 hrs", "5 days" }, new[] { summary.Rows[0][0], summary.Rows[1][0], summary.Rows[2][0], summary.Rows[3][0] });
            Assert.Equal("13", summary.Rows[0]["Arm1"]);
            Assert.Equal("184", summary.Rows[3]["Arm4"]);

            dh.MT.Period = 3600;
            // An unknown period gives no completed-cycle rows.
            Assert.Equal(0, RotoCycle.BL.SimulationDetails.PrintSimulation(ref dh, new string[5], new string[5], "").Tables[2].Rows.Count);
        }
    }
}
