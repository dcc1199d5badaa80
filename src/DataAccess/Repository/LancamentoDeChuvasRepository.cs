/*
 * Loads and saves rain readings for one farm on one date, carried as a LancamentoDeChuvasDTO.
 * Saving matches DTO items by Id against the readings already stored for that farm and date.
 * Matched items are updated and the rest are inserted, all in one submit. The generated Ids and
 * TimeStamps are then copied back onto the DTO items. Database errors naming _UK01 or _FK01 are
 * turned into readable messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.DAO;
using DataAccess.Entity;
using DataTransfer.DTO;
using DataTransfer.Translator;
using Domain.entity;
using Infra.Type;

namespace DataAccess.Repository
{
	public partial class LancamentoDeChuvasRepository : RepositoryBase
	{
        public LancamentoDeChuvasDTO ConsultaLancamento(Int32 idFazenda, DateTime data)
		{
			Fazenda fazenda = new FazendaDAO( ).Consulta( idFazenda );
			// The farm is checked before any readings are queried, so an unknown id fails early;
			// its Nome also fills the DTO.
			if( fazenda == null ) throw new Exception( "Fazenda não cadastrada!" );
			LancamentoDeChuvasDTO l = new LancamentoDeChuvasDTO( );
			l.Itens = recuperaChuvas( idFazenda, data ).ToList( );
			l.Data = data;
			l.IdFazenda = idFazenda;
			l.NomeDaFazenda = fazenda.Nome;
			return l;
        }

        public void SalvaLancamento(LancamentoDeChuvasDTO lancamento)
        {
            try
            {
                var table = Db.GetTable<ChuvaEntity>( );

                List<Par> paresPersistencia = new List<Par>( );
                // An item whose Id is absent here, such as Id 7 stored under another date, takes
                // the insert branch instead of updating that record.
                var chuvasJaLancadas = recuperaEntities( lancamento.IdFazenda, lancamento.Data ).ToDictionary( c => c.Id );
                foreach( var item in lancamento.Itens )
                {
                    if( item.Id > 0 && chuvasJaLancadas.ContainsKey( item.Id ) )
                    {
                        var entity = chuvasJaLancadas[ item.Id ];
                        adapta( item, entity, lancamento.Data );
                        paresPersistencia.Add( new Par( item, entity ) );
                    }
                    else
                    {
                        var entity = new ChuvaEntity();
                        adapta(item, entity, lancamento.Data);
                        // Id and TimeStamp are cleared after adapta so the insert does not carry
                        // the item's values for them.
                        entity.Id = 0;
                        entity.TimeStamp = null;
                        table.InsertOnSubmit( entity );
                        paresPersistencia.Add( new Par( item, entity ) );
                    }
                }
                // One submit writes every update and insert together; generated values exist only
                // after it.
                Db.SubmitChanges( );
                // Writing the values back lets the caller save the same DTO again as updates.
                foreach( var par in paresPersistencia )
                {
                    var bo = par.Objeto1 as LancamentoDeChuvasDTO.Item;
                    var entity = par.Objeto2 as ChuvaEntity;
                    bo.Id = entity.Id;
                    bo.TimeStamp = entity.TimeStamp;
                }
            }
            catch( Exception ex )
            {
                // The message is upper-cased so the constraint suffix matches regardless of case;
                // any other error is rethrown unchanged.
                if( ex.Message.ToUpper( ).Contains( "_UK01" ) ) throw new Exception( "Leitura já lançada!" );
                if( ex.Message.ToUpper( ).Contains( "_FK01" ) ) throw new Exception( "Pluviômetro não cadastrado!" );
                throw;
            }
		}

        private IQueryable<ChuvaEntity> recuperaEntities(Int32 idFazenda, DateTime data)
        {
            var pluviometros = Db.GetTable<PluviometroEntity>( );
            var vas = Db.GetTable<ChuvaEntity>( );
            // The anonymous types on both sides need matching member names, so the left side names
            // IdPluviometro and Data explicitly.
            var chuvas = from pluviometro in pluviometros join chuva in vas on new { IdPluviometro = pluviometro.Id, Data = data } equals new { chuva.IdPluviometro, chuva.Data } select new { pluviometro, chuva };
            // The farm is reached through the pluviometer, and the query stays lazy until
            // enumerated.
            var _chuvas = from h in chuvas where h.pluviometro.IdFazenda == idFazenda select h.chuva;
            return _chuvas;
        }

        private void adapta(LancamentoDeChuvasDTO.Item bo, ChuvaEntity entity, DateTime data )
        { 
            entity.Data = data;
            entity.Id = bo.Id;
            entity.IdPluviometro = bo.IdPluviometro;
            entity.Valor = bo.Valor;
            Copia( bo.TimeStamp , entity.TimeStamp);
        }
    }
}
