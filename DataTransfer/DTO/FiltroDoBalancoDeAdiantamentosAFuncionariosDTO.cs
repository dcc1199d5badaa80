namespace DataTransfer.DTO
{
    public class FiltroDoBalancoDeAdiantamentosAFuncionariosDTO
    {
        public bool IsIncluirQualquerEmpresa { get; set; }
    }
}
