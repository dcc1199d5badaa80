using System.Collections.Generic;
using System.Linq;
using Constants.VO;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class DepreciacoesReader
    {
        /// <summary>
        /// The depreciations booked for the filter's period (the agricultural year for the yearly frequency, the reference date for
        /// the monthly one) on the assets of the given companies, with the asset's data.
        /// </summary>
        private IQueryable<DepreciacoesDTO.Item> recuperaItens(List<int> idsEmpresas, FiltroDepreciacoesDTO filtro)
        {
            var idTipo = TipoDeMovimentoDeImobilizadoVO.Depreciacao.Id;
            var movimentos = Db.GetTable<MovimentoDeImobilizadoEntity>().Where(m => m.IdTipo == idTipo);
            movimentos = filtro.IsFrequenciaAnual
                ? movimentos.Where(m => m.IdAnoAgricola == filtro.IdAnoAgricola)
                : movimentos.Where(m => m.DataDeReferencia == filtro.DataDeReferencia);

            return from movimento in movimentos
                   join item in Db.GetTable<ItemDeImobilizadoEntity>() on movimento.IdItem equals item.Id
                   where idsEmpresas.Contains(item.IdEmpresa)
                   orderby item.Codigo, item.Id
                   select new DepreciacoesDTO.Item
                   {
                       IdItem = item.Id,
                       IdEmpresa = item.IdEmpresa,
                       Codigo = item.Codigo,
                       Descricao = item.Descricao,
                       DataDeAquisicao = item.DataDeAquisicao,
                       ValorDeAquisicao = item.ValorDeAquisicao,
                       VidaUtil = item.VidaUtil,
                       DataDoMovimento = movimento.DataDoMovimento,
                       ValorContabilizado = movimento.Valor
                   };
        }
    }
}
