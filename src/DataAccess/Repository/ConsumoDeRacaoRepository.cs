/*
 * Reads and writes feed-consumption records. The two list methods and the single lookup filter
 * QueryConsumosBO and return DTOs, while SalvaConsumo and ExcluiConsumos work on
 * ConsumoDeRacaoEntity rows through Db tables. SalvaConsumo picks insert or update by whether the
 * DTO Id is zero. It copies the DTO fields onto the entity with adapta, submits, then writes the
 * stored Id and TimeStamp back into the caller's DTO.
 */
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public partial class ConsumoDeRacaoRepository : RepositoryBase
    {
        public List<ConsumoDeRacaoDTO> ListaConsumos(int idCentroDeCusto, System.DateTime dataDeReferencia)
        {
            // Both filters must match: the cost center, and a reference date exactly equal to
            // dataDeReferencia.
            var lista = QueryConsumosBO
                        .Where(c => c.IdCentroDeCusto == idCentroDeCusto)
                        .Where(c => c.DataDeReferencia == dataDeReferencia);
            return lista.ToList();
        }

        public List<ConsumoDeRacaoDTO> ListaConsumos(IEnumerable<int> idsConsumos)
        {
            var lista = QueryConsumosBO
                .Where(c=> idsConsumos.Contains(c.Id));
            return lista.ToList();
        }

        public ConsumoDeRacaoDTO ConsultaConsumo(int idConsumo)
        {
            // Returns null when no record has that Id.
            return QueryConsumosBO
                .FirstOrDefault(c => c.Id == idConsumo);
        }

        public void SalvaConsumo(ConsumoDeRacaoDTO consumo)
        {
            try
            {
                // ----- NOVO / INSERT
                if (consumo.Id == 0)
                {
                    // An Id of zero marks a new record.
                    var entity = new ConsumoDeRacaoEntity();
                    adapta(consumo, entity);
                    Db.GetTable<ConsumoDeRacaoEntity>().InsertOnSubmit(entity);
                    Db.SubmitChanges();
                    // After SubmitChanges the entity carries the stored Id and TimeStamp. Copying
                    // them back means saving this same DTO again takes the update branch instead
                    // of inserting a second row.
                    consumo.Id = entity.Id;
                    consumo.TimeStamp = entity.TimeStamp;
                }
                // ----- ALTERACAO / UPDATE
                else
                {
                    ConsumoDeRacaoEntity entity = Db.GetTable<ConsumoDeRacaoEntity>()
                        .Cast<ConsumoDeRacaoEntity>()
                        .Where(t => t.Id == consumo.Id)
                        .FirstOrDefault();
                    // A missing record throws here. The catch below rethrows it unchanged, since
                    // its message names no _FK constraint.
                    if (entity == null) throw new System.Exception("Consumo não encontrado!");
                    adapta(consumo, entity);
                    Db.SubmitChanges();
                    consumo.TimeStamp = entity.TimeStamp;
                }
            }
            catch (System.Exception e)
            {
                // Constraint names in the failure message map to readable messages, checked in
                // order from _FK01 to _FK04. For example, a message containing "fk03" as "_fk03"
                // upper-cases to "_FK03" and reports the missing stock item. Any other failure is
                // rethrown as is.
                if(e.Message.ToUpper().Contains("_FK01")) throw new System.Exception("Centro de custos não cadastrado!");
                if(e.Message.ToUpper().Contains("_FK02")) throw new System.Exception("Ano agrícola não cadastrado!");
                if (e.Message.ToUpper().Contains("_FK03")) throw new System.Exception("Item de estoque não cadastrado!");
                if(e.Message.ToUpper().Contains("_FK04")) throw new System.Exception("Local de armazenagem não cadastrado!");
                throw;
            }
        }

        public void ExcluiConsumos(List<int> idsConsumos)
        {
            var lista = Db.GetTable<ConsumoDeRacaoEntity>()
                .Cast<ConsumoDeRacaoEntity>()
                .Where(c => idsConsumos.Contains(c.Id))
                .ToList();
            if (lista == null) throw new System.Exception("Consumos não encontrados!");
            // All matched rows are deleted in one SubmitChanges, and ids that match no row are
            // ignored.
            Db.GetTable<ConsumoDeRacaoEntity>().DeleteAllOnSubmit(lista);
            Db.SubmitChanges();
        }

        private void adapta(ConsumoDeRacaoDTO dto, ConsumoDeRacaoEntity entity)
        {
            // On insert this copies the zero Id, and the stored Id is read back after the submit.
            entity.Id = dto.Id;
            entity.DataDeReferencia = dto.DataDeReferencia;
            entity.IdAnoAgricola = dto.IdAnoAgricola;
            entity.IdCentroDeCusto = dto.IdCentroDeCusto;
            entity.IdItemDeEstoque = dto.IdItemDeEstoque;
            entity.IdLocalDeArmazenagem = dto.IdLocalDeArmazenagem;
            entity.Quantidade = dto.Quantidade;
            entity.ConsumoPorAnimal = dto.ConsumoPorAnimal;
            entity.NumeroDeAnimais = dto.NumeroDeAnimais;
            this.Copia(dto.TimeStamp, entity.TimeStamp);
        }
    }
}
