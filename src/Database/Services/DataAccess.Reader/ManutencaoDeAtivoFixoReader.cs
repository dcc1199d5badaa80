/*
 * Loads one fixed-asset maintenance record together with its items, or returns null when no record
 * has the given id.
 */
using System.Linq;
using DataAccess.Entity;
using DataTransfer.DTO;

namespace DataAccess.Reader {

    public partial class ManutencaoDeAtivoFixoReader : BasicReader {
        /// <summary>
        /// Public and composable, so callers can add their own filters before the items are read.
        /// </summary>
        public IQueryable<ManutencaoDeAtivoFixoDTO.ItemDeManutencaoDTO> QueryItens {
            get {
                var query = from item in Db.GetTable<ItemDeManutencaoDeAtivoFixoEntity>()
                    select new ManutencaoDeAtivoFixoDTO.ItemDeManutencaoDTO {
                        Descricao = item.Descricao,
                        Id = item.Id,
                        IdManutencao = item.IdManutencao,
                        Quantidade = item.Quantidade,
                        Unidade = item.Unidade,
                        Valor = item.Valor
                    };

                return query;
            }
        }

        public ManutencaoDeAtivoFixoDTO ConsultaManutencao(int idManutencao) {
            var query = QueryManutencoes.Where(m => m.Id == idManutencao);

            var manutencao = query.FirstOrDefault();

            // Without a header record, the item query is never run.
            if (manutencao == null) {
                return null;
            }

            // Items are fetched in a second query and ordered by Id, so they keep their insertion
            // order.
            var queryItens = QueryItens.Where(i => i.IdManutencao == idManutencao).OrderBy(i => i.Id);

            manutencao.Itens = queryItens.ToList();

            return manutencao;
        }
    }
}
