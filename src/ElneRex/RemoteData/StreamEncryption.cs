using System.IO;
using System.Security.Cryptography;

namespace ElneRex.RemoteData
{
	/// <summary>
	/// The manifests' file format: a random 16-byte IV, then the content encrypted with AES (CBC,
	/// PKCS7 padding) under the game's key (FatApp.GetUniqueGameID, 32 bytes).
	/// </summary>
	public static class StreamEncryption
	{
		/// <summary>Reads the IV from the stream, then decrypts what follows as it is read.</summary>
		public static CryptoStream CreateDecryptionStream(byte[] key, Stream stream)
		{
			byte[] iv = new byte[16];
			stream.ReadExactly(iv, 0, iv.Length);
			return new CryptoStream(stream, Aes.Create().CreateDecryptor(key, iv), CryptoStreamMode.Read);
		}

		/// <summary>Writes a fresh IV to the stream, then encrypts what is written (FlushFinalBlock ends it).</summary>
		public static CryptoStream CreateEncryptionStream(byte[] key, Stream stream)
		{
			byte[] iv = RandomNumberGenerator.GetBytes(16);
			stream.Write(iv, 0, iv.Length);
			return new CryptoStream(stream, Aes.Create().CreateEncryptor(key, iv), CryptoStreamMode.Write);
		}
	}
}
