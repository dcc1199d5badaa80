/*
 * Reads and writes system parameters, which are named text values each with a description, a
 * protected flag and a timestamp. Lookups come from a per-database cache that is filled from the
 * whole parameter table on first use; the typed getters and the withholding-tax query all go
 * through it. Writes change the cached objects first and then copy them onto the tracked entities
 * of the data context, so the cache already shows new values before anything is committed. The
 * withholding-tax pair builds a DTO from parameters, ledger accounts and supplier names, and saves
 * it back through the bulk save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.interfaces;
using DataAccess.Cache;
using DataAccess.Reader;
using DataAccess.Entity;
using Domain.Administracao;
using Infra.TypeExtension;
using Domain.ContabilidadeGerencial;
using DataTransfer.DTO;
using Domain;
using System.ComponentModel;

namespace DataAccess.Repository
{
    /// <summary>
    /// Shares the data context Db with its base class, so entity changes made here go out with any
    /// submit on that same context.
    /// </summary>
    public class ParametroDeSistemaRepository : RepositoryBase, IParametroDeSistemaRepository
    {
        /// <summary>
        /// Maps every column of each row into a new business object. The query is deferred: the
        /// table is read only when a caller enumerates it, and it is read again on each
        /// enumeration.
        /// </summary>
        public IQueryable<ParametroDeSistemaBO> QueryParametros
        {
            get
            {
                return from parametro in Db.GetTable<ParametroDeSistemaEntity>()
                       select new ParametroDeSistemaBO
                       {
                           Descricao = parametro.Descricao,
                           Id = parametro.Id,
                           Nome = parametro.Nome,
                           Protegido = parametro.Protegido,
                           TimeStamp = parametro.TimeStamp,
                           Valor = parametro.Valor
                       };
            }
        }

        /// <summary>
        /// Keyed by the connection's database name, so each database has its own cache. The first
        /// access loads every row once and stores it in the context, and later accesses reuse that
        /// copy. Rows changed in the database after the load are not seen here, but in-memory edits
        /// to cached objects are.
        /// </summary>
        private ParametroDeSistemaCache cache
        {
            get
            {
                CacheContext cacheContext = CacheProvider.RecuperaCache(Db.Connection.Database);
                // The ??= style assignment builds the cache only when the context has none yet.
                return cacheContext.ParametrosDeSistema ?? (cacheContext.ParametrosDeSistema = new ParametroDeSistemaCache(QueryParametros.ToList()));
            }
        }

        public bool IsIrpfAtivado
        {
            get
            {
                return this.ValorDeParametroAsBool("IRPF_ATIVADO");
            }
        }

        public DateTime DataDeEncerramentoIrpf
        {
            get
            {
                // A missing or empty date becomes DateTime.MinValue, so callers always get a
                // non-null date and can compare it without a null check.
                return this.ValorDeParametroAsNullableDateTime("DATA_FECHAMENTO_IRPF") ?? DateTime.MinValue;
            }
        }

        #region Métodos públicos

        public List<ParametroDeSistemaBO> ListaParametros()
        {
            // Builds a new sorted list on every call, but its elements are the cached instances,
            // so editing them changes the cache too.
            var parametros = cache.Parametros.OrderBy(parametro => parametro.Nome);

            return parametros.ToList();
        }

        public ParametroDeSistemaBO ConsultaParametro(int idParametro)
        {
            // Returns null for an unknown id instead of throwing; callers such as the typed
            // getters depend on that.
            return cache.ParametrosPorId.ContainsKey(idParametro) ? cache.ParametrosPorId[idParametro] : null;
        }

        public ParametroDeSistemaBO ConsultaParametro(string nome)
        {
            return cache.ParametrosPorNome.ContainsKey(nome) ? cache.ParametrosPorNome[nome] : null;
        }

        public ParametroDeSistemaBO ConsultaParametroSemUsarCache(string nome)
        {
            // Skips the cache and queries the table directly, so it sees the current database
            // value. Returns null when no row has that name.
            return QueryParametros.FirstOrDefault(p => p.Nome == nome);
        }

        public ParametrosDasRetencoesDeImpostosDTO ConsultaParametrosDasRetencoesDeImpostos()
        {
            // Ledger accounts keyed by the name of the parameter that points to them. A tax whose
            // key is absent gets a null account passed to the factory.
            Dictionary<string, ContaContabilBO> contasDsParametros = new ContaContabilRepository().ListaContasParametrizadas();

            ParametrosDasRetencoesDeImpostosDTO parametros = new ParametrosDasRetencoesDeImpostosDTO
            {
                ParametroIR = new ParametrosDasRetencoesDeImpostosFactory().CriaParametro("IR", contasDsParametros.TryGetValue("CONTA_CONTABIL_RETENCOES_IR", out ContaContabilBO ir) ? ir : null),
                ParametroPIS = new ParametrosDasRetencoesDeImpostosFactory().CriaParametro("PIS", contasDsParametros.TryGetValue("CONTA_CONTABIL_RETENCOES_PIS", out ContaContabilBO pis) ? pis : null),
                ParametroCOFINS = new ParametrosDasRetencoesDeImpostosFactory().CriaParametro("COFINS", contasDsParametros.TryGetValue("CONTA_CONTABIL_RETENCOES_COFINS", out ContaContabilBO cofins) ? cofins : null),
                ParametroCSLL = new ParametrosDasRetencoesDeImpostosFactory().CriaParametro("CSLL", contasDsParametros.TryGetValue("CONTA_CONTABIL_RETENCOES_CSLL", out ContaContabilBO csll) ? csll : null),
                ParametroISS = new ParametrosDasRetencoesDeImpostosFactory().CriaParametro("ISS", contasDsParametros.TryGetValue("CONTA_CONTABIL_RETENCOES_ISS", out ContaContabilBO iss) ? iss : null),
                ParametroINSS = new ParametrosDasRetencoesDeImpostosFactory().CriaParametro("INSS", contasDsParametros.TryGetValue("CONTA_CONTABIL_RETENCOES_INSS", out ContaContabilBO inss) ? inss : null)
            };

            // Picks the twelve due-day and supplier-id parameters out of the cache in one pass, so
            // each of them is looked up by name only once below.
            IEnumerable<ParametroDeSistemaBO> parametrosGerais = cache.Parametros.Where(p => p.Nome == "DIA_VENCIMENTO_IR_RETIDO" ||
                                                                                             p.Nome == "DIA_VENCIMENTO_PIS_RETIDO" ||
                                                                                             p.Nome == "DIA_VENCIMENTO_COFINS_RETIDA" ||
                                                                                             p.Nome == "DIA_VENCIMENTO_CSLL_RETIDA" ||
                                                                                             p.Nome == "DIA_VENCIMENTO_ISS_RETIDO" ||
                                                                                             p.Nome == "DIA_VENCIMENTO_INSS_RETIDO" ||
                                                                                             p.Nome == "ID_FORNECEDOR_PROVISAO_IR_RETIDO" ||
                                                                                             p.Nome == "ID_FORNECEDOR_PROVISAO_PIS_RETIDO" ||
                                                                                             p.Nome == "ID_FORNECEDOR_PROVISAO_COFINS_RETIDA" ||
                                                                                             p.Nome == "ID_FORNECEDOR_PROVISAO_CSLL_RETIDA" ||
                                                                                             p.Nome == "ID_FORNECEDOR_PROVISAO_ISS_RETIDO" ||
                                                                                             p.Nome == "ID_FORNECEDOR_PROVISAO_INSS_RETIDO");
            // ToDictionary throws if two cached parameters share a name, so parameter names must
            // be unique.
            Dictionary<string, ParametroDeSistemaBO> dicionarioParametrosGarais = parametrosGerais.ToDictionary(p => p.Nome);

            // A due-day parameter that is missing leaves the day at 0.
            parametros.ParametroIR.DiaDeVencimento = dicionarioParametrosGarais.TryGetValue("DIA_VENCIMENTO_IR_RETIDO", out ParametroDeSistemaBO dia_IR) ? dia_IR.ValorAsInt : 0;
            parametros.ParametroPIS.DiaDeVencimento = dicionarioParametrosGarais.TryGetValue("DIA_VENCIMENTO_PIS_RETIDO", out ParametroDeSistemaBO dia_PIS) ? dia_PIS.ValorAsInt : 0;
            parametros.ParametroCOFINS.DiaDeVencimento = dicionarioParametrosGarais.TryGetValue("DIA_VENCIMENTO_COFINS_RETIDA", out ParametroDeSistemaBO dia_COFINS) ? dia_COFINS.ValorAsInt : 0;
            parametros.ParametroCSLL.DiaDeVencimento = dicionarioParametrosGarais.TryGetValue("DIA_VENCIMENTO_CSLL_RETIDA", out ParametroDeSistemaBO dia_CSLL) ? dia_CSLL.ValorAsInt : 0;
            parametros.ParametroISS.DiaDeVencimento = dicionarioParametrosGarais.TryGetValue("DIA_VENCIMENTO_ISS_RETIDO", out ParametroDeSistemaBO dia_ISS) ? dia_ISS.ValorAsInt : 0;
            parametros.ParametroINSS.DiaDeVencimento = dicionarioParametrosGarais.TryGetValue("DIA_VENCIMENTO_INSS_RETIDO", out ParametroDeSistemaBO dia_INSS) ? dia_INSS.ValorAsInt : 0;

            // A supplier parameter that is missing gives supplier id 0. That id then finds no
            // supplier below, and the name stays empty.
            parametros.ParametroIR.IdFornecedor = dicionarioParametrosGarais.TryGetValue("ID_FORNECEDOR_PROVISAO_IR_RETIDO", out ParametroDeSistemaBO fornecedor_IR) ? fornecedor_IR.ValorAsInt : 0;
            parametros.ParametroPIS.IdFornecedor = dicionarioParametrosGarais.TryGetValue("ID_FORNECEDOR_PROVISAO_PIS_RETIDO", out ParametroDeSistemaBO fornecedor_PIS) ? fornecedor_PIS.ValorAsInt : 0;
            parametros.ParametroCOFINS.IdFornecedor = dicionarioParametrosGarais.TryGetValue("ID_FORNECEDOR_PROVISAO_COFINS_RETIDA", out ParametroDeSistemaBO fornecedor_cofins) ? fornecedor_cofins.ValorAsInt : 0;
            parametros.ParametroCSLL.IdFornecedor = dicionarioParametrosGarais.TryGetValue("ID_FORNECEDOR_PROVISAO_CSLL_RETIDA", out ParametroDeSistemaBO fornecedor_csll) ? fornecedor_csll.ValorAsInt : 0;
            parametros.ParametroISS.IdFornecedor = dicionarioParametrosGarais.TryGetValue("ID_FORNECEDOR_PROVISAO_ISS_RETIDO", out ParametroDeSistemaBO fornecedor_iss) ? fornecedor_iss.ValorAsInt : 0;
            parametros.ParametroINSS.IdFornecedor = dicionarioParametrosGarais.TryGetValue("ID_FORNECEDOR_PROVISAO_INSS_RETIDO", out ParametroDeSistemaBO fornecedor_inss) ? fornecedor_inss.ValorAsInt : 0;

            // Loads the full supplier list and keeps, in memory, only the suppliers whose ids
            // appear in the DTO. IdsFornecedores is evaluated again for each supplier tested.
            Dictionary<int, IdNome<int, string>> fornecedores = new ClienteFornecedorReader().ListaFornecedores()
                 .Where(f => parametros.IdsFornecedores().Contains(f.Id))
                 .Select(f => new IdNome<int, string>(f.Id, f.Nome))
                 .ToDictionary(f => f.Id);

            // The single out variable fornec is reused for all six lookups; any id not found gives
            // an empty name rather than null.
            parametros.ParametroIR.NomeDoFornecedor = fornecedores.TryGetValue(parametros.ParametroIR.IdFornecedor, out IdNome<int, string> fornec) ? fornec.Nome : string.Empty;
            parametros.ParametroPIS.NomeDoFornecedor = fornecedores.TryGetValue(parametros.ParametroPIS.IdFornecedor, out fornec) ? fornec.Nome : string.Empty;
            parametros.ParametroCOFINS.NomeDoFornecedor = fornecedores.TryGetValue(parametros.ParametroCOFINS.IdFornecedor, out fornec) ? fornec.Nome : string.Empty;
            parametros.ParametroCSLL.NomeDoFornecedor = fornecedores.TryGetValue(parametros.ParametroCSLL.IdFornecedor, out fornec) ? fornec.Nome : string.Empty;
            parametros.ParametroISS.NomeDoFornecedor = fornecedores.TryGetValue(parametros.ParametroISS.IdFornecedor, out fornec) ? fornec.Nome : string.Empty;
            parametros.ParametroINSS.NomeDoFornecedor = fornecedores.TryGetValue(parametros.ParametroINSS.IdFornecedor, out fornec) ? fornec.Nome : string.Empty;

            return parametros;
        }

        public void SalvaParametro(ParametroDeSistemaBO parametro)
        {
            // Finds the entity by Id, not by name, so the business object must carry the id it was
            // loaded with.
            ParametroDeSistemaEntity entity = Db.GetTable<ParametroDeSistemaEntity>().Cast<ParametroDeSistemaEntity>().Where(p => p.Id == parametro.Id).FirstOrDefault();

            if (entity == null)
                throw new Exception("Parâmetro de sistema " + parametro.Nome + " não encontrado!");

            // Copies the editable fields onto the tracked entity. Nothing is submitted here; the
            // change reaches the database only when the context is submitted.
            this.adapta(parametro, entity);

            // The handler is attached after the copy, so the assignments made by adapta do not
            // reach EntityChanged; only later entity changes do.
            entity.PropertyChanged += new PropertyChangedEventHandler(parametro.EntityChanged);
        }

        public void SalvaParametros(IEnumerable<ParametroDeSistemaBO> parametros)
        {
            // Loads every row into a dictionary keyed by name; duplicate names in the table make
            // ToDictionary throw.
            var parms = Db.GetTable<ParametroDeSistemaEntity>().Select(p => p).ToDictionary(p => p.Nome);

            foreach (ParametroDeSistemaBO parametro in parametros)
            {
                // The dictionary indexer throws KeyNotFoundException for a name that has no row in
                // the table.
                ParametroDeSistemaEntity entity = parms[parametro.Nome];

                if (entity == null)
                    throw new Exception("Parâmetro de sistema não encontrado!");

                this.adapta(parametro, entity);
            }

            // One submit for the whole batch, done only after every entity has been adapted.
            this.Db.SubmitChanges();

            // After the submit, each business object takes the timestamp the entity now holds, so
            // the objects carry the row version the database has after this write.
            foreach (ParametroDeSistemaBO parametro in parametros)
            {
                ParametroDeSistemaEntity entity = parms[parametro.Nome];
                parametro.TimeStamp = entity.TimeStamp;
            }
        }

        /// <summary>
        /// Each ConsultaParametro call returns the cached instance, so assigning Valor changes the
        /// cache immediately. A missing parameter returns null and the assignment throws
        /// NullReferenceException.
        /// </summary>
        public void SalvaParametrosDasRetencoesDeImpostos(ParametrosDasRetencoesDeImpostosDTO parametros)
        {
            // The account is stored by its short account code, written as text.
            ConsultaParametro("CONTA_CONTABIL_RETENCOES_IR").Valor = parametros.ParametroIR.CodigoReduzidoDaConta.ToString();
            ConsultaParametro("CONTA_CONTABIL_RETENCOES_PIS").Valor = parametros.ParametroPIS.CodigoReduzidoDaConta.ToString();
            ConsultaParametro("CONTA_CONTABIL_RETENCOES_COFINS").Valor = parametros.ParametroCOFINS.CodigoReduzidoDaConta.ToString();
            ConsultaParametro("CONTA_CONTABIL_RETENCOES_CSLL").Valor = parametros.ParametroCSLL.CodigoReduzidoDaConta.ToString();
            ConsultaParametro("CONTA_CONTABIL_RETENCOES_ISS").Valor = parametros.ParametroISS.CodigoReduzidoDaConta.ToString();
            ConsultaParametro("CONTA_CONTABIL_RETENCOES_INSS").Valor = parametros.ParametroINSS.CodigoReduzidoDaConta.ToString();

            // Due days are stored as integer text; 0 is written when a day was never set.
            ConsultaParametro("DIA_VENCIMENTO_IR_RETIDO").Valor = parametros.ParametroIR.DiaDeVencimento.ToString();
            ConsultaParametro("DIA_VENCIMENTO_PIS_RETIDO").Valor = parametros.ParametroPIS.DiaDeVencimento.ToString();
            ConsultaParametro("DIA_VENCIMENTO_COFINS_RETIDA").Valor = parametros.ParametroCOFINS.DiaDeVencimento.ToString();
            ConsultaParametro("DIA_VENCIMENTO_CSLL_RETIDA").Valor = parametros.ParametroCSLL.DiaDeVencimento.ToString();
            ConsultaParametro("DIA_VENCIMENTO_ISS_RETIDO").Valor = parametros.ParametroISS.DiaDeVencimento.ToString();
            ConsultaParametro("DIA_VENCIMENTO_INSS_RETIDO").Valor = parametros.ParametroINSS.DiaDeVencimento.ToString();

            // Supplier ids are stored the same way, and 0 means no supplier.
            ConsultaParametro("ID_FORNECEDOR_PROVISAO_IR_RETIDO").Valor = parametros.ParametroIR.IdFornecedor.ToString();
            ConsultaParametro("ID_FORNECEDOR_PROVISAO_PIS_RETIDO").Valor = parametros.ParametroPIS.IdFornecedor.ToString();
            ConsultaParametro("ID_FORNECEDOR_PROVISAO_COFINS_RETIDA").Valor = parametros.ParametroCOFINS.IdFornecedor.ToString();
            ConsultaParametro("ID_FORNECEDOR_PROVISAO_CSLL_RETIDA").Valor = parametros.ParametroCSLL.IdFornecedor.ToString();
            ConsultaParametro("ID_FORNECEDOR_PROVISAO_ISS_RETIDO").Valor = parametros.ParametroISS.IdFornecedor.ToString();
            ConsultaParametro("ID_FORNECEDOR_PROVISAO_INSS_RETIDO").Valor = parametros.ParametroINSS.IdFornecedor.ToString();

            // Fetches the same cached instances that were just edited, so the bulk save receives
            // the new values.
            List<ParametroDeSistemaBO> parametrosGerais = new List<ParametroDeSistemaBO>
            {
                ConsultaParametro("CONTA_CONTABIL_RETENCOES_IR"),
                ConsultaParametro("CONTA_CONTABIL_RETENCOES_PIS"),
                ConsultaParametro("CONTA_CONTABIL_RETENCOES_COFINS"),
                ConsultaParametro("CONTA_CONTABIL_RETENCOES_CSLL"),
                ConsultaParametro("CONTA_CONTABIL_RETENCOES_ISS"),
                ConsultaParametro("CONTA_CONTABIL_RETENCOES_INSS"),

                ConsultaParametro("DIA_VENCIMENTO_IR_RETIDO"),
                ConsultaParametro("DIA_VENCIMENTO_PIS_RETIDO"),
                ConsultaParametro("DIA_VENCIMENTO_COFINS_RETIDA"),
                ConsultaParametro("DIA_VENCIMENTO_CSLL_RETIDA"),
                ConsultaParametro("DIA_VENCIMENTO_ISS_RETIDO"),
                ConsultaParametro("DIA_VENCIMENTO_INSS_RETIDO"),

                ConsultaParametro("ID_FORNECEDOR_PROVISAO_IR_RETIDO"),
                ConsultaParametro("ID_FORNECEDOR_PROVISAO_PIS_RETIDO"),
                ConsultaParametro("ID_FORNECEDOR_PROVISAO_COFINS_RETIDA"),
                ConsultaParametro("ID_FORNECEDOR_PROVISAO_CSLL_RETIDA"),
                ConsultaParametro("ID_FORNECEDOR_PROVISAO_ISS_RETIDO"),
                ConsultaParametro("ID_FORNECEDOR_PROVISAO_INSS_RETIDO"),
            };
            // All eighteen values go out in the single submit inside SalvaParametros, and their
            // timestamps are refreshed afterwards.
            SalvaParametros(parametrosGerais);
        }

        public void AtualizaParametro(string nome, string valor)
        {
            // Checks only the cache, so a row added to the table after the cache was loaded is
            // reported as not found.
            if (!cache.ParametrosPorNome.ContainsKey(nome))
                throw new Exception("Parametro de sistema não encontrado!");

            var parametro = cache.ParametrosPorNome[nome];
            // The cached object is changed before the save, so the cache holds the new value even
            // if SalvaParametro throws.
            parametro.Valor = valor;

            this.SalvaParametro(parametro);
        }

        public void AtualizaParametro(string nome, int valor)
        {
            // Every typed overload turns its value into text and ends in the string overload, so
            // one code path does the storing.
            this.AtualizaParametro(nome, Convert.ToString(valor));
        }

        public void AtualizaParametro(string nome, decimal valor)
        {
            // Convert.ToString uses the current culture, so the decimal separator depends on it:
            // 1.5 becomes "1,5" under a culture that uses a comma.
            this.AtualizaParametro(nome, Convert.ToString(valor));
        }

        public void AtualizaParametro(string nome, DateTime valor)
        {
            // Written as day, month and four-digit year; in a .NET custom format "/" is the
            // culture's date separator, not always a literal slash.
            this.AtualizaParametro(nome, valor.ToString("dd/MM/yyyy"));
        }

        public string ValorDeParametro(string nome)
        {
            // An unknown name falls back to a new blank object instead of throwing, so the result
            // is whatever an empty parameter yields. The typed getters below follow the same
            // pattern.
            var parametro = this.ConsultaParametro(nome) ?? new ParametroDeSistemaBO();
            return parametro.Valor;
        }

        public int ValorDeParametroAsInt(string nome)
        {
            var parametro = this.ConsultaParametro(nome) ?? new ParametroDeSistemaBO();
            // Conversion is left to the business object's ValorAsInt.
            return parametro.ValorAsInt;
        }

        public int? ValorDeParametroAsNulableInt(string nome)
        {
            var parametro = this.ConsultaParametro(nome) ?? new ParametroDeSistemaBO();
            return parametro.ValorAsNulableInt;
        }

        public decimal ValorDeParametroAsDecimal(string nome)
        {
            var parametro = this.ConsultaParametro(nome) ?? new ParametroDeSistemaBO();
            return parametro.ValorAsDecimal;
        }

        public DateTime ValorDeParametroAsDateTime(string nome)
        {
            var parametro = this.ConsultaParametro(nome) ?? new ParametroDeSistemaBO();
            return parametro.ValorAsDateTime;
        }

        public DateTime? ValorDeParametroAsNullableDateTime(string nome)
        {
            var parametro = this.ConsultaParametro(nome) ?? new ParametroDeSistemaBO();
            // DataDeEncerramentoIrpf relies on this nullable result to tell a missing date apart
            // from a real one.
            return parametro.ValorAsNullableDateTime;
        }

        public bool ValorDeParametroAsBool(string nome)
        {
            var parametro = this.ConsultaParametro(nome) ?? new ParametroDeSistemaBO();
            // IsIrpfAtivado is built on this getter.
            return parametro.ValorAsBool;
        }

        public List<int> ValorDeParametroAsIntList(string nome)
        {
            // Unlike the other getters, an unknown name returns null here rather than a blank
            // object.
            var parametro = this.ConsultaParametro(nome);

            if (parametro == null)
                return null;

            // The value is a comma-separated list, and entries that fail IsInt are dropped:
            // "3,x,7" gives 3 and 7.
            var stringValues = parametro.Valor.Split(',');
            var valores = from s in stringValues
                          where s.IsInt()
                          select s.ToInt();

            // The query is deferred, so parsing happens inside ToList; any exception there makes
            // the method return null instead of a partial list.
            try
            {
                return valores.ToList();
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion

        #region Adaptadores

        /// <summary>
        /// Copies the description, the protected flag and the value. Name and Id are not copied, so
        /// a save cannot rename or move a row. Both timestamps are passed to the base-class Copia
        /// helper.
        /// </summary>
        private void adapta(ParametroDeSistemaBO bo, ParametroDeSistemaEntity entity)
        {
            entity.Descricao = bo.Descricao;
            entity.Protegido = bo.Protegido;
            entity.Valor = bo.Valor;
            this.Copia(bo.TimeStamp, entity.TimeStamp);
        }

        #endregion
    }
}
