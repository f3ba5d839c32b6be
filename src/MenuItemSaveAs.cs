/*
 * Menu entry that uses CallCOM and Exec to run SaveAsTabsObject's Exec, which writes the current
 * tab URLs to a file the user chooses.
 */
using System;
using SpicIE.Controls;

namespace TabSaver
{
	namespace MenuItems
	{
		public class MenuItemSaveAs : MenuItem
		{
			public override string PluginGuid
			{
				get { return "BAAC7D2D-104C-4c9a-9BD4-CC4815B229AA"; }
			}

			public override string PluginProgID
			{
				get { return "TabSaver.MenuItemSaveAs"; }
			}

			public MenuItemSaveAs()
				: base()
			{
				this.MenuItemName = "Save open Tabs...";
				this.MenuItemCustom = MenuItemCustomEnum.CallCOM;
				this.MenuStatusBar = "Save all Tabs that are opened in the current window";
				this.MenuItemCommand = MenuItemCommandEnum.Exec;
                // The CLSID comes from SaveAsTabsObject's constant, not from this entry's own
                // PluginGuid.
                this.AssociatedCLSIDExtension = new Guid(global::TabSaver.SaveAsTabs.SaveAsTabsObject.PLUGIN_GUID);
			}

		}//end class MenuItemSaveAs
	}
}
