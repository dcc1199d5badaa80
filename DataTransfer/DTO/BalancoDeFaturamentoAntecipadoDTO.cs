/*
 * Reports the credits and debits of advance billing per client and company. It also carries the
 * filter that picks the companies and whether clients with or without a balance are included.
 * Detalhes starts as an empty list.
 */
namespace DataTransfer.DTO
{
    public class BalancoDeFaturamentoAntecipadoDTO
    {
        public System.Collections.Generic.List<Detalhe> Detalhes { get; private set; } = new System.Collections.Generic.List<Detalhe>();
        /// <summary>
        /// Keeps the given list itself, so passing null leaves Detalhes null.
        /// </summary>
        public void CarregaDetalhes(System.Collections.Generic.List<Detalhe> detalhes) => Detalhes = detalhes;

        public class Detalhe
        {

            public int IdCliente { get; set; }

            public int IdEmpresa { get; set; }

            public string NomeDaEmpresa { get; set; }

            public string NomeDoCliente { get; set; }

            public string NomeFantasiaDoCliente { get; set; }

            public decimal ValorCreditos { get; set; }

            public decimal ValorDebitos { get; set; }
        }

        public class Filtro
        {
            public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
            public bool ConsiderarComSaldo { get; set; }
            public bool ConsiderarSemSaldo { get; set; }
        }
    }
}
