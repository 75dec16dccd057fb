/// <summary>
/// Runs either a one-shot check that starts the panel when nothing answers on the local port, or
/// the panel window itself, limited to one copy per profile by a named mutex.
/// </summary>
internal static class Programa {
    [System.STAThread]
    private static void Main(string[] argumentos) {
        if (argumentos.Length > 0 && argumentos[0] == "--ligar-painel") {
            int porta = 8600;
            if (argumentos.Length > 1) {
                porta = int.TryParse(argumentos[1], out int lida) ? lida : porta;
            }

            if (!Janela.PortaAberta("127.0.0.1", porta)) {
                Janela.LigarPainel();
            }

            return;
        }

        bool primeira;
        // The mutex stays held until Run returns, so a second start with the same Perfil gets
        // primeira false and only shows the message.
        using (new System.Threading.Mutex(true, "PainelDeCameras.Programa" + Janela.Perfil, out primeira)) {
            if (!primeira) {
                System.Windows.Forms.MessageBox.Show(
                    "O Painel de Câmeras já está aberto.",
                    "Painel de Câmeras",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }

            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            // The first argument, or null when there is none, goes to the window.
            System.Windows.Forms.Application.Run(new Janela(argumentos.Length > 0 ? argumentos[0] : null));
        }
    }
}
