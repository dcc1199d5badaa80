/*
 * Carries a trial balance for a crop year. Each Detalhe is one account with its parent account,
 * its degree in the hierarchy, its nature, opening balance, debits, credits and current balance.
 * The current balance is stored as given, and nothing here derives it from the other amounts.
 */
namespace DataTransfer.DTO
{
    public class BalancetePorAnoAgricolaDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.BalancetePorAnoAgricolaDTO.Detalhe> Detalhes { get; set; }

        public class Detalhe
        {
            public int IdConta { get; set; }
            public int? IdContaMae { get; set; }
            public int CodigoReduzidoConta { get; set; }
            public string ClassificacaoConta { get; set; }
            public string NomeConta { get; set; }
            public int Grau { get; set; }
            public string Natureza { get; set; }
            public decimal SaldoInicial { get; set; }
            public decimal Debitos { get; set; }
            public decimal Creditos { get; set; }
            public decimal SaldoAtual { get; set; }
        }
    }
}
