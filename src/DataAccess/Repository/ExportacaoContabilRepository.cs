/*
 * Saves and deletes accounting export records through the Db context inherited from
 * RepositoryBase. SalvaExportacao treats an Id of 0 as a new record, which it builds and queues
 * for insertion. Any other Id is an existing row, which it loads and overwrites. Both paths copy
 * fields through adapta and then hook the entity's PropertyChanged. Only queued operations are
 * made here, so the changes take effect only when the caller submits the context.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System;
using DataTransfer.Constants;
using Constants;
using Domain.ContabilidadeGerencial;
using System.Collections.Generic;
using System.Linq;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class ExportacaoContabilRepository : RepositoryBase, IExportacaoContabilRepository
    {
        public void SalvaExportacao(ExportacaoContabilBO exportacao)
        {
            if (exportacao.Id == 0)
            {
                var entity = new ExportacaoContabilEntity();
                adapta(entity);

                // Subscribed after adapta, so the field copies above do not notify exportacao;
                // only later changes on the entity reach EntityChanged.
                entity.PropertyChanged += exportacao.EntityChanged;
                Db.GetTable<ExportacaoContabilEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db.GetTable<ExportacaoContabilEntity>().Cast<ExportacaoContabilEntity>().Where(e => e.Id == exportacao.Id).FirstOrDefault();

                // An Id that is neither 0 nor present in the table is rejected rather than
                // inserted.
                if (entity == null)
                    throw new Exception("Exportação não encontrada!");

                adapta(entity);

                entity.PropertyChanged += exportacao.EntityChanged;
            }

            // Local function that reads the captured exportacao; Id is not copied, so it never
            // retargets the entity.
            void adapta(ExportacaoContabilEntity entity)
            {
                entity.DataDeRealizacao = exportacao.DataDeRealizacao;
                entity.DataFinal = exportacao.DataFinal;
                entity.DataInicial = exportacao.DataInicial;
                entity.IdEmpresa = exportacao.IdEmpresa;
                entity.NumeroDeLancamentos = exportacao.NumeroDeLancamentos;
                entity.SistemaDeContabilidade = exportacao.SistemaDeContabilidade;
                entity.ValorTotal = exportacao.ValorTotal;
            }
        }

        public void ExcluiExportacoes(IEnumerable<int> idsExportacoes)
        {
            var entitys = Db.GetTable<ExportacaoContabilEntity>()
                .Cast<ExportacaoContabilEntity>()
                .Where(e => idsExportacoes.Contains(e.Id))
                .ToList();

            // The check compares row count with id count, so ids {3, 3} match one row and throw (1
            // != 2), while an empty list passes (0 == 0) and queues nothing.
            if (entitys.Count != idsExportacoes.Count())
                throw new Exception("Uma ou mais exportações não foram encontradas!");

            Db.GetTable<ExportacaoContabilEntity>().DeleteAllOnSubmit(entitys);
        }
    }
}
