/*
 * Encrypts strings with DES into Base64 text and turns such text back into strings. The key and IV
 * come from the constructor or the Key and IV properties, and each call builds a new DES transform
 * from their current values. Encryption writes the text's bytes through a CryptoStream into
 * memory, then Base64-encodes the result. Decryption reverses those steps.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace JalteRel.Security
{
    public class CryptographyString
    {
        private byte[] key;
        private byte[] iv;

        public CryptographyString()
        {
        }

        public CryptographyString(byte[] Key, byte[] IV)
        {
            key = Key;
            iv  = IV;
        }

        public byte[] Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }

        public byte[] IV
        {
            get
            {
                return iv;
            }
            set
            {
                iv = value;
            }
        }

        /// <summary>
        /// Encrypt string
        /// </summary>
        /// <param name="text">the words to be encripted.</param>
        public string EncryptString(String text)
        {
            MemoryStream mStream = new MemoryStream();
            CryptoStream encStream = new CryptoStream(mStream, new DESCryptoServiceProvider().CreateEncryptor(Key, IV), CryptoStreamMode.Write);
            byte[] plainBytes;
            // Null or empty text is encrypted as a single space, so decrypting it returns " "
            // rather than an empty string.
            if (text == null || text.Length == 0)
                plainBytes = Encoding.Default.GetBytes(" ");
            else
                plainBytes = Encoding.Default.GetBytes(text);

            encStream.Write(plainBytes, 0, plainBytes.Length);
            // Closing flushes the final padded block into mStream, so ToArray must come after this
            // call.
            encStream.Close();

            return Convert.ToBase64String(mStream.ToArray());
        }

        /// <summary>
        /// Decript string
        /// </summary>
        /// <param name="text">the encripted words</param>
        public string DecryptString(String text)
        {
            // Only the empty string returns early, because FromBase64String would give no bytes to
            // decrypt.
            if (text == "")
                return "";

            MemoryStream mStreamDe = new MemoryStream(Convert.FromBase64String(text));
            CryptoStream encStreamDe = new CryptoStream(mStreamDe, new DESCryptoServiceProvider().CreateDecryptor(Key, IV), CryptoStreamMode.Read);
            byte[] plainBytesDe = new byte[1024];
            MemoryStream outStreamDe = new MemoryStream();
            int Count;
            // Reads decrypted bytes in 1024-byte chunks until Read returns 0, so ciphertext of any
            // length is collected.
            while ((Count = encStreamDe.Read(plainBytesDe, 0, 1024)) > 0)
                outStreamDe.Write(plainBytesDe, 0, Count);

            encStreamDe.Close();

            // Encoding.Default matches the encoding used in EncryptString, which lets the original
            // text round-trip.
            return Encoding.Default.GetString(outStreamDe.ToArray());
        }

    }



}
