/*
 * Declares OrigemDeContaAPagarReader, a BasicReader subclass that adds no members.
 */
using DataAccess.Context;
using DataAccess.Entity;
using Domain.entity;
using Domain.enums;
using Infra.TypeExtension;
using MySql.Data.MySqlClient;

namespace DataAccess.Reader
{
    public class OrigemDeContaAPagarReader : BasicReader
    {
    }
}
