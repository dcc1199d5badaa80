/*
 * Builds an accounts-receivable report grouped by company, client, DORNEVO client and department.
 * Lista first gets one query of titles and one of title-to-department relations. It then copies
 * onto each title the DORNEVO client and the department names of its relations. Next it groups the
 * titles into report items with total, overdue and not-yet-due balances. Last it calls Normaliza
 * on the shared report object. Enrichment must run before grouping, because the grouping key uses
 * the department name and the DORNEVO fields it fills in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Infra.TypeExtension;
namespace DataAccess.Reader
{
    public partial class ContasAReceberPorDepartamentoReader : BasicReader
    {
        /// <summary>
        /// Created once per reader instance, so every call to Lista returns this same object; a
        /// second call on one reader replaces the Itens of the report returned by the first.
        /// </summary>
        private readonly ContasAReceberPorDepartamentoDTO relatorio = new ContasAReceberPorDepartamentoDTO();
        public ContasAReceberPorDepartamentoDTO Lista(FiltroDeContasAReceberPorDepartamentoDTO filtro)
        {
            var queryTitulos = recuperaTitulos(filtro);
            var queryDepartamentos = recuperaRelacaoTituloDepartamento(filtro);
            var titulos = carregaDepartamentosDosTitulos(queryTitulos, queryDepartamentos);
            carregaItens(titulos, filtro);
            relatorio.Normaliza();
            return relatorio;
        }
        private List<Titulo> carregaDepartamentosDosTitulos(IQueryable<Titulo> queryTitulos, IQueryable<RelacaoTituloDepartamento> queryDepartamentos)
        {
            // The titles are materialized, and the relations are grouped in memory by receivable
            // id, so a title with several departments finds all of them in one lookup.
            var titulos = queryTitulos.ToList();
            var departamentos = queryDepartamentos.ToLookup(d => d.IdContaAReceber);
            foreach (var titulo in titulos)
                if (departamentos.Contains(titulo.IdContaAReceber))
                {
                    // Sorting by ValorDoFaturavel descending makes First() the relation with the
                    // largest billable value. For relations (100, dept A, client X) and (300, dept
                    // B, client Y), the title gets client Y and the names B then A.
                    var itens = departamentos[titulo.IdContaAReceber].OrderByDescending(t => t.ValorDoFaturavel).ToList();
                    titulo.IdClienteDORNEVO = itens.First().IdClienteDORNEVO;
                    titulo.NomeDoClienteDORNEVO = itens.First().NomeDoClienteDORNEVO;
                    // Duplicate department names are dropped, keeping the value order, and joined
                    // with FromList using ", ". Titles with no relation keep null department and
                    // DORNEVO fields.
                    titulo.NomeDoDepartamento =
                            itens.Select(d => d.NomeDoDepartamento).Distinct().ToList().FromList(", ");
                }
            return titulos;
        }
        private void carregaItens(List<Titulo> titulos, FiltroDeContasAReceberPorDepartamentoDTO filtro)
        {
            // Without the date filter, today's date decides what is overdue.
            var dataDeReferencia = filtro.IsFiltrarDataDeReferencia ? filtro.DataDeReferencia : DateTime.Today;
            // A null IdClienteDORNEVO is compared as 0, so under the DORNEVO filter such titles
            // pass only when 0 is among the selected ids.
            var itens =
                    from titulo in titulos
                    where !filtro.IsFiltrarClientesDORNEVO || filtro.IdsClientesDORNEVO.Contains(titulo.IdClienteDORNEVO.GetValueOrDefault())
                    orderby titulo.NomeDoClienteDORNEVO, titulo.NomeDoCliente, titulo.NomeDoDepartamento
                    group titulo by
                        new
                        {
                                // The combined department string is part of the key, so the same
                                // client with different department combinations yields separate
                                // items.
                                titulo.IdEmpresa,
                                titulo.NomeDaEmpresa,
                                titulo.IdCliente,
                                titulo.NomeDoCliente,
                                titulo.CnpjDoCliente,
                                titulo.CpfDoCliente,
                                titulo.IdClienteDORNEVO,
                                titulo.NomeDoClienteDORNEVO,
                                titulo.NomeDoDepartamento
                        }
                    into grupo
                    select new ContasAReceberPorDepartamentoDTO.Item
                               {
                                       IdCliente = grupo.Key.IdCliente,
                                       NomeDoCliente = grupo.Key.NomeDoCliente,
                                       CnpjDoCliente = grupo.Key.CnpjDoCliente,
                                       CpfDoCliente = grupo.Key.CpfDoCliente,
                                       IdEmpresa = grupo.Key.IdEmpresa,
                                       NomeDaEmpresa = grupo.Key.NomeDaEmpresa,
                                       IdClienteDORNEVO = grupo.Key.IdClienteDORNEVO,
                                       NomeDoClienteDORNEVO = grupo.Key.NomeDoClienteDORNEVO,
                                       NomeDoDepartamento = grupo.Key.NomeDoDepartamento,
                                       ValorTotal = grupo.Sum(c => c.SaldoAReceber),
                                       ValorVencido = grupo.Sum(c => c.DataDeVencimento>dataDeReferencia ? 0 : c.SaldoAReceber),
                                       ValorAVencer = grupo.Sum(c => c.DataDeVencimento > dataDeReferencia ? c.SaldoAReceber : 0)
                               };

            relatorio.Itens = itens.ToList();
        }
        private class RelacaoTituloDepartamento
        {
            public int IdContaAReceber { get; set; }
            public int? IdClienteDORNEVO { get; set; }
            public string NomeDoClienteDORNEVO { get; set; }
            public string NomeDoDepartamento { get; set; }
            /// <summary>
            /// Used only to rank a title's relations and pick its DORNEVO client.
            /// </summary>
            public decimal ValorDoFaturavel { get; set; }
        }
        private class Titulo
        {
            public int IdContaAReceber { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public int IdCliente { get; set; }
            public string NomeDoCliente { get; set; }
            public string CnpjDoCliente { get; set; }
            public string CpfDoCliente { get; set; }
            public int? IdClienteDORNEVO { get; set; }
            public string NomeDoClienteDORNEVO { get; set; }
            public string NomeDoDepartamento { get; set; }
            public DateTime DataDeVencimento { get; set; }
            public decimal SaldoAReceber { get; set; }
        }
    }
}
