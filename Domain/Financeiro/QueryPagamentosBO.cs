namespace Domain.Financeiro
{
    public class QueryPagamentosBO
    {
    }
}
