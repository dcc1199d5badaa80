/*
 * Assembles a payments result by running three fill steps on one shared DTO, then derives summary
 * lists of checking accounts, companies and suppliers from its items.
 */
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DataContext;
using DataTransfer.DTO;
using Infra;
using System.Data.SqlClient;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class PagamentosDeTitulosReader : RepositoryBase
    {
        public PagamentosDeTitulosDTO ListaPagamentos(FiltroDePagamentosDeTitulosDTO filtro)
        {
            // One DTO is shared by the three calls below, and the groupings read its Itens only
            // after all three have run.
            var pagamentos = new PagamentosDeTitulosDTO();

            ConsultaPagamentos(filtro, pagamentos);

            ConsultaItens(filtro, pagamentos);

            PreencheContasCorrentes(pagamentos);

            // Items with no IdContaCorrente are skipped, which keeps the .Value below from
            // failing; items (5,"A"), (5,"A"), (7,"B") give two accounts.
            var contasCorrentes = from item in pagamentos.Itens
                    where item.IdContaCorrente != null
                    group item by new { item.IdContaCorrente, item.NomeDaContaCorrente } into grupo
                    select new PagamentosDeTitulosDTO.ContaCorrente()
                    {
                        Id = grupo.Key.IdContaCorrente.Value,
                        Nome = grupo.Key.NomeDaContaCorrente
                    };

            pagamentos.ContasCorrentes = contasCorrentes.ToList();

            // This grouping has no null filter, unlike the account grouping, so every item adds
            // its company.
            var empresas = from item in pagamentos.Itens
                    group item by new { item.IdEmpresa, item.NomeDaEmpresa } into grupo
                    select new PagamentosDeTitulosDTO.Empresa()
                    {
                        Id = grupo.Key.IdEmpresa,
                        Nome = grupo.Key.NomeDaEmpresa,
                    };

            pagamentos.Empresas = empresas.ToList();

            // The key includes Cpf and Cnpj, so one supplier Id with differing documents or names
            // yields separate entries.
            var fornecedores = from item in pagamentos.Itens
                    group item by new { Id = item.IdFornecedor, Nome = item.NomeDoFornecedor, Cpf = item.CpfDoFornecedor, Cnpj = item.CnpjDoFornecedor } into grupo
                    select new PagamentosDeTitulosDTO.Fornecedor()
                    {
                        Id = grupo.Key.Id,
                        Nome = grupo.Key.Nome,
                        Cpf = grupo.Key.Cpf,
                        Cnpj = grupo.Key.Cnpj
                    };

            pagamentos.Fornecedores = fornecedores.ToList();

            return pagamentos;
        }
    }
}
