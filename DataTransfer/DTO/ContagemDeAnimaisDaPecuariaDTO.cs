/*
 * Holds the number of animals in each livestock category as one int per category, with no total
 * field.
 */
namespace DataTransfer.DTO
{
    public class ContagemDeAnimaisDaPecuariaDTO
    {
        public int NumeroDeBezerras { get; set; }
        public int NumeroDeBezerros { get; set; }
        public int NumeroDeBois { get; set; }
        public int NumeroDeNovilhas { get; set; }
        public int NumeroDeNovilhos { get; set; }
        public int NumeroDeTouros { get; set; }
        public int NumeroDeVacas { get; set; }
    }
}
