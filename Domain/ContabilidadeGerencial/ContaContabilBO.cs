namespace Domain.ContabilidadeGerencial
{
    public class ContaContabilBO : BasicBO
    {
        public bool Ativa { get; set; }
        public string ClassificacaoDestino { get; set; }
        public int? IdContaDaDfc { get; set; }
        public int? IdContaIRPF { get; set; }
        public int? IdContaMae { get; set; }
        public bool IsEbitda { get; set; }
        public string Nome { get; set; }
        public string SequenciaClassificacao { get; set; }
        public string Classificacao { get; set; }
        public int CodigoReduzido { get; set; }
        public int Grau { get; set; }
        public string GrupoDeOrcamentoAgricola { get; set; }
        public string GrupoDoDRE { get; set; }
        public int Id { get; set; }
        public string Natureza { get; set; }
        public byte[] TimeStamp { get; set; }
        public string TipoDeCustoVariavel { get; set; }
    }
}
