/*
 * Declares a reader for folhas de pagamento that holds its own repository instance and a nested
 * Compromisso record pairing IdFolha, IdFornecedor and an optional DataDeVencimento.
 */
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using DataTransfer.Proxy;
using Domain;
using Domain.DTO;
using Domain.entity;
using Domain.interfaces;
using Domain.Pagamento.Contratos;
using Infra;
using Old_App_Code.Auxiliar;
using System;

namespace DataAccess.Reader
{
    public class FolhasDePagamentoReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorio();

        public class Compromisso
        {
            public int IdFolha { get; set; }
            public int IdFornecedor { get; set; }
            public DateTime? DataDeVencimento { get; set; }
        }
    }
}
