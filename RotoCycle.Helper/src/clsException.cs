using System;
using System.Collections.Generic;
using System.Windows;
using System.IO;

namespace RotoCycle.Helper
{
    // This class used to catch an exception and log those exceptions in a txt file
    public class clsException
    {
        // Define a file path in AppData to write logs
        public static string sErrorFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Roto Cycle\\ErrorLog\\ErrorLog.txt");
        #region Methods...

        #region GetExceptionMessage
        /// <summary>
        /// returns Exception Message string 
        /// </summary>
        ///<param name="ex">Exception object</param>
        /// <returns>string result</returns>
        public static string GetExceptionMessage(Exception ex)
        {
            // No separators between parts, so the message runs straight into "stackTrace=". The
            // inner exception is added through its ToString, which is empty when there is none. A
            // null ex throws here.
            return "Error=" + ex.Message + "stackTrace=" + ex.StackTrace + "innerException=" + ex.InnerException;
        }
        #endregion

        #region ErrorLog
        /// <summary>
        /// Error log only the error message and calling stack trace into a text file
        /// </summary>
        /// <param name="ex"></param>
        public static void ErrorLog(Exception ex)
        {
            // Check whether folder intended for storing log file exists or not
            // If not exists then create one using Directory class
            if (!Directory.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Roto Cycle\\ErrorLog")))
                Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Roto Cycle\\ErrorLog"));

            // Check whether text file is exists or not using File class
            // If not exists then create one
            if (!File.Exists(sErrorFilePath))
                File.Create(sErrorFilePath).Dispose();

            // Write exception message into a file using stream writer
            using (StreamWriter sw = File.AppendText(sErrorFilePath))
            {                
                // This overload never checks ex, so a null ex throws on the message line after the
                // header lines are written.
                sw.WriteLine("=============Error Logging ===========");
                // DateTime.Now is local time in the current culture's format, so stamps from
                // different machines may not sort or parse alike.
                sw.WriteLine("===========Start============= " + DateTime.Now);
                sw.WriteLine("Error Message: " + ex.Message);
                sw.WriteLine("Stack Trace: " + ex.StackTrace);
                sw.WriteLine("===========End============= " + DateTime.Now);
            }
        }
        #endregion

        #region ErrorLog
        /// <summary>
        /// Error log the exception details into a text file to figure out the error after release
        /// </summary>
        /// <param name="ex">ex object</param>
        /// <param name="windowName">where the exception happened</param>
        /// <param name="methodName">which method the exception happened</param>
        ///  <param name="details">to add more details about the error</param>
        public static void ErrorLog(Exception ex, string windowName = "", string methodName = "", string details = "")
        {
            // Check whether folder intended for storing log file exists or not
            // If not exists then create one using Directory class
            if (!Directory.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Roto Cycle\\ErrorLog")))
                Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Roto Cycle\\ErrorLog"));

            // Check whether text file is exists or not using File class
            // If not exists then create one
            if (!File.Exists(sErrorFilePath))
                File.Create(sErrorFilePath).Dispose();
         
            // File.AppendText opens the file without sharing, so two threads or processes logging
            // at once can make one call throw. Nothing here catches that.
            using (StreamWriter sw = File.AppendText(sErrorFilePath))
            {
                // Each entry is framed by Start and End lines so entries can be told apart in the
                // shared file.
                sw.WriteLine("============== Error Logging ==============");
                sw.WriteLine("============== Start " + DateTime.Now + " ==============");
                // Empty or null names and details are left out rather than written as blank
                // labels.
                if (!string.IsNullOrEmpty(windowName))
                    sw.WriteLine("Class Name: " + windowName);
                if (!string.IsNullOrEmpty(methodName))
                    sw.WriteLine("Method Name: " + methodName);
                if (!string.IsNullOrEmpty(details))
                    sw.WriteLine("Details: " + details);
                // A null ex still yields an entry, holding only the context lines and the frame.
                if (ex != null)
                    sw.WriteLine("Error Message: " + ex.Message);
                if (ex != null)
                    sw.WriteLine("Stack Trace: " + ex.StackTrace);
                // This stamp is taken again, so it can differ from the Start stamp if writing is
                // slow.
                sw.WriteLine("============== End " + DateTime.Now + " ==============");
            }
        }
        #endregion
        #endregion
    }
}
