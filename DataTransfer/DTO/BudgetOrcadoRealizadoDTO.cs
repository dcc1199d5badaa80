namespace DataTransfer.DTO
{
    public class BudgetOrcadoRealizadoDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.BudgetOrcadoRealizadoDTO.Coluna> Colunas { get; set; }
        public string NumeroVersaoETitulo { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.BudgetOrcadoRealizadoDTO.Verba> Verbas { get; set; }

        public class Coluna
        {
            public int Mes { get; set; }
        }

        public class Verba
        {
            public int IdConta { get; set; }
            public decimal[] ValorOrcado { get; set; }
            public decimal[] ValorRealizado { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.BudgetOrcadoRealizadoDTO.Verba> VerbasSubordinadas { get; set; }
        }
    }
}
