using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelroTro.Expertis.Testy
{
    /// <summary>
    /// Pomoc testów: pliki baz wskazane w App.config testów i obsługa okien modalnych
    /// </summary>
    static class Pomoc
    {
        /// <summary>
        /// Zapisuje dokumenty obu baz ("Rejestr;Numer;Data;Kontrahent;Netto;Vat")
        /// </summary>
        public static void ZapiszBazy(string[] profiBiznes, string[] xpertis)
        {
            // The file names must match the files that the connection strings in App.config point
            // to.
            File.WriteAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProfiBiznes.txt"), profiBiznes);
            File.WriteAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Xpertis.txt"), xpertis);
        }

        /// <summary>
        /// Wykonuje akcję, a w jej trakcie przekazuje do obsługi raz każde nowo otwarte okno
        /// (WinForms Timer działa też w pętli okna modalnego; obsługa przez BeginInvoke,
        /// aby kolejne okno modalne otwarte w obsłudze też zostało obsłużone)
        /// </summary>
        public static void Obsluz(Action akcja, Action<Form> obsluga)
        {
            HashSet<Form> obsluzone = new HashSet<Form>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // HashSet.Add returns false for forms already seen, so each form is handled
                    // only once. ToList copies the list first because handlers may close forms.
                    foreach (Form okno in Application.OpenForms.Cast<Form>().Where(obsluzone.Add).ToList()) okno.BeginInvoke(obsluga, okno);
                };
                timer.Start();
                // The action runs on this thread. Ticks fire only while a message loop runs, such
                // as the one inside a modal dialog.
                akcja();
            }
        }

        /// <summary>
        /// Treść okna komunikatu (MessageBox w Mono), albo null dla innych okien
        /// </summary>
        public static string TrescKomunikatu(Form okno)
        {
            // This reads a private field of the Mono MessageBox form, so other message box forms
            // give null.
            FieldInfo pole = okno.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return pole == null ? null : (string)pole.GetValue(okno);
        }

        public static T Kontrolka<T>(Control okno, string nazwa) where T : Control
        {
            // Single throws if the name is missing or occurs more than once.
            return (T)okno.Controls.Find(nazwa, true).Single();
        }
    }
}
