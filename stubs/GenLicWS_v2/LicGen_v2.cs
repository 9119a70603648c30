// Stand-in for the licence web service GenLicWS_v2 (the service reference SolveBex calls), which
// can't be reached here. Like a licence server that refuses the request, it never returns a key.
using System;

namespace SolveBex.GenLicWS_v2
{
    public class LicGen_v2
    {
        public string DajLicencjeDla(ref string sNrLicencji, string sNIP, string sNazwaKlienta, string sProgram, string sWersja,
                                     out bool bCzyDemo, out string sWersjaLicencji, out DateTime dDataWaznosci,
                                     out string sDystrybutor, out int iIleStanowisk)
        {
            throw new InvalidOperationException(string.Format("Serwer licencji odmówił wydania klucza dla licencji '{0}'.", sNrLicencji));
        }
    }
}
