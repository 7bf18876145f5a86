using System;

namespace de.torrenix.communication.protocol.nt
{
	/// <summary>
	/// Repraesentiert alle Commands fuer das N-T Protokoll.
	/// </summary>
	public class SWNTCommand : SWCommand
	{
		/// <summary>
		/// Hilft die Version des Inverter-Protokoll zu ermitteln
		/// </summary>
		/// <param name="cmd"></param>
		/// <param name="protocol"></param>
		/// <returns></returns>
		public static bool IsProtocolSupported( SWCommand.COMMANDS cmd, PROTOCOL protocol )
		{
			// The protocol value is compared as an int against the minimum version each command
			// needs (10, 11 or 12). Unknown commands need 99, so they fail for every lower
			// protocol value.
			int prot = (int) protocol;
			int testProt = 0;

			switch ( cmd )
			{
				case SWCommand.COMMANDS.GET_ERR:
				case SWCommand.COMMANDS.GET_OLV:
				case SWCommand.COMMANDS.GET_DAY_VAL:
				case SWCommand.COMMANDS.GET_MONTH_SUM:
				case SWCommand.COMMANDS.GET_MINS_B1:
				case SWCommand.COMMANDS.GET_DATETIME:
				case SWCommand.COMMANDS.GET_MINS_B2:
					testProt = 10;
					break;

				case SWCommand.COMMANDS.GET_SERNR:
				case SWCommand.COMMANDS.GET_FW_PROT_VER:
					testProt = 10;
					break;

					// ERST AB FIRMWARE xxx ( TESTSOFTWARE FUER SPEZIALGERAETE )
				case SWCommand.COMMANDS.GET_MINS_10K_L1_B1:
				case SWCommand.COMMANDS.GET_MINS_10K_L1_B2:
				case SWCommand.COMMANDS.GET_MINS_10K_L2_B1:
				case SWCommand.COMMANDS.GET_MINS_10K_L2_B2:
				case SWCommand.COMMANDS.GET_MINS_10K_L3_B1:
				case SWCommand.COMMANDS.GET_MINS_10K_L3_B2:
				case SWCommand.COMMANDS.GET_PARAMETER:
				case SWCommand.COMMANDS.GET_DISPLAY_LANG:
					testProt = 12;
					break;

				case SWCommand.COMMANDS.SET_DATETIME_YEAR:
				case SWCommand.COMMANDS.SET_DATETIME_MONTH:
				case SWCommand.COMMANDS.SET_DATETIME_DAY:
				case SWCommand.COMMANDS.SET_DATETIME_HOUR:
				case SWCommand.COMMANDS.SET_DATETIME_MIN:
				case SWCommand.COMMANDS.SET_INVERTER_ADR_S1:
				case SWCommand.COMMANDS.SET_INVERTER_ADR_S2:
				case SWCommand.COMMANDS.SET_INVERTER_ADR_S3:
					testProt = 10;
					break;

				case SWCommand.COMMANDS.SET_DISPLAY_LANG_S1TO3:
					testProt = 12;
					break;

				case SWCommand.COMMANDS.SET_SERNR_POS_1:
				case SWCommand.COMMANDS.SET_SERNR_POS_2:
				case SWCommand.COMMANDS.SET_SERNR_POS_3:
				case SWCommand.COMMANDS.SET_SERNR_POS_4:
				case SWCommand.COMMANDS.SET_SERNR_POS_5:
				case SWCommand.COMMANDS.SET_SERNR_POS_6:
				case SWCommand.COMMANDS.SET_SERNR_POS_7:
				case SWCommand.COMMANDS.SET_SERNR_POS_8:
				case SWCommand.COMMANDS.SET_SERNR_POS_9:
				case SWCommand.COMMANDS.SET_SERNR_POS_10:
				case SWCommand.COMMANDS.SET_SERNR_POS_11:
				case SWCommand.COMMANDS.SET_SERNR_POS_12:
				case SWCommand.COMMANDS.SET_SERNR_POS_13:
				case SWCommand.COMMANDS.SET_SERNR_POS_14:
				case SWCommand.COMMANDS.SET_SERNR_POS_15:
				case SWCommand.COMMANDS.SET_SERNR_POS_16:
				case SWCommand.COMMANDS.SET_SERNR_POS_17:
				case SWCommand.COMMANDS.SET_SERNR_POS_18:
				case SWCommand.COMMANDS.SET_SERNR_POS_19:
				case SWCommand.COMMANDS.SET_SERNR_POS_20:
				case SWCommand.COMMANDS.SET_SERNR_POS_21:
				case SWCommand.COMMANDS.SET_SERNR_POS_22:
				case SWCommand.COMMANDS.SET_SERNR_POS_23:
				case SWCommand.COMMANDS.SET_SERNR_POS_24:
				case SWCommand.COMMANDS.SET_TOTAL_OUTPUT_MSB_S1:
				case SWCommand.COMMANDS.SET_TOTAL_OUTPUT_MID_S1:
				case SWCommand.COMMANDS.SET_TOTAL_OUTPUT_LSB_S1:
				case SWCommand.COMMANDS.SET_TOTAL_OUTPUT_MSB_S2:
				case SWCommand.COMMANDS.SET_TOTAL_OUTPUT_MID_S2:
				case SWCommand.COMMANDS.SET_TOTAL_OUTPUT_LSB_S2:
					testProt = 11;
					break;

				case SWCommand.COMMANDS.SET_PARAMETER_MSB:
				case SWCommand.COMMANDS.SET_PARAMETER_BYTE2:
				case SWCommand.COMMANDS.SET_PARAMETER_BYTE3:
				case SWCommand.COMMANDS.SET_PARAMETER_LSB:
				case SWCommand.COMMANDS.SET_PARAMETER_KEY:
					testProt = 12;
					break;

					// unknown !!!
				default:
					testProt = 99;
					break;
			}
			return prot >= testProt;
		}

		#region Konstanten
		/// <summary>
		/// Kommandokennung Knbyte
		/// </summary>
		private const int KNPOS = 2;
		/// <summary>
		/// Position der Blocknummer
		/// </summary>
		private const int BNPOS = 3;
		/// <summary>
		/// Kommandokennung Adressbyte
		/// </summary>
		private const int ADPOS = 1;
		/// <summary>
		/// Frame layout, 5 bytes: byte 0 left at zero, address at 1, command number at 2, block
		/// number at 3, checksum at 4.
		/// </summary>
		private readonly byte[] CMD_BUF = new byte[ 5 ];
		#endregion
		/// <summary>
		/// A reply is exactly 13 bytes, and its last byte is the checksum.
		/// </summary>
		private byte[] m_Reply = new byte[ 13 ];
		private int m_ReplyIdx = 0;
		private byte m_AD = 0;
		private byte m_BN = 0;
		/// <summary>
		/// Konstruktor eines Kommandos.
		/// </summary>
		/// <param name="cmd"></param>
		/// <param name="AD"></param>
		/// <param name="BN"></param>
		/// <param name="Owner"></param>
		public SWNTCommand( SWCommand.COMMANDS cmd, byte AD, byte BN, SWComm Owner ) : base( cmd, Owner )
		{
			m_Command = new byte[ CMD_BUF.Length ];
			CMD_BUF.CopyTo ( m_Command, 0 );

			m_Command[ KNPOS ] = (byte) cmd;
			m_Command[ BNPOS ] = BN;
			m_Command[ ADPOS ] = AD;
			
			// determine if command is send only
			byte cmdnr = (byte) cmd;
			// Command numbers above 0x11 (17, GET_DISPLAY_LANG) are the SET commands. They are
			// send-only and are marked COMPLETE right away.
			if ( cmdnr > (byte) SWCommand.COMMANDS.GET_DISPLAY_LANG )
			{
				IsReplyNeeded = false;
			}
			else
			{
				IsReplyNeeded = true;
			}

			m_ReplyIdx = 0;
			// These setters rebuild address, block number and checksum. The bytes written just
			// above are therefore not the final frame.
			Adresse = AD;
			Blocknummer = BN;
			
			if ( !IsReplyNeeded )
			{
				SetStatus ( STATUS.COMPLETE );
			}
		}

		/// <summary>
		/// Calculate Checksum
		/// </summary>
		/// <param name="Bytes"></param>
		/// <returns></returns>
		private byte checkSum ( byte[] Bytes )
		{
			// Sum of all bytes except the last, modulo 256. Example: 200 + 100 = 300, giving a
			// checksum of 44.
			int arrLen = Bytes.Length -1; // last byte is CS itself
			long sum = 0;
			for ( int i=0; i < arrLen; i++ )
			{
				sum += Bytes[i];
			}
			
			return (byte) ( sum % 256 );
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
		/// Ermittelt die Antwort vom Inverter
		/// </summary>
		/// <returns></returns>
		public override byte[] GetReply()
		{
			return m_Reply;
		}
		/// <summary>
		/// Ermittelt den aktuellen Index des Kommandos
		/// </summary>
		/// <returns></returns>
		public override int GetReplyIdx()
		{
			return m_ReplyIdx;
		}
		/// <summary>
		/// Loescht Antwort des Systems
		/// </summary>
		public override void ResetReply()
		{
			lock( this )
			{
				m_ReplyIdx = 0;
				m_Reply.Initialize() ;
				base.ResetReply ();
			}
		}
		/// <summary>
		/// Fuegt eine Antwort in das Feld m_Reply.
		/// </summary>
		/// <param name="Reply"></param>
		public override void AddReply( byte Reply)
		{
			byte theCS;
			lock( this )
			{
				if( m_ReplyIdx == 0 )
				{
					m_FirstReply = DateTime.Now;					
				}
				if (  m_ReplyIdx < m_Reply.Length )
				{
					m_Reply[ m_ReplyIdx++ ] = Reply;
					SetStatus( STATUS.UNCOMPLETE );
				}
				else
				{
					// Bytes beyond the 13-byte reply set ERROR and are not stored.
					SetStatus ( STATUS.ERROR );
				}
				
				if ( m_ReplyIdx == m_Reply.Length )
				{
					theCS = checkSum ( m_Reply );
					if ( m_Reply[ m_Reply.Length - 1 ] == theCS )
					{
						SetStatus( STATUS.COMPLETE );
					}
					else 
					{
						// Fehlerhaftes Paket
						m_ReplyIdx = 0;
						m_Reply.Initialize ();
						SetStatus( STATUS.UNCOMPLETE ); 
					}
				}
			}
		}

		/// <summary>
		/// Setzt die interne Adresse des anzusprechenden Wechselrichters ( SUA-Nr. ).
		/// </summary>
		public byte Adresse
		{
			get{ return m_AD; }
			set
			{
				m_AD = value;
				UpdateCmd ();
			}
		}

		/// <summary>
		/// Aktualisiert die Command-Bytes ( Bsp. bei Aenderung der Blocknummer oder der Adresse des Wechselrichters, ... )
		/// </summary>
		private void UpdateCmd ()
		{
			m_Command[ ADPOS ] = Adresse;
			m_Command[ BNPOS ] = Blocknummer;
			// The checksum must be recomputed after any change of address or block number, or the
			// inverter gets a frame with a stale checksum.
			m_Command[ m_Command.Length-1 ] = checkSum ( m_Command);
			// Changing the frame also discards any reply collected so far.
			m_ReplyIdx = 0;
			m_Reply.Initialize ();
		}
		/// <summary>
		/// Setzt die Blocknummer des anzusprechenden Wertes.
		/// </summary>
		public byte Blocknummer
		{
			get{ return m_BN; }
			set
			{
				m_BN = value;
				UpdateCmd ();
			}
		}
	}
}
