/*
 * Holds a year and a month as two plain integers, with no range check.
 */
namespace DataTransfer.DTO
{
    public class MesEAnoDTO
    {
        public int Ano { get; set; }
        public int Mes { get; set; }
    }
}
