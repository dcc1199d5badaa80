namespace DataTransfer.DTO
{
    public class BalancoFinanceiroDTO
    {
        public DataTransfer.DTO.BalancoFinanceiroDTO.Balanco ContasAPagar { get; set; }
        public DataTransfer.DTO.BalancoFinanceiroDTO.Balanco ContasAReceber { get; set; }
        public DataTransfer.DTO.BalancoFinanceiroDTO.Balanco ContasCorrentes { get; set; }
        public DataTransfer.DTO.BalancoFinanceiroDTO.GeracaoDeCaixa GeracaoDeCaixaPorContaContabil { get; set; }

        public class Balanco
        {
            public DataTransfer.DTO.BalancoFinanceiroDTO.ItemDeBalanco Sumario { get; set; }
        }

        public class GeracaoDeCaixa
        {
            public DataTransfer.DTO.BalancoFinanceiroDTO.ItemDeGeracaoDeCaixa Resultado { get; set; }
        }

        public class GrupoDeGeracaoDeCaixa
        {
            public System.Collections.Generic.List<DataTransfer.DTO.BalancoFinanceiroDTO.ItemDeGeracaoDeCaixa> Itens { get; set; }
            public string Natureza { get; set; }
            public string Nome { get; set; }
        }

        public class ItemDeBalanco
        {
            public int Entradas { get; set; }
            public int Id { get; set; }
            public string Nome { get; set; }
            public int Saidas { get; set; }
            public int SaldoInicial { get; set; }
        }

        public class ItemDeGeracaoDeCaixa
        {
            public int IdGrupo { get; set; }
            public string Natureza { get; set; }
            public string Nome { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
