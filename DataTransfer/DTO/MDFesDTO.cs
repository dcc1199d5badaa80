namespace DataTransfer.DTO
{
    public class MDFesDTO
    {

        public class Empresa
        {
        }

        public class MDFe
        {
            public DataTransfer.DTO.MDFesDTO.Empresa InfoEmpresa { get; set; }
        }
    }
}
