namespace DataTransfer.Proxy
{
    public class ConciliacaoDeSaldoProxy
    {
        public int IdContaCorrente { get; set; }
    }
}
