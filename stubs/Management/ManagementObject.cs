// 代替部品: System.Management（Mono には WMI が無い）。
// Win32_LogicalDisk の VolumeSerialNumber だけを答える。値はプログラムが置かれたボリュームの
// ファイルシステム ID（statfs の f_fsid）を実行時に読み、16 進 8 桁にしたもの。
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace System.Management
{
	/// <summary>
	/// Answers only Win32_LogicalDisk paths and ignores the disk they name, unlike WMI. DeviceID
	/// and VolumeSerialNumber come from the program's own volume. The serial is the XOR of the
	/// statfs fsid halves, or else the mount's device number, written as eight hex digits.
	/// </summary>
	public class PropertyData
	{
		internal PropertyData(string name, object value)
		{
			Name = name;
			Value = value;
		}
		public string Name { get; private set; }
		public object Value { get; private set; }
	}

	public class PropertyDataCollection : IEnumerable
	{
		private readonly List<PropertyData> items = new List<PropertyData>();
		internal void Add(PropertyData p) { items.Add(p); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public class ManagementObject
	{
		private readonly PropertyDataCollection properties = new PropertyDataCollection();

		public ManagementObject(string path)
		{
			if (path.StartsWith("Win32_LogicalDisk", StringComparison.OrdinalIgnoreCase))
			{
				string dir = AppDomain.CurrentDomain.BaseDirectory;
				properties.Add(new PropertyData("DeviceID", Path.GetPathRoot(dir)));
				properties.Add(new PropertyData("VolumeSerialNumber", VolumeSerial(dir)));
			}
		}

		public PropertyDataCollection Properties { get { return properties; } }

		[StructLayout(LayoutKind.Sequential)]
		private struct StatFs
		{
			public long f_type, f_bsize;
			public ulong f_blocks, f_bfree, f_bavail, f_files, f_ffree;
			public int fsid0, fsid1;
			public long f_namelen, f_frsize, f_flags, spare0, spare1, spare2, spare3;
		}

		[DllImport("libc", SetLastError = true)]
		private static extern int statfs(string path, out StatFs buf);

		private static string VolumeSerial(string dir)
		{
			StatFs st;
			uint id = 0;
			if (statfs(dir, out st) == 0) id = (uint)(st.fsid0 ^ st.fsid1);
			if (id == 0) id = DeviceNumber(dir);
			return id.ToString("X8");
		}

		// f_fsid の無いファイルシステムでは、マウント表にある装置番号（major:minor）を使う
		private static uint DeviceNumber(string dir)
		{
			string best = "";
			uint dev = 0;
			foreach (string line in File.ReadAllLines("/proc/self/mountinfo"))
			{
				string[] f = line.Split(' ');
				if (f.Length > 4 && dir.StartsWith(f[4]) && f[4].Length >= best.Length)
				{
					best = f[4];
					string[] mm = f[2].Split(':');
					dev = (uint.Parse(mm[0]) << 20) | uint.Parse(mm[1]) | 0x80000000u;
				}
			}
			return dev;
		}
	}
}
