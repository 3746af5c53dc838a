/*
 * Wraps one SQLite connection whose string is built once in the constructor. Outside a
 * transaction, each query opens and closes the connection itself. gfnc_blnBeginTransaction opens
 * the connection and keeps it open, so later calls share that transaction until
 * gfnc_blnEndTransaction commits or rolls back and closes it. Failures come back as false or null
 * rather than as exceptions.
 */
using Microsoft.Data.Sqlite;
using System;
using System.Data;
namespace Database
{
	public class conSQLite
	{
		private SqliteConnection m_conDatabase;
		private SqliteTransaction m_trnDatabase;
		public conSQLite(string strDatabaseFile, bool blnReadOnly) : this(strDatabaseFile, "", blnReadOnly)
		{
		}
		public conSQLite(string strDatabaseFile, string strPassword, bool blnReadOnly)
		{
			SqliteConnectionStringBuilder csbDatabase = new SqliteConnectionStringBuilder();
			csbDatabase.DataSource = strDatabaseFile;
			csbDatabase.Password = strPassword;
			csbDatabase.Mode = blnReadOnly ? SqliteOpenMode.ReadOnly : SqliteOpenMode.ReadWriteCreate;
			m_conDatabase = new SqliteConnection(csbDatabase.ToString());
		}
		public DataTable gfnc_getDataTable(string strSQL)
		{
			DataTable dtbReturn = null;
			// A live transaction means the connection is already open and must stay open after
			// this query.
			bool blnClose = m_trnDatabase == null;
			try
			{
				if(blnClose)
				{
					m_conDatabase.Open();
				}
				SqliteCommand cmdDatabase = new SqliteCommand(strSQL, m_conDatabase, m_trnDatabase);
				dtbReturn = new DataTable();
				dtbReturn.Load(cmdDatabase.ExecuteReader());
				// An empty result is reported as null, the same as a failed query.
				if(dtbReturn.Rows.Count == 0)
				{
					dtbReturn = null;
				}
			}
			catch(Exception ex)
			{
				dtbReturn = null;
			}
			finally
			{
				if(blnClose)
				{
					m_conDatabase.Close();
				}
			}
			return dtbReturn;
		}
		public bool gfnc_blnBeginTransaction()
		{
			try
			{
				m_conDatabase.Open();
				m_trnDatabase = m_conDatabase.BeginTransaction();
				return true;
			}
			catch(Exception ex)
			{
				m_conDatabase.Close();
				return false;
			}
		}
		public bool gfnc_blnExecute(string strSQL)
		{
			try
			{
				new SqliteCommand(strSQL, m_conDatabase, m_trnDatabase).ExecuteNonQuery();
				return true;
			}
			catch(Exception ex)
			{
				return false;
			}
		}
		public bool gfnc_blnEndTransaction(bool blnCommit)
		{
			bool blnReturn = true;
			try
			{
				if(blnCommit)
				{
					m_trnDatabase.Commit();
				}
				else
				{
					m_trnDatabase.Rollback();
				}
			}
			catch(Exception ex)
			{
				blnReturn = false;
			}
			// Cleared and closed even when commit or rollback throws, so a new transaction can
			// begin; ending with no transaction returns false.
			m_trnDatabase = null;
			m_conDatabase.Close();
			return blnReturn;
		}
	}
}
