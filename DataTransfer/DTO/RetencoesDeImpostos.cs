namespace DataTransfer.DTO
{
    public class RetencoesDeImpostos
    {
        public System.Collections.Generic.List<DataTransfer.DTO.Retencao> Itens { get; set; }
    }
}
