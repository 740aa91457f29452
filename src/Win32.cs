/*
 * Wraps LoadLibraryW so a failed load throws a Win32Exception instead of returning a zero handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;

namespace ZENLELIO.MTB.MTBMonitor
{
	public class Win32
	{
		/// <summary>
		/// SetLastError lets GetLastWin32Error read the failure code after the call returns.
		/// </summary>
		[DllImport("kernel32.dll", CharSet=CharSet.Unicode, SetLastError=true)]
		static extern IntPtr LoadLibraryW(string s_File);

		public static IntPtr LoadLibrary(string s_File)
		{
			IntPtr l_Ret = LoadLibraryW(s_File);
			if (l_Ret == IntPtr.Zero)
				throw new Win32Exception(Marshal.GetLastWin32Error());
			return l_Ret;
		}
	}
}
