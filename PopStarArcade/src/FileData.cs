/// <summary>
/// 文件操作
/// </summary>
using UnityEngine;
using System.IO;
using System.Text;


public class FileData
{
	public const string  FILE_SAVEDATA = "appsave.v1";

	/// <summary>
	/// The pending coin balance kept as decimal text. Every writer runs int.Parse on it, so it must
	/// stay an integer string. It starts as "0" until loadFile replaces it with the file's
	/// contents.
	/// </summary>
	public static string coinstring = "0";

	/// <summary>
	/// 存储文件的基础路径
	/// </summary>
	public static string SaveFilesPath
	{
		get{
			return Application.persistentDataPath;
		}
	}
	
	/// <summary>
	/// 读取数据的路径
	/// </summary>
	public static string SaveDataPath(string file)
	{
		// Joins persistentDataPath, a "/" and the file name by plain string concatenation.
		return pathCombine(SaveFilesPath,string.Format("/{0}",file));
	}
	
	/// <summary>
	/// 路径的合并
	/// </summary>
	public static string pathCombine(string mainPath,string path)
	{
		return  mainPath + path;
	}

	/// <summary>
	/// 文件的读取
	/// </summary>
	public static bool loadFile()
	{
		string path = SaveDataPath(FILE_SAVEDATA);
		// Returns false when the file is absent; otherwise the whole file is decoded as UTF-8 into
		// coinstring.
		if( !System.IO.File.Exists(path))
			return false;
		byte[] data = System.IO.File.ReadAllBytes(path);
		if( data == null )
			return false;
		System.Text.Encoding encoding = System.Text.Encoding.UTF8;
		coinstring = encoding.GetString(data,0,data.Length);
		return true;
	}

	/// <summary>
	/// 文件的保存
	/// </summary>
	public static bool saveFile()
	{
		string path = SaveDataPath(FILE_SAVEDATA);
		
		try{
			if( System.IO.File.Exists(path) )
			{
				// OpenWrite does not shorten an existing file, so deleting it first keeps bytes
				// from a longer earlier balance from remaining at the end.
				System.IO.File.Delete(path);
			}
			
			byte[]  bytes = System.Text.Encoding.UTF8.GetBytes(coinstring);
			using(FileStream stream = System.IO.File.OpenWrite(path))
			{
				stream.Write(bytes,0,bytes.Length);
				stream.Flush();
				stream.Close();
			}
		}catch(IOException e){
			// IO errors are only logged here.
			Logger.LogError(e.ToString());
		}		
		return true;
	}


}
