/*
 * Finds the justification for one weighing id in QueryJustificativas, or the default value when
 * none matches.
 */
using System.Linq;
using DataAccess.Helper;
using DataTransfer.DTO;
using System.Data.SqlClient;

using System.Linq.Expressions;

namespace DataAccess.Reader
{
    public partial class JustificativaDeDiferencaDePesagemReader : BasicReader
    {
        public JustificativaDeDiferencaDePesagemDTO ConsultaJustificativaDaPesagem(int idPesagem)
        {
            // With duplicate ids, the first in query order wins.
            return QueryJustificativas.FirstOrDefault(j => j.IdPesagem == idPesagem);
        }
    }
}
