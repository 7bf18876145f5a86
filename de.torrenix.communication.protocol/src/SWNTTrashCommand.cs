using System;
using System.IO.Ports;
using de.torrenix.communication.protocol;
using de.torrenix.communication.protocol.nt;
using System.Collections;

namespace de.torrenix.communication.protocol
{

	/// <summary>
	/// Klasse zum Empfangen von unbekannten Reply im NT-Protokoll  
	/// </summary>
	public class SWNTTrashCommand : SWCommand
	{
		/// <summary>
		/// Every byte received is collected, with no framing, because the reply is unknown.
		/// </summary>
		private ArrayList m_Trash = new ArrayList();

		public SWNTTrashCommand(SWComm Owner)  : base(SWCommand.COMMANDS.SPECIAL_CMD, Owner)
		{
			// This command starts as UNCOMPLETE so it can keep taking stray bytes.
			SetStatus(SWCommand.STATUS.UNCOMPLETE);
		}

		/// <summary>
		/// Gibt die zu sendenden Bytes zurueck
		/// </summary>
		/// <returns>Bytearray</returns>
		public override byte[] GetCmdBytes()
		{
			// Returns the base field m_Command unchanged. No bytes are built for sending here.
			return m_Command;
		}

		/// <summary>
		/// Gibt die Empfangenen Bytes zurueck
		/// </summary>
		/// <returns>Bytearray</returns>
		public override byte[] GetReply()
		{
			return (byte[])m_Trash.ToArray(typeof(byte));
		}

		/// <summary>
		/// Gibt die anzahl der empfangenen Bytes zurueck
		/// 0 wenn keine Bytes empfangen wurden
		/// </summary>
		/// <returns></returns>
		public override int GetReplyIdx()
		{
			return m_Trash.Count;
		}
		
		/// <summary>
		/// Fuegt ein empfangenes Byte der Empfangsliste hinzu
		/// Es wird nur ein Byte verarbeitet, d.h. ein NT-User_nr muss nicht gesetzt sein
		/// </summary>
		/// <param name="Reply"></param>
		public override void AddReply(byte Reply)
		{
			lock(this)
			{
				m_Trash.Add(Reply);
				// The time is stamped only when the first byte arrives, not on later bytes.
				if (GetReplyIdx() == 1)
				{
					// ist das erste Antwortketnzeichen
					this.m_FirstReply = System.DateTime.Now;
				}
			}

		}

		public override bool IsReplyNeeded
		{
			// Writes are ignored, so this command never waits for a reply.
			set
			{
				//Nach der m_BlockNumber muss nix zurueck kommen
			}
			get
			{
				return false;
			}
		}

		public override string ToString()
		{
			if (m_Trash.Count > 0)
			{
				// Every received byte is converted to text.
				return SWUtil.BytesToString(this.GetReply());
			}
			return "";
		}
	}
}
