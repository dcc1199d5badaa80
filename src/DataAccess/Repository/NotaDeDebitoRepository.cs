/*
 * Maps debit notes and their items between the NotaDeDebitoBO domain objects and the note and item
 * tables exposed by Db. Reads go through two projection queries that build BOs from table rows,
 * and each note's items are then attached with AdicionaItens. Saves choose insert or update from a
 * zero Id, copy BO fields onto entities through the adapta overloads, and hook PropertyChanged
 * handlers between entity and BO. Inserts and deletes are only queued on Db's tables, since
 * nothing in this class submits them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using Domain;
using Domain.interfaces;
using Domain.Servicos;

namespace DataAccess.Repository
{
    public class NotaDeDebitoRepository : RepositoryBase, INotaDeDebitoRepository
    {
        /// <summary>
        /// Kept as IQueryable so the Where and FirstOrDefault that callers add are folded into the
        /// table query before it runs; the BOs it yields have no items yet.
        /// </summary>
        private IQueryable<NotaDeDebitoBO> QueryNotasDeDebitoBO
        {
            get
            {
                var qryNotas = Db.GetTable<NotaDeDebitoEntity>();
                return from nota in qryNotas
                       select new NotaDeDebitoBO()
                       {
                           DataDeEmissao = nota.DataDeEmissao,
                           DataDeReferenciaInicial = nota.DataDeReferenciaInicial,
                           DataDeReferenciaFinal = nota.DataDeReferenciaFinal,
                           Id = nota.Id,
                           IdCliente = nota.IdCliente,
                           IdContaCredito = nota.IdContaCredito,
                           IdUnidadeDeNegocio = nota.IdUnidadeDeNegocio,
                           IdCentroDeCusto = nota.IdCentroDeCusto,
                           IdEmpresa = nota.IdEmpresa,
                           NomeDoContato = nota.NomeDoContato,
                           Observacoes = nota.Observacoes,
                           ValorDoDesconto = nota.ValorDoDesconto,
                           TimeStamp = nota.TimeStamp
                       };
            }
        }

        /// <summary>
        /// Item projection with the same composable shape; callers filter it by IdNota before it is
        /// enumerated.
        /// </summary>
        private IQueryable<NotaDeDebitoBO.Item> QueryItensBO
        {
            get
            {
                var qryItens = Db.GetTable<ItemDeNotaDeDebitoEntity>();
                return from item in qryItens
                       select new NotaDeDebitoBO.Item()
                       {
                           DataDoDocumento = item.DataDoDocumento,
                           Descricao = item.Descricao,
                           Id = item.Id,
                           IdFornecedor = item.IdFornecedor,
                           IdNota = item.IdNota,
                           IdOrigem = item.IdOrigem,
                           NomeDoFornecedor = item.NomeDoFornecedor,
                           NumeroDoDocumento = item.NumeroDoDocumento,
                           Origem = item.Origem,
                           TimeStamp = item.TimeStamp,
                           Valor = item.Valor
                       };
            }
        }

        /// <summary>
        /// Runs one query for the notes and one for all their items, then groups the items by
        /// IdNota. For ids {3,5} where only note 5 has items, the lookup gives note 3 an empty
        /// sequence rather than failing. Ids with no stored note are simply absent from the
        /// returned list.
        /// </summary>
        public List<NotaDeDebitoBO> ListaNotas(IEnumerable<int> idsNotas)
        {
            var notas = QueryNotasDeDebitoBO.Where(n => idsNotas.Contains(n.Id)).ToList();
            var itens = QueryItensBO.Where(i => idsNotas.Contains(i.IdNota)).ToLookup(i => i.IdNota);
            foreach (var nota in notas)
            {
                nota.AdicionaItens(itens[nota.Id]);
            }
            return notas;
        }

        /// <summary>
        /// Returns null when no note matches; otherwise a second query, filtered by the note id,
        /// supplies its items.
        /// </summary>
        public NotaDeDebitoBO ConsultaNota(int idNota)
        {
            var nota = QueryNotasDeDebitoBO.FirstOrDefault(n => n.Id == idNota);
            if (nota == null)
                return null;
            nota.AdicionaItens(QueryItensBO.Where(i => i.IdNota == idNota));
            return nota;
        }

        public NotaDeDebitoBO ConsultaNotaVinculadaAMovimentacaoFinanceira(int idMovimentacao)
        {
            // Only items whose Origem equals this exact text are considered, and the first such
            // item decides which note is loaded.
            var item = QueryItensBO.FirstOrDefault(i => i.Origem == "Movimentação Financeira" && i.IdOrigem == idMovimentacao);
            return item == null ? null : ConsultaNota(item.IdNota);
        }

        /// <summary>
        /// A note with Id 0 is new, so all its items are inserted. For an existing note, items with
        /// Id 0 are inserted and the rest updated; stored items absent from Itens are deleted by
        /// atualizaItens.
        /// </summary>
        public void SalvaNota(NotaDeDebitoBO nota)
        {
            if (nota.Id == 0)
            {
                incluiNota(nota);
                incluiItens(nota.Itens);
            }
            else
            {
                atualizaNota(nota);
                incluiItens(nota.Itens.Where(i => i.Id == 0));
                atualizaItens(nota.Itens.Where(i => i.Id > 0), nota.Id);
            }
        }

        /// <summary>
        /// Applies the SalvaNota rule to each note in turn; an exception on one note leaves the
        /// notes before it already queued.
        /// </summary>
        public void SalvaNotas(IEnumerable<NotaDeDebitoBO> notas)
        {
            foreach (var nota in notas)
            {
                if (nota.Id == 0)
                {
                    incluiNota(nota);
                    incluiItens(nota.Itens);
                }
                else
                {
                    atualizaNota(nota);
                    incluiItens(nota.Itens.Where(i => i.Id == 0));
                    atualizaItens(nota.Itens.Where(i => i.Id > 0), nota.Id);
                }

            }
        }


        public void ExcluiNota(int idNota)
        {
            var qryNotas = Db.GetTable<NotaDeDebitoEntity>();
            // Throws when the note is absent; only the note row is queued for deletion, and its
            // items are not touched here.
            var entityNota = qryNotas.Cast<NotaDeDebitoEntity>().Where(n => n.Id == idNota).FirstOrDefault();
            if (entityNota == null)
                throw new Exception($"Nota de débito {idNota} não encontrada!");
            qryNotas.DeleteOnSubmit(entityNota);
        }

        // private auxiliary methods

        private void incluiNota(NotaDeDebitoBO nota)
        {
            var entity = new NotaDeDebitoEntity();
            adapta(nota, entity);
            // Subscribing here lets later changes raised by the entity reach the BO.
            entity.PropertyChanged += nota.EntityChanged;
            Db.GetTable<NotaDeDebitoEntity>().InsertOnSubmit(entity);
        }

        private void atualizaNota(NotaDeDebitoBO nota)
        {
            var entity = Db.GetTable<NotaDeDebitoEntity>().Cast<NotaDeDebitoEntity>().Where(n => n.Id == nota.Id).FirstOrDefault();
            if (entity == null)
                throw new Exception($"Nota de débito {nota.Id} não encontrada!");
            adapta(nota, entity);
            entity.PropertyChanged += nota.EntityChanged;
        }

        private void incluiItens(IEnumerable<NotaDeDebitoBO.Item> itens)
        {
            // Returns early so nothing is looked up when there are no new items.
            if (!itens.Any())
                return;
            var qryItensEntity = Db.GetTable<ItemDeNotaDeDebitoEntity>();
            foreach (var item in itens)
            {
                var entity = new ItemDeNotaDeDebitoEntity();
                adapta(item, entity);
                entity.PropertyChanged += item.EntityChanged;
                // New items are wired both ways: entity changes reach the BO and BO changes reach
                // the entity, while updated items get only the first direction.
                item.PropertyChanged += entity.ItemPropertyChanged;
                qryItensEntity.InsertOnSubmit(entity);
            }
        }

        private void atualizaItens(IEnumerable<NotaDeDebitoBO.Item> itens, int idNota)
        {
            var qryItensEntity = Db.GetTable<ItemDeNotaDeDebitoEntity>();
            // Loads every stored item of the note keyed by Id, and each matched item is removed
            // from this dictionary, so whatever remains has no counterpart in the list. Example:
            // stored 10, 11, 12 and list 10, 12 leaves 11 to delete, while a list item 13 throws
            // instead, after earlier items were already adapted.
            var itensExistentesEmBanco = qryItensEntity.Where(i => i.IdNota == idNota).ToDictionary(i => i.Id);
            foreach (var item in itens)
            {
                if (!itensExistentesEmBanco.ContainsKey(item.Id))
                    throw new Exception($"Item {item.Id} da nota de débito {item.IdNota} não encontrado!");
                var entity = itensExistentesEmBanco[item.Id];
                adapta(item, entity);
                entity.PropertyChanged += item.EntityChanged;
                itensExistentesEmBanco.Remove(entity.Id);
            }
            // Se algum item existente no banco não foi passado na lista de itens, deve ser excluído do banco
            // pois foi removido na alteração da nota
            if (itensExistentesEmBanco.Any())
                qryItensEntity.DeleteAllOnSubmit(itensExistentesEmBanco.Values);
        }

        private void adapta(NotaDeDebitoBO bo, NotaDeDebitoEntity entity)
        {
            // Id is copied along with the other fields, so an updated entity keeps the BO's key
            // and a new one starts at zero.
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.DataDeEmissao = bo.DataDeEmissao;
            entity.DataDeReferenciaInicial = bo.DataDeReferenciaInicial;
            entity.DataDeReferenciaFinal = bo.DataDeReferenciaFinal;
            entity.Id = bo.Id;
            entity.IdCliente = bo.IdCliente;
            entity.IdContaCredito = bo.IdContaCredito;
            entity.IdUnidadeDeNegocio = bo.IdUnidadeDeNegocio;
            entity.IdCentroDeCusto = bo.IdCentroDeCusto;
            entity.IdEmpresa = bo.IdEmpresa;
            entity.NomeDoContato = bo.NomeDoContato;
            entity.Observacoes = bo.Observacoes;
            entity.ValorDoDesconto = bo.ValorDoDesconto;
        }

        private void adapta(NotaDeDebitoBO.Item bo, ItemDeNotaDeDebitoEntity entity)
        {
            // Item fields are copied one to one; IdNota is taken from the BO as it stands, so the
            // item row points at whatever note the BO names.
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.DataDoDocumento = bo.DataDoDocumento;
            entity.Descricao = bo.Descricao;
            entity.Id = bo.Id;
            entity.IdFornecedor = bo.IdFornecedor;
            entity.IdNota = bo.IdNota;
            entity.IdOrigem = bo.IdOrigem;
            entity.NomeDoFornecedor = bo.NomeDoFornecedor;
            entity.NumeroDoDocumento = bo.NumeroDoDocumento;
            entity.Origem = bo.Origem;
            entity.Valor = bo.Valor;
        }
    }
}
