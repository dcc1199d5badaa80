/*
 * Builds the queries for a receivables listing. The main query gives the titles the filter picks,
 * with totals of their receipts. Built over that title query are the service-contract numbers and
 * the unit, department and cost centre of the billables each title charges, and over the receipt
 * query the bank account of each receipt. Every method returns IQueryable and runs nothing, so the
 * receipt query passed in decides which receipts count. The contract and unit queries can give
 * several rows per title, one per billable.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class ContasAReceberReader
    {
        /// <summary>The titles of the permitted companies the filter picks, with the totals of what was received of them (in the receipt period when filtered).</summary>
        private IQueryable<ContasAReceberDTO.Item> recuperaContasAReceber(IQueryable<Recebimento> queryRecebimentos, FiltroContasAReceberDTO filtro)
        {
            // The permitted companies are narrowed in memory to the filter's ids when
            // IsFiltrarEmpresas is set.
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas().Where(id => !filtro.IsFiltrarEmpresas || filtro.IdsEmpresas.Contains(id)).ToList();
            // Null client lists and periods become empty defaults, so that the expression below
            // has objects to read.
            var idsClientes = filtro.IdsClientes ?? new List<int>();
            var vencimento = filtro.PeriodoDeVencimento ?? new PeriodoDTO();
            // A due-date bound applies only when both the period flag and that bound's switch are
            // on, and it is compared with the date at midnight: a start of 10 March 14:00 keeps
            // titles due from 10 March. When the receipt period is filtered, titles with no
            // receipt in queryRecebimentos are dropped. Otherwise such titles get zero totals
            // through the nullable sums.
            return
                from conta in Db.GetTable<ContaAReceber>()
                join empresa in Db.GetTable<EmpresaEntity>() on conta.IdEmpresa equals empresa.Id
                join cliente in Db.GetTable<ClienteFornecedorEntity>() on conta.IdCliente equals cliente.Id
                where idsEmpresas.Contains(conta.IdEmpresa) && (!filtro.IsFiltrarClientes || idsClientes.Contains(conta.IdCliente)) &&
                      (!filtro.IsFiltrarPeriodoDeVencimento || !vencimento.ConsiderarDataInicial || conta.DataVencimento >= vencimento.DataInicial.Date) &&
                      (!filtro.IsFiltrarPeriodoDeVencimento || !vencimento.ConsiderarDataFinal || conta.DataVencimento <= vencimento.DataFinal.Date)
                let recebimentos = queryRecebimentos.Where(r => r.IdContaAReceber == conta.Id)
                where !filtro.IsFiltrarPeriodoDeRecebimento || recebimentos.Any()
                select new ContasAReceberDTO.Item
                {
                    // DataDoRecebimento is the latest receipt date, or null when there is none.
                    // Each amount is the sum of that column over the title's receipts.
                    Id = conta.Id, IdEmpresa = conta.IdEmpresa, NomeDaEmpresa = empresa.Nome, IdCliente = conta.IdCliente, NomeDoCliente = cliente.Nome, Tipo = conta.Tipo,
                    Origem = conta.Origem, NumeroDocumento = conta.NumeroDocumento, NumeroParcela = conta.NumeroParcela, DataEmissao = conta.DataEmissao,
                    DataVencimento = conta.DataVencimento, Observacoes = conta.Observacoes, ValorPrincipal = conta.ValorPrincipal,
                    DataDoRecebimento = recebimentos.Max(r => (System.DateTime?)r.DataDoRecebimento),
                    ValorPrincipalRecebido = recebimentos.Sum(r => (decimal?)r.ValorPrincipal) ?? 0, ValorDosJuros = recebimentos.Sum(r => (decimal?)r.ValorDosJuros) ?? 0,
                    ValorDaMulta = recebimentos.Sum(r => (decimal?)r.ValorDaMulta) ?? 0, ValorDeOutrosAcrescimos = recebimentos.Sum(r => (decimal?)r.ValorDeOutrosAcrescimos) ?? 0,
                    ValorDaVariacaoCambial = recebimentos.Sum(r => (decimal?)r.ValorDaVariacaoCambial) ?? 0, ValorDosDescontos = recebimentos.Sum(r => (decimal?)r.ValorDosDescontos) ?? 0,
                    ValorRecebido = recebimentos.Sum(r => (decimal?)r.ValorRecebido) ?? 0
                };
        }

        /// <summary>The numbers of the service contracts whose billables the titles charge.</summary>
        private IQueryable<Contrato> recuperaContratos(IQueryable<ContasAReceberDTO.Item> queryContasAReceber) =>
            from conta in queryContasAReceber
            join f in FaturavelDoTitulo.Query(Db) on conta.Id equals f.IdContaAReceber
            where f.NumeroDoContrato != null
            select new Contrato { IdContaAReceber = conta.Id, NumeroDoContrato = f.NumeroDoContrato };

        /// <summary>The unit, department and cost centre of each billable the titles charge.</summary>
        private IQueryable<Unidade> recuperaUnidades(IQueryable<ContasAReceberDTO.Item> queryContasAReceber) =>
            from conta in queryContasAReceber
            join f in FaturavelDoTitulo.Query(Db) on conta.Id equals f.IdContaAReceber
            select new Unidade { IdContaAReceber = conta.Id, NomeDaUnidade = f.NomeDaUnidade, NomeDoDepartamento = f.NomeDoDepartamento, NomeDoCentroDeCustos = f.NomeDoCentroDeCustos };

        /// <summary>The bank account of each title's last receipt.</summary>
        private IQueryable<ContaCorrente> recuperaNomesDasContasCorrentes(IQueryable<Recebimento> queryRecebimentos) =>
            from r in queryRecebimentos
            join recebimento in Db.GetTable<RecebimentoDeTitulo>() on r.IdRecebimento equals recebimento.Id
            join conta in Db.GetTable<ContaCorrenteEntity>() on recebimento.IdContaCorrente equals (int?)conta.Id
            select new ContaCorrente { IdContaAReceber = r.IdContaAReceber, IdContaCorrente = conta.Id, Nome = conta.Nome };
    }
}
