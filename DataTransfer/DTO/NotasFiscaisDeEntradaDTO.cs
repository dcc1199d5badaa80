namespace DataTransfer.DTO
{
    public class NotasFiscaisDeEntradaDTO
    {
        public string Mensagem { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.NotasFiscaisDeEntradaDTO.Nota> Notas { get; set; }

        public class Cliente
        {
            public int Id { get; set; }
        }

        public class Empresa
        {
            public int Id { get; set; }
        }

        public class Fornecedor
        {
            public int Id { get; set; }
        }

        public class InscricaoEstadual
        {
            public int Id { get; set; }
        }

        public class Item
        {
        }

        public class LocalDeArmazenagem
        {
        }

        public class Municipio
        {
            public int Id { get; set; }
        }

        public class Nota
        {
            public string ChaveDeAcesso { get; set; }
            public DataTransfer.DTO.NotasFiscaisDeEntradaDTO.Cliente Cliente { get; set; }
            public string CodigoDocumentoFiscalIcms { get; set; }
            public System.DateTime DataDeEmissao { get; set; }
            public System.DateTime DataDeEntrada { get; set; }
            public System.DateTime? DataDeVencimento { get; set; }
            public DataTransfer.DTO.NotasFiscaisDeEntradaDTO.Empresa Empresa { get; set; }
            public DataTransfer.DTO.NotasFiscaisDeEntradaDTO.Fornecedor Fornecedor { get; set; }
            public int Id { get; set; }
            public int? IdCliente { get; set; }
            public int? IdConhecimentoDeTransporte { get; set; }
            public int IdEmpresa { get; set; }
            public int IdFornecedor { get; set; }
            public int? IdInscricaoEstadual { get; set; }
            public System.Collections.Generic.List<int> IdsLocaisDeArmazenagem { get; set; }
            public int IdTipoDeEntrada { get; set; }
            public int? IdUnidadeDeNegocio { get; set; }
            public DataTransfer.DTO.NotasFiscaisDeEntradaDTO.InscricaoEstadual InscricaoEstadual { get; set; }
            public int? ModalidadeFrete { get; set; }
            public DataTransfer.DTO.NotasFiscaisDeEntradaDTO.Municipio MunicipioDoFornecedor { get; set; }
            public int NumeroNotaFiscal { get; set; }
            public System.Collections.Generic.List<int> NumerosDasOrdensDeCompra { get; set; }
            public System.Collections.Generic.List<string> NumerosDosPedidos { get; set; }
            public string SerieNotaFiscal { get; set; }
            public string Tag1 { get; set; }
            public DataTransfer.DTO.NotasFiscaisDeEntradaDTO.UnidadeDeNegocio UnidadeDeNegocio { get; set; }
            public decimal ValorBruto { get; set; }
            public decimal ValorContasAPagar { get; set; }
            public decimal ValorLiquido { get; set; }
            public decimal? ValorTotalLiquidoFrete { get; set; }
        }

        public class UnidadeDeNegocio
        {
            public int Id { get; set; }
        }
    }
}
