using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class HistoricoDeLavouraReader
    {
        /// <summary>
        /// The inputs applied on the crop field (view_aplicacaoDeInsumos: by order of service, requisition or application sheet),
        /// one line each with the input's name, its value and that value per unit of the field's area.
        /// </summary>
        private List<HistoricoDeLavouraDTO.Detalhe> carregaAplicacoesDeInsumos(int idLavoura, decimal area)
        {
            return (from a in QueryTable<AplicacaoDeInsumoDBView>()
                    join item in Db.GetTable<ItemDeEstoqueEntity>() on a.IdItemDeEstoque equals item.Id
                    where a.IdLavoura == idLavoura
                    orderby a.Data
                    select new { a, item.Nome }).ToList()
                   .Select(x => new HistoricoDeLavouraDTO.Detalhe
                   {
                       Data = x.a.Data,
                       DataDaOperacao = x.a.Data,
                       Descricao = x.Nome,
                       IdItemDeEstoque = x.a.IdItemDeEstoque,
                       Origem = x.a.Origem,
                       IdOrigem = x.a.IdOrigem,
                       ValorTotal = x.a.Valor,
                       ValorPorUnidadeDeArea = area == 0 ? 0 : decimal.Round(x.a.Valor / area, 2)
                   }).ToList();
        }
    }
}
