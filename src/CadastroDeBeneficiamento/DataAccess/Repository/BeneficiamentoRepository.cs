/*
 * Maps processing records and their product lines between LINQ to SQL entities and business
 * objects. The two query properties project the tables into business objects, and
 * ConsultaBeneficiamento combines them to load one header with its products. SalvaBeneficiamento
 * stages the header and then reconciles the product list against the stored rows.
 * ExcluiBeneficiamento stages a header delete. All writes only queue inserts, updates or deletes
 * on the shared Db context, so nothing reaches the database until the caller submits that context.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataAccess.Entity;
using Domain.entity;
using Domain.Estoques;
using Domain.interfaces;


namespace DataAccess.Repository {
    public class BeneficiamentoRepository : RepositoryBase, IBeneficiamentoRepository
    {
        /// <summary>
        /// Kept as IQueryable, so a caller's Where or FirstOrDefault is translated into SQL. Each
        /// enumeration builds fresh objects that the context does not track.
        /// </summary>
        public IQueryable<BeneficiamentoBO> QueryBeneficiamentos
        {
            get
            {
                return
                    from beneficiamento in Db.GetTable<BeneficiamentoEntity>()
                    select new BeneficiamentoBO
                           {
                               Data = beneficiamento.Data,
                               Id = beneficiamento.Id,
                               IdLocalDeArmazenagemDaMateriaPrima = beneficiamento.IdLocalDeArmazenagemDaMateriaPrima,
                               IdMateriaPrima = beneficiamento.IdMateriaPrima,
                               NumeroDoLoteDeMateriaPrima = beneficiamento.NumeroDoLoteDeMateriaPrima,
                               QuantidadeDeMateriaPrima = beneficiamento.QuantidadeDeMateriaPrima,
                               TimeStamp = beneficiamento.TimeStamp,
                           };
            }
        }

        public IQueryable<BeneficiamentoBO.ProdutoBO> QueryProdutos
        {
            get
            {
                return
                    from produto in Db.GetTable<ProdutoDeBeneficiamentoEntity>()
                    select new BeneficiamentoBO.ProdutoBO
                           {
                               Id = produto.Id,
                               IdItemDeEstoque = produto.IdItemDeEstoque,
                               IdBeneficiamento = produto.IdBeneficiamento,
                               IdLocalDeArmazenagem = produto.IdLocalDeArmazenagem,
                               NumeroDoLote = produto.NumeroDoLote,
                               Quantidade = produto.Quantidade,
                               QuantidadeEmUnidadesBasicas = produto.QuantidadeEmUnidadesBasicas,
                               Rendimento = produto.Rendimento,
                               TimeStamp = produto.TimeStamp,
                           };
            }
        }
        
        public BeneficiamentoBO ConsultaBeneficiamento(int idBeneficiamento)
        {
            // An unknown id yields null here, whereas the save and delete paths throw for a
            // missing header.
            BeneficiamentoBO retorno = QueryBeneficiamentos.FirstOrDefault(b => b.Id == idBeneficiamento);
            if (retorno == null) return null;

            // Products are filtered by the header id and ordered by Id. The query is handed over
            // without being materialised here.
            IOrderedQueryable<BeneficiamentoBO.ProdutoBO> produtos = 
                QueryProdutos.Where(p => p.IdBeneficiamento == idBeneficiamento).OrderBy(p => p.Id);
        
            retorno.AdicionaProdutos(produtos);
            return retorno;
        }

        public void SalvaBeneficiamento(BeneficiamentoBO beneficiamento)
        {
            // The header is staged first. For a new header its Id is still 0 at this point, so
            // salvaProdutos only finds stored rows whose IdBeneficiamento is 0.
            salvaBeneficiamento(beneficiamento);
            salvaProdutos(beneficiamento);
        }

        public void ExcluiBeneficiamento(int idBeneficiamento)
        {
            BeneficiamentoEntity entity =
                Db.GetTable<BeneficiamentoEntity>().Cast<BeneficiamentoEntity>().
                Where(b => b.Id == idBeneficiamento).FirstOrDefault();
            if (entity == null) 
                throw new Exception("Beneficiamento não encontrado!");

            // This only queues the delete. Product rows of this header are not queued for deletion
            // by this method.
            Db.GetTable<BeneficiamentoEntity>().DeleteOnSubmit(entity);
        }

        private void salvaBeneficiamento(BeneficiamentoBO beneficiamento)
        {
            // An Id of 0 marks a record never saved, so it is inserted. Any other value must match
            // an existing row.
            if (beneficiamento.Id == 0)
            {
                var entity = new BeneficiamentoEntity();
                adapta(beneficiamento, entity);
                Db.GetTable<BeneficiamentoEntity>().InsertOnSubmit(entity);
                // The entity's property changes are forwarded to the business object's
                // EntityChanged handler, so values the context sets on submit can reach the
                // caller's object.
                entity.PropertyChanged += beneficiamento.EntityChanged;
            }
            else
            {
                BeneficiamentoEntity entity =
                    Db.GetTable<BeneficiamentoEntity>().Cast<BeneficiamentoEntity>().
                    Where(b => b.Id == beneficiamento.Id).FirstOrDefault();
                if (entity == null) 
                    throw new Exception("Beneficiamento não encontrado!");

                adapta(beneficiamento, entity);
                entity.PropertyChanged += beneficiamento.EntityChanged;
            }
        }

        private void salvaProdutos(BeneficiamentoBO beneficiamento)
        {
            // Holds every stored product of this header, keyed by Id. Matched entries are removed
            // in the loop, so whatever remains is no longer in the business object and gets
            // deleted. Example: stored 5, 6, 7 and business object holding 5, 7 and a new 0 gives
            // 6 deleted and one insert.
            Dictionary<int, ProdutoDeBeneficiamentoEntity> produtosEntity =
                Db.GetTable<ProdutoDeBeneficiamentoEntity>().
                Where(p => p.IdBeneficiamento == beneficiamento.Id).
                ToDictionary(i => i.Id,i=>i);

            foreach (BeneficiamentoBO.ProdutoBO bo in beneficiamento.Produtos)
            {
                ProdutoDeBeneficiamentoEntity entity;
                if (bo.Id == 0)
                {
                    entity = new ProdutoDeBeneficiamentoEntity();
                    adapta(bo, entity);
                    entity.PropertyChanged += bo.EntityChanged;
                    // Products are wired both ways, unlike the header, which only listens to its
                    // entity.
                    bo.PropertyChanged += entity.BOChanged;
                    Db.GetTable<ProdutoDeBeneficiamentoEntity>().InsertOnSubmit(entity);
                }
                else
                {
                    // A nonzero Id that is not among this header's stored products makes the
                    // dictionary indexer throw KeyNotFoundException.
                    entity = produtosEntity[bo.Id];
                    adapta(bo, entity);
                    entity.PropertyChanged += bo.EntityChanged;
                    bo.PropertyChanged += entity.BOChanged;
                    produtosEntity.Remove(bo.Id);
                }
            }

            // The Any check skips queuing an empty delete when every stored product was matched.
            if (produtosEntity.Any())
                Db.GetTable<ProdutoDeBeneficiamentoEntity>().DeleteAllOnSubmit(produtosEntity.Values);
        }

        private void adapta(BeneficiamentoBO bo, BeneficiamentoEntity entity)
        {
            entity.Data = bo.Data;
            // The Id is copied as well, so a new header keeps 0 until the context assigns one.
            entity.Id = bo.Id;
            entity.IdLocalDeArmazenagemDaMateriaPrima = bo.IdLocalDeArmazenagemDaMateriaPrima;
            entity.IdMateriaPrima = bo.IdMateriaPrima;
            entity.NumeroDoLoteDeMateriaPrima = bo.NumeroDoLoteDeMateriaPrima;
            entity.QuantidadeDeMateriaPrima = bo.QuantidadeDeMateriaPrima;
            // The entity's TimeStamp is passed to Copia as the destination rather than being
            // reassigned.
            Copia(bo.TimeStamp, entity.TimeStamp);
        }

        private void adapta(BeneficiamentoBO.ProdutoBO bo, ProdutoDeBeneficiamentoEntity entity)
        {
            entity.Id = bo.Id;
            entity.IdItemDeEstoque = bo.IdItemDeEstoque;
            entity.IdLocalDeArmazenagem = bo.IdLocalDeArmazenagem;
            // IdBeneficiamento comes from the product business object, not from the header passed
            // to salvaProdutos.
            entity.IdBeneficiamento = bo.IdBeneficiamento;
            entity.NumeroDoLote = bo.NumeroDoLote;
            entity.Quantidade = bo.Quantidade;
            entity.QuantidadeEmUnidadesBasicas = bo.QuantidadeEmUnidadesBasicas;
            entity.Rendimento = bo.Rendimento;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
