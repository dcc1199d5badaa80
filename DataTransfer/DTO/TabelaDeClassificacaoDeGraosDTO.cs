/*
 * A grain classification table for one crop. It holds variables, each with a tolerance, a rounding
 * method and a list of parameters, where each parameter pairs a tolerance with a discount. Each
 * variable also has deductions that link it (IdVariavel) to another variable (IdVariavelDeducao).
 */
namespace DataTransfer.DTO
{
    public class TabelaDeClassificacaoDeGraosDTO
    {
        public bool Ativa { get; set; }
        public int Id { get; set; }
        public int IdCultura { get; set; }
        public string Nome { get; set; }
        public string NomeDaCultura { get; set; }
        public byte[] TimeStamp { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.TabelaDeClassificacaoDeGraosDTO.Variavel> Variaveis { get; set; }

        public class Deducao
        {
            public int Id { get; set; }
            public int IdTabela { get; set; }
            public int IdVariavel { get; set; }
            public int IdVariavelDeducao { get; set; }
            public string NomeVariavel { get; set; }
            public string NomeVariavelDeducao { get; set; }
        }

        public class Parametro
        {
            public int Id { get; set; }
            public int IdTabela { get; set; }
            public int IdVariavel { get; set; }
            public decimal Tolerancia { get; set; }
            public decimal Desconto { get; set; }

        }

        public class Variavel
        {
            /// <summary>
            /// Each Parametro repeats IdTabela and IdVariavel, so a parameter names its owner by id
            /// as well as by being nested in it.
            /// </summary>
            public System.Collections.Generic.List<Parametro> Parametros { get; set; }

            public System.Collections.Generic.List<DataTransfer.DTO.TabelaDeClassificacaoDeGraosDTO.Deducao> Deducoes { get; set; }
            public bool DeduzirTolerancia { get; set; }
            public int Id { get; set; }
            public int IdTabela { get; set; }
            public string MetodoDeArredondamento { get; set; }
            public string Nome { get; set; }
            /// <summary>
            /// Sequencia is meant to order the variables, but nothing in this class sorts Variaveis
            /// by it.
            /// </summary>
            public int Sequencia { get; set; }
            public decimal Tolerancia { get; set; }
            public bool ToleranciaConjunta { get; set; }
        }
    }
}
