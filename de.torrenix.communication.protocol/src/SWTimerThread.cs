using System;
using System.Threading;

namespace de.torrenix.communication.protocol
{
	public delegate void TimerHandler(object sender, SWTimerEventArgs e);


	/// <summary>
	/// Summary description for SWTimer.
	/// </summary>
	public class SWTimerThread :IDisposable
	{
		/// <summary>
		/// This is never assigned here, so it keeps the default of TimeSpan.Zero, and a timer that
		/// is not configured fires right away.
		/// </summary>
		public static readonly TimeSpan DEFAULT_INTERVAL;

		/// <summary>
		/// Letzer auslöser
		/// </summary>
		private System.DateTime dtLastTrigger;

		/// <summary>
		/// Wird ausgelöst bei Timeout
		/// </summary>
		public event TimerHandler Timer;

		private TimeSpan tsInterval = DEFAULT_INTERVAL;

		/// <summary>
		/// Soll der Interval feuern
		/// </summary>
		private bool bFireInterval = false;
		
		private Thread threadTimer = null;

		/// <summary>
		/// Ist der Threat gestorben
		/// </summary>
		private bool bAborted = false;

		/// <summary>
		/// Timer anhalten
		/// </summary>
		private bool bStop = false;

		private bool bAutoRestart = false;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public SWTimerThread()
		{
		}
        
		/// <summary>
		/// Startet den Timer neu mit neuen Wert
		/// </summary>
		/// <param name="iTimeOut">Timerwert in msec, damit dauert es mindestens doppelt so lange bis ein Wert ausgegangen wird</param>
		public void StartTimer(int iTimeOut)
		{
			// iTimeOut is in milliseconds. A new interval takes effect only if the thread is not
			// already running.
			this.Interval = new TimeSpan(0,0,0,0,iTimeOut);
			StartTimer();
		}

		/// <summary>
		/// Startet den Timer neu mit neuen Wert
		/// </summary>
		/// <param name="tsTimeOut">Timerwert, damit dauert es mindestens doppelt so lange bis ein Wert ausgegangen wird</param>
		public void StartTimer(TimeSpan tsTimeOut)
		{
			// The value is rebuilt from whole components, so any ticks below one millisecond are
			// dropped.
			this.Interval = new TimeSpan(tsTimeOut.Days, tsTimeOut.Hours, tsTimeOut.Minutes, tsTimeOut.Seconds, tsTimeOut.Milliseconds);
			StartTimer();
		}

		/// <summary>
		/// wartet bis die Tasmeit von Innen beendet wird
		/// NICHT IN DER TIMER-THREAD AUFRUFEN!!!
		/// </summary>
		public void Join()
		{
			try
			{
				 if (threadTimer != null)
				 {
					 // This blocks until the thread ends. Called from the timer thread itself it
					 // would wait forever.
					 threadTimer.Join();
				 }
			}
			catch (Exception)
			{

			}
		}

		public void Join(TimeSpan ts)
		{
			try
			{
				if (threadTimer != null)
				{
					threadTimer.Join(ts);
				}
			}
			catch (Exception)
			{

			}
		}

		/// <summary>
		/// Startet den Thread neu mit neuen Wert in Msek, wenn er nicht schon laeuft
		/// IN DER TIMER-THREAD AUFRUFEN!!! (geht nur wennde das Interval nicht aendern
		/// willst
		/// </summary>
		public void StartTimer()
		{
			// This does nothing while a thread is running and not stopped. An existing thread is
			// stopped and joined before a new one is made.
			if (threadTimer == null || bAborted || bStop)
			{
				if (threadTimer != null && !bAborted)
				{
					StopTimer();
					Join();
				}

				Guid key = Guid.NewGuid();
                
				ThreadStart ts = new ThreadStart(runTimer);
				threadTimer = new Thread(ts);
				threadTimer.Name = this.GetType().Name + "_" + key.ToString();
				bAborted = false;
				// The flags are reset before Start so the new thread does not see the stop state
				// left by the old one.
				bFireInterval = true;
				bStop = false;
				threadTimer.Priority = ThreadPriority.Normal;
				threadTimer.Start();
			}
		}

		/// <summary>
		/// Stopt den Timer
		/// </summary>
		public void StopTimer()
		{
			if(bStop == false)
			{
				bStop = true;
				bFireInterval = false;
				// Stamping the time here also restarts the measured interval.
				dtLastTrigger = DateTime.Now;
			}
		}

		/// <summary>
		/// Stoesst den Interval funktionen an.
		/// </summary>
		public void Trigger()
		{
			// Only pushes the next firing back. It does not start a timer that has stopped.
			dtLastTrigger = DateTime.Now;
		}

		/// <summary>
		/// Fuehrt die Threadbefehle aus
		/// </summary>
		private void doInterval(System.DateTime dtWhen)
		{
			if(Timer != null)
			{
				SWTimerEventArgs e = new SWTimerEventArgs(dtWhen);
				Timer(this,e);
			}
		}

		/// <summary>
		/// kreiert den Thread
		/// </summary>
		private void runTimer()
		{
			int iMSElapsed = 0;
			int iMSWait = 0;
			try
			{	
				this.dtLastTrigger = System.DateTime.Now;

				do
				{		
					System.DateTime dtNow = System.DateTime.Now;
					// The interval is read on every pass, so a change to Interval applies while
					// running.
					iMSWait = System.Convert.ToInt32(this.tsInterval.TotalMilliseconds);

					System.TimeSpan tsElapsed = dtNow - this.dtLastTrigger;
					iMSElapsed = System.Convert.ToInt32(tsElapsed.TotalMilliseconds);
					// This is a busy loop with no sleep, so it uses CPU until it is stopped.
					if(iMSElapsed >= iMSWait && this.bFireInterval && !this.bStop)
					{
						try
						{
							if(!bStop)
							{
								doInterval(dtNow);
							}
							else
							{
								break;
							}
						}
						catch (Exception)
						{
						}
						// Without AutoRestart the timer fires once and then the thread ends.
						if(this.AutoRestart)
						{
							this.Trigger();
						}
						else
						{
							if(!this.bStop)
							{
								this.StopTimer();
							}
						}
					}
					Thread.Sleep(1);
				}
				while(bStop == false);
			}
			catch (ThreadAbortException)
			{
   
			}
			finally
			{
				// The flags are set on every exit path, so a later StartTimer makes a fresh
				// thread.
				bAborted = true;
				bStop = true;
				try
				{
					this.StopTimer();
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Killt den Thread.
		/// </summary>
		public void Dispose()
		{
			if (threadTimer != null )
			{
				if ( threadTimer.IsAlive)
				{
					try
					{
						try
						{
						
							// Thread.Abort is used, and any failure from it is ignored before the
							// join.
							threadTimer.Abort();
						}
						catch (Exception)
						{
			
						}

						threadTimer.Join();
					}
					catch (Exception)
					{
						
					}
				}
			}
			threadTimer = null;
		}

		/// <summary>
		/// Holt / Setzt den Interval.
		/// </summary>
		public TimeSpan Interval
		{
			get { return this.tsInterval; }

			set { this.tsInterval = value; }
		}

		/// <summary>
		/// Soll sich der Timer wenn dieser feuert automatisch restarten lassen
		/// </summary>
		public bool AutoRestart
		{
			get { return this.bAutoRestart; }
			set { this.bAutoRestart = value; }
		}

		/// <summary>
		/// Priorität des Threads der die Befehle abarbeitet
		/// Kann er, er ist ohnehin immer gestorben, aktiviert zu diesen
		/// Zeitpunkt aber eine ThreadPriotity setzen
		/// </summary>
		public System.Threading.ThreadPriority Priority
		{
			get
			{
				if (threadTimer != null)
				{
					return threadTimer.Priority; 
				}
				return System.Threading.ThreadPriority.Normal;
			}
			set
			{

				try
				{
					if (threadTimer != null)
					{
						threadTimer.Priority = value;
					}
				}
				catch (Exception)
				{

				}
			}
		}
	}
}
