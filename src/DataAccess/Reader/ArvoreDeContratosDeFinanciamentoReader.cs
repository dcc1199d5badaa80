/*
 * Builds a three-level tree of financing contracts (company, then supplier, then contract) for the
 * companies the repository reports as permitted. One query filters the contracts and flattens them
 * into private Contrato rows. Those rows are then grouped and sorted in memory: by company, by
 * supplier within each company, and by year and number within each supplier.
 */
using Domain.interfaces;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using DataAccess.Context;
using DataAccess.Entity;
using static DataTransfer.DTO.ArvoreDeContratosDeFinanciamentoDTO;

namespace DataAccess.Reader
{
	public class ArvoreDeContratosDeFinanciamentoReader : BasicReader
	{
        /// <summary>
        /// Used only to fetch the ids of the permitted companies.
        /// </summary>
        readonly IRepositorio repositorio = new Repositorio();
        /// <summary>
        /// If both flags are false, the status condition is never true, so the tree comes back with
        /// an empty company list.
        /// </summary>
        public ArvoreDeContratosDeFinanciamentoDTO ConsultaArvoreDeContratos(bool incluirContratosEmAberto, bool incluirContratosLiquidados)
        {
            var arvore = new ArvoreDeContratosDeFinanciamentoDTO { Empresas = new List<Empresa>() };
            var idsEmpresas = this.repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

            // A contract is kept only when both its company and its supplier are in the permitted
            // set. The variable is typed IEnumerable, so the OrderBy and ToLookup calls below bind
            // to LINQ to Objects and run in memory on the projected rows.
            IEnumerable<Contrato> contratos = from c in Db.GetTable<ContratoDeFinanciamentoEntity>()
                            where idsEmpresas.Contains(c.Empresa.IdEmpresa) && idsEmpresas.Contains(c.Fornecedor.IdEmpresa) &&
                                ((incluirContratosEmAberto && !c.Encerrado) || (incluirContratosLiquidados && c.Encerrado))
                            select new Contrato
                            {
                                IdContrato = c.IdContratoDeFinanciamento,
                                NumeroDoContrato = c.NumeroDoContrato,
                                AnoDeContratacao = c.DataDeAssinaturaDoContrato.Year,
                                IdEmpresa = c.Empresa.IdEmpresa,
                                NomeDaEmpresa = c.Empresa.NomeFantasia,
                                IdFornecedor = c.Fornecedor.IdEmpresa,
                                NomeDoFornecedor = c.Fornecedor.NomeFantasia,
                            };

            // ToLookup keeps keys in the order they first appear, so companies come out ordered by
            // name. Two companies with the same name stay separate nodes, because the key is the
            // id.
            var grupoEmpresas = contratos.OrderBy(c => c.NomeDaEmpresa).ToLookup(c => c.IdEmpresa);

            foreach (var empresa in grupoEmpresas)
            {
                // The display name is taken from the group's first row.
                var no = new Empresa { Id = empresa.Key, Nome = empresa.First().NomeDaEmpresa, Fornecedores = new List<Fornecedor>() };
                arvore.Empresas.Add(no);

                var grupoFornecedores = empresa.OrderBy(s => s.NomeDoFornecedor).ToLookup(c => c.IdFornecedor);

                foreach (var fornecedor in grupoFornecedores)
                {
                    var noFornecedor = new Fornecedor { Id = fornecedor.Key, Nome = fornecedor.First().NomeDoFornecedor, Contratos = new List<ArvoreDeContratosDeFinanciamentoDTO.Contrato>() };
                    no.Fornecedores.Add(noFornecedor);

                    // NumeroDoContrato is a string, so numbers within a year sort as text: "10"
                    // comes before "9".
                    foreach (var grupo in fornecedor.OrderBy(i => i.AnoDeContratacao).ThenBy(i => i.NumeroDoContrato))
                    {
                        var noContrato = new ArvoreDeContratosDeFinanciamentoDTO.Contrato { Id = grupo.IdContrato, AnoDeContratacao = grupo.AnoDeContratacao, Numero = grupo.NumeroDoContrato };
                        noFornecedor.Contratos.Add(noContrato);
                    }
                }
            }

            return arvore;
        }

        /// <summary>
        /// One flat row per contract, holding the ids and names needed to build every level of the
        /// tree.
        /// </summary>
        private class Contrato
        {
            public int IdContrato { get; set; }
            public int IdEmpresa { get; set; }
            public int IdFornecedor { get; set; }
            public int AnoDeContratacao { get; set; }
            public string NumeroDoContrato { get; set; }
            public string NomeDaEmpresa { get; set; }
            public string NomeDoFornecedor { get; set; }
        }
	}
}
