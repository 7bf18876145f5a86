/*
 * Imports a modem definition from a text file into the database. The first line must be the modem
 * category (1 or 2), the second the alias name (1 to 50 characters after trimming), and every
 * further line an init string of 1 to 255 characters. Import checks all of this before doImport
 * inserts one modem type row, one init string row per line and one link row giving its order,
 * inside a single transaction. Both methods catch every exception, keep its message in Error and
 * return false instead of throwing.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Data;
using System.Data.OleDb;

using de.torrenix.ntmonitor.database;
namespace de.torrenix.ntmonitor
{
	/// <summary>
	/// Klasse für den Import von Modeminitstrings
	/// </summary>
	public class SWNTModemFileImport
	{
      /// <summary>
      /// Floor for the ID of an imported modem type: a new ID is the current maximum plus one, but
      /// never below this value.
      /// </summary>
      const int USER_MODEMTYPE=200;
      /// <summary>
      /// Same floor for the IDs of imported init strings.
      /// </summary>
      const int USER_INIT=10000;

      string m_Path;   
   
      /// <summary>
      /// Stays empty until a caught exception stores its message; Import returning false with Error
      /// still empty means the file had no first line.
      /// </summary>
      private string m_Error="";
   
      /// <summary>
      /// Konstruktor
      /// </summary>
      /// <param name="fullPath">Name der zu importierenden Datei</param>
      public SWNTModemFileImport(string fullPath)
      {
         m_Path=fullPath;
      }
   /// <summary>
   /// Gibt den Fehler bei der Bearbeitung als String zurück
   /// </summary>
      public string Error
      {
         get
         {
            return m_Error;
         }
      }
      /// <summary>
      /// Einlesen der Datei und Import der Daten
      /// </summary>
      /// <returns></returns>
      public bool Import()
      {
         // Reads the file as ASCII and checks every line before touching the database, so an
         // invalid line aborts the import with nothing written; the result is doImport's, or false
         // when reading, parsing or a check fails.
         bool ok=false;
         StreamReader sr=null;
			int numarg=-1;
         string modemName=null;
         ArrayList alInits=new ArrayList();
         SWNTMonitorRessources resources=SWNTMonitorRessources.GetInstance();
         
         try
         {
            sr=new StreamReader(m_Path,Encoding.ASCII); //Einlesen der Datei
         	string tmpString;
				
         	if ((tmpString=sr.ReadLine())!=null)
         	{
         		//Interpretation der Datei ist klar, hier versucht man die
         		//Übergebenen Daten zu checken, ehe man sie in die Datenbank einträgt
         		//Überprüfung des Modemtyps
         		numarg=int.Parse(tmpString);
         		// Only categories 1 and 2 pass; a first line that is not a number already throws
         		// in int.Parse, and both cases end in the catch below with their message in Error.
         		switch(numarg)
         		{
         			case 1:
         			case 2:
         				break;
         			default: //Fehler
							throw new ArgumentOutOfRangeException("ModeCategory",
							numarg,
							resources["ModemImport.modemCategory"]);
         		}
         		//Überprüfung der Aliasbezeichnung
					modemName=sr.ReadLine().Trim();
					// The alias is trimmed first, so a line of blanks counts as empty; a missing
					// second line makes ReadLine return null, and the Trim call then throws into
					// the catch.
					if ((modemName.Length<1) || (modemName.Length>50))
					{
						throw new ArgumentOutOfRangeException("ModemName",
							modemName,
							resources["ModemImport.modemName"]);
					}
					//Einlesen restlichen Datei
					while((tmpString=sr.ReadLine())!=null)
					{
						//Überprüfung des Inits im Detail
						if ((tmpString.Length<1) || (tmpString.Length>255))
						{
							// Init lines are checked untrimmed, so an empty line anywhere after
							// the alias rejects the whole file.
							throw new ArgumentOutOfRangeException("InitString",
								tmpString,
								resources["ModemImport.modemInitString"]);
						}
						alInits.Add(tmpString);
					}
					// A file of only two lines passes with an empty list, so the modem type is
					// inserted without init strings.
					ok=doImport((MODEM_CATEGORY)numarg,modemName,alInits);
            }
         }
         catch(Exception e)
         {
            m_Error=e.Message;
            ok=false;
         }
         finally
         {
            // Closing in finally releases the file on success and on every failure.
            if (sr!=null)
            {
               sr.Close();
            }
         }
         return ok;
      }
   /// <summary>
   /// Import der Daten
   /// </summary>
   /// <param name="modemCategory">Kategorie des Modem</param>
   /// <param name="modemName">Name des Modem Alias</param>
   /// <param name="alInits">ArrayList mit Initstrings</param>
   /// <returns></returns>
		private bool doImport(MODEM_CATEGORY modemCategory,
								string modemName,
								ArrayList alInits)
      {
         // Adds one tbcModemType row, then one tbcModemInitString row and one
         // tbcModemTypeModemInitStrings link row per init string, all through one transaction that
         // is committed only if every step succeeded.
         SWNTDBAccess dba=null;
         bool wasClosed=false;
         bool ok=false;
         OleDbTransaction tran=null;
         
         try
         {
            dba=SWNTDBAccess.GetInstance();
            // Recorded before Open, so the connection is closed at the end only if it was closed
            // when the method started.
            wasClosed=dba.IsClosed;
            
            string sql="SELECT MAX(idModemType) FROM tbcModemType";
            
            int modemType=Convert.ToInt32(dba.ExecuteScalar(sql));
            modemType++;
            // E.g. a maximum of 57 gives 58, raised to 200; a maximum of 230 gives 231.
            modemType=(modemType>USER_MODEMTYPE)?modemType:USER_MODEMTYPE;
            sql="SELECT idModemType, strModemName, idModemCategory FROM tbcModemType";
            DataSet ds_model=new DataSet("tbcModemType");
            
            dba.Open();  
            // Init string IDs follow the same scheme with their own floor and are handed out
            // consecutively in the loop below.
            int nextIniID=Convert.ToInt32(dba.ExecuteScalar("SELECT MAX(idInitString) FROM tbcModemInitString"));
            nextIniID++;
            nextIniID=(nextIniID>USER_INIT)?nextIniID:USER_INIT;
            
            // Every command below is bound to this transaction, so the three tables are written or
            // rolled back together.
            tran=dba.Connection.BeginTransaction();
            OleDbCommand cmd=new OleDbCommand(sql,dba.Connection,tran);
            OleDbDataAdapter da=new OleDbDataAdapter(cmd);
            // The builder derives INSERT and UPDATE statements from the adapter's SELECT; Update
            // sends only the added rows, since the filled ones are unchanged.
            OleDbCommandBuilder cb=new OleDbCommandBuilder(da);
            
            da.Fill(ds_model,"tbcModemType");
            ds_model.Tables[0].TableName="tbcModemType";
            DataRow newRow_Model=ds_model.Tables["tbcModemType"].NewRow();
            newRow_Model["idModemType"]=modemType;
            newRow_Model["strModemName"]=modemName;
            newRow_Model["idModemCategory"]=(int)modemCategory;
            ds_model.Tables["tbcModemType"].Rows.Add(newRow_Model);
            
             
            da.InsertCommand=cb.GetInsertCommand();
            da.Update(ds_model,"tbcModemType");
            ds_model.AcceptChanges();
            /** importiere Daten in tbcModemInitString,tbcModemTypeModemInitStrings*/
            DataSet ds_Inits=new DataSet("tbcModem");
            
            sql="SELECT idInitString, strInit, bEnabled FROM tbcModemInitString";
            OleDbCommand cmd_init=new OleDbCommand(sql,dba.Connection,tran);
            OleDbDataAdapter da_init=new OleDbDataAdapter(cmd_init);
				OleDbCommandBuilder cb_init=new OleDbCommandBuilder(da_init);
            
            sql="SELECT idModemType, idInitString, intOrder FROM tbcModemTypeModemInitStrings";
            OleDbCommand cmd_MM=new OleDbCommand(sql,dba.Connection,tran);
            OleDbDataAdapter da_MM=new OleDbDataAdapter(cmd_MM);
            OleDbCommandBuilder cb_MM=new OleDbCommandBuilder(da_MM);
            
            da_init.Fill(ds_Inits,"tbcModemInitString");
            ds_Inits.Tables[0].TableName="tbcModemInitString";
            da_MM.Fill(ds_Inits,"tbcModemTypeModemInitStrings");
            ds_Inits.Tables[1].TableName="tbcModemTypeModemInitStrings";
            
            // Turns off constraint checks on the in-memory set while the new rows are added.
            ds_Inits.EnforceConstraints=false;
            
            int orderInit=1;
            // Each line gets the next ID and an intOrder counting from 1 in file order; e.g. a
            // start ID of 10000 and three lines give IDs 10000 to 10002 with orders 1 to 3, all
            // linked to modemType.
            foreach(string theInit in alInits)
            {
               //neuer DataSetRow in DataTable für tbcModemInitString
               DataRow newRow_Init=ds_Inits.Tables["tbcModemInitString"].NewRow();
               newRow_Init["idInitString"]=nextIniID;
               newRow_Init["strInit"]=theInit;
               newRow_Init["bEnabled"]=true;
               ds_Inits.Tables["tbcModemInitString"].Rows.Add(newRow_Init);
               
               //neuer DataSetRow in DataTable für modemTypeModemInitStrings
               DataRow newRow_MM=ds_Inits.Tables["tbcModemTypeModemInitStrings"].NewRow();
               newRow_MM["idModemType"]=modemType;
               newRow_MM["idInitString"]=nextIniID;
               newRow_MM["intOrder"]=orderInit++;
               ds_Inits.Tables["tbcModemTypeModemInitStrings"].Rows.Add(newRow_MM);
               nextIniID++;
            }
            
            da_init.InsertCommand=cb_init.GetInsertCommand();
            da_init.UpdateCommand=cb_init.GetUpdateCommand();
            // Init strings are written before the link rows, which refer to their IDs.
            da_init.Update(ds_Inits,"tbcModemInitString");
            
            da_MM.InsertCommand=cb_MM.GetInsertCommand();
            da_MM.UpdateCommand=cb_MM.GetUpdateCommand();
            da_MM.Update(ds_Inits,"tbcModemTypeModemInitStrings");
            ok=true;
         }
         catch(Exception e)
         {
            ok=false;
            m_Error=e.Message;
         }
         finally
         {
            // Rolls back on any failure and commits otherwise; if the failure came before
            // BeginTransaction, tran is still null and nothing is written through it.
            if (!ok && tran!=null)
            {
               tran.Rollback();
            }
            else if (tran!=null)
            {
               tran.Commit();
            }
            // Closes only a connection this method opened itself.
            if (wasClosed)
            {
               dba.Close();
            }
         }
			return ok;
      }
	}
}
