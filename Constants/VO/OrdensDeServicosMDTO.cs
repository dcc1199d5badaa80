namespace Constants.VO
{
    public class OrdensDeServicosMDTO
    {

        public class Apontamento
        {
            public decimal? AreaRealizada { get; set; }
            public System.DateTime? DataEHoraInicio { get; set; }
            public System.DateTime? DataEHoraTermino { get; set; }
            public decimal? HorasTrabalhadas { get; set; }
            public decimal? HorimetroFinal { get; set; }
            public decimal? HorimetroInicial { get; set; }
            public int Id { get; set; }
            public int? IdCombustivel { get; set; }
            public int? IdImplemento1 { get; set; }
            public int? IdImplemento2 { get; set; }
            public int? IdLavoura { get; set; }
            public int? IdLocalDeAbastecimento { get; set; }
            public int? IdMaquina { get; set; }
            public int? IdOperador { get; set; }
            public int IdOrdem { get; set; }
            public string Observacoes { get; set; }
            public decimal? PercentagemRealizada { get; set; }
            public decimal? QuantidadeDeCombustivel { get; set; }
        }

        public class ItemDeEstoque
        {
            public bool IsCombustivel { get; set; }
        }

        public class LocalDeArmazenagem
        {
            public int Id { get; set; }
            public bool IsArmazenaCombustiveis { get; set; }
            public bool IsArmazenaInsumos { get; set; }
            public string Nome { get; set; }
        }
    }
}
