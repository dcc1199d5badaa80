using System.Data.SqlTypes;
using DataAccess.Context;
using DataTransfer.DTO;

namespace DataAccess.Reader
{
    /// <summary>
    /// Declares no members; all behavior comes from BasicReader.
    /// </summary>
    public class UtilizacaoDeInsumosPorCulturaReader : BasicReader
    {
    }
}
