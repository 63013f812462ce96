/*
 * Checks that the install-state marker, runtimes, engine and app script exist beside the launcher,
 * then starts the script through the bundled PowerShell with no console window. Each failed check
 * throws with its own message, and the single catch shows that message in a dialog. The exit code
 * is 0 when the process started, 2 when Process.Start returned null, and 1 on any failure.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Sila.Installer {
    internal static class SilaLauncher {
        [STAThread]
        private static int Main() {
            try {
                string baseDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
                string stateFile = Path.Combine(baseDir, ".sila-install-state.txt");
                string powershell = Path.Combine(baseDir, "runtime", "pwsh", "pwsh.exe");
                string appScript = Path.Combine(baseDir, "app", "SILACommandCenter.ps1");
                // GetFullPath resolves the "..", so C:\X\Sila\ yields C:\X\Ollama\ollama.exe, a
                // sibling of the install folder.
                string ollama = Path.GetFullPath(Path.Combine(baseDir, "..", "Ollama", "ollama.exe"));

                // Checks stop at the first missing file, so only one message is ever shown.
                RequireFile(stateFile, "สถานะการติดตั้ง SILA ไม่สมบูรณ์");
                RequireFile(powershell, "ไม่พบ SILA PowerShell runtime");
                RequireFile(appScript, "ไม่พบ SILA application entrypoint");
                RequireFile(ollama, "ไม่พบ Local AI runtime");
                RequireFile(Path.Combine(baseDir, "runtime", "python", "python.exe"), "ไม่พบ SILA Python runtime");

                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = powershell;
                startInfo.Arguments = "-NoLogo -NoProfile -STA -ExecutionPolicy Bypass -File \"" + appScript + "\"";
                startInfo.WorkingDirectory = baseDir;
                // CreateNoWindow only takes effect when UseShellExecute is false.
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;

                Process process = Process.Start(startInfo);
                // Returns without waiting for the script to finish.
                return process == null ? 2 : 0;
            } catch (Exception error) {
                MessageBox.Show("SILA ยังเปิดไม่ได้\r\n\r\n" + error.Message, "SILA", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 1;
            }
        }

        private static void RequireFile(string path, string message) {
            if (!File.Exists(path)) {
                throw new InvalidOperationException(message);
            }
        }
    }
}
