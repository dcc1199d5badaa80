namespace DataTransfer.DTO
{
    public class NotaFiscalDeCompraDTO
    {
        public DataTransfer.DTO.ConhecimentoDeTransporteDTO ConhecimentoDeTransporte { get; set; }
        public string Contabilizada { get; set; }
        public string DescricaoDaNotaDeDebito { get; set; }
        public int Id { get; set; }
        public int NumeroNotaFiscal { get; set; }
        public DataTransfer.DTO.ExtendedBindingList<Item> Itens { get; set; }
        public DataTransfer.DTO.RetencoesDeImpostos Retencoes { get; set; }
    
        public class Item
        {
            public int Id { get; set; }
            public int IdNota { get; set; }
            public int? IdClassificacaoDeProduto { get; set; }
            public DataTransfer.DTO.ItemDeImobilizadoDTO ItemDeImobilizado { get; set; }
        }
    }
}
