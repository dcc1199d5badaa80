/*
 * Lists the sales still to be invoiced for one agricultural year and one client, limited to the
 * companies returned by ListaIdsDasEmpresasPermitidas. QueryVendasAFaturar projects
 * VendaAFaturarDBView rows into items. Lista adds the company, year and client filters and the
 * sort to that query, loads the list into a new VendasAFaturarDTO and then normalizes it.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Model;
using DataTransfer.DTO;
using Domain.interfaces;

namespace DataAccess.Reader {
    public class VendasAFaturarReader : BasicReader {
        /// <summary>
        /// Each reader creates its own Context.Repositorio, which is used here only to get the
        /// permitted company ids.
        /// </summary>
        readonly IRepositorio repositorio = new Context.Repositorio();

        IQueryable<VendasAFaturarDTO.Item> QueryVendasAFaturar {
            get {
                var query = from venda in base.Db.GetTable<VendaAFaturarDBView>()
                            select new VendasAFaturarDTO.Item(){
                                DataDaOperacao = venda.DataDaOperacao,
                                IdAnoAgricola = venda.IdAnoAgricola,
                                IdCliente = venda.IdCliente,
                                IdContrato = venda.IdContrato,
                                IdEmpresa = venda.IdEmpresa,
                                IdItemDeEstoque = venda.IdItemDeEstoque,
                                IdLocalOrigem = venda.IdLocalOrigem,
                                IdOrigem = venda.IdOrigem,
                                NomeDaEmpresa = venda.NomeDaEmpresa,
                                NomeDoAnoAgricola = venda.NomeDoAnoAgricola,
                                NomeDoCliente = venda.NomeDoCliente,
                                NomeDoItemDeEstoque = venda.NomeDoItemDeEstoque,
                                NomeDoLocalDeOrigem = venda.LocalDeOrigem,
                                NumeroDoContrato = venda.NumeroDoContrato,
                                NumeroDoDocumento = venda.NumeroDoDocumento,
                                PrecoUnitario = venda.PrecoUnitario,
                                Quantidade = venda.Quantidade,
                                TipoDeDocumento = venda.TipoDeDocumento,
                                TipoDeOrigem = venda.TipoDeOrigem,
                                UnidadeDeMedida = venda.UnidadeDeMedida,
                                ValorTotal = venda.ValorTotal
                            };
                return query;
            }
        }

        public VendasAFaturarDTO Lista(int idAnoAgricola, int idCliente) {
            // The id list is fetched in a separate call before the sales query runs. An empty list
            // makes Contains fail for every row, so Lista then returns no items.
            List<int> idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();
            IQueryable<VendasAFaturarDTO.Item> vendasAFaturar = QueryVendasAFaturar;
            vendasAFaturar = vendasAFaturar.Where(v => idsEmpresas.Contains(v.IdEmpresa));
            vendasAFaturar = vendasAFaturar.Where(v => v.IdAnoAgricola == idAnoAgricola);
            vendasAFaturar = vendasAFaturar.Where(v => v.IdCliente == idCliente);
            // Rows that share a DataDaOperacao are ordered by TipoDeOrigem.
            vendasAFaturar = vendasAFaturar.OrderBy(v => v.DataDaOperacao).ThenBy(v => v.TipoDeOrigem);

            // A new DTO is built on every call, unlike the maintenance report reader, so results
            // from earlier calls are not altered.
            VendasAFaturarDTO vendasAFaturarDTO = new VendasAFaturarDTO(){
                Itens = vendasAFaturar.ToList()
            };

            vendasAFaturarDTO.Normaliza();
            return vendasAFaturarDTO;
        }

    }
}
