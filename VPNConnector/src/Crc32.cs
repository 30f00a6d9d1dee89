using Force.Crc32;

namespace VPNConnector
{
    /// <summary>
    /// 업데이트 파일 검사용 CRC32 (Crc32.NET)
    /// </summary>
    public class Crc32 : Crc32Algorithm
    {
    }
}
