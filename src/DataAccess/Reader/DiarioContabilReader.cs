/*
 * Declares an empty reader type that derives from BasicReader.
 */
using DataAccess.Context;
using DataTransfer.DTO;
using DataTransfer.Extensions;
using Domain.Sistemas;
using Dominio.Extensions;

namespace DataAccess.Reader
{
    public class DiarioContabilReader : BasicReader
    {
    }
}
