using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Management;
using System.Collections.Concurrent;
using System.Data.SQLite;
using System.Configuration;
using Microsoft.Win32;
using System.CodeDom.Compiler;

namespace RenviFen.Properties
{
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());

		public static Settings Default
		{
			get
			{
				return Settings.defaultInstance;
			}
		}
	}
}
