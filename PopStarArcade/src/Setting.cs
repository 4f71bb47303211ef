/*
 * Stores one int in gate.txt under Unity's persistent data path as four raw bytes from
 * BinaryWriter. Awake sets instance and the path, so Write and Read need Awake to have run.
 */
using UnityEngine;
using System.IO; 

public class Setting: MonoBehaviour
{
	public static Setting instance;

	//读取保存地址
	private string strPath;
	
	void Awake()
	{
		instance = this;
		strPath = Application.persistentDataPath + "/gate.txt";
	}

	/// <summary>
	/// 写储存数据
	/// </summary>
	public void Write(int score)
	{
		// FileMode.Create truncates any earlier value, so the file only ever holds the latest int.
		FileStream SW = new FileStream(strPath, FileMode.Create);
		BinaryWriter Wtr = new BinaryWriter(SW);
		Wtr.Write(score);
		Wtr.Close();
	}
	
	/// <summary>
	/// 读取储存数据
	/// </summary>
	public int Read()
	{
		// FileMode.Open throws if the file has never been written.
		FileStream FS = new FileStream(strPath, FileMode.Open);
		BinaryReader Rtr = new BinaryReader(FS);
		int Dif;
		try
		{
			Dif = Rtr.ReadInt32();
		}
		finally
		{
			Rtr.Close();
		}
		return Dif;
	}
}
