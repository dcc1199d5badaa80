namespace DataTransfer.DTO
{
    public class BalancoDeAdiantamentosAFuncionariosDTO
    {
        /// <summary>One line per employee with a balance before the period or entries in it, by name.</summary>
        public System.Collections.Generic.List<Item> Itens { get; set; }

        public class Item
        {
            public int IdFuncionario { get; set; }
            public string NomeDoFuncionario { get; set; }
            public string CpfDoFuncionario { get; set; }
            public decimal SaldoInicial { get; set; }
            public decimal Debitos { get; set; }
            public decimal Creditos { get; set; }
        }
    }
}
