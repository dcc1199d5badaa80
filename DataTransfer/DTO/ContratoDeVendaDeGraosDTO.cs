namespace DataTransfer.DTO
{
    public class ContratoDeVendaDeGraosDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ContratoDeVendaDeGraosDTO.CompraVinculada> ComprasVinculadas { get; set; }
        public int Id { get; set; }
        public DataTransfer.DTO.ContratoDeVendaDeGraosDTO.Log LogUltimaAtualizacao { get; set; }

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

        public class CompraVinculada
        {
        }

        public class Entrega
        {
            public System.DateTime DataFinal { get; set; }
            public System.DateTime DataInicial { get; set; }
            public int Id { get; set; }
            public int IdContratoDeVenda { get; set; }
            public int Quantidade { get; set; }
            public byte[] TimeStamp { get; set; }
        }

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

        public class Log
        {
        }

        public class Parcela
        {
            public System.DateTime Data { get; set; }
            public int Id { get; set; }
            public int IdContratoDeVenda { get; set; }
            public int Quantidade { get; set; }
            public byte[] TimeStamp { get; set; }
            public decimal ValorEstimado { get; set; }
        }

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
