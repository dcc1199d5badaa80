namespace DataTransfer.DTO
{
    public class ContasAReceberDTO
    {

        public class CentroDeCustos
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Departamento
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Item
        {
            public int Id { get; set; }
        }

        public class Unidade
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }
    }
}
