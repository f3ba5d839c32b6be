/*
 * Quick-saves the focused window's tab URLs to the fixed file Personal\IETabs\quicktabs.tab, the
 * file LoadTabsObject reads. It creates the IETabs folder if needed, overwrites the file with one
 * URL per line from IEAccessible.GetTabURLs, and flushes it. It then sets "Tabs Saved" in the
 * status bar of the matching browser and confirms in a message box. Errors are shown with their
 * full text, and the writer is closed in finally.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using SpicIE.Common;

namespace TabSaver
{
	namespace SaveTabs
	{
		[Guid(PLUGIN_GUID)]
		[ClassInterface(ClassInterfaceType.AutoDual)]
		[ComVisible(true)]
		[ProgId(PLUGIN_PROGID)]
		public class SaveTabsObject : IOleCommandTarget
		{
			/// <summary>
			/// MenuItemSave and SaveTabsObjectButton both target this object through this constant.
			/// </summary>
			public const string PLUGIN_GUID = "456C7D2D-9A4C-4c9a-9BD4-CC4815B28333";
			public const string PLUGIN_PROGID = "TabSaver.SaveTabs";

            // Import the function
            [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = false)]
            static extern IntPtr GetForegroundWindow();
			
			public SaveTabsObject()
			{
			}

			public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
			{
				return -1;
			}

			public int Exec(ref Guid pguidCmdGroup,
							uint nCmdID,
							uint nCmdexecopt,
							IntPtr pvaIn,
							IntPtr pvaOut)
			{
                // Declared before the try so finally can close it even when writing fails partway.
                System.IO.StreamWriter objSW = null;
				try
				{
					//Create Needed Objects
                    IEAccessibleTabs.IEAccessible IEAT = new IEAccessibleTabs.IEAccessible();
                    
					//Ensure that the Folder Exists
					if(!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + 
                        Path.DirectorySeparatorChar + "IETabs"))
					{
						// The StreamWriter below would throw DirectoryNotFoundException if the
						// folder were missing, so the folder is created first.
						Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + 
                            Path.DirectorySeparatorChar + "IETabs");
					}
					
					//Open a File for Writting
					objSW = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + "IETabs" 
						+ Path.DirectorySeparatorChar + "quicktabs.tab");

                    //Save TabURL's
                    foreach (string tabURL in IEAT.GetTabURLs(GetForegroundWindow()))
                    {
                        // The file is rewritten on every quick save, so only the latest set of
                        // tabs is kept.
                        objSW.WriteLine(tabURL);
                    }

					//Flush the stream
					objSW.Flush();

                    //Notifiy the User Tabs have been Saved
                    foreach (SHDocVw.IWebBrowser2 ie in new SHDocVw.ShellWindows())
                    {
                        // The foreground window handle is compared as an int, and only the first
                        // match gets the status text.
                        if (ie.HWND == GetForegroundWindow().ToInt32())
                        {
                            ie.StatusText = "Tabs Saved";
                            break;
                        }
                    }
					// The confirmation is shown whether or not a matching window was found.
					System.Windows.Forms.MessageBox.Show("Tabs Saved", "Tabs Saved", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				}
				catch (Exception eX)
				{
					System.Windows.Forms.MessageBox.Show(eX.ToString(), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
				finally
				{
					//Close the Streams etc
					if(objSW != null)
						objSW.Close();
				}
				// Returns -1 on every path.
				return -1;
			}// Exec

		}//End Class SaveTabsObject
	}//end namespace SaveTabs
}
