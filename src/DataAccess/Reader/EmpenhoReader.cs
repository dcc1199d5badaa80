/*
 * Lists a company's empenhos whose validity has not yet ended, oldest start first.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using DataAccess.Certificado;
using DataAccess.Context;
using DataAccess.Entity;
using DataAccess.functions;
using DataAccess.Tabelas;
using DataTransfer.DTO;
using DataTransfer.interfaces;
using DataTransfer.Util;
using Domain;
using Domain.entity;
using Domain.enums;
using KeyValuePair = DataTransfer.Util.KeyValuePair;

namespace DataAccess.Reader {
    public partial class EmpenhoReader : BasicReader {
        public List<EmpenhoDTO> ListaEmpenhosVigentes(int idEmpresa) {
            var queryEmpenhos = QueryEmpenhos
                .Where(empenho => empenho.IdEmpresa == idEmpresa && empenho.DataTerminoVigencia >= DateTime.Today)
                .OrderBy(empenho => empenho.DataInicioVigencia)
                .ThenBy(empenho => empenho.Id);
            return queryEmpenhos.ToList();
        }
    }
}
