// Stand-in for the SpicIE add-in library: only the members that the add-in calls. Registering writes the
// host and its controls into the registry under HKEY_CURRENT_USER, where the stand-in browser reads them.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using SpicIE.Controls;

namespace SpicIE
{
	public delegate void WebBrowserEvent_DocumentComplete(object pDisp, ref object url);

	public abstract class Host
	{
		public const string HOSTS_KEY = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Browser Helper Objects";
		public const string EXTENSIONS_KEY = @"Software\Microsoft\Internet Explorer\Extensions";

		public static Host HostInstance;
		public static readonly TraceSource TraceSink = new TraceSource("SpicIE");

		public event WebBrowserEvent_DocumentComplete OnDocumentComplete;

		/// <summary>
		/// The folder that holds the add-in assembly that calls this.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetActivePath()
		{
			return Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);
		}

		public static void RegisterHost(Type typeToRegister, string guid, string progId)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(HOSTS_KEY + @"\{" + guid + "}"))
			{
				key.SetValue("", progId);
				key.SetValue("Assembly", typeToRegister.Assembly.Location);
				key.SetValue("Class", typeToRegister.FullName);
			}
		}

		public static void UnregisterHost(Type typeToRegister, string guid)
		{
			Registry.CurrentUser.DeleteSubKeyTree(HOSTS_KEY + @"\{" + guid + "}", false);
		}

		public static void RegisterControls(List<IControlBase> controls)
		{
			foreach (IControlBase control in controls)
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(EXTENSIONS_KEY + @"\{" + control.PluginGuid + "}"))
				{
					foreach (KeyValuePair<string, string> value in control.RegistryValues())
						key.SetValue(value.Key, value.Value);
				}
			}
		}

		public static void UnregisterControls(List<IControlBase> controls)
		{
			foreach (IControlBase control in controls)
				Registry.CurrentUser.DeleteSubKeyTree(EXTENSIONS_KEY + @"\{" + control.PluginGuid + "}", false);
		}
	}//end class Host
}

namespace SpicIE.Controls
{
	public interface IControlBase
	{
		string PluginGuid { get; }

		/// <summary>
		/// The values written under the control's Extensions key.
		/// </summary>
		Dictionary<string, string> RegistryValues();
	}//end interface IControlBase

	public abstract class MenuItem : IControlBase
	{
		public enum MenuItemCustomEnum { CallCOM }
		public enum MenuItemCommandEnum { Exec }

		public abstract string PluginGuid { get; }
		public abstract string PluginProgID { get; }
		public string MenuItemName { get; set; }
		public MenuItemCustomEnum MenuItemCustom { get; set; }
		public string MenuStatusBar { get; set; }
		public MenuItemCommandEnum MenuItemCommand { get; set; }
		public Guid AssociatedCLSIDExtension { get; set; }

		public Dictionary<string, string> RegistryValues()
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			values["MenuText"] = MenuItemName;
			values["MenuStatusBar"] = MenuStatusBar;
			values["ClsidExtension"] = AssociatedCLSIDExtension.ToString("B");
			return values;
		}
	}//end class MenuItem

	public abstract class ToolbarButton : IControlBase
	{
		public enum ButtonAppearanceEnum { BS_DEFAULT }
		public enum ButtonCustomEnum { DropDownMenu }

		public abstract string PluginGuid { get; }
		public abstract string PluginProgID { get; }
		public string ButtonName { get; set; }
		public string ButtonText { get; set; }
		public string MenuText { get; set; }
		public string MenuStatusBar { get; set; }
		public ButtonAppearanceEnum ButtonAppearance { get; set; }
		public string HotIconPath { get; set; }
		public string IconPath { get; set; }
		public ButtonCustomEnum ButtomCustomMenu { get; set; }
		public Guid AssociatedCLSIDExtension { get; set; }

		public Dictionary<string, string> RegistryValues()
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			values["ButtonText"] = ButtonText;
			values["MenuText"] = MenuText;
			values["MenuStatusBar"] = MenuStatusBar;
			values["Icon"] = IconPath;
			values["HotIcon"] = HotIconPath;
			values["ClsidExtension"] = AssociatedCLSIDExtension.ToString("B");
			return values;
		}
	}//end class ToolbarButton
}

namespace SpicIE.Common
{
	public struct OLECMD
	{
	}//end struct OLECMD

	public interface IOleCommandTarget
	{
		int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText);
		int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut);
	}//end interface IOleCommandTarget
}
