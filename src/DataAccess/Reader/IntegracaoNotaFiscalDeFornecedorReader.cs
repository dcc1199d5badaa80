/*
 * Reads the integration records linked to a supplier invoice, projecting a database view into DTOs
 * and returning one invoice's records in date order.
 */
using DataAccess.Context;
using DataAccess.DBView;
using DataTransfer.DTO;
using DataTransfer.Filtros;
using Domain;
using Domain.FornecedorBO;
using Domain.Vendas;
using Domain.Vendas.TarefasDoContrato;
using Infra.Exceptions.Validacoes;
using System.Collections.Generic;
using System.Linq;
using static DataTransfer.Helpers.LambdaExpressionHelper;
using static DataTransfer.Ordenacoes;

namespace DataAccess.Reader
{
    public class IntegracaoDeNotaFiscalDeFornecedorReader : BasicReader
    {
        /// <summary>
        /// Private deferred projection; ListaIntegracoesDaNota composes its filter and ordering
        /// onto it before it executes.
        /// </summary>
        private IQueryable<IntegracaoDeNotaFiscalDeFornecedorDTO> QueryIntegracoes =>
            from integracao in Db.GetTable<IntegracaoDeNotaFiscalDeFornecedorDBView>()
            select new IntegracaoDeNotaFiscalDeFornecedorDTO
            {
                Data = integracao.Data,
                DataVencimento = integracao.DataVencimento,
                Id = integracao.Id,
                IdNotaFiscal = integracao.IdNotaFiscal,
                IdObjeto = integracao.IdObjeto,
                TipoDeIntegracao = integracao.TipoDeIntegracao,
                Valor = integracao.Valor,
                ValorDoObjeto = integracao.ValorDoObjeto,
                ValorPago = integracao.ValorPago,
            };

        /// <summary>
        /// The query executes once, at ToList, and returns an empty list when the invoice has no
        /// integrations. Records with the same Data have no defined order among themselves.
        /// </summary>
        public List<IntegracaoDeNotaFiscalDeFornecedorDTO> ListaIntegracoesDaNota(int idNota)
        {
            var query = QueryIntegracoes;
            query = query.Where(i => i.IdNotaFiscal == idNota);
            query = query.OrderBy(i => i.Data);
            return query.ToList();
        }
    }
}
