namespace DataTransfer.DTO
{
    public class NotasFiscaisDeServicosDTO
    {

        public class ContaContabil
        {
        }

        public class UnidadeDeNegocio
        {
        }
    }
}
