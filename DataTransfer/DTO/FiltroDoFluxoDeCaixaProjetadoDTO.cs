namespace DataTransfer.DTO
{
    public class FiltroDoFluxoDeCaixaProjetadoDTO
    {
        public int CriterioVencimento { get; set; }
        public bool ConsiderarContasAReceberVencidas { get; set; }
        public bool ConsiderarContasAPagarVencidas { get; set; }
        public bool ConsiderarOrdensDeCompra { get; set; }
        public bool ConsiderarServicosAFaturar { get; set; }
        public bool QualquerUnidadeDeNegocio { get; set; }
    }
}
