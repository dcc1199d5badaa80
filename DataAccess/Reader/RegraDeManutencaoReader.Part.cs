/*
 * Exposes maintenance rules as a public deferred query, joined to the asset item and the
 * maintenance type. The rule's cycle and first-occurrence fields are copied unchanged.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class RegraDeManutencaoReader
    {
        /// <summary>Regras de manutenção com as descrições do bem e do tipo de manutenção.</summary>
        public IQueryable<RegraDeManutencaoDTO> QueryManutencoes =>
            from regra in Db.GetTable<RegraDeManutencaoEntity>()
            join item in Db.GetTable<ItemDeImobilizadoEntity>() on regra.IdItemDeImobilizado equals item.Id
            join tipo in Db.GetTable<TipoDeManutencaoEntity>() on regra.IdTipoDeManutencao equals tipo.Id
            select new RegraDeManutencaoDTO
            {
                // Both joins are inner, so a rule whose asset item or maintenance type is missing
                // does not appear. Inactive rules are included, and IsAtiva tells them apart.
                Id = regra.Id, TimeStamp = regra.TimeStamp, IdItemDeImobilizado = regra.IdItemDeImobilizado, DescricaoDoItemDeImobilizado = item.Descricao,
                IdTipoDeManutencao = regra.IdTipoDeManutencao, DescricaoDoTipoDeManutencao = tipo.Descricao, TipoDeCiclo = regra.TipoDeCiclo, Ciclo = regra.Ciclo,
                HorasPrimeiraOcorrencia = regra.HorasPrimeiraOcorrencia, KmPrimeiraOcorrencia = regra.KmPrimeiraOcorrencia,
                DataPrimeiraOcorrencia = regra.DataPrimeiraOcorrencia, IsAtiva = regra.IsAtiva, Observacoes = regra.Observacoes
            };
    }
}
