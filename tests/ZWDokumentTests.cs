/*
 * Calls ZwrocRoznice directly on database files written by Pomoc.ZapiszBazy, checking each kind of
 * difference line, their order, and the register and date filtering.
 */
using System;
using SelroTro.Expertis.Zwrotnica;
using Xunit;

namespace SelroTro.Expertis.Testy
{
    public class ZWDokumentTests
    {
        [Fact]
        public void KazdyRodzajRoznicy()
        {
            // Documents 1 and 6 exist on one side only, 2 to 4 each differ in one field, and 5
            // matches fully, so it yields no line.
            Pomoc.ZapiszBazy(
                new[] {
                    "SP1;FV/1;2026-11-02;Nowak;100.00;23.00",
                    "SP1;FV/2;2026-11-02;Kowalski;100.00;23.00",
                    "SP1;FV/3;2026-11-02;Mazur;100.00;23.00",
                    "SP1;FV/4;2026-11-02;Wojcik;100.00;23.00",
                    "SP1;FV/5;2026-11-02;Zielinski;100.00;23.00" },
                new[] {
                    "SP1;FV/2;2026-11-02;Kowalska;100.00;23.00",
                    "SP1;FV/3;2026-11-02;Mazur;90.50;23.00",
                    "SP1;FV/4;2026-11-02;Wojcik;100.00;8.00",
                    "SP1;FV/5;2026-11-02;Zielinski;100.00;23.00",
                    "SP1;FV/6;2026-11-02;Lewandowski;100.00;23.00" });

            string[] roznice = new ZWDokument().ZwrocRoznice(new DateTime(2026, 11, 1), new DateTime(2026, 11, 30), "SP1");

            // Lines from the def_ProfiBiznes loop come first, and the document missing from
            // def_ProfiBiznes comes last.
            Assert.Equal(new[] {
                "FV/1;Nowak;Brak dokumentu w systemie Xpertis",
                "FV/2;Kowalski;Różny kontrahent: ProfiBiznes Kowalski, Xpertis Kowalska",
                "FV/3;Mazur;Różna wartość netto: ProfiBiznes 100.00, Xpertis 90.50",
                "FV/4;Wojcik;Różna wartość VAT: ProfiBiznes 23.00, Xpertis 8.00",
                "FV/6;Lewandowski;Brak dokumentu w systemie ProfiBiznes" }, roznice);
        }

        [Fact]
        public void TylkoRejestrIZakresDatZObiemaGranicami_BezRoznicPustaTablica()
        {
            // FV/3 falls on day 1, before the range; FV/4 falls on day 6, after it; the SP2 rows
            // belong to another register; and FV/7 matches on both sides.
            Pomoc.ZapiszBazy(
                new[] {
                    "SP1;FV/1;2026-11-02;Nowak;100.00;23.00",
                    "SP1;FV/2;2026-11-05;Nowak;100.00;23.00",
                    "SP1;FV/3;2026-11-01;Nowak;100.00;23.00",
                    "SP1;FV/7;2026-11-03;Nowak;100.00;23.00",
                    "SP2;KF/1;2026-11-03;Nowak;100.00;23.00" },
                new[] {
                    "SP1;FV/4;2026-11-06;Nowak;100.00;23.00",
                    "SP1;FV/7;2026-11-03;Nowak;100.00;23.00",
                    "SP2;KF/2;2026-11-03;Nowak;100.00;23.00" });

            ZWDokument zwrotnica = new ZWDokument();
            // The bounds carry times of day, 15:30 on day 2 and 08:00 on day 5, yet documents
            // dated on both days are included.
            Assert.Equal(new[] {
                "FV/1;Nowak;Brak dokumentu w systemie Xpertis",
                "FV/2;Nowak;Brak dokumentu w systemie Xpertis" },
                zwrotnica.ZwrocRoznice(new DateTime(2026, 11, 2, 15, 30, 0), new DateTime(2026, 11, 5, 8, 0, 0), "SP1"));
            // Days 3 to 4 leave only FV/7, present and equal on both sides, so the result is an
            // empty array rather than null.
            Assert.Empty(zwrotnica.ZwrocRoznice(new DateTime(2026, 11, 3), new DateTime(2026, 11, 4), "SP1"));
        }
    }
}
