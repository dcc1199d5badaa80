/*
 * Contract for fetching one ContaDeAdiantamentoBO, either by its own id or by a company id paired
 * with a supplier id.
 */
using DataAccess.Entity;
using Domain.Financeiro;
using Domain.interfaces;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System;

namespace DataAccess.Repository
{
    public interface IContaDeAdiantamentoRepository
    {
        ContaDeAdiantamentoBO Consulta(int idConta);
        ContaDeAdiantamentoBO Consulta(int idEmpresa, int idFornecedor);
    }
}
