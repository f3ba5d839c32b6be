/*
 * Menu entry that uses CallCOM and Exec to run SaveTabsObject's Exec, which writes the focused
 * window's tab URLs to quicktabs.tab.
 */
using System;
using SpicIE.Controls;

namespace TabSaver
{
	namespace MenuItems
	{
		public class MenuItemSave : MenuItem
		{
			public override string PluginGuid
			{
				get { return "BAAC7D2D-9A4C-4c9a-9BD4-CC4815B229AA"; }
			}

			public override string PluginProgID
			{
				get { return "TabSaver.MenuItemSave"; }
			}

			public MenuItemSave()
				: base()
			{
				this.MenuItemName = "Quick Save open Tabs";
				this.MenuItemCustom = MenuItemCustomEnum.CallCOM;
				this.MenuStatusBar = "Quick Save all Tabs that are opened in the current window";
				this.MenuItemCommand = MenuItemCommandEnum.Exec;
                // This entry and SaveTabsObjectButton both target SaveTabsObject, so they trigger
                // the same quick save.
                this.AssociatedCLSIDExtension = new Guid(global::TabSaver.SaveTabs.SaveTabsObject.PLUGIN_GUID);
			}
        }//end class MenuItemSave
	}
}
