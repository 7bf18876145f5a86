/*
 * Carries the moment a timer fired to TimerHandler subscribers; ToString prints only the long date
 * of When, dropping the time of day.
 */
using System;
using System.Windows.Forms;


namespace de.torrenix.communication.protocol
{
	/// <summary>
	/// Eventargument fuer den Event Timer
	/// </summary>
	public class SWTimerEventArgs : EventArgs
	{
		public System.DateTime When;

		public SWTimerEventArgs(System.DateTime dtWhen)
		{
			this.When = dtWhen;
		}

		public override string ToString()
		{
			return this.When.ToLongDateString();
		}
	}
}
