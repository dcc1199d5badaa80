/*
 * Describes a feed loading order for a granja, with issue, loading and delivery stages each
 * recorded by a date and a user id, the driver and vehicle, an optional weighing, the quantity
 * ordered and its items. Each item points back to the order and to a feed order item.
 */
namespace DataTransfer.DTO
{
    public class OrdemDeCarregamentoDeRacaoDTO
    {
        public byte[] TimeStamp { get; set; }
        public System.Collections.Generic.List<Item> Itens { get; set; }

        public int Id { get; set; }
        public int IdGranja { get; set; }
        public System.DateTime DataDeEmissao { get; set; }
        public int IdUsuarioDeEmissao { get; set; }
        /// <summary>
        /// Loading and delivery dates and users are nullable, so an order can be held with only its
        /// issue data filled in.
        /// </summary>
        public System.DateTime? DataDeEmbarque { get; set; }
        public int? IdUsuarioDeEmbarque { get; set; }
        public System.DateTime? DataDeEntrega { get; set; }
        public int? IdUsuarioDeEntrega { get; set; }
        public string NomeDoMotorista { get; set; }
        public string PlacaDoVeiculo { get; set; }
        public int? IdPesagem { get; set; }

        public decimal QuantidadePedida { get; set; }

        public class Item
        {
            public int Id { get; set; }
            public int IdOrdem { get; set; }
            public int IdItemDePedido { get; set; }
            public int IdPedidoDeRacao { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public decimal Quantidade { get; set; }
            /// <summary>
            /// Batch, box number and seal are optional per item.
            /// </summary>
            public int? IdBatelada { get; set; }
            public int? NumeroDaCaixa { get; set; }
            public string NumeroDoLacre { get; set; }

        }
    }
}
