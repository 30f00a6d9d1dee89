using System;
using System.Security.Cryptography;
using System.Text;

namespace VPNConnector
{
    /// <summary>
    /// ovpn.enc 접속 프로파일 복호화
    /// 형식: Base64(UTF-8 프로파일 XOR 키스트림), 키스트림 = SHA256(키 + 4바이트 빅엔디언 카운터) 블록을 이어 붙인 것
    /// </summary>
    public class Endy
    {
        private static readonly byte[] Key = Encoding.UTF8.GetBytes("VPNConnector.Endy");

        public string Decrypt(string encoded)
        {
            byte[] data = Convert.FromBase64String(encoded.Trim());
            using (SHA256 sha = SHA256.Create())
            {
                byte[] block = new byte[0];
                for (int i = 0; i < data.Length; i++)
                {
                    if (i % 32 == 0)
                    {
                        byte[] seed = new byte[Key.Length + 4];
                        Key.CopyTo(seed, 0);
                        seed[Key.Length] = (byte)(i / 32 >> 24);
                        seed[Key.Length + 1] = (byte)(i / 32 >> 16);
                        seed[Key.Length + 2] = (byte)(i / 32 >> 8);
                        seed[Key.Length + 3] = (byte)(i / 32);
                        block = sha.ComputeHash(seed);
                    }
                    data[i] ^= block[i % 32];
                }
            }
            return Encoding.UTF8.GetString(data);
        }
    }
}
