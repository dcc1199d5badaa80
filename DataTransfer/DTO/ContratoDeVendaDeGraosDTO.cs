/*
 * Carries a grain sale contract for one company, client, agricultural year and stock item: its
 * number and the client's own number, type, criterion, situation, delivery place, freight
 * responsibility, negotiated volume, sale price, costs, and totals of withholdings and sale
 * freights. Alongside come the planned deliveries and instalments, the deliveries actually made,
 * the receipts, linked purchases, attachments and who last updated it. Planned deliveries,
 * instalments and linked purchases carry a TimeStamp of their own, while realised deliveries,
 * receipts and attachments do not.
 */
namespace DataTransfer.DTO
{
    public class ContratoDeVendaDeGraosDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ContratoDeVendaDeGraosDTO.CompraVinculada> ComprasVinculadas { get; set; }
        public int Id { get; set; }
        public DataTransfer.DTO.ContratoDeVendaDeGraosDTO.Log LogUltimaAtualizacao { get; set; }
        public byte[] TimeStamp { get; set; }
        public int IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
        public int IdCliente { get; set; }
        public string NomeDoCliente { get; set; }
        public int IdAnoAgricola { get; set; }
        public string AnoFormatado { get; set; }
        public int IdItemDeEstoque { get; set; }
        public string NomeDoItemDeEstoque { get; set; }
        public int IdUnidadeDeNegocio { get; set; }
        public int? IdCorretor { get; set; }
        public string Numero { get; set; }
        public string NumeroDoContratoDoCliente { get; set; }
        public System.DateTime DataDoContrato { get; set; }
        public string Tipo { get; set; }
        public string Criterio { get; set; }
        public string Situacao { get; set; }
        public string LocalDeEntrega { get; set; }
        public string ResponsabilidadeDoFrete { get; set; }
        public string Observacoes { get; set; }
        /// <summary>
        /// Whole units: VolumeNegociado and the delivery and instalment quantities are ints, while
        /// a linked purchase's Quantidade is a decimal.
        /// </summary>
        public int VolumeNegociado { get; set; }
        public decimal PrecoDeVenda { get; set; }
        public decimal Custos { get; set; }
        public bool DispensaFatura { get; set; }
        public decimal ValorTotalRetencoes { get; set; }
        public decimal ValorTotalFretesDeVendas { get; set; }
        public System.Collections.Generic.List<Entrega> Entregas { get; set; }
        public System.Collections.Generic.List<Parcela> Parcelas { get; set; }
        public System.Collections.Generic.List<Recebimento> Recebimentos { get; set; }
        public System.Collections.Generic.List<EntregaRealizada> EntregasRealizadas { get; set; }
        public System.Collections.Generic.List<Anexo> Anexos { get; set; }

        public class Anexo
        {
            public System.DateTime ArquivadoEm { get; set; }
            public string Extensao { get; set; }
            public int Id { get; set; }
            public int? IdOrigem { get; set; }
            public string Nome { get; set; }
            public string NomeDoUsuario { get; set; }
            public int Tamanho { get; set; }
        }

        /// <summary>
        /// Ties a quantity of this sale to an order item through IdItemDeOrdem.
        /// </summary>
        public class CompraVinculada
        {
            public int Id { get; set; }
            public byte[] TimeStamp { get; set; }
            public int IdContrato { get; set; }
            public int IdItemDeOrdem { get; set; }
            public decimal Quantidade { get; set; }
        }

        /// <summary>
        /// A planned delivery window, DataInicial to DataFinal, with the quantity due in it.
        /// </summary>
        public class Entrega
        {
            public System.DateTime DataFinal { get; set; }
            public System.DateTime DataInicial { get; set; }
            public int Id { get; set; }
            public int IdContratoDeVenda { get; set; }
            public int Quantidade { get; set; }
            public byte[] TimeStamp { get; set; }
        }

        /// <summary>
        /// A delivery that took place, with the note's quantity and value beside the confirmed
        /// ones; IdFatura and ValorFatura are nullable, so a delivery may have no invoice.
        /// </summary>
        public class EntregaRealizada
        {
            public System.DateTime Data { get; set; }
            public int IdContrato { get; set; }
            public int? IdFatura { get; set; }
            public int IdOrigem { get; set; }
            public string NumeroDoDocumento { get; set; }
            public string Origem { get; set; }
            public int QuantidadeConfirmada { get; set; }
            public int QuantidadeNota { get; set; }
            public decimal ValorConfirmado { get; set; }
            public decimal? ValorFatura { get; set; }
            public decimal ValorNota { get; set; }
        }

        /// <summary>
        /// Who last updated the contract and when; DataEHora is nullable, so the time may be
        /// absent.
        /// </summary>
        public class Log
        {
            public System.DateTime? DataEHora { get; set; }
            public string NomeDoUsuario { get; set; }
        }

        /// <summary>
        /// A planned payment with its date, quantity and an estimated value, not a received amount.
        /// </summary>
        public class Parcela
        {
            public System.DateTime Data { get; set; }
            public int Id { get; set; }
            public int IdContratoDeVenda { get; set; }
            public int Quantidade { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal ValorEstimado { get; set; }
        }

        /// <summary>
        /// An amount received for the contract, with the current account it went into and its
        /// origin.
        /// </summary>
        public class Recebimento
        {
            public System.DateTime Data { get; set; }
            public int IdContrato { get; set; }
            public string NomeDaContaCorrente { get; set; }
            public string Origem { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
