/*
 * Contract with a single lookup that returns the ContaDeEmailBO for a given account id.
 */
using DataAccess.Entity;
using Domain.Administracao;
using Domain.entity;
using Domain.interfaces;
using System.Linq.Expressions;
using System.Linq;
using System;

namespace DataAccess.Repository
{
    public interface IContaDeEmailRepository
    {
        ContaDeEmailBO ConsultaConta(int idConta);
    }
}
