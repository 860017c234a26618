using System.Windows;

namespace RotoCycle.Helper
{
    public static class Module
    {
        public static int i;
        public static int j;
        public static decimal k;
        public static int[] action = new[] { 0, 0, 0, 0, 0 };
        public static int[] startpos = new[] { 0, 0, 0, 0, 0 };
        public static long[] tcurrent = new long[] { 0, 0, 0, 0, 0 };
        /// <summary>
        /// Values are seconds: 28800 is 8 hours, 43200 is 12, 86400 is 24 and 432000 is 5 days.
        /// Index 0 holds zero.
        /// </summary>
        public static long[] periodset = new long[] { 0, 28800, 43200, 86400, 432000 };
        /// <summary>
        /// This holds four labels against five periods, so label n-1 matches periodset[n].
        /// </summary>
        public static string[] ArmCycleSummaryDescription = new string[] {"8 hrs",
          "12 hrs", "24 hrs", "5 days"};
        /// <summary>
        /// The steps of an arm on a four-arm turret. Each value is the ArmData and Record slot
        /// that the step fills and reads, and also the arm's action while in that step.
        /// </summary>
        public enum ARM1
        {
            OVENTI = 1,
            OVENHOLD = 2,
            OVENOUT = 3,
            COOLERIN = 7,
            COOLERHOLD = 8,
            COOLERTI = 9,
            COOLEROUT = 10,
            COOLER2HOLD = 11,
            COOLER2TI = 12,
            DEMOLD = 13,
            DEMOLDHOLD = 14,
            DEMOLDTI = 15
        }
    }
}
