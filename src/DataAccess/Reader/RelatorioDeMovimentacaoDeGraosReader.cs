/*
 * Declares the RelatorioDeMovimentacaoDeGraosReader class, which has no fields, properties or
 * methods.
 */
using MySql.Data.MySqlClient;
using Constants;
using DataTransfer.DBView;
using DataTransfer.DTO;
using DataTransfer.DTO.QueryHelpers;
using System.Linq.Expressions;
using DataTransfer.Queue;
using Domain.entity;

namespace DataAccess.Reader
{
    public class RelatorioDeMovimentacaoDeGraosReader
    {
    }
}
