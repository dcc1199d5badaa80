namespace DataTransfer.DTO
{
    public class PagamentosDeTitulosDTO
    {

        public class ContaCorrente
        {
        }

        public class Empresa
        {
        }

        public class Fornecedor
        {
        }
    }
}
