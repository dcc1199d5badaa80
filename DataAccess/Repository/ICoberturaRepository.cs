/*
 * Contract with one method, which lists the CoberturaBO records tied to a given PesagemVacinacao
 * id.
 */
using DataAccess.Entity;
using Domain.Pecuaria;
using Domain.interfaces;
using System.Collections.Generic;
using System.Linq;
using System;

namespace DataAccess.Repository
{
    public interface ICoberturaRepository
    {
        List<CoberturaBO> ListaCoberturasDaPesagemVacinacao(int idPesagemVacinacao);
    }
}
