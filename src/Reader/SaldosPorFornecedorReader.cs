/*
 * Exposes supplier balances from the supplier balance view as a query of DTO items and lists them
 * sorted by supplier name. QueryItens only builds the query, and nothing runs until a caller
 * enumerates it, as ListaSaldosPorFornecedor does with ToList.
 */
using System.Linq;
using DataAccess.DBView;
using DataTransfer.DTO;
using Infra;

namespace DataAccess.Reader
{
    public class SaldosPorFornecedorReader : BasicReader
    {
        /// <summary>
        /// Each access returns a fresh unexecuted query, so callers can add filters or ordering
        /// before it runs.
        /// </summary>
        public IQueryable<SaldosPorFornecedorDTO.Item> QueryItens
        {
            get
            {
                var q = from item in Db.GetTable<SaldoPorFornecedorDBView>()
                    select new SaldosPorFornecedorDTO.Item
                    {
                        Categoria = item.Categoria,
                        CnpjDoFornecedor = item.CnpjDoFornecedor,
                        CpfDoFornecedor = item.CpfDoFornecedor,
                        IdFornecedor = item.IdFornecedor,
                        NomeDoFornecedor = item.NomeDoFornecedor,
                        SaldoAPagar = item.SaldoAPagar,
                        SaldoAVencer = item.SaldoAVencer,
                        SaldoVencido = item.SaldoVencido,
                        ValorPago15Dias = item.ValorPago15Dias,
                        ValorPago30Dias = item.ValorPago30Dias
                    };
                return q;
            }
        }

        public SaldosPorFornecedorDTO ListaSaldosPorFornecedor()
        {
            // Ordering is added to the query itself, so the single ToList both sorts and loads
            // every row.
            var ordered = QueryItens.OrderBy(i => i.NomeDoFornecedor);
            var SaldosPorFornecedorDTO = new SaldosPorFornecedorDTO
            {
                Itens = ordered.ToList()
            };
            return SaldosPorFornecedorDTO;
        }
    }
}
