/*
 * Opens or builds a SQLite file named by the first argument, then shows a form with a
 * cctFrequencyComboBox bound to it and an OK button that records the current choice and reloads
 * the list.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ZenvaVex.CustomControl;
static class Program
{
	[STAThread]
	static void Main(string[] strArgs)
	{
		string strDatabaseFile = strArgs.Length > 0 ? strArgs[0] : "ComboDataFile.db";
		string strPassword = strArgs.Length > 1 ? strArgs[1] : "";
		// A missing file is created and filled by ComboData.sql in one transaction, which is
		// committed only when the script ran without error.
		if(!File.Exists(strDatabaseFile))
		{
			Database.conSQLite conDatabase_SQL = new Database.conSQLite(strDatabaseFile, strPassword, false);
			if(conDatabase_SQL.gfnc_blnBeginTransaction())
			{
				conDatabase_SQL.gfnc_blnEndTransaction(conDatabase_SQL.gfnc_blnExecute(File.ReadAllText(Path.Combine(Application.StartupPath, "ComboData.sql"))));
			}
		}
		cctFrequencyComboBox cboData = new cctFrequencyComboBox();
		cboData.DetabaseFile = strDatabaseFile;
		cboData.Password = strPassword;
		cboData.SetBounds(8, 8, 200, 24);
		Button btnOK = new Button();
		btnOK.Text = "OK";
		btnOK.SetBounds(216, 8, 60, 24);
		btnOK.Click += delegate
		{
			cboData.gsub_SelectedItem();
			cboData.gfnc_blnGetData();
		};
		Form frmMain = new Form();
		frmMain.Controls.Add(cboData);
		frmMain.Controls.Add(btnOK);
		frmMain.AcceptButton = btnOK;
		cboData.gfnc_blnGetData();
		Application.Run(frmMain);
	}
}
