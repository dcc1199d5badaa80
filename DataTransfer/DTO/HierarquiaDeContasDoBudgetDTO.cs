namespace DataTransfer.DTO
{
    public class HierarquiaDeContasDoBudgetDTO
    {

        public class Conta
        {
            public System.Collections.Generic.List<DataTransfer.DTO.HierarquiaDeContasDoBudgetDTO.Conta> Contas { get; set; }
            public int Id { get; set; }
        }
    }
}
