/*
 * Lists feed-factory cost amounts, one per farm and month, with the year and the month kept as
 * separate integers.
 */
namespace DataTransfer.DTO
{
    public class CustosFabrisRacoesDTO
    {
        public System.Collections.Generic.List<Custo> Custos { get; set; }

        public class Custo
        {
            public int Ano { get; set; }
            public int IdGranja { get; set; }
            public int Mes { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
