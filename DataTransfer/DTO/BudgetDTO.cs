namespace DataTransfer.DTO
{
    public class BudgetDTO
    {
        public string AnoFormatado { get; set; }
        public int Id { get; set; }
        public int IdAnoAgricola { get; set; }
        public System.Collections.Generic.IEnumerable<int> IdsEmpresas { get; set; }
        public System.Collections.Generic.List<int> IdsUnidadesDeNegocio { get; set; }
        public string NomesDasEmpresas { get; set; }
        public string NomesDasUnidadesDeNegocio { get; set; }
        public int Numero { get; set; }
        public string Titulo { get; set; }
        public int Versao { get; set; }

        public class Coluna
        {
        }

        public class Verba
        {
        }
    }
}
