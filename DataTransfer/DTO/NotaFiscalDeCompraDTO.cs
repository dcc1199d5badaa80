namespace DataTransfer.DTO
{
    public class NotaFiscalDeCompraDTO
    {
        public DataTransfer.DTO.ConhecimentoDeTransporteDTO ConhecimentoDeTransporte { get; set; }
        public string Contabilizada { get; set; }
        public string DescricaoDaNotaDeDebito { get; set; }
        public int Id { get; set; }
        public DataTransfer.DTO.ExtendedBindingList<DataTransfer.DTO.Item> Itens { get; set; }
        public DataTransfer.DTO.RetencoesDeImpostos Retencoes { get; set; }
    }
}
