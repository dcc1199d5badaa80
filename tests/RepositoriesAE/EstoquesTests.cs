using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Repository;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;

namespace Tests.RepositoriesAE
{
    /// <summary>Stock adjustments.</summary>
    [Collection("Database")]
    public class EstoquesTests
    {
        private readonly DatabaseFixture fixture;

        public EstoquesTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }
    }
}
