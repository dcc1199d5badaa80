namespace DataTransfer.Proxy
{
    public class FiltroDeFluxoDeCaixaProxy
    {
    }
}
