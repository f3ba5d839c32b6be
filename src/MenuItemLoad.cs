/*
 * Menu entry that, through CallCOM and Exec, runs LoadTabsObject's Exec to quick-load tabs from
 * quicktabs.tab. Its own GUID differs from the GUID of the object it targets.
 */
using System;
using SpicIE.Controls;

namespace TabSaver
{
	namespace MenuItems
	{
		public class MenuItemLoad : MenuItem
		{
			public override string PluginGuid
			{
				get { return "BAAC7D2D-9A4C-4c9a-9BD4-CC4815B229FF"; }
			}

			public override string PluginProgID
			{
				get { return "TabSaver.MenuItemLoad"; }
			}

			public MenuItemLoad()
				: base()
			{
				this.MenuItemName = "Quick Load saved Tabs";
				this.MenuItemCustom = MenuItemCustomEnum.CallCOM;
				this.MenuStatusBar = "Quick Load all Tabs that were saved previously";
				this.MenuItemCommand = MenuItemCommandEnum.Exec;
                // The target is LoadTabsObject's GUID constant, so this entry and the Load toolbar
                // button run the same action.
                this.AssociatedCLSIDExtension = new Guid(global::TabSaver.LoadTabs.LoadTabsObject.PLUGIN_GUID); 
			}

		}//end class MenuItemLoad
	}
}
