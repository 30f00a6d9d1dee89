using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace VPNConnector
{
    /// <summary>
    /// 저장 비밀번호 암호화 (AES-256, PBKDF2 키, 저장값 = Base64(salt + iv + 암호문))
    /// </summary>
    public static class StringCipher
    {
        private const string PassPhrase = "VPNConnector.Credential";
        private const int Iterations = 1000;

        public static string Encrypt(string plainText)
        {
            byte[] salt = RandomBytes(16);
            byte[] iv = RandomBytes(16);
            using (Aes aes = CreateAes(salt, iv))
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(plainText);
                byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                return Convert.ToBase64String(salt.Concat(iv).Concat(cipher).ToArray());
            }
        }

        public static string Decrypt(string cipherText)
        {
            byte[] all = Convert.FromBase64String(cipherText);
            using (Aes aes = CreateAes(all.Take(16).ToArray(), all.Skip(16).Take(16).ToArray()))
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                byte[] plain = decryptor.TransformFinalBlock(all, 32, all.Length - 32);
                return Encoding.UTF8.GetString(plain);
            }
        }

        private static Aes CreateAes(byte[] salt, byte[] iv)
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(PassPhrase, salt, Iterations))
            {
                aes.Key = key.GetBytes(32);
            }
            aes.IV = iv;
            return aes;
        }

        private static byte[] RandomBytes(int size)
        {
            byte[] bytes = new byte[size];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            return bytes;
        }
    }
}
