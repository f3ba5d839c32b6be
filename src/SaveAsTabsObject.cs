/*
 * Writes the URLs of the focused window's tabs to a .tab file the user picks in a save dialog. The
 * URLs come from IEAccessible.GetTabURLs for the foreground window handle and are written one per
 * line, the format LoadTabsFromObject reads back. After flushing, it sets "Tabs Saved" in the
 * status bar of the matching browser and shows a confirmation box. Exceptions are shown in an
 * error box, and the writer is closed in finally.
 */
using System;
using SpicIE.Common;
using System.Runtime.InteropServices;
using System.IO;

namespace TabSaver
{
	namespace SaveAsTabs
	{
		[Guid(PLUGIN_GUID)]
		[ComVisible(true)]
		[ProgId(PLUGIN_PROGID)]
		[ClassInterface(ClassInterfaceType.AutoDual)]
		public class SaveAsTabsObject : IOleCommandTarget
		{	
			public const string PLUGIN_GUID = "456C7EED-9A4C-4c9a-9BD4-CC4815B28333";
			public const string PLUGIN_PROGID = "TabSaver.SaveAsTabs";
	
            // Import the function
            [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = false)]
            static extern IntPtr GetForegroundWindow();
			
			public SaveAsTabsObject()
			{
			}//end constructor

			public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
			{
				return -1;
			}//end query status

			public int Exec(ref Guid pguidCmdGroup,
							uint nCmdID,
							uint nCmdexecopt,
							IntPtr pvaIn,
							IntPtr pvaOut)
			{
				// Stays null when the dialog is cancelled, so finally has nothing to close.
				StreamWriter objSW = null;

				try
				{
					//Create Needed Objects
                    IEAccessibleTabs.IEAccessible IEAT = new IEAccessibleTabs.IEAccessible();
                    System.Windows.Forms.SaveFileDialog SaveFileDialog = new System.Windows.Forms.SaveFileDialog();

					//Set Save File Options
					SaveFileDialog.Filter = "Tab Files (*.tab)|*.TAB";
					// If Personal\IETabs is absent, the dialog opens in its default folder; this
					// object never creates the folder.
					if(Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal)  + Path.DirectorySeparatorChar + "IETabs"))
						SaveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal)  + Path.DirectorySeparatorChar + "IETabs";

					System.Windows.Forms.DialogResult objResult =  SaveFileDialog.ShowDialog();
					// Cancelling skips the save entirely and shows no message.
					if(objResult == System.Windows.Forms.DialogResult.OK)
					{
						// The StreamWriter(string) constructor replaces any existing file at the
						// chosen path.
						objSW = new StreamWriter(SaveFileDialog.FileName);
						
                        //Save TabURL's
                        foreach (string tabURL in IEAT.GetTabURLs(GetForegroundWindow()))
                        {
                            // One URL per line; if GetTabURLs returns none, the file is left empty
                            // but is still reported as saved.
                            objSW.WriteLine(tabURL);
                        }

						//Flush the stream
						objSW.Flush();

						//Notifiy the User Tabs have been Saved
						foreach(SHDocVw.IWebBrowser2 ie in new SHDocVw.ShellWindows())
						{
							// The foreground window is queried again here, so the status text goes
							// to whichever window has focus at this point.
							if(ie.HWND == GetForegroundWindow().ToInt32())
							{
								ie.StatusText = "Tabs Saved";
								break;
							}
						}
						// This box appears even when no ShellWindows entry matched and no status
						// text was set.
						System.Windows.Forms.MessageBox.Show("Tabs Saved", "Tabs Saved", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information); 
					}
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
				// Returns -1 whether the save succeeded, was cancelled or failed.
				return -1;
			}//End Exec
		}//end class SaveAsTabsObject
	}
}
