namespace DataTransfer.Proxy
{
    public class ContratoDeVendaDeGraosProxy
    {
    }
}
