namespace DataTransfer.DTO
{
    public class FilaDeFaturamentoDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.FilaDeFaturamentoDTO.Item> Itens { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.RequisitosParaFaturamentoDTO> RequisitosParaFaturamento { get; set; }

        public class Item
        {
            public string NumeroNFPecas { get; set; }
            public string NumeroNFServicos { get; set; }
            public bool PossuiAutorizacao { get; set; }
            public bool PossuiNFPdf { get; set; }
            public bool PossuiNFXml { get; set; }
            public bool PossuiObservacoes { get; set; }
            public bool PossuiRSE { get; set; }
            public decimal ValorNFPecas { get; set; }
            public decimal ValorNFServicos { get; set; }
            public decimal ValorRetencoes { get; set; }
        }
    }
}
