namespace DataTransfer.DTO
{
    public class ArvoreDeMeses
    {
        public System.Collections.Generic.Dictionary<int, DataTransfer.DTO.ArvoreDeMeses.TAno> Anos { get; set; }

        /// <summary>Adds the year (with no months yet) to the tree and gives it back.</summary>
        public TAno AddAno(int ano)
        {
            var novo = new TAno { Ano = ano };
            (Anos = Anos ?? new System.Collections.Generic.Dictionary<int, TAno>()).Add(ano, novo);
            return novo;
        }

        public class TAno
        {
            public int Ano { get; set; }
            public System.Collections.Generic.Dictionary<int, int> Meses { get; set; } = new System.Collections.Generic.Dictionary<int, int>();
        }
    }
}
