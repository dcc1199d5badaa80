/*
 * Maps rows of the ConhecimentoDeTransporteEntity table, read through the LINQ to SQL context Db,
 * to ConhecimentoDeTransporteBO objects and back. Every read method filters the deferred
 * projection QueryConhecimentos, so the filter is translated to SQL and runs only when
 * FirstOrDefault or ToList is called. The save and delete methods only queue inserts, tracked
 * updates and deletes on Db, and nothing here calls SubmitChanges, so those changes reach the
 * database only when the context is submitted. Writes copy BO fields onto an entity through adapta
 * and attach the BO's EntityChanged handler to the entity's PropertyChanged event, so the BO is
 * notified of later changes to that entity.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using Domain;
using Domain.Compras;
using Domain.entity;
using DataAccess.Entity;

namespace DataAccess.Repository
{
    public class ConhecimentoDeTransporteRepository : RepositoryBase, Domain.interfaces.IConhecimentoDeTransporteRepository
    {
        /// <summary>
        /// Builds a new, unexecuted query on each access, copying every BO field from the entity
        /// column of the same name. Callers can add Where, FirstOrDefault or Contains and the whole
        /// expression still becomes one SQL statement.
        /// </summary>
        public IQueryable<ConhecimentoDeTransporteBO> QueryConhecimentos
        {
            get
            {
                var queryConhecimentos =
                        from conhecimento in Db.GetTable<ConhecimentoDeTransporteEntity>()
                        select new ConhecimentoDeTransporteBO
                        {
                            DataDeEmissao = conhecimento.DataDeEmissao,
                            DataDeEntrada = conhecimento.DataDeEntrada,
                            DataDeFechamento = conhecimento.DataDeFechamento,
                            Origem = conhecimento.Origem,
                            IdAutorizacaoDePagamento = conhecimento.IdAutorizacaoDePagamento,
                            Id = conhecimento.Id,
                            IdAnoAgricola = conhecimento.IdAnoAgricola,
                            IdEmpresa = conhecimento.IdEmpresa,
                            IdOrigem = conhecimento.IdOrigem,
                            IdTransportadora = conhecimento.IdTransportadora,
                            NomeDoMotorista = conhecimento.NomeDoMotorista,
                            Numero = conhecimento.Numero,
                            Observacoes = conhecimento.Observacoes,
                            PesoBaseDesconto = conhecimento.PesoBaseDesconto,
                            PesoBruto = conhecimento.PesoBruto,
                            PesoLiquido = conhecimento.PesoLiquido,
                            PlacaDoVeiculo1 = conhecimento.PlacaDoVeiculo1,
                            PlacaDoVeiculo2 = conhecimento.PlacaDoVeiculo2,
                            PrecoDesconto = conhecimento.PrecoDesconto,
                            Serie = conhecimento.Serie,
                            Tara = conhecimento.Tara,
                            TimeStamp = conhecimento.TimeStamp,
                            TipoDeSincronizacaoDePesos = conhecimento.TipoDeSincronizacaoDePesos,
                            ValorDesconto = conhecimento.ValorDesconto,
                            ValorPorTonelada = conhecimento.ValorPorTonelada,
                            ValorTotalBruto = conhecimento.ValorTotalBruto,
                            ValorTotalLiquido = conhecimento.ValorTotalLiquido
                        };

                return queryConhecimentos;
            }
        }

        public ConhecimentoDeTransporteBO ConsultaConhecimento(int idConhecimento)
        {
            // Returns null when no row has this Id.
            return QueryConhecimentos.FirstOrDefault(c => c.Id == idConhecimento);
        }
        public ConhecimentoDeTransporteBO ConsultaConhecimento(string origem, int idOrigem)
        {
            // Looks a record up by the pair Origem plus IdOrigem. Returns null when nothing
            // matches, and the first row the database returns if several share the pair.
            return QueryConhecimentos.FirstOrDefault(c => c.Origem == origem && c.IdOrigem == idOrigem);
        }
        public List<ConhecimentoDeTransporteBO> ListaConhecimentos(IEnumerable<int> idsConhecimentos)
        {
            // Contains on the in-memory id collection becomes an SQL IN list, so an empty
            // collection yields an empty list.
            var queryConhecimentos =
                        from c in QueryConhecimentos
                        where idsConhecimentos.Contains(c.Id)
                        select c;

            return queryConhecimentos.ToList();
        }
        public List<ConhecimentoDeTransporteBO> ListaConhecimentos(string origem, IEnumerable<int> idsOrigens)
        {
            var queryConhecimentos =
                    from conhecimento in QueryConhecimentos
                    where conhecimento.Origem == origem && idsOrigens.Contains(conhecimento.IdOrigem ?? 0)
                    select conhecimento;

            return queryConhecimentos.ToList();
        }
        public List<ConhecimentoDeTransporteBO> ListaConhecimentosVinculadosAAutorizacaoDePagamento(int idAutorizacao)
        {
            var queryConhecimentos =
                    from conhecimento in QueryConhecimentos
                    where conhecimento.IdAutorizacaoDePagamento == idAutorizacao
                    select conhecimento;

            return queryConhecimentos.ToList();
        }

        public void SalvaConhecimento(ConhecimentoDeTransporteBO conhecimento)
        {
            // An Id of 0 marks a new record. Any other Id, negatives included, takes the update
            // path and must already exist in the table.
            if (conhecimento.Id == 0)
            {
                var conhecimentoEntity = new ConhecimentoDeTransporteEntity();
                adapta(conhecimento, conhecimentoEntity);
                // The handler is attached before InsertOnSubmit, so the BO is notified of any
                // change to the queued entity from then on.
                conhecimentoEntity.PropertyChanged += conhecimento.EntityChanged;
                Db.GetTable<ConhecimentoDeTransporteEntity>().InsertOnSubmit(conhecimentoEntity);
            }
            else
            {
                // Loads the entity through the context so that it is change-tracked. The field
                // changes adapta then makes become an UPDATE on submit, and an Id with no row
                // throws.
                var conhecimentoEntity = Db.GetTable<ConhecimentoDeTransporteEntity>().Cast<ConhecimentoDeTransporteEntity>()
                        .Where(c => c.Id == conhecimento.Id).FirstOrDefault();

                if (conhecimentoEntity == null)
                    throw new Exception("Conhecimento de transporte não encontrado!");

                adapta(conhecimento, conhecimentoEntity);
                conhecimentoEntity.PropertyChanged += conhecimento.EntityChanged;
            }
        }
        public void SalvaConhecimentos(IEnumerable<ConhecimentoDeTransporteBO> conhecimentos)
        {
            // Collects the existing Ids so that all of their entities can be loaded in one query
            // rather than one per item. Negative Ids are left out, so such an item fails the
            // lookup below and throws. Example: for Ids {0, 7, -3}, only 7 is loaded, 0 is queued
            // for insert, and -3 throws.
            var idsConhecimentos = conhecimentos
                                        .Where(c => c.Id > 0)
                                        .Select(c => c.Id)
                                        .ToList();

            // When every item is new, the query is skipped and an empty dictionary is used
            // instead.
            var conhecimentosEntitys = idsConhecimentos.Any() ? Db.GetTable<ConhecimentoDeTransporteEntity>().Cast<ConhecimentoDeTransporteEntity>()
                                        .Where(c => idsConhecimentos.Contains(c.Id)).ToDictionary(c => c.Id) : new Dictionary<int, ConhecimentoDeTransporteEntity>();

            // Items are handled in input order. If an item throws, the items before it stay queued
            // on the context. If two items share an Id, both write to the same entity and the
            // later one's values win.
            foreach (var conhecimento in conhecimentos)
            {
                if (conhecimento.Id == 0)
                {
                    var conhecimentoEntity = new ConhecimentoDeTransporteEntity();
                    adapta(conhecimento, conhecimentoEntity);
                    conhecimentoEntity.PropertyChanged += conhecimento.EntityChanged;
                    Db.GetTable<ConhecimentoDeTransporteEntity>().InsertOnSubmit(conhecimentoEntity);
                }
                else
                {
                    // Throws when an Id greater than 0 has no row in the table.
                    if (!conhecimentosEntitys.ContainsKey(conhecimento.Id))
                        throw new Exception("Conhecimento de transporte não encontrado!");

                    var conhecimentoEntity = conhecimentosEntitys[conhecimento.Id];
                    adapta(conhecimento, conhecimentoEntity);
                    conhecimentoEntity.PropertyChanged += conhecimento.EntityChanged;
                }
            }
        }

        public void ExcluiConhecimento(int idConhecimento)
        {
            // Loads the tracked entity first, because DeleteOnSubmit needs an attached instance.
            // The row is removed only when the context is submitted.
            var conhecimentoEntity = Db.GetTable<ConhecimentoDeTransporteEntity>().Cast<ConhecimentoDeTransporteEntity>()
                                        .Where(c => c.Id == idConhecimento).FirstOrDefault();

            if (conhecimentoEntity == null)
                throw new Exception("Conhecimento de transporte não encontrado!");


            Db.GetTable<ConhecimentoDeTransporteEntity>().DeleteOnSubmit(conhecimentoEntity);
        }

        /// <summary>
        /// Copies every BO field except Id onto the entity. A new entity therefore keeps its
        /// default Id, and a loaded entity keeps the Id it already has. TimeStamp is not assigned
        /// but passed to Copia along with the entity's current value.
        /// </summary>
        private void adapta(ConhecimentoDeTransporteBO bo, ConhecimentoDeTransporteEntity entity)
        {
            entity.DataDeEmissao = bo.DataDeEmissao;
            entity.DataDeEntrada = bo.DataDeEntrada;
            entity.DataDeFechamento = bo.DataDeFechamento;
            entity.IdAnoAgricola = bo.IdAnoAgricola;
            entity.IdAutorizacaoDePagamento = bo.IdAutorizacaoDePagamento;
            entity.IdEmpresa = bo.IdEmpresa;
            entity.IdOrigem = bo.IdOrigem;
            entity.IdTransportadora = bo.IdTransportadora;
            entity.NomeDoMotorista = bo.NomeDoMotorista;
            entity.Numero = bo.Numero;
            entity.Observacoes = bo.Observacoes;
            entity.Origem = bo.Origem;
            entity.PesoBaseDesconto = bo.PesoBaseDesconto;
            entity.PesoBruto = bo.PesoBruto;
            entity.PesoLiquido = bo.PesoLiquido;
            entity.PlacaDoVeiculo1 = bo.PlacaDoVeiculo1;
            entity.PlacaDoVeiculo2 = bo.PlacaDoVeiculo2;
            entity.PrecoDesconto = bo.PrecoDesconto;
            entity.Serie = bo.Serie;
            entity.Tara = bo.Tara;
            entity.TipoDeSincronizacaoDePesos = bo.TipoDeSincronizacaoDePesos;
            entity.ValorDesconto = bo.ValorDesconto;
            entity.ValorPorTonelada = bo.ValorPorTonelada;
            entity.ValorTotalBruto = bo.ValorTotalBruto;
            entity.ValorTotalLiquido = bo.ValorTotalLiquido;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }
    }
}
