/*
 * Toolbar button whose AssociatedCLSIDExtension points at LoadTabsObject, so pressing it runs the
 * quick load of quicktabs.tab. Both its normal and hot icons are Load.ico in the Resources folder
 * under the host's active path. It is one of the controls RunOnceCOMRegistration returns for
 * registration.
 */
using System;
using System.IO;
using SpicIE.Controls;

namespace TabSaver
{
	namespace ToolbarButtons
	{
		public class LoadTabsObjectButton : SpicIE.Controls.ToolbarButton
		{
			public override string PluginGuid
			{
				// This GUID identifies the button itself and is separate from the GUID of the
				// LoadTabsObject it calls.
				get { return "ABCC7D2D-9A4C-4c9a-9BD4-CC4815B28EEE"; }
			}

			public override string PluginProgID
			{
				get { return "TabSaver.LoadTabsObjectButton"; }
			}

			public LoadTabsObjectButton()
				: base()
			{

				this.ButtonName = "Quick Load saved Tabs";
				this.ButtonText = "Quick Load saved Tabs";
				this.MenuText = "Quick Load saved Tabs";
				this.MenuStatusBar = "Quick Load all Tabs that were saved previously";
				this.ButtonAppearance = ButtonAppearanceEnum.BS_DEFAULT;
				this.HotIconPath = System.IO.Path.Combine(SpicIE.Host.GetActivePath() + Path.DirectorySeparatorChar + "Resources", "Load.ico");
				this.IconPath = System.IO.Path.Combine(SpicIE.Host.GetActivePath()+Path.DirectorySeparatorChar+"Resources",  "Load.ico");
				this.ButtomCustomMenu = ButtonCustomEnum.DropDownMenu;
                // The button's action comes only from this CLSID, which reads LoadTabsObject's
                // constant.
                this.AssociatedCLSIDExtension = new Guid(global::TabSaver.LoadTabs.LoadTabsObject.PLUGIN_GUID); 
			}
		}//end class
	}
}
