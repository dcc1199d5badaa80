namespace Domain.ContabilidadeGerencial
{
    /// <summary>An accounting code: the account (conta contábil) with the cost centre and business unit it is apportioned to.</summary>
    public class CodificacaoContabilBO
    {
        public int IdContaContabil { get; set; }
        public int? IdCentroDeCusto { get; set; }
        public int? IdUnidadeDeNegocio { get; set; }
    }
}
