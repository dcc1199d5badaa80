/*
 * Lists out-of-deadline posting authorizations. Normaliza sorts them and sets each one's Situacao
 * text from its cancellation time and its validity period, compared with today's date.
 * DateTime.Today is read once, so every item is judged against the same day.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    public class AutorizacoesDeLancamentoForaDoPrazoDTO
    {
        public List<Autorizacao> Autorizacoes { get; set; }

        /// <summary>Orders the authorizations, newest first, and tells each one's state: cancelled, in force or expired on today's date.</summary>
        public void Normaliza()
        {
            var hoje = System.DateTime.Today;
            // Newest creation comes first. Id, also descending, orders authorizations created at
            // the same moment.
            Autorizacoes = (Autorizacoes ?? new List<Autorizacao>()).OrderByDescending(a => a.DataEHoraDaCriacao).ThenByDescending(a => a.Id).ToList();
            // Cancellation wins over the dates. Otherwise a period that ended before today is
            // Expirada, one that starts after today is Futura, and the rest are Vigente, including
            // periods that start or end today. PeriodoDeVigencia must not be null.
            foreach (var a in Autorizacoes)
                a.Situacao = a.DataEHoraDoCancelamento.HasValue ? "Cancelada" : a.PeriodoDeVigencia.DataFinal.Date < hoje ? "Expirada" : a.PeriodoDeVigencia.DataInicial.Date > hoje ? "Futura" : "Vigente";
        }

        public class Autorizacao
        {
            public int Id { get; set; }
            public int IdUsuario { get; set; }
            public string NomeDoUsuario { get; set; }
            public int IdUsuarioCriador { get; set; }
            public string NomeDoUsuarioCriador { get; set; }
            public int? IdUsuarioCancelador { get; set; }
            public string Motivo { get; set; }
            public System.DateTime DataEHoraDaCriacao { get; set; }
            public System.DateTime? DataEHoraDoCancelamento { get; set; }
            public PeriodoDTO PeriodoDeReferencia { get; set; }
            public PeriodoDTO PeriodoDeVigencia { get; set; }
            public string Situacao { get; set; }
        }
    }
}
