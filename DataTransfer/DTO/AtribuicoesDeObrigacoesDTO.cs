namespace DataTransfer.DTO
{
    public class AtribuicoesDeObrigacoesDTO
    {
    }
}
