namespace DataTransfer.DTO
{
    public class ClassificacaoContabilDTO
    {
        public int IdEmpresa { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.ClassificacaoContabilDTO.Item> Itens { get; set; }

        public class Item
        {
            public int? IdContaContabil { get; set; }
            public int? IdCentroDeCustos { get; set; }
            public int? IdUnidadeDeNegocio { get; set; }
            public int? IdImovelRural { get; set; }
            public int? IdClienteFornecedor { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
