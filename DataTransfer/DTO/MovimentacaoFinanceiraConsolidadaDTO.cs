namespace DataTransfer.DTO
{
    public class MovimentacaoFinanceiraConsolidadaDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.MovimentacaoFinanceiraConsolidadaDTO.Item> Itens { get; set; }

        public class Item
        {
            public string Descricao { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.MovimentacaoFinanceiraConsolidadaDTO.UnidadeDeNegocioVinculada> UnidadesDeNegocioVinculadas { get; set; }
            public decimal ValorSaldo { get; set; }
        }

        public class UnidadeDeNegocioVinculada
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }
    }
}
