/*
 * Has the same OpenFile, WriteLogFile and CloseFile shapes as the other loggers, but each method
 * only returns true and opens or writes no file.
 */
using System.IO;
using System.Diagnostics; // With this we have access to Stopwatch

namespace Addon
{
	public static class MemoryUsageLog
	{	
        static object thisLock = new object();
        
		public static StreamWriter logFileWriter;
        public static string fname = "";
		private static FileStream fs;

        public static bool WriteLogFile(int portIdx, string msg)
        {
        	bool ret = true;
			return ret;
		}
        
        public static bool OpenFile()
		{
			bool ret = true;
			return ret;
		}
		
		public static bool CloseFile()
		{
			bool ret = true;
			return ret;
		}
	}
}
