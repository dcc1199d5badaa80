/*
 * Reads state tax registrations ("inscrições estaduais") as DTOs built by QueryInscricoes. Lookup
 * is by id or by registration number. Only the full listing is limited to the user's allowed
 * companies.
 */
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.interfaces;
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataAccess.Reader
{
    public partial class InscricaoEstadualReader : BasicReader
    {
        private readonly IRepositorio repositorio = new Repositorio();

        public List<InscricaoEstadualDTO> ListaInscricoes()
        {
            var idsDasEmpresasPermitidas = repositorio.Empresas
                .ListaIdsDasEmpresasPermitidas();

            var resultado = QueryInscricoes
                .Where(inscricao => idsDasEmpresasPermitidas.Contains(inscricao.IdEmpresa))
                .OrderBy(inscricao => inscricao.Id);

            return resultado.ToList();
        }

        public InscricaoEstadualDTO ConsultaInscricao(int id)
        {
            return QueryInscricoes
                .FirstOrDefault(i => i.Id == id);
        }

        public InscricaoEstadualDTO ConsultaInscricao(string numero)
        {
            // A null number throws. ToList then loads every registration into memory, so the
            // digits-only comparison runs in .NET. For example, a stored "12.345-6" matches an
            // input of "123456".
            if (numero == null) throw new Exception("Número da inscrição estadual não informado!");

            return QueryInscricoes
                .ToList()
                .FirstOrDefault(i => i.Numero.RemoveNonNumericChars() == numero.RemoveNonNumericChars());
        }
    }
}
