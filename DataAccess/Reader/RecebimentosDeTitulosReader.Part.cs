/*
 * Builds the query for the receipts-of-titles report in steps that share the Itens field.
 * InicializaQueries must run first to set the base query. Each AplicaFiltros method then wraps
 * Itens in another Where, so their conditions add up. The only database read happens in the
 * client-term filter, which loads candidate rows, matches them in memory and turns the matching
 * ids back into a query filter.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class RecebimentosDeTitulosReader
    {
        /// <summary>The receipts the report lists, narrowed by the filter's steps.</summary>
        private IQueryable<RecebimentosDeTitulosDTO.Item> Itens;

        /// <summary>Every receipt of a title of the companies the user may see, with its title, client, company and bank account.</summary>
        private void InicializaQueries(FiltroDeRecebimentosDeTitulosDTO filtro)
        {
            // The permitted company ids are read once here and held in the query as a list.
            // Receipts whose title belongs to another company never enter Itens, whatever the
            // later filters say.
            var idsPermitidos = new Repository.EmpresaRepository().ListaIdsDasEmpresasPermitidas();
            // The bank-account join is a left join, so a receipt with no IdContaCorrente, or with
            // no matching account, still appears with NomeDaContaCorrente null. The other joins
            // are inner.
            Itens =
                from recebimento in Db.GetTable<RecebimentoDeTitulo>()
                join conta in Db.GetTable<ContaAReceber>() on recebimento.IdContaAReceber equals conta.Id
                join cliente in Db.GetTable<ClienteFornecedorEntity>() on conta.IdCliente equals cliente.Id
                join empresa in Db.GetTable<EmpresaEntity>() on conta.IdEmpresa equals empresa.Id
                join contaCorrente in Db.GetTable<ContaCorrenteEntity>() on recebimento.IdContaCorrente equals contaCorrente.Id into contasCorrentes
                from contaCorrente in contasCorrentes.DefaultIfEmpty()
                where idsPermitidos.Contains(conta.IdEmpresa)
                orderby recebimento.DataRecebimento, conta.NumeroDocumento, recebimento.Id
                select new RecebimentosDeTitulosDTO.Item
                {
                    Id = recebimento.Id, IdContaAReceber = conta.Id, IdEmpresa = conta.IdEmpresa, NomeDaEmpresa = empresa.Nome,
                    IdCliente = conta.IdCliente, NomeDoCliente = cliente.Nome, CpfDoCliente = cliente.Cpf, CnpjDoCliente = cliente.Cnpj,
                    IdContaCorrente = recebimento.IdContaCorrente, NomeDaContaCorrente = contaCorrente.Nome,
                    NumeroDocumento = conta.NumeroDocumento, NumeroParcela = conta.NumeroParcela, DataVencimento = conta.DataVencimento,
                    DataRecebimento = recebimento.DataRecebimento, ValorPrincipal = recebimento.ValorPrincipal, ValorDosJuros = recebimento.ValorDosJuros,
                    ValorDaMulta = recebimento.ValorDaMulta, ValorDeOutrosAcrescimos = recebimento.ValorDeOutrosAcrescimos,
                    ValorDaVariacaoCambial = recebimento.ValorDaVariacaoCambial, ValorDosDescontos = recebimento.ValorDosDescontos, ValorRecebido = recebimento.ValorRecebido
                };
        }

        /// <summary>Period of receipt, companies and bank accounts.</summary>
        private void AplicaFiltrosGerais(FiltroDeRecebimentosDeTitulosDTO filtro)
        {
            // Each bound applies only when the period exists and its flag is set. The end bound
            // stops before the next midnight, so any DataFinal on day 10 keeps receipts through
            // the end of day 10.
            var periodo = filtro.Periodo;
            if (periodo != null && periodo.ConsiderarDataInicial)
                Itens = Itens.Where(i => i.DataRecebimento >= periodo.DataInicial.Date);
            if (periodo != null && periodo.ConsiderarDataFinal)
                Itens = Itens.Where(i => i.DataRecebimento < periodo.DataFinal.Date.AddDays(1));
            var idsEmpresas = filtro.IdsEmpresas ?? new List<int>();
            // A null or empty company list adds no filter, leaving only the permitted companies.
            if (idsEmpresas.Any())
                Itens = Itens.Where(i => idsEmpresas.Contains(i.IdEmpresa));
            var idsContas = filtro.IdsContasCorrentes ?? new List<int>();
            // Once a bank-account list is given, receipts with no bank account drop out.
            if (idsContas.Any())
                Itens = Itens.Where(i => i.IdContaCorrente != null && idsContas.Contains(i.IdContaCorrente.Value));
        }

        /// <summary>Receipts holding any of the parts asked for (interest, fine, other additions, exchange variation, discounts).</summary>
        private void AplicaFiltrosComposicoesDoRecebimento(FiltroDeRecebimentosDeTitulosDTO filtro)
        {
            // An empty selection means no filter. Otherwise, entries are matched against the exact
            // labels below, so a list holding only other labels sets every flag false and the
            // filter removes all rows.
            var composicoes = filtro.Composicoes ?? new List<string>();
            if (!composicoes.Any())
                return;
            bool juros = composicoes.Contains("Juros"), multa = composicoes.Contains("Multa"), outros = composicoes.Contains("Outros acréscimos"),
                variacao = composicoes.Contains("Variação cambial"), descontos = composicoes.Contains("Descontos");
            // && binds tighter than ||, so each pair reads as "flag and nonzero value". A receipt
            // with Juros selected and ValorDosJuros of 15 passes even when every other part is 0.
            Itens = Itens.Where(i => juros && i.ValorDosJuros != 0 || multa && i.ValorDaMulta != 0 || outros && i.ValorDeOutrosAcrescimos != 0
                                     || variacao && i.ValorDaVariacaoCambial != 0 || descontos && i.ValorDosDescontos != 0);
        }

        /// <summary>Receipts whose client's name, CPF or CNPJ holds any of the terms given.</summary>
        private void AplicaFiltroDeNomesClientesFornecedoresENomesECpfsECnpjsSacadosEmItens(FiltroDeRecebimentosDeTitulosDTO filtro)
        {
            // Blank terms are dropped and the rest are trimmed. If none are left, the filter is
            // skipped.
            var termos = (filtro.NomesCpfsECnpjs ?? new List<string>()).Where(t => !string.IsNullOrWhiteSpace(t)).Select(t => t.Trim()).ToList();
            if (!termos.Any())
                return;
            // The name, CPF and CNPJ of every row still in Itens are loaded so that Contem can run
            // in memory. Only the ids of the matching rows are kept, and the next step turns them
            // back into a database filter.
            var ids = Itens.Select(i => new { i.Id, i.NomeDoCliente, i.CpfDoCliente, i.CnpjDoCliente }).ToList()
                .Where(i => termos.Any(t => Contem(i.NomeDoCliente, t) || Contem(i.CpfDoCliente, t) || Contem(i.CnpjDoCliente, t)))
                .Select(i => i.Id).ToList();
            Itens = Itens.Where(i => ids.Contains(i.Id));
        }

        /// <summary>
        /// A term matches when it appears anywhere in the value, ignoring case. A term with no
        /// letters also matches when its digits appear within the value's digits, so punctuation on
        /// either side is ignored: 12.345 matches 123.456.789-00 because 12345 lies inside
        /// 12345678900. A null value never matches, and a term made only of punctuation relies on
        /// the first test alone.
        /// </summary>
        static bool Contem(string valor, string termo) =>
            valor != null && (valor.IndexOf(termo, System.StringComparison.OrdinalIgnoreCase) >= 0
                              || !termo.Any(char.IsLetter) && Digitos(termo).Length > 0 && Digitos(valor).Contains(Digitos(termo)));

        /// <summary>
        /// Keeps only the digit characters, in order: "01.234/0001-56" becomes "01234000156".
        /// </summary>
        static string Digitos(string texto) => new string(texto.Where(char.IsDigit).ToArray());
    }
}
