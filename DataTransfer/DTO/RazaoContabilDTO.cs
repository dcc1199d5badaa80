namespace DataTransfer.DTO
{
    public class RazaoContabilDTO
    {
        public bool ContaExigeCentroDeCustos { get; set; }
        public bool ContaExigeUnidadeDeNegocios { get; set; }
        public string DescricaoDaContaContabil { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.RazaoContabilDTO.Detail> Detalhes { get; set; }
        public string IncluirPrevisoes { get; set; }
        public string NomesDasUnidadesDeNegocios { get; set; }
        public string NomesDosAnosAgricolas { get; set; }
        public string NomesDosCentrosDeCustos { get; set; }

        public class Detail
        {
            public string Descricao { get; set; }
            public bool IsSaldoFinal { get; set; }
            public bool IsSaldoInicial { get; set; }
            public int ValorCredito { get; set; }
            public int ValorDebito { get; set; }
            public int ValorSaldo { get; set; }
        }
    }
}
