namespace Domain.Racoes
{
    public class CustoFabrilRacoesBO : BasicBO
    {
        public int Ano { get; set; }
        /// <summary>The month as yyyymm (what CustosPorFormulaReader compares with the period's end).</summary>
        public int AnoEMes => Ano * 100 + Mes;
        public int IdGranja { get; set; }
        public int Mes { get; set; }
        public decimal Valor { get; set; }
    }
}
