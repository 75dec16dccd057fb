// Janela própria do Painel de Câmeras para Windows (Windows 10 e 11).
//
// Motor de navegação: Microsoft WebView2, que já vem instalado no Windows 11
// e no Windows 10 atualizado.
//
// Trocar de aparelho: o mesmo programa serve para vários aparelhos INDEPENDENTES.
// Defina a variável de ambiente PAINEL_PERFIL=trabalho (por exemplo) e o programa
// guarda tudo (dados do navegador, chave do aparelho, endereço) na pasta "programa-trabalho".
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

/// <summary>
/// Shows the camera panel in a WebView2 inside one Windows Forms window, keeping all its state in a
/// per-profile folder under local application data. On Load, Iniciar gets the address from
/// EscolherEndereco, which sets the shared field painel. It then builds the browser with its data
/// folder in that profile, writes the device cookies and wires the navigation, permission,
/// fullscreen and message handlers. AbrirPainel navigates, but first starts the local panel with
/// LigarPainel and polls PortaAberta when the address is loopback and nothing is listening. Notice
/// pages from MostrarAviso post messages back that retry or call TrocarEndereco, and the window's
/// bounds are saved on closing and restored in the constructor.
/// </summary>
internal class Janela : Form
{
    readonly WebView2 web = new WebView2();
    /// <summary>
    /// Profile folder, created in the constructor before anything reads or writes endereco.txt,
    /// janela.txt or the device key inside it.
    /// </summary>
    readonly string pasta;
    readonly string pedidoInicial;
    /// <summary>
    /// Panel root: scheme, host and port plus a trailing "/", never a path. MesmoPainel, the
    /// cookies and the loopback check all depend on it, so it must be set before Iniciar goes past
    /// EscolherEndereco.
    /// </summary>
    Uri painel;
    /// <summary>
    /// True only while this class has removed the frame and stretched the window over the screen,
    /// not merely while the page shows a fullscreen element.
    /// </summary>
    bool telaCheia;
    /// <summary>
    /// estiloAntes, areaAntes and maximizadaAntes hold the window as it was before fullscreen, so
    /// leaving fullscreen can put back the exact frame, rectangle and maximized state.
    /// </summary>
    int estiloAntes;
    Rectangle areaAntes;
    bool maximizadaAntes;
    /// <summary>
    /// Set while AbrirPainel waits for the local panel to start, so a second call returns at once
    /// instead of launching another process.
    /// </summary>
    bool ligando;

    // Título escuro da própria janela (Windows 11). Em versões antigas é ignorado.
    [DllImport("dwmapi.dll")]
    static extern int DwmSetWindowAttribute(IntPtr janela, int atributo, ref int valor, int tamanho);
    /// <summary>
    /// Runs on every handle creation, so the title bar colours are applied again if Windows Forms
    /// recreates the handle.
    /// </summary>
    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);
        try
        {
            int escuro = 1;
            // The HRESULTs returned are ignored, and the catch swallows any exception, so the
            // window still opens with default colours when an attribute isn't supported.
            DwmSetWindowAttribute(Handle, 20, ref escuro, 4);
            int caixa = 0x1C140D;
            DwmSetWindowAttribute(Handle, 35, ref caixa, 4); // cor da área do título
            DwmSetWindowAttribute(Handle, 34, ref caixa, 4); // borda
            int texto = 0xF7F3EE;
            DwmSetWindowAttribute(Handle, 36, ref texto, 4); // cor da letra
        }
        catch { }
    }

    // Perfil escolhido pela variável PAINEL_PERFIL: cada perfil guarda seus dados numa pasta própria.
    public static string Perfil
    {
        get
        {
            // A value of " trabalho " is trimmed to "-trabalho", giving the folder
            // "programa-trabalho". An unset or blank variable gives "" and the plain "programa"
            // folder.
            string perfil = Environment.GetEnvironmentVariable("PAINEL_PERFIL");
            if (!string.IsNullOrWhiteSpace(perfil)) return "-" + perfil.Trim();
            return "";
        }
    }

    public Janela(string pedido)
    {
        pedidoInicial = pedido;
        pasta = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PainelCameras", "programa" + Perfil);
        Directory.CreateDirectory(pasta);

        Text = "Painel de Câmeras";
        BackColor = Color.FromArgb(13, 20, 28);
        MinimumSize = new Size(480, 360);
        Size = new Size(1280, 800);
        StartPosition = FormStartPosition.CenterScreen;
        // The icon is taken from the executable, and the window keeps the default icon if
        // extraction fails.
        try { Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath); } catch { }
        // Runs after the default size and centring, so a saved rectangle only overrides them when
        // it still touches some screen.
        RestaurarJanela();

        web.Dock = DockStyle.Fill;
        web.DefaultBackgroundColor = BackColor;
        Controls.Add(web);

        // Browser setup is deferred to Load because the address prompt needs the window as owner
        // and the WebView2 control must already sit in the form.
        Load += async (s, e) => await Iniciar();
        // Saved on every close, including the Close calls when Iniciar fails or the prompt is
        // cancelled.
        FormClosing += (s, e) => GuardarJanela();
    }

    // ------------------------------------------------------------ arranque

    async Task Iniciar()
    {
        try
        {
            // Endereço do painel vem da "primeira vez" ou do convite do administrador.
            var inicial = EscolherEndereco(pedidoInicial);
            // A null address means the person cancelled the prompt, so the window closes before
            // any browser is created.
            if (inicial == null) { Close(); return; }

            var pastaDados = Path.Combine(pasta, "dados");
            // The browser data folder sits inside the profile folder, so each profile keeps its
            // own cookies, saved passwords and cache.
            var ambiente = await CoreWebView2Environment.CreateAsync(null, pastaDados);
            // CoreWebView2 is null until this await finishes, so every setting and handler below
            // must come after it.
            await web.EnsureCoreWebView2Async(ambiente);
            var nucleo = web.CoreWebView2;
            nucleo.Settings.AreDefaultContextMenusEnabled = false; // menu de "salvar imagem como..."
            nucleo.Settings.AreDevToolsEnabled = false;
            nucleo.Settings.IsStatusBarEnabled = false;
            nucleo.Settings.IsPasswordAutosaveEnabled = true;
            nucleo.Settings.UserAgent = nucleo.Settings.UserAgent + " PainelCameras/1.0";

            // Etiqueta do aparelho: cookie guardado separado (uma "seção") POR ENDEREÇO do painel,
            // para um mesmo computador servir a vários painéis sem misturar acesso algum.
            DefinirChaveDoAparelho();

            // Links para fora do painel abrem no navegador do computador, não numa janelinha presa.
            nucleo.NavigationStarting += (s, e) =>
            {
                if (!Uri.TryCreate(e.Uri, UriKind.Absolute, out var destino)) return;
                // Only http and https navigations are checked, and any other scheme goes on inside
                // the control.
                if (destino.Scheme != "http" && destino.Scheme != "https") return;
                // A page counts as the panel when host and port match, whatever the scheme or
                // path.
                if (!MesmoPainel(destino))
                {
                    e.Cancel = true;
                    AbrirFora(destino);
                }
            };
            nucleo.NewWindowRequested += (s, e) =>
            {
                // Setting Handled without supplying a new window suppresses the popup. Panel links
                // then load in this same view, and other links go to the system browser.
                e.Handled = true;  // nunca surge janelinha extra fora do nosso controle
                if (!Uri.TryCreate(e.Uri, UriKind.Absolute, out var destino)) return;
                if (MesmoPainel(destino)) nucleo.Navigate(destino.AbsoluteUri);
                else AbrirFora(destino);
            };
            // Every permission request (camera, microphone, location and the like) is refused
            // without prompting.
            nucleo.PermissionRequested += (s, e) => e.State = CoreWebView2PermissionState.Deny;
            nucleo.ContainsFullScreenElementChanged += (s, e) => AlternarTelaCheia(nucleo.ContainsFullScreenElement);
            nucleo.DocumentTitleChanged += (s, e) => { if (!string.IsNullOrEmpty(nucleo.DocumentTitle)) Text = nucleo.DocumentTitle; };
            nucleo.NavigationCompleted += (s, e) =>
            {
                // Canceled navigations are ignored because the NavigationStarting handler cancels
                // outside links, and these shouldn't bring up the connection error page.
                if (!e.IsSuccess && e.WebErrorStatus != CoreWebView2WebErrorStatus.OperationCanceled) MostrarSemConexao();
            };
            nucleo.WebMessageReceived += (s, e) =>
            {
                var acao = e.TryGetWebMessageAsString();
                // These strings come from the buttons built in MostrarAviso. A retry always
                // reloads the panel root, even if the first page was an invite link.
                if (acao == "tentar-de-novo") AbrirPainel(painel.AbsoluteUri);
                else if (acao == "trocar-endereco") TrocarEndereco();
            };

            AbrirPainel(inicial);
        }
        catch (Exception ex)
        {
            MessageBox.Show("Não consegui abrir a janela do painel.\n\n"
                + "Este programa precisa do \"Microsoft Edge WebView2\", que já vem no Windows 11 e no Windows 10 "
                + "atualizado. Se faltar, instale-o pelo site da Microsoft.\n\nDetalhe: " + ex.Message,
                "Painel de Câmeras", MessageBoxButtons.OK, MessageBoxIcon.Error);
            Close();
        }
    }

    // ------------------------------------------------------------ abrir / ligar

    async void AbrirPainel(string pagina)
    {
        var nucleo = web.CoreWebView2;
        // Returns without navigating while a startup is in progress. The loop below navigates to
        // its own pagina once the port opens.
        if (ligando) return;

        // O painel pode estar desligado: liga sozinho (só no próprio aparelho) e espera subir.
        if (painel.IsLoopback && !PortaAberta(painel.Host, painel.Port))
        {
            ligando = true;
            try
            {
                MostrarAviso("Ligando o painel", "Na primeira vez isso pode levar alguns minutos, porque o painel baixa o que precisa.", false);
                // A short pause and a second check give an already starting panel time to open its
                // port before another process is launched.
                await Task.Delay(1500);
                if (!PortaAberta(painel.Host, painel.Port) && !LigarPainel())
                {
                    MostrarAviso("Não consegui ligar o painel", "Abra a pasta do painel e rode o arquivo Iniciar Painel.bat para ver o motivo.", true);
                    return;
                }
                bool aberta = false;
                // Polls every 500 ms up to 600 times, so the wait lasts about 300 s (five minutes)
                // on top of the first 1.5 s before giving up.
                for (int t = 0; t < 600 && !aberta; t++)
                {
                    await Task.Delay(500);
                    aberta = PortaAberta(painel.Host, painel.Port);
                }
                if (!aberta)
                {
                    MostrarAviso("O painel não respondeu", "Veja o arquivo painel.log na pasta de dados do painel, ou rode o Iniciar Painel.bat.", true);
                    return;
                }
            }
            finally { ligando = false; }
        }
        nucleo.Navigate(pagina);
    }

    public static bool PortaAberta(string host, int porta)
    {
        try
        {
            using (var teste = new TcpClient())
            {
                // The connection is attempted asynchronously so it can be abandoned after 400 ms
                // instead of waiting for the system connect timeout. "localhost" is replaced by
                // 127.0.0.1.
                var espera = teste.BeginConnect(host == "localhost" ? "127.0.0.1" : host, porta, null, null);
                // The wait handle also signals when the connection fails, so Connected is checked
                // as well. Any exception, such as a name that doesn't resolve, makes the result
                // false.
                bool aberta = espera.AsyncWaitHandle.WaitOne(400) && teste.Connected;
                if (aberta) teste.EndConnect(espera);
                return aberta;
            }
        }
        catch { return false; }
    }

    // Liga o iniciar.py que está duas pastas acima do programa, em segundo plano, sem janela.
    public static bool LigarPainel()
    {
        // The folder two levels above the one holding the executable. iniciar.py must sit there,
        // or the method returns false without trying anything.
        var pastaPrograma = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "..", ".."));
        if (!File.Exists(Path.Combine(pastaPrograma, "iniciar.py"))) return false;
        // Ordens comuns, nesta ordem: o programa do Windows (py), o python pelo nome, e o
        // caminho mais comum de instalação manual.
        var candidatos = new[] {
            new[] { "py", "-3 iniciar.py --sem-navegador --sem-janela" },
            new[] { "python", "iniciar.py --sem-navegador --sem-janela" },
            new[] { @"C:\Python313\python.exe", "iniciar.py --sem-navegador --sem-janela" },
        };
        // Each candidate is tried in turn. Process.Start throws when the command can't be found,
        // which moves on to the next one.
        foreach (var c in candidatos)
        {
            try
            {
                // UseShellExecute must be false for CreateNoWindow to take effect. The relative
                // "iniciar.py" is resolved against WorkingDirectory.
                Process.Start(new ProcessStartInfo(c[0], c[1])
                {
                    WorkingDirectory = pastaPrograma,
                    UseShellExecute = false,
                    CreateNoWindow = true
                });
                // Success here only means a process was launched. AbrirPainel then polls the port
                // to learn whether the panel really came up.
                return true;
            }
            catch { }
        }
        return false;
    }

    // ------------------------------------------------------------ teclas / menus

    protected override bool ProcessCmdKey(ref Message msg, Keys tecla)
    {
        // Keys handled here return true, so they never reach the page.
        if (tecla == Keys.F5 && web.CoreWebView2 != null) { web.CoreWebView2.Reload(); return true; }
        if (tecla == (Keys.E | Keys.Shift | Keys.Control) && web.CoreWebView2 != null) { TrocarEndereco(); return true; }
        if (tecla == Keys.F11 && web.CoreWebView2 != null)
        {
            // When the page itself holds fullscreen, F11 asks the page to leave it. The
            // ContainsFullScreenElementChanged handler then restores the window.
            if (web.CoreWebView2.ContainsFullScreenElement)
                web.CoreWebView2.ExecuteScriptAsync("document.exitFullscreen()");
            else
                AlternarTelaCheia(!telaCheia);
            return true;
        }
        // Escape is handled only for fullscreen started with F11. While the page has a fullscreen
        // element, the key passes on to the page.
        if (tecla == Keys.Escape && telaCheia && web.CoreWebView2 != null && !web.CoreWebView2.ContainsFullScreenElement)
        {
            AlternarTelaCheia(false);
            return true;
        }
        return base.ProcessCmdKey(ref msg, tecla);
    }

    // ------------------------------------------------------------ endereço do painel

    string ArquivoEndereco { get { return Path.Combine(pasta, "endereco.txt"); } }

    // Onde o painel mora: o convite do administrador, ou o endereço ditado por escrito.
    string EscolherEndereco(string pedido)
    {
        string texto = pedido;
        // Order of sources: the address passed in, then the saved endereco.txt, then painel.txt
        // beside the executable. The first non-blank one wins.
        if (string.IsNullOrWhiteSpace(texto)) texto = LerPrimeiraLinha(ArquivoEndereco);
        if (string.IsNullOrWhiteSpace(texto)) texto = LerPrimeiraLinha(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "painel.txt"));
        while (true)
        {
            Uri destino;
            if (!string.IsNullOrWhiteSpace(texto) && TentarEndereco(texto, out destino))
            {
                // Only the authority is kept. An invite link is cut down to scheme, host and port
                // plus "/", and that root is saved for the next start.
                painel = new Uri(destino.GetLeftPart(UriPartial.Authority) + "/");
                File.WriteAllText(ArquivoEndereco, painel.AbsoluteUri);   // com "/" no fim
                // A link whose path starts with /convite/ is opened in full once. Any other path
                // is dropped and the panel root is opened instead.
                return destino.AbsolutePath.StartsWith("/convite/") ? destino.AbsoluteUri : painel.AbsoluteUri;
            }
            // Invalid or blank input brings the prompt back, prefilled with what was typed, until
            // a usable address is given or the box is closed.
            texto = Perguntar("Cole aqui o endereço do painel ou o link de convite que você recebeu:", texto);
            if (texto == null) return null;   // a pessoa fechou a caixa
        }
    }

    static bool TentarEndereco(string texto, out Uri destino)
    {
        texto = texto.Trim();
        if (!texto.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !texto.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            texto = "http://" + texto;
        return Uri.TryCreate(texto, UriKind.Absolute, out destino) && destino.Host.Length > 0;
    }

    static string LerPrimeiraLinha(string arquivo)
    {
        try
        {
            // The first line that is not blank and doesn't start with "#" is returned trimmed. A
            // missing or unreadable file gives null through the catch.
            foreach (var linha in File.ReadAllLines(arquivo))
                if (linha.Trim().Length > 0 && !linha.TrimStart().StartsWith("#")) return linha.Trim();
        }
        catch { }
        return null;
    }

    void TrocarEndereco()
    {
        var novo = Perguntar("Endereço do painel ou link de convite:", painel != null ? painel.AbsoluteUri : "");
        Uri u;
        // Cancelling or an unusable address leaves painel, the saved file and the current page
        // unchanged.
        if (novo == null || !TentarEndereco(novo, out u)) return;
        painel = new Uri(u.GetLeftPart(UriPartial.Authority) + "/");
        File.WriteAllText(ArquivoEndereco, painel.AbsoluteUri);   // com "/" no fim
        // The cookies are written again because they are bound to painel.Host, which may just have
        // changed.
        DefinirChaveDoAparelho();
        // Relies on the browser already being created, which ProcessCmdKey checks.
        web.CoreWebView2.Navigate(u.AbsolutePath.StartsWith("/convite/") ? u.AbsoluteUri : painel.AbsoluteUri);
    }

    bool MesmoPainel(Uri destino)
    {
        return painel != null && destino.Host.Equals(painel.Host, StringComparison.OrdinalIgnoreCase) && destino.Port == painel.Port;
    }

    static void AbrirFora(Uri destino)
    {
        // Handing the address to the shell opens it with the computer's default browser. Failures
        // are ignored.
        try { Process.Start(new ProcessStartInfo(destino.AbsoluteUri) { UseShellExecute = true }); }
        catch { }
    }

    string Perguntar(string pergunta, string valor)
    {
        using (var caixa = new Form())
        {
            caixa.Text = "Painel de Câmeras";
            caixa.Icon = Icon;
            caixa.FormBorderStyle = FormBorderStyle.FixedDialog;
            caixa.StartPosition = FormStartPosition.CenterScreen;
            caixa.MinimizeBox = false;
            caixa.MaximizeBox = false;
            caixa.ClientSize = new Size(520, 150);
            caixa.Font = new Font("Segoe UI", 10F);
            var rotulo = new Label { Text = pergunta, Left = 16, Top = 16, Width = 488, Height = 44 };
            var campo = new TextBox { Left = 16, Top = 62, Width = 488, Text = valor ?? "" };
            var ok = new Button { Text = "Abrir", Left = 300, Top = 104, Width = 100, Height = 32, DialogResult = DialogResult.OK };
            var cancela = new Button { Text = "Cancelar", Left = 406, Top = 104, Width = 98, Height = 32, DialogResult = DialogResult.Cancel };
            caixa.Controls.AddRange(new Control[] { rotulo, campo, ok, cancela });
            caixa.AcceptButton = ok;
            caixa.CancelButton = cancela;
            // Returns the text as typed, possibly empty, on "Abrir" or Enter. Cancel, Escape or
            // closing the box gives null.
            return caixa.ShowDialog(this) == DialogResult.OK ? campo.Text : null;
        }
    }

    // Cookie da "etiqueta" do aparelho: guardado por ENDEREÇO DO PAINEL. Assim o mesmo
    // computador serve a vários painéis iguais, cada um com acesso separado e seguro.
    void DefinirChaveDoAparelho()
    {
        var arquivo = Path.Combine(pasta, "chave-do-aparelho.txt");
        string chave = LerPrimeiraLinha(arquivo);
        // A missing key, or one shorter than 32 characters, is replaced. 32 random bytes become 64
        // lowercase hex characters, written once and reused on every later start of the profile.
        if (chave == null || chave.Length < 32)
        {
            var bytes = new byte[32];
            using (var gerador = RandomNumberGenerator.Create()) gerador.GetBytes(bytes);
            chave = BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant();
            File.WriteAllText(arquivo, chave);
        }
        var cookies = web.CoreWebView2.CookieManager;
        // The cookies are marked Secure only for an https panel, since a Secure cookie would not
        // be sent over plain http.
        bool https = painel.Scheme == "https";
        // nome do cookie e valor
        var cookiesDoAparelho = new[] {
            new[] { "painel_aparelho", chave },
            new[] { "painel_aparelho_nome", Uri.EscapeDataString(Environment.MachineName) },
        };
        foreach (var par in cookiesDoAparelho)
        {
            // Each cookie is bound to the panel host and path "/", so a different panel address
            // never receives it. The key itself is shared by the whole profile.
            var c = cookies.CreateCookie(par[0], par[1], painel.Host, "/");
            // Expires five years from now, local time, renewed on every start and address change.
            c.Expires = DateTime.Now.AddYears(5);
            c.IsHttpOnly = true;
            c.IsSecure = https;
            c.SameSite = CoreWebView2CookieSameSiteKind.Lax;
            cookies.AddOrUpdateCookie(c);
        }
    }

    // ------------------------------------------------------------ tela cheia / avisos

    void AlternarTelaCheia(bool ligar)
    {
        // Repeated calls with the same state return early. Otherwise a second switch-on would
        // overwrite estiloAntes with the frameless style and lose the original.
        if (ligar == telaCheia) return;
        telaCheia = ligar;
        if (ligar)
        {
            maximizadaAntes = WindowState == FormWindowState.Maximized;
            // A maximized window is set back to normal first, so Bounds records the normal
            // rectangle to return to.
            if (maximizadaAntes) WindowState = FormWindowState.Normal;
            areaAntes = Bounds;
            estiloAntes = GetWindowLong(Handle, -16);
            // Clears three style bits for the frame, keeping the full original style in
            // estiloAntes for the way back.
            SetWindowLong(Handle, -16, estiloAntes & ~(0x00800000 | 0x00400000 | 0x00040000));
            var tela = Screen.FromHandle(Handle).Bounds;
            // Covers the whole screen the window is on, not only its working area, so the taskbar
            // is hidden too.
            SetWindowPos(Handle, IntPtr.Zero, tela.X, tela.Y, tela.Width, tela.Height, 0x0200 | 0x0020 | 0x0004);
        }
        else
        {
            SetWindowLong(Handle, -16, estiloAntes);
            SetWindowPos(Handle, IntPtr.Zero, areaAntes.X, areaAntes.Y, areaAntes.Width, areaAntes.Height, 0x0200 | 0x0020 | 0x0004);
            // Maximizing again comes after the old rectangle is put back, so that rectangle stays
            // as the restore size.
            if (maximizadaAntes) WindowState = FormWindowState.Maximized;
        }
    }

    const string EstiloDeAviso = "<style>body{margin:0;height:100vh;display:grid;place-items:center;background:#0d141c;color:#eef3f7;font:16px/1.5 'Segoe UI Variable Text','Segoe UI',sans-serif}main{max-width:30rem;padding:1.5rem;text-align:center}"
        + "h1{font:650 1.5rem/1.25 'Segoe UI Variable Display','Segoe UI',sans-serif;margin:1.2rem 0 .5rem}p{color:#93a4b5;margin:0 0 1.4rem;overflow-wrap:anywhere}"
        + "button{min-height:44px;padding:0 1.1rem;margin:0 .25rem;border-radius:10px;border:1px solid #2b3b4d;background:#1f2d3b;color:#eef3f7;font:inherit;font-weight:600;cursor:pointer}"
        + "button.principal{background:#ffb703;border-color:#ffb703;color:#1a1300}.luz{width:18px;height:18px;margin:0 auto;border-radius:50%;background:#ff4d4f;box-shadow:0 0 0 7px rgba(255,77,79,.18);animation:pulsar 1.6s ease-in-out infinite}"
        + "@keyframes pulsar{50%{box-shadow:0 0 0 16px rgba(255,77,79,0)}}@media (prefers-reduced-motion:reduce){.luz{animation:none}}</style>";

    void MostrarAviso(string titulo, string texto, bool comBotoes)
    {
        var botoes = comBotoes
            ? "<button class='principal' onclick=\"chrome.webview.postMessage('tentar-de-novo')\">Tentar de novo</button>"
              + "<button onclick=\"chrome.webview.postMessage('trocar-endereco')\">Trocar endereço</button>"
            : "";
        // Title and text are HTML-encoded, so an address shown in the text can't inject markup.
        // Only the fixed buttons are raw HTML.
        web.CoreWebView2.NavigateToString("<!DOCTYPE html><html lang='pt-BR'><meta charset='utf-8'><title>Painel de Câmeras</title>"
            + EstiloDeAviso + "<main><div class='luz'></div><h1>" + WebUtility.HtmlEncode(titulo) + "</h1><p>"
            + WebUtility.HtmlEncode(texto) + "</p>" + botoes + "</main></html>");
    }

    void MostrarSemConexao()
    {
        MostrarAviso("Não consegui conectar ao painel",
            "Endereço: " + painel.AbsoluteUri + " Confira a internet deste computador. Se o endereço mudou, peça o novo a quem cuida do painel.",
            true);
    }

    // ------------------------------------------------------------ lembrar tamanho e posição

    string ArquivoJanela { get { return Path.Combine(pasta, "janela.txt"); } }

    void GuardarJanela()
    {
        try
        {
            // Fullscreen is left first, so the saved rectangle is the normal window and not the
            // screen size.
            if (telaCheia) AlternarTelaCheia(false);
            // When maximized or minimized, RestoreBounds gives the normal rectangle. The file then
            // holds five numbers, such as "100 50 1280 800 1", where the last one marks a
            // maximized window.
            var area = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
            // Write errors are ignored, so a failed save only loses the remembered position.
            File.WriteAllText(ArquivoJanela, string.Format("{0} {1} {2} {3} {4}",
                area.X, area.Y, area.Width, area.Height, WindowState == FormWindowState.Maximized ? 1 : 0));
        }
        catch { }
    }

    void RestaurarJanela()
    {
        try
        {
            var partes = File.ReadAllText(ArquivoJanela).Split(' ');
            // A missing file or a malformed number throws and falls to the catch, keeping the
            // centred default size.
            var area = new Rectangle(int.Parse(partes[0]), int.Parse(partes[1]), int.Parse(partes[2]), int.Parse(partes[3]));
            foreach (var tela in Screen.AllScreens)
            {
                // The saved rectangle is used only if it overlaps some screen's working area, so a
                // window saved on a monitor that has since been unplugged opens centred instead.
                if (tela.WorkingArea.IntersectsWith(area))
                {
                    StartPosition = FormStartPosition.Manual;
                    Bounds = area;
                    if (partes[4] == "1") WindowState = FormWindowState.Maximized;
                    break;
                }
            }
        }
        catch { }
    }

    [DllImport("user32.dll")] static extern int GetWindowLong(IntPtr janela, int indice);
    [DllImport("user32.dll")] static extern int SetWindowLong(IntPtr janela, int indice, int valor);
    [DllImport("user32.dll")] static extern bool SetWindowPos(IntPtr janela, IntPtr depois, int x, int y, int largura, int altura, uint opcoes);
}
