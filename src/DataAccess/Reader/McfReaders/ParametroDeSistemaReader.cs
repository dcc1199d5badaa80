/*
 * Turns system parameters from the repository into DTOs, one at a time or as a list sorted by
 * name. Each public method goes through cria, which maps a null business object to a null DTO. It
 * then copies the fields through adapta.
 */
using System.Linq;
using System.Collections.Generic;
using DataAccess.Context;
using DataAccess.Entity;
using DataTransfer.DTO;
using Domain.Administracao;


namespace DataAccess.Reader
{
    public class ParametroDeSistemaReader : BasicReader
    {
        private readonly Repositorio repositorio = new Repositorio();

        public List<ParametroDeSistemaDTO> ListaParametros()
        {
            var parametros = repositorio.ParametrosDeSistema
                                        .ListaParametros()
                                        .OrderBy(parametro => parametro.Nome)
                                        .Select(parametro => cria(parametro));

            return parametros.ToList();
        }

        /// <summary>
        /// Returns null when no parameter has this id, because cria passes null through.
        /// </summary>
        public ParametroDeSistemaDTO ConsultaParametro(int idParametro)
        {
            return this.cria(repositorio.ParametrosDeSistema.ConsultaParametro(idParametro));
        }

        public ParametroDeSistemaDTO ConsultaParametro(string nome)
        {
            return this.cria(repositorio.ParametrosDeSistema.ConsultaParametro(nome));
        }


        /// <summary>
        /// Copies the six fields one to one, including TimeStamp, which is carried over unchanged.
        /// </summary>
        private void adapta(ParametroDeSistemaBO bo, ParametroDeSistemaDTO dto)
        {
            dto.Descricao = bo.Descricao;
            dto.Id        = bo.Id;
            dto.Nome      = bo.Nome;
            dto.Protegido = bo.Protegido;
            dto.TimeStamp = bo.TimeStamp;
            dto.Valor     = bo.Valor;
        }

        /// <summary>
        /// Null in gives null out, so callers of ConsultaParametro must check for null.
        /// </summary>
        private ParametroDeSistemaDTO cria(ParametroDeSistemaBO parametroBO1)
        {
            if (parametroBO1 == null) return null;

            var parametroDTO = new ParametroDeSistemaDTO();
            this.adapta(parametroBO1, parametroDTO);
            return parametroDTO;
        }
    }
}
