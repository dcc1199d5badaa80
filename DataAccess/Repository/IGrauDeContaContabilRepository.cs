/*
 * Contract returning the highest grau number and a list of GrauDeContaContabilDTO records.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
namespace DataAccess.Repository
{
    public interface IGrauDeContaContabilRepository
    {
            int ConsultaMaiorGrau();
        List<GrauDeContaContabilDTO> ListaGraus();
}
}
