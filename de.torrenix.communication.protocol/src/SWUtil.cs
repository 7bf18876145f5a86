/*
 * Static helpers for the protocol code: ASCII conversion between strings and byte arrays, hex
 * dumps, day boundaries, a registry scan for serial port names, and a user32 sequence that strips
 * Close from a form's system menu. No method keeps state between calls, and any exception in the
 * menu helper is swallowed.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO.Ports;
using Microsoft.Win32;

namespace de.torrenix.communication.protocol
{
	/// <summary>
	/// Statische Klasse mit Helferfunktionen
	/// </summary>
	public sealed class SWUtil
	{
		const int SC_CLOSE = 0xF060; 
		const int MF_BYCOMMAND = 0x00000000;
		const int MF_BYPOSITION = 0x00000400;

		const int MF_REMOVE = 0x00001000;

		[DllImport("user32.dll")]
		private static extern IntPtr GetSystemMenu(IntPtr hWnd, int bRevert);

		[DllImport("user32.dll")]
		private static extern int DeleteMenu(IntPtr hMenu, int uPosition, int uFlags); 

		[DllImport("user32.dll")]
		private static extern int RemoveMenu(IntPtr hMenu, int uPosition, int uFlags); 

		[DllImport("user32.dll")]
		private static extern int DrawMenuBar(IntPtr hMenu); 


		/// <summary>
		/// Versteckt den Schliessen-Button eines Forms
		/// </summary>
		/// <param name="form">Das Form</param>
		public static void DisableCloseMenu(Form form)
		{
			try
			{
				// GetSystemMenu with bRevert 0 gets the window's own system menu; RemoveMenu then
				// takes the SC_CLOSE entry out of it.
				IntPtr syMenu = GetSystemMenu(form.Handle, 0);
				RemoveMenu(syMenu, SC_CLOSE, MF_REMOVE); 
				DrawMenuBar(syMenu);
			}
			catch (Exception)
			{
			}
		}


		// Ersetzt System.Text.ASCIIEncoding.ASCII.GetBytes, da bei .Net CF nicht vorhanden
		public static byte[] StringToBytes(string s)
		{
			byte[] result = null;

			// A null input gives null, not an empty array; characters outside ASCII are replaced
			// by '?' in the ASCII encoding.
			if (s != null)
			{
				System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
				result = enc.GetBytes(s);
			}

			return result;
		}

		public static string BytesToString(byte[] Bytes)
		{
			if (Bytes != null && Bytes.Length > 0)
			{
				// End is inclusive, so Length-1 converts the whole array; null or empty input
				// returns null rather than an empty string.
				return BytesToString(Bytes, 0, Bytes.Length-1);
			}
			return null;
		}

		/// <summary>
		/// Ersetzt System.Text.ASCIIEncoding.ASCII.GetString, da bei .Net CF nicht vorhanden
		/// </summary>
		/// <param name="Bytes">Zu konvertierende Bytes</param>
		/// <param name="Start">Erstes zu uebertragendes Byte</param>
		/// <param name="End">Letztes zu uebertragendes Byte</param>
		/// <returns></returns>
		public static string BytesToString(byte[] Bytes, int Start, int End)
		{
			string result = null;

			if (Bytes != null)
			{
				System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
				// Start and End are both inclusive: Start 2, End 4 decodes 4-2+1 = 3 bytes.
				result = enc.GetString(Bytes, Start, End-Start+1);

			}
			return result;
		}

		
		public static string BytesToHexString(byte[] Bytes){
			string sRet ="";
			// Each byte becomes two uppercase hex digits with no separator, so {0x0A, 0xFF} gives
			// "0AFF"; an empty array gives "".
			foreach(byte b in Bytes){
				sRet += b.ToString("X2");
			}
			return sRet;
		}

		public static System.DateTime DayEnd(System.DateTime Date)
		{
			
			// Midnight of the next day minus one tick, so any time on a day returns that day at
			// 23:59:59.9999999.
			DateTime dt  = new System.DateTime(Date.Year, Date.Month, Date.Day,0,0,0);
			dt = dt.AddDays(1);
			DateTime result = dt.AddTicks(-1);
			return result;
		}

		public static System.DateTime DayStart(System.DateTime Date)
		{
			System.DateTime result = new System.DateTime(Date.Year, Date.Month, Date.Day,0,0,0);
			return result;
		}

		/// <summary>
		/// erzeugt eine Liste der verfuegbaren seriellen Ports
		/// </summary>
		/// <returns>Arraylist mit string => Comx</returns>
		public static System.Collections.ArrayList GetSerialPorts()
		{
			System.Collections.ArrayList collector = new System.Collections.ArrayList();

			// Each value under this key maps a device name to a port name such as COM1; a missing
			// key yields an empty list.
			RegistryKey keyPorts = Registry.LocalMachine.OpenSubKey("HARDWARE\\DEVICEMAP\\SERIALCOMM");
						
			if (keyPorts != null)
			{
				string[] serials = keyPorts.GetValueNames();
				foreach (string serial in serials)
				{
					collector.Add(keyPorts.GetValue(serial));
				}
			}
			return collector;
		}
	}
}
