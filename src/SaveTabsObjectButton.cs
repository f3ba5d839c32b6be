/*
 * Toolbar button whose AssociatedCLSIDExtension points at SaveTabsObject, so pressing it
 * quick-saves the open tabs to quicktabs.tab. Both its icons are Save.ico in the Resources folder
 * under the host's active path. It is one of the controls RunOnceCOMRegistration returns.
 */
using System;
using System.IO;
using SpicIE.Controls;

namespace TabSaver
{
	namespace ToolbarButtons
	{
		public class SaveTabsObjectButton : SpicIE.Controls.ToolbarButton
		{
			public override string PluginGuid
			{
				// This GUID identifies the button and is separate from the GUID of the
				// SaveTabsObject it invokes.
				get { return "ABCC7D2D-9A4C-4c9a-9BD4-CC4815B28444"; }
			}

			public override string PluginProgID
			{
				get { return "TabSaver.SaveTabsObjectButton"; }
			}

			public SaveTabsObjectButton()
				: base()
			{

				this.ButtonName = "Quick Save Open Tabs";
				this.ButtonText = "Quick Save Open Tabs";
				this.MenuText = "Quick Save Open Tabs";
				this.MenuStatusBar = "Quick Save all Tabs that are opened in the current window";
				this.ButtonAppearance = ButtonAppearanceEnum.BS_DEFAULT;
				this.HotIconPath = System.IO.Path.Combine(SpicIE.Host.GetActivePath()+Path.DirectorySeparatorChar+"Resources", "Save.ico");
				this.IconPath = System.IO.Path.Combine(SpicIE.Host.GetActivePath()+Path.DirectorySeparatorChar+"Resources",  "Save.ico");
				this.ButtomCustomMenu = ButtonCustomEnum.DropDownMenu;
                // The button's action comes from this CLSID, the same target MenuItemSave uses.
                this.AssociatedCLSIDExtension = new Guid(global::TabSaver.SaveTabs.SaveTabsObject.PLUGIN_GUID);
			}
		}
	}
}
