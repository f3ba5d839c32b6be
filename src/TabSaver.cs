using SpicIE;
using SpicIE.Controls;
using System;
using System.Runtime.InteropServices;
using SpicIE.Common;
using System.Collections.Generic;

namespace TabSaver
{
    /// <summary>
    /// Host class registered with the browser. It carries the registration hooks for every control
    /// listed below.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [ProgId(PLUGIN_PROGID)]
	[Guid(PLUGIN_GUID)]
	public class TabSaver : Host
    {
        #region fields (2)

        public const string PLUGIN_GUID = "5194a168-ff60-4c11-8b64-76420260774b";
        public const string PLUGIN_PROGID = "TabSaver.SpicIE";
        #endregion fields

        #region constructors (1)

        public TabSaver()
            : base()
        {
			// Set in the constructor, so it points at the most recently created host.
			Host.HostInstance = this;
			//add event handlers, remove any you dont' need
			OnDocumentComplete += new WebBrowserEvent_DocumentComplete(this.TabSaver_OnDocumentComplete);
        }

        #endregion constructors

        #region methods (4)

        //add event handlers for events you want to handle
        void TabSaver_OnDocumentComplete(object pDisp, ref Object url)
        {
            //This function will be called every time that DocumentComplete is fired, so if you are navigating using frames,
            //this method will be called for each frame as it completes.
        }

        /// <summary>
        /// ///////////
        /// /// YOU CAN MAKE CHANGES IN THE FUNCTIONS BELOW THIS COMMENT
        /// /// IF YOU NEED TO REGISTER OTHER COM OBJECTS, JUST ADD THEM TO THE LIST OF CONTROLS IN THE RunOnceCOMRegistration
        /// /// BELOW.
        /// /////////
        /// </summary>
        internal static List<IControlBase> RunOnceCOMRegistration()
		{
			Host.TraceSink.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "RunOnceRegisterCOMControls");
			// A new list is built on each call. Registration and unregistration both use it, so a
			// control left out here is neither registered nor removed.
			List<IControlBase> objControls = new List<IControlBase>();
            objControls.Add(new MenuItems.MenuItemSaveAs());
            objControls.Add(new MenuItems.MenuItemLoadFrom());
            objControls.Add(new ToolbarButtons.LoadTabsObjectButton());
            objControls.Add(new ToolbarButtons.SaveTabsObjectButton());
            
			return objControls;
        }

        /// <summary>
        /// Runs when the assembly is registered for COM. The host is registered before its
        /// controls.
        /// </summary>
        [ComRegisterFunction]
        internal static void RegisterControls(Type typeToRegister)
        {
            //registers you host dll
            Host.RegisterHost(typeToRegister, PLUGIN_GUID, PLUGIN_PROGID);

            //registers and unregisters comcontrols that you add in the RunOnceCOMRegistration function
            Host.RegisterControls(RunOnceCOMRegistration());
        }

        [ComUnregisterFunction]
        internal static void UnregisterControls(Type typeToRegister)
        {
            // Removal mirrors registration: host first, then the same control list.
            Host.UnregisterHost(typeToRegister, PLUGIN_GUID);
            Host.UnregisterControls(RunOnceCOMRegistration());
        }
        #endregion methods
    }
}
