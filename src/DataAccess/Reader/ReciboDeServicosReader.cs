/*
 * Loads service receipts with their line items, either by receipt ids, by the invoices they are
 * linked to, or one at a time. Each path fetches the receipt headers first and then their items,
 * ordered by item id, into a BindingList on each receipt.
 */
using DataAccess.Entity;
using DataTransfer.DTO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class ReciboDeServicosReader : BasicReader
    {
        public List<ReciboDeServicosDTO> ListaRecibos(IEnumerable<int> idsRecibos)
        {
            var recibos = QueryRecibos.Where(recibo => idsRecibos.Contains(recibo.Id));
            var recibosComoLista = recibos.ToList();
            if (!recibos.Any()) return recibosComoLista;

            // One query fetches the items for every requested receipt. The lookup returns an empty
            // sequence for a receipt with no items, so each receipt still gets an empty list
            // instead of null.
            var itensDosRecibos = QueryItens.Where(item => idsRecibos.Contains(item.IdRecibo)).ToLookup(i => i.IdRecibo);
            foreach (var recibo in recibosComoLista)
            {
                recibo.Itens = new BindingList<ReciboDeServicosDTO.Item>(itensDosRecibos[recibo.Id].OrderBy(i => i.Id).ToList());
            }
            return recibosComoLista;
        }
        public List<ReciboDeServicosDTO> ListaRecibosVinculadosAFaturas(IEnumerable<int> idsFaturas)
        {
            // Invoice items whose origin type is this receipt label supply IdOrigem as receipt
            // ids. When nothing matches, an empty list is returned without querying receipts.
            var idsRecibos = Db.GetTable<ItemDeFaturaEntity>().Where(itemDeFatura => itemDeFatura.TipoDeOrigem == "RECIBO DE SERVIÇOS" && idsFaturas.Contains(itemDeFatura.IdFatura)).Select(itemDeFatura => itemDeFatura.IdOrigem);
            var idsRecibosLista = idsRecibos.ToList();

            return idsRecibosLista.Any() ? ListaRecibos(idsRecibosLista) : new List<ReciboDeServicosDTO>();
        }
        public ReciboDeServicosDTO ConsultaRecibo(int idRecibo)
        {
            var recibo = QueryRecibos.FirstOrDefault(r => r.Id == idRecibo);
            if (recibo == null) return null;

            recibo.Itens = new BindingList<ReciboDeServicosDTO.Item>(QueryItens.Where(i => i.IdRecibo == idRecibo).OrderBy(i => i.Id).ToList());
            return recibo;
        }
    }
}
