/*
 * Loads and saves weighing records, using the data context Db inherited from RepositoryBase. Reads
 * project each PesagemEntity row onto a PesagemBO through QueryPesagens and pick one record either
 * by Id or by scale and ticket number. SalvaPesagem treats Id 0 as a new record: it assigns the
 * next ticket number for that scale, fills a fresh entity and queues the insert. Any other Id
 * updates the stored entity in place. On both paths the BO's EntityChanged handler is subscribed
 * to the entity's PropertyChanged events.
 */
using System;
using System.Data.Linq;
using System.Linq;
using DataAccess.Context;
using DataAccess.Entity;
using Domain;
using Domain.Administracao;
using Domain.Comum;
using Domain.Estoques;
using Domain.interfaces;
using MobileDataTransfer.Utils;
using System.Linq.Expressions;
using Constants;

namespace DataAccess.Repository
{
    /***
* Repositorio com rotinas de Pesagem
* 
***/
public class PesagemRepository : RepositoryBase, IPesagemRepository
{

    /// <summary>
    /// O q é devolvido nas consultas do Linq
    /// </summary>
    private IQueryable<PesagemBO> QueryPesagens
    {
        get
        {
            var table = Db.GetTable<PesagemEntity>();

            // No filter is applied here; callers add their own condition with FirstOrDefault on
            // top of this projection.
            var query =
                from
                    pesagem in table
                select
                    new PesagemBO
                    {
                        DataEHoraDaEmissaoDoTicket = pesagem.DataEHoraDaEmissaoDoTicket,
                        DataEHoraDaEntrada = pesagem.DataEHoraDaEntrada,
                        DataEHoraDaSaida = pesagem.DataEHoraDaSaida,
                        DataEHoraDoCancelamento = pesagem.DataEHoraDoCancelamento,
                        Id = pesagem.Id,
                        IdBalanca = pesagem.IdBalanca,
                        IdItemDeEstoque = pesagem.IdItemDeEstoque,
                        IdLavoura = pesagem.IdLavoura,
                        NomeDoMotorista = pesagem.NomeDoMotorista,
                        NumeroDoTicket = pesagem.NumeroDoTicket,
                        Observacoes = pesagem.Observacoes,
                        PesoLiquido = pesagem.PesoLiquido,
                        PesoNaEntrada = pesagem.PesoNaEntrada,
                        PesoNaSaida = pesagem.PesoNaSaida,
                        PrimeiraPlaca = pesagem.PrimeiraPlaca,
                        SegundaPlaca = pesagem.SegundaPlaca,
                        TimeStamp = pesagem.TimeStamp,
                        TipoDeMovimentacao = pesagem.TipoDeMovimentacao
                    };

            return query;
        }
    }

    /// <summary>
    /// Método q retorna uma pesagem a partir do ID
    /// </summary>
    /// <param name="idPesagem"></param>
    /// <returns></returns>
    public PesagemBO ConsultaPesagem(int idPesagem)
    {
        return
            QueryPesagens.FirstOrDefault(p => p.Id == idPesagem);
    }

    /// <summary>
    /// Ticket numbers are counted per scale, so this pair is the lookup key; the first match is
    /// returned, or the default value when none exists.
    /// </summary>
    public PesagemBO ConsultaPesagem(int idBalanca, int numeroDoTicket)
    {
        return
            QueryPesagens.FirstOrDefault(p => p.IdBalanca == idBalanca && p.NumeroDoTicket == numeroDoTicket);
    }

    /// <summary>
    /// Método pra salvar/alterar a pesagem
    /// </summary>
    /// <param name="pesagem"></param>
    public void SalvaPesagem(PesagemBO pesagem)
    {
        // An Id of 0 marks a record that has not been stored yet.
        if (pesagem.Id == 0)
        {
            var entity = new PesagemEntity();

            //Atribui o próximo numero de ticket da fazenda
            pesagem.NumeroDoTicket = obtemProximoNumeroDeTicket(pesagem.IdBalanca);

            // The ticket number is set on the BO before copying, so the caller's object and the
            // queued entity carry the same number.
            adapta(pesagem, entity);

            entity.PropertyChanged += pesagem.EntityChanged;

            Db.GetTable<PesagemEntity>().InsertOnSubmit(entity);
        }
        else
        {
            // Looks up the stored row by Id; the values adapta assigns to this loaded entity are
            // saved when the context submits.
            var entity =
                Db.GetTable<PesagemEntity>().Cast<PesagemEntity>().Where(p => p.Id == pesagem.Id).
                    FirstOrDefault();

            // A nonzero Id with no stored row raises an error instead of falling back to an
            // insert.
            if (entity == null)
                throw new Exception(String.Format("Pesagem {0} não encontrada!", pesagem.Id));

            adapta(pesagem, entity);

            entity.PropertyChanged += pesagem.EntityChanged;
        }
    }

    private int obtemProximoNumeroDeTicket(int idBalanca)
    {
        int ticket;

        try
        {
            // Example: a scale holding tickets 7 and 12 gets 13. For a scale with no rows, Max has
            // nothing to return and throws, so the catch gives its first weighing ticket 1. Any
            // other exception raised here also yields 1.
            ticket = Db.GetTable<PesagemEntity>().Where(p => p.IdBalanca == idBalanca).Max(p => p.NumeroDoTicket) + 1;
        }
        catch
        {
            ticket = 1;
        }

        return ticket;
    }

    /// <summary>
    /// Método para adaptar PesagemBO para PesagemEntity
    /// </summary>
    /// <param name="bo"></param>
    /// <param name="entity"></param>
    private void adapta(PesagemBO bo, PesagemEntity entity)
    {
        // Id is copied as well, which is 0 on the insert path. TimeStamp is not assigned here, so
        // the entity keeps its own value.
        entity.Id = bo.Id;
        entity.IdBalanca = bo.IdBalanca;

        entity.NumeroDoTicket = bo.NumeroDoTicket;
        entity.TipoDeMovimentacao = bo.TipoDeMovimentacao;
        entity.NomeDoMotorista = bo.NomeDoMotorista;
        entity.PrimeiraPlaca = bo.PrimeiraPlaca;
        entity.SegundaPlaca = bo.SegundaPlaca;
        
        entity.DataEHoraDaEntrada = bo.DataEHoraDaEntrada;
        entity.DataEHoraDaSaida = bo.DataEHoraDaSaida;
        entity.PesoNaEntrada = bo.PesoNaEntrada;
        entity.PesoNaSaida = bo.PesoNaSaida;
        entity.PesoLiquido = bo.PesoLiquido;
        entity.DataEHoraDaEmissaoDoTicket = bo.DataEHoraDaEmissaoDoTicket;
        entity.DataEHoraDoCancelamento = bo.DataEHoraDoCancelamento;

        entity.IdItemDeEstoque = bo.IdItemDeEstoque;
        entity.IdLavoura = bo.IdLavoura;
        entity.Observacoes = bo.Observacoes;
    }
}
}
