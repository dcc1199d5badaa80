/*
 * Holds one reading taken for a client at a given date and time. It stores counts of budgets,
 * service orders and maintenance fees, together with the exceptions recorded, each of which names
 * an object by its type and id.
 */
namespace Domain
{
    public class LeituraFrotasBO : Domain.BasicBO
    {
        public System.DateTime DataEHora { get; set; }
        public int Id { get; set; }
        public int IdCliente { get; set; }
        public int NumeroDeOrcamentos { get; set; }
        public int NumeroDeOrdensDeServico { get; set; }
        public int NumeroDeTaxasDeManutencao { get; set; }
        /// <summary>
        /// This class has no Adiciona method, so callers add to this list directly.
        /// </summary>
        public System.Collections.Generic.List<Excecao> Excecoes { get; set; } = new System.Collections.Generic.List<Excecao>();

        public class Excecao : Domain.BasicBO
        {
            public string Descricao { get; set; }
            public int Id { get; set; }
            public int IdLeitura { get; set; }
            public int IdObjeto { get; set; }
            public int Numero { get; set; }
            public string Objeto { get; set; }
        }
    }
}
