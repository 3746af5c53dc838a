/*
 * Tests cctFrequencyComboBox against a new temporary SQLite file in each test. mfnc_strCreate
 * builds the table from ComboData.sql under a chosen name and points the control at it.
 * mfnc_objSQL runs checks through the test's own open connection, with parameters named $0, $1 and
 * so on.
 */
using Microsoft.Data.Sqlite;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;
using ZenvaVex.CustomControl;
public class cctFrequencyComboBoxTests
{
	private SqliteConnection m_conDatabase;
	private cctFrequencyComboBox m_cboData = new cctFrequencyComboBox();
	private string mfnc_strCreate(string strTableName, string strPassword)
	{
		string strFile = Path.GetTempFileName();
		// The temp file only supplies a unique name; SQLite creates the database itself on Open.
		File.Delete(strFile);
		m_conDatabase = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = strFile, Password = strPassword }.ToString());
		m_conDatabase.Open();
		mfnc_objSQL(File.ReadAllText("ComboData.sql").Replace("ComboData", strTableName));
		m_cboData.DetabaseFile = strFile;
		m_cboData.TableName = strTableName;
		return strFile;
	}
	private object mfnc_objSQL(string strSQL, params object[] objValues)
	{
		SqliteCommand cmdDatabase = new SqliteCommand(strSQL, m_conDatabase);
		for(int i = 0; i < objValues.Length; i++)
		{
			cmdDatabase.Parameters.AddWithValue("$" + i, objValues[i]);
		}
		return cmdDatabase.ExecuteScalar();
	}
	[Fact]
	public void GetData_RanksRowsByBands()
	{
		mfnc_strCreate("ComboData", "");
		Assert.False(m_cboData.gfnc_blnGetData());
		string[] strItems = { "b", "a", "e", "d", "c", "g", "f" };
		int[] intCounts = { 1, 1, 2, 3, 3, 90, 80 };
		for(int i = 0; i < strItems.Length; i++)
		{
			// Dates run from 20260109_000000 for "b" down to 20260103_000000 for "f", so array
			// order is also recency order.
			mfnc_objSQL("INSERT INTO ComboData VALUES ($0, $1, $2)", strItems[i], "2026010" + (9 - i) + "_000000", intCounts[i]);
		}
		m_cboData.MoreRecentlyCNT = 2;
		m_cboData.RecentlyCNT = 5;
		Assert.True(m_cboData.gfnc_blnGetData());
		// With bands of 2 and 5, the two newest, b and a, stay in date order. The next three, e, d
		// and c, come back sorted as c, d, e, and the rest, g and f, as f, g, whatever their
		// counts.
		Assert.Equal(new[] { "b", "a", "c", "d", "e", "f", "g" }, m_cboData.Items.Cast<string>());
	}
	[Fact]
	public void SelectedItem_InsertsOrCountsInTable()
	{
		mfnc_strCreate("Other", "");
		mfnc_objSQL("INSERT INTO Other VALUES ('x', '20000101_000000', 5)");
		m_cboData.Text = "  it's ";
		m_cboData.gsub_SelectedItem();
		m_cboData.Text = "x";
		m_cboData.gsub_SelectedItem();
		// The text is stored trimmed with its quote kept, and a new row starts at count 1 with an
		// eight-digit, underscore, six-digit timestamp.
		Assert.Equal(1L, mfnc_objSQL("SELECT SelectCount FROM Other WHERE ItemData = $0 AND SelectDate GLOB '2???????_??????'", "it's"));
		Assert.Equal(6L, mfnc_objSQL("SELECT SelectCount FROM Other WHERE ItemData = 'x' AND SelectDate > '2026'"));
	}
	[Fact]
	public void Password_EncryptsFile()
	{
		string strFile = mfnc_strCreate("ComboData", "pw");
		m_cboData.Password = "pw";
		m_cboData.Text = "abc";
		m_cboData.gsub_SelectedItem();
		Assert.True(m_cboData.gfnc_blnGetData());
		Assert.Equal("abc", m_cboData.Text);
		// An encrypted file lacks the plain SQLite header text, and a wrong password makes loading
		// fail.
		Assert.DoesNotContain("SQLite format", File.ReadAllText(strFile));
		m_cboData.Password = "wrong";
		Assert.False(m_cboData.gfnc_blnGetData());
	}
	[Fact]
	public void ToolboxBitmap_Loads()
	{
		Assert.NotNull(new ToolboxBitmapAttribute(typeof(cctFrequencyComboBox), "cctComboBox.bmp").GetImage(typeof(cctFrequencyComboBox)));
	}
}
