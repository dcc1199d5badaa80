/*
 * Exposes a query of every ContaAReceber row as a ContaAReceberBO, left open so callers can add
 * filters, ordering or paging before anything is read.
 */
using System.Linq;
using Domain;
using Domain.entity;

namespace DataAccess.Repository
{
    public partial class ContaAReceberRepository
    {
        /// <summary>
        /// Public, so code outside the class can compose on it. Each read builds a new expression
        /// and runs nothing until it is enumerated.
        /// </summary>
        public IQueryable<ContaAReceberBO> QueryContasAReceber
        {
            get
            {
                // There is no where clause, so every row in the table is included and callers must
                // apply their own filters. FaturaRepository.QueryDuplicatas reads the same table
                // but keeps only rows whose IdFatura is above zero.
                return from conta in Db.GetTable<ContaAReceber>()
                       select new ContaAReceberBO
                       {
                           // Each value is copied unchanged. The Duplicata projection in
                           // FaturaRepository maps ValorDeOutrosAcrescimosAReceber to a property
                           // named ValorDosAcrescimosAReceber, so a change to these columns may
                           // need both places updated.
                           CodigoDoTipoDeDocumento = conta.CodigoDoTipoDeDocumento,
                           DataEmissao = conta.DataEmissao,
                           DataFluxoDeCaixa = conta.DataFluxoDeCaixa,
                           DataLiquidacao = conta.DataLiquidacao,
                           DataRecebimento = conta.DataRecebimento,
                           DataVencimento = conta.DataVencimento,
                           DiasProtesto = conta.DiasProtesto,
                           Id = conta.Id,
                           IdAnoAgricola = conta.IdAnoAgricola,
                           IdCliente = conta.IdCliente,
                           IdContaCorrente = conta.IdContaCorrente,
                           IdEmpresa = conta.IdEmpresa,
                           IdFatura = conta.IdFatura,
                           IdMoeda = conta.IdMoeda,
                           IdMovimentacaoFinanceira = conta.IdMovimentacaoFinanceira,
                           IdOrigem = conta.IdOrigem,
                           IdUnidadeDeNegocio = conta.IdUnidadeDeNegocio,
                           IsProtestar = conta.IsProtestar,
                           NfEntrada = conta.NfEntrada,
                           NumeroDaDotacao = conta.NumeroDaDotacao,
                           NumeroDaLiquidacao = conta.NumeroDaLiquidacao,
                           NumeroDocumento = conta.NumeroDocumento,
                           NumeroParcela = conta.NumeroParcela,
                           Observacoes = conta.Observacoes,
                           Origem = conta.Origem,
                           Tipo = conta.Tipo,
                           ValorDaMultaAReceber = conta.ValorDaMultaAReceber,
                           ValorDaVariacaoCambial = conta.ValorDaVariacaoCambial,
                           ValorDeOutrosAcrescimosAReceber = conta.ValorDeOutrosAcrescimosAReceber,
                           ValorDosDescontosAAplicar = conta.ValorDosDescontosAAplicar,
                           ValorDosJurosAReceber = conta.ValorDosJurosAReceber,
                           ValorPrincipal = conta.ValorPrincipal,
                           TimeStamp = conta.TimeStamp
                       };
            }
        }
    }
}
