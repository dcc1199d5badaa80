/*
 * Reads animal transfers as DTOs: either one transfer with its animal items, or all transfers
 * linked to a set of movements. Transfer headers come from QueryTransferencias. Items come from a
 * join of animal movements with their animals and breeds, which stays deferred until filtered by
 * movement.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class TransferenciaDeAnimaisReader : BasicReader
    {
        public TransferenciaDeAnimaisDTO ConsultaTransferencia(int idTransferencia)
        {
            var transferencia = QueryTransferencias.FirstOrDefault(t => t.Id == idTransferencia);
            // An unknown id returns null instead of throwing.
            if (transferencia == null)
                return null;

            // Items are loaded only from the origin movement's records.
            transferencia.Itens = QueryItens.Where(i => i.IdMovimento == transferencia.IdMovimentoDeOrigem).ToList();

            return transferencia;
        }

        public List<TransferenciaDeAnimaisDTO> ListaTransferenciasRelacionadasAosMovimentos(IEnumerable<int> idsMovimentos)
        {
            // A transfer matches when either its origin movement or its destination movement is in
            // the given set. This method fills no items itself.
            var transferencias = QueryTransferencias.Where(t => idsMovimentos.Contains(t.IdMovimentoDeOrigem) || idsMovimentos.Contains(t.IdMovimentoDeDestino)).ToList();
            return transferencias;
        }

        IQueryable<TransferenciaDeAnimaisDTO.Item> QueryItens
        {
            get
            {
                // Inner joins drop any movement whose animal or breed row is missing.
                var query =
                    from movimento in Db.GetTable<MovimentoDeAnimalEntity>()

                    join animal in Db.GetTable<AnimalEntity>()
                    on movimento.IdAnimal equals animal.Id

                    join raca in Db.GetTable<RacaAnimalEntity>()
                    on animal.IdRaca equals raca.Id

                    select new TransferenciaDeAnimaisDTO.Item
                    {
                        // Identifying fields come from the animal, while age, weight and value
                        // come from the movement record.
                        Codigo = animal.Codigo,
                        Codigo2 = animal.Codigo2,
                        Codigo3 = animal.Codigo3,
                        Categoria = animal.Categoria,
                        Idade = movimento.Idade,
                        IdAnimal = movimento.IdAnimal,
                        IdMovimento = movimento.IdMovimento,
                        IdRaca = animal.IdRaca,
                        NomeDaRaca = raca.Nome,
                        Peso = movimento.Peso,
                        Procedencia = animal.Procedencia,
                        Valor = movimento.Valor,
                    };

                return query;
            }
        }
    }
}
