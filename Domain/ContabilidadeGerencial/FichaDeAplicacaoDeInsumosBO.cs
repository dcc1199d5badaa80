/*
 * Holds an input application sheet for a farm, agricultural year and storage place. It has a list
 * of Aplicacao lines, each recording a stock item applied to a field with its area, dose, total
 * quantity and value. AdicionaAplicacoes appends a batch of lines, recreating the list if it was
 * set to null; it does not set IdFicha on them.
 */
namespace Domain.ContabilidadeGerencial
{
    public class FichaDeAplicacaoDeInsumosBO : Domain.BasicBO
    {
        public System.Collections.Generic.List<Domain.ContabilidadeGerencial.FichaDeAplicacaoDeInsumosBO.Aplicacao> Aplicacoes { get; set; } = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.FichaDeAplicacaoDeInsumosBO.Aplicacao>();
        public System.DateTime? DataAtualizacao { get; set; }
        public System.DateTime DataDaAplicacao { get; set; }
        public int Id { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdFazenda { get; set; }
        public int IdLocalDeArmazenagem { get; set; }
        public string NomeDoAutor { get; set; }
        public byte[] TimeStamp { get; set; }

        /// <summary>
        /// QuantidadeTotal and ValorTotal are stored as given; nothing here derives them from Area
        /// and Dose.
        /// </summary>
        public class Aplicacao : Domain.BasicBO
        {
            public decimal ValorTotal { get; set; }
            public decimal Area { get; set; }
            public decimal Dose { get; set; }
            public int Id { get; set; }
            public int IdFicha { get; set; }
            public int IdItemDeEstoque { get; set; }
            public int IdLavoura { get; set; }
            public decimal QuantidadeTotal { get; set; }
            public byte[] TimeStamp { get; set; }
            public System.Guid Uid { get; set; }
        }
    
        /// <summary>
        /// Keeps the order and any duplicates of itens. A null itens throws from AddRange.
        /// </summary>
        public void AdicionaAplicacoes(System.Collections.Generic.IEnumerable<Domain.ContabilidadeGerencial.FichaDeAplicacaoDeInsumosBO.Aplicacao> itens)
        {
            (Aplicacoes ?? (Aplicacoes = new System.Collections.Generic.List<Domain.ContabilidadeGerencial.FichaDeAplicacaoDeInsumosBO.Aplicacao>())).AddRange(itens);
        }
    }
}
