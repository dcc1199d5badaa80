namespace DataTransfer.DTO
{
    public class LCDPRDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.LCDPRDTO.Empresa> Empresas { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.LCDPRDTO.ImovelRural> ImoveisRurais { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.LCDPRDTO.Item> Itens { get; set; }
        public System.Collections.Generic.List<DataTransfer.DTO.LCDPRDTO.ResumoDeMes> ResumosDosMeses { get; set; }

        public class ContraparteDeImovelRural
        {
            public string Natureza { get; set; }
        }

        public class Empresa
        {
            public DataTransfer.DTO.LCDPRDTO.EnderecoDeEmpresa Endereco { get; set; }
        }

        public class EnderecoDeEmpresa
        {
        }

        public class ImovelRural
        {
            public System.Collections.Generic.List<DataTransfer.DTO.LCDPRDTO.ContraparteDeImovelRural> Contrapartes { get; set; }
        }

        public class Item
        {
        }

        public class ResumoDeMes
        {
            public decimal Saldo { get; set; }
        }
    }
}
