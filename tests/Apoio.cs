using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A temporary folder for one test: HOME and XDG_DATA_HOME point into it, so every profile lives
/// there, and Dispose stops every process whose environment names it.
/// </summary>
public sealed class Pasta : IDisposable
{
    public readonly string Caminho = Path.Combine(Path.GetTempPath(), "painel-teste-" + Guid.NewGuid().ToString("N"));

    public Pasta()
    {
        Directory.CreateDirectory(Caminho);
        Environment.SetEnvironmentVariable("HOME", Caminho);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Caminho, "dados"));
        Environment.SetEnvironmentVariable("PAINEL_PERFIL", null);
    }

    /// <summary>The default profile's folder.</summary>
    public string Perfil
    {
        get { return Path.Combine(Caminho, "dados", "PainelCameras", "programa"); }
    }

    /// <summary>Starts PainelDeCameras.exe from programa/bin, two folders below a copy of the panel
    /// stand-in, which listens on portaDoPainel when it is started.</summary>
    public Process Rodar(string argumentos, int portaDoPainel)
    {
        var programa = Path.Combine(Caminho, "programa", "bin");
        Directory.CreateDirectory(programa);
        var raiz = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..");
        File.Copy(Path.Combine(raiz, "stubs", "painel", "iniciar.py"), Path.Combine(Caminho, "iniciar.py"), true);
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PainelDeCameras.exe"), Path.Combine(programa, "PainelDeCameras.exe"), true);
        var inicio = new ProcessStartInfo("mono", "\"" + Path.Combine(programa, "PainelDeCameras.exe") + "\" " + argumentos) { UseShellExecute = false };
        inicio.EnvironmentVariables["PAINEL_PORTA"] = portaDoPainel.ToString();
        return Process.Start(inicio);
    }

    public int[] Processos()
    {
        var marca = "XDG_DATA_HOME=" + Path.Combine(Caminho, "dados") + "\0";
        return Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(p => p.All(char.IsDigit) && int.Parse(p) != Process.GetCurrentProcess().Id)
            .Where(p => { try { return (File.ReadAllText("/proc/" + p + "/environ") + "\0").Contains(marca); } catch { return false; } })
            .Select(int.Parse).ToArray();
    }

    public void Dispose()
    {
        foreach (var id in Processos())
            try { Process.GetProcessById(id).Kill(); } catch { }
        try { Directory.Delete(Caminho, true); } catch { }
    }

    public static int PortaLivre()
    {
        var ouvinte = new TcpListener(IPAddress.Loopback, 0);
        ouvinte.Start();
        int porta = ((IPEndPoint)ouvinte.LocalEndpoint).Port;
        ouvinte.Stop();
        return porta;
    }

    public static bool Esperar(Func<bool> condicao, int segundos = 15)
    {
        for (var fim = DateTime.Now.AddSeconds(segundos); DateTime.Now < fim; Thread.Sleep(100))
            try { if (condicao()) return true; } catch (Exception) { }
        return false;
    }
}

/// <summary>
/// A panel the test opens on a free loopback port: it records each request and answers with a
/// page titled Titulo that shows the path and holds a panel link, a target="_blank" panel link and
/// a link to localhost on another port, outside the panel. Erros makes the next answers fail with 500.
/// </summary>
public sealed class Servidor : IDisposable
{
    public readonly int Porta = Pasta.PortaLivre();
    public readonly string Titulo;
    public readonly List<HttpListenerRequest> Pedidos = new List<HttpListenerRequest>();
    public int Erros;
    public int PortaDeFora;
    readonly HttpListener ouvinte = new HttpListener();

    public Servidor(string titulo = "Painel de teste")
    {
        Titulo = titulo;
        ouvinte.Prefixes.Add("http://127.0.0.1:" + Porta + "/");
        ouvinte.Prefixes.Add("http://localhost:" + Porta + "/");
        ouvinte.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    var contexto = ouvinte.GetContext();
                    lock (Pedidos) Pedidos.Add(contexto.Request);
                    contexto.Response.StatusCode = Interlocked.Decrement(ref Erros) >= 0 ? 500 : 200;
                    var corpo = Encoding.UTF8.GetBytes("<html><title>" + Titulo + "</title><p>Caminho: " + contexto.Request.Url.AbsolutePath + "</p>"
                        + "<a href='/cameras'>Câmeras</a><a href='/gravacoes' target='_blank'>Gravações</a><a href='http://localhost:" + PortaDeFora + "/fora'>Fora</a></html>");
                    contexto.Response.OutputStream.Write(corpo, 0, corpo.Length);
                    contexto.Response.Close();
                }
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
    }

    public string Raiz { get { return "http://127.0.0.1:" + Porta + "/"; } }

    public string[] Caminhos()
    {
        lock (Pedidos) return Pedidos.Select(p => p.Url.AbsolutePath).ToArray();
    }

    public void Dispose()
    {
        ouvinte.Close();
    }
}

/// <summary>
/// Janela run as Programa runs it, on a thread with a message loop; the test reads and clicks
/// through the window's controls. Mono's WindowsFormsSynchronizationContext posts every await to
/// the thread that first made one, so all windows share one such thread, as in the program.
/// </summary>
internal sealed class Tela : IDisposable
{
    static Control linha;
    public Janela Janela;
    Form caixa;

    static Control Linha()
    {
        Control marca = null;
        var fio = new Thread(() =>
        {
            var nova = new Control();
            nova.CreateControl();
            marca = nova;
            Application.Run();
        }) { IsBackground = true };
        fio.SetApartmentState(ApartmentState.STA);
        fio.Start();
        Pasta.Esperar(() => marca != null);
        return marca;
    }

    public Tela(string pedido)
    {
        if (linha == null) linha = Linha();
        linha.BeginInvoke(new Action(() =>
        {
            Janela = new Janela(pedido);
            Janela.Show();
        }));
        Assert.True(Pasta.Esperar(() => Janela != null && Janela.IsHandleCreated));
    }

    public bool Fechada { get { return Janela.IsDisposed; } }

    public T Na<T>(Func<T> acao)
    {
        return (T)Janela.Invoke(acao);
    }

    static IEnumerable<Control> Todos(Control pai)
    {
        return pai.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Todos(c)));
    }

    /// <summary>The page's text and the labels of its links and buttons, one a line.</summary>
    public string Pagina
    {
        get { return Na(() => string.Join("\n", Todos(Janela.Controls.OfType<WebView2>().Single()).Select(c => c.Text))); }
    }

    public bool Mostra(string texto)
    {
        return Pasta.Esperar(() => Pagina.Contains(texto));
    }

    /// <summary>Clicks the button as the mouse does, leaving the focus on it.</summary>
    public void Clicar(string rotulo)
    {
        Janela.BeginInvoke(new Action(() =>
        {
            var botao = Todos(Janela).OfType<Button>().First(b => b.Text == rotulo);
            botao.Focus();
            botao.PerformClick();
        }));
    }

    /// <summary>Gives the key to the control that holds the focus, which hands it up to the window
    /// as the keyboard does; with no focused control the key is lost.</summary>
    public void Tecla(Keys tecla)
    {
        var mensagem = new Message();
        Janela.BeginInvoke(new Action(() =>
        {
            var focado = Todos(Janela).FirstOrDefault(c => c.Focused);
            if (focado != null) typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(focado, new object[] { mensagem, tecla });
        }));
    }

    /// <summary>Waits for the address prompt and gives back what it shows.</summary>
    public string Pergunta()
    {
        Assert.True(Pasta.Esperar(() => (caixa = Na(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != Janela && !f.IsDisposed))) != null));
        return Na(() => caixa.Controls.OfType<TextBox>().Single().Text);
    }

    /// <summary>Types into the open prompt and presses "Abrir", or "Cancelar" when resposta is null.</summary>
    public void Responder(string resposta)
    {
        Pergunta();
        var esta = caixa;
        Janela.BeginInvoke(new Action(() =>
        {
            // A window manager gives the window its focus back when the prompt closes; there is none here.
            esta.FormClosed += (s, e) => Janela.BeginInvoke(new Action(() => { if (!Janela.IsDisposed && Janela.ActiveControl != null) Janela.ActiveControl.Focus(); }));
            if (resposta != null) esta.Controls.OfType<TextBox>().Single().Text = resposta;
            esta.Controls.OfType<Button>().First(b => b.Text == (resposta != null ? "Abrir" : "Cancelar")).PerformClick();
        }));
        Assert.True(Pasta.Esperar(() => esta.IsDisposed));
    }

    public void Dispose()
    {
        if (!Fechada) Janela.BeginInvoke(new Action(Janela.Close));
        Assert.True(Pasta.Esperar(() => Fechada, 10));
    }
}
