/*
 * Saves a Hashtable of game data to one file under Application.persistentDataPath and reads it
 * back. SaveData JSON-encodes the table, encrypts it with AES and writes it to the file. LoadData
 * returns early when the file is missing. Otherwise Load reads every byte, decrypts and decodes
 * them, and passes the table to Yodo1GameDataManager.Instance.LoadSaveData, so that instance must
 * already be assigned.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class SaveGameManager
{
	private static string saveFilePath
	{
		get
		{
			return Path.Combine(Application.persistentDataPath, "SaveData.json");
		}
	}

	#region 保存、加载本地数据
	static public void SaveData(Hashtable _hash)
	{
		if (_hash == null)
		{
			Debug.LogError("save date fail");
			return;
		}
		byte[] encryptdata = AES.AESEncrypt(JsonTools.jsonEncode(_hash));
		// FileMode.Create truncates an existing file, so each save replaces the whole previous
		// contents instead of appending.
		using (FileStream fs = new FileStream(saveFilePath, FileMode.Create, FileAccess.Write))
		{
			if (fs != null)
			{
				fs.Write(encryptdata, 0, encryptdata.Length);
				fs.Flush();
				fs.Dispose();
			}
		}
	}

	public static void LoadData()
	{
		if (!File.Exists(saveFilePath))
		{
			Debug.Log("Cannot load save game, file doesn't exist: " + saveFilePath);
			return;
		}

		Debug.Log("Loading save game: " + saveFilePath);
		Load(saveFilePath);
	}

	private static void Load(string path)
	{
		using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
		{
			if (fs != null)
			{
				byte[] data = new byte[fs.Length];
				fs.Read(data, 0, data.Length);
				Hashtable hash = (Hashtable)JsonTools.jsonDecode(AES.AESDecrypt(data));

				Yodo1GameDataManager.Instance.LoadSaveData(hash);

				fs.Flush();
				fs.Dispose();
				Debug.Log("Load Success");
			}
		}
	}
	#endregion
}
