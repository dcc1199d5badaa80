/*
 * Moves production records (FabricacaoBO) and their raw-material lines
 * (FabricacaoBO.MateriaPrimaBO) between entity tables and business objects. Reads project each
 * table into BOs, and ConsultaFabricacao joins a header with its lines. Saving copies BO values
 * into entities through the adapta overloads, first for the header and then for the lines, which
 * are reconciled against the rows already stored. Inserts and deletes are only queued on the
 * tables, and handlers link entity and BO property changes; nothing in this class submits the
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.Estoques;
using Domain.interfaces;
using DataAccess.Entity;

namespace DataAccess.Repository
{
    public class FabricacaoRepository : RepositoryBase, IFabricacaoRepository
    {
        public IQueryable<FabricacaoBO> QueryFabricacoes
        {
            get
            {
                return
                    from fabricacao in Db.GetTable<FabricacaoEntity>()
                    select new FabricacaoBO
                    {
                        Data = fabricacao.Data,
                        Id = fabricacao.Id,
                        IdLocalDeArmazenagemDoProduto = fabricacao.IdLocalDeArmazenagemDoProduto,
                        IdProduto = fabricacao.IdProduto,
                        NumeroDoLoteDoProduto = fabricacao.NumeroDoLoteDoProduto,
                        NumeroProducao = fabricacao.NumeroProducao,
                        QuantidadeDeProduto = fabricacao.QuantidadeDeProduto ,
                        TimeStamp = fabricacao.TimeStamp,
                    };
            }
        }

        public IQueryable<FabricacaoBO.MateriaPrimaBO> QueryMateriasPrimas
        {
            get
            {
                return
                    from materiaPrima in Db.GetTable<MateriaPrimaDeFabricacaoEntity>()
                    select new FabricacaoBO.MateriaPrimaBO
                    {
                        Id = materiaPrima.Id,
                        IdItemDeEstoque = materiaPrima.IdItemDeEstoque,
                        IdFabricacao = materiaPrima.IdFabricacao,
                        IdLocalDeArmazenagem = materiaPrima.IdLocalDeArmazenagem,
                        NumeroDoLote = materiaPrima.NumeroDoLote,
                        Quantidade = materiaPrima.Quantidade,
                        TimeStamp = materiaPrima.TimeStamp
                    };
            }
        }

        /// <summary>
        /// Returns null when no header has this Id. Otherwise the lines whose IdFabricacao matches,
        /// ordered by Id, are passed to AdicionaMateriasPrimas before the header is returned.
        /// </summary>
        public FabricacaoBO ConsultaFabricacao(int idFabricacao)
        {
            FabricacaoBO fabricacao = QueryFabricacoes.FirstOrDefault(b => b.Id == idFabricacao);

            if (fabricacao == null) return null;

            var query = from m in QueryMateriasPrimas
                          where m.IdFabricacao == idFabricacao
                          orderby m.Id
                          select m;

            fabricacao.AdicionaMateriasPrimas(query);

            return fabricacao;
        }

        public void SalvaFabricacao(FabricacaoBO fabricacao)
        {
            salvaFabricacao(fabricacao);
            salvaMateriasPrimas(fabricacao);
        }

        /// <summary>
        /// Throws when no header has this Id. Otherwise it queues deletion of the header row only;
        /// no MateriaPrimaDeFabricacaoEntity rows are queued here.
        /// </summary>
        public void ExcluiFabricacao(int idFabricacao)
        {
            FabricacaoEntity fabricacao =
                (
                from f in Db.GetTable<FabricacaoEntity>().Cast<FabricacaoEntity>()
                where f.Id == idFabricacao
                select f
                ).FirstOrDefault();

            if (fabricacao == null)
                throw new Exception("Fabricação não encontrada!");

            Db.GetTable<FabricacaoEntity>().DeleteOnSubmit(fabricacao);
        }

        private void salvaFabricacao(FabricacaoBO fabricacao)
        {
            // Id 0 means a new header to insert. Any other Id must match a stored row, or an
            // exception is thrown.
            if (fabricacao.Id == 0)
            {
                FabricacaoEntity entity = new FabricacaoEntity();
                adapta(fabricacao, entity);
                Db.GetTable<FabricacaoEntity>().InsertOnSubmit(entity);
                // Forwards the entity's property-change events to the BO's EntityChanged handler.
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(fabricacao.EntityChanged);
            }
            else
            {
                FabricacaoEntity entity =
                    (
                    from f in Db.GetTable<FabricacaoEntity>().Cast<FabricacaoEntity>()
                    where f.Id == fabricacao.Id
                    select f
                    ).FirstOrDefault();

                if (entity == null)
                    throw new Exception("Fabricação não encontrada!");

                adapta(fabricacao, entity);
                entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(fabricacao.EntityChanged);
            }
        }

        private void salvaMateriasPrimas(FabricacaoBO fabricacao)
        {
            // Indexes the lines currently stored for this header by Id. Each line the BO still
            // holds is removed below, so the entries that remain are lines dropped from the BO.
            Dictionary<int, MateriaPrimaDeFabricacaoEntity> entidadesSalvas =
                Db.GetTable<MateriaPrimaDeFabricacaoEntity>()
                .Where(m => m.IdFabricacao == fabricacao.Id)
                .ToDictionary(i => i.Id);

            foreach (FabricacaoBO.MateriaPrimaBO registro in fabricacao.MateriasPrimas)
            {
                if (registro.Id == 0)
                {
                    // novo
                    MateriaPrimaDeFabricacaoEntity entity = new MateriaPrimaDeFabricacaoEntity();
                    adapta(registro, entity);
                    // Events are linked both ways: entity changes reach the BO's EntityChanged
                    // handler, and BO changes reach the entity's BOChanged handler.
                    entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(registro.EntityChanged);
                    registro.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(entity.BOChanged);
                    Db.GetTable<MateriaPrimaDeFabricacaoEntity>().InsertOnSubmit(entity);
                }
                else
                {
                    // A nonzero Id that is not stored under this header is absent from the
                    // dictionary, so the indexer throws KeyNotFoundException. A duplicate Id in
                    // the BO list throws the same way on its second occurrence, because the first
                    // occurrence removed it.
                    MateriaPrimaDeFabricacaoEntity entity = entidadesSalvas[registro.Id];
                    adapta(registro, entity);
                    entity.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(registro.EntityChanged);
                    registro.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(entity.BOChanged);
                    entidadesSalvas.Remove(registro.Id);
                }
            }

            // Stored lines still left after the loop are queued for deletion.
            if (entidadesSalvas.Any()) Db.GetTable<MateriaPrimaDeFabricacaoEntity>().DeleteAllOnSubmit(entidadesSalvas.Values);
        }

        /// <summary>
        /// Copies the header fields into the entity, Id included; TimeStamp goes through Copia.
        /// </summary>
        private void adapta(FabricacaoBO bo, FabricacaoEntity entity)
        {
            entity.Data = bo.Data;
            entity.Id = bo.Id;
            entity.NumeroProducao = bo.NumeroProducao;
            entity.IdLocalDeArmazenagemDoProduto = bo.IdLocalDeArmazenagemDoProduto;
            entity.IdProduto = bo.IdProduto;
            entity.NumeroDoLoteDoProduto = bo.NumeroDoLoteDoProduto;
            entity.QuantidadeDeProduto = bo.QuantidadeDeProduto;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }

        /// <summary>
        /// The same copy for a line. IdFabricacao comes from the line's own BO, not from the
        /// header.
        /// </summary>
        private void adapta(FabricacaoBO.MateriaPrimaBO bo, MateriaPrimaDeFabricacaoEntity entity)
        {
            entity.Id = bo.Id;
            entity.IdFabricacao = bo.IdFabricacao;
            entity.IdItemDeEstoque = bo.IdItemDeEstoque;
            entity.IdLocalDeArmazenagem = bo.IdLocalDeArmazenagem;
            entity.NumeroDoLote = bo.NumeroDoLote;
            entity.Quantidade = bo.Quantidade;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
