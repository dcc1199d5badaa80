namespace DataTransfer.DTO
{
    public class RelatorioDeFinanciamentosDTO
    {

        public class AnoAgricola
        {
        }

        public class Empresa
        {
        }

        public class Fornecedor
        {
        }

        public class Imovel
        {
        }

        public class Moeda
        {
        }

        public class UnidadeDeNegocio
        {
        }
    }
}
