namespace DataAccess
{
    public class FichaDeEstoqueDTO
    {
        public System.Collections.Generic.List<DataAccess.FichaDeEstoqueDTO.Detalhe> Detalhes { get; set; }
        public DataAccess.FichaDeEstoqueDTO.ItemDeEstoqueClass ItemDeEstoque { get; set; }
        public DataAccess.FichaDeEstoqueDTO.LocalDeArmazenagemClass LocalDeArmazenagem { get; set; }
        public string NumeroDoLote { get; set; }
        public DataAccess.FichaDeEstoqueDTO.PeriodoClass Periodo { get; set; }

        public class Detalhe
        {
            public decimal? CustoMedio { get; set; }
            public string Historico { get; set; }
            public bool IsSaldoFinal { get; set; }
            public bool IsSaldoInicial { get; set; }
            /// <summary>The stock movement (attached entity) the line shows; null on the opening and total lines.</summary>
            public Domain.entity.MovimentoDeEstoque Movimento { get; set; }
            public decimal? QuantidadeEntrada { get; set; }
            public decimal? QuantidadeSaida { get; set; }
            public decimal? QuantidadeSaldo { get; set; }
            public decimal? ValorEntrada { get; set; }
            public decimal? ValorSaida { get; set; }
            public decimal? ValorSaldo { get; set; }
        }

        public class ItemDeEstoqueClass
        {
        }

        public class LocalDeArmazenagemClass
        {
        }

        public class PeriodoClass
        {
            public System.DateTime? DataFinal { get; set; }
            public System.DateTime? DataInicial { get; set; }
        }
    }
}
