/*
 * Declares two reader classes on the BasicReader base that add no members of their own, so each
 * exposes only what BasicReader provides.
 */
using DataAccess.DAO;
using DataAccess.Entity;
using DataTransfer.DTO;
using Infra;
using Domain.entity;
using DataAccess.Context;
using DataAccess.DBView;
using System.Data.Linq;
using MobileDataTransfer.DTO.Reports;

namespace DataAccess.Reader
{
    public class CustoDeArmazenagemReader : BasicReader
    {
      
    }

    public class CustosDeArmazenagemTreeReader : BasicReader
    {
    }
}
