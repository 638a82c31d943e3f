/*
 * Encrypts strings to Base64 and back with Rijndael, deriving the key and IV from a password via
 * PBKDF2 so only the password is needed to decrypt. Both directions call GenerateKeyFromPassword,
 * which yields identical bytes for the same password.
 */
using UnityEngine;

using System;
using System.Security.Cryptography;
using System.Text;

//--------------------------------------------------------------------
// 暗号化・復号クラス
//--------------------------------------------------------------------
public class EncDec : MonoBehaviour {

	//---- パブリック(static) ------------------------------------------

	/// <summary>
	/// 暗号化を行います
	/// </summary>
	/// <returns>暗号化されたデータ</returns>
	/// <param name='_sourceString'>暗号化する文字</param>
	/// <param name='_password'>任意パスワード</param>
	public static string EncryptString( string _sourceString, string _password )
	{
		// With RijndaelManaged defaults the key is 256 bits and the block is 128 bits, in CBC mode
		// with PKCS7 padding.
		var Rijndael = new RijndaelManaged();

		byte[] Key, IV;
		GenerateKeyFromPassword( _password, Rijndael.KeySize, out Key, Rijndael.BlockSize, out IV );
		Rijndael.Key = Key;
		Rijndael.IV = IV;
		
		byte[] SourceBytes = System.Text.Encoding.UTF8.GetBytes( _sourceString );
		using( var Transform = Rijndael.CreateEncryptor() ) {
			// Padding rounds up to whole 16-byte blocks, so 5 UTF-8 bytes become 16 cipher bytes
			// and 24 Base64 characters.
			byte[] CipherBytes = Transform.TransformFinalBlock( SourceBytes, 0, SourceBytes.Length );
			return Convert.ToBase64String( CipherBytes );
		}
	}
	
	/// <summary>
	/// 復号を行います
	/// </summary>
	/// <returns>復号されたデータ</returns>
	/// <param name='_sourceString'>復号する文字</param>
	/// <param name='_password'>任意パスワード</param>
	public static string DecryptString( string _sourceString, string _password )
	{	
		var Rijndael = new RijndaelManaged();
		
		byte[] Key, IV;
		GenerateKeyFromPassword( _password, Rijndael.KeySize, out Key, Rijndael.BlockSize, out IV );
		Rijndael.Key = Key;
		Rijndael.IV = IV;

		byte[] SourceBytes = Convert.FromBase64String( _sourceString );
		using( var Transform = Rijndael.CreateDecryptor() ) {
			// A wrong password usually fails here with a CryptographicException from the padding
			// check.
			byte[] PlainBytes = Transform.TransformFinalBlock( SourceBytes, 0, SourceBytes.Length );
			return Encoding.UTF8.GetString( PlainBytes );
		}
	}
    
	//---- プライベート(static) ----------------------------------------
    
	/// <summary>
	/// パスワードから共有キーと初期化ベクタを生成します
	/// </summary>
	/// <param name="_password">元となるパスワード</param>
	/// <param name="_keySize">共有キーのサイズ(bit)</param>
	/// <param name="_key">作成された共有キー</param>
	/// <param name="_blockSize">初期化ベクタのサイズ(bit)</param>
	/// <param name="_iv">作成された初期化ベクタ</param>
    private static void GenerateKeyFromPassword( string _password, int _keySize, out byte[] _key, int _blockSize, out byte[] _iv )
	{
        byte[] Salt = System.Text.Encoding.UTF8.GetBytes( "jp.co.dravito.satbox.strike_gate" );
		var Deriver = new Rfc2898DeriveBytes( _password, Salt );
		Deriver.IterationCount = 5;
		// Key bytes are drawn first and the IV from the bytes that follow in the same stream, for
		// example 32 then 16; swapping that order or changing the salt or iteration count makes
		// stored strings unreadable.
		_key = Deriver.GetBytes( _keySize / 8 );
		_iv = Deriver.GetBytes( _blockSize / 8 );
	}

	//---- パブリック --------------------------------------------------

	/// <summary>
	/// 任意の文字列の暗号化をして表示する
	/// </summary>
	public static void ShowGenerateKey(){
		
		int			_sourceValue		= 0;
		// Logs the ciphertext of the text "0" under a fixed password.
		string		_encryptedValue		= EncryptString( _sourceValue.ToString(), "YOUR_PASSWORD" );

		Debug.Log( "Generate Key = " + _encryptedValue );

	}
}
