/*
 * Lists accounting entries, each with the date and time it was updated, its reference date,
 * company, origin, document, history and value.
 */
using System;
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    public class LogContabilDTO
    {
        public class Item
        {
            public int Id { get; set; }
            /// <summary>
            /// A date and time that is kept apart from DataReferencia.
            /// </summary>
            public DateTime DataEHoraAtualizacao { get; set; }
            public DateTime DataReferencia { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public string Origem { get; set; }
            public int IdOrigem { get; set; }
            public string NumeroDocumento { get; set; }
            public string Historico { get; set; }
            public decimal Valor { get; set; }
        }

        public List<Item> Itens { get; set; }
    }
}
