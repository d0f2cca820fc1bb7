/*
 * Declares the exports of usbit32.dll for P/Invoke; each method forwards straight to the native
 * function of the same name, with no managed logic.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace installer
{
	// The native imaging library usbit32.dll: its drives, their volumes and the image restore.
	public class usbit32
	{
		/// <summary>
		/// SetLastError = true lets a caller read the native error with Marshal.GetLastWin32Error
		/// after a call; bool results are marshalled as a four-byte Win32 BOOL.
		/// </summary>
		[DllImport("usbit32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool ClearDevices();

		[DllImport("usbit32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool FindDevices();

		[DllImport("usbit32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool FindVolumes();

		[DllImport("usbit32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern uint GetFirstDevice(bool physical);

		[DllImport("usbit32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern uint GetNextDevice(bool physical);

		/// <summary>
		/// The StringBuilder is passed as a writable buffer for the native side to fill, and size
		/// tells it how long that buffer is; CharSet.Auto makes strings UTF-16 on Windows.
		/// </summary>
		[DllImport("usbit32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool GetFriendlyName(uint device, StringBuilder name, uint size);

		[DllImport("usbit32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool GetVolumeName(uint device, StringBuilder name, uint size);

		[DllImport("usbit32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool GetVolumePath(uint device, StringBuilder path, uint size);

		[DllImport("usbit32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool GetVolumeFS(uint device, StringBuilder fs, uint size);

		[DllImport("usbit32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern uint GetSerialNumber(uint device, StringBuilder serial, uint size);

		[DllImport("usbit32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern UInt64 GetDeviceSize(uint device);

		/// <summary>
		/// file is marshalled as a string under the same CharSet, and error is passed by reference
		/// so the native side can write a code back into the caller's variable.
		/// </summary>
		[DllImport("usbit32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool RestoreVolume(uint device, string file, uint compression, bool physical, bool sizeignore, bool trunc, ref uint error);

		[DllImport("usbit32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern uint GetProgress(uint device);
	}
}
