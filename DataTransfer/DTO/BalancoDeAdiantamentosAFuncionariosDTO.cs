namespace DataTransfer.DTO
{
    public class BalancoDeAdiantamentosAFuncionariosDTO
    {

        public class Item
        {
        }
    }
}
