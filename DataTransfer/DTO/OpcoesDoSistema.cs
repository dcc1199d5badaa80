namespace DataTransfer.DTO
{
    /// <summary>Ids of the interface elements (ElementoDeInterface.Id) whose per-profile permission switches an option on.</summary>
    public static class OpcoesDoSistema
    {
        public const int Financeiro_Booleto_PossibilitaEscolherQualquerContaParaBoleto = 1053;
    }
}
