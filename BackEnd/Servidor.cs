/*
 * Serves the DataAccess classes over HTTP on the loopback address, one request at a time. Executa
 * blocks in a loop until Para stops the listener. For each request, atende reads the body and
 * routes it: /login goes to login, which checks the credentials and returns a session id, and
 * /{Class}/{Method} goes to executa. Executa checks the session, finds the class by name, and
 * calls chama inside a unit of work that is committed on success and rolled back on failure. chama
 * uses combina and nomes to rank the method's overloads against the JSON arguments. Every reply is
 * a JSON value with a status code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using DataAccess.Cache;
using DataAccess.Context;
using DataAccess.Repository;
using DataTransfer.DTO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BackEnd
{
    /// <summary>
    /// Serves the jobs over HTTP on 127.0.0.1: POST /login opens a session; POST /{Class}/{Method} with the header Session and
    /// a JSON array of arguments runs that method of the DataAccess reader, repository, DAO or cache in one unit of work.
    /// </summary>
    public class Servidor
    {
        /// <summary>
        /// Only classes in these namespaces can be reached by name from a request. A class with the
        /// same simple name elsewhere in the assembly is not found.
        /// </summary>
        private static readonly string[] namespacesDosTrabalhos = { "DataAccess.Reader", "DataAccess.Repository", "DataAccess.DAO", "DataAccess.Cache" };
        /// <summary>
        /// Ignoring reference loops lets entities that point back at each other be serialized: the
        /// repeated reference is dropped instead of making serialization throw.
        /// </summary>
        private static readonly JsonSerializerSettings json = new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore };
        private readonly HttpListener listener = new HttpListener();

        public Servidor(int porta)
        {
            Endereco = $"http://127.0.0.1:{porta}/";
            listener.Prefixes.Add(Endereco);
        }

        public string Endereco { get; }

        public void Executa()
        {
            listener.Start();
            while (listener.IsListening)
            {
                HttpListenerContext contexto;
                try
                {
                    // GetContext blocks until a request arrives. When Para stops the listener,
                    // this call throws and the filter ends the loop. Any other exception thrown
                    // while the listener is still running leaves Executa.
                    contexto = listener.GetContext();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    break;
                }
                // Requests are handled on this thread one after another, so a slow method call
                // delays every request behind it.
                atende(contexto);
            }
        }

        public void Para()
        {
            // Stopping makes the blocked GetContext in Executa throw, which ends its loop.
            if (listener.IsListening) listener.Stop();
        }

        private void atende(HttpListenerContext contexto)
        {
            int status;
            object resposta;
            try
            {
                string corpo;
                using (var leitor = new StreamReader(contexto.Request.InputStream, Encoding.UTF8))
                    corpo = leitor.ReadToEnd();
                // "/Pessoa/Lista/" trims to "Pessoa/Lista" and splits into two parts. "/" gives
                // one empty part, which gets a 404.
                var partes = contexto.Request.Url.AbsolutePath.Trim('/').Split('/');
                if (contexto.Request.HttpMethod != "POST")
                    (status, resposta) = (405, "Use POST.");
                else if (partes.Length == 1 && partes[0] == "login")
                    (status, resposta) = login(JsonConvert.DeserializeObject<CredenciaisDeUsuario>(corpo));
                else if (partes.Length == 2)
                    (status, resposta) = executa(contexto.Request.Headers["Session"], partes[0], partes[1], corpo);
                else
                    (status, resposta) = (404, "Caminho desconhecido.");
            }
            catch (Exception e)
            {
                (status, resposta) = (400, e.GetBaseException().Message);
            }
            byte[] bytes;
            try
            {
                // A result that can't be serialized is replaced by its error message with status
                // 500, so the client still gets a JSON body.
                bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(resposta, json));
            }
            catch (Exception e)
            {
                status = 500;
                bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(e.GetBaseException().Message, json));
            }
            try
            {
                contexto.Response.StatusCode = status;
                contexto.Response.ContentType = "application/json; charset=utf-8";
                contexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
                contexto.Response.Close();
            }
            catch (Exception)
            {
                // If the client has gone and the write fails, Abort drops the connection, so the
                // error does not reach the request loop.
                contexto.Response.Abort();
            }
        }

        private (int, object) login(CredenciaisDeUsuario credenciais)
        {
            try
            {
                WorkingUnit.InitWithoutSession(credenciais.Banco);
                // The password is compared as its MD5 hash. A missing user gives 401, and so does
                // any exception, such as a null credentials object.
                var usuario = new UsuarioRepository().ConsultaUsuario(credenciais.Nome, CryptografyProvider.asMD5(credenciais.Senha));
                if (usuario == null)
                    return (401, "Usuário ou senha inválidos!");
                return (200, SessionController.CreateSession(credenciais.Banco, usuario, credenciais).SessionId);
            }
            catch (Exception e)
            {
                return (401, e.GetBaseException().Message);
            }
            finally
            {
                // The unit of work is finalized in every case, including the early 401 return.
                WorkingUnit.FinalizeWork();
            }
        }

        private (int, object) executa(string sessionId, string nomeDaClasse, string nomeDoMetodo, string corpo)
        {
            try
            {
                // Session validation comes before any unit of work is opened, so an invalid
                // session returns 401 without touching the database.
                SessionController.ValidateSession(sessionId);
            }
            catch (Exception e)
            {
                return (401, e.Message);
            }
            // A class qualifies only if it is concrete, not an open generic, in an allowed
            // namespace, and has a public parameterless constructor. The first such class whose
            // name matches wins.
            var tipo = typeof(AppDataContext).Assembly.GetTypes().FirstOrDefault(t => t.Name == nomeDaClasse && !t.IsAbstract
                && !t.IsGenericTypeDefinition && namespacesDosTrabalhos.Contains(t.Namespace) && t.GetConstructor(Type.EmptyTypes) != null);
            if (tipo == null)
                return (404, $"Classe {nomeDaClasse} não encontrada.");
            // DateParseHandling.None keeps date text as string tokens, so a date argument still
            // converts through ToObject. An empty body means no arguments.
            var argumentos = string.IsNullOrWhiteSpace(corpo) ? new JArray() : JArray.Load(new JsonTextReader(new StringReader(corpo)) { DateParseHandling = DateParseHandling.None });
            try
            {
                WorkingUnit.Init(sessionId);
                // CacheContext is not created fresh: the cache for the session's database is used.
                var objeto = tipo == typeof(CacheContext) ? CacheProvider.RecuperaCache(WorkingUnit.DatabaseName) : Activator.CreateInstance(tipo);
                var resultado = chama(objeto, tipo, nomeDoMetodo, argumentos);
                // The call's pending changes are submitted before the commit, so they are written
                // inside the transaction.
                WorkingUnit.GetDb().SubmitChanges();
                WorkingUnit.CommitTransaction();
                return (200, resultado);
            }
            catch (Exception e)
            {
                WorkingUnit.RollbackTransaction();
                // When the called method throws, Invoke wraps the exception in a
                // TargetInvocationException. Unwrapping it returns the method's own message.
                return (500, (e is TargetInvocationException ? e.InnerException : e).GetBaseException().Message);
            }
            finally
            {
                WorkingUnit.FinalizeWork();
            }
        }

        /// <summary>Calls the overload with as many parameters as there are arguments: first one whose parameter types match the
        /// JSON tokens (among those, the one whose types hold the names the JSON objects give, then the one whose types hold the
        /// fewest names beyond them), then one whose types the arguments convert to.</summary>
        private static object chama(object objeto, Type tipo, string nomeDoMetodo, JArray argumentos)
        {
            // Only overloads with exactly as many parameters as arguments are tried. Those whose
            // tokens all match their parameters come first. For ["abc", 5], (string, int) is tried
            // before (int, int).
            foreach (var metodo in tipo.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                         .Where(m => m.Name == nomeDoMetodo && m.GetParameters().Length == argumentos.Count && !m.ContainsGenericParameters)
                         .OrderByDescending(m => m.GetParameters().Select((p, i) => combina(argumentos[i], p.ParameterType)).All(c => c))
                         .ThenBy(m => m.GetParameters().Sum(p => nomes(argumentos[p.Position], p.ParameterType).Ausentes))
                         .ThenBy(m => m.GetParameters().Sum(p => nomes(argumentos[p.Position], p.ParameterType).AMais)))
            {
                object[] valores;
                try
                {
                    valores = metodo.GetParameters().Select((p, i) => argumentos[i].ToObject(p.ParameterType)).ToArray();
                }
                catch (Exception)
                {
                    // If an argument won't convert to its parameter's type, the next overload in
                    // the ranking is tried.
                    continue;
                }
                var resultado = metodo.Invoke(metodo.IsStatic ? null : objeto, valores);
                // A query result is turned into a list here, while the unit of work is still open
                // and before the transaction is committed.
                return resultado is IQueryable consulta ? consulta.Cast<object>().ToList() : resultado;
            }
            throw new MissingMethodException($"Método {tipo.Name}.{nomeDoMetodo} com {argumentos.Count} argumento(s) não encontrado.");
        }

        /// <summary>Whether a JSON token is of the parameter's own kind: a string for a string, a number for a number, ….</summary>
        private static bool combina(JToken argumento, Type tipo)
        {
            // A nullable parameter is judged by its underlying type, so 5 matches int?.
            var proprio = Nullable.GetUnderlyingType(tipo) ?? tipo;
            switch (argumento.Type)
            {
                case JTokenType.String: return proprio == typeof(string);
                // An integer token fits enums, decimal and every numeric primitive (double
                // included), but not bool or char.
                case JTokenType.Integer: return proprio.IsEnum || (proprio.IsPrimitive && proprio != typeof(bool) && proprio != typeof(char)) || proprio == typeof(decimal);
                case JTokenType.Float: return proprio == typeof(decimal) || proprio == typeof(double) || proprio == typeof(float);
                case JTokenType.Boolean: return proprio == typeof(bool);
                // A null token fits reference types and Nullable<T>, never a plain value type.
                case JTokenType.Null: return !tipo.IsValueType || proprio != tipo;
                // Object and array tokens fit any non-primitive type other than string.
                default: return !proprio.IsPrimitive && proprio != typeof(string);
            }
        }

        /// <summary>How many of the names that a JSON object gives (an array: its objects) the parameter's type (an array's or a list's:
        /// its elements') does not hold, and how many names it holds beyond them.</summary>
        private static (int Ausentes, int AMais) nomes(JToken argumento, Type tipo)
        {
            var objetos = (argumento is JArray lista ? lista.ToList() : new List<JToken> { argumento }).OfType<JObject>().ToList();
            // For an array argument, the names are checked against the element type: the array's
            // element, or T of the IEnumerable<T> the type is or implements.
            var elemento = !(argumento is JArray) ? tipo : tipo.IsArray ? tipo.GetElementType()
                : new[] { tipo }.Concat(tipo.GetInterfaces()).FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))?.GetGenericArguments()[0];
            if (!objetos.Any())
                return (0, 0);
            var membros = elemento?.GetProperties().Select(p => p.Name).ToList() ?? new List<string>();
            var dados = objetos.SelectMany(o => o.Properties().Select(p => p.Name)).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            // For {"Id":1,"Extra":2} against a type with Id and Data, the result is (1, 1): Extra
            // is missing from the type and Data is beyond the JSON. Names are compared ignoring
            // case.
            return (dados.Count(n => !membros.Contains(n, StringComparer.OrdinalIgnoreCase)), membros.Count(n => !dados.Contains(n, StringComparer.OrdinalIgnoreCase)));
        }
    }
}
