/*
 * Keeps user sessions in a static dictionary keyed by a GUID string, with all access guarded by
 * one lock. A session expires after 12 hours without a ValidateSession call, and each successful
 * validation resets the idle time. Lookups tell desktop sessions from mobile ones by whether
 * NomeDoUsuarioNoWindows is blank. SaveSessions and ReadSessions write and read sessions.xml in
 * the application base directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Infra;
using Domain;
using Domain.Administracao;
using DataTransfer.DTO;
using Domain.dto;

namespace DataAccess.Context
{
    public class SessionController
    {
        /// <summary>
        /// Used by ValidateSession and removeExpiredSessions. ActiveSessionsCount takes its own
        /// limit instead.
        /// </summary>
        private static readonly TimeSpan timeout = new TimeSpan(12, 0, 0);
        /// <summary>
        /// Not readonly because ReadSessions replaces the whole dictionary.
        /// </summary>
        private static Dictionary<string, Session> sessions = new Dictionary<string, Session>();
        private static readonly object sessionsLock = new object();

        public static Session CreateSession(string nomeDoBancoDeDados, UsuarioBO usuario, CredenciaisDeUsuario credenciais)
        {
            var session = new Session
            {
                SessionId = Guid.NewGuid().ToString(),
                DataEHoraDoUltimoAcesso = DateTime.Now,
                NomeDoBancoDeDados = nomeDoBancoDeDados.Trim().ToUpper(),
                NomeDoComputadorCliente = credenciais.NomeDoComputadorCliente,
                EnderecoIpDoComputadorCliente = credenciais.EnderecoIpDoComputadorCliente,
                NomeDoUsuarioNoWindows = credenciais.NomeDoUsuarioNoWindows,
                Usuario =
                    new UsuarioDTO
                    {
                        Ativo = usuario.Ativo,
                        Email = usuario.Email,
                        Id = usuario.Id,
                        IdPerfil = usuario.IdPerfil,
                        Nome = usuario.Nome,
                        NomeDoPerfil = usuario.Perfil.Nome,
                        Senha = usuario.Senha,
                        TimeStamp = usuario.TimeStamp
                    }
            };

            lock (sessionsLock)
                sessions.Add(session.SessionId, session);
            return session;
        }

        public static void RemoveSession(Session session)
        {
            lock (sessionsLock)
                sessions.Remove(session.SessionId);
        }

        public static void ValidateSession(string sessionId)
        {
            // Checked before the dictionary is used, because a null key would throw
            // ArgumentNullException there.
            if (sessionId == null)
                throw new Exception("Acesso negado. Token inválido!");
            lock (sessionsLock)
            {
                if (!sessions.ContainsKey(sessionId))
                    throw new Exception("Acesso negado. Usuário não autenticado!");
                var session = sessions[sessionId];
                var duracao = DateTime.Now.Subtract(session.DataEHoraDoUltimoAcesso);
                if (duracao > timeout)
                {
                    // The session is removed at the same time it is reported as expired, so a
                    // second call gets "não autenticado" instead.
                    sessions.Remove(sessionId);
                    throw new Exception("Acesso negado. A sessão expirou!");
                }
                // Sliding expiration: each successful validation restarts the 12-hour window.
                session.DataEHoraDoUltimoAcesso = DateTime.Now;
            }
        }

        public static Session GetSession(string sessionId)
        {
            lock (sessionsLock)
                return sessions.ContainsKey(sessionId) ? sessions[sessionId] : null;
        }

        public static Session GetSession(string nomeDoBancoDeDados, int idUsuario)
        {
            lock (sessionsLock)
            {
                // removeExpiredSessions takes the same lock again. C# locks are re-entrant on the
                // same thread, so this does not block.
                removeExpiredSessions();
                // Desktop sessions have a Windows user name. When several match, the first one
                // found is returned.
                var p = sessions.Values.Where(s => s.NomeDoBancoDeDados == nomeDoBancoDeDados.Trim().ToUpper() && s.Usuario.Id == idUsuario && !string.IsNullOrWhiteSpace(s.NomeDoUsuarioNoWindows));
                return p.FirstOrDefault();
            }
        }

        public static List<Session> GetMobileSessions(string nomeDoBancoDeDados, int idUsuario)
        {
            lock (sessionsLock)
            {
                removeExpiredSessions();
                // Mobile sessions are those with a blank Windows user name. All matches are
                // returned.
                var p = sessions.Values.Where(s => s.NomeDoBancoDeDados == nomeDoBancoDeDados.Trim().ToUpper() && s.Usuario.Id == idUsuario && string.IsNullOrWhiteSpace(s.NomeDoUsuarioNoWindows));
                return p.ToList();
            }
        }

        public static int SessionsCount()
        {
            lock (sessionsLock)
            {
                removeExpiredSessions();
                return sessions.Count;
            }
        }

        /// <summary>
        /// The parameter hides the static timeout, and expired sessions are counted but not
        /// removed. Only sessions idle for strictly less than the limit count.
        /// </summary>
        public static int ActiveSessionsCount(TimeSpan timeout)
        {
            var count = 0;
            lock (sessionsLock)
            {
                foreach (var session in sessions.Values)
                {
                    var duracao = DateTime.Now.Subtract(session.DataEHoraDoUltimoAcesso);
                    if (duracao < timeout) count++;
                }
            }
            return count;
        }

        public static void RemoveAllSessions()
        {
            lock (sessionsLock)
                sessions.Clear();
        }

        public static void SaveSessions()
        {
            try
            {
                var path = AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar + "sessions.xml";
                var writer = new StreamWriter(path);
                Session[] snapshot;
                lock (sessionsLock)
                    snapshot = sessions.Values.ToArray();
                var serializer = new XmlSerializer(snapshot.GetType());
                serializer.Serialize(writer, snapshot);
                writer.Flush();
                writer.Close();
            }
            catch (Exception ex)
            {
                LoggerWriter.Write("Falha ao salvar sessões: " + ex.Message);
            }
        }

        public static void ReadSessions()
        {
            try
            {
                var path = AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar + "sessions.xml";
                var reader = new StreamReader(path);
                var serializer = new XmlSerializer(typeof(Session[]));
                var collection = (Session[])serializer.Deserialize(reader);
                reader.Close();
                // Only sessions used within the last hour are restored, for example a session last
                // used 90 minutes ago is dropped.
                var limite = DateTime.Now.AddHours(-1);
                var lista = collection.Where(s => s.DataEHoraDoUltimoAcesso >= limite);
                // Duplicate SessionIds make ToDictionary throw. The catch then logs the error and
                // leaves the current dictionary untouched.
                var lidas = lista.ToDictionary(s => s.SessionId);
                lock (sessionsLock)
                    sessions = lidas;
            }
            catch (Exception ex)
            {
                LoggerWriter.Write("Falha ao ler sessões: " + ex.Message);
            }
        }

        /// <summary>
        /// Removal is done in two passes because removing from a Dictionary while iterating its
        /// Values throws InvalidOperationException.
        /// </summary>
        private static void removeExpiredSessions()
        {
            var expired = new List<Session>();
            lock (sessionsLock)
            {
                foreach (var session in sessions.Values)
                {
                    var duracao = DateTime.Now.Subtract(session.DataEHoraDoUltimoAcesso);
                    if (duracao > timeout) expired.Add(session);
                }
                foreach (var exp in expired) sessions.Remove(exp.SessionId);
            }
        }

    }
}
