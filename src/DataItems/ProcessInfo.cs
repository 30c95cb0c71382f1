/*
 * Lists running processes through a Toolhelp snapshot and can end one by id. Each ProcessInfo
 * keeps the id, name, thread count and base address read from one snapshot entry.
 */
using System;
using System.Collections;
using System.Text;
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
		private const uint TH32CS_SNAPPROCESS = 0x00000002;
		/// <summary>
		/// Windows CE flag that leaves heap lists out of the snapshot.
		/// </summary>
		private const uint TH32CS_SNAPNOHEAPS = 0x40000000;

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

		internal static ProcessInfo[] GetProcesses()
		{
			ArrayList list = new ArrayList();
			// One buffer, with its size field already filled, is reused for every entry, so each
			// record is copied into a ProcessInfo before the next call overwrites it.
			byte[] entry = new ProcessEntry().Bytes;
			IntPtr snapshot = NativeMethods.CreateToolhelp32Snapshot(TH32CS_SNAPPROCESS | TH32CS_SNAPNOHEAPS, 0);
			int found = NativeMethods.Process32First(snapshot, entry);
			while (found != 0)
			{
				// PROCESSENTRY32 offsets: id 8, threads 20, exe name 36 (260 characters), memory base 556
				string name = Encoding.Unicode.GetString(entry, 36, 520);
				// The UTF-16 name is cut at its first null character, which ends the string.
				list.Add(new ProcessInfo(BitConverter.ToInt32(entry, 8), name.Substring(0, name.IndexOf('\0')), BitConverter.ToInt32(entry, 20), BitConverter.ToInt32(entry, 556)));
				found = NativeMethods.Process32Next(snapshot, entry);
			}
			NativeMethods.CloseToolhelp32Snapshot(snapshot);
			return (ProcessInfo[])list.ToArray(typeof(ProcessInfo));
		}

		internal bool Kill()
		{
			IntPtr process = NativeMethods.OpenProcess(0, false, processId);
			// Ends the process with exit code 0. The handle is closed whether or not termination
			// succeeded, and the result reports success.
			bool ended = NativeMethods.TerminateProcess(process, 0);
			NativeMethods.CloseHandle(process);
			return ended;
		}
	}
}
