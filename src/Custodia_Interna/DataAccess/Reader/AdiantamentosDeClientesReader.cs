/*
 * Looks up the ids of two parameterized ledger accounts, one for customer advances and one for
 * customer advances used to pay expenses. Each property read builds a new ContaContabilRepository
 * and queries again, and it returns 0 when no account is set for the parameter.
 */
using DataAccess.Context;
using DataAccess.Repository;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    public partial class AdiantamentosDeClientesReader : BasicReader
    {
        private readonly Domain.interfaces.IRepositorio repositorio = new Repositorio();

        private int IdContaAdiantamentosDeClientes
        {
            get
            {
                var conta = new ContaContabilRepository().ConsultaContaParametrizada("CONTA_CONTABIL_ADIANTAMENTOS_DE_CLIENTES");

                // A missing account gives 0, not an exception, so callers must handle 0 as "no
                // account configured".
                return conta == null ? 0 : conta.Id;
            }
        }

        private int IdContaAdiantamentosDeClientesPgtoDespesas
        {
            get
            {
                var conta = new ContaContabilRepository().ConsultaContaParametrizada("CONTA_CONTABIL_ADIANTAMENTOS_DE_CLIENTES_PGTO_DESPESAS");
                
                return conta == null ? 0 : conta.Id;
            }
        }
    }
}
