/*
 * Reads and writes each company's opening IRPF account balances. QuerySaldos projects stored
 * balances into DTOs. Its inner join with the account table drops any balance whose account no
 * longer exists. The listing methods filter that query, and the company-level ones pass the
 * balances to a factory together with all accounts ordered by classification. SalvaSaldos
 * synchronises one company's container with the table, inserting, updating and deleting rows in a
 * single SubmitChanges.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using DataAccess.Entity;
using Domain.IRPF;
using System.Linq;
using Domain.ContabilidadeGerencial;
using DataTransfer.DTO;
using System.Data.Linq;

namespace DataAccess.Repository
{
    public class SaldoInicialIRPFRepository : RepositoryBase
    {
        private IQueryable<SaldoIRPFDTO> QuerySaldos
        {
            get
            {
                var query = Db.GetTable<SaldoInicialIRPFEntity>()
                   .Join(Db.GetTable<ContaIRPFEntity>(),
                        saldo => saldo.IdConta,
                        conta => conta.Id,
                        (saldo, conta) => new SaldoIRPFDTO
                        {
                            DataDeReferencia = saldo.DataDeReferencia,
                            IdConta = saldo.IdConta,
                            IdEmpresa = saldo.IdEmpresa,
                            ValorCredito = saldo.ValorCredito,
                            ValorDebito = saldo.ValorDebito
                        });
                return query;
            }
        }

        public SaldosIniciaisIRPFContainerDTO ListaSaldos(int idEmpresa)
        {
            var contas = new ContaIRPFRepository().ListaContas().OrderBy(c => c.Classificacao);
            var saldos = QuerySaldos.Where(s => s.IdEmpresa == idEmpresa).ToList();
            var empresa = new EmpresaRepository().ConsultaEmpresa(idEmpresa);
            if (empresa == null)
                throw new Exception("Empresa não encontrada!");

            // Every balance of a company shares one reference date, so the first row's date stands
            // for all; a company with no balances gets today's date.
            var dataDeReferencia = saldos.Any() ? saldos.First().DataDeReferencia : DateTime.Today;

            return new SaldosIniciaisIRPFFactory().CriaContainer(idEmpresa, empresa.Nome, dataDeReferencia, contas, saldos);
        }

        public List<SaldosIniciaisIRPFContainerDTO> ListaSaldos(List<int> idsEmpresas)
        {
            var contas = new ContaIRPFRepository().ListaContas().OrderBy(c => c.Classificacao);
            // The lookup holds only companies that have at least one balance, so listed ids
            // without balances produce no container.
            var grupos = QuerySaldos.Where(s => idsEmpresas.Contains(s.IdEmpresa)).ToLookup(s => s.IdEmpresa);

            var listaContainer = new List<SaldosIniciaisIRPFContainerDTO>();
            foreach (var grupo in grupos)
            {
                var dataDeReferencia = grupos.Any() ? grupo.First().DataDeReferencia : DateTime.Today;
                var empresa = new EmpresaRepository().ConsultaEmpresa(grupo.Key);
                // The loop stops at the first missing company, and any containers built so far are
                // discarded.
                if (empresa == null)
                    throw new Exception("Empresa não encontrada!");

                listaContainer.Add( new SaldosIniciaisIRPFFactory().CriaContainer(empresa.Id, empresa.Nome, dataDeReferencia, contas, grupo) );
            }

            return listaContainer;
        }

        public List<SaldoIRPFDTO> ListaSaldos()
        {
            var saldos = QuerySaldos.ToList();
            return saldos;
        }


        public List<SaldoIRPFDTO> ListaSaldosDaConta(int idContaIRPF)
        {
            var saldos = QuerySaldos.Where(s => s.IdConta == idContaIRPF).ToList();
            return saldos;
        }

        public List<SaldoIRPFDTO> ListaSaldosDasContas(IEnumerable<int> idsContasIRPF)
        {
            var saldos = QuerySaldos.Where(s => idsContasIRPF.Contains(s.IdConta)).ToList();
            return saldos;
        }

        public void SalvaSaldos(SaldosIniciaisIRPFContainerDTO container)
        {
            // Only accounts whose Grau is at least this maximum degree, the leaf level, are
            // stored; totals of higher-level accounts are not persisted.
            var grauMaisBaixo = new ContaIRPFRepository().ConsultaMaiorGrau();
            var tabela = Db.GetTable<SaldoInicialIRPFEntity>();
            // Existing rows are keyed by account; ToDictionary throws if one company has two rows
            // for the same account.
            var antigosSaldos = tabela.Where(s => s.IdEmpresa == container.IdEmpresa)
                                .ToDictionary(s => s.IdConta);
            foreach (var saldo in container.SaldosSemHierarquia)
            {
                // A leaf balance with both debit and credit null or zero is not saved, and since
                // it is not removed below, its old row is deleted.
                if (saldo.Grau < grauMaisBaixo || 
                    ((saldo.ValorDebito ?? 0) == 0 && (saldo.ValorCredito ?? 0) == 0))
                    continue;

                SaldoInicialIRPFEntity entity = antigosSaldos.ContainsKey(saldo.IdConta) ? 
                    antigosSaldos[saldo.IdConta] : new SaldoInicialIRPFEntity();

                adapta(container.IdEmpresa, container.DataDeReferencia, saldo, entity);

                // An Id of 0 marks a new entity to insert. Existing rows are removed from the
                // dictionary, so whatever remains is a row that was not re-saved.
                if (entity.Id == 0)
                    tabela.InsertOnSubmit(entity);
                else
                    antigosSaldos.Remove(entity.IdConta);
            }

            // Example: stored accounts 5 and 7; the container has 5 with debit 100 and 7 with
            // zeros, so 5 is updated and 7 is deleted.
            if (antigosSaldos.Values.Any())
                tabela.DeleteAllOnSubmit(antigosSaldos.Values);

            Db.SubmitChanges();
        }

        private void adapta(int idEmpresa, DateTime dataDeReferencia, SaldosIniciaisIRPFContainerDTO.Saldo dto, 
            SaldoInicialIRPFEntity entity)
        {
            entity.DataDeReferencia = dataDeReferencia;
            entity.IdConta = dto.IdConta;
            entity.IdEmpresa = idEmpresa;
            // Zero amounts are stored as null, matching the ?? 0 test used when saving.
            entity.ValorDebito = dto.ValorDebito == 0 ? null : dto.ValorDebito;
            entity.ValorCredito = dto.ValorCredito == 0 ? null : dto.ValorCredito;
        }
    }
}
