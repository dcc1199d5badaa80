namespace DataTransfer.DTO
{
    public class DemonstrativoDeCustosDeProducaoDTO
    {
        public System.ComponentModel.BindingList<DataTransfer.DTO.DemonstrativoDeCustosDeProducaoDTO.Detail> Details { get; set; }
        public DataTransfer.DTO.DemonstrativoDeCustosDeProducaoDTO.Header DocumentHeader { get; set; }

        public class Detail
        {
            public int Grau { get; set; }
            public string NomeConta { get; set; }
        }

        public class Header
        {
            public string Capacidade { get; set; }
            public string CentrosDeCustos { get; set; }
            public System.Collections.Generic.Dictionary<string, string> Descriptions { get; set; }
            public string Producao { get; set; }
        }
    }
}
