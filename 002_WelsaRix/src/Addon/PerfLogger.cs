/*
 * Writes timestamped events and resource-usage samples to a per-machine _Perf.log in the Log
 * folder, only in engineering mode. OpenFile appends to the file and writes a banner, and LogEvent
 * and LogPerf write and flush under one lock. LogPerf measures against the previous sample kept in
 * static fields. InitVariables sets that baseline before the first sample.
 */
using System;
using System.IO;
using System.Diagnostics; // With this we have access to Stopwatch

namespace Addon
{
	public static class PerfLogger
	{	
        static object thisLock = new object();
		
		
        public static string fname = "";
		public static StreamWriter logFileWriter = null;
		private static FileStream fs;
		private static DateTime LastLogTime = DateTime.Now;
        /// <summary>
        /// Together with LastLogTime, this is the baseline for the next LogPerf; until
        /// InitVariables runs, it is zero CPU time and class-load time.
        /// </summary>
        private static TimeSpan LastLogCpuUsage = TimeSpan.FromTicks(0);
        
        
		
		public static bool OpenFile()
		{
			bool ret = true;
			if (CommonSetting.CommonSetting.enableEngineeringMode)
			{
				fname = System.Windows.Forms.Application.StartupPath + "\\Log\\";
				
				if (!System.IO.Directory.Exists(fname))
					System.IO.Directory.CreateDirectory(fname);
				
			    fname = System.Windows.Forms.Application.StartupPath + "\\Log\\" + Environment.MachineName + "_Perf.log";
			    fs = new FileStream(fname, FileMode.OpenOrCreate, FileAccess.ReadWrite);
			    fs.Position = fs.Length;
			    try{
			    	logFileWriter = new StreamWriter(fs);
			    }catch{
			    	logFileWriter = null;
			    }
			    if (logFileWriter != null)
			    {
			        string st = String.Format("------ Logging Started at {0}------", System.DateTime.Now.ToShortDateString());
			        LogEvent(st);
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
					logFileWriter.Close();
			}
			// The writer reference is cleared even when engineering mode is off.
			logFileWriter = null;
			return ret;
		}
		
		
		public static bool LogEvent(string msg)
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
		
		public static bool LogPerf()
		{
			bool ret = true;
			if (CommonSetting.CommonSetting.enableEngineeringMode)
			{
				string s;
		        DateTime currLogTime = DateTime.Now;
		        double diffLogTime = (currLogTime - LastLogTime).TotalMilliseconds;
		        TimeSpan newCpuUsage = Process.GetCurrentProcess().TotalProcessorTime;
		        long newMemUsage = Process.GetCurrentProcess().WorkingSet64;
                long newVirtualMemUsage = Process.GetCurrentProcess().VirtualMemorySize64;
		        
		        string st = DateTime.Now.ToString("HH:mm:ss")+"\t"; 
                // The CPU column is processor milliseconds per wall-clock millisecond since the
                // last sample: 500 ms of CPU over 1000 ms gives 0.5000, and it can pass 1 with
                // several cores. Memory holds the virtual memory size and Working_Set holds the
                // working set, both in bytes.
                s = String.Format("Resource Usage\tCPU\t{0:0.0000}\tMemory\t{1}\tWorking_Set\t{2}", ((newCpuUsage - LastLogCpuUsage).TotalMilliseconds/ diffLogTime), newVirtualMemUsage, newMemUsage);

				lock(thisLock)
				{
					logFileWriter.WriteLine(st + s);
					logFileWriter.Flush();
				}
		        LastLogCpuUsage = newCpuUsage;
		        LastLogTime = currLogTime;
			}
			return ret;
		}
		
		public static void InitVariables()
        {
        	// Starts from the current CPU total so the first LogPerf covers only the time since
        	// this call, not since the process started.
        	LastLogCpuUsage = Process.GetCurrentProcess().TotalProcessorTime;
	        LastLogTime = DateTime.Now;
        }

	}
}
