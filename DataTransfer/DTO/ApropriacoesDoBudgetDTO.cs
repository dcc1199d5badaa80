using System.Linq;

namespace DataTransfer.DTO
{
    public class ApropriacoesDoBudgetDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ApropriacoesDoBudgetDTO.Item> Itens { get; set; }
        public decimal TotalDeEntradas { get; set; }
        public decimal TotalDeSaidas { get; set; }
        public decimal TotalNaoApropriado { get; set; }

        /// <summary>Orders the lines by date and budget account, and totals the inflows, the outflows and what no budget account took.</summary>
        public void Normaliza()
        {
            Itens = (Itens ?? new System.Collections.Generic.List<Item>()).OrderBy(i => i.Data).ThenBy(i => i.NomeDaContaDoBudget).ThenBy(i => i.IdOrigem).ToList();
            TotalDeEntradas = Itens.Where(i => i.Natureza == "ENTRADA").Sum(i => i.Valor);
            TotalDeSaidas = Itens.Where(i => i.Natureza != "ENTRADA").Sum(i => i.Valor);
            TotalNaoApropriado = Itens.Where(i => !i.IdContaDoBudget.HasValue).Sum(i => i.Valor);
        }

        public class Item
        {
            public System.DateTime Data { get; set; }
            public string Descricao { get; set; }
            public int? IdContaCorrente { get; set; }
            public int? IdContaDoBudget { get; set; }
            public int IdEmpresa { get; set; }
            public int IdOrigem { get; set; }
            public int? IdTransferencia { get; set; }
            public string Natureza { get; set; }
            public string NomeDaContaCorrente { get; set; }
            public string NomeDaContaDoBudget { get; set; }
            public string NomeDoFavorecido { get; set; }
            public string Origem { get; set; }
            public decimal Valor { get; set; }

            /// <summary>A copy of the line, to be given another budget account and the value appropriated to it.</summary>
            public Item Clona() => (Item)MemberwiseClone();
        }
    }
}
