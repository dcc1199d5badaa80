/*
 * Builds reading histories for fixed-asset items. ListaHistoricos and ConsultaHistorico share two
 * private queries. One loads the requested items' fleet code and description. The other loads
 * their readings from a database view, ordered by reference date. The list version groups all
 * readings by item id in one lookup, while the single version throws when the item is absent.
 */
using Constants.Enum;
using DataAccess.DBView;
using DataAccess.Entity;
using DataTransfer.DTO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public class HistoricoDeHorimetroOdometroReader : BasicReader
    {
        public List<HistoricoDeHorimetroOdometroDTO> ListaHistoricos(List<int> idsItensDeImobilizado)
        {
            var itens = listaItens(idsItensDeImobilizado);
            // Readings for every requested item come back in one query. ToLookup gives an empty
            // sequence for an id with no readings, so such items get an empty list, and the date
            // order from the query is kept.
            var leituras = listaLeituras(idsItensDeImobilizado).ToLookup(l => l.IdItemDeImobilizado);
            var historicos = new List<HistoricoDeHorimetroOdometroDTO>();
            // Only ids that match an item produce a history. Readings for ids with no item are
            // ignored.
            foreach (var item in itens)
            {
                var historico = new HistoricoDeHorimetroOdometroDTO
                {
                    Item = item,
                    Leituras = leituras[item.Id].ToList()
                };
                historicos.Add(historico);
            }
            return historicos;
        }

        public HistoricoDeHorimetroOdometroDTO ConsultaHistorico(int idItemDeImobilizado)
        {
            var ids = new List<int> { idItemDeImobilizado };
            HistoricoDeHorimetroOdometroDTO historico = new HistoricoDeHorimetroOdometroDTO();
            historico.Item = listaItens(ids).FirstOrDefault();
            // Unlike ListaHistoricos, which just leaves a missing item out, a missing id is an
            // error here.
            if (historico.Item == null)
                throw new Exception("Item não encontrado no inventário!");
            historico.Leituras = listaLeituras(ids);
            return historico;
        }

        private List<HistoricoDeHorimetroOdometroDTO.ItemDeImobilizado> listaItens(List<int> idsItensDeImobilizado)
        {
            // An empty id list yields no items, so ListaHistoricos then returns an empty list.
            var query = Db.GetTable<ItemDeImobilizadoEntity>().Cast<ItemDeImobilizadoEntity>().Where(item => idsItensDeImobilizado.Contains(item.Id))
                .Select(item => new HistoricoDeHorimetroOdometroDTO.ItemDeImobilizado
                {
                    CodigoDeFrota = item.CodigoDeFrota,
                    Descricao = item.Descricao,
                    Id = item.Id
                });
            return query.ToList();
        }

        private List<HistoricoDeHorimetroOdometroDTO.Leitura> listaLeituras(List<int> idsItensDeImobilizado)
        {
            // Ordering by DataDeReferencia happens in the query, which is where each item's
            // reading order comes from.
            var query = Db.GetTable<LeituraDeHorimetroOdometroDBView>().Where(leitura => idsItensDeImobilizado.Contains(leitura.IdItemDeImobilizado))
                .OrderBy(leitura => leitura.DataDeReferencia).Select(leitura => new HistoricoDeHorimetroOdometroDTO.Leitura
                {
                    DataDeReferencia = leitura.DataDeReferencia,
                    Detalhes = leitura.Detalhes,
                    IdItemDeImobilizado = leitura.IdItemDeImobilizado,
                    IdOrigem = leitura.IdOrigem,
                    Valor = leitura.Valor,
                    Origem = leitura.Origem
                });
            return query.ToList();
        }
    }
}
