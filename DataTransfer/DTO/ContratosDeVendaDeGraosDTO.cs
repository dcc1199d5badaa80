/*
 * Holds a summary list of grain sale contracts, each with its company, agricultural year, number,
 * date, client and stock item names, negotiated volume, sale price and situation, without the
 * detail lists the full contract carries.
 */
namespace DataTransfer.DTO
{
    public class ContratosDeVendaDeGraosDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ContratosDeVendaDeGraosDTO.Contrato> Contratos { get; set; }

        public class Contrato
        {
            public int Id { get; set; }
            public int IdEmpresa { get; set; }
            public int IdAnoAgricola { get; set; }
            public string Numero { get; set; }
            public System.DateTime DataDoContrato { get; set; }
            public string NomeDoCliente { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public int VolumeNegociado { get; set; }
            public decimal PrecoDeVenda { get; set; }
            public string Situacao { get; set; }
        }
    }
}
