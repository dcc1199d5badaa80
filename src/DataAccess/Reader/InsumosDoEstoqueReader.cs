/*
 * Builds the supplies-in-stock result for one storage location. The item list is loaded first;
 * then stock balances and pending purchase quantities are grouped per item id and written onto the
 * matching items; finally, items with nothing on hand or incoming can be dropped. Every step reads
 * and writes the shared insumosDoEstoque field, so carregaInsumos must run before the other
 * loaders, which only fill items already in the list.
 */
using DataAccess.DBView;
using Domain.entity;
using DataTransfer.DTO;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class InsumosDoEstoqueReader : BasicReader
    {
        /// <summary>
        /// Holds each step's output; Consulta returns this same instance rather than a new one per
        /// call.
        /// </summary>
        private readonly InsumosDoEstoqueDTO insumosDoEstoque = new InsumosDoEstoqueDTO();

        public InsumosDoEstoqueDTO Consulta(FiltroDeInsumosDoEstoqueDTO filtro)
        {
            insumosDoEstoque.IdLocalDeArmazenagem = filtro.IdLocalDeArmazenagem;

            // The allowed company ids restrict only the purchase-order quantities; stock balances
            // are filtered by location alone.
            List<int> idsEmpresas = new Repository.EmpresaRepository().ListaIdsDasEmpresasPermitidas();

            carregaInsumos(recuperaInsumos());
            carregaSaldosEmEstoque(recuperaSaldosEmEstoque(filtro.IdLocalDeArmazenagem));
            carregaComprasAReceber(recuperaComprasAReceber(idsEmpresas));

            if (!filtro.IsConsiderarItensSemSaldo)
                excluiItensSemSaldo();

            return insumosDoEstoque;
        }

        /// <summary>
        /// Pairs an item id with a quantity and serves both stock balances and quantities still to
        /// be received.
        /// </summary>
        private class Saldo
        {
            public int IdItemDeEstoque { get; set; }
            public decimal Quantidade { get; set; }
        }

        private IQueryable<Saldo> recuperaSaldosEmEstoque(int idLocalDeArmazenagem)
        {
            // Each movement adds its quantity when Natureza is ENTRADA and subtracts it otherwise,
            // so an entry of 10 and an exit of 3 for one item give a balance of 7.
            return Db.GetTable<MovimentoDeEstoque>().Where(movimento => movimento.IdLocal == idLocalDeArmazenagem).GroupBy(movimento => new { movimento.IdItem }).Select(grupo => new Saldo()
            {
                IdItemDeEstoque = grupo.Key.IdItem,
                Quantidade = grupo.Sum(m => m.Natureza == "ENTRADA" ? m.Quantidade : -m.Quantidade)
            });
        }

		private IQueryable<Saldo> recuperaComprasAReceber(IEnumerable<int> idsEmpresas)
		{
            // Only open lines count: situation 1, a linked stock item, and more ordered than
            // received. The remainder is scaled by Multiplo, so ordered 5, received 2, multiple 12
            // adds 36.
            return Db.GetTable<ItemDeOrdemDeCompraDBView>()
                .Where(item =>
                    idsEmpresas.Contains(item.IdEmpresa) &&
                    item.IdItemDeEstoque != null &&
                    item.QuantidadePedida - item.QuantidadeRecebida > 0 &&
                    item.Situacao == 1
                )
                .GroupBy(item => item.IdItemDeEstoque.Value)
                .Select(grupo => new Saldo()
                {
                    IdItemDeEstoque = grupo.Key,
                    Quantidade = grupo.Sum(i => (i.QuantidadePedida - i.QuantidadeRecebida) * i.Multiplo)
                });
        }

        private void carregaInsumos(IQueryable<InsumosDoEstoqueDTO.Item> queryInsumos)
        {
            insumosDoEstoque.Itens = queryInsumos.ToList();
        }

        private void carregaSaldosEmEstoque(IQueryable<Saldo> querySaldos)
        {
            var dicSaldosEmEstoque = querySaldos.ToDictionary(s => s.IdItemDeEstoque);

            foreach (var item in insumosDoEstoque.Itens)
            {
                // Items with no movements at this location keep the QuantidadeEmEstoque they were
                // loaded with.
                if (!dicSaldosEmEstoque.ContainsKey(item.IdItemDeEstoque))
                    continue;

                item.QuantidadeEmEstoque = dicSaldosEmEstoque[item.IdItemDeEstoque].Quantidade;
            }
        }

        private void carregaComprasAReceber(IQueryable<Saldo> queryComprasAReceber)
        {
            var dicComprasAReceber = queryComprasAReceber.ToDictionary(s => s.IdItemDeEstoque);

            foreach (var item in insumosDoEstoque.Itens)
            {
                // Items with no open order lines keep their loaded value.
                if (!dicComprasAReceber.ContainsKey(item.IdItemDeEstoque))
                    continue;

                item.QuantidadeAReceberOrdensDeCompra = dicComprasAReceber[item.IdItemDeEstoque].Quantidade;
            }
        }

        private void excluiItensSemSaldo()
        {
            // Keeps items whose stock plus incoming purchases is positive, so negative stock
            // offset by pending orders survives; sorting by name happens only here.
            insumosDoEstoque.Itens = insumosDoEstoque.Itens
                .Where(i => i.QuantidadeEmEstoque + i.QuantidadeAReceberOrdensDeCompra > decimal.Zero)
                .OrderBy(i => i.NomeDoItem)
                .ToList();
        }
    }
}
