namespace Constants.VO
{
    public class AplicacoesDeInsumosMDTO
    {

        public class AnoAgricola
        {
        }

        public class Cultura
        {
        }

        public class Fazenda
        {
        }

        public class ItemDeEstoque
        {
        }

        public class LocalDeArmazenagem
        {
        }

        public class UnidadeDeMedida
        {
        }

        public class Variedade
        {
        }
    }
}
