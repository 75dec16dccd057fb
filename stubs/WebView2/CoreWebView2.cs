// Stands in for the WebView2 runtime where it is missing: built into the program when the build
// does not run on Windows, in place of the Microsoft.Web.WebView2 package. It runs no script and
// draws no HTML: it fetches a page, keeps the cookies it is given, and shows the page's text, links
// and message buttons as plain controls (WebView2.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Microsoft.Web.WebView2.Core
{
    public enum CoreWebView2CookieSameSiteKind { None, Lax, Strict }

    public enum CoreWebView2PermissionState { Default, Allow, Deny }

    public enum CoreWebView2WebErrorStatus { Unknown, CannotConnect, OperationCanceled }

    public class CoreWebView2Environment
    {
        /// <summary>
        /// The stub ignores browserExecutableFolder and starts no browser process; it only makes
        /// sure the user data folder exists.
        /// </summary>
        public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder, string userDataFolder)
        {
            Directory.CreateDirectory(userDataFolder);
            return Task.FromResult(new CoreWebView2Environment());
        }
    }

    public class CoreWebView2Settings
    {
        public bool AreDefaultContextMenusEnabled { get; set; } = true;
        public bool AreDevToolsEnabled { get; set; } = true;
        public bool IsStatusBarEnabled { get; set; } = true;
        public bool IsPasswordAutosaveEnabled { get; set; }
        /// <summary>
        /// A fixed user agent string, whereas WebView2 reports the browser's own by default.
        /// </summary>
        public string UserAgent { get; set; } = "Mozilla/5.0 (X11; Linux x86_64)";
    }

    public class CoreWebView2Cookie
    {
        public string Name { get; internal set; }
        public string Value { get; set; }
        public string Domain { get; internal set; }
        public string Path { get; internal set; }
        public DateTime Expires { get; set; } = DateTime.MaxValue;
        public bool IsHttpOnly { get; set; }
        public bool IsSecure { get; set; }
        public CoreWebView2CookieSameSiteKind SameSite { get; set; }
    }

    public class CoreWebView2CookieManager
    {
        readonly List<CoreWebView2Cookie> cookies = new List<CoreWebView2Cookie>();

        public CoreWebView2Cookie CreateCookie(string name, string value, string domain, string path)
        {
            return new CoreWebView2Cookie { Name = name, Value = value, Domain = domain, Path = path };
        }

        public void AddOrUpdateCookie(CoreWebView2Cookie cookie)
        {
            cookies.RemoveAll(c => c.Name == cookie.Name && c.Domain == cookie.Domain && c.Path == cookie.Path);
            cookies.Add(cookie);
        }

        /// <summary>The Cookie header for a request to this address: host and path match, Secure only
        /// over https, expired ones left out.</summary>
        internal string Cabecalho(Uri endereco)
        {
            // Here a cookie's Domain must equal the host exactly, so a cookie set for a parent
            // domain is not sent to its subdomains as a browser would.
            return string.Join("; ", cookies
                .Where(c => endereco.Host.Equals(c.Domain, StringComparison.OrdinalIgnoreCase) && endereco.AbsolutePath.StartsWith(c.Path))
                .Where(c => (!c.IsSecure || endereco.Scheme == "https") && c.Expires > DateTime.Now)
                .Select(c => c.Name + "=" + c.Value));
        }
    }

    public class CoreWebView2NavigationStartingEventArgs : EventArgs
    {
        public string Uri { get; internal set; }
        public bool Cancel { get; set; }
    }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
        public bool IsSuccess { get; internal set; }
        public CoreWebView2WebErrorStatus WebErrorStatus { get; internal set; }
    }

    public class CoreWebView2NewWindowRequestedEventArgs : EventArgs
    {
        public string Uri { get; internal set; }
        public bool Handled { get; set; }
    }

    public class CoreWebView2PermissionRequestedEventArgs : EventArgs
    {
        public CoreWebView2PermissionState State { get; set; }
    }

    public class CoreWebView2WebMessageReceivedEventArgs : EventArgs
    {
        internal string mensagem;

        public string TryGetWebMessageAsString()
        {
            return mensagem;
        }
    }

    public class CoreWebView2
    {
        readonly WinForms.WebView2 controle;
        /// <summary>Counts navigations, so only the latest one is shown when its page arrives.</summary>
        int navegacoes;
        string endereco;

        internal CoreWebView2(WinForms.WebView2 controle)
        {
            this.controle = controle;
        }

        public CoreWebView2Settings Settings { get; } = new CoreWebView2Settings();
        public CoreWebView2CookieManager CookieManager { get; } = new CoreWebView2CookieManager();
        public string DocumentTitle { get; private set; } = "";
        /// <summary>
        /// Always false here, because the stub draws no HTML and so no element can go full screen.
        /// </summary>
        public bool ContainsFullScreenElement { get { return false; } }

        public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;
        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;
        public event EventHandler<CoreWebView2NewWindowRequestedEventArgs> NewWindowRequested;
        /// <summary>
        /// The stub never raises PermissionRequested or ContainsFullScreenElementChanged, so
        /// handlers on them never run.
        /// </summary>
        public event EventHandler<CoreWebView2PermissionRequestedEventArgs> PermissionRequested;
        public event EventHandler<CoreWebView2WebMessageReceivedEventArgs> WebMessageReceived;
        public event EventHandler<object> DocumentTitleChanged;
        public event EventHandler<object> ContainsFullScreenElementChanged;

        public void Navigate(string uri)
        {
            var inicio = new CoreWebView2NavigationStartingEventArgs { Uri = uri };
            NavigationStarting?.Invoke(this, inicio);
            int esta = ++navegacoes;
            if (inicio.Cancel)
            {
                Concluir(false, CoreWebView2WebErrorStatus.OperationCanceled);
                return;
            }
            var pedido = (HttpWebRequest)WebRequest.Create(uri);
            pedido.UserAgent = Settings.UserAgent;
            pedido.Headers[HttpRequestHeader.Cookie] = CookieManager.Cabecalho(pedido.RequestUri);
            Task.Run(() =>
            {
                using (var resposta = pedido.GetResponse())
                using (var leitor = new StreamReader(resposta.GetResponseStream()))
                    return leitor.ReadToEnd();
            }).ContinueWith(pagina => controle.BeginInvoke(new Action(() =>
            {
                if (esta != navegacoes) return;
                if (pagina.IsFaulted)
                {
                    // An answer with an error status is Unknown; no answer at all is CannotConnect.
                    var erro = pagina.Exception.GetBaseException() as WebException;
                    Concluir(false, erro != null && erro.Response != null ? CoreWebView2WebErrorStatus.Unknown : CoreWebView2WebErrorStatus.CannotConnect);
                    return;
                }
                endereco = uri;
                Mostrar(pagina.Result, pedido.RequestUri);
                Concluir(true, CoreWebView2WebErrorStatus.Unknown);
            })));
        }

        /// <summary>
        /// Unlike WebView2, which raises NavigationStarting and NavigationCompleted here too, the
        /// stub raises neither. It only counts a navigation, so that a slower Navigate result is
        /// dropped.
        /// </summary>
        public void NavigateToString(string htmlContent)
        {
            navegacoes++;
            Mostrar(htmlContent, null);
        }

        public void Reload()
        {
            if (endereco != null) Navigate(endereco);
        }

        /// <summary>
        /// Runs no script and always answers "null", where WebView2 runs the script and returns its
        /// result as JSON.
        /// </summary>
        public Task<string> ExecuteScriptAsync(string javaScript)
        {
            return Task.FromResult("null");
        }

        void Mostrar(string html, Uri origem)
        {
            controle.Mostrar(html, origem);
            var titulo = Regex.Match(html, "<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            var novo = WebUtility.HtmlDecode(titulo.Groups[1].Value).Trim();
            if (novo == DocumentTitle) return;
            DocumentTitle = novo;
            DocumentTitleChanged?.Invoke(this, null);
        }

        void Concluir(bool sucesso, CoreWebView2WebErrorStatus estado)
        {
            NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs { IsSuccess = sucesso, WebErrorStatus = estado });
        }

        internal void AbrirLink(string uri, bool novaJanela)
        {
            if (!novaJanela)
            {
                Navigate(uri);
                return;
            }
            NewWindowRequested?.Invoke(this, new CoreWebView2NewWindowRequestedEventArgs { Uri = uri });
        }

        internal void Mensagem(string mensagem)
        {
            WebMessageReceived?.Invoke(this, new CoreWebView2WebMessageReceivedEventArgs { mensagem = mensagem });
        }
    }
}
