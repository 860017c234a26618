/*
 * Builds the simulation summary grid: for each of 18 rows it totals each arm's per-cycle record
 * times, scales them down by 60 with integer division, fills up to four arm columns, then adds row
 * totals, utilization and a grand total, and attaches the grid to dh.ACSL.SM.
 */
using System.Collections.Generic;
using RotoCycle.Model;

namespace RotoCycle.BL
{
    public static class SimulationBL
    {
        public static void CalculateSimulationSummary(ref DataHolder dh)
        {
            int i,j;
            int TimeTakenByOneUnit;
            int Final;
            // Rows match the 18 descriptions and columns are zero-based arms, while dh.ACSL is
            // indexed from 1.
            int[,] Time=new int[18,dh.MT.NumberArm];
            SimulationDetail_GridList List = new SimulationDetail_GridList();
            for (i = 0; i < 18; i++)
            {
                SimulationDetail_Grid SDG = new SimulationDetail_Grid();
                SDG.Description = dh.MT.OText[i];
                List.Add(SDG);
            }
            for (i = 1; i <= dh.MT.NumberArm; i++)
            {
                for (j = 0; j < 18; j++)
                {
                    Time[j, i - 1] = 0;
                    TimeTakenByOneUnit = 0;
                    for (int CycleCount = 1; CycleCount <= dh.ACSL[i].Cycle; CycleCount++)
                    {
                        // Record columns are 1-based, so row j reads column j+1.
                        TimeTakenByOneUnit = TimeTakenByOneUnit + dh.ACSL[i].Record[CycleCount, j + 1];
                    }
                    // Integer math truncates: a sum of 125 gives 1250/60 = 20, then 20/10 = 2.
                    Final = (10 * TimeTakenByOneUnit) / 60;
                    Time[j, i - 1] = Final / 10;
                }
            }
            // The grid has only four arm columns; each block fills one only if that arm exists,
            // and arms past four still count in the row totals below.
            i = 0;
            if (i < dh.MT.NumberArm)
            {
                for (int M = 0; M < 18; M++)
                {
                    List[M].Arm1 = Time[M, i];
                }
            }
            i++;
            if (i < dh.MT.NumberArm)
            {
                for (int M = 0; M < 18; M++)
                {
                    List[M].Arm2 = Time[M, i];
                }
            }
            i++;
            if (i < dh.MT.NumberArm)
            {
                for (int M = 0; M < 18; M++)
                {
                    List[M].Arm3 = Time[M, i];
                }
            }
            i++;
            if (i < dh.MT.NumberArm)
            {
                for (int M = 0; M < 18; M++)
                {
                    List[M].Arm4 = Time[M, i];
                }
            }
            for (i = 0; i < 18; i++)
            {
                TimeTakenByOneUnit = 0;
                for (j = 1; j <= dh.MT.NumberArm; j++)
                {
                    TimeTakenByOneUnit = TimeTakenByOneUnit + (Time[i, j - 1]);
                }
                List.TotalTime = List.TotalTime + TimeTakenByOneUnit;
                List[i].Time = (10 * TimeTakenByOneUnit) / 10;
                // Equals 6000*T/Period truncated; T=3 and Period=600 give 180000/600 = 300, then
                // 30.
                List[i].PercentUtilization=60000 * TimeTakenByOneUnit / dh.MT.Period / 10;
            
            }
                 if(dh.ACSL == null)
                 {
                dh.ACSL = new ArmCycleSettingsList();}

             // Creates the summary holder when absent so the grid can be attached.
             if (dh.ACSL.SM == null)
            {
                dh.ACSL.SM = new RotoCycle.Model.SimulationDetails();}

            dh.ACSL.SM.SDGL = List;
            }
        }
    }
