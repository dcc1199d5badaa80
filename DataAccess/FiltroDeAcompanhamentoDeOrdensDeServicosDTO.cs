namespace DataAccess
{
    public class FiltroDeAcompanhamentoDeOrdensDeServicosDTO
    {
        public string Safra { get; set; }
    }
}
