// Stand-in for IEAccessibleTabs: reads the tab addresses of a stand-in browser window.
using System;
using SHDocVw;

namespace IEAccessibleTabs
{
	public class IEAccessible
	{
		/// <summary>
		/// The addresses of the tabs of the browser window whose HWND this is, in tab order.
		/// </summary>
		public string[] GetTabURLs(IntPtr hwnd)
		{
			foreach (BrowserWindow window in new ShellWindows())
			{
				if (window.HWND == hwnd.ToInt32())
					return window.TabURLs();
			}
			return new string[0];
		}
	}//end class IEAccessible
}
