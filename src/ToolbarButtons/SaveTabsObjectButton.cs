using SpicIE.Controls;
using TabSaver.Classes;
using System;

namespace TabSaver.ToolbarButtons
{
    public class SaveTabsObjectButton : ToolbarButton
    {

        /// <summary>
        /// Returns a fixed GUID, so the button keeps one registration identity every time the
        /// plugin loads.
        /// </summary>
        public override string PluginGuid
        {
            get { return "ABCC7D2D-9A4C-4c9a-9BD4-CC4814628EEE"; }
        }

        public override string PluginProgID
        {
            get { return "TabSaver.SaveTabsObjectButton"; }
        }

        public SaveTabsObjectButton()
        {
            this.ButtonName = "Quick Save open Tabs";
            this.ButtonText = "Quick Save open Tabs";
            this.MenuText = "Quick Save open Tabs";
            this.MenuStatusBar = "Quick Save all Tabs that are opened in the current window";

            this.ButtonAppearance = SpicIE.Controls.ToolbarButton.ButtonAppearanceEnum.ButtonAndText;
            // The icon folder path is built by string concatenation before Path.Combine, so the
            // result is the active path, then "Resources", then "Save.ico". The hot and normal
            // icons share one file, so hovering does not change the image.
            this.HotIconPath = System.IO.Path.Combine(SpicIE.Host.GetActivePath() + System.IO.Path.DirectorySeparatorChar + "Resources", "Save.ico");
            this.IconPath = System.IO.Path.Combine(SpicIE.Host.GetActivePath() + System.IO.Path.DirectorySeparatorChar + "Resources", "Save.ico");
            this.ButtomCustomMenu = ButtonCustomEnum.Show;
            // This CLSID is distinct from PluginGuid, so the button and its extension are
            // registered under different identifiers.
            this.AssociatedCLSIDExtension = new System.Guid("456C7D2D-9A4C-4c9a-9BD4-CC4815B28333");
        }
 
    }
}
