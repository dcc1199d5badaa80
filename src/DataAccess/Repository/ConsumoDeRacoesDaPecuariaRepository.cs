/*
 * Reads and writes livestock feed-consumption records, each a header with per-item feed lines,
 * through the Db context that the class reaches as Db. QueryConsumo projects header rows into
 * business objects, and QueryItens projects item rows joined to stock movements to pick up Valor.
 * The list and single lookups fill each header's Itens from that join. SalvaConsumo queues the
 * header and then its items as inserts, updates and deletes on the context, but no call here
 * submits them. Property-change handlers tie each saved entity to its business object.
 */
using DataAccess.Entity;
using Domain;
using Domain.entity;
using Domain.interfaces;
using Domain.Pecuaria;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace DataAccess.Repository
{
    public class ConsumoDeRacoesDaPecuariaRepository : DataAccess.Repository.RepositoryBase, IConsumoDeRacoesDaPecuariaRepository
    {
        #region Query

        /// <summary>
        /// Projects header rows only; Itens is not filled here, so the public read methods add the
        /// items afterwards.
        /// </summary>
        private IQueryable<ConsumoDeRacoesDaPecuariaBO> QueryConsumo
        {
            get
            {
                return from consumo in Db.GetTable<ConsumoDeRacoesDaPecuariaEntity>()
                       select new ConsumoDeRacoesDaPecuariaBO
                       {
                           DataDeReferencia = consumo.DataDeReferencia,
                           Id = consumo.Id,
                           IdLocalDePecuaria = consumo.IdLocalDePecuaria,
                           NumeroDeBezerros = consumo.NumeroDeBezerros,
                           NumeroDeBezerras = consumo.NumeroDeBezerras,
                           NumeroDeNovilhos = consumo.NumeroDeNovilhos,
                           NumeroDeNovilhas = consumo.NumeroDeNovilhas,
                           NumeroDeBois = consumo.NumeroDeBois,
                           NumeroDeVacas = consumo.NumeroDeVacas,
                           NumeroDeTouros = consumo.NumeroDeTouros,
                           TimeStamp = consumo.TimeStamp,
                       };
            }
        }

        private IQueryable<ConsumoDeRacoesDaPecuariaBO.Item> QueryItens
        {
            get
            {
                var consumos = Db.GetTable<ConsumoDeRacaoDaPecuariaEntity>();
                var movimentos = Db.GetTable<MovimentoDeEstoque>();

                // Inner join: an item is returned only when a stock movement has this fixed origin
                // text plus the same consumo id, storage place and stock item. An item with no
                // such movement is left out, and one with several matching movements comes back
                // once per movement.
                return from consumo in consumos
                       join movimento in movimentos
                           on new { Origem = "Consumo de rações da pecuária", IdOrigem = consumo.IdConsumoDeRacoes, IdLocal = consumo.IdLocalDeArmazenagem, IdItem = consumo.IdItemDeEstoque }
                           equals new { movimento.Origem, movimento.IdOrigem, movimento.IdLocal, movimento.IdItem }
                       select new ConsumoDeRacoesDaPecuariaBO.Item
                       {
                           ConsumoPorBezerro = consumo.ConsumoPorBezerro,
                           ConsumoPorBezerra = consumo.ConsumoPorBezerra,
                           ConsumoPorNovilho = consumo.ConsumoPorNovilho,
                           ConsumoPorNovilha = consumo.ConsumoPorNovilha,
                           ConsumoPorBoi = consumo.ConsumoPorBoi,
                           ConsumoPorVaca = consumo.ConsumoPorVaca,
                           ConsumoPorTouro = consumo.ConsumoPorTouro,
                           Id = consumo.Id,
                           IdConsumoDeRacoes = consumo.IdConsumoDeRacoes,
                           IdItemDeEstoque = consumo.IdItemDeEstoque,
                           IdLocalDeArmazenagem = consumo.IdLocalDeArmazenagem,
                           TimeStamp = consumo.TimeStamp,
                           Valor = movimento.Valor,
                       };
            }
        }

        #endregion

        // lista todos os consumos passados
        public List<ConsumoDeRacoesDaPecuariaBO> ListaConsumos(IEnumerable<int> idsConsumos)
        {
            // carrega os consumos sem os itens
            var consumos = QueryConsumo.Where(c => idsConsumos.Contains(c.Id)).ToList();

            // carrega os itens
            var queryItens = QueryItens.Where(i => idsConsumos.Contains(i.IdConsumoDeRacoes));

            // Runs the item query once for all requested consumos instead of once per header.
            carregaItens(consumos, queryItens);

            return consumos;
        }

        // consulta apenas um consumo
        public ConsumoDeRacoesDaPecuariaBO ConsultaConsumo(int idConsumo)
        {
            // carrega o consumo
            var consumo = QueryConsumo.FirstOrDefault(c => c.Id == idConsumo);
            
            // An unknown id returns null and skips the item query.
            if (consumo == null) return null;

            // carrega os itens
            consumo.Itens.AddRange(QueryItens.Where(i => i.IdConsumoDeRacoes == idConsumo));

            return consumo;
        }

        private void carregaItens(IEnumerable<ConsumoDeRacoesDaPecuariaBO> consumos, IQueryable<ConsumoDeRacoesDaPecuariaBO.Item> queryItens)
        {
            // ToLookup runs the query and groups by header id, and a missing key yields an empty
            // sequence. For example, items for headers 5, 5 and 7 give header 5 two items, header
            // 7 one, and header 9 none.
            var itensPorConsumo = queryItens.ToLookup(i => i.IdConsumoDeRacoes);
            foreach (var consumo in consumos)
                consumo.Itens.AddRange(itensPorConsumo[consumo.Id]);
        }

        // salva o consumo
        public void SalvaConsumo(ConsumoDeRacoesDaPecuariaBO consumo)
        {
            // The header is queued before its items, and both stay pending on the context until
            // changes are submitted.
            salvaConsumo(consumo);

            salvaItens(consumo);
        }

        // exclui os consumos
        public void ExcluiConsumos(IEnumerable<int> idsConsumos)
        {
            // Only header rows are queued for deletion; this method does not touch item rows.
            var consumos = Db.GetTable<ConsumoDeRacoesDaPecuariaEntity>().Where(c => idsConsumos.Contains(c.Id)).ToList();

            Db.GetTable<ConsumoDeRacoesDaPecuariaEntity>().DeleteAllOnSubmit(consumos);
        }

        #region Privados

        private void salvaConsumo(ConsumoDeRacoesDaPecuariaBO consumo)
        {
            // An Id of 0 marks a new header to insert; any other value must match an existing row.
            if (consumo.Id == 0)
            {
                var entity = new ConsumoDeRacoesDaPecuariaEntity();

                adapta(consumo, entity);

                // Forwards the entity's property changes to the business object through its
                // EntityChanged handler.
                entity.PropertyChanged += new PropertyChangedEventHandler(consumo.EntityChanged);

                Db.GetTable<ConsumoDeRacoesDaPecuariaEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db.GetTable<ConsumoDeRacoesDaPecuariaEntity>().Cast<ConsumoDeRacoesDaPecuariaEntity>().
                                Where(c => c.Id == consumo.Id).FirstOrDefault();

                // Throws when the header id is not found in the table.
                if (entity == null) throw new Exception("Lançamento não encontrado!");

                adapta(consumo, entity);

                entity.PropertyChanged += new PropertyChangedEventHandler(consumo.EntityChanged);
            }
        }

        private void salvaItens(ConsumoDeRacoesDaPecuariaBO consumo)
        {
            // Holds the stored item rows of this header keyed by Id. Each edited item is removed
            // from it, and whatever remains is deleted. For example, stored rows 1, 2 and 3 with
            // business items 1, 3 and a new one update 1 and 3, insert the new one and delete 2.
            var itensEntity = Db.GetTable<ConsumoDeRacaoDaPecuariaEntity>().Where(c => c.IdConsumoDeRacoes == consumo.Id).
                                ToDictionary(c => c.Id);

            foreach (var item in consumo.Itens)
            {
                // Item Id 0 means a new line to insert.
                if (item.Id == 0)
                {
                    var entity = new ConsumoDeRacaoDaPecuariaEntity();

                    adapta(item, entity);

                    entity.PropertyChanged += new PropertyChangedEventHandler(item.EntityChanged);
                    // Items are linked both ways: entity changes reach the item, and item changes
                    // reach the entity through BO_PropertyChanged. The header is linked one way
                    // only.
                    item.PropertyChanged += new PropertyChangedEventHandler(entity.BO_PropertyChanged);

                    Db.GetTable<ConsumoDeRacaoDaPecuariaEntity>().InsertOnSubmit(entity);
                }
                else
                {
                    // busca o consumo sendo editado para testar o timestamp
                    if (!itensEntity.ContainsKey(item.Id))
                        throw new Exception("Consumo do produto não encontrado");

                    // Because the row is removed below, a second business item with the same Id
                    // fails the ContainsKey check and throws.
                    var entity = itensEntity[item.Id];

                    adapta(item, entity);

                    entity.PropertyChanged += new PropertyChangedEventHandler(item.EntityChanged);
                    item.PropertyChanged += new PropertyChangedEventHandler(entity.BO_PropertyChanged);

                    // remove do consumo a ser apagado
                    itensEntity.Remove(item.Id);
                }
            }

            // exclui os não editados
            if (itensEntity.Any())
                Db.GetTable<ConsumoDeRacaoDaPecuariaEntity>().DeleteAllOnSubmit(itensEntity.Values);
        }

        private void adapta(ConsumoDeRacoesDaPecuariaBO bo, ConsumoDeRacoesDaPecuariaEntity entity)
        {
            entity.DataDeReferencia = bo.DataDeReferencia;
            // The Id is copied as well, so a new entity carries 0 until the database assigns one.
            entity.Id = bo.Id;
            entity.IdLocalDePecuaria = bo.IdLocalDePecuaria;
            entity.NumeroDeBezerros = bo.NumeroDeBezerros;
            entity.NumeroDeBezerras = bo.NumeroDeBezerras;
            entity.NumeroDeNovilhos = bo.NumeroDeNovilhos;
            entity.NumeroDeNovilhas = bo.NumeroDeNovilhas;
            entity.NumeroDeBois = bo.NumeroDeBois;
            entity.NumeroDeVacas = bo.NumeroDeVacas;
            entity.NumeroDeTouros = bo.NumeroDeTouros;
            Copia(bo.TimeStamp, entity.TimeStamp); // timestamp
        }

        private void adapta(ConsumoDeRacoesDaPecuariaBO.Item bo, ConsumoDeRacaoDaPecuariaEntity entity)
        {
            entity.ConsumoPorBezerro = bo.ConsumoPorBezerro;
            entity.ConsumoPorBezerra = bo.ConsumoPorBezerra;
            entity.ConsumoPorNovilho = bo.ConsumoPorNovilho;
            entity.ConsumoPorNovilha = bo.ConsumoPorNovilha;
            entity.ConsumoPorBoi = bo.ConsumoPorBoi;
            entity.ConsumoPorVaca = bo.ConsumoPorVaca;
            entity.ConsumoPorTouro = bo.ConsumoPorTouro;
            entity.Id = bo.Id;
            // The header link comes from the business item as it stands and is not set from the
            // header here.
            entity.IdConsumoDeRacoes = bo.IdConsumoDeRacoes;
            entity.IdItemDeEstoque = bo.IdItemDeEstoque;
            entity.IdLocalDeArmazenagem = bo.IdLocalDeArmazenagem;
            Copia(bo.TimeStamp, entity.TimeStamp); // timestamp
        }

        #endregion
    }
}
