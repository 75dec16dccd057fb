// Stands in for the WebView2 runtime where it is missing: the control that the program places in its
// window. It shows a page as plain controls: each line of its text as a label, each link as a flat
// button, and each button whose onclick is chrome.webview.postMessage('...') as a button that sends
// that message. See CoreWebView2.cs.
using System;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control
    {
        const RegexOptions Opcoes = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        public CoreWebView2 CoreWebView2 { get; private set; }

        public Color DefaultBackgroundColor
        {
            get { return BackColor; }
            set
            {
                BackColor = value;
                ForeColor = value.GetBrightness() < 0.5 ? Color.WhiteSmoke : Color.Black;
            }
        }

        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment)
        {
            if (CoreWebView2 == null) CoreWebView2 = new CoreWebView2(this);
            return Task.FromResult(0);
        }

        internal void Mostrar(string html, Uri origem)
        {
            var pagina = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Padding = new Padding(16) };
            html = Regex.Replace(html, "<(style|script|title)\\b.*?</\\1>", "", Opcoes);
            int desde = 0;
            foreach (Match parte in Regex.Matches(html, "<(a|button)\\b([^>]*)>(.*?)</\\1>", Opcoes))
            {
                Texto(pagina, html.Substring(desde, parte.Index - desde));
                desde = parte.Index + parte.Length;
                var rotulo = Limpar(parte.Groups[3].Value);
                var atributos = parte.Groups[2].Value;
                bool link = parte.Groups[1].Value.ToLowerInvariant() == "a";
                var href = Atributo(atributos, "href");
                var mensagem = Regex.Match(Atributo(atributos, "onclick") ?? "", "chrome\\.webview\\.postMessage\\('([^']*)'\\)");
                if (link && href != null)
                {
                    Uri destino;
                    var alvo = origem != null && Uri.TryCreate(origem, href, out destino) ? destino.AbsoluteUri : href;
                    bool novaJanela = Atributo(atributos, "target") == "_blank";
                    Botao(pagina, rotulo, true, () => CoreWebView2.AbrirLink(alvo, novaJanela));
                }
                else if (!link && mensagem.Success)
                    Botao(pagina, rotulo, false, () => CoreWebView2.Mensagem(mensagem.Groups[1].Value));
                else
                    Texto(pagina, rotulo);
            }
            Texto(pagina, html.Substring(desde));

            // A page being replaced that held the focus hands it to the control, as the browser keeps it.
            bool foco = ContainsFocus;
            while (Controls.Count > 0) Controls[0].Dispose();
            Controls.Add(pagina);
            if (foco) Focus();
        }

        void Texto(Control pagina, string html)
        {
            // Block ends and line breaks start a new label; Limpar drops the other tags.
            foreach (var linha in Regex.Split(html, "</(?:p|h[1-6]|div|li|main|tr)>|<br\\b[^>]*>", Opcoes))
            {
                var texto = Limpar(linha);
                if (texto.Length > 0) pagina.Controls.Add(new Label { Text = texto, AutoSize = true, MaximumSize = new Size(Math.Max(Width - 48, 200), 0) });
            }
        }

        void Botao(Control pagina, string rotulo, bool link, Action clique)
        {
            var botao = new Button { Text = rotulo, AutoSize = true, BackColor = SystemColors.Control, ForeColor = SystemColors.ControlText };
            if (link)
            {
                botao.FlatStyle = FlatStyle.Flat;
                botao.FlatAppearance.BorderSize = 0;
                botao.BackColor = BackColor;
                botao.ForeColor = Color.DeepSkyBlue;
            }
            botao.Click += (s, e) => clique();
            pagina.Controls.Add(botao);
        }

        static string Atributo(string atributos, string nome)
        {
            var valor = Regex.Match(atributos, "\\b" + nome + "\\s*=\\s*(\"([^\"]*)\"|'([^']*)')", Opcoes);
            return valor.Success ? WebUtility.HtmlDecode(valor.Groups[2].Value + valor.Groups[3].Value) : null;
        }

        static string Limpar(string html)
        {
            return Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", " ")), "\\s+", " ").Trim();
        }
    }
}
