using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A temporary folder for one test: HOME and XDG_DATA_HOME point into it, iniciar.py (the panel
/// stand-in) can be laid in it, and Dispose stops every process whose environment names it.
/// </summary>
public sealed class Pasta : IDisposable
{
    public readonly string Caminho = Path.Combine(Path.GetTempPath(), "painel-teste-" + Guid.NewGuid().ToString("N"));

    public Pasta()
    {
        Directory.CreateDirectory(Caminho);
    }

    public static string Raiz
    {
        get { return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..")); }
    }

    public void PorPainel(string pasta)
    {
        File.Copy(Path.Combine(Raiz, "stubs", "painel", "iniciar.py"), Path.Combine(pasta, "iniciar.py"), true);
    }

    public void Ambiente(Action<string, string> definir, int portaDoPainel)
    {
        definir("HOME", Caminho);
        definir("XDG_DATA_HOME", Path.Combine(Caminho, "dados"));
        definir("PAINEL_PORTA", portaDoPainel.ToString());
    }

    public int[] Processos()
    {
        var marca = "XDG_DATA_HOME=" + Path.Combine(Caminho, "dados") + "\0";
        return Directory.GetDirectories("/proc").Select(p => Path.GetFileName(p)).Where(p => p.All(char.IsDigit) && int.Parse(p) != Process.GetCurrentProcess().Id)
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
            if (condicao()) return true;
        return condicao();
    }
}
