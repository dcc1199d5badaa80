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
        /// <summary>The DRE line the account is shown under: an expense that is not part of the EBITDA (IsEbitda false: interest, income tax,
        /// depreciation) goes below it, to "JUROS, IR, DEPRECIAÇÕES"; every other account keeps its GrupoDoDRE.</summary>
        public string GrupoDoDreComEbitda => GrupoDoDRE == "DESPESAS" && !IsEbitda ? "JUROS, IR, DEPRECIAÇÕES" : GrupoDoDRE;
        public string Natureza { get; set; }
        public string TipoDeCustoVariavel { get; set; }
        /// <summary>Same rule as LancamentoContabilReader: cost/expense groups need a cost centre; costs and revenues a business unit.</summary>
        public bool ExigeCentroDeCustos => GrupoDeOrcamentoAgricola == "CUSTOS VARIAVEIS" || GrupoDeOrcamentoAgricola == "CUSTOS FIXOS" || GrupoDoDRE == "DESPESAS";
        public bool ExigeUnidadeDeNegocios => GrupoDoDRE == "CUSTOS" || GrupoDoDRE == "RECEITA BRUTA" || GrupoDoDRE == "RECEITA LÍQUIDA" || GrupoDoDRE == "DEDUÇÕES DA RECEITA BRUTA" || GrupoDoDRE == "RECEITAS NÃO OPERACIONAIS" || GrupoDoDRE == "DESPESAS NÃO OPERACIONAIS";
    }
}
