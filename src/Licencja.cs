/*
 * Holds and checks the license for one program and version. The three-argument constructor stores
 * the tax id, program and version that the checks compare against. A key is passed through
 * Pomocne.Deszyfrujv2 and split on '|'. In the split key, field 0 is the tax id, 1 the expiry, 2
 * the type, 3 the program, 4 the version and 6 the seat count. License data comes into the
 * properties from the LicGen_v2 service or from the newest table row, and goes out through the
 * [__i-sys_Licencja_Zmien] procedure. The user methods edit Uzytkownicy, a '|'-separated id list
 * kept through Szyfrujv2, and then save the whole record again.
 */
using System;
using SolveBex.GenLicWS_v2;
using System.Windows.Forms;
using Telerik.WinControls;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace SolveBex
{
public class Licencja
  {
  /// <summary>
  /// These three are set only by the three-argument constructor. Checking a non-empty key needs
  /// _NIP, and the database methods send _Program and _Wersja.
  /// </summary>
  private string _NIP;
  private string _Program;
  private string _Wersja;
  private string _Typ;
  /// <summary>
  /// _Data keeps the raw expiry text of the key, and only the expiry message uses it.
  /// </summary>
  private string _Data;
  public string _NazwaKlienta { get; set; }
  public int IleStanowisk { get; private set; }
  public string Dystrybutor { get; private set; }
  public DateTime DataWaznosci { get; private set; }
  public bool CzyDemo { get; private set; }
  public string NrLicencji { get; private set;}
  public string _Licencja { get; private set; }
  public string Uzytkownicy { get; private set; }
  public int ver { get; private set; } // wersja algorytmu szyfrujacego

  public Licencja() { }
  
  public Licencja(string sNIP,
                  string sProgram,
                  string sWersja)
  {
    _NIP = sNIP;
    _Program = sProgram;
    _Wersja = sWersja;
  }
  
  /// <summary>
  /// Returns true for an empty key, or when the tax id, expiry, program and version all pass. A
  /// failed check shows a box and returns false when bKomunikat is true, and otherwise throws an
  /// Exception with the same text.
  /// </summary>
  public bool SprawdzLicencje(IWin32Window hWnd,
                              string sKlucz,
                              bool bKomunikat = true)
  {
    bool bRet = false;
    string sSql = "";

    string sKode = sKlucz;
    char[] delimiterChars = { '|' };
    try
    {
      if (sKode.Length > 0)
      {
        string[] sLicencja = (Pomocne.Deszyfrujv2(sKode)).Split(delimiterChars);
        // Hyphens are removed on both sides, so "123-456-78-90" in the key matches a stored
        // "1234567890".
        if (sLicencja[0].ToString().Replace("-", "") == _NIP.Replace("-", ""))
        {
          _Data = sLicencja[1].ToString();
          _Typ = sLicencja[2].ToString();
          try
          {
            // A missing or non-numeric field 6 sets one seat. The count is stored before the date
            // and program checks, even when those checks then fail.
            IleStanowisk = Convert.ToInt32(sLicencja[6]);
          }
          catch { IleStanowisk = 1; }

          DateTime dt = DateTime.Now;
          // The expiry is cut to its date and parsed again, so the key is valid only before
          // midnight that starts the expiry day. An expiry of day D at 15:00 is therefore already
          // out at 08:00 on day D.
          if (dt.CompareTo(DateTime.Parse(DateTime.Parse(sLicencja[1].ToString()).ToShortDateString())) < 0)
          {
            if (sLicencja[3].ToString() == _Program &&
                sLicencja[4].ToString() == _Wersja)
            {
              bRet = true;
            }
            else
            {
              sSql = string.Format("Niezgodne dane programu: '{0}'<>'{1}'\n'{2}'<>'{3}'",
                                   sLicencja[3].ToString(),
                                   _Program,
                                   sLicencja[4].ToString(),
                                   _Wersja);
              if (bKomunikat)
              {
                RadMessageBox.Show(hWnd,
                                   sSql,
                                   "Kontrola wersji",
                                   MessageBoxButtons.OK,
                                   Telerik.WinControls.RadMessageIcon.Info);
              }
              else
              {
                throw new Exception(sSql);
              }
            }
          }
          else
          {
            sSql = string.Format("Ważność licencji: '{0}'", _Data);
            if (bKomunikat)
            {
              RadMessageBox.Show(hWnd,
                                 sSql,
                                 "Kontrola daty",
                                 MessageBoxButtons.OK,
                                 Telerik.WinControls.RadMessageIcon.Info);
            }
            else
            {
              throw new Exception(sSql);
            }
          }
        }
        else
        {
          sSql = string.Format("Niezgodny NIP: '{0}'<>'{1}'", sLicencja[0].ToString(), _NIP);
          if (bKomunikat)
          {
            RadMessageBox.Show(hWnd,
                               sSql,
                               "Kontrola NIP",
                               MessageBoxButtons.OK,
                               Telerik.WinControls.RadMessageIcon.Info);
          }
          else
          {
            throw new Exception(sSql);
          }
        }
      }
      else
      {
        // An empty key skips decoding and every check, and leaves the seat count and other
        // properties as they were.
        _Typ = "Licencja Demo";
        bRet = true;
      }
    }
    catch (Exception ex)
    {
      throw ex;
    }
    return bRet;
  }

  /// <summary>
  /// Compares the caller's seat count with field 6 of the key, which defaults to 1. For example, a
  /// key with field 6 "5" and iIleStanowisk 3 is a mismatch. An empty key returns false with no
  /// message.
  /// </summary>
  public bool SprawdzIloscStanowisk(IWin32Window hWnd,
                                    string sKlucz,
                                    int iIleStanowisk,
                                    bool bKomunikat = true)
  {
    bool bRet = false;
    string sSql = "";
    string sKode = sKlucz;
    char[] delimiterChars = { '|' };

    try
    {
      if (sKode.Length > 0)
      {
        string[] sLicencja = (Pomocne.Deszyfrujv2(sKode)).Split(delimiterChars);
        int iIleStanowiskKey = 0;
        try
        {
          iIleStanowiskKey = Convert.ToInt32(sLicencja[6]);
        }
        catch { iIleStanowiskKey = 1; }

        if (iIleStanowisk != iIleStanowiskKey)
        {
          sSql = string.Format("Niezgodna ilość stanowisk: '{0}'<>'{1}'",
                               iIleStanowisk,
                               iIleStanowiskKey);
          if (bKomunikat)
          {
            RadMessageBox.Show(hWnd,
                               sSql,
                               "Kontrola ilości stanowisk",
                               MessageBoxButtons.OK,
                               Telerik.WinControls.RadMessageIcon.Info);
          }
          else
          {
            throw new Exception(sSql);
          }
        }
        else
        {
          bRet = true;
        }
      }
    }
    catch (Exception ex)
    {
      throw ex;
    }
    return bRet;
  }
  
  /// <summary>
  /// Asks the LicGen_v2 service for a key, using the tax id, client name, program and version. The
  /// service writes the version straight into _Wersja, and the method copies the demo flag, expiry,
  /// distributor and seats into the properties. NrLicencji and _Licencja are not set here, and
  /// changes the service makes to sNrLicencji stay inside this method. The caller keeps the
  /// returned key.
  /// </summary>
  public string PobierzKluczDla(string sNrLicencji)
  {
  LicGen_v2 generator = new LicGen_v2();
  bool bCzyDemo;
  DateTime dDateValid;
  string sNazwaDystrybutora;
  int iIlestanowisk;

  string sKlucz = generator.DajLicencjeDla(ref sNrLicencji, _NIP, _NazwaKlienta, _Program, _Wersja, out bCzyDemo, out _Wersja, out dDateValid, out sNazwaDystrybutora, out iIlestanowisk);

  CzyDemo = bCzyDemo;
  DataWaznosci = dDateValid;
  Dystrybutor = sNazwaDystrybutora;
  IleStanowisk = iIlestanowisk;
  return sKlucz;
  }

  public string PobierzLicencjeDB(string sConStr, string Nazwa, string Wersja)
  {
  string sKwit = "";
  using (SqlConnection myConn = new SqlConnection(sConStr))
    {
    myConn.Open();
    using (SqlCommand myCommand = new SqlCommand())
      {
      myCommand.CommandType = System.Data.CommandType.StoredProcedure;
      myCommand.Connection = myConn;
      myCommand.CommandText = "[__i-sys_Licencja_Daj]";
      
      SqlParameter sParOUTPUT = new SqlParameter("@Licencja", System.Data.SqlDbType.VarChar, 4000);
      sParOUTPUT.Direction = System.Data.ParameterDirection.Output;
      myCommand.Parameters.Add(sParOUTPUT);
      myCommand.Parameters.AddWithValue("@Program", Nazwa);
      myCommand.Parameters.AddWithValue("@Wersja", Wersja);
      
      myCommand.ExecuteNonQuery();

      sKwit = Convert.ToString(sParOUTPUT.Value);
      }
    }
  return sKwit;
  }

  /// <summary>
  /// Loads the row with the highest id_licencji for the current program and version. Null program
  /// or version is sent as an empty string. With no matching row the method returns false and keeps
  /// the old property values. A SqlException is either shown in a box or rethrown, depending on
  /// bKomunikat.
  /// </summary>
  public bool WczytajDaneLicencjiDB(string sConString, bool bKomunikat = true)
  {
    bool bRet = false;
    string sSql = "SELECT TOP 1 * FROM [dbo].[__i-sys_Licencje] WHERE Program=@Program AND Wersja=@Wersja ORDER BY id_licencji DESC";

    using (SqlConnection myConn = new SqlConnection(sConString))
    {
      myConn.Open();
      using (SqlCommand myCommand = new SqlCommand(sSql, myConn))
      {
        myCommand.Parameters.AddWithValue("@Program", _Program ?? "");
        myCommand.Parameters.AddWithValue("@Wersja", _Wersja ?? "");
        try
        {
          using (SqlDataReader oRead = myCommand.ExecuteReader())
          {
            if (oRead.HasRows)
            {
              // Because of TOP 1, this loop body runs at most once.
              while (oRead.Read())
              {
                NrLicencji = Convert.ToString(oRead["NrLicencji"]);
                _Licencja = Convert.ToString(oRead["Licencja"]);
                Uzytkownicy = Convert.ToString(oRead["Uzytkownicy"]);
                CzyDemo = Convert.ToBoolean(oRead["CzyDemo"]);
                DataWaznosci = Convert.ToDateTime(oRead["DataWaznosci"]);
                IleStanowisk = Convert.ToInt32(oRead["IleStanowisk"]);
                ver = Convert.ToInt32(oRead["ver"]);
                Dystrybutor = Convert.ToString(oRead["Dystrybutor"]);
                bRet = true;
              }
            }
          }
        }
        catch (SqlException ex)
        {
          if (bKomunikat)
          {
            RadMessageBox.Show(ex.Message,
                               "WczytajDane()",
                               MessageBoxButtons.OK,
                               Telerik.WinControls.RadMessageIcon.Info);
          }
          else
          {
            throw ex;
          }
        }
      }
    }
    return bRet;
  }

  /// <summary>
  /// Sends every current property to the procedure, with the present time as the generation time.
  /// Returns true only if the procedure reports more than zero affected rows. The user-list methods
  /// call this after changing Uzytkownicy.
  /// </summary>
  public bool ZapiszLicencjeDB(string sConString)
  {
    bool bRet = false;
    using (SqlConnection myConn = new SqlConnection(sConString))
    {
      myConn.Open();
      using (SqlCommand myCommand = new SqlCommand())
      {
        myCommand.CommandType = System.Data.CommandType.StoredProcedure;
        myCommand.Connection = myConn;
        myCommand.CommandText = "[__i-sys_Licencja_Zmien]";
        myCommand.Parameters.AddWithValue("@Program", _Program);
        myCommand.Parameters.AddWithValue("@Wersja", _Wersja);
        myCommand.Parameters.AddWithValue("@CzyDemo", CzyDemo);
        myCommand.Parameters.AddWithValue("@Licencja", _Licencja);
        myCommand.Parameters.AddWithValue("@NrLicencji", NrLicencji);
        myCommand.Parameters.AddWithValue("@DataWaznosci", DataWaznosci);
        myCommand.Parameters.AddWithValue("@DataGenerowania", DateTime.Now);
        myCommand.Parameters.AddWithValue("@IleStanowisk", IleStanowisk);
        myCommand.Parameters.AddWithValue("@Uzytkownicy", Uzytkownicy);
        myCommand.Parameters.AddWithValue("@Dystrybutor", Dystrybutor);
        myCommand.Parameters.AddWithValue("@ver", ver);

        if (myCommand.ExecuteNonQuery() > 0)
        {
          bRet = true;
        }
      }
    }
    return bRet;
  }

  public bool ZapiszLicencjeDB(string sConStr, string Nazwa, string Wersja, bool CzyDemo, string Licencja, DateTime DataWaznosci, int IleStanowisk, string NrLicencji, string Dystrybutor, int ver = 2)
  {
      bool bRet = false;
      using (SqlConnection myConn = new SqlConnection(sConStr))
      {
          myConn.Open();
          using (SqlCommand myCommand = new SqlCommand())
          {
              myCommand.CommandType = System.Data.CommandType.StoredProcedure;
              myCommand.Connection = myConn;
              myCommand.CommandText = "[__i-sys_Licencja_Zmien]";
              myCommand.Parameters.AddWithValue("@Program", Nazwa);
              myCommand.Parameters.AddWithValue("@Wersja", Wersja);
              myCommand.Parameters.AddWithValue("@CzyDemo", CzyDemo);
              myCommand.Parameters.AddWithValue("@Licencja", Licencja);
              myCommand.Parameters.AddWithValue("@DataWaznosci", DataWaznosci);
              myCommand.Parameters.AddWithValue("@IleStanowisk", IleStanowisk);
              myCommand.Parameters.AddWithValue("@NrLicencji", NrLicencji);
              myCommand.Parameters.AddWithValue("@Dystrybutor", Dystrybutor);
              myCommand.Parameters.AddWithValue("@ver", ver);

              if (myCommand.ExecuteNonQuery() > 0)
              {
                  bRet = true;
              }
          }
      }
      return bRet;
  }

  /// <summary>
  /// Rebuilds the list in its old order and only notes whether the id is already there. For
  /// example, "3|7|" with id 5 becomes "3|7|5|", while id 7 leaves "3|7|". Ids that are already
  /// listed twice stay twice.
  /// </summary>
  public bool DodajUseraDlaLicencjiDB(string sConString, int id_usera)
  {
    string sUserzy = "";
    bool bUzytkownikDodany = false;

    // 1. jest lub nie
    // 2. jak nie ma 
    //    - dodanie
    // 3. jak jest
    //    - pozostaje na liscie raz
    string[] sLista = Pomocne.Deszyfrujv2(Uzytkownicy).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
    if (sLista.Length > 0)
    {
      foreach (string id in sLista)
      {
        // Both branches append the same id, so the list keeps its order and only the flag differs.
        if (Convert.ToInt32(id) != id_usera)
        {
          sUserzy = string.Format("{0}{1}|", sUserzy, id);
        }
        else
        {
          sUserzy = string.Format("{0}{1}|", sUserzy, id);
          bUzytkownikDodany = true;
        }
      }
    }
    if (!bUzytkownikDodany)
    {
      sUserzy = string.Format("{0}{1}|", sUserzy, id_usera);
    }

    Uzytkownicy = Pomocne.Szyfrujv2(sUserzy);
    return ZapiszLicencjeDB(sConString);
  }

  /// <summary>
  /// Keeps every id except id_usera, in order, so "3|7|5|" without 7 becomes "3|5|". The list is
  /// saved even when nothing was removed.
  /// </summary>
  public bool UsunUseraDlaLicencjiDB(string sConString, int id_usera)
  {
    string sUserzy = "";
    string sUzytkownicy = Pomocne.Deszyfrujv2(Uzytkownicy);
    if (sUzytkownicy.Length > 0)
    {
      string[] sLista = sUzytkownicy.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
      if (sLista.Length > 0)
      {
        foreach (string id in sLista)
        {
          if (Convert.ToInt32(id) != id_usera)
          {
            sUserzy = string.Format("{0}{1}|", sUserzy, id);
          }
        }
      }
    }
    Uzytkownicy = Pomocne.Szyfrujv2(sUserzy);
    return ZapiszLicencjeDB(sConString);
  }

  /// <summary>
  /// Reads only the in-memory list and never queries the database, and hWnd is not used. A
  /// non-numeric entry makes Convert.ToInt32 throw a FormatException.
  /// </summary>
  public bool CzyUserMaLicencje(IWin32Window hWnd, int id_usera)
  {
    bool bRet = false;
    string sUzytkownicy = Pomocne.Deszyfrujv2(Uzytkownicy);
    string[] delimiterChars = { "|" };

    if (sUzytkownicy.Length > 0)
    {
      string[] sLista = sUzytkownicy.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
      if (sLista.Length > 0)
      {
        foreach (string id in sLista)
        {
          if (Convert.ToInt32(id).Equals(id_usera))
          {
            bRet = true;
            break;
          }
        }
      }
    }
    return bRet;
  }

  /// <summary>
  /// Takes the '|'-separated list exactly as given, with no check of its entries, then stores it
  /// and saves the record.
  /// </summary>
  public bool ZapiszUserowLicencji(string sConString, string Userzy)
  {
    Uzytkownicy = Pomocne.Szyfrujv2(Userzy);
    return ZapiszLicencjeDB(sConString);
  }

  public string DajNrLicencji { get { return NrLicencji; } }
  /// <summary>
  /// Depends only on CzyDemo, not on the type text read from the key.
  /// </summary>
  public string DajTypLicencji
  {
    get { if (CzyDemo) { return "Licencja demo"; } else { return "Licencja terminowa"; } }
  }
  public string DajDateLicencji { get { return string.Format("{0:yyyy-MM-dd}", DataWaznosci); } }
  public int DajIloscStanowisk { get { return IleStanowisk; } }
  public string DajUzytkownikow { get { return Pomocne.Deszyfrujv2(Uzytkownicy); } }
  }
}
