/*
 * Names a cache and its version; Clone returns a separate shallow copy of both.
 */
namespace DataTransfer.DTO
{
    public class CacheInfoDTO
    {
        public string Nome { get; set; }
        public long Versao { get; set; }

        public CacheInfoDTO Clone() => (CacheInfoDTO)MemberwiseClone();
    }
}
