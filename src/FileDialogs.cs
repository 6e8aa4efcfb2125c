/*
 * Shows the standard Windows open and save file dialogs through comdlg32 and returns the chosen
 * path. Both public methods build the same request with CreateOpenFileName, pass it to the native
 * call, and read back the path the dialog wrote into it. A cancelled or failed dialog yields null.
 */
using System;
using System.Collections.Concurrent;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Management;
using System.Data.SQLite;
using System.CodeDom.Compiler;
using Microsoft.Win32;

public sealed class FileDialogs
{
	/// <summary>
	/// Field order and types mirror the native OPENFILENAME structure, so reordering, adding or
	/// removing fields breaks the layout the dialog reads.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	private sealed class OpenFileName
	{
		public int StructSize;

		public IntPtr Owner = IntPtr.Zero;

		public IntPtr Instance = IntPtr.Zero;

		public string Filter;

		public string CustomFilter;

		public int MaxCustomFilter;

		public int FilterIndex;

		public string File;

		public int MaxFile;

		public string FileTitle;

		public int MaxFileTitle;

		public string InitialDirectory;

		public string Title;

		public int Flags;

		public short FileOffset;

		public short FileExtension;

		public string DefaultExt;

		public IntPtr CustomData = IntPtr.Zero;

		public FileDialogs.OpenFileHook Hook;

		public string TemplateName;

		public IntPtr Reserved = IntPtr.Zero;

		public int ReservedFlags;

		public int FlagsEx;
	}

	[return: MarshalAs(UnmanagedType.SysUInt)]
	private delegate IntPtr OpenFileHook(IntPtr hWnd, [MarshalAs(UnmanagedType.U4)] int msg, IntPtr wParam, IntPtr lParam);

	private delegate int CallbackProc(int code, IntPtr wParam, IntPtr lParam);

	[DllImport("comdlg32.dll", CharSet = CharSet.Auto, SetLastError = true)]
	private static extern bool GetSaveFileName([In][Out] FileDialogs.OpenFileName openFileName);

	[DllImport("comdlg32.dll", CharSet = CharSet.Auto, SetLastError = true)]
	private static extern bool GetOpenFileName([In][Out] FileDialogs.OpenFileName openFileName);

	public static string ShowOpenDialog(string title)
	{
		FileDialogs.OpenFileName openFileName = FileDialogs.CreateOpenFileName(title);
		return FileDialogs.GetOpenFileName(openFileName) ? openFileName.File : null;
	}

	public static string ShowSaveDialog(string title)
	{
		FileDialogs.OpenFileName openFileName = FileDialogs.CreateOpenFileName(title);
		return FileDialogs.GetSaveFileName(openFileName) ? openFileName.File : null;
	}

	private static FileDialogs.OpenFileName CreateOpenFileName(string title)
	{
		FileDialogs.OpenFileName openFileName = new FileDialogs.OpenFileName();
		// The dialog checks StructSize against the layout it expects, so the size is measured from
		// the marshaled class rather than hard-coded.
		openFileName.StructSize = Marshal.SizeOf(openFileName);
		// The 260 null characters are the buffer the dialog writes the chosen path into, and
		// MaxFile tells it how many characters fit.
		openFileName.File = new string('\0', 260);
		openFileName.MaxFile = openFileName.File.Length;
		openFileName.Title = title;
		return openFileName;
	}
}
