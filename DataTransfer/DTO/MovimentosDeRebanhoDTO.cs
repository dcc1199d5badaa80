/*
 * Holds a list of herd movements, each with entry and exit head counts, weights and values, linked
 * invoices and two balance fields. CalculaSaldos walks the list in its current order and writes a
 * cumulative head count and weight into each movement. The list must therefore be in the wanted
 * order before the call, and the call must be repeated after any change.
 */
using System.Collections.Generic;
using System;
namespace DataTransfer.DTO
{
    public class MovimentosDeRebanhoDTO
    {
        /// <summary>
        /// Null until assigned; CalculaSaldos treats null as an empty list and writes nothing.
        /// </summary>
        public System.Collections.Generic.List<DataTransfer.DTO.MovimentosDeRebanhoDTO.Movimento> Movimentos { get; set; }

        public class Movimento
        {
            public System.DateTime Data { get; set; }
            public int? IdEmpresaGTA { get; set; }
            public int IdLocal { get; set; }
            public int IdMovimento { get; set; }
            public int? IdPesagemVacinacao { get; set; }
            public int IdTipoDeMovimento { get; set; }
            public int? IdTransferencia { get; set; }
            public string Natureza { get; set; }
            public string NomeDaEmpresaGTA { get; set; }
            public string NomeDoLocal { get; set; }
            /// <summary>
            /// The note lists have no initializer, and CalculaSaldos does not read them.
            /// </summary>
            public System.Collections.Generic.List<DataTransfer.DTO.MovimentosDeRebanhoDTO.NotaFiscalVinculada> NotasDeFornecedores { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.MovimentosDeRebanhoDTO.NotaFiscalVinculada> NotasDeSaida { get; set; }
            public string NumeroDaGTA { get; set; }
            public int? NumeroDeAnimaisEntrada { get; set; }
            public int? NumeroDeAnimaisSaida { get; set; }
            public string NumeroDocumento { get; set; }
            public decimal? PesoEntrada { get; set; }
            public decimal? PesoSaida { get; set; }
            public decimal? ValorEntrada { get; set; }
            public decimal? ValorSaida { get; set; }
            /// <summary>
            /// Filled by CalculaSaldos and zero until it runs.
            /// </summary>
            public int SaldoDeAnimais { get; set; }
            public decimal SaldoDePeso { get; set; }
        }

        public class NotaFiscalVinculada
        {
            public int IdMovimento { get; set; }
            public int IdNota { get; set; }
            public string NumeroDaNota { get; set; }
            public string SerieDaNota { get; set; }
            public DateTime DataDaNota { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaContraparte { get; set; }
            public decimal ValorLiquido { get; set; }
            public int IdLocal { get; set; }
            public DateTime Data { get; set; }
            public int? IdEmpresaGTA { get; set; }
        }
        /// <summary>Running balances: each movement's head count and weight after it, from the opening balance (the first movement) on.</summary>
        public void CalculaSaldos()
        {
            var animais = 0;
            var peso = 0m;
            foreach (var movimento in Movimentos ?? new List<Movimento>())
            {
                // A null count is treated as zero. For example, 10 in with exits null, followed by
                // null in with 3 out, gives balances of 10 and 7. If more animals leave than have
                // entered, the balance goes negative.
                animais += (movimento.NumeroDeAnimaisEntrada ?? 0) - (movimento.NumeroDeAnimaisSaida ?? 0);
                // Weight is tracked the same way in decimal; for example, 4500.5 in followed by
                // 1200 out leaves 3300.5.
                peso += (movimento.PesoEntrada ?? 0) - (movimento.PesoSaida ?? 0);
                // The stored balance includes this movement's own entry and exit.
                movimento.SaldoDeAnimais = animais;
                movimento.SaldoDePeso = peso;
            }
        }
    }
}
