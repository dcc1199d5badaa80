namespace DataTransfer.DTO
{
    public class OrcamentoDTO
    {
        public string Abrangencia { get; set; }
        public System.DateTime DataFinal { get; set; }
        public System.DateTime DataInicial { get; set; }
        public int Id { get; set; }
        public System.Collections.Generic.List<int> IdsCentrosDeCustos { get; set; }
        public System.Collections.Generic.List<int> IdsEmpresas { get; set; }
        public System.Collections.Generic.List<int> IdsUnidadesDeNegocio { get; set; }
        public string NomesDasEmpresas { get; set; }
        public string NomesDasUnidadesDeNegocio { get; set; }
        public string NomesDosCentrosDeCustos { get; set; }
        public int Numero { get; set; }
        public string Titulo { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.OrcamentoDTO.Verba> Verbas { get; set; }
        public int Versao { get; set; }

        public class Verba
        {
            public string DescricaoDaConta { get; set; }
            public int Id { get; set; }
            public int IdOrcamento { get; set; }
            public byte[] TimeStamp { get; set; }
        }
    }
}
