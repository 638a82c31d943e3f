/*
 * Stores any serializable object in PlayerPrefs by turning it into BinaryFormatter bytes and then
 * a Base64 string under a key, and restores it the same way; SaveComplete flushes the prefs to
 * disk.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class Serializable
{
	static	private	string		mString;

	static	private	MemoryStream	mMemoryStream		= new MemoryStream();
	static	private	BinaryFormatter	mBinaryFormatter	= new BinaryFormatter();

	//----------------------------------------
	// データ保存
	//---
	// データ群
	//----------------------------------------
	public static void SaveData<T>( string _saveKey,T _saveData)
	{

		// A new stream each call keeps bytes from an earlier save out of ToArray.
		mMemoryStream = new MemoryStream();

		mBinaryFormatter.Serialize( mMemoryStream, _saveData );

		mString = System.Convert.ToBase64String( mMemoryStream.ToArray() );

		PlayerPrefs.SetString( _saveKey, mString );

	}

	//----------------------------------------
	// データ読み込み
	//---
	//----------------------------------------
	public static void Loaddata<T>( string _saveKey, ref T _saveData)
	{

		mMemoryStream = new MemoryStream(System.Convert.FromBase64String( PlayerPrefs.GetString( _saveKey ) ));
		
		// The stored data must deserialize to T, or the cast throws InvalidCastException.
		_saveData = (T)mBinaryFormatter.Deserialize( mMemoryStream );
		
	}
    //----------------------------------------
    // データ保存
    //---
    //----------------------------------------
    public static void SaveComplete()
    {
        PlayerPrefs.Save();
    }
}
