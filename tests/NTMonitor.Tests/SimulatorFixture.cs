using System;
using System.Diagnostics;
using System.IO;

namespace NTMonitor.Tests
{
	/// <summary>
	/// Starts the device stand-in (NTSimulator.exe, built beside the tests) with a unique link path under /tmp
	/// and stops it again. Link is the port name to give SWComm / SWModem.
	/// </summary>
	public sealed class SimulatorFixture : IDisposable
	{
		public readonly string Link;
		private readonly Process m_Process;

		public SimulatorFixture(params string[] options)
		{
			Link = "/tmp/ntsim-" + Guid.NewGuid().ToString("N").Substring(0, 12);
			string dir = Path.GetDirectoryName(new Uri(typeof(SimulatorFixture).Assembly.CodeBase).LocalPath);
			string exe = Path.Combine(dir, "NTSimulator.exe");
			if (!File.Exists(exe))
				exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NTSimulator.exe");
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" --link " + Link + " " + string.Join(" ", options));
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			m_Process = Process.Start(psi);
			string line = m_Process.StandardOutput.ReadLine();
			if (line == null || !line.StartsWith("READY"))
			{
				Dispose();
				throw new InvalidOperationException("simulator did not start: " + line);
			}
		}

		public void Dispose()
		{
			try
			{
				if (!m_Process.HasExited)
					m_Process.Kill();
				m_Process.WaitForExit(2000);
			}
			catch (Exception)
			{
			}
			File.Delete(Link);
		}
	}
}
