/*
 * Lists, saves and deletes scheduled obligations. Reads go through one projected query that maps
 * each entity to an ObrigacaoAgendadaBO, and each Lista overload adds its own filters before
 * running it. Both Salva overloads only queue inserts and field updates on Db and leave
 * SubmitChanges to a later call. They also attach the caller's object to the entity's
 * PropertyChanged: the DTO overload does this on every path, the batch overload only for inserts.
 * The delete methods submit at once and turn errors whose message contains "_FK" into a refusal
 * message.
 */
using DataTransfer.DTO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Domain.Obrigacoes;
using DataAccess.Entity;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class ObrigacaoAgendadaRepository : RepositoryBase, IObrigacaoAgendadaRepository
    {
        /// <summary>
        /// Each access builds a new deferred query. Filters that callers add compose onto it, and
        /// nothing runs until ToList.
        /// </summary>
        private IQueryable<ObrigacaoAgendadaBO> QueryObrigacoesAgendadas
        {
            get
            {
                return Db.GetTable<ObrigacaoAgendadaEntity>()
                        .Select(obrigacaoAgendada => new ObrigacaoAgendadaBO()
                        {
                            DataAgendada = obrigacaoAgendada.DataAgendada,
                            DataDaUltimaAtualizacao = obrigacaoAgendada.DataDaUltimaAtualizacao,
                            Id = obrigacaoAgendada.Id,
                            IdCliente = obrigacaoAgendada.IdCliente,
                            IdObrigacao = obrigacaoAgendada.IdObrigacao,
                            IdUsuario = obrigacaoAgendada.IdUsuario,
                            Nome = obrigacaoAgendada.Nome,
                            NumeroDocumento = obrigacaoAgendada.NumeroDocumento,
                            Observacao = obrigacaoAgendada.Observacao,
                            Situacao = obrigacaoAgendada.Situacao,
                            TimeStamp = obrigacaoAgendada.TimeStamp
                        });
            }
        }

        /// <summary>
        /// There is no lower bound: every schedule on or before dataFinal is returned, compared by
        /// full date and time.
        /// </summary>
        public List<ObrigacaoAgendadaBO> Lista(DateTime dataFinal)
        {
            return QueryObrigacoesAgendadas
                .Where(o => o.DataAgendada <= dataFinal)
                .ToList();
        }

        public List<ObrigacaoAgendadaBO> Lista(int idCliente, int idObrigacao, DateTime dataInicial, DateTime dataFinal)
        {
            var query = QueryObrigacoesAgendadas;

            query = query.Where(o => o.IdCliente == idCliente);
            query = query.Where(o => o.IdObrigacao == idObrigacao);
            query = query.Where(o => o.DataAgendada >= dataInicial);
            query = query.Where(o => o.DataAgendada <= dataFinal);

            return query.ToList();
        }

        /// <summary>
        /// An empty ids sequence yields an empty list.
        /// </summary>
        public List<ObrigacaoAgendadaBO> Lista(IEnumerable<int> ids)
        {
            return QueryObrigacoesAgendadas
                .Where(o => ids.Contains(o.Id))
                .ToList();
        }

        public void Salva(ObrigacaoAgendadaDTO obrigacaoAgendada)
        {
            // An Id of 0 inserts a new entity; any other Id loads the existing entity and
            // overwrites its fields. In both cases the DTO's handler is attached to the entity's
            // PropertyChanged, so the DTO is told of later changes to the entity's properties.
            if (obrigacaoAgendada.Id == 0)
            {
                var entity = new ObrigacaoAgendadaEntity();
                adapta(obrigacaoAgendada, entity);
                entity.PropertyChanged += new PropertyChangedEventHandler(obrigacaoAgendada.Entity_PropertyChanged);
                Db.GetTable<ObrigacaoAgendadaEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db.GetTable<ObrigacaoAgendadaEntity>()
                    .Cast<ObrigacaoAgendadaEntity>()
                    .Where(o => o.Id == obrigacaoAgendada.Id)
                    .FirstOrDefault();
                adapta(obrigacaoAgendada, entity);
                entity.PropertyChanged += new PropertyChangedEventHandler(obrigacaoAgendada.Entity_PropertyChanged);
            }
        }

        public void Salva(IEnumerable<ObrigacaoAgendadaBO> obrigacoes)
        {
            var table = Db.GetTable<ObrigacaoAgendadaEntity>();
            // All existing rows are fetched in one query keyed by Id. Trace: Ids 0, 5, 5 and 9,
            // with no row 9, give ids [5, 9] and a dictionary holding only 5. The 0 is inserted,
            // both 5s are applied to the same entity so the last one's fields stay, and 9 is
            // skipped without error.
            var ids = obrigacoes.Where(o => o.Id > 0).Select(o => o.Id).Distinct().ToList();
            var entidades = table.Cast<ObrigacaoAgendadaEntity>()
                .Where(o => ids.Contains(o.Id))
                .ToDictionary(o => o.Id);
            foreach (var obrigacao in obrigacoes)
            {
                if (obrigacao.Id == 0)
                {
                    var entity = new ObrigacaoAgendadaEntity();
                    adapta(obrigacao, entity);
                    entity.PropertyChanged += new PropertyChangedEventHandler(obrigacao.EntityChanged);
                    table.InsertOnSubmit(entity);
                    continue;
                }

                // Negative Ids end up here as well: they are not 0 and were left out of ids, so
                // the lookup misses and the item is skipped.
                var entidade = entidades.ContainsKey(obrigacao.Id) ? entidades[obrigacao.Id] : null;
                if (entidade == null)
                {
                    continue;
                }
                adapta(obrigacao, entidade);
            }
        }

        /// <summary>
        /// The argument is matched against the row's Id, not its IdObrigacao.
        /// </summary>
        public void ExcluiObrigacao(int idObrigacao)
        {
            try
            {
                var entity = Db.GetTable<ObrigacaoAgendadaEntity>()
                    .Cast<ObrigacaoAgendadaEntity>()
                    .Where(o => o.Id == idObrigacao)
                    .FirstOrDefault();
                if (entity == null) throw new Exception("Obrigação inexistente!");
                Db.GetTable<ObrigacaoAgendadaEntity>().DeleteOnSubmit(entity);
                Db.SubmitChanges();
            }
            catch(Exception e)
            {
                // Any message containing "_FK", in any case, becomes a generic refusal. Other
                // errors, including the missing-row exception above, are rethrown unchanged.
                if (e.Message.ToUpper().Contains("_FK")) throw new Exception("Exclusão não permitida!");
                throw;
            }
        }

        public void ExcluiObrigacoesAgendadas(IEnumerable<int> idsObrigacoes)
        {
            try
            {
                var obrigacoesAgendadas = Db.GetTable<ObrigacaoAgendadaEntity>()
                    .Cast<ObrigacaoAgendadaEntity>()
                    .Where(o => idsObrigacoes.Contains(o.Id))
                    .ToList();
                // Duplicate ids make the counts differ. For example, ids 3 and 3 find one row
                // against a count of two, so the call throws and nothing is deleted.
                if (obrigacoesAgendadas.Count != idsObrigacoes.Count())
                    throw new Exception("Uma ou mais obrigações agendadas não foram encontradas!");
                Db.GetTable<ObrigacaoAgendadaEntity>().DeleteAllOnSubmit(obrigacoesAgendadas);

                Db.SubmitChanges();
            }
            catch (Exception e)
            {
                if (e.Message.ToUpper().Contains("_FK")) throw new Exception("Exclusão não permitida!");
                throw;
            }
        }

        /// <summary>
        /// Both adapta overloads copy the same fields and leave Id alone, so the entity's key is
        /// never overwritten here.
        /// </summary>
        private void adapta(ObrigacaoAgendadaBO bo, ObrigacaoAgendadaEntity entity)
        {
            entity.DataAgendada = bo.DataAgendada;
            entity.DataDaUltimaAtualizacao = bo.DataDaUltimaAtualizacao;
            entity.IdCliente = bo.IdCliente;
            entity.IdObrigacao = bo.IdObrigacao;
            entity.IdUsuario = bo.IdUsuario;
            entity.Nome = bo.Nome;
            entity.NumeroDocumento = bo.NumeroDocumento;
            entity.Observacao = bo.Observacao;
            entity.Situacao = bo.Situacao;
            Copia(bo.TimeStamp, entity.TimeStamp);
        }

        private void adapta(ObrigacaoAgendadaDTO dto, ObrigacaoAgendadaEntity entity)
        {
            entity.DataAgendada = dto.DataAgendada;
            entity.DataDaUltimaAtualizacao = dto.DataDaUltimaAtualizacao;
            entity.IdCliente = dto.IdCliente;
            entity.IdObrigacao = dto.IdObrigacao;
            entity.IdUsuario = dto.IdUsuario;
            entity.Nome = dto.Nome;
            entity.NumeroDocumento = dto.NumeroDocumento;
            entity.Observacao = dto.Observacao;
            entity.Situacao = dto.Situacao;
            Copia(dto.TimeStamp, entity.TimeStamp);
        }
    }
}
