/*
 * Provides three lookups for the payables listing: open titles picked by the filter, supplier
 * advance balances, and the checked status of payroll sheets behind titles. All three read the
 * repository's permitted companies or the filter fields, which must be set before the calls. Only
 * the titles query ends in a list of DTOs ready for display; the payroll lookup stays a deferred
 * query.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class ContasAPagarReader
    {
        /// <summary>The titles of the permitted companies the filter picks that still have principal to pay.</summary>
        private List<ContasAPagarDTO.Item> recuperaContasAPagar()
        {
            // Starts from the permitted companies and, when IsFiltrarEmpresas is set, keeps only
            // those selected. Selecting none with the filter on therefore yields no titles.
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas().Where(id => !filtro.IsFiltrarEmpresas || filtro.IdsEmpresas.Contains(id)).ToList();
            // A null supplier list becomes empty. With IsFiltrarFornecedores set, an empty list
            // then matches no title.
            var idsFornecedores = filtro.IdsFornecedores ?? new List<int>();
            // A null period becomes a default PeriodoDTO, so the date checks below always have an
            // object to read.
            var vencimento = filtro.PeriodoDeVencimento ?? new PeriodoDTO();
            // A due date bound applies only when both the period filter and that bound's own flag
            // are on, and it is inclusive on the date part. The remainder test is != 0, not > 0,
            // so an overpaid title stays listed: 500 principal with 600 paid leaves −100. A title
            // with no payments keeps its full principal.
            return (
                from conta in Db.GetTable<ContaAPagar>()
                join empresa in Db.GetTable<EmpresaEntity>() on conta.IdEmpresa equals empresa.Id
                join fornecedor in Db.GetTable<ClienteFornecedorEntity>() on conta.IdFornecedor equals fornecedor.Id
                where idsEmpresas.Contains(conta.IdEmpresa) && (!filtro.IsFiltrarFornecedores || idsFornecedores.Contains(conta.IdFornecedor)) &&
                      (!filtro.IsFiltrarPeriodoDeVencimento || !vencimento.ConsiderarDataInicial || conta.DataVencimento >= vencimento.DataInicial.Date) &&
                      (!filtro.IsFiltrarPeriodoDeVencimento || !vencimento.ConsiderarDataFinal || conta.DataVencimento <= vencimento.DataFinal.Date)
                let pago = Db.GetTable<PagamentoDeTitulo>().Where(p => p.IdContaAPagar == conta.Id).Sum(p => (decimal?)p.ValorPrincipal) ?? 0
                where conta.ValorPrincipal - pago != 0
                select new ContasAPagarDTO.Item
                {
                    // The principal paid is carried beside the principal so the caller can derive
                    // the balance.
                    Id = conta.Id, IdEmpresa = conta.IdEmpresa, NomeDaEmpresa = empresa.Nome, IdFornecedor = conta.IdFornecedor, NomeDoFornecedor = fornecedor.Nome,
                    CnpjDoFornecedor = fornecedor.Cnpj, Tipo = conta.Tipo, Origem = conta.Origem, IdOrigem = conta.IdOrigem, NumeroDocumento = conta.NumeroDocumento,
                    NumeroParcela = conta.NumeroParcela, NumeroDoPedido = conta.NumeroDoPedido, DataEmissao = conta.DataEmissao, DataVencimento = conta.DataVencimento,
                    FormaDeCobranca = conta.FormaDeCobranca, Observacoes = conta.Observacoes, ValorPrincipal = conta.ValorPrincipal, ValorPrincipalPago = pago
                }).ToList();
        }

        /// <summary>The open advances paid to suppliers in the permitted companies.</summary>
        private List<SaldoDeAdiantamento> recuperaAdiantamentos()
        {
            // Advances are limited to the permitted companies only; the listing filter is not
            // applied here.
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            // The first Select runs in the database and fetches only three columns of non-zero
            // balances. The second maps them in memory, with the titular becoming the supplier id
            // and the CNPJ root becoming Cnpj.
            return Db.GetTable<SaldoDeAdiantamentosPorFornecedorDBView>().Where(s => idsEmpresas.Contains(s.IdEmpresa) && s.Valor != 0)
                     .Select(s => new { s.IdTitular, s.RaizDoCnpj, s.Valor }).ToList()
                     .Select(s => new SaldoDeAdiantamento { IdFornecedor = s.IdTitular, Cnpj = s.RaizDoCnpj, Valor = s.Valor }).ToList();
        }

        /// <summary>Whether the payroll sheet behind each payroll title was checked.</summary>
        private IQueryable<SituacaoDeConferenciaDeFolhaDePagamento> recuperaSituacaoDeConferenciaDasFolhasDePagamento() =>
            from compromisso in Db.GetTable<CompromissoDeFolhaDePagamentoEntity>()
            join folha in Db.GetTable<FolhaDePagamentoEntity>() on compromisso.IdFolha equals folha.Id
            where compromisso.IdContaAPagar != null
            select new SituacaoDeConferenciaDeFolhaDePagamento { IdContaAPagar = compromisso.IdContaAPagar.Value, IdFolha = folha.Id, IsConferida = folha.IsConferida };
    }
}
