/*
 * Appends timestamped messages to a text file at the site root.
 */
using System;
using System.Web;
using System.IO;

namespace EOffice.Common
{
    public class Error
    {
        /// <summary>
        /// Resolved at construction, so HttpContext.Current must be set then.
        /// </summary>
        private string fileName = HttpContext.Current.Server.MapPath("~/eoffice.txt");

        public  void Log(string message)
        {
            StreamWriter sw;
            if (File.Exists(fileName))
            {
                sw = File.AppendText(fileName);
                sw.WriteLine("\n");
				// Timestamp and message are joined with no separator.
				sw.WriteLine(DateTime.Now.ToString() + message);
				sw.Close();
			}
			else
			{
				sw = File.CreateText(fileName);
				sw.WriteLine(DateTime.Now.ToString() + message);
				sw.Close();
			}
		}


	}
}
