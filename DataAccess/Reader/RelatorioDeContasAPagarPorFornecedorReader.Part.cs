/*
 * Builds the detail lines of the accounts-payable-by-supplier report. One query joins each payable
 * to its supplier, keeps the requested kinds, subtracts the principal already paid and appends the
 * open rows to the report's Details.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class RelatorioDeContasAPagarPorFornecedorReader : BasicReader
    {
        /// <summary>Uma linha por conta a pagar em aberto (principal menos o principal já pago) das empresas permitidas, só previsões e/ou títulos conforme pedido, por fornecedor e vencimento.</summary>
        private void montaDetalhes(ContasAPagarPorFornecedorDTO relatorio, bool previsao, bool titulo)
        {
            // The paid principal is summed as decimal? and coalesced to 0, so a payable with no
            // payments keeps its full principal. A payable of 1000 with payments of 300 and 700
            // nets 0 and is dropped. With both flags false, no row passes the type filter.
            var detalhes = from conta in Db.ContasAPagar
                           join fornecedor in Db.GetTable<ClienteFornecedorEntity>() on conta.IdFornecedor equals fornecedor.Id
                           where (previsao && conta.Tipo == "Previsao") || (titulo && conta.Tipo == "Titulo")
                           let pago = Db.GetTable<PagamentoDeTitulo>().Where(p => p.IdContaAPagar == conta.Id).Sum(p => (decimal?)p.ValorPrincipal) ?? 0
                           where conta.ValorPrincipal - pago > 0
                           orderby fornecedor.Nome, conta.DataVencimento, conta.Id
                           select new ContasAPagarPorFornecedorDetailDTO
                           {
                               IdContaAPagar = conta.Id, IdFornecedor = conta.IdFornecedor, NomeDoFornecedor = fornecedor.Nome, Tipo = conta.Tipo,
                               NumeroDocumento = conta.NumeroDocumento, NumeroParcela = conta.NumeroParcela, DataVencimento = conta.DataVencimento,
                               Caption = conta.NumeroDocumento, Valor = conta.ValorPrincipal - pago
                           };
            // ToList runs the query once, before any row is added to the report.
            foreach (var detalhe in detalhes.ToList())
                relatorio.Details.Add(detalhe);
        }
    }
}
