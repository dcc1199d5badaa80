/*
 * Builds one query of financing installments and narrows it step by step, all through the shared
 * field Itens. InicializaQueries must run before any filter method, because each filter adds a
 * Where to whatever Itens already holds. Every filter is skipped when its list or period is null
 * or empty, so an empty filter lists all installments of the allowed companies. The name and
 * bank-account filters first load a list of title ids and then narrow the query to those ids.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class RelatorioDeFinanciamentosReader
    {
        /// <summary>The installments the report lists, narrowed by the filter's steps.</summary>
        private IQueryable<RelatorioDeFinanciamentosDTO.Parcela> Itens;

        /// <summary>Every title payable of a financing contract of the companies the user may see, with its contract, lender, crop year, currency,
        /// business unit (from the title, or else from the contract) and the contract's rural property.</summary>
        private void InicializaQueries(FiltroDoRelatorioDeFinanciamentosDTO filtro)
        {
            // The allowed company ids are loaded into a list before the query is built, so the
            // later Contains compares against this list.
            var idsPermitidos = new Repository.EmpresaRepository().ListaIdsDasEmpresasPermitidas();
            // Only composes the query; nothing runs until Itens is enumerated. The inner joins
            // drop titles that lack a contract, company or supplier row. The left joins keep
            // titles with no year, currency, unit or property, and those names then read null.
            Itens =
                from conta in Db.GetTable<ContaAPagar>()
                join contrato in Db.GetTable<ContratoDeFinanciamentoEntity>() on conta.IdContratoDeFinanciamento equals (int?)contrato.Id
                join empresa in Db.GetTable<EmpresaEntity>() on conta.IdEmpresa equals empresa.Id
                join fornecedor in Db.GetTable<ClienteFornecedorEntity>() on conta.IdFornecedor equals fornecedor.Id
                join ano in Db.GetTable<AnoAgricolaEntity>() on conta.IdAnoAgricola equals ano.Id into anos
                from ano in anos.DefaultIfEmpty()
                join moeda in Db.GetTable<MoedaEntity>() on conta.IdMoeda equals moeda.Id into moedas
                from moeda in moedas.DefaultIfEmpty()
                let idUnidade = conta.IdUnidadeDeNegocio ?? contrato.IdUnidadeDeNegocio
                join unidade in Db.GetTable<UnidadeDeNegocioEntity>() on idUnidade equals (int?)unidade.Id into unidades
                from unidade in unidades.DefaultIfEmpty()
                join imovel in Db.GetTable<ImovelRuralEntity>() on contrato.IdImovelRural equals (int?)imovel.Id into imoveis
                from imovel in imoveis.DefaultIfEmpty()
                where idsPermitidos.Contains(conta.IdEmpresa)
                orderby conta.DataVencimento, contrato.NumeroDoContrato, conta.Id
                select new RelatorioDeFinanciamentosDTO.Parcela
                {
                    // When the unit or property join finds no row, the explicit check makes its Id
                    // null instead of reading it from the missing row.
                    Id = conta.Id, IdContrato = contrato.Id, NumeroDoContrato = contrato.NumeroDoContrato, NumeroParcela = conta.NumeroParcela,
                    DataVencimento = conta.DataVencimento, FormaDeCobranca = conta.FormaDeCobranca ?? contrato.FormaDeCobranca,
                    ValorPrincipal = conta.ValorPrincipal, ValorDosJuros = conta.ValorDosJurosProvisionados, ValorPago = conta.ValorPago,
                    IdEmpresa = conta.IdEmpresa, NomeDaEmpresa = empresa.Nome, IdFornecedor = conta.IdFornecedor, NomeDoFornecedor = fornecedor.Nome,
                    CpfDoFornecedor = fornecedor.Cpf, CnpjDoFornecedor = fornecedor.Cnpj, IdAnoAgricola = conta.IdAnoAgricola, NomeDoAnoAgricola = ano.AnoFormatado,
                    IdMoeda = conta.IdMoeda, NomeDaMoeda = moeda.Nome, IdUnidadeDeNegocio = unidade == null ? (int?)null : unidade.Id, NomeDaUnidadeDeNegocio = unidade.Nome,
                    IdImovelRural = imovel == null ? (int?)null : imovel.Id, MatriculaDoImovel = imovel.Matricula, NomeDoImovel = imovel.Nome
                };
        }

        /// <summary>Period of the due dates.</summary>
        private void AplicaFiltrosGerais(FiltroDoRelatorioDeFinanciamentosDTO filtro)
        {
            var periodo = filtro.Periodo;
            // Each bound applies only when its own flag is set, so a period can be open on either
            // side.
            if (periodo != null && periodo.ConsiderarDataInicial)
                Itens = Itens.Where(i => i.DataVencimento >= periodo.DataInicial.Date);
            // Compares against midnight of the next day, so any time on the final date counts: a
            // final date of the 31st at 15:00 gives a limit of the 1st at 00:00, which includes
            // the 31st at 23:59.
            if (periodo != null && periodo.ConsiderarDataFinal)
                Itens = Itens.Where(i => i.DataVencimento < periodo.DataFinal.Date.AddDays(1));
        }

        /// <summary>Installments whose lender's name holds any of the names given.</summary>
        private void AplicaFiltroDeNomeDoFornecedorEmItens(FiltroDoRelatorioDeFinanciamentosDTO filtro)
        {
            // Blank names are dropped and the rest trimmed: [" abc ", ""] becomes ["abc"].
            var nomes = (filtro.NomesDosFornecedores ?? new List<string>()).Where(n => !string.IsNullOrWhiteSpace(n)).Select(n => n.Trim()).ToList();
            if (!nomes.Any())
                return;
            // The current installments are loaded with their lender names and matched in memory by
            // case-insensitive substring, so "abc" matches "ABC Ltda".
            var ids = Itens.Select(i => new { i.Id, i.NomeDoFornecedor }).ToList()
                .Where(i => i.NomeDoFornecedor != null && nomes.Any(n => i.NomeDoFornecedor.IndexOf(n, System.StringComparison.OrdinalIgnoreCase) >= 0))
                .Select(i => i.Id).ToList();
            Itens = Itens.Where(i => ids.Contains(i.Id));
        }

        /// <summary>
        /// Narrows to the chosen companies; a null or empty list keeps every allowed company.
        /// </summary>
        private void AplicaFiltroDeEmpresaEmItens(FiltroDoRelatorioDeFinanciamentosDTO filtro)
        {
            var ids = filtro.IdsEmpresas ?? new List<int>();
            if (ids.Any())
                Itens = Itens.Where(i => ids.Contains(i.IdEmpresa));
        }

        /// <summary>Installments with a payment made from any of the bank accounts given.</summary>
        private void AplicaFiltroDeContaCorrenteEmItens(FiltroDoRelatorioDeFinanciamentosDTO filtro)
        {
            var ids = filtro.IdsContasCorrentes ?? new List<int>();
            if (!ids.Any())
                return;
            // Payments without a bank account are skipped; a title paid in several payments
            // appears more than once, which Contains ignores.
            var pagas = Db.GetTable<PagamentoDeTitulo>().Where(p => p.IdContaCorrente != null && ids.Contains(p.IdContaCorrente.Value)).Select(p => p.IdContaAPagar).ToList();
            Itens = Itens.Where(i => pagas.Contains(i.Id));
        }

        /// <summary>
        /// Matches against FormaDeCobranca, which is the title's own form or, when that is null,
        /// the contract's.
        /// </summary>
        private void AplicaFiltroDeFormaDeRecebimentoEmItens(FiltroDoRelatorioDeFinanciamentosDTO filtro)
        {
            var formas = filtro.FormasDeRecebimento ?? new List<string>();
            if (formas.Any())
                Itens = Itens.Where(i => formas.Contains(i.FormaDeCobranca));
        }
    }
}
