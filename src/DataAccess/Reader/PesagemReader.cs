/*
 * Reads weighings by id, or by scale and range of entry dates.
 */
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class PesagemReader : BasicReader
    {
        public PesagemDTO ConsultaPesagem(int idPesagem)
        {
            var pesagem = QueryPesagens.FirstOrDefault(p => p.Id == idPesagem);

            return pesagem;
        }


        public List<PesagemDTO> ListaPesagens(int idBalanca, DateTime dataInicial, DateTime dataFinal)
        {
            // Entries without an entry time are excluded, and dates are compared as whole days.
            // For a dataFinal of the 12th at 08:00 the bound is "before the 13th", so all of the
            // 12th is included. Highest ticket numbers come first.
            var query = QueryPesagens
                .Where(pesagem => pesagem.IdBalanca == idBalanca && pesagem.DataEHoraDaEntrada != null &&
                                  pesagem.DataEHoraDaEntrada.Value.Date >= dataInicial.Date && pesagem.DataEHoraDaEntrada.Value.Date < dataFinal.Date.AddDays(1))
                .OrderByDescending(pesagem => pesagem.NumeroDoTicket);

            return query.ToList();
        }
    }
}
