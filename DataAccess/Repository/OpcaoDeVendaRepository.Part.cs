/*
 * Builds queries over OpcaoDeVendaEntity mapped to OpcaoDeVendaDTO: queryOpcoes is the shared
 * projection, which also derives three status flags from two dates, and recuperaOpcoes and
 * recuperaOpcao narrow it. All results stay unexecuted queries.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public partial class OpcaoDeVendaRepository
    {
        /// <summary>Opções do ano agrícola vendidas pelas empresas permitidas ao usuário (o vendedor é a empresa).</summary>
        private IQueryable<OpcaoDeVendaDTO> recuperaOpcoes(int idAnoAgricola, List<int> idsDasEmpresasPermitidas)
        {
            // An empty id list matches no option. DataDaOpcao then Id keeps same-day options in a
            // fixed order.
            return queryOpcoes.Where(o => o.IdAnoAgricola == idAnoAgricola && idsDasEmpresasPermitidas.Contains(o.IdVendedor))
                .OrderBy(o => o.DataDaOpcao).ThenBy(o => o.Id);
        }

        /// <summary>
        /// Returns a query, not an object; an unknown id yields no rows.
        /// </summary>
        private IQueryable<OpcaoDeVendaDTO> recuperaOpcao(int idOpcao)
        {
            return queryOpcoes.Where(o => o.Id == idOpcao);
        }

        private IQueryable<OpcaoDeVendaDTO> queryOpcoes
        {
            get
            {
                return from o in Db.GetTable<OpcaoDeVendaEntity>()
                       select new OpcaoDeVendaDTO
                       {
                           // Exactly one status flag is true, and a cancellation date wins: both
                           // dates set gives Cancelada only, only DataDoExercicio gives Exercida,
                           // and neither date gives AExercer.
                           Id = o.Id,
                           TimeStamp = o.TimeStamp,
                           DataDaOpcao = o.DataDaOpcao,
                           DataDoCancelamento = o.DataDoCancelamento,
                           DataDoExercicio = o.DataDoExercicio,
                           IdAnoAgricola = o.IdAnoAgricola,
                           IdComprador = o.IdComprador,
                           IdMoeda = o.IdMoeda,
                           IdProduto = o.IdProduto,
                           IdUnidadeDeNegocio = o.IdUnidadeDeNegocio,
                           IdVendedor = o.IdVendedor,
                           Preco = o.Preco,
                           Quantidade = o.Quantidade,
                           TaxaDeDescontos = o.TaxaDeDescontos,
                           Cancelada = o.DataDoCancelamento != null,
                           Exercida = o.DataDoCancelamento == null && o.DataDoExercicio != null,
                           AExercer = o.DataDoCancelamento == null && o.DataDoExercicio == null,
                       };
            }
        }
    }
}
