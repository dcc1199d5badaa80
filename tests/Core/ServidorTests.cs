/*
 * Runs the program's own HTTP server end to end. It starts a Servidor on a free loopback port in a
 * background thread and logs in. It then posts JSON argument arrays to "Class/Method" paths with
 * the session token in a Session header, checking status codes and bodies for both successes and
 * refusals. Rows the HTTP calls must see are written by comita, which commits its own unit of
 * work, and consulta reads committed values back. The finally block stops the server, deletes
 * every row tagged 'Servidor' and clears the database cache, so later tests start from the same
 * state.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BackEnd;
using DataAccess.Cache;
using DataAccess.Context;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests.Core
{
    /// <summary>The start's own server: login, a reader and a repository called over HTTP, and the refusals.</summary>
    [Collection("Database")]
    public class ServidorTests
    {
        /// <summary>
        /// Shared database fixture; its SessionId is what consulta and comita hand to
        /// WorkingUnit.Init.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public ServidorTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void LoginEChamadasPorHttp()
        {
            // Binding port 0 lets the operating system choose a free loopback port; the listener
            // is stopped right away so Servidor can bind that same port.
            var livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            var servidor = new Servidor(((IPEndPoint)livre.LocalEndpoint).Port);
            livre.Stop();
            // Executa runs on a background thread so the test thread can go on sending requests,
            // and a hung server cannot keep the process alive.
            var thread = new Thread(servidor.Executa) { IsBackground = true };
            thread.Start();
            try
            {
                using (var http = new HttpClient())
                {
                    (HttpStatusCode, JToken) post(string caminho, string corpo, string sessao = null)
                    {
                        // Every call is a POST of a JSON body to servidor.Endereco plus the path;
                        // the Session header is added only when a token is given, so calls without
                        // it can be checked for refusal.
                        var pedido = new HttpRequestMessage(HttpMethod.Post, servidor.Endereco + caminho) { Content = new StringContent(corpo, Encoding.UTF8, "application/json") };
                        if (sessao != null) pedido.Headers.Add("Session", sessao);
                        var resposta = http.SendAsync(pedido).Result;
                        // DateParseHandling.None keeps date-like strings as plain strings, so the
                        // parameter value read back below compares as the exact text that was
                        // sent. An error body parses to a JSON string holding the message.
                        return (resposta.StatusCode, JsonConvert.DeserializeObject<JToken>(resposta.Content.ReadAsStringAsync().Result, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }));
                    }

                    // A known user with the wrong password must get 401 and this exact message.
                    var (status, erro) = post("login", $"{{\"Banco\":\"{DatabaseFixture.Banco}\",\"Nome\":\"admin\",\"Senha\":\"errada\"}}");
                    Assert.Equal(HttpStatusCode.Unauthorized, status);
                    Assert.Equal("Usuário ou senha inválidos!", (string)erro);

                    (status, erro) = post("login", "{\"Banco\":\"OUTRO\",\"Nome\":\"admin\",\"Senha\":\"admin\"}");
                    // An unknown database name is refused with the same status, even with valid
                    // credentials.
                    Assert.Equal(HttpStatusCode.Unauthorized, status);

                    // The body of a successful login is the session token that every later call
                    // sends.
                    var (ok, sessao) = post("login", $"{{\"Banco\":\"{DatabaseFixture.Banco}\",\"Nome\":\"admin\",\"Senha\":\"admin\"}}");
                    Assert.Equal(HttpStatusCode.OK, ok);

                    // saved at shutdown, the sessions keep no password hash; read back at start, they stay valid
                    SessionController.SaveSessions();
                    // The saved file must contain the token but not the MD5 of the password, which
                    // is the value Senha would carry.
                    var salvas = System.IO.File.ReadAllText(System.AppDomain.CurrentDomain.BaseDirectory + System.IO.Path.DirectorySeparatorChar + "sessions.xml");
                    Assert.Contains((string)sessao, salvas);
                    Assert.DoesNotContain(CryptografyProvider.asMD5("admin"), salvas);
                    // Reloading the file and then calling with the same token shows that a session
                    // read back from disk still authorizes.
                    SessionController.ReadSessions();

                    // The body is the argument list in order; "[]" calls a method with no
                    // parameters.
                    var (s1, usuarios) = post("UsuarioRepository/ListaUsuarios", "[]", (string)sessao);
                    Assert.Equal(HttpStatusCode.OK, s1);
                    Assert.Contains(usuarios, u => (string)u["Nome"] == "admin");

                    // An upper-case name must still find the "admin" user.
                    var (s2, usuario) = post("UsuarioRepository/Consulta", "[\"ADMIN\"]", (string)sessao);
                    Assert.Equal(HttpStatusCode.OK, s2);
                    Assert.Equal("admin", (string)usuario["Nome"]);

                    var (s3, fornecedores) = post("ClienteFornecedorReader/ListaFornecedores", "[]", (string)sessao);
                    Assert.Equal(HttpStatusCode.OK, s3);
                    Assert.Empty(fornecedores);

                    // a numeric string reaches the string overload, a date string stays as sent, the caches are the program's own
                    comita("INSERT INTO Empresa (Nome, Ativa) VALUES ('Servidor', 1)",
                        "INSERT INTO InscricaoEstadual (Numero, Nome, IdEmpresa, Ativa, SerieNF, AmbienteNFe, ModoNFe) SELECT '13.123.456-7', 'Servidor', MAX(Id), 1, '1', '', '' FROM Empresa WHERE Nome = 'Servidor'",
                        "INSERT INTO PARAMETRODESISTEMA (NOME, VALOR) VALUES ('DATA_TESTE_SERVIDOR', '')");
                    // The cache is cleared after the commit so the readers load the new company
                    // and inscription instead of stale cached lists.
                    CacheProvider.RemoveCache(DatabaseFixture.Banco);
                    // The digits-only number must still match the stored number with its
                    // punctuation, showing that the argument reached the string overload and was
                    // not parsed as a number.
                    var (s6, inscricao) = post("InscricaoEstadualReader/ConsultaInscricao", "[\"131234567\"]", (string)sessao);
                    Assert.Equal(HttpStatusCode.OK, s6);
                    Assert.Equal("Servidor", (string)inscricao["Nome"]);
                    var (s7, _) = post("ParametroDeSistemaRepository/AtualizaParametro", "[\"DATA_TESTE_SERVIDOR\", \"2025-12-31T00:00:00\"]", (string)sessao);
                    Assert.Equal(HttpStatusCode.OK, s7);
                    // The cache-free variant reads back the row that was just updated.
                    var (s8, parametro) = post("ParametroDeSistemaRepository/ConsultaParametroSemUsarCache", "[\"DATA_TESTE_SERVIDOR\"]", (string)sessao);
                    Assert.Equal("2025-12-31T00:00:00", (string)parametro["Valor"]);
                    // The single argument is itself an array of cache names; one name yields
                    // exactly one info entry.
                    var (s9, infos) = post("CacheContext/ListaCacheInfos", "[[\"ParametroDeSistemaCache\"]]", (string)sessao);
                    Assert.Equal(HttpStatusCode.OK, s9);
                    Assert.Single(infos);
                    // the generic DAOs' static methods, declared by their base class
                    var (s10, romaneios) = post("RomaneioDAO/GetAll", "[]", (string)sessao);
                    Assert.Equal(HttpStatusCode.OK, s10);
                    Assert.Equal(JTokenType.Array, romaneios.Type);
                    // of the overloads that all match, the one whose type holds the names the object gives, and the fewest beyond them
                    comita("INSERT INTO Arquivo (Nome, IdUsuario, ArquivadoEm) VALUES ('Servidor', 1, '2026-02-11')");
                    var idArquivo = consulta("SELECT MAX(Id) FROM Arquivo WHERE Nome = 'Servidor'");
                    // Only Id, Nome and Comentarios are sent. The check that follows requires
                    // ArquivadoEm to keep its seeded value, so the chosen overload must update
                    // only the fields the object names.
                    var (s11, _) = post("ArquivoRepository/Salva", $"[{{\"Id\":{idArquivo},\"Nome\":\"Servidor\",\"Comentarios\":\"Propriedades\"}}]", (string)sessao);
                    Assert.Equal(HttpStatusCode.OK, s11);
                    Assert.Equal(1, consulta($"SELECT COUNT(*) FROM Arquivo WHERE Id = {idArquivo} AND Comentarios = 'Propriedades' AND ArquivadoEm = '2026-02-11'"));
                    // This object carries NomeUsuario and IdPasta, so a different overload is
                    // chosen; an unknown folder id gives 500 with the message as the body.
                    var (s12, pasta) = post("ArquivoRepository/Salva", "[{\"Nome\":\"Servidor\",\"NomeUsuario\":\"admin\",\"IdPasta\":999999,\"ArquivadoEm\":\"2026-02-11T00:00:00\"}]", (string)sessao);
                    Assert.Equal((HttpStatusCode.InternalServerError, "Pasta não encontrada!"), (s12, (string)pasta));

                    var (s4, falha) = post("UsuarioRepository/ExcluiUsuario", "[999999]", (string)sessao);
                    Assert.Equal(HttpStatusCode.InternalServerError, s4);
                    Assert.Equal("Usuário não encontrado!", (string)falha);

                    var (s5, negado) = post("UsuarioRepository/ListaUsuarios", "[]");
                    Assert.Equal(HttpStatusCode.Unauthorized, s5);
                    Assert.Equal("Acesso negado. Token inválido!", (string)negado);
                }
            }
            finally
            {
                // The server is stopped before cleanup. InscricaoEstadual rows are deleted before
                // their Empresa because they point to it.
                servidor.Para();
                comita("DELETE FROM InscricaoEstadual WHERE Nome = 'Servidor'", "DELETE FROM Empresa WHERE Nome = 'Servidor'", "DELETE FROM PARAMETRODESISTEMA WHERE NOME = 'DATA_TESTE_SERVIDOR'",
                    "DELETE FROM Arquivo WHERE Nome = 'Servidor'");
                CacheProvider.RemoveCache(DatabaseFixture.Banco);
            }
        }

        /// <summary>The number the query answers, from what is committed.</summary>
        private int consulta(string sql)
        {
            WorkingUnit.Init(fixture.SessionId);
            try
            {
                // Single throws unless the query returns exactly one row. Nothing is committed
                // here, so the unit only reads.
                return WorkingUnit.GetDb().ExecuteQuery<int>(sql).Single();
            }
            finally
            {
                WorkingUnit.FinalizeWork();
            }
        }

        /// <summary>Runs the commands in a committed unit of work, as the calls over HTTP see only what is committed.</summary>
        private void comita(params string[] comandos)
        {
            WorkingUnit.Init(fixture.SessionId);
            try
            {
                // All commands run in order in one unit. CommitTransaction is reached only when
                // every command succeeds; otherwise FinalizeWork runs without a commit.
                foreach (var comando in comandos) WorkingUnit.GetDb().ExecuteCommand(comando);
                WorkingUnit.CommitTransaction();
            }
            finally
            {
                WorkingUnit.FinalizeWork();
            }
        }
    }
}
