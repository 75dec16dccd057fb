# Stand-in for the camera panel (the Python web app that the program starts as
# "iniciar.py --sem-navegador --sem-janela"). It is not the panel: it serves one small page for
# every GET, so the window and "--ligar-painel" have something to start, open and talk to.
# Python 3 standard library only. Port 8600, or the one named by PAINEL_PORTA.
import html
import os
from http.cookies import SimpleCookie
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

PASTA = os.path.dirname(os.path.abspath(__file__))


class Pagina(BaseHTTPRequestHandler):
    def do_GET(self):
        cookies = SimpleCookie(self.headers.get("Cookie", ""))
        with open(os.path.join(PASTA, "painel.log"), "a", encoding="utf-8") as log:
            log.write("%s\t%s\t%s\n" % (self.path, ",".join(sorted(cookies)), self.headers.get("User-Agent", "")))
        nome = cookies["painel_aparelho_nome"].value if "painel_aparelho_nome" in cookies else ""
        corpo = ("<!DOCTYPE html><html><meta charset='utf-8'><title>Painel substituto</title>"
                 "<p>Caminho: %s</p><p>Aparelho: %s</p><p>Chave do aparelho: %s</p>"
                 "<p><a href='/cameras'>Câmeras</a> <a href='/gravacoes' target='_blank'>Gravações</a> "
                 "<a href='https://example.com/ajuda'>Ajuda</a></p></html>"
                 % (html.escape(self.path), html.escape(nome),
                    "recebida" if "painel_aparelho" in cookies else "não recebida")).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/html; charset=utf-8")
        self.send_header("Content-Length", str(len(corpo)))
        self.end_headers()
        self.wfile.write(corpo)

    def log_message(self, formato, *argumentos):
        pass


if __name__ == "__main__":
    porta = int(os.environ.get("PAINEL_PORTA") or 8600)
    ThreadingHTTPServer(("127.0.0.1", porta), Pagina).serve_forever()
