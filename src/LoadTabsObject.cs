/*
 * Quick-loads the fixed file Personal\IETabs\quicktabs.tab, which SaveTabsObject writes, into the
 * focused browser window. Each line of the file becomes a new tab via Navigate2 on the
 * ShellWindows entry whose HWND matches the foreground window. A missing file or folder surfaces
 * as an IOException and is reported as having no tabs to load. Other errors show their full text.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using SpicIE.Common;

namespace TabSaver
{
	namespace LoadTabs
	{
		[ComVisible(true)]
		[ProgId(PLUGIN_PROGID)]
		[ClassInterface(ClassInterfaceType.AutoDual)]
		[Guid(PLUGIN_GUID)]
		public class LoadTabsObject : IOleCommandTarget
		{	
			/// <summary>
			/// MenuItemLoad and LoadTabsObjectButton both build their AssociatedCLSIDExtension from
			/// this constant.
			/// </summary>
			public const string PLUGIN_GUID = "45123456-9A4C-4c9a-9BD4-CC4815B28333";
			public const string PLUGIN_PROGID = "TabSaver.LoadTabs";

            // Import the function
            [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = false)]
            static extern IntPtr GetForegroundWindow();
			
			public LoadTabsObject()
			{
			}

			public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
			{
				return -1;
			}//end QueryStatus

		public int Exec(ref Guid pguidCmdGroup,
			uint nCmdID,
			uint nCmdexecopt,
			IntPtr pvaIn,
			IntPtr pvaOut)
		{

		    System.IO.StreamReader objSR = null;

		    try
		    {

                
                // The path must match the one SaveTabsObject writes, or quick-load will not find
                // the quick-saved tabs.
                objSR = new StreamReader(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + 
					Path.DirectorySeparatorChar + "IETabs" + Path.DirectorySeparatorChar + "quicktabs.tab");
				
					
				String sTemp;
                object objFlag = (int)SHDocVw.BrowserNavConstants.navOpenInNewTab;
                object objNull = null;
                object URL = "about:blank";

				//check window is the right window
                foreach (SHDocVw.IWebBrowser2 ie in new SHDocVw.ShellWindows())
				{
                    // Only the first window matching the foreground handle gets the tabs; the
                    // break below stops later matches.
                    if (ie.HWND == GetForegroundWindow().ToInt32())
					{
						// Each line, even an empty one, is passed to Navigate2 as its own new tab.
						while((sTemp = objSR.ReadLine()) != null)
						{
							URL = sTemp;
                            ie.Navigate2(ref URL, ref objFlag, ref objNull, ref objNull, ref objNull);
						}
						//quit this loop so we don't run it on another window
                        break;
					}
				}


			}
			catch (IOException)
			{
				// Every IOException lands here, including a missing file, a missing folder, or a
				// read failure partway through.
				System.Windows.Forms.MessageBox.Show("There are no tabs to load", "No Tabs to Load", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
			}
			catch(Exception eX)
			{
				System.Windows.Forms.MessageBox.Show(eX.ToString(), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				//Close the Streams etc
				if(objSR != null)
					objSR.Close();
			}

			// Returns -1 in every case, success or failure.
			return -1;
			}//end Exec


		}//end Class LoadTabsObject
	}//end namespace LoadTabs

}
