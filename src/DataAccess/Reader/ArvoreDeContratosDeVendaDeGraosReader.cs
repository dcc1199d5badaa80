/*
 * Builds a four-level tree of grain-sale contracts, nested as crop year, stock item, client and
 * contract, for the companies the repository reports as permitted. ConsultaArvore reads the
 * permitted company ids, runs one left-joined query that yields a flat Contrato row per contract,
 * then groups those rows in memory three times, taking each node's name from the first row of its
 * group.
 */
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.interfaces;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class ArvoreDeContratosDeVendaDeGraosReader : BasicReader
    {
        /// <summary>
        /// Created with each reader instance and used only to fetch the permitted company ids.
        /// </summary>
        readonly IRepositorio repositorio = new Repositorio();

        /// <summary>
        /// One contract row with the ids and names of its crop year, stock item and client, so the
        /// grouping can read parent names without further queries.
        /// </summary>
        class Contrato
        {
            public int IdContrato { get; set; }
            public int IdAnoAgricola { get; set; }
            public int IdItemDeEstoque { get; set; }
            public int IdCliente { get; set; }
            public string NomeDoAnoAgricola { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public string NomeDoCliente { get; set; }
            public string NumeroDoContrato { get; set; }
            public int QuantidadeNegociada { get; set; }
        }

        public ArvoreDeContratosDeVendaDeGraosDTO ConsultaArvore()
        {
            var idsEmpresas = repositorio.Empresas.ListaIdsDasEmpresasPermitidas();

            // Left joins keep a contract even when its crop year, stock item or client row is
            // absent; only grain-sale contracts of permitted companies pass the filter. The query
            // runs at the ToLookup below.
            var contratos =
            (
                from c in Db.GetTable<ContratoEntity>()
                join ai in Db.GetTable<AnoAgricolaEntity>() on c.IdAnoAgricola equals ai.Id into ll1
                from ai in ll1.DefaultIfEmpty()
                join ie in Db.GetTable<ItemDeEstoqueEntity>() on c.IdItemDeEstoque equals ie.Id into ll2
                from ie in ll2.DefaultIfEmpty()
                join cl in Db.GetTable<ClienteEntity>() on c.IdCliente equals cl.Id into ll3
                from cl in ll3.DefaultIfEmpty()

                where idsEmpresas.Contains(c.IdEmpresa) && (c.IdTipoDeContrato == Domain.Constants.Tipo.Contrato.VendaDeGraos)

                select new Contrato
                {
                    IdAnoAgricola = ai.Id,
                    IdItemDeEstoque = ie.Id,
                    IdCliente = cl.Id,
                    NomeDoAnoAgricola = ai.AnoFormatado,
                    NomeDoItemDeEstoque = ie.Nome,
                    NomeDoCliente = cl.Nome,
                    IdContrato = c.Id,
                    NumeroDoContrato = c.NumeroContrato,
                    QuantidadeNegociada = c.Quantidade
                }
            );

            // With no matching contracts the loops never run and the tree returns with an empty
            // AnosAgricolas list rather than null.
            var arvore = new ArvoreDeContratosDeVendaDeGraosDTO { AnosAgricolas = new List<ArvoreDeContratosDeVendaDeGraosDTO.AnoAgricola>() };

            // The query executes here once; nested lookups split these rows in memory, keeping
            // groups in order of first appearance. Rows (year 1, item 5, client 9) twice and (year
            // 1, item 7, client 9) give one year with items 5 and 7, client 9 holding two
            // contracts under item 5.
            var contratosPorAnoAgricola = contratos.ToLookup(c => c.IdAnoAgricola);
            foreach (var anoAgricola in contratosPorAnoAgricola)
            {
                // Lookup groups are never empty, so First() always has a row whose name to take.
                var dto = new ArvoreDeContratosDeVendaDeGraosDTO.AnoAgricola
                {
                    IdAnoAgricola = anoAgricola.Key,
                    Nome = anoAgricola.First().NomeDoAnoAgricola,
                    ItensDeEstoque = new List<ArvoreDeContratosDeVendaDeGraosDTO.ItemDeEstoque>()
                };

                // Added before its children are built; they reach it through the same list
                // reference.
                arvore.AnosAgricolas.Add(dto);

                var contratosPorItemDeEstoque = anoAgricola.ToLookup(c => c.IdItemDeEstoque);
                foreach (var estoque in contratosPorItemDeEstoque)
                {
                    var item = new ArvoreDeContratosDeVendaDeGraosDTO.ItemDeEstoque
                    {
                        IdItemDeEstoque = estoque.Key,
                        Nome = estoque.First().NomeDoItemDeEstoque,
                        Clientes = new List<ArvoreDeContratosDeVendaDeGraosDTO.Cliente>()
                    };

                    dto.ItensDeEstoque.Add(item);

                    var contratoPorCliente = estoque.ToLookup(c => c.IdCliente);
                    foreach (var cliente in contratoPorCliente)
                    {
                        var itemCliente = new ArvoreDeContratosDeVendaDeGraosDTO.Cliente
                        {
                            IdCliente = cliente.Key,
                            Nome = cliente.First().NomeDoCliente,
                            Contratos = new List<ArvoreDeContratosDeVendaDeGraosDTO.Contrato>()
                        };

                        item.Clientes.Add(itemCliente);

                        foreach (var contrato in cliente)
                        {
                            var itemContrato = new ArvoreDeContratosDeVendaDeGraosDTO.Contrato
                            {
                                IdContrato = contrato.IdContrato,
                                Numero = contrato.NumeroDoContrato,
                                QuantidadeNegociada = contrato.QuantidadeNegociada
                            };

                            itemCliente.Contratos.Add(itemContrato);
                        }
                    }
                }
            }

            return arvore;
        }
    }
}
