/*
 * Loads an ApontamentoDeMaoDeObraDTO by id and attaches its items. QueryItens gives a composable
 * item query with each worker's name, and ConsultaApontamento filters it by the record id and runs
 * it.
 */
using System.Linq;

using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class ApontamentoDeMaoDeObraReader : BasicReader
    {
        public IQueryable<ApontamentoDeMaoDeObraDTO.Item>
            QueryItens
        {
            get
            {
                // Inner join: an item whose IdFuncionario has no matching ClienteFornecedorEntity
                // row is left out. Nothing runs until a caller enumerates the query, so added
                // filters become part of it.
                var itens = from     item in Db.GetTable<ItemDeApontamentoDeMaoDeObraEntity>()
                            join funcionario in Db.GetTable<ClienteFornecedorEntity>() on item.IdFuncionario equals funcionario.Id
                            orderby  item.Id
                            select new ApontamentoDeMaoDeObraDTO.Item
                            {
                                HorasTrabalhadas   = item.HorasTrabalhadas,
                                Id                 = item.Id,
                                IdApontamento      = item.IdApontamento,
                                IdFuncionario      = item.IdFuncionario,
                                NomeDoFuncionario  = funcionario.Nome,
                                Producao           = item.Producao,
                                Remuneracao        = item.Remuneracao
                            };
                
                return itens;
            }
        }

        public ApontamentoDeMaoDeObraDTO ConsultaApontamento(int idApontamento)
        {
            var apontamento = QueryApontamentos.FirstOrDefault(a => a.Id == idApontamento);

            // An unknown id returns null before the item query is built or run.
            if (apontamento == null)
                return null;

            // This OrderBy by NomeDoFuncionario replaces the Id ordering from QueryItens. ToList
            // runs the query so the DTO holds a filled list.
            apontamento.Itens = QueryItens.Where(i => i.IdApontamento == idApontamento)
                                          .OrderBy(i => i.NomeDoFuncionario)
                                          .ToList();

            return apontamento;
        }
    }
}
