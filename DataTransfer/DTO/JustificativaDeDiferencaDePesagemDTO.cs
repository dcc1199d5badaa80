/*
 * Records a user's text justifying a weighing difference for the weighing in IdPesagem, with the
 * date and the justified inbound and outbound weights.
 */
using System;
namespace DataTransfer.DTO
{
    public class JustificativaDeDiferencaDePesagemDTO
    {
        public int Id { get; set; }
        public int IdPesagem { get; set; }
        public int IdUsuario { get; set; }
        public string NomeDoUsuario { get; set; }
        public DateTime Data { get; set; }
        public decimal PesoJustificadoEntrada { get; set; }
        public decimal PesoJustificadoSaida { get; set; }
        public string Texto { get; set; }
    }
}
