/*
 * Encrypts strings with AES into Base64 text and decrypts them back. Both paths share one key and
 * IV, held by transforms built once in the constructor, and both end in Transform, which pushes
 * bytes through a CryptoStream.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Crypto
{
    internal sealed class StringEncryptor
    {
        // Placeholder key material.
        private static readonly byte[] Key = new byte[32];
        private static readonly byte[] IV = new byte[16];

        private readonly ICryptoTransform encryptor;
        private readonly ICryptoTransform decryptor;
        private readonly Encoding encoding;

        public StringEncryptor()
        {
            Aes aes = Aes.Create();
            encryptor = aes.CreateEncryptor(Key, IV);
            decryptor = aes.CreateDecryptor(Key, IV);
            encoding = new UTF8Encoding();
        }

        public string Encrypt(string text)
        {
            // Example: "hello" is 5 UTF-8 bytes, padded by AES's default PKCS7 padding to one
            // 16-byte block, which gives 24 Base64 characters.
            return Convert.ToBase64String(EncryptBytes(encoding.GetBytes(text)));
        }

        public string Decrypt(string text)
        {
            return encoding.GetString(DecryptBytes(Convert.FromBase64String(text)));
        }

        private byte[] EncryptBytes(byte[] data)
        {
            return Transform(data, encryptor);
        }

        private byte[] DecryptBytes(byte[] data)
        {
            return Transform(data, decryptor);
        }

        private byte[] Transform(byte[] data, ICryptoTransform transform)
        {
            MemoryStream memoryStream = new MemoryStream();
            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
            {
                cryptoStream.Write(data, 0, data.Length);
            }
            // The bytes are read only after the using block because disposing the CryptoStream
            // writes the final padded block, and ToArray still works once the MemoryStream is
            // closed.
            return memoryStream.ToArray();
        }
    }
}
