/*
 * Groups expense accounts under group accounts, each with a classification, short code, id and
 * name. Each item's Valores array holds its columns, and its length is left to whoever fills it.
 */
namespace DataTransfer.DTO
{
    public class DespesasPorCentroDeCustosDTO
    {
        public System.Collections.Generic.List<DataTransfer.DTO.DespesasPorCentroDeCustosDTO.Grupo> Grupos { get; set; }

        public class Grupo
        {
            public string Classificacao { get; set; }
            public int CodigoReduzido { get; set; }
            public int IdConta { get; set; }
            public System.Collections.Generic.List<DataTransfer.DTO.DespesasPorCentroDeCustosDTO.Item> Itens { get; set; }
            public string Nome { get; set; }
        }

        public class Item
        {
            public string Classificacao { get; set; }
            public int CodigoReduzido { get; set; }
            public int IdConta { get; set; }
            public string Nome { get; set; }
            public decimal[] Valores { get; set; }
        }
    }
}
