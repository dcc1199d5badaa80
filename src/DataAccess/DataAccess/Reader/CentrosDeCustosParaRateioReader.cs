/*
 * Declares an empty reader class deriving from BasicReader, with no members of its own.
 */
using System.Data.Linq;
using System.Linq.Expressions;
using Constants;
using DataTransfer.DTO;
using DataTransfer.DTO.TESOURARIA;
using static DataTransfer.DTO.CentroDeCustoDTO;

namespace DataAccess.Reader
{
    public class CentrosDeCustosParaRateioReader : BasicReader
    {
        
    }
}
