/*
 * Employee advance balance by companies and period, both null at first, with an "any company"
 * flag.
 */
namespace DataTransfer.DTO
{
    public class FiltroDoBalancoDeAdiantamentosAFuncionariosDTO
    {
        public bool IsIncluirQualquerEmpresa { get; set; }
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; }
        public PeriodoDTO Periodo { get; set; }
    }
}
