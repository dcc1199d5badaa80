namespace Domain
{
    public class PagamentoDeTituloRepository1
    {
    }
}
