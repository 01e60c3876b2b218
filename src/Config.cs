using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// A config sheet shipped as Resources/&lt;name&gt;.csv, read as one flat list of cells, row after
/// row. The sheet id and the update callback belong to the online copy of the sheet, which this
/// build does not download.
/// </summary>
public class Config
{
	private string m_sheetId;
	private string m_name;
	private System.Action m_onUpdateFinish;
	private List<string> m_cells = new List<string>();

	/// <summary>
	/// A sheet by its online id and its file name in Resources; onUpdateFinish is kept for the
	/// online update.
	/// </summary>
	public Config(string _sheetId, string _name, System.Action _onUpdateFinish)
	{
		m_sheetId = _sheetId;
		m_name = _name;
		m_onUpdateFinish = _onUpdateFinish;
	}

	#region [讀取]
	/// <summary>
	/// Reads the shipped sheet. _updateOnline asks for the online copy too, which is not
	/// downloaded here: the shipped sheet is read either way.
	/// </summary>
	public void Load(bool _updateOnline)
	{
		m_cells = new List<string>();
		TextAsset _asset = Resources.Load<TextAsset>(m_name);
		if (_asset == null)
		{
			Debug.LogError("config not found: " + m_name);
			return;
		}
		string[] _lines = _asset.text.Split('\n');
		for (int i = 0; i < _lines.Length; ++i)
		{
			string _line = _lines[i].Trim('\r');
			if (_line.Length == 0)
			{
				continue;
			}
			m_cells.AddRange(_line.Split(','));
		}
	}

	/// <summary>
	/// Rows in the sheet (the header row included) when each row has _columns cells.
	/// </summary>
	public int RowCount(int _columns)
	{
		return m_cells.Count / _columns;
	}

	/// <summary>
	/// The cell at row _row, column _column, when each row has _columns cells.
	/// </summary>
	public string GetString(int _row, int _column, int _columns)
	{
		return m_cells[_row * _columns + _column];
	}

	/// <summary>
	/// The cell at row _row, column _column as an int.
	/// </summary>
	public int GetInt(int _row, int _column, int _columns)
	{
		return int.Parse(GetString(_row, _column, _columns), CultureInfo.InvariantCulture);
	}
	#endregion
}
