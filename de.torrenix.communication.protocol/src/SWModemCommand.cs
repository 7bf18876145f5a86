using System;
using System.Collections;

namespace de.torrenix.communication.protocol
{
	/// <summary>
	/// Zusammenfassende Beschreibung für SWModemCommand.
	/// </summary>
	public class SWModemCommand : SWCommand
	{
		private byte[] m_Reply = null;
		private int m_ReplyIdx = 0;
		private ArrayList m_ModemReply = new ArrayList();
		private byte[] m_ExpectedAnswer = null;
		private bool m_IgnoreAnswer = false;
		private bool m_AnswerAnywhere = false;

		public SWModemCommand( SWCommand.COMMANDS cmd, SWComm Owner ) : base( cmd, Owner )
		{
		}
		/// <summary>
		/// Ermittelt das auszufuehrende Kommando
		/// </summary>
		/// <returns></returns>
		public override byte[] GetCmdBytes()
		{
			return m_Command;
		}
		/// <summary>
		/// Liefert den aktuellen Index des Kommandos zurueck
		/// </summary>
		/// <returns></returns>
		public override int GetReplyIdx()
		{
			return m_ReplyIdx;
		}

		/// <summary>
		/// Setzt den Datenpuffer wieder auf Anfang.
		/// </summary>
		public override void ResetReply()
		{
			// Only the index and the fixed-size buffer are reset. The raw byte list is cleared by
			// the ExpectedAnswer setter, and the base timestamps are left untouched.
			lock( this )
			{
				m_ReplyIdx = 0;
				if( m_Reply != null ) m_Reply.Initialize();
			}		
		}

		/// <summary>
		/// Liefert die Antwort des Systems auf das Kommando
		/// </summary>
		/// <returns></returns>
		public override byte[] GetReply()
		{
			return m_Reply;
		}

		/// <summary>
		/// Gibt den AT-Command des Modems an bzw. gibt ihn zurueck.
		/// </summary>
		public string ModemCommand
		{
			get{ return SWUtil.BytesToString ( m_Command ); }
			set{ m_Command = SWUtil.StringToBytes( value ); }
		}

		/// <summary>
		/// Gibt alle empfangenen Modem Antworten als String zurueck.
		/// </summary>
		/// <returns></returns>
		public string GetModemReplies()
		{ 
			System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding ();
			return ae.GetString ( (byte[]) m_ModemReply.ToArray ( typeof( byte ) ) );
		}

		/// <summary>
		/// Addiert die Modemantwort 'byte' dem Antwort-Array des Modems.
		/// </summary>
		/// <param name="Reply"></param>
		public override void AddReply( byte Reply )
		{
			lock( this )
			{
				m_ModemReply.Add( Reply );
				// Each expected byte is searched from a moving start index near the tail of the
				// received bytes. Example: expected "OK" (2 bytes) and 5 received bytes gives a
				// search for 'O' from index 3 and for 'K' from index 4. This mode needs
				// ExpectedAnswer to be set.
				if ( this.m_AnswerAnywhere )
				{
					// hint: dont use this command possible for AND expressions
					bool ok = true;
					int i=0;
					if ( m_ModemReply.Count > m_ExpectedAnswer.Length )
						i = m_ModemReply.Count-m_ExpectedAnswer.Length;

					foreach( byte b in m_ExpectedAnswer )
					{
						if ( m_ModemReply.IndexOf( b, i ) < 0 )
						{
							ok = false;
							break; // Fehler aufgetreten -> Abbruch
						}
						i++;
					}
					if ( ok )
					{
						SetStatus( STATUS.COMPLETE );
					}
				}
				else
				{
					// In exact mode every byte must equal the expected byte at the same position.
					// A mismatch, a missing expected answer, or more bytes than expected sets
					// ERROR.
					if( m_ReplyIdx == 0 )
					{
						m_FirstReply = DateTime.Now;
					
					}
					if( m_Reply != null )
					{
						if ( m_ReplyIdx < m_Reply.Length )
						{
							m_Reply[ m_ReplyIdx ] = Reply;
						
							if ( m_ExpectedAnswer != null )
							{
								if ( m_ExpectedAnswer[m_ReplyIdx].Equals ( Reply ) )
								{
									if ( m_ReplyIdx == m_ExpectedAnswer.Length - 1 )
									{
										SetStatus ( STATUS.COMPLETE );
									}
									else
									{
										SetStatus ( STATUS.UNCOMPLETE );		
									}
								}
								else
								{
									SetStatus ( STATUS.ERROR );
								}
							}
							else
							{
								SetStatus ( STATUS.ERROR );

							}
							m_ReplyIdx++;
						}
						else
						{
							// zu lange
							SetStatus( STATUS.ERROR );
						}
					}
					else 
					{
						SetStatus ( STATUS.ERROR );
					}
				}
			}
		}

		/// <summary>
		/// Setzt die erwartete Modem Reply.
		/// </summary>
		public string ExpectedAnswer
		{
			get{ return SWUtil.BytesToString ( m_ExpectedAnswer ); }
			set 
			{	
				m_ExpectedAnswer = SWUtil.StringToBytes ( value ); 
				ResetReply ();
				// The reply buffer is sized to the expected answer, so exact mode can never accept
				// a longer reply.
				m_Reply = new byte[m_ExpectedAnswer.Length];
				m_ModemReply.Clear ();
			}
		}

		/// <summary>
		/// Gibt an ob Kommando ohne bestaetigung ausgeführt wird.
		/// </summary>
		public bool IgnoreAnswer
		{
			get{ return m_IgnoreAnswer; }
			set 
			{
				m_IgnoreAnswer = value;
				// Setting this to true also clears IsReplyNeeded. AnswerAnywhere = true forces it
				// back to false, so the order of these assignments matters.
				if ( m_IgnoreAnswer ) IsReplyNeeded = false;
			}
		}
		/// <summary>
		/// Gibt an ob die erwartete Antwort irgendwo 
		/// im empfangenen Datenpaket gefunden werden muss.
		/// </summary>
		public bool AnswerAnywhere
		{
			get{ return m_AnswerAnywhere; }
			set 
			{	
				m_AnswerAnywhere = value;
				if ( m_AnswerAnywhere )
				{
					IgnoreAnswer = false;
					IsReplyNeeded = true;
				}
			}
		}
	}
}
