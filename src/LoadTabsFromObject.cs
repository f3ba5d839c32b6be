/*
 * Loads a user-chosen list of saved tabs into the focused browser window. Exec shows an open-file
 * dialog filtered to .tab files, reads the chosen file line by line, and opens each line as a new
 * tab through Navigate2. The tabs go to the first ShellWindows entry whose HWND equals the
 * foreground window. Any exception is shown in an error box, and the reader is closed in finally.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using SpicIE.Common;

namespace TabSaver
{
	namespace LoadTabsFrom
	{
		[Guid(PLUGIN_GUID)]
		[ProgId(PLUGIN_PROGID)]
		[ClassInterface(ClassInterfaceType.AutoDual)]
		[ComVisible(true)]
		public class LoadTabsFromObject : IOleCommandTarget
		{
			/// <summary>
			/// MenuItemLoadFrom builds its AssociatedCLSIDExtension from this constant, so that
			/// menu item reaches this object through it.
			/// </summary>
			public const string PLUGIN_GUID = "45123456-9A4C-4cac-9BD4-CC4815B28333";
			public const string PLUGIN_PROGID = "TabSaver.LoadTabsFrom";

            // Import the function
            [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = false)]
            static extern IntPtr GetForegroundWindow();
			
			public LoadTabsFromObject()
			{
			}

			/// <summary>
			/// Returns -1 for any command group and leaves prgCmds unfilled.
			/// </summary>
			public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
			{
				return -1;
			}

			/// <summary>
			/// All arguments are ignored, and the method returns -1 whether tabs were opened, the
			/// dialog was cancelled or an error was shown.
			/// </summary>
			public int Exec(ref Guid pguidCmdGroup,
							uint nCmdID,
							uint nCmdexecopt,
							IntPtr pvaIn,
							IntPtr pvaOut)
			{
                // Declared outside the try so finally can close it; it stays null when the dialog
                // is cancelled.
                System.IO.StreamReader objSR = null;

				try
				{
					//Create Needed Objects
                    System.Windows.Forms.OpenFileDialog OpenFileDialog = new System.Windows.Forms.OpenFileDialog();

					//Get Information
                    OpenFileDialog.Filter = "Tab Files (*.tab)|*.TAB";

					// The dialog starts in Personal\IETabs only when that folder exists, the same
					// folder SaveTabsObject and LoadTabsObject use.
					if(System.IO.Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + "IETabs"))
						OpenFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + "IETabs";

					System.Windows.Forms.DialogResult objResult =  OpenFileDialog.ShowDialog();
					if(objResult == System.Windows.Forms.DialogResult.OK)
                    {	
						objSR = new StreamReader(OpenFileDialog.FileName);
	
						String sTemp;
						// Navigate2 takes ref object arguments, so the flag and the null frame,
						// post data and headers are boxed into locals first.
						object objFlag = (int)SHDocVw.BrowserNavConstants.navOpenInNewTab;
						object objNull = null; 
						object URL = "about:blank";

                        //Check to make sure the root window is active and not something like the Search Panel
						foreach (SHDocVw.IWebBrowser2 ie in new SHDocVw.ShellWindows())
						{
							// If focus is on a window that no ShellWindows entry matches, the loop
							// ends without reading the file, and nothing opens or reports.
							if(ie.HWND == GetForegroundWindow().ToInt32())
							{
								// Every line becomes one tab, blank lines included; a three-line
								// file opens three tabs in file order.
								while((sTemp = objSR.ReadLine()) != null)
                                {
									URL = sTemp;
									ie.Navigate2(ref URL, ref objFlag, ref objNull, ref objNull, ref objNull);
								}
								//exit the loop when we found our active ie
                                break;
							}
						}
					}
				}
				catch(Exception eX)
				{
					// The full exception text, stack trace included, is shown to the user.
					System.Windows.Forms.MessageBox.Show(eX.ToString(), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
				finally
				{
					//Close the Streams etc
					if(objSR != null)
						objSR.Close();
				}

				return -1;
			}//Exec

		}// Class LoadTabsFromObject
	}//end namespace LoadTabsFrom
}
