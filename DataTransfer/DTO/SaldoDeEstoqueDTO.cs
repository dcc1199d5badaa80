/*
 * Holds the stock balance of one item at one location and lot on a date, with its quantity and
 * value. It also defines a key type with its own comparer, for grouping balances by location, item
 * and lot.
 */
namespace DataTransfer.DTO
{
    public class SaldoDeEstoqueDTO
    {
        public System.DateTime DataReferencia { get; set; }
        public int IdItem { get; set; }
        public int IdLocal { get; set; }
        public string NumeroDoLote { get; set; }

        public decimal Quantidade { get; set; }
        public decimal Valor { get; set; }
        /// <summary>The balance's value per unit (0 when nothing is left).</summary>
        public decimal CustoMedio => Quantidade == 0 ? 0 : decimal.Round(Valor / Quantidade, 4);

        /// <summary>Chave de um saldo: local, item e lote.</summary>
        public class ChaveLocalItem
        {
            public int IdLocal { get; }
            public int IdItem { get; }
            public string NumeroDoLote { get; }

            public ChaveLocalItem(int idLocal, int idItem, string numeroDoLote)
            {
                IdLocal = idLocal;
                IdItem = idItem;
                // A null lot becomes empty text, so keys with a null lot and keys with an empty
                // lot compare equal, and GetHashCode never receives a null lot.
                NumeroDoLote = numeroDoLote ?? "";
            }

            /// <summary>
            /// ChaveLocalItem does not override Equals, so a dictionary needs this comparer to
            /// treat two keys with equal fields as the same key.
            /// </summary>
            public class EqualityComparer : System.Collections.Generic.IEqualityComparer<ChaveLocalItem>
            {
                public bool Equals(ChaveLocalItem a, ChaveLocalItem b)
                {
                    return a.IdLocal == b.IdLocal && a.IdItem == b.IdItem && a.NumeroDoLote == b.NumeroDoLote;
                }

                public int GetHashCode(ChaveLocalItem c)
                {
                    // Mixes the fields by multiplying by 397 and XOR-ing; int overflow simply
                    // wraps in the default unchecked context.
                    return (c.IdLocal * 397 ^ c.IdItem) * 397 ^ c.NumeroDoLote.GetHashCode();
                }
            }
        }
    }
}
