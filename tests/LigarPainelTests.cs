using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

/// <summary>"--ligar-painel [porta]" run as the exe, two folders below the panel stand-in.</summary>
public class LigarPainelTests
{
    static void LigarPainel(Pasta pasta, int portaDoPainel, string argumento)
    {
        var programa = Path.Combine(pasta.Caminho, "programa", "bin");
        Directory.CreateDirectory(programa);
        pasta.PorPainel(pasta.Caminho);
        foreach (var arquivo in Directory.GetFiles(System.AppDomain.CurrentDomain.BaseDirectory))
            if (arquivo.EndsWith("PainelDeCameras.exe") || Path.GetFileName(arquivo).StartsWith("Microsoft.Web.WebView2"))
                File.Copy(arquivo, Path.Combine(programa, Path.GetFileName(arquivo)));
        var inicio = new ProcessStartInfo("mono", "\"" + Path.Combine(programa, "PainelDeCameras.exe") + "\" --ligar-painel " + argumento) { UseShellExecute = false };
        pasta.Ambiente((nome, valor) => inicio.EnvironmentVariables[nome] = valor, portaDoPainel);
        using (var processo = Process.Start(inicio))
            Assert.True(processo.WaitForExit(30000));
    }

    [Fact]
    public void ComNadaNaPortaLigaOPainel()
    {
        using (var pasta = new Pasta())
        {
            int porta = Pasta.PortaLivre();
            LigarPainel(pasta, porta, porta.ToString());
            Assert.True(Pasta.Esperar(() => Janela.PortaAberta("127.0.0.1", porta)));
        }
    }

    [Fact]
    public void ComAPortaRespondendoNaoLigaNada()
    {
        using (var pasta = new Pasta())
        {
            var ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            int porta = ((IPEndPoint)ouvinte.LocalEndpoint).Port;
            LigarPainel(pasta, Pasta.PortaLivre(), porta.ToString());
            ouvinte.Stop();
            Thread.Sleep(1000);
            Assert.Empty(pasta.Processos());
        }
    }

    [Fact]
    public void PortaQueNaoENumeroFicaEm8600()
    {
        using (var pasta = new Pasta())
        {
            TcpListener ouvinte = null;
            // Whatever already holds 8600 answers there just as well.
            if (!Janela.PortaAberta("127.0.0.1", 8600)) { ouvinte = new TcpListener(IPAddress.Loopback, 8600); ouvinte.Start(); }
            LigarPainel(pasta, Pasta.PortaLivre(), "x");
            if (ouvinte != null) ouvinte.Stop();
            Thread.Sleep(1000);
            Assert.Empty(pasta.Processos());
        }
    }
}
