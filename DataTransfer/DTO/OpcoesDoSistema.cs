namespace DataTransfer.DTO
{
    public static class OpcoesDoSistema
    {
        public const string Financeiro_Booleto_PossibilitaEscolherQualquerContaParaBoleto = "Financeiro_Booleto_PossibilitaEscolherQualquerContaParaBoleto";
    }
}
