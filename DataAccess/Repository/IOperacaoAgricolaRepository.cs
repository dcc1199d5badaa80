/*
 * Contract with a parameterless Lista method returning OperacaoAgricolaBO objects.
 */
using System.Collections.Generic;
using Domain.ControleAgricola;
namespace DataAccess.Repository
{
    public interface IOperacaoAgricolaRepository
    {
            List<OperacaoAgricolaBO> Lista();
}
}
