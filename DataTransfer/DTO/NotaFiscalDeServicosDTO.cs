namespace DataTransfer.DTO
{
    public class NotaFiscalDeServicosDTO
    {

        public class Imposto
        {
            public decimal Aliquota { get; set; }
            public decimal AliquotaFormacaoDePreco { get; set; }
            public decimal BaseDeCalculoDaRetencao { get; set; }
            public decimal BaseDeCalculoDoImposto { get; set; }
            public int Id { get; set; }
            public int IdImposto { get; set; }
            public int IdNota { get; set; }
            public decimal PercentagemRetencao { get; set; }
            public byte[] TimeStamp { get; set; }
            public string TipoDeNota { get; set; }
            public decimal ValorDevido { get; set; }
            public decimal ValorFormacaoDePreco { get; set; }
            public decimal ValorRetido { get; set; }
        }

        public class Item
        {
        }

        public class Receita
        {
        }

        public class Reembolso
        {
            public string Descricao { get; set; }
            public int Id { get; set; }
            public int IdNota { get; set; }
            public decimal ValorDoDesconto { get; set; }
            public decimal ValorDoReembolso { get; set; }
            public decimal ValorLiquido { get; set; }
        }
    }
}
