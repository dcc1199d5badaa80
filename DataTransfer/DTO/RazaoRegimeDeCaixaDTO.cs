namespace DataTransfer.DTO
{
    public class RazaoRegimeDeCaixaDTO
    {
        public string DescricaoDaContaContabil { get; set; }
        public string NomesDasEmpresas { get; set; }
        public string NomesDasUnidadesDeNegocios { get; set; }
        public string NomesDosCentrosDeCustos { get; set; }
        public string Periodo { get; set; }

        public class Detalhe
        {
            public string Historico { get; set; }
            public bool IsSaldoFinal { get; set; }
            public bool IsSaldoInicial { get; set; }
            public int ValorCredito { get; set; }
            public int ValorDebito { get; set; }
            public int ValorSaldo { get; set; }
        }
    }
}
