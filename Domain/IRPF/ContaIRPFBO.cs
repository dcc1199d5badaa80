/*
 * Holds an account of an IRPF chart of accounts, with its classification, reduced code, level,
 * nature and DRE group. An optional parent account links accounts into a hierarchy.
 */
namespace Domain.IRPF
{
    public class ContaIRPFBO : BasicBO
    {
        public bool Ativa { get; set; }
        public string Classificacao { get; set; }
        public string ClassificacaoDestino { get; set; }
        public string GrupoDoDRE { get; set; }
        public int? IdContaMae { get; set; }
        public string Natureza { get; set; }
        public string Nome { get; set; }
        public string SequenciaClassificacao { get; set; }
        public int CodigoReduzido { get; set; }
        public int Grau { get; set; }
    }
}
