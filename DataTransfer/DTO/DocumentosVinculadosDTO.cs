/*
 * Lists documents attached to a record. Each item gives its origin and origin id, its type, file
 * name and extension, its size, and the user and time it was filed.
 */
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    public class DocumentosVinculadosDTO
    {

        public class Item
        {
            public System.DateTime ArquivadoEm { get; set; }
            public string Extensao { get; set; }
            public int Id { get; set; }
            public int IdOrigem { get; set; }
            public int IdTipo { get; set; }
            public int IdUsuario { get; set; }
            public string Nome { get; set; }
            public string NomeDoUsuario { get; set; }
            public string Origem { get; set; }
            public int Tamanho { get; set; }
            public string NomeDoTipo { get; set; }
        }
        public List<Item> Itens { get; set; }
    }
}
