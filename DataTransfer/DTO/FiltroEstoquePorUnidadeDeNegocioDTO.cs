namespace DataTransfer.DTO
{
    public class FiltroEstoquePorUnidadeDeNegocioDTO
    {
        public System.DateTime DataInicial { get; set; }
        public System.DateTime DataFinal { get; set; }
        /// <summary>Companies whose storage places are shown (none: every permitted one).</summary>
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; } = new System.Collections.Generic.List<int>();
        /// <summary>Business units shown (none: all of them).</summary>
        public System.Collections.Generic.List<int> IdsUnidadesDeNegocio { get; set; } = new System.Collections.Generic.List<int>();
    }
}
