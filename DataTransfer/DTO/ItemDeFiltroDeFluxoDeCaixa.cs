namespace DataTransfer.DTO
{
    public class ItemDeFiltroDeFluxoDeCaixa
    {
        public string Classe { get; set; }
        public int IdFiltro { get; set; }
    }
}
