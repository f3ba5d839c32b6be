// Stand-in for SHDocVw and the browser window: a window holds one tab an address (no page is rendered), a
// status bar, and a Tools menu and a toolbar built from the Extensions keys that SpicIE's Host writes.
// Clicking an entry makes its window the foreground window and calls Exec on the add-in class registered for it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using SpicIE;
using SpicIE.Common;

namespace SHDocVw
{
	public enum BrowserNavConstants
	{
		navOpenInNewTab = 2048
	}//end enum BrowserNavConstants

	public interface IWebBrowser2
	{
		int HWND { get; }
		string StatusText { get; set; }
		void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers);
	}//end interface IWebBrowser2

	/// <summary>
	/// The open browser windows.
	/// </summary>
	public class ShellWindows : IEnumerable
	{
		public IEnumerator GetEnumerator()
		{
			List<IWebBrowser2> windows = new List<IWebBrowser2>();
			foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
			{
				if (form is IWebBrowser2)
					windows.Add((IWebBrowser2)form);
			}
			return windows.GetEnumerator();
		}
	}//end class ShellWindows

	public class BrowserWindow : System.Windows.Forms.Form, IWebBrowser2
	{
		[DllImport("user32.dll")]
		static extern bool SetForegroundWindow(IntPtr hWnd);

		readonly System.Windows.Forms.TabControl tabs = new System.Windows.Forms.TabControl();
		readonly System.Windows.Forms.ToolStripStatusLabel status = new System.Windows.Forms.ToolStripStatusLabel();
		readonly System.Windows.Forms.ToolStripMenuItem tools = new System.Windows.Forms.ToolStripMenuItem("Tools");
		readonly System.Windows.Forms.ToolStrip toolbar = new System.Windows.Forms.ToolStrip();

		public BrowserWindow(IEnumerable<string> addresses)
		{
			Text = "Browser";
			Size = new Size(800, 600);
			tabs.Dock = System.Windows.Forms.DockStyle.Fill;
			System.Windows.Forms.StatusStrip statusBar = new System.Windows.Forms.StatusStrip();
			statusBar.Items.Add(status);
			System.Windows.Forms.MenuStrip menu = new System.Windows.Forms.MenuStrip();
			menu.Items.Add(tools);
			Controls.Add(tabs);
			Controls.Add(toolbar);
			Controls.Add(menu);
			Controls.Add(statusBar);
			MainMenuStrip = menu;
			foreach (string address in addresses)
				tabs.TabPages.Add(new System.Windows.Forms.TabPage(address));
			AddExtensions();
		}

		/// <summary>
		/// A Tools entry for each extension's MenuText and a toolbar button for each ButtonText.
		/// </summary>
		void AddExtensions()
		{
			using (RegistryKey extensions = Registry.CurrentUser.CreateSubKey(Host.EXTENSIONS_KEY))
			{
				foreach (string name in extensions.GetSubKeyNames())
				{
					using (RegistryKey key = extensions.OpenSubKey(name))
					{
						Guid clsid = new Guid((string)key.GetValue("ClsidExtension"));
						string tip = (string)key.GetValue("MenuStatusBar");
						string menuText = (string)key.GetValue("MenuText");
						string buttonText = (string)key.GetValue("ButtonText");
						if (menuText != null)
							tools.DropDownItems.Add(new System.Windows.Forms.ToolStripMenuItem(menuText, null, delegate { Exec(clsid); }) { ToolTipText = tip });
						if (buttonText != null)
						{
							Image icon = new Icon((string)key.GetValue("Icon")).ToBitmap();
							toolbar.Items.Add(new System.Windows.Forms.ToolStripButton(buttonText, icon, delegate { Exec(clsid); }) { ToolTipText = tip });
						}
					}
				}
			}
		}

		/// <summary>
		/// The browser's part: this window comes to the foreground, and the loaded class whose Guid
		/// is the extension's gets the command.
		/// </summary>
		void Exec(Guid clsid)
		{
			SetForegroundWindow(Handle);
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				foreach (Type type in assembly.GetExportedTypes())
				{
					if (type.GUID == clsid && typeof(IOleCommandTarget).IsAssignableFrom(type))
					{
						Guid group = Guid.Empty;
						((IOleCommandTarget)Activator.CreateInstance(type)).Exec(ref group, 0, 0, IntPtr.Zero, IntPtr.Zero);
						return;
					}
				}
			}
		}

		/// <summary>
		/// The addresses of the tabs, in tab order.
		/// </summary>
		internal string[] TabURLs()
		{
			string[] urls = new string[tabs.TabPages.Count];
			for (int i = 0; i < urls.Length; i++)
				urls[i] = tabs.TabPages[i].Text;
			return urls;
		}

		public int HWND
		{
			get { return Handle.ToInt32(); }
		}

		public string StatusText
		{
			get { return status.Text; }
			set { status.Text = value; }
		}

		public void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			if (Flags is int && (int)Flags == (int)BrowserNavConstants.navOpenInNewTab || tabs.SelectedTab == null)
				tabs.TabPages.Add(new System.Windows.Forms.TabPage((string)URL));
			else
				tabs.SelectedTab.Text = (string)URL;
		}
	}//end class BrowserWindow
}
