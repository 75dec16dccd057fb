/*
 * Drives the real window (Janela) through the Tela helper against local Servidor panels, each test
 * inside a fresh Pasta so the profile files start empty. The `using` blocks open the folder first,
 * then the servers, then the window, and dispose them in reverse, so the window closes before its
 * panel goes away and Pasta.Dispose still finds any started processes to kill. The assertions read
 * what the profile saved (endereco.txt, janela.txt), what each request carried (path, cookies,
 * user agent), and the text that the WebView2 stub puts on screen. Apoio turns off parallel runs,
 * because each Pasta rewrites process-wide environment variables.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>The window's jobs, through Janela and the WebView2 stand-in.</summary>
public class JanelaTests
{
    /// <summary>
    /// The device key is the painel_aparelho cookie of the latest request. This throws if no
    /// request has come in yet or if the cookie is missing.
    /// </summary>
    static string Chave(Servidor painel)
    {
        return painel.Pedidos.Last().Cookies["painel_aparelho"].Value;
    }

    [Fact]
    public void AbreOPainelPeloEnderecoComAChaveDoAparelho()
    {
        using (var pasta = new Pasta())
        using (var painel = new Servidor())
        {
            string chave;
            using (var tela = new Tela(painel.Raiz + "qualquer/pagina"))
            {
                // Servidor titles every page "Painel de teste" by default, so once the page loads
                // the window takes that title.
                Assert.True(Pasta.Esperar(() => tela.Na(() => tela.Janela.Text) == "Painel de teste"));
                // The address held the path /qualquer/pagina, yet only "/" was requested, and the
                // root alone was saved. A plain address opens at the panel's root.
                Assert.Equal(new[] { "/" }, painel.Caminhos());
                Assert.Equal(painel.Raiz, File.ReadAllText(Path.Combine(pasta.Perfil, "endereco.txt")));
                chave = Chave(painel);
                // The key is 64 lowercase hexadecimal characters.
                Assert.Matches("^[0-9a-f]{64}$", chave);
                Assert.NotNull(painel.Pedidos[0].Cookies["painel_aparelho_nome"]);
                Assert.EndsWith(" PainelCameras/1.0", painel.Pedidos[0].UserAgent);
            }
            // The next start of the profile takes the saved address and keeps the key.
            using (var tela = new Tela(null))
            {
                // One request came from each window, so two in all, and the second one carries the
                // same key cookie.
                Assert.True(Pasta.Esperar(() => painel.Caminhos().Length == 2));
                Assert.Equal(chave, Chave(painel));
            }
        }
    }

    [Fact]
    public void PainelTxtAoLadoDoProgramaDaOEndereco()
    {
        using (var pasta = new Pasta())
        using (var painel = new Servidor())
        {
            // Rodar starts the exe from programa/bin, so painel.txt is placed beside it. Its first
            // line starts with # and the address comes on the line after it.
            Directory.CreateDirectory(Path.Combine(pasta.Caminho, "programa", "bin"));
            File.WriteAllText(Path.Combine(pasta.Caminho, "programa", "bin", "painel.txt"), "# endereço do painel\n" + painel.Raiz + "\n");
            // The process is not awaited here. Pasta.Dispose kills it, because its environment
            // names this folder.
            pasta.Rodar("", Pasta.PortaLivre());
            Assert.True(Pasta.Esperar(() => painel.Caminhos().Length == 1));
            Assert.Equal(painel.Raiz, File.ReadAllText(Path.Combine(pasta.Perfil, "endereco.txt")));
        }
    }

    [Fact]
    public void SemEnderecoPerguntaAteCancelar()
    {
        using (var pasta = new Pasta())
        using (var tela = new Tela(null))
        {
            tela.Responder("http://");
            // An unusable entry brings the prompt back, holding what was typed.
            Assert.Equal("http://", tela.Pergunta());
            // A null answer presses Cancelar, which closes the window and leaves no address saved.
            tela.Responder(null);
            Assert.True(Pasta.Esperar(() => tela.Fechada));
            Assert.False(File.Exists(Path.Combine(pasta.Perfil, "endereco.txt")));
        }
    }

    [Fact]
    public void ConviteAbreUmaVezEGuardaARaiz()
    {
        using (var pasta = new Pasta())
        using (var painel = new Servidor())
        {
            Directory.CreateDirectory(pasta.Perfil);
            // A different address is already saved; the invite address given at start takes its
            // place.
            File.WriteAllText(Path.Combine(pasta.Perfil, "endereco.txt"), "http://127.0.0.1:1/");
            using (var tela = new Tela(painel.Raiz + "convite/abc123"))
            {
                Assert.True(tela.Mostra("Caminho: /convite/abc123"));
                // Unlike a plain address, an invite keeps its path and is requested exactly once,
                // while only the root gets saved.
                Assert.Equal(new[] { "/convite/abc123" }, painel.Caminhos());
                Assert.Equal(painel.Raiz, File.ReadAllText(Path.Combine(pasta.Perfil, "endereco.txt")));
            }
        }
    }

    [Fact]
    public void SemPainelNaPortaMostraAvisosETrocaEndereco()
    {
        using (var pasta = new Pasta())
        {
            // A free port is taken and then released, so nothing answers at this address.
            var raiz = "http://127.0.0.1:" + Pasta.PortaLivre() + "/";
            // The test host's folder has no iniciar.py two folders above it.
            using (var tela = new Tela(raiz))
            {
                Assert.True(tela.Mostra("Ligando o painel"));
                Assert.True(tela.Mostra("Não consegui ligar o painel"));
                Assert.Contains("Tentar de novo", tela.Pagina);
                // Trocar endereço opens the prompt filled with the current address.
                tela.Clicar("Trocar endereço");
                Assert.Equal(raiz, tela.Pergunta());
                tela.Responder(null);
            }
        }
    }

    [Fact]
    public void LigaOPainelSubstitutoEAbreAPagina()
    {
        using (var pasta = new Pasta())
        {
            int porta = Pasta.PortaLivre();
            pasta.Rodar("http://127.0.0.1:" + porta + "/", porta);
            var log = Path.Combine(pasta.Caminho, "painel.log");
            Assert.True(Pasta.Esperar(() => File.Exists(log) && File.ReadAllText(log).Length > 0, 30));
            // The first log line holds the path "/", the names of both cookies in that order, and
            // a user agent ending in the program's suffix.
            Assert.Matches("^/\tpainel_aparelho,painel_aparelho_nome\t.* PainelCameras/1.0\n", File.ReadAllText(log));
        }
    }

    [Fact]
    public void LinksDoPainelAbremNaJanelaEOsDeForaNao()
    {
        using (var pasta = new Pasta())
        using (var painel = new Servidor())
        using (var fora = new Servidor("Fora"))
        using (var tela = new Tela(painel.Raiz))
        {
            // Pages served from here on link "Fora" to the second server. Fora is clicked on the
            // third page, so its link points there.
            painel.PortaDeFora = fora.Porta;
            Assert.True(tela.Mostra("Caminho: /"));
            tela.Clicar("Câmeras");
            Assert.True(tela.Mostra("Caminho: /cameras"));
            // Even a target="_blank" panel link loads in this same window.
            tela.Clicar("Gravações");
            Assert.True(tela.Mostra("Caminho: /gravacoes"));
            tela.Clicar("Fora");
            // A request that never comes cannot be waited for, so the test sleeps a fixed time
            // before checking that fora got none.
            Thread.Sleep(1500);
            Assert.Empty(fora.Pedidos);
            Assert.Contains("Caminho: /gravacoes", tela.Pagina);
            // The outside link added no request to the panel either.
            Assert.Equal(new[] { "/", "/cameras", "/gravacoes" }, painel.Caminhos());
        }
    }

    [Fact]
    public void PainelComErroMostraAvisoETentaDeNovo()
    {
        using (var pasta = new Pasta())
        using (var painel = new Servidor { Erros = 1 })
        using (var tela = new Tela(painel.Raiz))
        {
            Assert.True(tela.Mostra("Não consegui conectar ao painel"));
            tela.Clicar("Tentar de novo");
            Assert.True(tela.Mostra("Caminho: /"));
            Assert.Equal(new[] { "/", "/" }, painel.Caminhos());
        }
    }

    [Fact]
    public void TrocarEnderecoERecarregar()
    {
        using (var pasta = new Pasta())
        using (var painel = new Servidor())
        using (var outro = new Servidor("Outro painel"))
        using (var tela = new Tela(painel.Raiz))
        {
            var endereco = Path.Combine(pasta.Perfil, "endereco.txt");
            Assert.True(tela.Mostra("Caminho: /"));
            // The clicked link, which holds the focus, goes with its page.
            tela.Clicar("Câmeras");
            Assert.True(tela.Mostra("Caminho: /cameras"));
            // The clicked button was disposed along with its page, and the focus went to the
            // WebView2 control. That control passes Ctrl+Shift+E up to the window, which opens the
            // address prompt.
            tela.Tecla(Keys.Control | Keys.Shift | Keys.E);
            Assert.Equal(painel.Raiz, tela.Pergunta());
            tela.Responder(null);
            // Cancelling keeps the saved address as it was.
            Assert.Equal(painel.Raiz, File.ReadAllText(endereco));

            tela.Tecla(Keys.Control | Keys.Shift | Keys.E);
            tela.Responder("localhost:" + outro.Porta);
            Assert.True(Pasta.Esperar(() => tela.Na(() => tela.Janela.Text) == "Outro painel"));
            Assert.Equal("http://localhost:" + outro.Porta + "/", File.ReadAllText(endereco));
            // Both panels receive the same device key.
            Assert.Equal(Chave(painel), Chave(outro));

            // F5 reloads the current page on outro. painel stays at its two requests, "/" and
            // "/cameras".
            tela.Tecla(Keys.F5);
            Assert.True(Pasta.Esperar(() => outro.Caminhos().Length == 2));
            Assert.Equal(2, painel.Pedidos.Count);
        }
    }

    [Fact]
    public void PosicaoDaJanelaVoltaPorPerfil()
    {
        using (var pasta = new Pasta())
        using (var painel = new Servidor())
        {
            var area = new System.Drawing.Rectangle(40, 30, 600, 420);
            using (var tela = new Tela(painel.Raiz))
                tela.Na(() => tela.Janela.Bounds = area);
            // The bounds are written by the time the window has closed, as x, y, width and height,
            // followed by a trailing 0.
            Assert.Equal("40 30 600 420 0", File.ReadAllText(Path.Combine(pasta.Perfil, "janela.txt")));
            using (var tela = new Tela(painel.Raiz))
                Assert.Equal(area, tela.Na(() => tela.Janela.Bounds));
            // Another profile name gives a fresh profile with no saved bounds. Pasta's constructor
            // clears this variable for the next test.
            System.Environment.SetEnvironmentVariable("PAINEL_PERFIL", "outro");
            using (var tela = new Tela(painel.Raiz))
                Assert.NotEqual(area, tela.Na(() => tela.Janela.Bounds));
        }
    }
}
