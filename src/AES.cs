using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts the save file: AES (CBC, PKCS7) over UTF-8 text, with the game's own key and IV.
/// </summary>
public static class AES
{
	// 32 bytes (AES-256) and 16 bytes.
	private const string m_key = "Sv7Qm2Xp9RvT4wLs8ZbN1cHj6YdF3gAe";
	private const string m_iv = "Iv3Kp8Wd1Lz6Rt0Y";

	/// <summary>
	/// The text encrypted.
	/// </summary>
	public static byte[] AESEncrypt(string _text)
	{
		using (Aes _aes = CreateAes())
		using (ICryptoTransform _encryptor = _aes.CreateEncryptor())
		{
			byte[] _plain = Encoding.UTF8.GetBytes(_text);
			return _encryptor.TransformFinalBlock(_plain, 0, _plain.Length);
		}
	}

	/// <summary>
	/// The text decrypted from what <see cref="AESEncrypt"/> gave.
	/// </summary>
	public static string AESDecrypt(byte[] _data)
	{
		using (Aes _aes = CreateAes())
		using (ICryptoTransform _decryptor = _aes.CreateDecryptor())
		{
			byte[] _plain = _decryptor.TransformFinalBlock(_data, 0, _data.Length);
			return Encoding.UTF8.GetString(_plain);
		}
	}

	private static Aes CreateAes()
	{
		Aes _aes = Aes.Create();
		_aes.Mode = CipherMode.CBC;
		_aes.Padding = PaddingMode.PKCS7;
		_aes.Key = Encoding.UTF8.GetBytes(m_key);
		_aes.IV = Encoding.UTF8.GetBytes(m_iv);
		return _aes;
	}
}
