namespace DataTransfer.DTO
{
    public class Volume
    {
        public string Especie { get; set; }
        public int Id { get; set; }
        public int IdNota { get; set; }
        public decimal? PesoBruto { get; set; }
        public decimal? PesoLiquido { get; set; }
        public int? Quantidade { get; set; }
    }
}
