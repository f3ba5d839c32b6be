// The stand-in browser program. `/regasm [/u] path` does regasm's part for an add-in assembly; given
// addresses instead, it creates the registered hosts and opens one browser window with those tabs.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using SpicIE;
using SHDocVw;

namespace Browser
{
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			if (args.Length > 0 && args[0] == "/regasm")
			{
				bool unregister = args[1] == "/u";
				Regasm(args[args.Length - 1], unregister ? typeof(ComUnregisterFunctionAttribute) : typeof(ComRegisterFunctionAttribute));
				return;
			}
			System.Windows.Forms.Application.Run(Open(args));
		}

		/// <summary>
		/// Calls each of the assembly's methods that carries the attribute with its type, as regasm does.
		/// </summary>
		static void Regasm(string path, Type attribute)
		{
			foreach (Type type in Assembly.LoadFrom(path).GetTypes())
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.IsDefined(attribute, false))
						method.Invoke(null, new object[] { type });
				}
			}
		}

		/// <summary>
		/// Creates each host registered under Browser Helper Objects and a window with the addresses as tabs.
		/// </summary>
		public static BrowserWindow Open(string[] addresses)
		{
			using (RegistryKey hosts = Registry.CurrentUser.CreateSubKey(Host.HOSTS_KEY))
			{
				foreach (string name in hosts.GetSubKeyNames())
				{
					using (RegistryKey key = hosts.OpenSubKey(name))
						Activator.CreateInstance(Assembly.LoadFrom((string)key.GetValue("Assembly")).GetType((string)key.GetValue("Class"), true));
				}
			}
			return new BrowserWindow(addresses);
		}
	}//end class Program
}
