/*
 * Reads and saves stock addresses (EnderecoDeEstoque rows) through the LINQ to SQL context db
 * inherited from DAO. Queries filter by storage location, and Consulta also filters by item.
 * Full-entity results pass through join, which fills in each address's location and item names
 * from the joined rows and then returns a materialized list. ListaSecoes and ListaPrateleiras
 * return only distinct section or shelf strings, and Salva inserts or updates depending on whether
 * Id is zero.
 */
using Domain.entity;
using System.Collections.Generic;
using System.Linq;
using System;
using DataAccess.Entity;
using DataAccess.Context;
using System.Data.Linq;
using MySql.Data.MySqlClient;

namespace DataAccess.DAO {

    public class EnderecoDeEstoqueDAO : DAO<EnderecoDeEstoque> {

        public IEnumerable<EnderecoDeEstoque> Lista(int idLocalDeArmazenagem) {

            // The query is not executed here; join runs it together with the location and item
            // joins.
            var enderecos = from endereco in db.GetTable<EnderecoDeEstoque>()
                            where endereco.IdLocal == idLocalDeArmazenagem
                            select endereco;

            return this.join(enderecos);
        }

        public IEnumerable<string> ListaSecoes(int idLocalDeArmazenagem) {

            var secoes = from endereco in db.GetTable<EnderecoDeEstoque>()
                         where endereco.IdLocal == idLocalDeArmazenagem
                         select endereco.Secao;

            // Distinct runs in the query before ToList, so many addresses in the same section
            // collapse to one string, and an unknown location gives an empty list.
            return secoes.Distinct().ToList();
        }

        public IEnumerable<string> ListaPrateleiras(int idLocalDeArmazenagem)
        {

            var prateleiras = from endereco in db.GetTable<EnderecoDeEstoque>()
                              where endereco.IdLocal == idLocalDeArmazenagem
                              select endereco.Prateleira;

            return prateleiras.Distinct().ToList();
        }

        public EnderecoDeEstoque Salva(EnderecoDeEstoque enderecoDeEstoque) {

            try {
                // An Id of 0 marks a new row; any other Id is attached as modified, so every
                // column of the passed object overwrites the stored row on SubmitChanges.
                if (enderecoDeEstoque.Id == 0)
                    db.GetTable<EnderecoDeEstoque>().InsertOnSubmit(enderecoDeEstoque);
                else
                    db.GetTable<EnderecoDeEstoque>().Attach(enderecoDeEstoque, true);
                db.SubmitChanges();
            }
            catch (Exception) {
                throw;
            }

            return enderecoDeEstoque;
        }

        public EnderecoDeEstoque Consulta(int idItemDeEstoque, int idLocalDeArmazenagem) {

            // When the context holds an address cache, the filter runs in memory over that
            // collection; otherwise the same filter is sent to the table.
            var enderecos = db.EnderecosDeEstoqueCache != null ?
                (from endereco in ((System.Collections.IEnumerable)db.EnderecosDeEstoqueCache).Cast<EnderecoDeEstoque>()
                where endereco.IdItem == idItemDeEstoque
                && endereco.IdLocal == idLocalDeArmazenagem
                select endereco).AsQueryable() :
                from endereco in db.GetTable<EnderecoDeEstoque>()
                where endereco.IdItem == idItemDeEstoque
                && endereco.IdLocal == idLocalDeArmazenagem
                select endereco;

            // FirstOrDefault gives null when no address matches, or when the match lacks a joined
            // location or item.
            return join(enderecos).FirstOrDefault();
        }

        private List<EnderecoDeEstoque> join(IQueryable<EnderecoDeEstoque> enderecos) {

            // These are inner joins, so any address whose IdLocal or IdItem has no matching
            // location or item row is dropped from the result.
            var rows = from endereco in enderecos
                       join localDeArmazenagem in db.LocaisDeArmazenagem on endereco.IdLocal equals localDeArmazenagem.Id
                       join itemDeEstoque in db.GetTable<ItemDeEstoqueEntity>() on endereco.IdItem equals itemDeEstoque.Id
                       select new { endereco, localDeArmazenagem, itemDeEstoque };

            foreach (var row in rows) {
                row.endereco.NomeDoLocalDeArmazenagem = row.localDeArmazenagem.Nome;
                row.endereco.NomeDoItemDeEstoque = row.itemDeEstoque.Nome;
            }

            return rows.Select(row => row.endereco).ToList();
        }


    }
}
