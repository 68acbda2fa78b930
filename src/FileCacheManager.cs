using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

public class FileCacheManager : MonoBehaviour
{
	//キャッシュ格納パスの取得
	private static string getCachPath( string dir )
	{
		string root = Platform.GetDeviceTemporaryPath();
		string path = root + "/" + dir + "/";
		// Collapses repeated slashes, e.g. "/tmp/" plus "img" gives "/tmp//img/", which becomes
		// "/tmp/img/".
		path = Regex.Replace(path, "/+", "/");
		
		bool isExists = Directory.Exists(path);
		if(!isExists)
		{
			// Created on demand, so both get and put can write or list here.
			Directory.CreateDirectory(path);
		}
		
		return path;
	}
	
	//キャッシュファイルの取得
	public static Connect.WaitForLoadUrl GetCacheFile( string filePath, long modified = 0, long expire = 172800 )
	{
		string fileName = Platform.basename( filePath );
		string dirName = Platform.dirname( filePath );
		string cachPath = getCachPath( dirName );
		string targetPath = cachPath + fileName;
		
		//処理対象とするキャッシュ中のファイルリストを取得
		string[] existsFileList = Directory.GetFiles( cachPath );		
		long nowUnixTime = Platform.ToUnixTime( DateTime.Now );
		bool hitCache = false;
		
		// The sweep covers every file in the directory, not just the target.
		foreach( string f in existsFileList )
		{
			//期限切れチェック
			DateTime epoch = File.GetLastWriteTime( f );
			long writeTime = Platform.ToUnixTime( epoch );
			// expire defaults to 172800 seconds and 0 disables it; e.g. now 1000000 deletes files
			// written before 827200.
			if( expire != 0 && writeTime < ( nowUnixTime - expire ) )
			{
				File.Delete( f );
				continue;
			}
			
			//有効時間チェック
			if( f == targetPath )
			{
				// modified 0 accepts any copy; otherwise the write time must equal it exactly, as
				// PutCacheFile sets it from the same value.
				if( modified == 0 || writeTime == modified )
				{
					hitCache = true;
				}
				else
				{
					File.Delete( f );
					continue;
				}
			}
		}

		// A target that expired or mismatched was deleted above and counts as a miss.
		if(hitCache)
			return new Connect.WaitForLoadUrl( "file://" + targetPath, 3 );
		else
			return null;
	}
	
	//キャッシュファイルの保存
	public static void PutCacheFile( string filePath, byte[] data, long modified = 0 )
	{		
		DateTime tmpTime;
		
		string fileName = Platform.basename( filePath );
		string dirName = Platform.dirname( filePath );

		string cachPath = getCachPath( dirName );
		string targetPath = cachPath + fileName;
		
		// FileMode.Create overwrites an existing copy.
		FileStream fs = new FileStream( targetPath, FileMode.Create );
		fs.Write( data, 0, data.Length );
		fs.Close();
		
		// Without a modified value the write time is the save time, so a lookup with modified 0 is
		// what reliably hits it.
		if ( modified != 0)
		{
			tmpTime = Platform.FromUnixTime( modified );
			File.SetLastWriteTime( targetPath, tmpTime );
		}
	}
}
