using System.Windows.Forms;
using eXPerience;

using OpenNETCF.Diagnostics;

namespace Shell
{
	internal class ProcessInfo
	{
		private string processName;		//process name
		private int processId;			//process Id
		private int threadCount;			//thread count
		private int baseAddress;			//Base address
		private WindowInfo window = null;

		public ProcessInfo()
		{
		}

		private ProcessInfo(int id, string procname, int threadcount, int baseaddress)
		{
			processId = id;
			processName = procname;
			threadCount = threadcount;
			baseAddress = baseaddress;
		}

		public override string ToString()
		{
			return processName;
		}
	}
}
