/*
 * Reads and writes IRPF lançamentos and their partidas, moving them between the
 * LancamentoIRPFEntity and PartidaIRPFEntity tables and the LancamentoIRPFBO business objects.
 * Reads compose the two projection queries, filtered by id, company and date range, and attach
 * each lançamento's partidas to it. Saves run the lançamento before its partidas and go through
 * the LINQ to SQL table methods (InsertOnSubmit, DeleteOnSubmit), so nothing is written until the
 * shared context submits. Entity and BO are linked through PropertyChanged handlers. The Exclui...
 * methods that build raw SQL commands run at once on Db.Connection, inside Db.Transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using DataAccess.Context;
using DataAccess.Entity;
using Domain;
using Domain.IRPF;
using Domain.interfaces;
using Infra.TypeExtension;
using MobileDataTransfer.ValueObject.AggregatorBO;

namespace DataAccess.Repository
{
    public class LancamentoIRPFRepository : RepositoryBase, ILancamentoIRPFRepository
    {
        /// <summary>
        /// Deferred projection of the lançamento table into BOs. Callers add Where and similar
        /// operators, and those are translated into a single SQL query rather than run in memory.
        /// </summary>
        public IQueryable<LancamentoIRPFBO> QueryLancamentos
        {
            get
            {
                return Db.GetTable<LancamentoIRPFEntity>().
                    Select(
                        lancamento => new LancamentoIRPFBO
                        {
                            DataReferencia = lancamento.DataReferencia,
                            Historico = lancamento.Historico,
                            Id = lancamento.Id,
                            IdEmpresa = lancamento.IdEmpresa,
                            IdOrigem = lancamento.IdOrigem,
                            IsEncerramentoDeExercicio = lancamento.IsEncerramentoDeExercicio,
                            NumeroDocumento = lancamento.NumeroDocumento,
                            TimeStamp = lancamento.TimeStamp,
                            Valor = lancamento.Valor
                        });
            }
        }

        /// <summary>
        /// Partida projection. The single Valor column is split by Natureza: a "CREDITO" row fills
        /// only ValorCredito and a "DEBITO" row fills only ValorDebito. Any other Natureza leaves
        /// both null. IdImovelRuralOriginal starts with the same stored IdImovelRural value.
        /// </summary>
        public IQueryable<LancamentoIRPFBO.Partida> QueryPartidas
        {
            get
            {
                return Db.GetTable<PartidaIRPFEntity>().
                    Select(
                        partida => new LancamentoIRPFBO.Partida
                        {
                            Historico = partida.Historico,
                            Id = partida.Id,
                            IdClienteFornecedor = partida.IdClienteFornecedor,
                            IdContaIRPF = partida.IdContaIRPF,
                            IdImovelRural = partida.IdImovelRural,
                            IdImovelRuralOriginal = partida.IdImovelRural,
                            IdLancamento = partida.IdLancamento,
                            IdLancamentoProvisao = partida.IdLancamentoProvisao,
                            IdPartidaProvisao = partida.IdPartidaProvisao,
                            TimeStamp = partida.TimeStamp,
                            ValorCredito = (partida.Natureza == "CREDITO") ? partida.Valor : (decimal?)null,
                            ValorDebito = (partida.Natureza == "DEBITO") ? partida.Valor : (decimal?)null
                        });
            }
        }

        /// <summary>
        /// Returns null when no lançamento has the id. Otherwise its partidas come from a second
        /// query and are attached in no particular order.
        /// </summary>
        public LancamentoIRPFBO ConsultaLancamentoBO(int idLancamento)
        {
            var lancamento = QueryLancamentos.FirstOrDefault(l => l.Id == idLancamento);
            if (lancamento == null)
                return null;

            lancamento.AdicionaPartidas(QueryPartidas.Where(p => p.IdLancamento == idLancamento));

            return lancamento;
        }

        /// <summary>
        /// Both date bounds are inclusive. Lançamentos and partidas are fetched in two queries, and
        /// the second repeats the same filter through a join so that every needed partida arrives
        /// in one round trip instead of one query per lançamento.
        /// </summary>
        public List<LancamentoIRPFBO> Lista(int idEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            var lancamentos = QueryLancamentos.Where(
                lancamento => lancamento.IdEmpresa == idEmpresa
                    && lancamento.DataReferencia >= dataInicial
                    && lancamento.DataReferencia <= dataFinal).ToList();

            var query = from lancamento in Db.GetTable<LancamentoIRPFEntity>()
                        join partida in QueryPartidas on lancamento.Id equals partida.IdLancamento
                        where lancamento.IdEmpresa == idEmpresa
                            && lancamento.DataReferencia >= dataInicial
                            && lancamento.DataReferencia <= dataFinal
                        select partida;

            // Looking up a key that is absent from a lookup yields an empty sequence. A lançamento
            // without partidas therefore gets none added instead of throwing.
            var partidasPorLancamento = query.ToLookup(p => p.IdLancamento);

            foreach (var lancamento in lancamentos)
            {
                lancamento.AdicionaPartidas(
                    partidasPorLancamento[lancamento.Id].OrderByDescending(p => p.Natureza));
            }

            return lancamentos;
        }

        /// <summary>
        /// Same two-query pattern as the date overload, filtered by id. Contains is translated to
        /// an SQL IN list, and idsLancamentos is enumerated once per query. Ids with no matching
        /// row are simply absent from the result.
        /// </summary>
        public List<LancamentoIRPFBO> Lista(IEnumerable<int> idsLancamentos)
        {
            var lancamentos = QueryLancamentos.Where(
                lancamento => idsLancamentos.Contains(lancamento.Id)).ToList();

            var query = from lancamento in Db.GetTable<LancamentoIRPFEntity>()
                        join partida in QueryPartidas on lancamento.Id equals partida.IdLancamento
                        where idsLancamentos.Contains(lancamento.Id)
                        select partida;

            var partidasPorLancamento = query.ToLookup(p => p.IdLancamento);

            foreach (var lancamento in lancamentos)
            {
                lancamento.AdicionaPartidas(
                    partidasPorLancamento[lancamento.Id].OrderByDescending(p => p.Natureza));
            }

            return lancamentos;
        }

        public List<LancamentoIRPFBO.Partida> ListaPartidasDosLancamentos(IEnumerable<int> idsLancamentos)
        {
            return QueryPartidas.Where(p => idsLancamentos.Contains(p.IdLancamento)).ToList();
        }

        /// <summary>
        /// The lançamento is queued before its partidas. Partidas stored for this lançamento but
        /// missing from lancamento.Partidas are queued for deletion.
        /// </summary>
        public void Salva(LancamentoIRPFBO lancamento)
        {
            salvaLancamento(lancamento);

            salvaPartidas(lancamento);
        }

        /// <summary>
        /// Batch form of Salva. All lançamentos are handled first, then all partidas, each with one
        /// up-front query for the existing rows.
        /// </summary>
        public void Salva(IEnumerable<LancamentoIRPFBO> lancamentos)
        {
            salvaLancamentos(lancamentos);

            salvaPartidas(lancamentos);
        }

        /// <summary>
        /// Only IdImovelRural is copied onto the tracked entities, and the change is written when
        /// the context submits. Partidas whose id has no row are skipped. If an id appears twice in
        /// the input, the last occurrence wins.
        /// </summary>
        public void AtualizaImovelRural(IEnumerable<LancamentoIRPFBO.Partida> partidas)
        {
            var idsPartidas = partidas.Select(p => p.Id).Distinct();

            var partidasEntity = Db.GetTable<PartidaIRPFEntity>().
                Cast<PartidaIRPFEntity>().
                Where(p => idsPartidas.Contains(p.Id)).
                ToDictionary(p => p.Id);

            foreach (var partida in partidas)
            {
                if (!partidasEntity.ContainsKey(partida.Id))
                    continue;

                var partidaEnty = partidasEntity[partida.Id];

                partidaEnty.IdImovelRural = partida.IdImovelRural;
            }
        }

        /// <summary>
        /// Throws when the id has no row. The delete is only queued and takes effect on submit.
        /// </summary>
        public void Exclui(int idLancamento)
        {
            var lancamentoEntity = Db.GetTable<LancamentoIRPFEntity>().
                Cast<LancamentoIRPFEntity>().
                Where(l => l.Id == idLancamento).
                FirstOrDefault();

            if (lancamentoEntity == null)
                throw new Exception("Lançamento não encontrado!");

            Db.GetTable<LancamentoIRPFEntity>().DeleteOnSubmit(lancamentoEntity);
        }

        /// <summary>
        /// Runs immediately rather than on submit, and in the context's current transaction, so
        /// queued changes and this delete are not ordered with each other.
        /// </summary>
        public void ExcluiLancamentoDaOrigem(int idOrigem)
        {
            var comando = Db.Connection.CreateCommand();
            comando.Transaction = Db.Transaction;

            comando.CommandText = "delete from LancamentoIRPF where idOrigem = @idOrigem";
            comando.AddParameter("@idOrigem", idOrigem);
            comando.ExecuteNonQuery();
        }

        public void ExcluiLancamentosDasOrigens(List<int> idsOrigens)
        {
            // An empty list returns early, because it would produce "in ()", which is not valid
            // SQL.
            if (idsOrigens == null || !idsOrigens.Any())
                return;

            var comando = Db.Connection.CreateCommand();
            comando.Transaction = Db.Transaction;

            // The integer ids are joined with commas and placed into the text in place of the "?".
            // For example, 3 and 7 give "in (3,7)".
            comando.CommandText = "delete from LancamentoIRPF where idOrigem in (?);".
                                    Replace(
                                        "?",
                                        MyString.FromList(idsOrigens, ","));

            comando.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes every lançamento dated on or after dataInicial. The date is the only filter.
        /// </summary>
        public void ExcluiLancamentosAPartirDe(DateTime dataInicial)
        {
            var comando = Db.Connection.CreateCommand();
            comando.Transaction = Db.Transaction;

            comando.CommandText = "delete from LancamentoIRPF where dataReferencia >= @dataReferencia";
            comando.AddParameter("@dataReferencia", dataInicial);
            comando.ExecuteNonQuery();
        }

        public void ExcluiLancamentosDoFinanciamento(int idContratoDeFinanciamento)
        {
            var comando = Db.Connection.CreateCommand();
            comando.Transaction = Db.Transaction;

            // Follows the chain ContaAPagar → LancamentoContabil (origem 'ContasAPagar') →
            // LancamentoIRPF. Here a LancamentoIRPF's idOrigem refers to the LancamentoContabil
            // id. Only the LancamentoIRPF rows are deleted.
            comando.CommandText = String.Empty;
            comando.CommandText += "delete LancamentoIRPF ";
            comando.CommandText += "from ContaAPagar ";
            comando.CommandText += "inner join LancamentoContabil on LancamentoContabil.origem = 'ContasAPagar' and LancamentoContabil.idOrigem = ContaAPagar.id ";
            comando.CommandText += "inner join LancamentoIRPF on LancamentoIRPF.idOrigem = LancamentoContabil.id ";
            comando.CommandText += "where ContaAPagar.idContratoDeFinanciamento = @idContratoDeFinanciamento;";

            comando.AddParameter("@idContratoDeFinanciamento", idContratoDeFinanciamento);
            comando.ExecuteNonQuery();
        }

        /// <summary>
        /// Id 0 marks a new lançamento to insert. Any other id must already exist, or an exception
        /// is thrown.
        /// </summary>
        private void salvaLancamento(LancamentoIRPFBO lancamento)
        {
            if (lancamento.Id == 0)
            {
                var lancamentoEntity = new LancamentoIRPFEntity();
                adapta(lancamento, lancamentoEntity);
                // Subscribed after adapta here, whereas on update it is subscribed before adapta.
                // On update, the BO is therefore notified of the values adapta copies onto the
                // entity.
                lancamentoEntity.PropertyChanged += lancamento.EntityChanged;

                Db.GetTable<LancamentoIRPFEntity>().InsertOnSubmit(lancamentoEntity);
            }
            else
            {
                var lancamentoEntity = Db.GetTable<LancamentoIRPFEntity>().
                    Cast<LancamentoIRPFEntity>().
                    Where(l => l.Id == lancamento.Id).
                    FirstOrDefault();

                if (lancamentoEntity == null)
                    throw new Exception("Lançamento não encontrado!");

                lancamentoEntity.PropertyChanged += lancamento.EntityChanged;

                adapta(lancamento, lancamentoEntity);
            }
        }

        /// <summary>
        /// Existing entities are loaded in one query keyed by id, and that query is skipped when
        /// every lançamento is new. A lançamento with a negative Id is neither inserted nor found,
        /// so it throws.
        /// </summary>
        private void salvaLancamentos(IEnumerable<LancamentoIRPFBO> lancamentos)
        {
            var idsLancamentos = lancamentos.Where(l => l.Id > 0).Select(l => l.Id).Distinct().ToList();
            var lancamentoEntitys = idsLancamentos.Any() ?
                Db.GetTable<LancamentoIRPFEntity>().Cast<LancamentoIRPFEntity>().
                                        Where(l => idsLancamentos.Contains(l.Id)).ToDictionary(l => l.Id) :
                new Dictionary<int, LancamentoIRPFEntity>();

            foreach (var lancamento in lancamentos)
            {
                if (lancamento.Id == 0)
                {
                    var lancamentoEntity = new LancamentoIRPFEntity();
                    adapta(lancamento, lancamentoEntity);
                    lancamentoEntity.PropertyChanged += lancamento.EntityChanged;

                    Db.GetTable<LancamentoIRPFEntity>().InsertOnSubmit(lancamentoEntity);
                }
                else
                {
                    if (!lancamentoEntitys.ContainsKey(lancamento.Id))
                        throw new Exception(string.Format("Lançamento {0} não encontrado!", lancamento.Id));

                    var lancamentoEntity = lancamentoEntitys[lancamento.Id];

                    lancamentoEntity.PropertyChanged += lancamento.EntityChanged;

                    adapta(lancamento, lancamentoEntity);
                }
            }
        }

        /// <summary>
        /// Loads the lançamento's stored partidas into a dictionary. Each partida matched by id is
        /// removed from it, so what remains at the end is the set of stored partidas the BO no
        /// longer has, and these are queued for deletion.
        /// </summary>
        private void salvaPartidas(LancamentoIRPFBO lancamento)
        {
            var partidasEntity = Db.GetTable<PartidaIRPFEntity>().Where(p => p.IdLancamento == lancamento.Id).
                ToDictionary(i => i.Id);

            foreach (var partida in lancamento.Partidas)
            {
                if (partida.Id == 0)
                {
                    var partidaEntity = new PartidaIRPFEntity();
                    adapta(partida, partidaEntity);
                    // Two-way link: entity changes reach the BO through EntityChanged, and BO
                    // changes reach the entity through BOChanged.
                    partidaEntity.PropertyChanged += partida.EntityChanged;
                    partida.PropertyChanged += partidaEntity.BOChanged;

                    Db.GetTable<PartidaIRPFEntity>().InsertOnSubmit(partidaEntity);
                }
                else
                {
                    // A nonzero id must belong to this lançamento's stored partidas. Otherwise an
                    // exception is thrown before anything is deleted.
                    if (!partidasEntity.ContainsKey(partida.Id))
                        throw new Exception(string.Format("Partida {0} não encontrada!", partida.Id));

                    var partidaEntity = partidasEntity[partida.Id];
                    partidasEntity.Remove(partida.Id);

                    adapta(partida, partidaEntity);

                    partidaEntity.PropertyChanged += partida.EntityChanged;
                    partida.PropertyChanged += partidaEntity.BOChanged;
                }
            }

            if (partidasEntity.Values.Any())
                Db.GetTable<PartidaIRPFEntity>().DeleteAllOnSubmit(partidasEntity.Values);
        }

        /// <summary>
        /// Uses one dictionary of stored partidas across all lançamentos that already have an id. A
        /// partida keeps its row only if some BO in the batch lists it, and the leftovers of every
        /// lançamento are deleted together. A partida id that belongs to a lançamento outside the
        /// batch throws.
        /// </summary>
        private void salvaPartidas(IEnumerable<LancamentoIRPFBO> lancamentos)
        {
            var idsLancamentos = lancamentos.Where(l => l.Id > 0).Select(l => l.Id).Distinct().ToList();
            var partidasEntity = idsLancamentos.Any() ?
                Db.GetTable<PartidaIRPFEntity>().Cast<PartidaIRPFEntity>().
                                            Where(p => idsLancamentos.Contains(p.IdLancamento)).
                                            ToDictionary(p => p.Id) :
                new Dictionary<int, PartidaIRPFEntity>();

            foreach (var lancamento in lancamentos)
            {
                foreach (var partida in lancamento.Partidas)
                {
                    if (partida.Id == 0)
                    {
                        var partidaEntity = new PartidaIRPFEntity();
                        adapta(partida, partidaEntity);
                        partidaEntity.PropertyChanged += partida.EntityChanged;
                        partida.PropertyChanged += partidaEntity.BOChanged;

                        Db.GetTable<PartidaIRPFEntity>().InsertOnSubmit(partidaEntity);
                    }
                    else
                    {
                        if (!partidasEntity.ContainsKey(partida.Id))
                            throw new Exception(string.Format("Partida {0} não encontrada!", partida.Id));

                        var partidaEntity = partidasEntity[partida.Id];
                        partidasEntity.Remove(partida.Id);

                        adapta(partida, partidaEntity);

                        partidaEntity.PropertyChanged += partida.EntityChanged;
                        partida.PropertyChanged += partidaEntity.BOChanged;
                    }
                }
            }

            if (partidasEntity.Values.Any())
                Db.GetTable<PartidaIRPFEntity>().DeleteAllOnSubmit(partidasEntity.Values);
        }

        /// <summary>
        /// Copies every column of the BO onto the entity, for both inserts and updates.
        /// </summary>
        private void adapta(LancamentoIRPFBO bo, LancamentoIRPFEntity entity)
        {
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.DataReferencia = bo.DataReferencia;
            // Local machine time, refreshed on every save.
            entity.DataEHoraAtualizacao = DateTime.Now;
            // Historico is cut to 150 characters. The partida adapta copies Historico without
            // truncating it.
            entity.Historico = bo.Historico.Truncate(150);
            // A new lançamento keeps Id 0 here.
            entity.Id = bo.Id;
            entity.IdEmpresa = bo.IdEmpresa;
            entity.IsEncerramentoDeExercicio = bo.IsEncerramentoDeExercicio;
            entity.IdOrigem = bo.IdOrigem;
            entity.NumeroDocumento = bo.NumeroDocumento;
            entity.Valor = bo.Valor;
        }

        private void adapta(LancamentoIRPFBO.Partida bo, PartidaIRPFEntity entity)
        {
            Copia(bo.TimeStamp, entity.TimeStamp);
            entity.Historico = bo.Historico;
            entity.Id = bo.Id;
            entity.IdClienteFornecedor = bo.IdClienteFornecedor;
            entity.IdContaIRPF = bo.IdContaIRPF;
            entity.IdImovelRural = bo.IdImovelRural;
            entity.IdLancamento = bo.IdLancamento;
            entity.IdLancamentoProvisao = bo.IdLancamentoProvisao;
            entity.IdPartidaProvisao = bo.IdPartidaProvisao;
            // Inverse of the QueryPartidas split: any debit value makes the partida "DEBITO",
            // otherwise it is "CREDITO".
            entity.Natureza = !bo.ValorDebito.HasValue ? "CREDITO" : "DEBITO";
            // Examples: ValorDebito null with ValorCredito 50 gives CREDITO 50. Both null gives
            // CREDITO 0. Both set gives DEBITO with the debit value, and the credit value is
            // dropped.
            entity.Valor = bo.ValorDebito ?? bo.ValorCredito.GetValueOrDefault();
        }
    }
}
