namespace DataTransfer.DTO
{
    public class ContasAPagarPorVencimentoDTO
    {
        public System.ComponentModel.BindingList<DataTransfer.DTO.Item> Details { get; set; }
    }
}
