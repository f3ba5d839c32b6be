/*
 * Menu entry that uses CallCOM and Exec to run LoadTabsFromObject's Exec, which asks for a .tab
 * file and opens its lines as tabs.
 */
using System;
using SpicIE.Controls;

namespace TabSaver
{
	namespace MenuItems
	{
		public class MenuItemLoadFrom : MenuItem
		{
			public override string PluginGuid
			{
				get { return "BAAC7D2D-9A4C-4c9a-9BD4-CC4815B129FF"; }
			}

			public override string PluginProgID
			{
				get { return "TabSaver.MenuItemLoadFrom"; }
			}

			public MenuItemLoadFrom()
				: base()
			{
				this.MenuItemName = "Load saved Tabs...";
				this.MenuItemCustom = MenuItemCustomEnum.CallCOM;
				this.MenuStatusBar = "Load all Tabs that were saved previously";
				this.MenuItemCommand = MenuItemCommandEnum.Exec;
                // The CLSID comes from LoadTabsFromObject's constant, so it stays in step with
                // that object's Guid attribute.
                this.AssociatedCLSIDExtension = new Guid(global::TabSaver.LoadTabsFrom.LoadTabsFromObject.PLUGIN_GUID); 
			}

		}//end class MenuItemLoadFrom
	}
}
