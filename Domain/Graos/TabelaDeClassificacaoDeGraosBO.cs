/*
 * Models a grain classification table for one crop as a tree. The table owns its variables, and
 * each variable owns its deductions and its tolerance and discount parameters, each linked back by
 * IdTabela or IdVariavel. Lists start empty. The Adiciona methods recreate a list that was set to
 * null and then append to it, so loaders can fill each level in turn without null checks.
 */
namespace Domain.Graos
{
    public class TabelaDeClassificacaoDeGraosBO : Domain.BasicBO
    {
        public System.Collections.Generic.List<Domain.Graos.TabelaDeClassificacaoDeGraosBO.Variavel> Variaveis { get; set; } = new System.Collections.Generic.List<Domain.Graos.TabelaDeClassificacaoDeGraosBO.Variavel>();
        public bool Ativa { get; set; }
        public int Id { get; set; }
        public int IdCultura { get; set; }
        public string Nome { get; set; }
        public byte[] TimeStamp { get; set; }

        /// <summary>
        /// Links a variable (IdVariavel) to another variable (IdVariavelDeducao), and keeps that
        /// other variable's name alongside so it can be used without a lookup.
        /// </summary>
        public class Deducao : Domain.BasicBO
        {
            public int Id { get; set; }
            public int IdVariavel { get; set; }
            public int IdVariavelDeducao { get; set; }
            public string NomeVariavelDeducao { get; set; }
        }

        /// <summary>
        /// Holds one tolerance and discount pair belonging to a variable; a variable may hold
        /// several of these.
        /// </summary>
        public class Parametro : Domain.BasicBO
        {
            public int Id { get; set; }
            public int IdVariavel { get; set; }
            public decimal Tolerancia { get; set; }
            public decimal Desconto { get; set; }
        }

        public class Variavel : Domain.BasicBO
        {
            public System.Collections.Generic.List<Domain.Graos.TabelaDeClassificacaoDeGraosBO.Deducao> Deducoes { get; set; } = new System.Collections.Generic.List<Domain.Graos.TabelaDeClassificacaoDeGraosBO.Deducao>();
            public System.Collections.Generic.List<Parametro> Parametros { get; set; } = new System.Collections.Generic.List<Parametro>();

            /// <summary>
            /// Appends rather than replaces, so calling it twice with the same parameters stores
            /// them twice. Like List.AddRange, it throws if parametros is null.
            /// </summary>
            public void AdicionaParametros(System.Collections.Generic.IEnumerable<Parametro> parametros)
            {
                (Parametros ?? (Parametros = new System.Collections.Generic.List<Parametro>())).AddRange(parametros);
            }
            public bool DeduzirTolerancia { get; set; }
            public int Id { get; set; }
            public int IdTabela { get; set; }
            public string MetodoDeArredondamento { get; set; }
            public string Nome { get; set; }
            /// <summary>
            /// An ordering value only; every list in this class keeps insertion order and is never
            /// sorted by Sequencia.
            /// </summary>
            public int Sequencia { get; set; }
            public decimal Tolerancia { get; set; }
            public bool ToleranciaConjunta { get; set; }
        
            /// <summary>
            /// Uses the same null-recreating append as AdicionaParametros, applied to the deduction
            /// list.
            /// </summary>
            public void AdicionaDeducoes(System.Collections.Generic.IEnumerable<Domain.Graos.TabelaDeClassificacaoDeGraosBO.Deducao> itens)
            {
                (Deducoes ?? (Deducoes = new System.Collections.Generic.List<Domain.Graos.TabelaDeClassificacaoDeGraosBO.Deducao>())).AddRange(itens);
            }
        }
    
        /// <summary>
        /// Appends the variables as given. It neither sets their IdTabela nor orders them by
        /// Sequencia.
        /// </summary>
        public void AdicionaVariaveis(System.Collections.Generic.IEnumerable<Domain.Graos.TabelaDeClassificacaoDeGraosBO.Variavel> itens)
        {
            (Variaveis ?? (Variaveis = new System.Collections.Generic.List<Domain.Graos.TabelaDeClassificacaoDeGraosBO.Variavel>())).AddRange(itens);
        }
    }
}
