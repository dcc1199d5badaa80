/*
 * A list of cheques, each holding its current account, number, payee, status, registration date
 * and TimeStamp.
 */
namespace DataTransfer.DTO
{
    public class ChequesDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.ChequesDTO.Cheque> Cheques { get; set; }

        public class Cheque
        {
            /// <summary>
            /// Nullable, unlike DataDeRegistro, so a cheque can be registered before it has an
            /// issue date.
            /// </summary>
            public System.DateTime? DataDeEmissao { get; set; }
            public System.DateTime DataDeRegistro { get; set; }
            public int IdCheque { get; set; }
            public int IdContaCorrente { get; set; }
            public string NomeDoFavorecido { get; set; }
            public int Numero { get; set; }
            public string Situacao { get; set; }
            public byte[] TimeStamp { get; set; }
            /// <summary>
            /// Nullable, so a cheque can exist without an amount filled in.
            /// </summary>
            public decimal? Valor { get; set; }
        }
    }
}
