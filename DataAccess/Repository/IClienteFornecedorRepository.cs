/*
 * Contract for ClienteFornecedorBO data. It looks one up by id or by a CNPJ string, and gives
 * separate lists of clients and of suppliers that have a CNPJ.
 */
using DataAccess.Cache;
using DataAccess.Entity;
using Domain.Financeiro;
using Domain.interfaces;
using Domain;
using Infra.TypeExtension;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System;

namespace DataAccess.Repository
{
    public interface IClienteFornecedorRepository
    {
        ClienteFornecedorBO Consulta(int id);
        ClienteFornecedorBO ConsultaPeloCnpj(string cnpj);
        List<ClienteFornecedorBO> ListaClientesComCnpj();
        List<ClienteFornecedorBO> ListaFornecedoresComCnpj();
    }
}
