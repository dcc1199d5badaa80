/*
 * Builds the list of payable accounts together with their origins. Payments are first summed per
 * account as a query, the accounts query is built from it, and origins from two sources are merged
 * and indexed by account id. The accounts are then turned into DTOs, and each DTO receives the
 * origins that share its id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess;
using Domain.entity;
using Constants;
using DataAccess.DBView;
using DataTransfer.DTO;
using static DataTransfer.DTO.ContaAPagarComOrigensDTO;
using static Constants.ConstTipoOrigem;
using Domain.dto;

namespace DataAccess.Reader
{
    public partial class ContaAPagarComOrigensReader : BasicReader
    {
        public List<ContaAPagarComOrigensDTO> ListaContasAPagarComOrigens()
        {
            var pagamentos = recuperaPagamentos();

            var query = recuperaContasAPagar(pagamentos);

            // ToLookup groups the merged origins by IdContaAPagar, so each account later finds its
            // own origins in one lookup instead of scanning the whole list.
            var origens = recuperaOrigens(query).Union(recuperaOrigensAntigas(query)).ToLookup(o => o.IdContaAPagar);

            // query.ToList() runs the accounts query once, and AsQueryable wraps that in-memory
            // result, so building the DTOs works on the loaded rows rather than querying the
            // accounts again.
            return anexaOrigens(montaDTOs(query.ToList().AsQueryable(), pagamentos).ToList(), origens);
        }

        /// <summary>
        /// Collapses payments to one row per account, holding the latest payment date and the sum
        /// of each amount; for example, payments of 100 and 50 on the same account give ValorPago
        /// 150 and the later of the two dates.
        /// </summary>
        IQueryable<PagamentoDeTituloDBView> recuperaPagamentos()
        {
            return from pagamento in Db.GetTable<PagamentoDeTitulo>()
                   group pagamento by pagamento.IdContaAPagar into grupo
                   select new PagamentoDeTituloDBView
                   {
                       IdContaAPagar = grupo.Key,
                       DataDoUltimoPagamento = grupo.Max(r => r.DataPagamento),
                       ValorPrincipal = grupo.Sum(r => r.ValorPrincipal),
                       ValorDosJuros = grupo.Sum(r => r.ValorDosJuros),
                       ValorDaMulta = grupo.Sum(r => r.ValorDaMulta),
                       ValorDeOutrosAcrescimos = grupo.Sum(r => r.ValorDeOutrosAcrescimos),
                       ValorDaVariacaoCambial = grupo.Sum(r => r.ValorDaVariacaoCambial),
                       ValorDosDescontos = grupo.Sum(r => r.ValorDosDescontos),
                       ValorPago = grupo.Sum(r => r.ValorPago),
                   };
        }

        /// <summary>
        /// Accounts whose Origem is "Importação" get a built origin: IdCliente 0, the emission
        /// date, the observations as description and the principal as total. ToList runs this query
        /// immediately.
        /// </summary>
        List<ContaAPagarComOrigensDTO.Origem> recuperaOrigensAntigas(IQueryable<ContaAPagar> queryContasAPagar)
        {
            var origens = from contaAPagar in queryContasAPagar
                          where contaAPagar.Origem == "Importação"
                          select new ContaAPagarComOrigensDTO.Origem
                          {
                              DataEntrada = contaAPagar.DataEmissao.Value,
                              Descricao = contaAPagar.Observacoes,
                              IdCliente = 0,
                              IdContaAPagar = contaAPagar.Id,
                              ValorTotal = contaAPagar.ValorPrincipal
                          };

            return origens.ToList();
        }

        List<ContaAPagarComOrigensDTO> anexaOrigens(List<ContaAPagarComOrigensDTO> contasAPagar, ILookup<int, Origem> origens)
        {
            var lista = new List<ContaAPagarComOrigensDTO>();
            foreach (var contaAPagar in contasAPagar)
            {
                lista.Add(contaAPagar);

                // Accounts with no entry in the lookup receive an empty list, so Origens is never
                // null after this loop.
                contaAPagar.Origens = origens.Contains(contaAPagar.Id) ? origens[contaAPagar.Id].ToList() : new List<Origem>();
            }
            return lista;
        }
    }
}
