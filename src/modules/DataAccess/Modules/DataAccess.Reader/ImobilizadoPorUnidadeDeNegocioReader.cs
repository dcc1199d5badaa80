/*
 * Declares a reader deriving from BasicReader with no members of its own, so it offers only what
 * the base class provides.
 */
using DataAccess.Context;
using DataAccess.Repository;
using DataAccess.Repository.Helper;
using DataAccess.Repository.SqlGenerator;
using DataTransfer.DTO;
using Domain.ControleDeImobilizado;
using Domain.entity;
using Domain.helper;
using Domain.ManufacturingOrder;

namespace DataAccess.Reader
{
    public class ImobilizadoPorUnidadeDeNegocioReader: BasicReader
    {
        
    }
}
