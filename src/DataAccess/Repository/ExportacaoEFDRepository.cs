/*
 * Keeps EFD export records, identified by state registration and purpose code, in step with
 * ExportacaoEFDDTO objects. Id 0 means a new entity is filled and queued for insert, and any other
 * Id loads the matching row and overwrites it. Both paths copy through adapta before attaching the
 * DTO's change handler. ExcluiExportacoes deletes a batch only if every id resolves to a row.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System;
using DataTransfer.Constants;
using Constants;
using System.Collections.Generic;
using System.Linq;
using Domain.interfaces;

namespace DataAccess.Repository
{
    public class ExportacaoEFDRepository : RepositoryBase, IExportacaoEFDRepository
    {
        public void SalvaExportacao(ExportacaoEFDDTO exportacao)
        {
            if (exportacao.Id == 0)
            {
                var entity = new ExportacaoEFDEntity();
                adapta(exportacao, entity);

                // Attached only after adapta has filled the entity, so the initial copies are not
                // reported to the DTO.
                entity.PropertyChanged += exportacao.Entity_PropertyChanged;
                Db.GetTable<ExportacaoEFDEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db.GetTable<ExportacaoEFDEntity>().Cast<ExportacaoEFDEntity>().Where(e => e.Id == exportacao.Id).FirstOrDefault();

                if (entity == null)
                    throw new Exception("Exportação não encontrada!");

                adapta(exportacao, entity);

                entity.PropertyChanged += exportacao.Entity_PropertyChanged;
            }
        }

        public void ExcluiExportacoes(IEnumerable<int> idsExportacoes)
        {
            var entitys = Db.GetTable<ExportacaoEFDEntity>()
                .Cast<ExportacaoEFDEntity>()
                .Where(e => idsExportacoes.Contains(e.Id))
                .ToList();

            // Each id must match exactly one row, so an id repeated in the input fails this check.
            if (entitys.Count != idsExportacoes.Count())
                throw new Exception("Uma ou mais exportações não foram encontradas!");

            Db.GetTable<ExportacaoEFDEntity>().DeleteAllOnSubmit(entitys);
        }

        /// <summary>
        /// Copies the period, realization date, IdInscricaoEstadual and CodigoFinalidade; Id is
        /// left as the entity holds it.
        /// </summary>
        private void adapta(ExportacaoEFDDTO exportacao, ExportacaoEFDEntity entity)
        {
            entity.DataDeRealizacao = exportacao.DataDeRealizacao;
            entity.DataFinal = exportacao.DataFinal;
            entity.DataInicial = exportacao.DataInicial;
            entity.IdInscricaoEstadual = exportacao.IdInscricaoEstadual;
            entity.CodigoFinalidade = exportacao.CodigoFinalidade;
        }
    }
}
