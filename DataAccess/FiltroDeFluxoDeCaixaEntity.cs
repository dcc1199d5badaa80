namespace DataAccess
{
    public class FiltroDeFluxoDeCaixaEntity
    {
        public bool ConsiderarContasAPagarVencidas { get; set; }
        public bool ConsiderarContasAReceberVencidas { get; set; }
        public bool ConsiderarOrdensDeCompra { get; set; }
        public bool ConsiderarServicosAFaturar { get; set; }
        public int CriterioVencimento { get; set; }
        public System.DateTime DataAlteracao { get; set; }
        public int Id { get; set; }
        public int IdUsuario { get; set; }
    }
}
