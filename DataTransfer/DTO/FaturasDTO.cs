namespace DataTransfer.DTO
{
    public class FaturasDTO
    {

        public class Cliente
        {
        }

        public class Empresa
        {
        }

        public class Fatura
        {
        }

        public class Produto
        {
            public string AbreviaturaDaUnidadeDeMedida { get; set; }
            public string NomeDoProduto { get; set; }
            public decimal Quantidade { get; set; }
        }
    }
}
