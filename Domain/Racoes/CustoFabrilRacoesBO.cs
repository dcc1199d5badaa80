namespace Domain.Racoes
{
    public class CustoFabrilRacoesBO : BasicBO
    {
        public int Ano { get; set; }
        public int AnoEMes { get; set; }
        public int Id { get; set; }
        public int IdGranja { get; set; }
        public int Mes { get; set; }
        public byte[] TimeStamp { get; set; }
        public decimal Valor { get; set; }
    }
}
