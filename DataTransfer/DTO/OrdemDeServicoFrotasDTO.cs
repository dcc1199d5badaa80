namespace DataTransfer.DTO
{
    public class OrdemDeServicoFrotasDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.OrdemDeServicoFrotasDTO.Nota> Notas { get; set; }
        public System.Collections.Generic.List<string> Pendencias { get; set; }

        public class Nota
        {
        }
    }
}
