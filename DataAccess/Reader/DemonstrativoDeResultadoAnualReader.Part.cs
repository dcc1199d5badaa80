using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class DemonstrativoDeResultadoAnualReader
    {
        /// <summary>The realised entries (no forecasts) on accounts of a DRE group of the filter's companies, posted in its crop year (any year
        /// when none is chosen), in its business units, plus those without a unit when the filter includes them.</summary>
        private List<Partida> montaListaDePartidasDentroDoFiltro()
        {
            var unidades = filtro.IdsUnidadesDeNegocio ?? new List<int>();
            var query = from partida in Db.GetTable<PartidaContabil>()
                        join conta in Db.GetTable<ContaContabilEntity>() on partida.IdContaContabil equals conta.Id
                        join lancamento in Db.GetTable<LancamentoContabilEntity>() on partida.IdLancamento equals lancamento.Id
                        where (filtro.IdAnoAgricola == 0 || lancamento.IdAnoAgricola == filtro.IdAnoAgricola)
                           && !partida.IsPrevisao && conta.GrupoDoDRE != null && conta.GrupoDoDRE != "NÃO SE APLICA"
                           && filtro.IdsEmpresas.Contains(partida.IdEmpresa)
                           && (partida.IdUnidadeDeNegocio == null ? filtro.IncluirLancamentosSemUnidadeDefinida : unidades.Contains(partida.IdUnidadeDeNegocio.Value))
                        select new Partida
                        {
                            DataReferencia = partida.DataReferencia,
                            IdConta = partida.IdContaContabil,
                            IdEmpresa = partida.IdEmpresa,
                            IdAnoAgricola = lancamento.IdAnoAgricola,
                            IdUnidadeDeNegocio = partida.IdUnidadeDeNegocio,
                            IdFatura = lancamento.Origem == "Fatura" ? (int?)lancamento.IdOrigem : null,
                            GrupoDoDRE = conta.GrupoDoDRE,
                            Natureza = partida.Natureza,
                            Valor = partida.Valor
                        };
            return query.ToList();
        }
    }
}
