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
            public string Historico { get; set; }
            public bool IsSaldoFinal { get; set; }
            public bool IsSaldoInicial { get; set; }
            public int QuantidadeEntrada { get; set; }
            public int QuantidadeSaida { get; set; }
            public int QuantidadeSaldo { get; set; }
            public int ValorEntrada { get; set; }
            public int ValorSaida { get; set; }
            public int ValorSaldo { get; set; }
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
