using Domain.ContabilidadeGerencial;

namespace DataTransfer.DTO
{
    public class ParametrosDasRetencoesDeImpostosFactory
    {
        /// <summary>The parameter of one withheld tax, on the account the system's parameters name for it (none: no account).</summary>
        public ParametrosDasRetencoesDeImpostosDTO.Parametro CriaParametro(string nomeDoImposto, ContaContabilBO conta)
        {
            return new ParametrosDasRetencoesDeImpostosDTO.Parametro
            {
                NomeDoImposto = nomeDoImposto,
                IdConta = conta?.Id ?? 0,
                CodigoReduzidoDaConta = conta?.CodigoReduzido ?? 0
            };
        }
    }
}
