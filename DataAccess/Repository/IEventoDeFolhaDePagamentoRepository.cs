/*
 * Contract with a single member, ListaEventos, which returns EventoDeFolhaDePagamentoBO objects as
 * a List and takes no parameters. Any filtering, ordering or caching is therefore left to each
 * implementer, and callers always receive the whole result at once rather than a composable query.
 */
using DataAccess.Entity;
using DataAccess.Generic;
using DataAccess.MobileEntity;
using DataAccess.SyncService;
using DataAccess.Transaction;
using DataTransfer.Filters;
using Domain.Contabilidade.Report;
using Domain.Contabilidade;
using Domain.Enum;
using Domain.Extensions;
using Domain.Financeiro;
using Domain.Interfaces.Repository;
using Domain.MobileBO;
using Domain.Precification.Report;
using Domain.Precification;
using Domain.Relatorio.ServicoPorNotaFiscal;
using Domain.Servico;
using Domain.VendaCondicionada.DTOs;
using Domain.VendaCondicionada;
using Domain.interfaces;
using Domain;
using Infra.Extensions;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System;
using static Domain.Enum.CondicionanteTipoEnum;
using static Domain.Enum.StatusServicoEnum;

namespace DataAccess.Repository
{
    public interface IEventoDeFolhaDePagamentoRepository
    {
        List<EventoDeFolhaDePagamentoBO> ListaEventos();
    }
}
