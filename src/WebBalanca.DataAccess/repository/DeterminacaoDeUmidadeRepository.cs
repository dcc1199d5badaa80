/*
 * Lists, saves and deletes moisture determinations through a LINQ table. Every read goes through
 * montaDeterminacoes, which projects entities into DTOs. Every write goes through adapta, which
 * copies DTO fields onto an entity before SubmitChanges. After a save, the database-assigned Id
 * and TimeStamp are written back into the caller's DTOs. The bulk save uses DataEHora as the
 * record's identity and skips any DTO whose DataEHora is already stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class DeterminacaoDeUmidadeRepository : RepositoryBase
    {
        public List<DeterminacaoDeUmidadeDTO> ListaDeterminacoes(DateTime dataInicial, DateTime dataFinal)
        {
            // Only the date parts are compared, so both bounds cover whole days. For example, with
            // dataFinal at 08:00 on the 10th, a record at 23:59 on the 10th is still included.
            IQueryable<DeterminacaoDeUmidadeEntity> query = Db.GetTable<DeterminacaoDeUmidadeEntity>().Where(d => d.DataEHora.Date >= dataInicial.Date && d.DataEHora.Date <= dataFinal.Date);

            return montaDeterminacoes(query);
        }

        public DeterminacaoDeUmidadeDTO ConsultaDeterminacao(int idDeterminacao)
        {
            IQueryable<DeterminacaoDeUmidadeEntity> query = Db.GetTable<DeterminacaoDeUmidadeEntity>().Cast<DeterminacaoDeUmidadeEntity>().Where(d => d.Id == idDeterminacao);

            // Returns null when no row has that id.
            return montaDeterminacoes(query).FirstOrDefault();
        }

        public void SalvaDeterminacao(DeterminacaoDeUmidadeDTO determinacao)
        {
            try
            {
                // An Id of 0 marks a new record; any other Id must match an existing row or the
                // method throws.
                if (determinacao.Id == 0)
                {
                    var entity = new DeterminacaoDeUmidadeEntity();

                    adapta(determinacao, entity);

                    Db.GetTable<DeterminacaoDeUmidadeEntity>().InsertOnSubmit(entity);

                    Db.SubmitChanges();

                    // After SubmitChanges the entity holds the values the database generated.
                    // Copying them back keeps the DTO usable for a later update.
                    determinacao.Id = entity.Id;
                    determinacao.TimeStamp = entity.TimeStamp;
                }
                else
                {
                    DeterminacaoDeUmidadeEntity entity = Db.GetTable<DeterminacaoDeUmidadeEntity>().Cast<DeterminacaoDeUmidadeEntity>()
                        .Where(d => d.Id == determinacao.Id).FirstOrDefault();

                    if (entity == null)
                        throw new Exception("Determinação não encontrada!");

                    adapta(determinacao, entity);

                    Db.SubmitChanges();

                    determinacao.TimeStamp = entity.TimeStamp;
                }
            }
            catch (Exception error) {
                // A violation of the constraint named here is turned into a readable message. Any
                // other error is rethrown unchanged by the bare throw, which keeps its stack.
                if (error.Message.ToUpper().Contains("DETERMINACAODEUMIDADE_FK01"))
                    throw new Exception("Determinador não cadastrado!");
                throw;
            }
        }

        public void SalvaDeterminacoes(IEnumerable<DeterminacaoDeUmidadeDTO> determinacoes)
        {
            var datas = determinacoes.Select(d => d.DataEHora).ToList();
            // ToDictionary throws if two stored rows share the same DataEHora.
            var determinacoesGravadasDict = Db.GetTable<DeterminacaoDeUmidadeEntity>().Where(d => datas.Contains(d.DataEHora)).ToDictionary(d => d.DataEHora);
            var determinacoesInseridasDict = new Dictionary<DateTime, DeterminacaoDeUmidadeEntity>();

            foreach (DeterminacaoDeUmidadeDTO dto in determinacoes)
            {
                // A DTO whose DataEHora is already stored is skipped and keeps its own Id and
                // TimeStamp.
                if (determinacoesGravadasDict.ContainsKey(dto.DataEHora))
                    continue;

                DeterminacaoDeUmidadeEntity entity = new DeterminacaoDeUmidadeEntity();

                adapta(dto, entity);

                Db.GetTable<DeterminacaoDeUmidadeEntity>().InsertOnSubmit(entity);

                // Add throws on a duplicate DataEHora in the input, and that happens before
                // SubmitChanges runs.
                determinacoesInseridasDict.Add(entity.DataEHora, entity);

                // Before the submit these are only the values adapta copied in; the loop after the
                // submit replaces them.
                dto.Id = entity.Id;
                dto.TimeStamp = entity.TimeStamp;
            }

            // A single SubmitChanges writes all pending inserts together.
            Db.SubmitChanges();

            // A second pass is needed because the generated Id and TimeStamp exist only after the
            // submit.
            foreach (DeterminacaoDeUmidadeDTO dto in determinacoes)
            {
                if (!determinacoesInseridasDict.ContainsKey(dto.DataEHora))
                    continue;

                var entity = determinacoesInseridasDict[dto.DataEHora];

                dto.Id = entity.Id;
                dto.TimeStamp = entity.TimeStamp;
            }
        }

        public void ExcluiDeterminacao(int idDeterminacao)
        {
            IQueryable<DeterminacaoDeUmidadeEntity> query = Db.GetTable<DeterminacaoDeUmidadeEntity>().Cast<DeterminacaoDeUmidadeEntity>()
                        .Where(d => d.Id == idDeterminacao);
            
            DeterminacaoDeUmidadeEntity entity = query.FirstOrDefault();

            // Deleting an id that does not exist throws instead of doing nothing.
            if (entity == null)
                throw new Exception("Determinação não encontrada!");

            Db.GetTable<DeterminacaoDeUmidadeEntity>().DeleteOnSubmit(entity);
            Db.SubmitChanges();
        }

        private List<DeterminacaoDeUmidadeDTO> montaDeterminacoes(IQueryable<DeterminacaoDeUmidadeEntity> queryBase)
        {
            IQueryable<DeterminacaoDeUmidadeDTO> query = queryBase.Select(determinacao => new DeterminacaoDeUmidadeDTO
            {
                Avariados = determinacao.Avariados,
                DataEHora = determinacao.DataEHora,
                Id = determinacao.Id,
                Impurezas = determinacao.Impurezas,
                NomeDoProduto = determinacao.NomeDoProduto,
                NumeroDaAmostra = determinacao.NumeroDaAmostra,
                NumeroDoLote = determinacao.NumeroDoLote,
                PesoHectolitrico = determinacao.PesoHectolitrico,
                PlacaDoVeiculo = determinacao.PlacaDoVeiculo,
                Temperatura = determinacao.Temperatura,
                TimeStamp = determinacao.TimeStamp,
                Umidade = determinacao.Umidade
            });

            // ToList runs the query, so the projection happens in the query and the list holds
            // detached DTOs.
            return query.ToList();
        }

        private void adapta(DeterminacaoDeUmidadeDTO dto, DeterminacaoDeUmidadeEntity entity)
        {
            entity.Avariados = dto.Avariados;
            entity.DataEHora = dto.DataEHora;
            // For a new record this copies 0. The real Id is read back from the entity after the
            // submit.
            entity.Id = dto.Id;
            entity.Impurezas = dto.Impurezas;
            entity.NomeDoProduto = dto.NomeDoProduto;
            entity.NumeroDaAmostra = dto.NumeroDaAmostra;
            entity.NumeroDoLote = dto.NumeroDoLote;
            entity.PesoHectolitrico = dto.PesoHectolitrico;
            entity.PlacaDoVeiculo = dto.PlacaDoVeiculo;
            entity.Temperatura = dto.Temperatura;
            entity.Umidade = dto.Umidade;

            Copia(dto.TimeStamp, entity.TimeStamp);
        }

    }
}
