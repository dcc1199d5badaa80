namespace DataTransfer.DTO
{
    public class FiltroDeConsumosDeRacoesDaPecuariaDTO
    {
        public System.DateTime DataInicial { get; set; }
        public System.DateTime DataFinal { get; set; }
        /// <summary>The livestock places to list; none listed means every place.</summary>
        public System.Collections.Generic.List<int> IdsLocaisDePecuaria { get; set; }
    }
}
