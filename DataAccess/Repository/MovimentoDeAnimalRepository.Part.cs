/*
 * Gives the partial MovimentoDeAnimalRepository a query joining each MovimentoDeAnimalEntity row
 * to its MovimentoDeRebanhoEntity by IdMovimento and flattening both into a
 * MovimentosDeAnimalDTO.Item.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Repository
{
    public partial class MovimentoDeAnimalRepository
    {
        private IQueryable<MovimentosDeAnimalDTO.Item> QueryItemDTO
        {
            get
            {
                // Inner join: an animal row whose IdMovimento has no matching
                // MovimentoDeRebanhoEntity is left out. Sorting by movimento.Data then
                // movimento.Id keeps each movimento's items together, but sets no order among the
                // items inside one movimento.
                return from item in Db.GetTable<MovimentoDeAnimalEntity>()
                       join movimento in Db.GetTable<MovimentoDeRebanhoEntity>() on item.IdMovimento equals movimento.Id
                       orderby movimento.Data, movimento.Id
                       select new MovimentosDeAnimalDTO.Item
                       {
                           // Data, NumeroDocumento, IdLocal and IdTipoDeMovimento come from the
                           // joined movimento, so all items of one movimento share them; IdAnimal,
                           // weights, values and Observacoes come from the item row itself.
                           Id = item.Id,
                           IdAnimal = item.IdAnimal,
                           IdMovimento = item.IdMovimento,
                           Data = movimento.Data,
                           NumeroDocumento = movimento.NumeroDocumento,
                           IdLocal = movimento.IdLocal,
                           IdTipoDeMovimento = movimento.IdTipoDeMovimento,
                           Peso = item.Peso,
                           Valor = item.Valor,
                           Idade = item.Idade,
                           FaixaEtaria = item.FaixaEtaria,
                           PesoCarcaca = item.PesoCarcaca,
                           RendimentoCarcaca = item.RendimentoCarcaca,
                           ValorFrete = item.ValorFrete,
                           ValorComissao = item.ValorComissao,
                           Observacoes = item.Observacoes,
                       };
            }
        }
    }
}
