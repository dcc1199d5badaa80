/*
 * Groups two shapes used when replacing payments: a Baixa, which is a payment on an account
 * payable with its bank account and financial movement, and the ContaAPagar itself, with its due
 * date, document, installment and value.
 */
namespace DataTransfer.DTO
{
    public class SubstituicaoDeBaixasDTO
    {

        public class Baixa
        {
            public int Id { get; set; }

            public decimal ValorPago { get; set; }
            public int? IdContaCorrente { get; set; }
            public System.DateTime DataPagamento { get; set; }
            public int? IdMovimentacaoFinanceira { get; set; }
            /// <summary>
            /// A Baixa refers to its ContaAPagar by id only; nothing here nests payments under
            /// their account.
            /// </summary>
            public int IdContaAPagar { get; set; }
        }

        public class ContaAPagar
        {
            public System.DateTime DataVencimento { get; set; }
            public int Id { get; set; }
            public string NumeroDocumento { get; set; }
            public string NumeroParcela { get; set; }
            public decimal Valor { get; set; }

        }
    }
}
