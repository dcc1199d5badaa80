/*
 * Base for caches. It gives each cache a CacheInfoDTO named after its concrete type, and
 * subclasses set its Versao in calculaVersao.
 */
using DataTransfer.DTO;

namespace DataAccess.Cache
{
    public abstract class CacheBase
    {
        public CacheInfoDTO CacheInfo { get; }

        protected CacheBase()
        {
            CacheInfo = new CacheInfoDTO {Nome = GetType().Name};
        }

        protected abstract void calculaVersao();
    }
}
