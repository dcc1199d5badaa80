/*
 * Static helpers for an MD5 hex hash, a reversible byte-wise cipher written as hex, and random hex
 * keys. AsClientDelphi and DecryptAsDelphi start from the same key and advance it the same way, so
 * ASCII text encoded by one is restored by the other.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace DataAccess.Context
{
    public class CryptografyProvider
    {

        /// <summary>
        /// Funcao para gerar hash MD5 de uma string
        /// </summary> 
        public static string asMD5(string password)
        {
            // Hashes the UTF-8 bytes and writes each of the 16 hash bytes as two lowercase hex
            // digits, giving 32 characters.
            MD5CryptoServiceProvider cryptoMD5 = new MD5CryptoServiceProvider();
            byte[] palavraB = Encoding.UTF8.GetBytes(password);
            palavraB = cryptoMD5.ComputeHash(palavraB);


            StringBuilder s = new StringBuilder();
            foreach (byte b in palavraB)
            {
                s.Append(b.ToString("x2").ToLower());
            }
            return s.ToString();
        }

        public static string AsClientDelphi(string s)
        {
            ushort key = 19037;
            String retorno = "";

            Encoding ansi = Encoding.GetEncoding(1252);
            byte[] unicodeBytes = Encoding.Unicode.GetBytes(s);
            // Characters that code page 1252 cannot represent are replaced by the encoding's
            // fallback character before the cipher runs.
            byte[] ansiBytes = Encoding.Convert(Encoding.Unicode, ansi, unicodeBytes);

            foreach (byte b in ansiBytes)
            {
                // The shift binds tighter than the XOR, so each byte is XORed with the high byte
                // of the running key. The key then advances from the output byte, and each input
                // byte becomes two uppercase hex digits.
                byte cipherByte = (byte)(b ^ key >> 8);
                key = (ushort)((cipherByte + key) * 314 + 628);
                retorno += cipherByte.ToString("X2");
            }

            return retorno;
        }

        public static string DecryptAsDelphi(string s, out bool encrypt)
        {
            encrypt = true;
            ushort key = 19037;
            string retorno = "";

            // Reads the input in pairs of hex digits at offset 2*i; an odd trailing character is
            // ignored.
            for (int i = 0; i < s.Length / 2; i++)
            {
                int ii = (i == 0) ? 0 : 2 * i;
                byte plainByte;
                try
                {
                    plainByte = (byte)Convert.ToInt32(s.Substring(ii, 2), 16);
                }
                catch
                {
                    // A pair that is not hex decodes as byte 0 and clears encrypt, so callers can
                    // tell the input was not encoded; decoding carries on anyway.
                    plainByte = 0;
                    encrypt = false;
                }
                retorno += ((char)(byte)(plainByte ^ key >> 8)).ToString();
                // The key advances from the input byte, not the decoded one, which matches the
                // encoder advancing from its output byte.
                key = (ushort)((plainByte + key) * 314 + 628);
            }

            return retorno;
        }

        /// <summary>
        /// Fills numBytes random bytes and returns them as 2*numBytes uppercase hex characters.
        /// </summary>
        public static string CreateKey(int numBytes)
        {
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            byte[] key = new byte[numBytes];
            rng.GetBytes(key);

            return BytesToHexString(key);
        }

        private static string BytesToHexString(byte[] bytes)
        {
            StringBuilder hexString = new StringBuilder(64);

            foreach (byte byteValue in bytes)
            {
                hexString.Append(string.Format("{0:X2}", byteValue));
            }

            return hexString.ToString();
        }

    }
}
