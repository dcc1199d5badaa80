namespace DataTransfer.DTO
{
    public class HierarquiaDeContasDoBudgetDTO
    {
        /// <summary>The top accounts (no parent), each with its subaccounts down to the fourth level.</summary>
        public System.Collections.Generic.List<DataTransfer.DTO.HierarquiaDeContasDoBudgetDTO.Conta> Contas { get; set; }

        public class Conta
        {
            public System.Collections.Generic.List<DataTransfer.DTO.HierarquiaDeContasDoBudgetDTO.Conta> Contas { get; set; }
            public int Id { get; set; }
            public int Grau { get; set; }
            public int? IdContaMae { get; set; }
            public string Natureza { get; set; }
            public string Nome { get; set; }
            public string Ordem { get; set; }
        }
    }
}
