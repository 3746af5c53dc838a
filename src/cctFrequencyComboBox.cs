/*
 * Keeps a combo box's list ordered by how recently and how often each entry was chosen, with
 * entries stored in a SQLite table. gfnc_blnGetData reads all rows newest first, rewrites
 * SelectCount in memory into a rank, and fills the list from the re-sorted view. gsub_SelectedItem
 * records the current Text by updating its row or inserting a new one. Both calls open a
 * connection from the file, password and table fields, so the write-only properties must be set
 * before either call.
 */
using Microsoft.VisualBasic;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
namespace ZenvaVex.CustomControl
{
	[ToolboxBitmap(typeof(cctFrequencyComboBox), "cctComboBox.bmp")]
	public class cctFrequencyComboBox : System.Windows.Forms.ComboBox
	{
		//ComboDataFile.db
		private string m_strDetabaseFile;
		private string m_strPassword;
		private string m_strTableName;
		/// <summary>
		/// The second ranking band is empty unless RecentlyCNT is greater than MoreRecentlyCNT.
		/// </summary>
		private int m_intMoreRecentlyCNT;
		private int m_intRecentlyCNT;
		public cctFrequencyComboBox()
		{
			this.Font = new Font("ＭＳ ゴシック", 10.0f, FontStyle.Regular);
			this.BackColor = Color.LightYellow;
			this.DropDownStyle = ComboBoxStyle.DropDown;
			m_strDetabaseFile = ".\\ComboDataFile.db";
            m_strPassword = "";
            m_strTableName = "ComboData";
            m_intMoreRecentlyCNT = 3;
            m_intRecentlyCNT = 6;
        }
		private string mfnc_sqlGetData(bool blnSelect)
		{
			string str_Retuen = "";
			str_Retuen = str_Retuen + "SELECT   *" + "\r\n";
			str_Retuen = str_Retuen + "FROM     " + m_strTableName + "\r\n";
			if(blnSelect)
			{
				// Trims the text and doubles each single quote so it stays inside the SQL literal,
				// in the same way as the insert and update builders, so that lookups match stored
				// values.
				str_Retuen = str_Retuen + "WHERE    ItemData = '" + this.Text.Trim().Replace("'", "''") + "'";
			}
			else
			{
				str_Retuen = str_Retuen + "ORDER BY SelectDate DESC";
			}
			return str_Retuen;
		}
		private string mfnc_sqlInsertItem()
		{
			string str_Retuen = "";
			str_Retuen = str_Retuen + "INSERT INTO " + m_strTableName + " VALUES (";
			str_Retuen = str_Retuen +     "'" + this.Text.Trim().Replace("'", "''") + "'";
			// This timestamp format sorts as text in time order, which the ORDER BY SelectDate
			// DESC read relies on.
			str_Retuen = str_Retuen + ",'" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + "'";
			str_Retuen = str_Retuen + ",1)";
			return str_Retuen;
		}
		private string mfnc_sqlUpdateItem()
		{
			string str_Retuen = "";
			str_Retuen = str_Retuen + "UPDATE " + m_strTableName + "\r\n";
			str_Retuen = str_Retuen + "SET    SelectDate  = '" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + "'" + "\r\n";
			str_Retuen = str_Retuen + "      ,SelectCount = SelectCount + 1" + "\r\n";
			str_Retuen = str_Retuen + "WHERE  ItemData    = '" + this.Text.Trim().Replace("'", "''") + "'";
			return str_Retuen;
		}
		public bool gfnc_blnGetData()
		{
			bool blnReturn = false;
			try
			{
				this.Items.Clear();
				Database.conSQLite conDatabase_SQL = null;
				if(m_strPassword.Trim().Length == 0)
				{
					conDatabase_SQL = new Database.conSQLite(m_strDetabaseFile, true);
				}
				else
				{
					conDatabase_SQL = new Database.conSQLite(m_strDetabaseFile, m_strPassword, false);
				}
				DataTable dtbData;
				dtbData = conDatabase_SQL.gfnc_getDataTable(this.mfnc_sqlGetData(false));
				int i;
				// With the defaults 3 and 6, the three newest rows get 100000, 99999 and 99998.
				// Rows 3 to 5 keep their count plus 10000, so a count of 5 becomes 10005. Each row
				// from 6 on is given its own index as its count.
				for(i = 0; i < dtbData.Rows.Count; i++)
				{
					if(i < m_intMoreRecentlyCNT)
					{
						dtbData.Rows[i][2] = 100000 - i;
					}
					else if(i < m_intRecentlyCNT)
					{
						dtbData.Rows[i][2] = Microsoft.VisualBasic.CompilerServices.Operators.AddObject(dtbData.Rows[i][2], 10000);
					}
					else
					{
						dtbData.Rows[i][2] = i;
					}
				}
				DataView dtv = dtbData.DefaultView;
				// Rows with the same rewritten count are listed alphabetically by ItemData.
				dtv.Sort = "SelectCount DESC, ItemData ASC";
				for(i = 0; i < dtv.Count; i++)
				{
					this.Items.Add(dtv[i][0].ToString());
				}
				// On an empty table this throws. The catch then returns false and leaves the list
				// empty.
				this.SelectedIndex = 0;
				blnReturn = true;
			}
			catch(Exception ex)
			{
			}
			return blnReturn;
		}
		public void gsub_SelectedItem()
		{
			bool blnFlag = false;
			try
			{
				Database.conSQLite conDatabase_SQL = null;
				if(m_strPassword.Trim().Length == 0)
				{
					conDatabase_SQL = new Database.conSQLite(m_strDetabaseFile, false);
				}
				else
				{
					conDatabase_SQL = new Database.conSQLite(m_strDetabaseFile, m_strPassword, false);
				}
				DataTable dtbData;
				dtbData = conDatabase_SQL.gfnc_getDataTable(mfnc_sqlGetData(true));
				string strSQL = "";
				// A null lookup result leads to an insert with count 1. Any other result updates
				// that row's date and adds one to its count.
				if(dtbData == null)
				{
					strSQL = mfnc_sqlInsertItem();
				}
				else
				{
					strSQL = mfnc_sqlUpdateItem();
				}
				// The statement runs only if a transaction opens, and its success flag is passed
				// to end the transaction.
				if(conDatabase_SQL.gfnc_blnBeginTransaction())
				{
					blnFlag = conDatabase_SQL.gfnc_blnExecute(strSQL);
					conDatabase_SQL.gfnc_blnEndTransaction(blnFlag);
				}
			}
			catch(Exception ex)
			{
			}
		}
		public string DetabaseFile
		{
			set
			{
				m_strDetabaseFile = value;
			}
		}
		public string Password
		{
			set
			{
				m_strPassword = value;
			}
		}
		public string TableName
		{
			set
			{
				m_strTableName = value;
			}
		}
		public int MoreRecentlyCNT
		{
			set
			{
				m_intMoreRecentlyCNT = value;
			}
		}
		public int RecentlyCNT
		{
			set
			{
				m_intRecentlyCNT = value;
			}
		}
	}
}
