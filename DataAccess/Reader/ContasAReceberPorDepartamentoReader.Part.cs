/*
 * Supplies two composable queries for receivables by department. The first gives the titles of the
 * permitted companies that are open on a reference day, with company and client names and the open
 * balance. The second links each title to the department billables it charges, with their values.
 * Both return IQueryable and run nothing themselves, so the caller matches them on IdContaAReceber
 * and executes them.
 */
using System;
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.entity;

namespace DataAccess.Reader
{
    public partial class ContasAReceberPorDepartamentoReader
    {
        /// <summary>The titles of the permitted companies open on the reference day (principal less what was received up to it).</summary>
        private IQueryable<Titulo> recuperaTitulos(FiltroDeContasAReceberPorDepartamentoDTO filtro)
        {
            // When the filter gives no reference date, today is used, and the time of day is
            // dropped in either case.
            var data = (filtro.IsFiltrarDataDeReferencia ? filtro.DataDeReferencia : DateTime.Today).Date;
            // Only the companies the permissions allow are read, through a new Repositorio.
            var idsEmpresas = new Repositorio().Empresas.ListaIdsDasEmpresasPermitidas();
            // The joins are inner, so a title whose company or client row is missing is left out.
            // The balance is principal less receipts up to the day, and only non-zero balances
            // stay.
            return
                from conta in Db.GetTable<ContaAReceber>()
                join empresa in Db.GetTable<EmpresaEntity>() on conta.IdEmpresa equals empresa.Id
                join cliente in Db.GetTable<ClienteFornecedorEntity>() on conta.IdCliente equals cliente.Id
                where idsEmpresas.Contains(conta.IdEmpresa) && conta.DataEmissao <= data
                let recebido = Db.GetTable<RecebimentoDeTitulo>().Where(r => r.IdContaAReceber == conta.Id && r.DataRecebimento <= data).Sum(r => (decimal?)r.ValorPrincipal) ?? 0
                where conta.ValorPrincipal - recebido != 0
                select new Titulo
                {
                    IdContaAReceber = conta.Id, IdEmpresa = conta.IdEmpresa, NomeDaEmpresa = empresa.Nome, IdCliente = conta.IdCliente, NomeDoCliente = cliente.Nome,
                    CnpjDoCliente = cliente.Cnpj, CpfDoCliente = cliente.Cpf, DataDeVencimento = conta.DataVencimento, SaldoAReceber = conta.ValorPrincipal - recebido
                };
        }

        /// <summary>The billables (fleet service orders of a client's department) that each title charges.</summary>
        private IQueryable<RelacaoTituloDepartamento> recuperaRelacaoTituloDepartamento(FiltroDeContasAReceberPorDepartamentoDTO filtro)
        {
            // A null list becomes empty, so when the flag is on and no ids are given, no billable
            // matches.
            var idsClientes = filtro.IdsClientesDORNEVO ?? new System.Collections.Generic.List<int>();
            // With the client flag off, every billable is kept.
            return from f in FaturavelDoTitulo.Query(Db)
                   where !filtro.IsFiltrarClientesDORNEVO || idsClientes.Contains(f.IdCliente)
                   select new RelacaoTituloDepartamento { IdContaAReceber = f.IdContaAReceber, IdClienteDORNEVO = f.IdCliente, NomeDoClienteDORNEVO = f.NomeDoCliente, NomeDoDepartamento = f.NomeDoDepartamento, ValorDoFaturavel = f.ValorTotal };
        }
    }
}
