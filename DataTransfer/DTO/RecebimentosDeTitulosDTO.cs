namespace DataTransfer.DTO
{
    public class RecebimentosDeTitulosDTO
    {

        public class Cliente
        {
        }

        public class ContaCorrente
        {
        }

        public class Empresa
        {
        }
    }
}
