namespace DataTransfer.DTO
{
    public class NotasFiscaisDeSaidaDTO
    {

        public class Contrato
        {
        }

        public class LocalDeArmazenagem
        {
        }

        public class Produto
        {
        }
    }
}
