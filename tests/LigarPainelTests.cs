using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

/// <summary>"--ligar-painel [porta]" run as the exe, two folders below the panel stand-in.</summary>
public class LigarPainelTests
{
    static void LigarPainel(Pasta pasta, string argumento, int portaDoPainel)
    {
        using (var processo = pasta.Rodar("--ligar-painel " + argumento, portaDoPainel))
            Assert.True(processo.WaitForExit(30000));
    }

    [Fact]
    public void ComNadaNaPortaLigaOPainel()
    {
        using (var pasta = new Pasta())
        {
            int porta = Pasta.PortaLivre();
            LigarPainel(pasta, porta.ToString(), porta);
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
            LigarPainel(pasta, ((IPEndPoint)ouvinte.LocalEndpoint).Port.ToString(), Pasta.PortaLivre());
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
            // "x" is not a number, so the program checks port 8600, which the test made sure
            // answers.
            LigarPainel(pasta, "x", Pasta.PortaLivre());
            if (ouvinte != null) ouvinte.Stop();
            Thread.Sleep(1000);
            Assert.Empty(pasta.Processos());
        }
    }
}
