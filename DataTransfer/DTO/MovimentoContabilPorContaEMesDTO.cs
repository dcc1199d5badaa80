namespace DataTransfer.DTO
{
    public class MovimentoContabilPorContaEMesDTO
    {
        public int IdConta { get; set; }
        public int Mes { get; set; }
        public decimal Valor { get; set; }
    }
}
