/*
 * Reads stock movements as MovimentoDeEstoqueDTO lists through a shared projection that copies
 * each entity column into the DTO, filtering by movement id or by origin type and origin id. It
 * also lists the distinct lot numbers recorded for an item, optionally within one storage
 * location, skipping movements with no lot number.
 */
using DataAccess.Context;
using DataTransfer.DTO;
using Domain.entity;
using System.Collections.Generic;
using System.Linq;
using Domain.interfaces;

namespace DataAccess.Reader {
    public class MovimentoDeEstoqueReader : BasicReader {
        /// <summary>
        /// Rebuilt on each access; nothing runs until a caller materializes it, so filters added
        /// afterwards act on the projected DTO fields.
        /// </summary>
        IQueryable<MovimentoDeEstoqueDTO> queryMovimentos {
            get {
                var query = Db.GetTable<MovimentoDeEstoque>().Select(movimento => new MovimentoDeEstoqueDTO {
                    CustoMedio = movimento.CustoMedio,
                    DataEHora = movimento.DataEHora,
                    DataReferencia = movimento.DataReferencia,
                    Historico = movimento.Historico,
                    Id = movimento.Id,
                    IdItem = movimento.IdItem,
                    IdLocal = movimento.IdLocal,
                    IdOrigem = movimento.IdOrigem,
                    IdPesagem = movimento.IdPesagem,
                    IdUnidadeDeMedida = movimento.IdUnidadeDeMedida,
                    IdUnidadeDeVolume = movimento.IdUnidadeDeVolume,
                    IdUsuario = movimento.IdUsuario,
                    Multiplo = movimento.Multiplo,
                    Natureza = movimento.Natureza,
                    NumeroDeVolumes = movimento.NumeroDeVolumes,
                    NumeroDoLote = movimento.NumeroDoLote,
                    NumeroDocumento = movimento.NumeroDocumento,
                    Origem = movimento.Origem,
                    Quantidade = movimento.Quantidade,
                    TimeStamp = movimento.TimeStamp,
                    Valor = movimento.Valor
                });
                return query;
            }
        }

        public List<MovimentoDeEstoqueDTO> Lista(IEnumerable<int> ids) {
            // Ids with no matching movement are simply absent; an empty id list returns an empty
            // list.
            return queryMovimentos.Where(m => ids.Contains(m.Id)).ToList();
        }

        public List<MovimentoDeEstoqueDTO> Lista(string origem, IEnumerable<int> idsOrigens) {
            // Both conditions must hold: a movement whose IdOrigem is listed but whose Origem
            // differs is excluded.
            return queryMovimentos.Where(m => m.Origem == origem && idsOrigens.Contains(m.IdOrigem)).ToList();
        }

        public List<string> ListaLotes(int idLocalDeArmazenagem, int idItemDeEstoque) {
            // GroupBy on the lot number yields each lot once, sorted by key: lots B, A, A and an
            // empty one give A, B.
            var query = Db.GetTable<MovimentoDeEstoque>()
                .Where(movimento => movimento.IdLocal == idLocalDeArmazenagem && movimento.IdItem == idItemDeEstoque && movimento.NumeroDoLote != null && movimento.NumeroDoLote != string.Empty)
                .GroupBy(movimento => movimento.NumeroDoLote)
                .OrderBy(lotes => lotes.Key)
                .Select(lotes => lotes.Key);

            return query.ToList();
        }

        public List<string> ListaLotes(int idItemDeEstoque) {
            // Same lot listing as the overload above, but across every storage location holding
            // the item.
            var query = Db.GetTable<MovimentoDeEstoque>()
                .Where(movimento => movimento.IdItem == idItemDeEstoque && movimento.NumeroDoLote != null && movimento.NumeroDoLote != string.Empty)
                .GroupBy(movimento => movimento.NumeroDoLote)
                .OrderBy(lotes => lotes.Key)
                .Select(lotes => lotes.Key);

            return query.ToList();
        }
    }
}
