using System.Linq;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class AdiantamentosDeClientesReader
    {
        /// <summary>Per company and client, the balance of the clients' advances accounts (advances and advances to pay expenses)
        /// up to the reference date: credits less debits; clients without balance are left out.</summary>
        public AdiantamentosDeClientesDTO ListaAdiantamentos(FiltroDeAdiantamentosDeClientesDTO filtro)
        {
            var idsContas = new[] { IdContaAdiantamentosDeClientes, IdContaAdiantamentosDeClientesPgtoDespesas }.Where(id => id > 0).ToList();
            var partidas = Db.GetTable<Domain.entity.PartidaContabil>()
                .Where(p => idsContas.Contains(p.IdContaContabil) && p.IdClienteFornecedor > 0 && p.DataReferencia <= filtro.DataDeReferencia)
                .Select(p => new { p.IdEmpresa, p.IdClienteFornecedor, Valor = p.Natureza == "CREDITO" ? p.Valor : -p.Valor })
                .ToList();
            return new AdiantamentosDeClientesDTO
            {
                Itens = partidas.GroupBy(p => new { p.IdEmpresa, p.IdClienteFornecedor })
                    .Select(g => new AdiantamentosDeClientesDTO.Item { IdEmpresa = g.Key.IdEmpresa, IdCliente = g.Key.IdClienteFornecedor, Saldo = g.Sum(p => p.Valor) })
                    .Where(i => i.Saldo != 0).ToList()
            };
        }
    }
}
