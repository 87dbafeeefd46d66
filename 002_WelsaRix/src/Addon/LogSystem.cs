/*
 * Appends timestamped lines to a per-machine log file in a Log folder next to the executable, but
 * only while engineering mode is on. OpenFile creates the folder and opens the file at its end,
 * then writes a start banner. Both WriteLogFile overloads write and flush under one shared lock,
 * and CloseFile closes and clears the writer. OpenFile has to run before any write in engineering
 * mode, because the writes use logFileWriter directly.
 */
using System;
using System.IO;
using System.Text;

namespace Addon
{
	public static class LogSystem
	{	                    
		static object thisLock = new object();
        public static string fname = "";
		public static StreamWriter logFileWriter;
		private static FileStream fs;
		
		public static bool OpenFile()
		{
			bool ret = true;
			if (CommonSetting.CommonSetting.enableEngineeringMode)
			{
				fname = System.Windows.Forms.Application.StartupPath + "\\Log\\";
				
				if (!System.IO.Directory.Exists(fname))
					System.IO.Directory.CreateDirectory(fname);
				
			    fname = System.Windows.Forms.Application.StartupPath + "\\Log\\" + Environment.MachineName + "_Log.log";
			    fs = new FileStream(fname, FileMode.OpenOrCreate, FileAccess.ReadWrite);
			    // OpenOrCreate keeps the existing content, and moving Position to Length makes new
			    // lines append after it instead of overwriting from the start.
			    fs.Position = fs.Length;
			    try{
			    	logFileWriter = new StreamWriter(fs, Encoding.GetEncoding(950));
			    }catch{
			    	logFileWriter = null;
			    }
			    if (logFileWriter != null)
			    {
			        string st = String.Format("------ Logging Started at {0}------", System.DateTime.Now.ToShortDateString());
			        WriteLogFile(st);
			    }
			}
			return ret;
		}
		
		public static bool CloseFile()
		{
			bool ret = true;
			if (CommonSetting.CommonSetting.enableEngineeringMode)
			{
				if (logFileWriter != null)
				{
					logFileWriter.Close();
					logFileWriter = null;
				}
			}
			return ret;
		}
		
		public static bool WriteLogFile(string msg)
		{
			bool ret = true;
			if (CommonSetting.CommonSetting.enableEngineeringMode)
			{
				string st = DateTime.Now.ToString("HH:mm:ss")+"\t";
				lock(thisLock)
				{
					logFileWriter.WriteLine(st + msg);
					logFileWriter.Flush();
				}
			}
			return ret;
		}
        
        public static bool WriteLogFile(int portIdx, string msg)
		{
			bool ret = true;
			if (CommonSetting.CommonSetting.enableEngineeringMode)
			{
				// The zero-based portIdx is shown one-based and padded to three digits, so portIdx
				// 4 gives "Port:005", then four spaces, then the message.
				msg = String.Format("Port:{0:000}  ", portIdx+ 1) +  "  " + msg; 
				string st = DateTime.Now.ToString("HH:mm:ss")+"\t";
				lock(thisLock)
				{
					logFileWriter.WriteLine(st + msg);
					logFileWriter.Flush();
				}
			}
			return ret;
		}

	}
}
