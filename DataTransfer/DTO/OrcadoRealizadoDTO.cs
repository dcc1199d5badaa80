namespace DataTransfer.DTO
{
    public class OrcadoRealizadoDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.OrcadoRealizadoDTO.Coluna> Colunas { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.OrcadoRealizadoDTO.Verba> Verbas { get; set; }

        public class Coluna
        {
            public System.Collections.Generic.List<DataTransfer.DTO.OrcadoRealizadoDTO.Subcoluna> Subcolunas { get; set; }
        }

        public class Subcoluna
        {
        }

        public class Verba
        {
            public string DescricaoDaConta { get; set; }
            public decimal ValorRealizado01 { get; set; }
            public decimal ValorRealizado02 { get; set; }
            public decimal ValorRealizado03 { get; set; }
            public decimal ValorRealizado04 { get; set; }
            public decimal ValorRealizado05 { get; set; }
            public decimal ValorRealizado06 { get; set; }
            public decimal ValorRealizado07 { get; set; }
            public decimal ValorRealizado08 { get; set; }
            public decimal ValorRealizado09 { get; set; }
            public decimal ValorRealizado10 { get; set; }
            public decimal ValorRealizado11 { get; set; }
            public decimal ValorRealizado12 { get; set; }
        }
    }
}
