/*
 * A plain record of counters, pointer-sized ids and handles. C# lays struct fields out in
 * declaration order, so reordering them changes the memory layout.
 */
using System;

namespace Shell
{
	internal struct SnapshotRecord
	{
		public uint size;
		public uint usageCount;
		public IntPtr processId;
		public IntPtr heapId;
		public IntPtr moduleId;
		public IntPtr threadCount;
		public IntPtr parentProcessId;
		public int priorityBase; 
		public IntPtr handle1;
		public IntPtr handle2;
		public IntPtr handle3; 
		public IntPtr handle4; 
		public uint counter; 
		public IntPtr handle5; 
		public IntPtr handle6; 
	}
}
