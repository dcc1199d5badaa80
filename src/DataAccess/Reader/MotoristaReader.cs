/*
 * Produces driver lists holding one entry per name, with the plates from that name's most recent
 * reference date. One method reads a driver view sorted by name then first plate; the other
 * derives drivers from weighings that have an issued ticket and no cancellation. Both share the
 * same reduction step.
 */
using System.Linq;
using System.Collections.Generic;
using DataAccess.DBView;
using DataTransfer.DTO;
using DataAccess.Entity;
using System;

namespace DataAccess.Reader
{
    public class MotoristaReader : BasicReader
    {

        public List<MotoristaDTO> ListaMotoristas()
        {
            IQueryable<MotoristaDTO> motoristaDTO = Db.GetTable<MotoristaDBView>().OrderBy(motorista => motorista.Nome).ThenBy(motorista => motorista.Placa1)
                .Select(motorista => new MotoristaDTO
                {
                    Nome = motorista.Nome,
                    Placa1 = motorista.Placa1,
                    Placa2 = motorista.Placa2,
                    DataDeReferencia = motorista.DataDeReferencia
                });

            // ToLookup runs the query and groups in memory by exact name; groups keep
            // first-appearance order, so the name sort carries through. Each group keeps the
            // newest entry: rows for one name at reference times 3 and 7 yield the row at 7.
            var motoristas = motoristaDTO
                .ToLookup(m => m.Nome)
                .Select(m => m
                    .OrderByDescending(n => n.DataDeReferencia)
                    .First())
                .ToList();
            return motoristas;
        }

        public List<MotoristaDTO> ListaMotoristasRegistradosEmPesagens()
        {
            // Excludes blank or whitespace-only names, cancelled weighings and weighings without a
            // ticket, which also guarantees the .Value below has a value.
            IQueryable<MotoristaDTO> motoristaDTO = Db.GetTable<PesagemEntity>()
                .Where(pesagem => pesagem.NomeDoMotorista != null && pesagem.NomeDoMotorista.Trim().Length > 0 && pesagem.DataEHoraDoCancelamento == null && pesagem.DataEHoraDaEmissaoDoTicket != null)
                .Select(pesagem => new MotoristaDTO
                {
                    Nome = pesagem.NomeDoMotorista.Trim().ToUpper(),
                    Placa1 = pesagem.PrimeiraPlaca,
                    Placa2 = pesagem.SegundaPlaca,
                    DataDeReferencia = pesagem.DataEHoraDaEmissaoDoTicket.Value
                });

            // No ordering is applied here, so the output follows the order in which names first
            // come back from the database.
            var motoristas = motoristaDTO
                .ToLookup(m => m.Nome)
                .Select(m => m
                    .OrderByDescending(n => n.DataDeReferencia)
                    .First())
                .ToList();
            return motoristas;
        }

    }
}
