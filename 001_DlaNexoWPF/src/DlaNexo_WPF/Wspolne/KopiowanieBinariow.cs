/*
 * Copies every .dll file from a named subfolder of LocalApplicationData\InsERT\Deployments into
 * the running program's base directory. It overwrites files that are already there.
 */
using System;
using System.IO;

namespace DlaNexo_WPF
{
    /// <summary>
    /// Kopiuje biblioteki hosta z folderu jego wdrożenia do folderu programu.
    /// </summary>
    public static class KopiowanieBinariow
    {
        public static string FolderWdrozen
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "InsERT", "Deployments"); }
        }

        public static void Kopiuj(string folder)
        {
            string zrodlo = Path.Combine(FolderWdrozen, folder);
            // A missing source folder throws before anything is copied, and the message includes
            // the full path.
            if (!Directory.Exists(zrodlo))
                throw new DirectoryNotFoundException("Brak folderu binariów: " + zrodlo);

            // Only top-level *.dll files are copied; subfolders are not searched.
            foreach (string plik in Directory.GetFiles(zrodlo, "*.dll"))
                File.Copy(plik, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(plik)), true);
        }
    }
}
