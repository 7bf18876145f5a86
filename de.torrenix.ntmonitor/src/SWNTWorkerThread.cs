using System;
using System.Collections;
using System.Data.OleDb;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;

using de.torrenix;
using de.torrenix.communication.protocol;
using de.torrenix.communication.protocol.nt;

using de.torrenix.ntmonitor.database;
 




namespace de.torrenix.ntmonitor
{
	/// <summary>
	/// Summary description for WorkerThread.
	/// </summary>
	public class SWNTWorkerThread : IDisposable
	{
		#region delegates

		public delegate void JobDoneHandler(Object sender, SWNTWorkerThread.SWNTJobDoneEventArgs e);

		public delegate void SingleResultDoneHandler(Object sender, SWNTWorkerThread.SWNTSingleResultDoneEventArgs e);
		
		public delegate void CommandSentHandler(Object sender, SWNTWorkerThread.SWNTCommandSentEventArgs e);

		public delegate void AbortingAllJobsHandler(Object sender, SWNTWorkerThread.SWNTAbortingAllEventArgs e);

		public delegate void ExceptionHandler(Object sender, SWNTWorkerThread.SWNTExceptionEventArgs e);
	
		#endregion delegates

		#region Implementation
	
		#region event data declarations

		[method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public event ExceptionHandler ExceptionDetected;

		[method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public event JobDoneHandler JobDone;

		[method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public event SingleResultDoneHandler SingleResultDone;

		[method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public event CommandSentHandler CommandSent;

		[method: System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public event AbortingAllJobsHandler AbortingAllJobs;

		#endregion event data declarations

		#region declarations
		
		/// <summary>
		/// The job queue
		/// </summary>
		private Queue	m_Queue = null;

		/// <summary>
		/// The worker thread
		/// </summary>
		private Thread	m_Worker = null;

		/// <summary>
		/// Flag for actual job
		/// </summary>
		private bool m_AbortJob = false;

		/// <summary>
		/// Flag for stopping all jobs
		/// </summary>
		private bool m_AbortAllJobs = false;
	
		/// <summary>
		/// Flag for stopping the thread
		/// </summary>
		private bool m_Stop = false;

		/// <summary>
		/// Holds the Communication 
		/// </summary>
		private SWComm m_Comm	= null;

		/// <summary>
		/// Holds a reference to the inverter system
		/// </summary>
		private SWNTInverterSystem	m_System = null;

		/// <summary>
		/// Holds the actual runnig job
		/// </summary>
		private SWNTJob		m_currentJob = null;

		/// <summary>
		/// Access object to the database
		/// </summary>
		private SWNTDBAccess m_AccessDB	= null;

		/// <summary>
		/// s.o.
		/// </summary>
		private SWNT_ERROR	m_Error = SWNT_ERROR.ERROR_NONE;

		/// <summary>
		/// Flag gesetzt wenn Job in Queue vorhanden
		/// </summary>
		private ManualResetEvent m_JobsAvailableFlag = new ManualResetEvent(true);

		/// <summary>
		/// Flag gesetzt wenn kein Fehler vorliegt
		/// </summary>
		private ManualResetEvent m_NoErrorFlag = new ManualResetEvent(true);

		/// <summary>
		/// Flag gesetzt wenn kein Job läuft
		/// </summary>
		private ManualResetEvent m_InJobFlag = new ManualResetEvent(true);

		/// <summary>
		/// flag für aborting all jobs
		/// </summary>
		private ManualResetEvent m_AllJobsAborted = new ManualResetEvent(true);

		private Object m_LockTimeout = new Object();

		/// <summary>
		/// lock object for working thread
		/// </summary>
		private Object m_LockWorker = new Object();

		/// <summary>
		/// the repeat count for commands
		/// </summary>
		private int m_RepeatCount = 0;

		/// <summary>
		/// number of jobs aborted prematurely
		/// </summary>
		private int	m_AbortCounter = 0;
		#endregion declarations

		#region ctors

		

		/// <param name="sys"></param>
		public SWNTWorkerThread(SWNTInverterSystem	sys)
		{
			// The worker is bound to the system's serial connector; doJob rejects any job whose
			// inverter uses a different connector.
			m_System = sys;
			m_Comm = m_System.SerialConnector;
			// Both handlers run on the communication thread, so they only set flags and the error
			// state that the worker loop polls.
			m_Comm.CommException+=new CommExceptionHandler(this.OnCommException);
			m_Comm.Timeout+=new RxTimeoutHandler(OnTimeOut);
			m_Queue = new Queue();
			
			m_AccessDB = SWNTDBAccess.GetInstance();
			// Repeat count is read once here; later changes to the settings reach only a newly
			// created worker.
			m_RepeatCount = SWNTMonitor.GetInstance().MonitorSettings.CommandRepeat;
			
			SWNTHRData.GetInstance().UILanguage = SWNTMonitor.GetInstance().MonitorSettings.UILanguage;
		}

		/// <summary>
		/// A receive exception sets the error and releases m_InJobFlag so AbortAllJobs does not
		/// wait its full second for a job that can no longer finish.
		/// </summary>
		private void OnCommException(Object sender, SWCommExceptionEventArgs e)
		{
			try
			{
				setError(SWNT_ERROR.ERROR_RX_EXCEPTION);
				m_InJobFlag.Set();
				if(ExceptionDetected != null)
				{
					try
					{
						SWNTExceptionEventArgs newEvent = new SWNTExceptionEventArgs(e.Reason, e.Origin, SWNT_ERROR.ERROR_RX_EXCEPTION);
						ExceptionDetected(this, newEvent);
					}
					catch(Exception x)
					{
						Trace.WriteLine(x.Message);
					}
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}
		#endregion ctors


		/// <summary>
		/// enqueue a job
		/// </summary>
		/// <param name="job"></param>
		public void Enqueue(SWNTJob job)
		{
			lock(m_Queue)
			{
				m_Queue.Enqueue(job);
				// a job is enqueue so set the event
				checkJobsAvailable();
			}
		}

		/// <summary>
		/// dequeue a job
		/// </summary>
		/// <returns></returns>
		private SWNTJob Dequeue()
		{
			SWNTJob job = null;
			lock(m_Queue)
			{ 
				if(m_Queue.Count > 0)
				{
					job = m_Queue.Dequeue() as SWNTJob;
				}
			}
			// Called outside the queue lock; checkJobsAvailable takes the lock itself.
			checkJobsAvailable();
			return job;
		}

		/// <summary>
		/// checks the job queue for jobs available 
		/// </summary>
		private void checkJobsAvailable()
		{
			if(m_Queue != null)
			{
				lock(m_Queue)
				{ 
					// While an abort-all is in progress m_AllJobsAborted is reset, so the
					// available flag stays reset even if jobs remain and the worker will not pick
					// one up.
					if(m_AllJobsAborted.WaitOne(0,false))
					{
						if(m_Queue.Count > 0)
						{
							m_JobsAvailableFlag.Set();
						}
						else
						{
							m_JobsAvailableFlag.Reset();
						}
					}
					else
					{
						m_JobsAvailableFlag.Reset();
					}
				}
			}
			else
			{
				m_JobsAvailableFlag.Reset();
			}
		}

		/// <summary>
		/// normal exit of working thread
		/// uses a time out of 1000 millisecs to give the thread time to wake and come to end
		/// </summary>
		public void Stop()
		{
			try
			{
				lock(m_LockWorker)
				{
					if(m_Worker != null)
					{
						// Aborting first empties the queue and stops the current job, so the Join
						// below usually finishes within the 1000 ms.
						AbortAllJobs();
						m_Stop = true;
						m_Worker.Join(1000);
						m_Worker = null;
					}
				}
			}
			//this is for the case when the worker thread is aborted by windows because of system shutdown
			catch(Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// start the job queue worker method
		/// </summary>
		public void Start()
		{
			lock(m_LockWorker)
			{
				// A worker is created only when none exists or a stop was requested; calling Start
				// twice on a running worker does nothing.
				if(m_Stop || m_Worker == null)
				{
					ThreadStart starter = new ThreadStart(runJob);
					m_Worker = new Thread(starter);
					m_Worker.Name = "WorkerThread using Port: " + m_Comm.Port;
					m_Worker.Priority = SWNTMonitor.GetInstance().MonitorSettings.WorkerPriority;
					m_AbortCounter = 0;
					m_Stop = false;
					m_AbortJob = false;
					m_AbortAllJobs = false;
					// Marks "no job running" so AbortAllJobs called before the first job does not
					// block.
					m_InJobFlag.Set();
					m_Worker.Start();
				}
			}
		}

		/// <summary>
		/// interrupts the worker thread if it is waiting or sleeping
		/// </summary>
		private void WakeUp()
		{
			lock(m_LockWorker)
			{
				if(m_Worker != null)
				{
					try
					{
						// Re-entering the same lock on the same thread is allowed and has no
						// further effect.
						lock(m_LockWorker)
						{
							// Interrupt is only issued while the thread is blocked; otherwise it
							// would be raised at the next wait and cut short a later sleep.
							if(m_Worker.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
							{
								m_Worker.Interrupt();
							}
						}
					}
					catch(Exception ex)
					{
						Trace.WriteLine(ex.Message);
					}
				}
			}
		}
		
		/// <summary>
		/// abort current job
		/// </summary>
		public void AbortCurrentJob()
		{
			// The flag is polled between commands and repeats in doJob; WakeUp ends a Sleep or
			// wait early so the check happens sooner.
			m_AbortJob = true;
			this.WakeUp();
		}

		/// <summary>
		/// aborts all jobs of worker
		/// </summary>
		public void AbortAllJobs()
		{
			try
			{
				// set abort flags
				m_AbortAllJobs = true;
				// Both flags are set before waiting so the running job stops at its next check and
				// fires no JobDone; a job that outlasts the wait reports ERROR_JOB_ABORTED.
				m_AbortJob = true;
				// wait until job aborted
				m_InJobFlag.WaitOne(1000,false);
				// suspend thread
				lock(m_Queue)
				{
					if(m_Worker != null)
					{
						if(m_Worker.IsAlive)
						{
							// The worker is held still while the queue is cleared so it cannot dequeue
							// a job halfway through; Resume in finally runs even if clearing throws.
							m_Worker.Suspend();
						}
					}
					// abort all other jobs
					doAbortAllJobs();
				}
			}
			catch(Exception){}
			finally
			{
				// resume thread
				try
				{
					if(m_Worker != null)
					{
						if(m_Worker.ThreadState != System.Threading.ThreadState.Unstarted)
						{
							m_Worker.Resume();
						}
					}
				}
				catch(Exception){}
			}	
		}

		/// <summary>
		/// aborts all jobs of worker
		/// </summary>
		private void doAbortAllJobs()
		{
			try
			{
				lock(m_Queue)
				{
					if(m_Queue.Count > 0)
					{
						// only issue event for the thread aborting all jobs
						if(m_AllJobsAborted.WaitOne(0,false))
						{
							// issue event
							if(AbortingAllJobs != null)
							{
								try
								{
									SWNTAbortingAllEventArgs newEvent = new SWNTAbortingAllEventArgs(m_System);
									AbortingAllJobs(this,newEvent);
								}
								catch(Exception ex1)
								{
									Trace.WriteLine(ex1.Message);
								}
							}
							// abort all prior to current job
							m_AllJobsAborted.Reset();
							AbortCurrentJob();
							disposeJobs();
							m_AllJobsAborted.Set();
						}
						else
						{
							Trace.WriteLine("AbortAllJobs bereits in Arbeit");
						}
					}
					// Flags are cleared even for an empty queue so the next dequeued job is not
					// treated as aborted. A job still running after the wait keeps m_AbortJob and
					// stops at its next check; the next dequeue clears it.
					m_AbortAllJobs = false;
					if(m_InJobFlag.WaitOne(0,false))
					{
						m_AbortJob = false;
					}
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}

		}

		/// <summary>
		/// s.o.
		/// </summary>
		/// <returns></returns>
		public bool WaitAllJobsAborted()
		{
			bool bRc = false;
			try
			{
				// Blocks without a timeout; returns true once no abort-all is in progress.
				bRc = m_AllJobsAborted.WaitOne();
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
			return bRc;
		}

		/// <summary>
		/// s.o.
		/// </summary>
		/// <param name="iTimeout"></param>
		/// <returns></returns>
		public bool WaitAllJobsAborted(int iTimeout)
		{
			bool bRc = false;
			try
			{
				bRc = m_AllJobsAborted.WaitOne(iTimeout,false);
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
			return bRc;
		}

		/// <summary>
		/// issues an JobDone event
		/// </summary>
		/// <param name="job"></param>
		/// <param name="hrResult"></param>
		private void fireJobDone(SWNTJob job, SWNTHRResultData hrResult)
		{
			// During abort-all no JobDone is raised, so subscribers see AbortingAllJobs instead of
			// per-job results.
			if(!m_AbortAllJobs)
			{
				if(JobDone != null)
				{
					SWNTJobDoneEventArgs newEvent = new SWNTJobDoneEventArgs(job, hrResult, Error);
					newEvent.AbortCounter = m_AbortCounter;
					JobDone(this, newEvent);
				}
			}
		}

		/// <summary>
		/// issues an SingleResultDone event
		/// </summary>
		/// <param name="job"></param>
		/// <param name="result"></param>
		private void fireSingleResultDone(SWNTJob job, SWNTHRBaseResult result, int countRecordsAdded)
		{
			if(SingleResultDone != null)
			{
				SWNTSingleResultDoneEventArgs newEvent = new SWNTSingleResultDoneEventArgs(job, result, countRecordsAdded);
				SingleResultDone(this, newEvent);
			}
		}

		/// <summary>
		/// issues an command sent event
		/// </summary>
		/// <param name="job"></param>
		/// <param name="command"></param>
		private void fireCommandSent(SWNTJob job, SWNTCommand command)
		{
			if(CommandSent != null)
			{
				SWNTCommandSentEventArgs newEvent = new SWNTCommandSentEventArgs(job, command);
				CommandSent(this, newEvent);
			}
		}
		
		/// <summary>
		/// does the actual job
		/// </summary>
		/// <param name="job"></param>
		private void doJob(SWNTJob job)
		{
			SWNTCommand		command	 = null;
			SWNTHRResultData hrResult = null;

			// the job must use the port of this worker
			if(job.Inverter != null && !job.Inverter.SerialConnector.Equals(m_Comm))
			{
				throw new SWNTException(SWNT_ERROR.ERROR_INTERNAL, "communication interface mismatch");
			}

			if(m_Comm.Online)
			{
				// drin lassen wegen Problem mit Modem der uns mal rausschmeißt
				if(m_Comm is SWModem)
				{
					SWModem comm = m_Comm as SWModem;
					// A modem can drop the line while still reported online; a missing carrier
					// (rlsd) ends the job with an exception out of runJob.
					if(!comm.GetModemStatus().rlsd)
					{
						throw new SWNTException(SWNT_ERROR.ERROR_MODEM_NOT_CONNECTED, comm.Port);
					}
				}

				// A job without commands serves as a pause: it sleeps WaitBetweenCommands and is
				// then decoded and reported like any job.
				if(job.JobCommands.Count == 0)
				{
					// empty job -  just wait for the time set in job
					if(job.WaitBetweenCommands > 0)
					{
						Thread.Sleep(job.WaitBetweenCommands);
					}
				}
				else
				{
					bool bLastFetched = false;
					for(int i=0; i<job.JobCommands.Count; i++)
					{
						if(!m_AbortJob && !m_AbortAllJobs)
						{
							job.currentCommandIdx = i;
							command = job.JobCommands[i] as SWNTCommand;
							if(command != null)		
							{
								// Every command gets the worker's repeat count, overriding any
								// value set when the job was built.
								command.RepeatCount = m_RepeatCount;

								bool bFailed = false;
								bool bEndOfList = false;
								bool bRepeat;
								do
								{
									bRepeat = false;
									if(m_AbortJob || m_AbortAllJobs)
									{
										// go on with decoding
										break;
									}
									bool bSendDone = true;
									// A previous send may still be in progress; wait for it before
									// sending so replies are not mixed up.
									if(!m_Comm.IsReadyForSend())
									{
										bSendDone = m_Comm.WaitOnEndSend();
									}
									bool bCommError = m_Comm.IsError;
									// Any abort, unfinished send, port error or failed Send marks
									// the command as failed and leaves the repeat loop without
									// decoding a reply.
									if(m_AbortJob || m_AbortAllJobs || !bSendDone || bCommError || !m_Comm.Online || !m_Comm.Send(command, job.Timeout))
									{
										bFailed = true;
										break;
									}

									bSendDone = m_Comm.WaitOnEndSend();
									// now the reply from inverter arrived
									lock(m_LockTimeout)
									{
										// also checking timeout...
										SWCommand.STATUS status;
										lock(command)
										{
											status = command.GetStatus();
										}
										// The reply is evaluated when the send completed or the
										// command timed out; otherwise it is treated as a timeout
										// below.
										if(bSendDone || (status == SWCommand.STATUS.TIMEOUT))
										{
											// A timeout is repeated only while SendCount is below
											// RepeatCount and no other error than a timeout is
											// pending. Example: RepeatCount 3 allows the send
											// counts 1 and 2 to be repeated, ending after the
											// third.
											if((status == SWCommand.STATUS.TIMEOUT)
												&& (command.SendCount < command.RepeatCount)
												&& ((Error == SWNT_ERROR.ERROR_NONE) || (Error == SWNT_ERROR.ERROR_TIMEOUT)))
											{
												// OnTimeOut set ERROR_TIMEOUT; clearing it here
												// keeps the repeat from counting as a job failure.
												setError(SWNT_ERROR.ERROR_NONE);
												lock(command)
												{
													command.ResetReply();
													command.SetStatus(SWCommand.STATUS.UNKNOWN);
												}
												Thread.Sleep(SWNTMonitor.GetInstance().MonitorSettings.RepeatPause);
												if(m_Comm.IsError)
												{
													m_Comm.ClearError();	// clear since we want to repeat after timeout
												}
												bRepeat = true;
											}
											else if(status != SWCommand.STATUS.COMPLETE)
											{
												bool bTolerated = false;
												switch(command.Command)
												{
													// For these commands failures are tolerated up to
													// COMMAND_FAILED_LIMIT in a row and the loop moves
													// on to the next command.
													case SWCommand.COMMANDS.GET_MINS_B1:
													case SWCommand.COMMANDS.GET_MINS_B2:
													case SWCommand.COMMANDS.GET_MINS_10K_L1_B1:
													case SWCommand.COMMANDS.GET_MINS_10K_L1_B2:
													case SWCommand.COMMANDS.GET_MINS_10K_L2_B1:
													case SWCommand.COMMANDS.GET_MINS_10K_L2_B2:
													case SWCommand.COMMANDS.GET_MINS_10K_L3_B1:
													case SWCommand.COMMANDS.GET_MINS_10K_L3_B2:
														// a few failures are tolerated
														bTolerated = job.NextCommandFailed();
														break;
													default:
														bTolerated = false;
														break;
												}
												if(!bTolerated)
												{
													setError(CommandStatusError(status));
													bEndOfList = true;
												}
												else
												{
													setError(SWNT_ERROR.ERROR_NONE);
													m_Comm.ClearError();
												}
											}
											else
											{
												switch(command.Command)
												{
													case SWCommand.COMMANDS.GET_MINS_B1:
													case SWCommand.COMMANDS.GET_MINS_B2:
													case SWCommand.COMMANDS.GET_MINS_10K_L1_B1:
													case SWCommand.COMMANDS.GET_MINS_10K_L1_B2:
													case SWCommand.COMMANDS.GET_MINS_10K_L2_B1:
													case SWCommand.COMMANDS.GET_MINS_10K_L2_B2:
													case SWCommand.COMMANDS.GET_MINS_10K_L3_B1:
													case SWCommand.COMMANDS.GET_MINS_10K_L3_B2:
														// stop when the last fetched record is reached
														if(job.JobInverter.LastFifteenMinFetched != DateTime.MinValue && command.GetReply()[0] == (byte)job.JobInverter.LastFifteenMinFetched.Day
															&& command.GetReply()[1] == (byte)job.JobInverter.LastFifteenMinFetched.Hour
															&& command.GetReply()[2] == (byte)job.JobInverter.LastFifteenMinFetched.Minute)
														{
															bLastFetched = true;
														}
														// A good reply resets the consecutive failure count,
														// so the limit only applies to failures in a row.
														job.ResetCommandErrorCounter();
														break;
												}
												fireCommandSent(job, command);
											}
										}
										else
										{
											setError(SWNT_ERROR.ERROR_TIMEOUT);
											bEndOfList = true;
										}
									}
								}
								while(bRepeat);

								if(bEndOfList)
								{
									break;
								}
								if(bFailed)
								{
									setError(SWNT_ERROR.ERROR_COMMAND_EXECUTION_FAILED);
									break;
								}
							}

							// Online-value jobs are decoded and stored per command; other jobs are
							// decoded once as a whole list after the loop.
							if(!HasError && (job is SWNTOLVJob))
							{
								// decode
								SWNTHRData hrData = SWNTHRData.GetInstance();
								hrResult = hrData.DecodeNTResult(command, job.Inverter);
								// update immediately
								resultToDB(job,hrResult);
							}
							// Wait between commands
							if(job.WaitBetweenCommands > 0 && i < job.JobCommands.Count - 1)
							{
								Thread.Sleep(job.WaitBetweenCommands);
							}
						}
						else
						{
							// aborting all jobs (e.g. on serial port error)
							setError(SWNT_ERROR.ERROR_JOB_ABORTED);
							// Counts aborted jobs; the count is passed on in JobDone and reset
							// only by Start or ClearError.
							m_AbortCounter++;
							break;
						}
						// Any error or reaching the last fetched record stops the remaining
						// commands of the job.
						if(HasError || bLastFetched)
						{
							break;
						}
					}
				}

				if( (!HasError) && (!(job is SWNTOLVJob)))
				{
					// decode the list
					SWNTHRData hrData= SWNTHRData.GetInstance();
					hrResult = hrData.DecodeNTCommandListResult(job.JobCommands, job.Inverter);
					// update immediately
					resultToDB(job,hrResult);
				}
				fireJobDone(job, hrResult);
				return;
			}
			// error
			setError(SWNT_ERROR.ERROR_PORT_NOT_OPEN);
			fireJobDone(job, hrResult);
		}

		/// <summary>
		/// decodes power data from a inverter online command reply and inserts it in the database
		/// </summary>
		private int doDayValsToDB(SWNTJob job, SWNTHRDayVal dayVal)
		{
			string strSQL = "";
			int iRecordsAffected = 0;

			// Day and month values are upserts: an existing row for inverter and date is
			// overwritten with the new power.
			strSQL = "SELECT * FROM tbwDayVal WHERE idInverter = ? AND dtmDate = ?";
			OleDbCommand Cmd = m_AccessDB.GetSelectCommand(strSQL);
	
			Cmd.Parameters.Add("@p1", OleDbType.Integer, 0, "idInverter");
			Cmd.Parameters.Add("@p2", OleDbType.Date, 0, "dtmDate");
			Cmd.Parameters[0].Value = job.Inverter.InverterID;
			Cmd.Parameters[1].Value = dayVal.Date;

			DataSet set = m_AccessDB.CMDQuery(Cmd);
			int count = Convert.ToInt32(set.Tables[0].Rows.Count);
			if(count == 0)
			{		
				// update for inverter missing
				strSQL = "SELECT * FROM tbwDayVal WHERE 0=1";
				OleDbCommand insertCmd = m_AccessDB.GetInsertCommand(strSQL);
				foreach(OleDbParameter Param in insertCmd.Parameters)
				{
					if(Param.SourceColumn == "idInverter")
					{
						Param.Value = job.Inverter.InverterID;	
					}
					if(Param.SourceColumn == "dblPower")
					{
						Param.Value = dayVal.Power;	
					}
					if(Param.SourceColumn == "dtmDate")
					{
						Param.Value = dayVal.Date;	
					}
				}
				iRecordsAffected = m_AccessDB.Execute(insertCmd);
				// Exactly one row must be written; anything else throws and resultToDB turns it
				// into ERROR_WRITE_DB.
				if(iRecordsAffected != 1)
				{
					throw new SWNTException(SWNT_ERROR.ERROR_WRITE_DB, strSQL);
				}
			}
			else
			{
				// overwrite existing values
				strSQL = "UPDATE tbwDayVal SET dblPower = ? WHERE idDayVal = ?";

				OleDbCommand Cmd2 = new OleDbCommand(strSQL, m_AccessDB.Connection);
				Cmd2.Parameters.Add("@p1", OleDbType.Double, 0, "dblPower");
				Cmd2.Parameters.Add("@p2", OleDbType.Integer, 0, "idDayVal");
				Cmd2.Parameters[0].Value = dayVal.Power;
				Cmd2.Parameters[1].Value = set.Tables[0].Rows[0]["idDayVal"];
				iRecordsAffected = m_AccessDB.Execute(Cmd2);
				if(iRecordsAffected != 1)
				{
					throw new SWNTException(SWNT_ERROR.ERROR_WRITE_DB, strSQL);
				}
			}
			fireSingleResultDone(job, dayVal, iRecordsAffected);
			return iRecordsAffected;
		}

		/// <summary>
		/// decodes min values data from inverter protocol results and stores it in database
		/// </summary>
		private int doMinutesValsToDB(SWNTJob job, SWNTHRMinuteVal minVal)
		{
			string strSQL = "";
			int iRecordsAffected = 0;

			// Fifteen-minute and status rows are insert-only; an existing row for the same key is
			// kept and 0 is reported as added.
			strSQL = "SELECT COUNT(*) FROM tbwFifteenMin WHERE idInverter = ? AND dtmDate = ?";
			OleDbCommand Cmd = m_AccessDB.GetSelectCommand(strSQL);
	
			Cmd.Parameters.Add("@p1", OleDbType.Integer, 0, "idInverter");
			Cmd.Parameters.Add("@p2", OleDbType.Date, 0, "dtmDate");
			Cmd.Parameters[0].Value = job.Inverter.InverterID;
			Cmd.Parameters[1].Value = minVal.Date;
			
			Int32 count = Convert.ToInt32(m_AccessDB.ExecuteScalar(Cmd));
			if(count == 0)
			{		
				strSQL = "SELECT * FROM tbwFifteenMin WHERE 0=1";
				OleDbCommand insertCmd = m_AccessDB.GetInsertCommand(strSQL);
				object T;
				object S;
				object UDC;
				object UAC;
				object IDC;
				object IAC;
					// NaN marks a value the inverter did not supply; it is stored as NULL rather
					// than as a number.
					if(double.IsNaN(minVal.Temp))
					{
						T = System.DBNull.Value;
					}
					else
					{
						T = minVal.Temp;
					}
					if(double.IsNaN(minVal.Solar))
					{
						S = System.DBNull.Value;
					}
					else
					{
						S = minVal.Solar;
					}
					if(double.IsNaN(minVal.UDC))
					{
						UDC = System.DBNull.Value;
					}
					else
					{
						UDC = minVal.UDC;
					}
					if(double.IsNaN(minVal.UAC))
					{
						UAC = System.DBNull.Value;
					}
					else
					{
						UAC = minVal.UAC;
					}
					if(double.IsNaN(minVal.IDC))
					{
						IDC = System.DBNull.Value;
					}
					else
					{
						IDC = minVal.IDC;
					}
					if(double.IsNaN(minVal.IAC))
					{
						IAC = System.DBNull.Value;
					}
					else
					{
						IAC = minVal.IAC;
					}
				foreach(OleDbParameter Param in insertCmd.Parameters)
				{
					if(Param.SourceColumn == "idInverter")
					{
						Param.Value = job.Inverter.InverterID;	
					}
					if(Param.SourceColumn == "dtmDate")
					{
						Param.Value = minVal.Date;	
					}
					if(Param.SourceColumn == "dblUDC")
					{
						Param.Value = UDC;	
					}
					if(Param.SourceColumn == "dblIDC")
					{
						Param.Value = IDC;	
					}
					if(Param.SourceColumn == "dblUAC")
					{
						Param.Value = UAC;	
					}
					if(Param.SourceColumn == "dblIAC")
					{
						Param.Value = IAC;	
					}
					if(Param.SourceColumn == "dblTEMP")
					{
						Param.Value = T;	
					}
					if(Param.SourceColumn == "dblSOLAR")
					{
						Param.Value = S;	
					}
					if(Param.SourceColumn == "dblPower")
					{
						Param.Value = minVal.Power;	
					}
				}
				iRecordsAffected = m_AccessDB.Execute(insertCmd);
				if(iRecordsAffected != 1)
				{
					throw new SWNTException(SWNT_ERROR.ERROR_WRITE_DB, strSQL);
				}
			}
			else
			{
				Trace.WriteLine("Not added: " + strSQL);
			}
			fireSingleResultDone(job, minVal, iRecordsAffected);
			return iRecordsAffected;
		}
			
		/// <summary>
		/// decodes month values data from inverter protocol results and stores it in database
		/// </summary>
		private int doMonthValsToDB(SWNTJob job, SWNTHRMonthVal monthVal)
		{
			string strSQL = "";
			int iRecordsAffected = 0;

			strSQL = "SELECT * FROM tbwMonthVal WHERE idInverter = ? AND dtmDate = ?";
			OleDbCommand Cmd = m_AccessDB.GetSelectCommand(strSQL);
	
			Cmd.Parameters.Add("@p1", OleDbType.Integer, 0, "idInverter");
			Cmd.Parameters.Add("@p2", OleDbType.Date, 0, "dtmDate");
			Cmd.Parameters[0].Value = job.Inverter.InverterID;
			Cmd.Parameters[1].Value = monthVal.Date;

			DataSet set = m_AccessDB.CMDQuery(Cmd);
			int count = Convert.ToInt32(set.Tables[0].Rows.Count);
			if(count == 0)
			{		
				// update for inverter missing
				strSQL = "SELECT * FROM tbwMonthVal WHERE 0=1";
				OleDbCommand insertCmd = m_AccessDB.GetInsertCommand(strSQL);
				foreach(OleDbParameter Param in insertCmd.Parameters)
				{
					if(Param.SourceColumn == "idInverter")
					{
						Param.Value = job.Inverter.InverterID;	
					}
					if(Param.SourceColumn == "dtmDate")
					{
						Param.Value = monthVal.Date;	
					}
					if(Param.SourceColumn == "dblPower")
					{
						Param.Value = monthVal.Power;	
					}
				}
				iRecordsAffected = m_AccessDB.Execute(insertCmd);
				if(iRecordsAffected != 1)
				{
					throw new SWNTException(SWNT_ERROR.ERROR_WRITE_DB, strSQL);
				}
			}
			else
			{
				// overwrite existing values
				strSQL = "UPDATE tbwMonthVal SET dblPower = ? WHERE idMonthVal = ?";

				OleDbCommand Cmd2 = new OleDbCommand(strSQL, m_AccessDB.Connection);
				Cmd2.Parameters.Add("@p1", OleDbType.Double, 0, "dblPower");
				Cmd2.Parameters.Add("@p2", OleDbType.Integer, 0, "idMonthVal");
				Cmd2.Parameters[0].Value = monthVal.Power;
				Cmd2.Parameters[1].Value = set.Tables[0].Rows[0]["idMonthVal"];
				iRecordsAffected = m_AccessDB.Execute(Cmd2);
				if(iRecordsAffected != 1)
				{
					throw new SWNTException(SWNT_ERROR.ERROR_WRITE_DB, strSQL);
				}
			}
			fireSingleResultDone(job, monthVal, iRecordsAffected);
			return iRecordsAffected;
		}
		
		/// <summary>
		/// decodes staus values from inverter protocol results and stores it in database
		/// only data points not already existing in DB are inserted
		/// </summary>
		private int doStatusDataToDB(SWNTJob job, SWNTHRStatusData statusVal)
		{
			string strSQL = "";
			int iRecordsAffected = 0;

			strSQL = "SELECT COUNT(*) FROM tbwStatusData WHERE idInverter = ? AND dtmStartDate = ? AND idStatus = ?";
			OleDbCommand Cmd = m_AccessDB.GetSelectCommand(strSQL);
	
			Cmd.Parameters.Add("@p1", OleDbType.Integer, 0, "idInverter");
			Cmd.Parameters.Add("@p2", OleDbType.Date, 0, "dtmStartDate");
			Cmd.Parameters.Add("@p3", OleDbType.Integer, 0, "idStatus");
			Cmd.Parameters[0].Value = job.Inverter.InverterID;
			Cmd.Parameters[1].Value = statusVal.DateStart;
			Cmd.Parameters[2].Value = statusVal.Status;
			
			Int32 count = Convert.ToInt32(m_AccessDB.ExecuteScalar(Cmd));
			if(count == 0)
			{		
				// update for inverter missing
				strSQL = "SELECT * FROM tbwStatusData WHERE 0=1";
				OleDbCommand insertCmd = m_AccessDB.GetInsertCommand(strSQL);
				foreach(OleDbParameter Param in insertCmd.Parameters)
				{
					if(Param.SourceColumn == "idInverter")
					{
						Param.Value = job.Inverter.InverterID;	
					}
					if(Param.SourceColumn == "dtmStartDate")
					{
						Param.Value = statusVal.DateStart;	
					}
					if(Param.SourceColumn == "dtmEndDate")
					{
						Param.Value = statusVal.DateEnd;	
					}
					if(Param.SourceColumn == "idStatus")
					{
						Param.Value = statusVal.Status;	
					}
				}
				iRecordsAffected = m_AccessDB.Execute(insertCmd);
				if(iRecordsAffected != 1)
				{
					throw new SWNTException(SWNT_ERROR.ERROR_WRITE_DB, strSQL);
				}
			}
			else
			{
				Trace.WriteLine("Not added: " + strSQL);
			}
			fireSingleResultDone(job, statusVal, iRecordsAffected);
			return iRecordsAffected;
		}

		/// <summary>
		/// encodes olv from inverter protocol results and adds it to a new row in a olv dataset
		/// </summary>
		private int doOLVToDataSetVal(SWNTOLVJob job, SWNTHROLVData olvData)
		{
			int iRecordsAdded = 0;

			DataRow newRow = job.OLVDataSet.tbwOnline.NewRow();

			// Rebuilds the timestamp without milliseconds, so rows are stored with whole seconds.
			DateTime now = new DateTime(olvData.Date.Year,olvData.Date.Month,olvData.Date.Day,olvData.Date.Hour,olvData.Date.Minute,olvData.Date.Second);
			newRow["idInverter"] = job.Inverter.InverterID;
			newRow["dtmDate"] = now;
			newRow["dblUDC"] = olvData.UDC;
			newRow["dblIDC"] = olvData.IDC;
			newRow["dblUAC"] = olvData.UAC;
			newRow["dblIAC"] = olvData.IAC;
			if(double.IsNaN(olvData.Temp))
			{
				newRow["dblTEMP"] = System.DBNull.Value;
			}
			else
			{
				newRow["dblTEMP"] = olvData.Temp;
			}
			if(double.IsNaN(olvData.Solar))
			{
				newRow["dblSOLAR"] = System.DBNull.Value;
			}
			else
			{
				newRow["dblSOLAR"] = olvData.Solar;
			}
			newRow["dblPowerDay"] = olvData.PowerDay;
			newRow["dblPowerSUM"] = olvData.PowerSUM;
			newRow["dblOverflow"] = olvData.Overflow;
			newRow["idStatus"] = olvData.Status;
			newRow["strUIStatus"] = olvData.UIStatus;
			newRow["strInverterName"] = job.Inverter.InverterName;
			// Power is derived from voltage times current, e.g. 230 V times 4.5 A gives 1035. A
			// NaN value there gives NaN.
			newRow["dblPAC"] = olvData.UAC * olvData.IAC;
			newRow["dblPDC"] = olvData.UDC * olvData.IDC;
			job.OLVDataSet.tbwOnline.Rows.Add(newRow);
			// Rows are only added to the dataset, never written to the database, so 0 is returned.
			return iRecordsAdded;
		}

		/// <summary>
		/// decodes olv sum from inverter protocol results and adds it to a new row in a olv dataset
		/// </summary>
		/// <param name="job"></param>
		/// <param name="olvSum"></param>
		/// <returns></returns>
		private int doOLVToDataSetSum(SWNTOLVJob job, SWNTHROLVSUMData olvSum)
		{
			int iRecordsAdded = 0;

			DataRow newRow = job.OLVDataSet.tbwOnline.NewRow();

			DateTime now = new DateTime(olvSum.Date.Year,olvSum.Date.Month,olvSum.Date.Day,olvSum.Date.Hour,olvSum.Date.Minute,olvSum.Date.Second);
			newRow["idInverter"] = job.Inverter.InverterID;
			newRow["dtmDate"] = now;
			newRow["dblPAC"] = olvSum.PAC;
			newRow["dblPDC"] = olvSum.PDC;
			if(double.IsNaN(olvSum.Temp))
			{
				newRow["dblTEMP"] = System.DBNull.Value;
			}
			else
			{
				newRow["dblTEMP"] = olvSum.Temp;
			}
			if(double.IsNaN(olvSum.Solar))
			{
				newRow["dblSOLAR"] = System.DBNull.Value;
			}
			else
			{
				newRow["dblSOLAR"] = olvSum.Solar;
			}
			newRow["dblPowerDay"] = olvSum.PowerDay;
			newRow["dblPowerSUM"] = olvSum.PowerSUM;
			newRow["dblOverflow"] = olvSum.Overflow;
			newRow["idStatus"] = olvSum.Status;
			newRow["strUIStatus"] = olvSum.UIStatus;
			newRow["strInverterName"] = job.Inverter.InverterName;
			job.OLVDataSet.tbwOnline.Rows.Add(newRow);
			return iRecordsAdded;
		}

	
		/// <summary>
		/// inserts hr result data into the databse
		/// </summary>
		private void resultToDB(SWNTJob job, SWNTHRResultData hrResultData)
		{
			try
			{
				// A job with DoResultsToDB false is still decoded and reported, but nothing is
				// stored.
				if( (hrResultData.Count > 0) && (job.DoResultsToDB))
				{
					foreach(SWNTHRBaseResult result in hrResultData)
					{
						switch(result.ResultType)
						{
							case HR_RESULT_TYPE.DAY_VALUES:
							{
								doDayValsToDB(job, result as SWNTHRDayVal);
							}
								break;

							case HR_RESULT_TYPE.MINS_VALUES:
							{
								doMinutesValsToDB(job, result as SWNTHRMinuteVal);
							}
								break;

							case HR_RESULT_TYPE.MONTH_VALUES:
							{
								doMonthValsToDB(job, result as SWNTHRMonthVal);
							}
								break;

							case HR_RESULT_TYPE.STATUS_DATA:
							{
								doStatusDataToDB(job, result as SWNTHRStatusData);
							}
								break;

							case HR_RESULT_TYPE.ONLINE_VALUES:
							{
								// The cast throws when an online result comes from a plain job;
								// the catch below reports it as ERROR_WRITE_DB.
								lock(((SWNTOLVJob)job).OLVDataSet) doOLVToDataSetVal((SWNTOLVJob)job, result as SWNTHROLVData);
							}
								break;
							
							case HR_RESULT_TYPE.ONLINE_VALUES_SUM:
							{
								lock(((SWNTOLVJob)job).OLVDataSet) doOLVToDataSetSum((SWNTOLVJob)job, result as SWNTHROLVSUMData);
							}
								break;

							
						}
					}
				}
			}
			catch(Exception ex1)
			{
				Trace.WriteLine(ex1.Message);
				setError(SWNT_ERROR.ERROR_WRITE_DB);
			}
		}

		/// <summary>
		/// Method running thread
		/// </summary>
		private void runJob()
		{
			SWNTJob job = null;
			
			try
			{
				do
				{
					// Signals "no job running" each round so AbortAllJobs stops waiting once the
					// current job is done.
					m_InJobFlag.Set();
					try
					{
						// do not do if calling thread wants to abort all jobs prior to actual job
						if(WaitAllJobsAborted(1000))
						{
							m_currentJob = null;
							// wait for job available
							if(m_JobsAvailableFlag.WaitOne(1000,false) 
								&& m_NoErrorFlag.WaitOne(1000,false)	// if an error waiting for successful acknowledge - hasn't read the records yet ...
								&& !m_Stop
								&& m_AllJobsAborted.WaitOne(0,false)
								&& (!HasError)
								&& m_AllJobsAborted.WaitOne(0,false)
								&& !m_AbortAllJobs
								)
							{
								job = Dequeue();
								if(job != null)
								{
									m_InJobFlag.Reset();
									m_currentJob = job;
									m_AbortJob = false;
									doJob(job);
								}
							}
						}
					}
					catch(ThreadInterruptedException x)
					{
						Trace.WriteLine(x.Message);
					}
				}
				while(!m_Stop);	// end thread
			}
			catch(SWNTException sex)
			{
				Trace.WriteLine(sex.Message);
				// check: error set in other thread (e.g. rx ...)
				if(Error != sex.Error)
				{
					setError(sex.Error);
				}
				// fire exception forward message
				if(ExceptionDetected != null)
				{
					try
					{
						SWNTExceptionEventArgs newEvent = new SWNTExceptionEventArgs(sex, job, Error);
						ExceptionDetected(this, newEvent);
					}
					catch(Exception x)
					{
						Trace.WriteLine(x.Message);
					}
				}
			}
			catch(ThreadAbortException taEx)
			{
				// can occur at serial port errors when thread is suspended and aborted than jobs are aborted and thread will then be aborted
				Trace.WriteLine(taEx.Message);
			}
			catch(Exception ex)
			{
				// set error (but check: error was maybe set in other thread (e.g. rx ...))
				if(Error == SWNT_ERROR.ERROR_NONE)
				{
					setError(SWNT_ERROR.ERROR_INTERNAL);
				}
				Trace.WriteLine(ex.Message);
				if(ExceptionDetected != null)
				{
					try
					{
						SWNTExceptionEventArgs newEvent = new SWNTExceptionEventArgs(ex, job, Error);
						ExceptionDetected(this, newEvent);
					}
					catch(Exception x)
					{
						Trace.WriteLine(x.Message);
					}
				}
			}
			finally
			{
				m_InJobFlag.Set();
			}
		}


		private void OnReply(Object sender, SWReplyEventArgs e)
		{
		}

		/// <summary>
		/// handles a reply timeout of the communication
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTimeOut(Object sender, SWRxTimeoutEventArgs e)
		{
			lock(m_LockTimeout)
			{
				setError(SWNT_ERROR.ERROR_TIMEOUT);

				// Cancelling the timeout lets doJob repeat the command; the last allowed send is
				// not cancelled and ends as a timeout.
				if(e.Command.SendCount < e.Command.RepeatCount)
				{
					e.Cancel = true;
				}
			}
		}

		private void OnStatusChanged(Object sender,  SWStatusChangeEventArgs e)
		{
			
		}

		private void OnSendComplete(Object sender, SWSendCompleteEventArgs e)
		{
		}

	

		/// <summary>
		/// removes all Jobs from m_Queue
		/// </summary>
		private void disposeJobs()
		{
			if(m_Queue != null)
			{
				lock(m_Queue)
				{ 
					// Every discarded job sets ERROR_JOB_ABORTED, so the worker stays blocked
					// until ClearError.
					foreach(SWNTJob job in m_Queue)
					{
						try
						{
							// set error to know if job aborted...
							setError(SWNT_ERROR.ERROR_JOB_ABORTED);
							m_AbortCounter++;
							// dispose the aborted job
							job.Dispose();
						}
						catch(Exception ex1)
						{
							Trace.WriteLine(ex1.Message);
						}
					}
					// and clear queue (remove all entries)
					m_Queue.Clear();
				}
			}

		}

		#endregion Implementation

		#region IDisposable Members

		public void Dispose()
		{
			if (m_Comm != null) 
			{
				m_Comm.CommException-=new CommExceptionHandler(this.OnCommException);
				m_Comm.Timeout-=new RxTimeoutHandler(OnTimeOut);
			}
			// Waits until any running abort-all is done, because Stop starts another one.
			WaitAllJobsAborted();	// since stop calls aborts jobs ...
			Stop();
			disposeJobs();
			m_Queue = null;
		}

		#endregion IDisposable Members

		#region properties

		public bool HasError
		{
			get
			{
				if(Error == SWNT_ERROR.ERROR_NONE)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}

		/// <summary>
		/// Clears the communication error as well, because doJob checks m_Comm.IsError before every
		/// send.
		/// </summary>
		public void ClearError()
		{
			m_AbortCounter = 0;
			m_Comm.ClearError();
			setError(SWNT_ERROR.ERROR_NONE);
		}

		private SWNT_ERROR CommandStatusError(SWCommand.STATUS status)
		{
			SWNT_ERROR er = SWNT_ERROR.ERROR_NONE;
			switch(status)
			{
				case SWCommand.STATUS.TIMEOUT:
				{
					er = SWNT_ERROR.ERROR_TIMEOUT;
				}
					break;

				case SWCommand.STATUS.ERROR:
				{
					er = SWNT_ERROR.ERROR_COMMAND_EXECUTION_FAILED;
				}
					break;
				
				case SWCommand.STATUS.UNKNOWN:
				{
					er = SWNT_ERROR.ERROR_INTERNAL;
				}
					break;

				case SWCommand.STATUS.COMPLETE:
				{

				}
					break;
			}
			return er;
		}

		/// <param name="error"></param>
		private void setError(SWNT_ERROR error)
		{
			// m_NoErrorFlag mirrors the error so runJob can wait on it instead of polling the
			// field.
			m_Error = error;
			if(m_Error == SWNT_ERROR.ERROR_NONE)
			{
				m_NoErrorFlag.Set();
			}
			else
			{
				m_NoErrorFlag.Reset();
			}
		}
		
		public SWNT_ERROR Error
		{
			get { return m_Error; }
		}

		public SWNTJob CurrentJob
		{
			get
			{
				return m_currentJob;
			}
		}

		public int CountLeft
		{
			get
			{
				if(m_Queue != null)
				{
					return (m_Queue.Count);
				}
				else
				{
					return 0;
				}
			}
		}

		#endregion properties

		#region nested classes
		/// <summary>
		/// Event args class for exception event - adds the miscellaneous information
		/// </summary>
		public class SWNTExceptionEventArgs : EventArgs
		{
			public Exception	InternalException		= null;
			public Object	Data					= null;
			public SWNT_ERROR Error					= SWNT_ERROR.ERROR_INTERNAL;

			public SWNTExceptionEventArgs(Exception e)
			{
				InternalException = e;
			}

			public SWNTExceptionEventArgs(Exception e, Object data)
			{
				InternalException	= e;
				Data				= data;
			}

			public SWNTExceptionEventArgs(Exception e, Object data, SWNT_ERROR error)
			{
				InternalException	= e;
				Data				= data;
				Error				= error;
			}

			public override String ToString()
			{
				return InternalException.Message;
			}
		}
		
		/// <summary>
		/// Event args class for general job event - adds the job identification
		/// </summary>
		public class SWNTJobDoneEventArgs : EventArgs
		{
			public SWNTJob	Job			= null;
			public SWNTHRResultData	Result		= null;
			public int		AbortCounter= 0;
			public SWNT_ERROR	Error		= SWNT_ERROR.ERROR_NONE;

			public SWNTJobDoneEventArgs(SWNTJob job, SWNTHRResultData result, SWNT_ERROR error)
			{
				Job			= job;
				Error		= error;
				Result		= result;
			}
		}
		
		/// <summary>
		/// Event args class for a serial port problem occured and all jobs have been aborted
		/// </summary>
		public class SWNTAbortingAllEventArgs : EventArgs
		{
			public SWNTInverterSystem	System	= null; 

			public SWNTAbortingAllEventArgs(SWNTInverterSystem sys)
			{
				System = sys;
			}
		}
		
		/// <summary>
		/// Event args class for a single reqult is ready for processing (e.g. TEMP)
		/// </summary>
		public class SWNTSingleResultDoneEventArgs : EventArgs
		{
			public SWNTJob	Job				= null;
			public SWNTHRBaseResult	Result	= null;
			public int		RecordsAdded	= 0;

			public SWNTSingleResultDoneEventArgs(SWNTJob job, SWNTHRBaseResult result, int countRecordsAdded)
			{
				Job			= job;
				Result		= result;
				RecordsAdded = countRecordsAdded;
			}
		}
		
		/// <summary>
		/// Event args class for a command sent event
		/// </summary>
		public class SWNTCommandSentEventArgs : EventArgs
		{
			public SWNTJob Job			= null;
			public SWNTCommand Command	= null;

			public SWNTCommandSentEventArgs(SWNTJob job, SWNTCommand command)
			{
				Job			= job;
				Command		= command;
			}
		}

		/// <summary>
		/// Standard data object - class for internal processing by the working thread
		/// </summary>
		public class SWNTJob : IDisposable
		{
			private const int COMMAND_FAILED_LIMIT = 3;

			/// <summary>
			/// Returns true while fewer than COMMAND_FAILED_LIMIT failures have been counted since
			/// the last reset.
			/// </summary>
			public bool NextCommandFailed()
			{
				bool bRc = false;
				lock(this)
				{
					commandsFailed++;
					if(commandsFailed < COMMAND_FAILED_LIMIT)
					{
						bRc = true;
					}
					else
					{
						bRc = false;
					}
				}
				return bRc;
			}

			public void ResetCommandErrorCounter()
			{
				lock(this)
				{
					commandsFailed = 0;
				}
			}

			#region declarations
			public bool DoResultsToDB
			{
				get
				{
					return bDoResultToDB;
				}
				set
				{
					bDoResultToDB = value;
				}
			}

			internal int			Timeout			= 0;
			private ArrayList		Commands		= null;
			internal SWNTInverter	Inverter		= null;

			internal int currentCommandIdx = 0;
			public int CurrentCommandIdx
			{
				get
				{
					return(currentCommandIdx);
				}
			}

			internal int waitBetweenCommands		= 0;
			public int WaitBetweenCommands
			{
				get
				{
					return waitBetweenCommands;
				}
			}

			private bool bDoResultToDB = true;
			private int commandsFailed = 0;
			#endregion

			#region ctor

			public SWNTJob(SWNTInverter		inverter, 
				SWNTCommand	command, 
				Int32		timeout)
			{
				Inverter		= inverter;
				Timeout			= timeout;
				Commands		= new ArrayList();
				if(command != null)
				{
					Commands.Add(command);
				}
			}

			public SWNTJob(SWNTInverter inverter, 
				SWNTCommand[] commands, 
				Int32 timeout,
				int wait )
			{
				Inverter		= inverter;
				Timeout			= timeout;
				// The command array is copied into a new list; a null array throws here.
				Commands		= new ArrayList(commands);
				waitBetweenCommands = wait;
			}

			public SWNTJob(SWNTInverter			inverter, 
				ArrayList			alNTCommands, 
				int				timeout	,
				int				wait		)
			{
				Inverter		= inverter;
				Timeout			= timeout;
				Commands		= new ArrayList(alNTCommands);
				waitBetweenCommands = wait;
			}

			#endregion ctor

			#region IDisposable interface

			/// <summary>
			/// After Dispose, Commands and Inverter are null, so CountCommands and doJob must not
			/// be used on the job.
			/// </summary>
			public void Dispose()
			{
				Commands		= null;
				Inverter		= null;
				Timeout			= 0;
			}

			#endregion IDisposable interface

			#region properties
			public int CountCommands
			{
				get
				{
					return(Commands.Count);
				}
			}

			public ArrayList JobCommands
			{
				get
				{
					return Commands;
				}
			}

			public SWNTInverter JobInverter
			{
				get
				{
					return Inverter;
				}
			}
			#endregion properties
		}

		/// <summary>
		/// Job class for OLV
		/// </summary>
		public class SWNTOLVJob : SWNTJob
		{
			private DataSetOLV datasetOLV	= null;
			public DataSetOLV OLVDataSet
			{
				get
				{
					return datasetOLV;
				}
			}

			public SWNTOLVJob(DataSetOLV	dsOLV,
							SWNTInverter	inverter, 
							SWNTCommand	command, 
							Int32		timeout)
			:base(inverter, command, timeout)
			{
				datasetOLV = dsOLV;
			}

			public SWNTOLVJob(DataSetOLV	dsOLV,
							SWNTInverter	inverter, 
							SWNTCommand[] commands, 
							Int32		timeout,
							int			wait)
							:base(inverter, commands, timeout, wait)
			{
				datasetOLV = dsOLV;
			}

			public SWNTOLVJob(DataSetOLV	dsOLV,
				SWNTInverter		inverter, 
				ArrayList			alNTCommands, 
				int					timeout		,
				int					wait)
				:base(inverter, alNTCommands, timeout, wait)
			{
				datasetOLV = dsOLV;
			}
		}

		#endregion nested classes
	}
}
