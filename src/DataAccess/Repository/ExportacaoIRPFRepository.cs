/*
 * Persists IRPF export records, which carry company, entry count, accounting system and total
 * value, from ExportacaoIRPFDTO objects. SalvaExportacao inserts when Id is 0 and otherwise
 * updates the row with that Id, throwing if none exists. After copying fields through adapta, it
 * subscribes the DTO to the entity's change events. ExcluiExportacoes confirms all requested ids
 * exist before queuing their deletion.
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
    public class ExportacaoIRPFRepository : RepositoryBase, IExportacaoIRPFRepository
    {
        public void SalvaExportacao(ExportacaoIRPFDTO exportacao)
        {
            // Zero is the marker for a record that has not been saved yet.
            if (exportacao.Id == 0)
            {
                var entity = new ExportacaoIRPFEntity();
                adapta(exportacao, entity);

                entity.PropertyChanged += exportacao.Entity_PropertyChanged;
                Db.GetTable<ExportacaoIRPFEntity>().InsertOnSubmit(entity);
            }
            else
            {
                var entity = Db.GetTable<ExportacaoIRPFEntity>().Cast<ExportacaoIRPFEntity>().Where(e => e.Id == exportacao.Id).FirstOrDefault();

                if (entity == null)
                    throw new Exception("Exportação não encontrada!");

                adapta(exportacao, entity);

                // Each save of an existing record adds this handler to the loaded entity again.
                entity.PropertyChanged += exportacao.Entity_PropertyChanged;
            }
        }

        public void ExcluiExportacoes(IEnumerable<int> idsExportacoes)
        {
            var entitys = Db.GetTable<ExportacaoIRPFEntity>()
                .Cast<ExportacaoIRPFEntity>()
                .Where(e => idsExportacoes.Contains(e.Id))
                .ToList();

            // A missing id makes the counts differ, as in ids {1, 2} matching only row 1 (1 != 2),
            // so nothing is deleted.
            if (entitys.Count != idsExportacoes.Count())
                throw new Exception("Uma ou mais exportações não foram encontradas!");

            Db.GetTable<ExportacaoIRPFEntity>().DeleteAllOnSubmit(entitys);
        }

        /// <summary>
        /// Same field set as the accounting export, without Id.
        /// </summary>
        private void adapta(ExportacaoIRPFDTO exportacao, ExportacaoIRPFEntity entity)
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
}
