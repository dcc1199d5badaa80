/*
 * Constant naming a system parameter. Its value matches its name.
 */
namespace DataTransfer.DTO
{
    public static class Parametro
    {
        public const string PERIODO_BUSCA_CONTAS_FREQUENTES = "PERIODO_BUSCA_CONTAS_FREQUENTES";
    }
}
