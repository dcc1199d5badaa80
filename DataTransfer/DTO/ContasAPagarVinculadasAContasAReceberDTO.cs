namespace DataTransfer.DTO
{
    public class ContasAPagarVinculadasAContasAReceberDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.Item> Itens { get; set; }
    }
}
