/*
 * Contract with a single method, ConsultaConta, which returns one ContaIRPFBO for an integer
 * account id.
 */
using DataAccess.Cache;
using DataAccess.Context;
using DataAccess.Entity;
using Domain.Administracao;
using Domain.IRPF;
using Domain.interfaces;
using Domain;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Linq;
using System.Data;
using System.Linq;
using System.Text;
using System;

namespace DataAccess.Repository
{
    public interface IContaIRPFRepository
    {
        ContaIRPFBO ConsultaConta(int idConta);
    }
}
