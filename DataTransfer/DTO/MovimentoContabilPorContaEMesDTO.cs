namespace DataTransfer.DTO
{
    public class MovimentoContabilPorContaEMesDTO
    {
        public int IdConta { get; set; }
        public int Mes { get; set; }
        public decimal Valor { get; set; }
        /// <summary>The key of the account and month, to look the movement up.</summary>
        public string Hash => IdConta + "-" + Mes;
    }
}
