namespace DataTransfer.DTO
{
    public class RomaneioDeEntradaDTO
    {

        public class Desconto
        {
            public int IdRomaneio { get; set; }
            public string Tipo { get; set; }
        }
    }
}
