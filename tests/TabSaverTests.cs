using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Browser;
using IEAccessibleTabs;
using Microsoft.Win32;
using SHDocVw;
using Xunit;

namespace TabSaver.Tests
{
	/// <summary>
	/// Each test registers the add-in as regasm does, opens stand-in browser windows and clicks them;
	/// it keeps an existing IETabs folder aside and unregisters the add-in when it ends.
	/// </summary>
	public class TabSaverTests : IDisposable
	{
		static readonly string addIn = typeof(global::TabSaver.TabSaver).Assembly.Location;
		static readonly string ieTabs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "IETabs");
		static readonly string quickTabs = Path.Combine(ieTabs, "quicktabs.tab");
		static readonly string[] twoTabs = { "http://one.example/", "http://two.example/" };

		/// <summary>
		/// An IETabs folder that was already there waits here during a test, so each test starts
		/// with no IETabs folder; Dispose moves it back.
		/// </summary>
		readonly string keptIETabs = ieTabs + ".kept-by-tests";
		/// <summary>
		/// A new Guid per test instance, so each test writes its chosen files into its own folder.
		/// </summary>
		readonly string temp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		readonly List<string> captions = new List<string>();

		/// <summary>
		/// xUnit makes a new instance for each fact, so this setup and Dispose surround every test.
		/// </summary>
		public TabSaverTests()
		{
			if (Directory.Exists(ieTabs))
				Directory.Move(ieTabs, keptIETabs);
			Directory.CreateDirectory(temp);
			Program.Main(new[] { "/regasm", addIn });
		}

		public void Dispose()
		{
			// The open forms are copied first, because closing a form changes OpenForms during the
			// loop.
			foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
				form.Close();
			// The registration test has already unregistered, but the stub's deletes pass false
			// for throwOnMissingSubKey, so a second unregistration does not throw.
			Program.Main(new[] { "/regasm", "/u", addIn });
			Directory.Delete(temp, true);
			// Removes whatever IETabs folder the test created before the kept one is moved back
			// into its place.
			if (Directory.Exists(ieTabs))
				Directory.Delete(ieTabs, true);
			if (Directory.Exists(keptIETabs))
				Directory.Move(keptIETabs, ieTabs);
		}

		static BrowserWindow Open(params string[] addresses)
		{
			BrowserWindow window = Program.Open(addresses);
			window.Show();
			return window;
		}

		static string[] Tabs(BrowserWindow window)
		{
			return new IEAccessible().GetTabURLs(new IntPtr(window.HWND));
		}

		static string[] Texts(System.Windows.Forms.ToolStripItemCollection items)
		{
			// Sorted, so the assertions do not depend on the order of the registry subkeys.
			return items.Cast<System.Windows.Forms.ToolStripItem>().Select(item => item.Text).OrderBy(text => text).ToArray();
		}

		static System.Windows.Forms.ToolStripItemCollection Toolbar(BrowserWindow window)
		{
			// MenuStrip and StatusStrip derive from ToolStrip, so the exact type check leaves only
			// the toolbar.
			return window.Controls.OfType<System.Windows.Forms.ToolStrip>().Single(strip => strip.GetType() == typeof(System.Windows.Forms.ToolStrip)).Items;
		}

		static System.Windows.Forms.ToolStripItemCollection ToolsMenu(BrowserWindow window)
		{
			// Tools is the only item added to the window's MenuStrip.
			return ((System.Windows.Forms.ToolStripMenuItem)window.MainMenuStrip.Items[0]).DropDownItems;
		}

		/// <summary>
		/// Clicks the item and answers what opens modally meanwhile: a file dialog gets fileName, or is
		/// cancelled when that is null; a message box is closed and its caption kept.
		/// </summary>
		void Click(System.Windows.Forms.ToolStripItemCollection items, string text, string fileName = null)
		{
			System.Windows.Forms.ToolStripItem clicked = items.Cast<System.Windows.Forms.ToolStripItem>().Single(item => item.Text == text);
			// PerformClick runs the handler synchronously, and a modal window runs its own message
			// loop, so this timer's Tick fires every 100 ms while the click is still inside the
			// handler.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += delegate
			{
				foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
				{
					// Browser windows are not modal, so they are skipped.
					if (!form.Modal)
						continue;
					// A modal form whose tree holds an empty box of exactly type ComboBox counts
					// as a file dialog; any other modal form counts as a message box.
					System.Windows.Forms.ComboBox name = Controls(form).OfType<System.Windows.Forms.ComboBox>()
						.FirstOrDefault(box => box.GetType() == typeof(System.Windows.Forms.ComboBox) && box.Text == "");
					if (name == null)
					{
						captions.Add(form.Text);
						form.Close();
					}
					else if (fileName == null)
						form.CancelButton.PerformClick();
					else
					{
						name.Text = fileName;
						form.AcceptButton.PerformClick();
					}
				}
			};
			timer.Start();
			clicked.PerformClick();
			timer.Dispose();
		}

		static IEnumerable<System.Windows.Forms.Control> Controls(System.Windows.Forms.Control parent)
		{
			// Depth first, with each control listed before its children.
			return parent.Controls.Cast<System.Windows.Forms.Control>().SelectMany(child => new[] { child }.Concat(Controls(child)));
		}

		/// <summary>
		/// CreateSubKey gives an empty list when the key is missing instead of failing. Every
		/// subkey name must parse as a Guid, and the braces that Host writes are accepted.
		/// </summary>
		static IEnumerable<Guid> Keys(string path)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
				return key.GetSubKeyNames().Select(name => new Guid(name)).ToList();
		}

		[Fact]
		public void RegisteringShowsTheButtonsAndToolsEntriesAndUnregisteringRemovesThem()
		{
			Guid[] controls = { new Guid("ABCC7D2D-9A4C-4c9a-9BD4-CC4815B28EEE"), new Guid("ABCC7D2D-9A4C-4c9a-9BD4-CC4815B28444"),
				new Guid("BAAC7D2D-104C-4c9a-9BD4-CC4815B229AA"), new Guid("BAAC7D2D-9A4C-4c9a-9BD4-CC4815B129FF") };
			Assert.Contains(new Guid(global::TabSaver.TabSaver.PLUGIN_GUID), Keys(global::SpicIE.Host.HOSTS_KEY));
			Assert.Empty(controls.Except(Keys(global::SpicIE.Host.EXTENSIONS_KEY)));

			// Cleared first, so the next assertion proves that opening the window created the
			// TabSaver host.
			global::SpicIE.Host.HostInstance = null;
			BrowserWindow window = Open(twoTabs);
			Assert.NotNull(global::SpicIE.Host.HostInstance as global::TabSaver.TabSaver);
			Assert.Equal(new[] { "Quick Load saved Tabs", "Quick Save Open Tabs" }, Texts(Toolbar(window)));
			Assert.Equal(new[] { "Load saved Tabs...", "Quick Load saved Tabs", "Quick Save Open Tabs", "Save open Tabs..." }, Texts(ToolsMenu(window)));

			// Unregisters in the middle of the test, so the checks below see the keys gone.
			Program.Main(new[] { "/regasm", "/u", addIn });
			Assert.DoesNotContain(new Guid(global::TabSaver.TabSaver.PLUGIN_GUID), Keys(global::SpicIE.Host.HOSTS_KEY));
			Assert.Empty(controls.Intersect(Keys(global::SpicIE.Host.EXTENSIONS_KEY)));
		}

		[Fact]
		public void QuickSaveWritesTheTabsToQuickTabs()
		{
			BrowserWindow window = Open(twoTabs);
			Click(Toolbar(window), "Quick Save Open Tabs");

			Assert.Equal(twoTabs, File.ReadAllLines(quickTabs));
			Assert.Equal("Tabs Saved", window.StatusText);
			Assert.Equal(new[] { "Tabs Saved" }, captions);
		}

		[Fact]
		public void SaveOpenTabsWritesTheChosenFileAndCancelWritesNothing()
		{
			BrowserWindow window = Open(twoTabs);
			// With no file name the dialog is cancelled, and no message box follows.
			Click(ToolsMenu(window), "Save open Tabs...");
			Assert.Empty(captions);

			string saved = Path.Combine(temp, "saved.tab");
			Click(ToolsMenu(window), "Save open Tabs...", saved);
			Assert.Equal(twoTabs, File.ReadAllLines(saved));
			Assert.Equal(new[] { "Tabs Saved" }, captions);
		}

		[Fact]
		public void QuickLoadOpensEachLineAsATabOrSaysThereAreNone()
		{
			BrowserWindow window = Open(twoTabs);
			// The constructor moved IETabs aside, so no quick tabs file exists yet.
			Click(ToolsMenu(window), "Quick Load saved Tabs");
			Assert.Equal(new[] { "No Tabs to Load" }, captions);

			Directory.CreateDirectory(ieTabs);
			File.WriteAllLines(quickTabs, new[] { "http://three.example/", "http://four.example/" });
			Click(Toolbar(window), "Quick Load saved Tabs");
			// The loaded lines are appended after the existing tabs, in file order.
			Assert.Equal(twoTabs.Concat(File.ReadAllLines(quickTabs)), Tabs(window));
		}

		[Fact]
		public void LoadSavedTabsOpensEachLineOfTheChosenFileAndCancelOpensNothing()
		{
			string file = Path.Combine(temp, "chosen.tab");
			File.WriteAllLines(file, new[] { "http://three.example/", "http://four.example/" });
			BrowserWindow other = Open(twoTabs);
			// Opened second, so only window is brought to the foreground when clicked; other must
			// keep its tabs.
			BrowserWindow window = Open(twoTabs);
			Click(ToolsMenu(window), "Load saved Tabs...");
			Assert.Equal(twoTabs, Tabs(window));
			Assert.Empty(captions);

			Click(ToolsMenu(window), "Load saved Tabs...", file);
			Assert.Equal(twoTabs.Concat(File.ReadAllLines(file)), Tabs(window));
			Assert.Equal(twoTabs, Tabs(other));
		}

		[Fact]
		public void OnlyTheForegroundWindowIsSavedAndReceivesTabs()
		{
			BrowserWindow first = Open(twoTabs);
			BrowserWindow second = Open("http://three.example/", "http://four.example/");
			Click(Toolbar(second), "Quick Save Open Tabs");
			Assert.Equal(Tabs(second), File.ReadAllLines(quickTabs));

			Click(Toolbar(second), "Quick Load saved Tabs");
			// Loading appends the saved lines after the same lines already in the window, so the
			// list appears twice.
			Assert.Equal(File.ReadAllLines(quickTabs).Concat(File.ReadAllLines(quickTabs)), Tabs(second));
			Assert.Equal(twoTabs, Tabs(first));
		}
	}//end class TabSaverTests
}
