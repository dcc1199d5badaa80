/*
 * Reads currency quotes from ValorDeMoedaEntity, ordered by Data. It offers three lookups for one
 * currency: all quotes in a year or month, the latest quote on or before a date, and the quote for
 * an exact date.
 */
using DataTransfer.DTO;
using System.Collections.Generic;
using DataAccess.Entity;
using System.Linq;
using System;

namespace DataAccess.Reader {
    public class ValorDeMoedaReader : BasicReader {
        /// <summary>
        /// The property is typed as IEnumerable, so the Where calls below bind to Enumerable. They
        /// filter in memory over the rows this query returns.
        /// </summary>
        public IEnumerable<ValorDeMoedaDTO> QueryValores {
            get {
                var query = from v in Db.GetTable<ValorDeMoedaEntity>().OrderBy(v => v.Data)
                            select new ValorDeMoedaDTO {
                                    Id = v.Id,
                                    IdMoeda = v.IdMoeda,
                                    Data = v.Data,
                                    ValorCompra = v.ValorCompra,
                                    ValorVenda = v.ValorVenda
                            };
                return query;
            }
        }

        public List<ValorDeMoedaDTO> ListaValores(int idMoeda, int ano, int mes) {
            // A mes of 0 means the whole year. For example, mes 3 keeps only March of the given
            // ano.
            var query = QueryValores.Where(v => v.IdMoeda == idMoeda && v.Data.Year == ano && (mes == 0 || v.Data.Month == mes));
            return query.ToList();
        }

        public ValorDeMoedaDTO ConsultaValor(int idMoeda, DateTime data) {
            // Returns the most recent quote dated on or before data, or null if there is none.
            var query = QueryValores.Where(v => v.IdMoeda == idMoeda && v.Data <= data).OrderByDescending(v => v.Data);
            return query.FirstOrDefault();
        }

        public ValorDeMoedaDTO ConsultaValorDataExata(int idMoeda, DateTime data) {
            var query = QueryValores.Where(v => v.IdMoeda == idMoeda && v.Data == data).OrderBy(v => v.Data);
            return query.FirstOrDefault();
        }
    }
}
