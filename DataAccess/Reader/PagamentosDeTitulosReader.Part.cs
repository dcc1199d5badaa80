/*
 * Builds the payments-of-titles listing in steps. ConsultaPagamentos queries the payments into
 * pagamentos.Itens, and ConsultaItens and PreencheContasCorrentes then read Itens to fill in
 * names. Those two must run after it. Each name lookup is one query per table over the distinct
 * ids, followed by dictionary lookups in memory.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class PagamentosDeTitulosReader
    {
        /// <summary>The payments of titles (contas a pagar) in the filter's period, companies, bank accounts and suppliers.</summary>
        private void ConsultaPagamentos(FiltroDePagamentosDeTitulosDTO filtro, PagamentosDeTitulosDTO pagamentos)
        {
            // The allowed companies are the starting set. A company filter can only narrow it by
            // intersection, so an empty intersection returns no payments.
            var idsEmpresas = new Repository.EmpresaRepository().ListaIdsDasEmpresasPermitidas();
            if (filtro.IdsEmpresas != null && filtro.IdsEmpresas.Any())
                idsEmpresas = idsEmpresas.Intersect(filtro.IdsEmpresas).ToList();
            // A null account or supplier list means that filter is not applied.
            var idsContas = filtro.IdsContasCorrentes ?? new List<int>();
            var idsFornecedores = filtro.IdsFornecedores ?? new List<int>();
            // A null period falls back to a new PeriodoDTO, and its ConsiderarDataInicial and
            // ConsiderarDataFinal flags decide whether each bound is used.
            var periodo = filtro.Periodo ?? new PeriodoDTO();
            var dataInicial = periodo.DataInicial.Date;
            // The exclusive upper bound is the next midnight. DataFinal 10 Jun 15:00 keeps
            // payments before 11 Jun 00:00.
            var dataFinal = periodo.DataFinal.Date.AddDays(1);

            // Each optional clause is true when its filter is empty or off. A payment with no bank
            // account is excluded only when an account filter is given.
            var query =
                from pagamento in Db.GetTable<PagamentoDeTitulo>()
                join conta in Db.GetTable<ContaAPagar>() on pagamento.IdContaAPagar equals conta.Id
                where idsEmpresas.Contains(conta.IdEmpresa)
                      && (!periodo.ConsiderarDataInicial || pagamento.DataPagamento >= dataInicial)
                      && (!periodo.ConsiderarDataFinal || pagamento.DataPagamento < dataFinal)
                      && (!idsContas.Any() || pagamento.IdContaCorrente != null && idsContas.Contains(pagamento.IdContaCorrente.Value))
                      && (!idsFornecedores.Any() || idsFornecedores.Contains(conta.IdFornecedor))
                orderby pagamento.DataPagamento, conta.NumeroDocumento, pagamento.Id
                select new PagamentosDeTitulosDTO.Item
                {
                    Id = pagamento.Id, IdContaAPagar = conta.Id, IdEmpresa = conta.IdEmpresa, IdFornecedor = conta.IdFornecedor, IdContaCorrente = pagamento.IdContaCorrente,
                    NumeroDocumento = conta.NumeroDocumento, NumeroParcela = conta.NumeroParcela, FormaPagamento = pagamento.FormaPagamento,
                    DataVencimento = conta.DataVencimento, DataPagamento = pagamento.DataPagamento, ValorPrincipal = pagamento.ValorPrincipal,
                    ValorDosJuros = pagamento.ValorDosJuros, ValorDaMulta = pagamento.ValorDaMulta, ValorDeOutrosAcrescimos = pagamento.ValorDeOutrosAcrescimos,
                    ValorDaVariacaoCambial = pagamento.ValorDaVariacaoCambial, ValorDosDescontos = pagamento.ValorDosDescontos, ValorPago = pagamento.ValorPago
                };
            // The query runs here, ordered by payment date, document number and payment id.
            pagamentos.Itens = query.ToList();
        }

        /// <summary>The company and the supplier (name, CPF, CNPJ) of each payment's title.</summary>
        private void ConsultaItens(FiltroDePagamentosDeTitulosDTO filtro, PagamentosDeTitulosDTO pagamentos)
        {
            // Distinct ids keep each lookup query to one row per company or supplier.
            var idsEmpresas = pagamentos.Itens.Select(i => i.IdEmpresa).Distinct().ToList();
            var idsFornecedores = pagamentos.Itens.Select(i => i.IdFornecedor).Distinct().ToList();
            var empresas = Db.GetTable<EmpresaEntity>().Where(e => idsEmpresas.Contains(e.Id)).ToDictionary(e => e.Id, e => e.Nome);
            var fornecedores = Db.GetTable<ClienteFornecedorEntity>().Where(f => idsFornecedores.Contains(f.Id))
                .Select(f => new { f.Id, f.Nome, f.Cpf, f.Cnpj }).ToDictionary(f => f.Id);
            foreach (var item in pagamentos.Itens)
            {
                // Indexing throws KeyNotFoundException if a payment's company or supplier has no
                // row in the looked-up table.
                item.NomeDaEmpresa = empresas[item.IdEmpresa];
                var fornecedor = fornecedores[item.IdFornecedor];
                item.NomeDoFornecedor = fornecedor.Nome;
                item.CpfDoFornecedor = fornecedor.Cpf;
                item.CnpjDoFornecedor = fornecedor.Cnpj;
            }
        }

        /// <summary>The name of the bank account each payment left from.</summary>
        private void PreencheContasCorrentes(PagamentosDeTitulosDTO pagamentos)
        {
            // Payments without a bank account are skipped both in the id list and in the loop
            // below, so their NomeDaContaCorrente stays unset.
            var ids = pagamentos.Itens.Where(i => i.IdContaCorrente != null).Select(i => i.IdContaCorrente.Value).Distinct().ToList();
            var nomes = Db.GetTable<ContaCorrenteEntity>().Where(c => ids.Contains(c.Id)).ToDictionary(c => c.Id, c => c.Nome);
            foreach (var item in pagamentos.Itens.Where(i => i.IdContaCorrente != null))
                item.NomeDaContaCorrente = nomes[item.IdContaCorrente.Value];
        }
    }
}
